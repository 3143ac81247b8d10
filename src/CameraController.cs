/*
 * Makes the camera follow the player with an offset and eases its zoom, scaling a background
 * object along with the orthographic size. Update moves toward the player position plus the offset
 * every frame. Once a duration has been set, it also eases the camera size and background scale
 * toward their targets. LerpCameraProperties starts a coroutine that shifts those targets over
 * time, while SetCameraProperties applies them at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraController : MonoBehaviour
{
    [Header("Camera Properties")]
    public float m_CameraXOffest = 5;
    public float m_CameraYOffest = 3;
    public float m_CameraOrthophagicSize = 5;
    public float smoothTime = 0.3f;
    public GameObject BackGround;
    public GameObject m_player;

    private float defaultXOffset;
    private float defaultYOffset;
    private float defaultOrthaphagizSize;
    private Vector3 velocity = Vector3.zero;
    private float OrthoSizeToBackgroundRatio = 1f;
    [HideInInspector]
    public bool isLerping;
    private bool CanBreakLoop;
    private float Duration = 0f;
    private Vector3 newBackgroundScale;
    // Start is called before the first frame update
    void Start()
    {
        if (!m_player)
            m_player = GameObject.FindGameObjectWithTag("Player");
        defaultXOffset = m_CameraXOffest;
        defaultYOffset = m_CameraYOffest;
        defaultOrthaphagizSize = m_CameraOrthophagicSize;

        // The size-to-scale ratio is read once from the starting values so later background scales
        // stay proportional; e.g. size 5 with a background x scale of 10 gives 0.5, and size 8
        // then maps to a scale of 16 on every axis.
        OrthoSizeToBackgroundRatio = GetComponent<Camera>().orthographicSize / BackGround.transform.localScale.x;
        newBackgroundScale = BackGround.transform.localScale;
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame covers only smoothTime times deltaTime of the remaining gap, e.g. 0.3 × 0.016
        // ≈ 0.005, which gives a slow trailing follow.
        float transitionSpeed = smoothTime * Time.deltaTime;
        Vector3 targetPosition = transform.position;
        targetPosition.y = Mathf.Lerp(transform.position.y, m_player.transform.transform.position.y + m_CameraYOffest, transitionSpeed);
        targetPosition.x = Mathf.Lerp(transform.position.x, m_player.transform.transform.position.x + m_CameraXOffest, transitionSpeed);

        transform.position = targetPosition;
        // Duration stays 0 until LerpCameraProperties runs, so zoom and background only ease after
        // that call; SetCameraProperties sets the size directly.
        if (Duration > 0)
        {

            float DurationTimeSpeed = Duration * Time.deltaTime;
            Debug.Log("this.GetComponent<Camera>().orthographicSize, m_CameraOrthophagicSize," + (this.GetComponent<Camera>().orthographicSize) + " " + m_CameraOrthophagicSize);
            GetComponent<Camera>().orthographicSize = Mathf.Lerp(GetComponent<Camera>().orthographicSize, m_CameraOrthophagicSize, DurationTimeSpeed);

            BackGround.transform.localScale = Vector3.Lerp(BackGround.transform.localScale, newBackgroundScale, DurationTimeSpeed);
        }
    }

    public void LerpCameraProperties(float toXOffset = 0f, float toYOffset = 0f, float toOrthophagicSize = 5f, float duration = 0.3f)
    {
        // Stopping all coroutines first means a new call replaces any running lerp instead of
        // running beside it.
        StopAllCoroutines();
        Duration = duration;
        StartCoroutine(DoTheLerp(toXOffset, toYOffset, toOrthophagicSize, duration));
    }

    public void SetCameraProperties(float toXOffset = 0f, float toYOffset = 0f, float toOrthophagicSize = 5f, float duration = 0.3f)
    {
        CanBreakLoop = true;
        StopAllCoroutines();
        m_CameraXOffest = toXOffset;
        m_CameraYOffest = toYOffset;
        m_CameraOrthophagicSize = toOrthophagicSize;
        newBackgroundScale = new Vector3(m_CameraOrthophagicSize / OrthoSizeToBackgroundRatio, m_CameraOrthophagicSize / OrthoSizeToBackgroundRatio, m_CameraOrthophagicSize / OrthoSizeToBackgroundRatio);
        GetComponent<Camera>().orthographicSize = m_CameraOrthophagicSize;
    }

    public IEnumerator DoTheLerp(float toXOffset = 0f, float toYOffset = 0f, float toOrthophagicSize = 5f, float duration = 0.3f)
    {
        if (isLerping)
            yield return null;
        isLerping = true;
        float counter = 0f;
        while (counter < duration)
        {

            counter += Time.deltaTime;

            // LERP CAMERA SLOWLY, NOT DIRECTLY
            m_CameraXOffest = Mathf.Lerp(m_CameraXOffest, toXOffset, counter / duration);
            m_CameraYOffest = Mathf.Lerp(m_CameraYOffest, toYOffset, counter / duration);
            m_CameraOrthophagicSize = Mathf.Lerp(m_CameraOrthophagicSize, toOrthophagicSize, counter / duration);
            newBackgroundScale = new Vector3(m_CameraOrthophagicSize / OrthoSizeToBackgroundRatio, m_CameraOrthophagicSize / OrthoSizeToBackgroundRatio, m_CameraOrthophagicSize / OrthoSizeToBackgroundRatio);
            yield return null;
        }
        counter = 0f;
        // With a duration of 0 or less the loop never runs, and these lines alone set the targets.
        m_CameraXOffest = toXOffset;
        m_CameraYOffest = toYOffset;
        m_CameraOrthophagicSize = toOrthophagicSize;
        isLerping = false;
        yield return null;
    }
}
