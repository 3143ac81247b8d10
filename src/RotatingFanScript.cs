using UnityEngine;

public class RotatingFanScript : MonoBehaviour
{
    public float animationSpeed = 10f;
    public bool isClockWise = true;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The angle is in degrees per frame, not per second, so the spin speed changes with the
        // frame rate.
        transform.Rotate(new Vector3(0, 0, (isClockWise ? 1 : -1)), animationSpeed);
    }
}
