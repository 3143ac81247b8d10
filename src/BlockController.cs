/*
 * Keeps a pushable block still against enemies and returns it to its start when it overlaps other
 * blocks or ground. Awake records the start position, the collision callbacks switch a horizontal
 * freeze on and off, and the trigger callback resets the position.
 */
using UnityEngine;

public class BlockController : MonoBehaviour
{
    private GameObject m_chicken;
    private ChickenController m_chickenController;
    private Vector3 m_spawn;

    private void Awake()
    {
        m_chicken = GameObject.FindGameObjectWithTag("Player");
        if (m_chicken) m_chickenController = m_chicken.GetComponent<ChickenController>();
        m_spawn = transform.position;
    }

    void OnCollisionEnter2D(Collision2D collision) {
        if (collision.collider.tag == "Enemy"){
            // Assigning FreezePositionX replaces the whole constraint set, so any other frozen
            // axis is cleared while an enemy is touching.
            GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionX;
        }
    }

    void OnCollisionStay2D(Collision2D collision) {
        if (collision.collider.tag == "Enemy"){
            GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionX;
        }
    }

    void OnCollisionExit2D(Collision2D collision) {
        if (collision.collider.tag == "Enemy"){
            GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        }
    }

    void OnTriggerStay2D(Collider2D other) {
       if (other.name != gameObject.name)
        {
            if (other.tag == "Block" || other.tag == "Ground")
            {
                transform.position = m_spawn;
            }
        }
    }
}
