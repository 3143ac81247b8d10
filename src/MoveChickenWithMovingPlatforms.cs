/*
 * A MonoBehaviour holding a private Transform field, with an empty FixedUpdate.
 */
using UnityEngine;

public class MoveChickenWithMovingPlatforms : MonoBehaviour
{

    private Transform m_currMovingPlatform;

    private void FixedUpdate()
    {
    }
}
