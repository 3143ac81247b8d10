/*
 * Lets the chicken grab or push a block, with a red laser line drawn from its muzzle. Each frame
 * it casts a two-unit ray in the facing direction read from ChickenController and latches the
 * first block hit while the grab or push flag is set. It then carries the block as a child of the
 * chicken, pushes it, or releases it under the box list. Sounds play once per hold, and all state
 * is cleared when both flags drop.
 */
using UnityEngine;
using UnityEngine.Audio;

public class BlockManipulationController : MonoBehaviour
{
    public ChickenController m_chickenController;
    public GameObject m_chicken;
    public GameObject m_muzzle;
    public bool m_isJumping = false;
    LineRenderer lineRender;
    public Material m_laserMaterial;
    public GameObject m_currentBlock;

    public AudioSource m_grab;
    public AudioSource m_push;

    private bool m_hasPlayedGrab = false;
    private bool m_hasPlayedPush = false;

    void Start()
    {
        // The line renderer is created at runtime, so Update relies on Start having run first.
        lineRender = this.gameObject.AddComponent<LineRenderer>();
    }
    // Update is called once per frame

    void Update()
    {
        // Handles the ray, color, positions, material
        lineRender.startWidth = 0.1f;
        lineRender.endWidth = 0.5f;
        lineRender.startColor = Color.red;
        lineRender.endColor = Color.red;
        lineRender.material = m_laserMaterial;
        // Raycaster from the muzzle to the lineRender so we can point the specific object we want to move
        RaycastHit2D[] rayHit = Physics2D.RaycastAll(m_muzzle.transform.position, Vector2.right * m_chickenController.m_impulseDirection, 2);

        // Test on the raycaster; If 0 and we're grabing or pushing then don't proceed
        if (rayHit.Length != 0)
        {
            // These checks are made to not trample on our other objects
            if (rayHit[0].collider != null)
            {
                if (rayHit[0].collider.tag == "Block")
                {
                    Debug.Log(lineRender.startColor);
                    if (m_chickenController.m_grab || m_chickenController.m_push)
                    {
                        // A block already held is kept until both flags are released, and a new
                        // hit does not replace it.
                        if (m_currentBlock == null)
                        {
                            m_currentBlock = rayHit[0].collider.gameObject;
                        }
                    }
                }
            }
        }

        if (m_currentBlock && m_chickenController.m_grab == true)
        {
            // Beyond two units the block is dropped but stays in m_currentBlock, so it is neither
            // latched again nor released until the keys are let go.
            if ((m_currentBlock.transform.position - m_chicken.transform.position).magnitude > 2.0f)
            {
                m_currentBlock.GetComponent<Transform>().SetParent(m_chickenController.m_boxList.transform);
                m_currentBlock.GetComponent<Rigidbody2D>().gravityScale = 1.0f;
                if ((m_currentBlock.transform.GetChild(2).gameObject))
                {
                    m_currentBlock.transform.GetChild(2).gameObject.SetActive(false);
                }
                // Putting both line ends at the muzzle collapses the laser to nothing.
                lineRender.SetPosition(0, m_muzzle.transform.position);
                lineRender.SetPosition(1, m_muzzle.transform.position);
            }
            else
            {
                if (!m_hasPlayedGrab)
                {
                    m_hasPlayedGrab = true;
                    m_grab.Play();
                }
                // Child index 2 is enabled only while a block is held or pushed, and parenting to
                // the chicken makes the held block follow its movement.
                m_currentBlock.transform.GetChild(2).gameObject.SetActive(true);
                m_chickenController.GetComponent<Transform>();
                // Is setting the parent transform of the block to the transform of m_chicken
                m_currentBlock.GetComponent<Transform>().SetParent(m_chicken.transform);
                lineRender.SetPosition(0, m_muzzle.transform.position);
                lineRender.SetPosition(1, m_currentBlock.transform.position);
                // During a jump, gravity is removed and the block's y is set to the chicken's y so
                // it rises with it; otherwise normal gravity returns.
                if (m_chickenController.m_jump && m_isJumping == false)
                {
                    m_isJumping = true;
                    m_currentBlock.GetComponent<Rigidbody2D>().gravityScale = 0.0f;
                    m_currentBlock.GetComponent<Transform>().position = new Vector3(m_currentBlock.transform.position.x, m_chicken.transform.position.y, m_currentBlock.transform.position.z);
                }
                else
                {
                    m_isJumping = false;
                    m_currentBlock.GetComponent<Rigidbody2D>().gravityScale = 1.0f;
                }
            }
        }

        if (m_currentBlock && m_chickenController.m_push == true)
        {
            if ((m_currentBlock.transform.position - m_chicken.transform.position).magnitude > 2.0f)
            {
                m_currentBlock.GetComponent<Transform>().SetParent(m_chickenController.m_boxList.transform);
                m_currentBlock.GetComponent<Rigidbody2D>().gravityScale = 1.0f;
                if ((m_currentBlock.transform.GetChild(2).gameObject))
                {
                    m_currentBlock.transform.GetChild(2).gameObject.SetActive(false);
                }
                lineRender.SetPosition(0, m_muzzle.transform.position);
                lineRender.SetPosition(1, m_muzzle.transform.position);
            }
            else
            {
                if (!m_hasPlayedPush)
                {
                    m_currentBlock.transform.GetChild(2).gameObject.SetActive(true);
                    m_hasPlayedPush = true;
                    m_push.Play();
                }
                m_currentBlock.GetComponent<Rigidbody2D>();
                lineRender.SetPosition(0, m_muzzle.transform.position);
                lineRender.SetPosition(1, m_currentBlock.transform.position);
                // Clearing the grab flag makes push win when both keys are held: the grab branch
                // may run in this frame but not in the next.
                m_chickenController.m_grab = false;
            }
        }
        else if (m_chickenController.m_grab == false && m_chickenController.m_push == false && m_currentBlock != null)
        {
            m_hasPlayedGrab = false;
            m_hasPlayedPush = false;
            m_grab.Stop();
            m_currentBlock.GetComponent<Rigidbody2D>().gravityScale = 1.0f;
            m_currentBlock.GetComponent<Transform>().SetParent(m_chickenController.m_boxList.transform);
            m_currentBlock.transform.GetChild(2).gameObject.SetActive(false);
            lineRender.SetPosition(0, m_muzzle.transform.position);
            lineRender.SetPosition(1, m_muzzle.transform.position);
            m_isJumping = false;
            m_currentBlock = null;
        }
    }
}
