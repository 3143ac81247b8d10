/*
 * Clears the chicken's pending jump flag when this trigger touches a collider tagged Ground or
 * Block.
 */
using UnityEngine;

public class JumpTriggerController : MonoBehaviour
{
    public ChickenController chickenController;

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.tag == "Ground" || collision.tag == "Block") {
            chickenController.m_jump = false;
        }
    }

    private void OnTriggerStay2D(Collider2D collision) {
    }
}
