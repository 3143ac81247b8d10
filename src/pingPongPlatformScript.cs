/*
 * Moves a platform in one of two ways. With isBoundless set, it slides along x at speed, reverses
 * on any collision with an object not tagged Ground, and can flip its x scale. Otherwise, each
 * frame sets its x or y position from Mathf.PingPong, so it swings between -height/2 and +height/2
 * in world coordinates.
 */
using UnityEngine;

public class pingPongPlatformScript : MonoBehaviour
{
    //If you need the platform to move endlessly towards 1 direction and reset to the other direction after are of movement.
    public bool isBoundless;
    public bool ToggleScale;
    /// <summary>
    /// Starts true, so a boundless platform first moves toward +x.
    /// </summary>
    private bool MoveRight = true;
    public float height = 10f;
    public float speed = 10f;
    public bool isHorizontal = true;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(isBoundless)
        {
            Vector3 MoveDirection = new Vector3((MoveRight ? 1 : -1), 0, 0);
            transform.position += MoveDirection * speed * Time.deltaTime;
        }
        else
        {
            // For example, with height 10 and speed 10, PingPong rises from 0 to 10 in 1 s and
            // then falls back; subtracting 5 gives -5 to 5. The other axis keeps its value.
            transform.position = new Vector3(
                (isHorizontal ? (Mathf.PingPong(Time.time * speed, height) - (height / 2f)) : transform.position.x),
                (!isHorizontal ? Mathf.PingPong(Time.time * speed, height) - (height / 2f) : transform.position.y),
                transform.position.z);
        }
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(isBoundless)
        {
            if (collision.collider.tag != "Ground")
            {
                Debug.Log("1" + collision.gameObject.name);
                if(ToggleScale)
                {
                    if (MoveRight)
                    {
                        transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
                    }
                    else
                    {
                        transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
                    }
                }
                MoveRight = !MoveRight;
            }
        }
    }
}
