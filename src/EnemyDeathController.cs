/*
 * Handles an enemy being defeated by the player, running on a child of the enemy. Player contact
 * marks it dead, disables colliders on it and its parent, and plays a sound. Five seconds later
 * the parent is deactivated, and Respawn restores the position, timer and colliders.
 */
using UnityEngine;

public class EnemyDeathController : MonoBehaviour
{
    private Rigidbody2D m_parentRobotRB;
    private float m_timeToDestroy = 5f;
    public bool m_isDead;
    private Vector2 m_spawnLocation;
    public AudioSource m_death;

    // Start is called before the first frame update
    void Start()
    {
        m_parentRobotRB = GetComponentInParent<Rigidbody2D>();
        // The spawn point is the parent's position when Start runs, and Respawn puts it back
        // there.
        m_spawnLocation = transform.parent.position;
    }

    public void Respawn()
    {
        transform.parent.gameObject.transform.position = m_spawnLocation;
        m_isDead = false;
        m_timeToDestroy = 5f;
        foreach (Collider2D collider in gameObject.GetComponents<Collider2D>())
        {
            collider.enabled = true;
        }

        foreach (Collider2D collider in transform.parent.gameObject.GetComponents<Collider2D>())
        {
            collider.enabled = true;
        }

        transform.parent.gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (m_isDead)
        {
            if (m_timeToDestroy <= 0)
            {
                // The timer is not reset here, so the parent stays inactive until Respawn is
                // called.
                transform.parent.gameObject.SetActive(false);
            }
            else
            {
                m_timeToDestroy -= Time.deltaTime;
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Player"){
            m_isDead = true;
            foreach (Collider2D collider in gameObject.GetComponents<Collider2D>())
            {
                collider.enabled = false;
            }

            foreach (Collider2D collider in transform.parent.gameObject.GetComponents<Collider2D>())
            {
                collider.enabled = false;
            }

            m_death.Play();
            // collision.rigidbody is the other body, the player, which gets an upward impulse of
            // 5.
            collision.rigidbody.AddForce(Vector2.up * 5, ForceMode2D.Impulse);
        }
    }
}
