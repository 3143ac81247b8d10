/*
 * Moves the chicken's respawn point to this checkpoint's position whenever any collider enters its
 * trigger.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour
{
    ChickenController m_chickenController;
    private void Awake()
    {
        m_chickenController = GameObject.FindGameObjectWithTag("Player").GetComponent<ChickenController>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log(this.transform.position);
        m_chickenController.m_respawnPosition = this.transform.position;
    }
}
