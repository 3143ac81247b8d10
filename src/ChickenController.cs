using UnityEngine;
using UnityEngine.Audio;

public class ChickenController : MonoBehaviour
{
    // Chicken Variables
    public float m_jumpMultiplier = 2.5f;
    public float m_jumpThrust = 10f;
    public float m_speed = 5f;
    public float m_impulseDirection = 1f;
    public float m_gravityFactor = 1f;

    public GameObject m_boxList;                // using this for setting the parent transform of the block
    public float m_horizontal = 0;              // defining the amount of "force" we need when moving left or right
    public float m_vertical = 0;                // Used the start up and falling in the animator
    public Transform m_jumpTriggerCenter;       // end point of the grounded check
    public GameObject canvasUI;

    public bool m_grab = false;
    public bool m_push = false;                 // if the push is false
    public bool m_restart = false;

    public bool m_jump;                         // extends the jump when its still pressed and ends the jump once stopped pressing
    public bool m_grounded;                     // if the character is on the ground then resume grabbing, pushing, and the extending jump
    public bool m_canDoubleJump;                // set to false when colliding with the ground
    public bool m_airJump;

    // Camera 
    [Header("Camera Properties")]
    public float m_CameraYOffest = 3;
    public float m_CameraXOffest = 5;

    int m_numJumps;
    public Vector2 m_respawnPosition;
    Vector2 m_touchStart;
    private Rigidbody2D m_rigidbody2D;
    private Transform m_currMovingPlatform;     // for the movement of the platform.    
    private Transform m_currPlayerParent;
    private Animator StateMachine;          // our animator, set all values and terms in update and utilize in the handle mechanics

    public LevelUI m_levelUI;

    //Things to do when the player dies or respawns
    private float m_timeTilRespawn = 1f;
    private bool m_isDead = false;
    private int m_numChickensInLevel;
    private bool m_chicksInLevelSet = false;

    //---- FOR PLATFORMS ----
    private Vector2 platformVelocity = Vector2.zero;
    Vector3 lastPosition;
    float platformMoveSpeed;

    [Header("Sounds")]
    public AudioSource m_jumping;
    public AudioSource m_collected;
    public AudioSource m_dead;
    public AudioSource m_doubleJump;

    //---- FOR DEATH OF ENEMIES ----
    Vector2 position;
    void Awake()
    {
        // Collected once; enemies and platforms created later or inactive at this point are not
        // reset on respawn.
        m_enemies = GameObject.FindGameObjectsWithTag("Enemy");
        m_platforms = GameObject.FindGameObjectsWithTag("MovingObstacle");

        //Track Respawn Locations
        m_respawnPosition = this.transform.position;
        //Get rigid body
        m_rigidbody2D = this.GetComponent<Rigidbody2D>();
        // Requires at least six children; the sixth carries the Animator.
        StateMachine = this.transform.GetChild(5).GetComponent<Animator>();

        //Getting the count of chickens to minus upon reset of chickens
        m_numChickensInLevel = (GameObject.FindGameObjectsWithTag("collectable")).Length;

        // Sets the UI only after the initial variables are set
        canvasUI.SetActive(true);
    }

    // For non physics updates
    void Update()
    {
        //This is so we only call this the first time we run else it gets called everytime we accidentaly enter something
        //that counts as a chicken
        if (!m_chicksInLevelSet)
        {
            // Sent once on the first Update, after every Awake has run; the count is taken before
            // any chick is collected.
            m_chicksInLevelSet = true;
            m_levelUI.SetChicksInLevel(m_numChickensInLevel);
        }

        // Key presses and releases last one frame, and a frame may have no fixed step, so they are
        // read here while alive.
        if (!m_isDead) {
            // Space bar is the box manipulation
            if (Input.GetKeyDown(KeyCode.Space)) {
                m_grab = true;
            }
            if (Input.GetKeyUp(KeyCode.Space)) {
                m_grab = false;
            }
            // "f" is the box pushing
            if (Input.GetKeyDown(KeyCode.F)) {
                m_push = true;
            }
            if (Input.GetKeyUp(KeyCode.F)) {
                m_push = false;
            }
            // If the up arrow is pressed then call the jump function
            if (Input.GetKeyDown(KeyCode.UpArrow)) {
                // Jump only records the request; FixedUpdate performs it.
                Jump();
            }
        }

        //THIS BLOCK IS HANDLING THE RESPAWN OF THE PLAYER AND OTHER OBJECTS FOR ENEMIES ONLY
        if (m_isDead)
        {
            // Respawn waits about one second. Enemies and platforms reset first, then the platform
            // link is cleared before the chicken is moved.
            if (m_timeTilRespawn <= 0f)
            {

                //Do for every enemy that we saved the respawn location for
                foreach (GameObject bot in m_enemies)
                {
                    if (bot != null)
                    {
                        bot.GetComponentInChildren<EnemyDeathController>(true).Respawn();
                    }
                }

                //Same as enemies but for platforms
                Debug.Log(m_platforms.Length);
                foreach (GameObject platform in m_platforms)
                {
                    if (platform != null)
                    {
                        platform.GetComponent<MovingObstacleScript>().Respawn();
                    }
                }

                //Make sure we aren't moving the player with a platform when we reset
                m_currMovingPlatform = null;
                Debug.Log(m_respawnPosition);
                // Assigning a Vector2 sets z to 0.
                transform.position = m_respawnPosition;
                m_isDead = false;
                StateMachine.SetBool("isDead", false);
                m_timeTilRespawn = 1f;
            }
            else
            {

                m_timeTilRespawn -= Time.deltaTime;
            }
        }
    }

    // For physics updates, amount of updates called in a second, won't be adjusted via. user
    void FixedUpdate() {
        // Movement and jumping stop while dead, but the fall boost below still applies.
        if (!m_isDead) {
            // gets the horizontal motion
            HandleMechanics();

            //send our commands to our jump method
            if (m_jump) {
                JumpChicken();
            }
        }

        // Extra pull while falling: with gravity -9.81, m_jumpMultiplier 2.5 and a 0.02 s step,
        // vertical speed drops a further 0.29 per step. That is 1.5 times gravity on top of the
        // body's own.
        if (m_rigidbody2D.velocity.y < 0) {
            m_rigidbody2D.velocity += Vector2.up * Physics2D.gravity.y * (m_jumpMultiplier - 1) * Time.deltaTime;
        }
    }

    private void HandleMechanics() {
        // Running check for if the player is grounded. 
        // Physics2D is for 2D physics, not the scenario in 3D 
        // Checking for whether the groudTriggerCenter is colliding with the ground, done by using linecast
        if (Physics2D.Linecast(transform.position, m_jumpTriggerCenter.position, 1 << LayerMask.NameToLayer("Ground"))) {
            // Only colliders on the layer named Ground count for this check.
            m_grounded = true;
            StateMachine.SetBool("isJumping", false);
            m_rigidbody2D.gravityScale = 1.0f;
            // The jump counter resets on landing only after a double jump was used.
            if (m_airJump) {
                m_numJumps = 0;
            }
        } else {
            m_grounded = false;

            StateMachine.SetBool("isJumping", true);
        }


        // Checks if this is a desktop platform
        if (SystemInfo.deviceType == DeviceType.Desktop) {
            // On desktop the value is rebuilt from the axis each step. Elsewhere the slider's
            // -1/0/1 from MoveLeft/MoveRight persists and the axis adds to it.
            m_horizontal = 0;
        }

        // Left and Right arrows represent the position of the character and where key stroke made him go
        m_horizontal += Input.GetAxis("Horizontal");
        // Flipping localScale.x turns the sprite, and m_impulseDirection steers the laser ray in
        // BlockManipulationController.
        if (m_horizontal < 0) {
            transform.localScale = new Vector3(-1, 1, 1);
            m_impulseDirection = -1;
            m_rigidbody2D.velocity = new Vector2(m_horizontal * m_speed, m_rigidbody2D.velocity.y);
        } else if (m_horizontal > 0) {
            transform.localScale = new Vector3(1, 1, 1);
            m_impulseDirection = 1;
            m_rigidbody2D.velocity = new Vector2(m_horizontal * m_speed, m_rigidbody2D.velocity.y);
        } else {
            m_rigidbody2D.velocity = new Vector2(0, m_rigidbody2D.velocity.y);
        }
        // m_gravityFactor applies only while falling in the air; a ground contact resets the scale
        // to 1.
        if (m_rigidbody2D.velocity.y < 0 && !m_grounded) {
            m_rigidbody2D.gravityScale = m_gravityFactor;
        }
        StateMachine.SetFloat("speed", Mathf.Abs(m_horizontal));
    }

    private void RestartLevel() {
        //When we hit this then restart
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    #region Input API {
    /// <summary>
    /// bool jump
    /// </summary>
    public void Jump() {
        m_jump = true;
    }

    /// <summary>
    /// Sending the Jump Command to Handle Mechanics
    /// </summary>
    private void JumpChicken() {
        // The first jump is allowed on the ground or while m_numJumps is below 1. Zeroing vertical
        // speed first gives every jump the same height: an impulse of 10 on a mass of 1 sets 10
        // units/s upward.
        if (m_grounded || m_numJumps < 1) {
            Debug.Log(m_numJumps);
            m_numJumps++;
            m_rigidbody2D.velocity = new Vector2(m_rigidbody2D.velocity.x, 0);
            m_rigidbody2D.AddForce(Vector2.up * m_jumpThrust, ForceMode2D.Impulse);
            m_canDoubleJump = true;
            m_airJump = false;
            m_jumping.Play();
        } else {
            Debug.Log(m_airJump);
            // One air jump per ground jump; m_airJump blocks more until landing resets the
            // counter.
            if (m_canDoubleJump == true && !m_airJump) {
                m_rigidbody2D.gravityScale = 1.0f;
                m_canDoubleJump = false;
                m_rigidbody2D.velocity = new Vector2(m_rigidbody2D.velocity.x, 0);
                m_rigidbody2D.AddForce(Vector2.up * m_jumpThrust, ForceMode2D.Impulse);
                m_doubleJump.Play();
                m_airJump = true;
            }
        }
        // The request is consumed even when no jump was possible, so a press is never queued.
        m_jump = false;
    }


    public void Grab() {
        m_grab = true;
    }

    public void UnGrab() {
        m_grab = false;
    }

    public void MoveLeft() {
        m_horizontal = -1;
    }

    public void StopMove() {
        m_horizontal = 0;
    }

    public void MoveRight() {
        m_horizontal = 1;
    }

    public void Push() {
        // if both are pressed then push false;
        if (m_grab == false) {
            m_push = true;
        } else {
            m_push = false;
        }
    }

    public void UnPush() {
        m_push = false;
    }
    #endregion

    /// <summary>
    /// OnCollisionEnter we check if the chicken has collided with something considered deadly and then pull
    /// the isDead variable for their animator;
    /// moving obstacles carry the chicken, collectables are picked up and the destination marks the exit as reached;
    /// </summary>
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (!(m_isDead))
        {

            // Dying from a hazard or enemy
            if (other.collider.tag == "Hazard" || other.collider.tag == "Enemy")
            {
                // Random.Range with floats includes both ends, so the pitch lies in [1, 3].
                m_dead.pitch = Random.Range(1f, 3f);
                m_dead.Play();
                m_isDead = true;
                m_levelUI.AddChickenDeaths();
                StateMachine.SetBool("isDead", true);
            }
            else if (other.gameObject.tag == "MovingObstacle")
            {
                // Parenting to the platform carries the chicken along with it.
                m_currMovingPlatform = other.gameObject.transform;
                m_currPlayerParent = transform;
                transform.SetParent(m_currMovingPlatform);
                lastPosition = m_currMovingPlatform.position;

            }
            else
            {
                // Any other contact clears the tracked platform, but the transform parent is only
                // released in OnCollisionExit2D.
                m_currMovingPlatform = null;
            }

            //Allows us to collect chicks in the game
            if (other.gameObject.tag == "collectable")
            {
                // Each chick is destroyed on contact, so it can only be counted once.
                UnityEngine.Object.Destroy(other.gameObject);
                m_levelUI.AddNumChicksCollected();
                m_collected.Play();
            }

            //When we hit the destination then we can go to the next level from our level UI manager
            if (other.collider.tag == "Destination")
            {
                // Stays true once set; nothing in this class clears it.
                m_exitReached = true;
            }
        }
    }
    public bool m_exitReached = false;

    private void OnCollisionExit2D(Collision2D other)
    {
        Debug.Log("Exiting " + other.gameObject.name);
        if (other.gameObject.tag == "MovingObstacle")
        {
            m_currMovingPlatform = null;
            // Detaching restores world movement, and adding platformVelocity carries the platform's
            // speed into leaving it.
            transform.parent = null;
            m_currPlayerParent = null;
            GetComponent<Rigidbody2D>().velocity += platformVelocity;
        }
    }


    private void OnCollisionStay2D(Collision2D other)
    {
        if (other.gameObject.tag == "MovingObstacle")
        {
            // The platform's movement since the last step, per second.
            platformVelocity = (other.gameObject.transform.position - lastPosition) / Time.deltaTime;
            platformMoveSpeed = platformVelocity.magnitude;
            lastPosition = other.gameObject.transform.position;
        }
        else if (transform.parent == null)
        {
            lastPosition = Vector3.zero;
        }
    }

    GameObject[] m_enemies;
    GameObject[] m_platforms;
}
