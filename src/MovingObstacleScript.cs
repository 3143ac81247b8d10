using UnityEngine;

/// <summary>
/// A moving obstacle driven by an Animation, either on its own or only after the player touches it.
/// </summary>
public class MovingObstacleScript : MonoBehaviour
{
    //if this is false it will auto play the animation
    //else it will have to be triggered in some other script.
    public bool PlayAnimationOnPlayerEnters;
    public Animation movingObstacleAnimation;

    private Vector2 m_spawnLocation;
    void Awake()
    {
        // Must be set in Awake, before the Animation would start by itself.
        movingObstacleAnimation.playAutomatically = !PlayAnimationOnPlayerEnters;

        if(PlayAnimationOnPlayerEnters)
        {
            movingObstacleAnimation.Stop();
        }
    }

    void Start()
    {
        // Stored in Start, so Respawn returns it to where it was when the scene began.
        m_spawnLocation = transform.position;
    }

    public void Respawn()
    {
        // Triggered obstacles are stopped so they wait for the player again; auto-playing ones
        // keep running.
        if (PlayAnimationOnPlayerEnters)
        {
            movingObstacleAnimation.Stop();
        }
        transform.position = m_spawnLocation;
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        // The isPlaying check stops repeated contacts from restarting the animation midway.
        if(other.collider.tag == "Player" && !movingObstacleAnimation.isPlaying)
        {
            movingObstacleAnimation.Play();
        }
    }
}
