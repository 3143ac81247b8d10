/*
 * Patrols an enemy left and right and can fire projectiles. Update moves it along x each frame
 * unless m_canSeeChicken is set. A collision with anything not tagged Ground reverses its
 * direction and flips its x scale, and a Hazard hit destroys it. While the shooting coroutine
 * runs, each tick with m_shoot true spawns a projectile at the muzzle and pushes it the way the
 * enemy is walking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    public float m_speed = 10.0f;
    public float m_shotsPerSeconds = 4.0f;
    public GameObject m_projectile;
    public Transform m_muzzle;

    private pingPongPlatformScript m_pingPong;
    /// <summary>
    /// False by default, so the enemy first walks left.
    /// </summary>
    private bool m_moveRight;
    private Vector3 m_move;
    private bool m_canSeeChicken;
    private bool m_shoot;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(!m_canSeeChicken)
        {
            if (m_moveRight)
            {
                m_move = new Vector3(1, 0, 0);
            }
            else
            {
                m_move = new Vector3(-1, 0, 0);
            }

            // Movement is frame-rate independent: at m_speed 10 and 60 fps, each frame moves about
            // 0.17 units.
            transform.position += m_move * m_speed * Time.deltaTime;
        }
    }

    IEnumerator ShootNewProjectile()
    {
        while (true)
        {
            if (m_shoot)
            {
                // Guards the division in the wait below. For example, 4 shots per second waits
                // 0.25 s, and a rate of 0 is replaced with 1.
                if (m_shotsPerSeconds == 0.0f)
                {
                    m_shotsPerSeconds = 1.0f;
                }
                //create a new bullet gameobject at the gun end ,given position and rotation;
                GameObject l_projectileShot = Instantiate(m_projectile, m_muzzle.position, m_muzzle.rotation);
                // The impulse strength is m_speed, the same value used for walking speed.
                if (m_moveRight)
                {
                    //add force to the newly created bullet;
                    l_projectileShot.GetComponent<Rigidbody2D>().AddForce(l_projectileShot.transform.right * m_speed, ForceMode2D.Impulse);
                }
                else
                {
                    //add force to the newly created bullet;
                    l_projectileShot.GetComponent<Rigidbody2D>().AddForce(-l_projectileShot.transform.right * m_speed, ForceMode2D.Impulse);
                }
            }
            yield return new WaitForSeconds(1f / m_shotsPerSeconds);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.collider.tag == "Hazard")
        {
            Debug.Log("Destroy" + collision.collider.gameObject.name);
            Destroy(this.gameObject);
        }
        // This still runs after a Hazard hit, because Destroy takes effect at the end of the
        // frame.
        if (collision.collider.tag != "Ground")
        {
            // Starting at x scale 1 and moving left, a hit negates the scale to -1 and turns
            // right; the next hit sets it back to 1 and turns left.
            if (m_moveRight)
            {
                transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
            }
            else
            {
                transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
            }
            m_moveRight = !m_moveRight;
        }
    }
}
