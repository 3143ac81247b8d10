/*
 * Loads the GameOver scene when a trigger contact begins with a collider tagged Hazard.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RobotDeath : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Hazard")
        {
            SceneManager.LoadScene("GameOver");
        }
    }
}
