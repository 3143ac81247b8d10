using UnityEngine;

/// <summary>
/// Moves each background against the camera's horizontal movement times its own factor, so layers
/// behind (z > 0) follow the camera and seem far, and layers in front (z < 0) seem near.
/// </summary>
public class Parallaxing : MonoBehaviour
{
    public Transform[] backgrounds;

    public float smoothing = 1f;

    //Array of "g" values. Unique value assigned to each.
    private float[] parallaxScales;
    private Transform cam;
    private Vector3 previousCamPos;

    //Called before Start(). Great time to set references.
    void Awake()
    {
        // Camera.main must exist when this wakes, or the reference lookup throws.
        cam = Camera.main.transform;
    }
    
    // Use this for initialization
    void Start()
    {
        //Previous frame has current frame's cam position.
        previousCamPos = cam.position;

        parallaxScales = new float[backgrounds.Length];

        for(int i = 0; i < backgrounds.Length; i++)
        {
            // The factor is the layer's z with its sign flipped, e.g. z = -2 gives 2 and z = 5
            // gives -5; a layer at z = 0 never moves.
            parallaxScales[i] = backgrounds[i].position.z * -1;
        }

    }

    // Update is called once per frame.
    void Update()
    {
        //For each background.
        for (int i = 0; i < backgrounds.Length; i++)
        {
            //Current scalar for a background. How far it moves.
            float parallax = (previousCamPos.x - cam.position.x) * parallaxScales[i];

            //The "x" position for a background to have.
            float backgroundTargetPosX = backgrounds[i].position.x + parallax;

            //Take target (destination) background position and fill in new values for the current background.
            Vector3 backgroundTargetPos = new Vector3(backgroundTargetPosX, backgrounds[i].position.y, backgrounds[i].position.z);

            //Lerp (method of Vector3) operates on a flat surface (also can be a Quarternion) such as the screen (vs y-axis).
            //This is a fraction of the way. Also, cushions it by making it smaller in relation to the number changing smoothing (larger = less smoothing).
            backgrounds[i].position = Vector3.Lerp(backgrounds[i].position, backgroundTargetPos, smoothing * Time.deltaTime);

        }

        //Previous is assigned to current at the end of every frame.
        previousCamPos = cam.position;

    }
}
