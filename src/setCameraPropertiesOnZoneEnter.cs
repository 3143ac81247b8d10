/*
 * Retargets the main camera's offsets and orthographic size while the player is inside this 2D
 * trigger and restores them on exit, through the CameraController's LerpCameraProperties.
 */
using UnityEngine;

public class setCameraPropertiesOnZoneEnter : MonoBehaviour
{
    public float OrthaphagizSize = 5.0f;
    public float xOffset = 0.0f;
    public float yOffset = 0.0f;

    public float CameraSmoothDuration = 5.0f; 
    private CameraController Cam;

    private float IntialXOffset;
    private float InitialYOffset;
    private float InitalOrthaphagizSize;


    private float ChangedXOffset;
    private float ChangedYOffset;
    private float ChangedOrthaphagizSize;
    /// <summary>
    /// Requires a CameraController on Camera.main; the values captured here are replaced on every
    /// player entry.
    /// </summary>
    private void Start()
    {
        Cam = Camera.main.GetComponent<CameraController>();   
        IntialXOffset = Cam.m_CameraXOffest;
        InitialYOffset = Cam.m_CameraYOffest;
        InitalOrthaphagizSize = Cam.m_CameraOrthophagicSize;
    }
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            // Captures the camera's values at entry, so exit returns to whatever was in effect
            // when the player came in, not to the values from Start.
            IntialXOffset = Cam.m_CameraXOffest;
            InitialYOffset = Cam.m_CameraYOffest;
            InitalOrthaphagizSize = Cam.m_CameraOrthophagicSize;
            Cam.LerpCameraProperties(xOffset, yOffset, OrthaphagizSize, CameraSmoothDuration);
            ChangedXOffset = Cam.m_CameraXOffest;
            ChangedYOffset = Cam.m_CameraYOffest;   
            ChangedOrthaphagizSize = Cam.m_CameraOrthophagicSize;
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            // Returns in half the entry duration; the default 5.0 gives 2.5.
            Cam.LerpCameraProperties(IntialXOffset, InitialYOffset, InitalOrthaphagizSize, CameraSmoothDuration / 2.0f);
            ChangedXOffset = Cam.m_CameraXOffest;
            ChangedYOffset = Cam.m_CameraYOffest;   
            ChangedOrthaphagizSize = Cam.m_CameraOrthophagicSize;
        }
    }
}
