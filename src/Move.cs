/*
 * Moves a first-person CharacterController each frame. Update runs MoveStateHandler to pick a
 * state and speed multiplier, then MoveHandler to apply walking, air control, jumps, gravity and
 * crouch scaling, then SlideHandler to push a fading slide. Only after these does it refresh the
 * ground and wall sphere checks, so the handlers see the previous frame's results. FixedUpdate
 * measures how far the player moved in each fixed step, and that distance decides when a wall run
 * starts or ends and which way it goes. Falling below y = -50 puts the player back at (0, 5, 0).
 */
using UnityEngine;

public class Move : MonoBehaviour
{
    float speedMult = 1;
    public CharacterController controller;

    public float baseSpeed = 8f;

    public float gravity = -20f;
    public float jumpHeight = 2f;

    public float walkMult = 1f;
    public float sprintMult = 1.5f;
    public float crouchMult = 0.5f;
    public float airStrafe = 10f;
    int jumpAmount = 2;

    public float crouchYMult = 0.5f;
    /// <summary>
    /// Holds the input move vector from the last MoveHandler call, already scaled by speed and
    /// capped at 10 when grounded; a new slide copies it as its starting velocity.
    /// </summary>
    Vector3 readVelocity;


    float speed;


    public float timeToWait;
    int timeToWaitInt;

    float slideTime;
    Vector3 currentPosition;
    Vector3 lastPosition;
    Vector3 velocityVector;
    float playerVelocity;

    bool slideEndCrouch;
    public enum MovementState
    {
        sliding,
        crouching,
        sprinting,
        walking,
        air
    }
    public MovementState state;


    private Vector3 currentVelocity;
    private Vector3 finalVelocity;
    private Vector3 slideStartVelocity;


    void MoveStateHandler()
    {
        // Holding Sprint and pressing Crouch on the ground starts a slide. slideTime starts at 10
        // and drops by 30 per second, so a slide lasts about a third of a second.
        if (isGrounded && Input.GetButton("Sprint") && Input.GetButtonDown("Crouch"))
        {
            slideStartVelocity = readVelocity;
            slideTime = 10;
            return;
        }
        // Because && binds tighter than ||, a finished slide forces crouching even in the air
        // until Sprint is pressed again.
        if (isGrounded && Input.GetButton("Crouch") || slideEndCrouch)
        {
            state = MovementState.crouching;
            speedMult = crouchMult;
            return;
        }
        if (isGrounded && Input.GetButton("Sprint"))
        {
            state = MovementState.sprinting;
            speedMult = sprintMult;
            return;
        }
        if (isGrounded)
        {
            state = MovementState.walking;
            speedMult = walkMult;
            return;
        }
        state = MovementState.air;
    }
    void MoveHandler()

    {

        speed = speedMult * baseSpeed;
        float x = Input.GetAxis("Horizontal");
        float z = Input.GetAxis("Vertical");

        Vector3 move = transform.right * x + transform.forward * z;



        if (isGrounded)
        {
            move *= speed;
            // Ground speed is capped at 10 units per second, so sprinting (8 × 1.5 = 12) is held
            // to 10.
            move = Vector3.ClampMagnitude(move, 10f);
            controller.Move(move * Time.deltaTime);
            currentVelocity = controller.velocity;
        }
        else if (Input.GetButtonDown("Jump") && jumpAmount > 0)
        {
            // An air jump adds a burst of steering: with walk speed 8 and airStrafe 10, full input
            // adds 40, which the cap then limits to 10.
            currentVelocity = currentVelocity + move * speed * 0.5f * airStrafe;
            currentVelocity = Vector3.ClampMagnitude(currentVelocity, 10f);
            controller.Move(currentVelocity * Time.deltaTime);
        }
        else if (!Input.GetButtonDown("Jump"))
        {
            // In the air, input steers the carried momentum, but the result is not stored back, so
            // currentVelocity stays what it was when the player left the ground or last
            // air-jumped.
            finalVelocity = currentVelocity + move * airStrafe;
            finalVelocity = Vector3.ClampMagnitude(finalVelocity, 10f);
            if (!isWallRunning)
            {
                controller.Move(finalVelocity * Time.deltaTime);
            }
            else
            {
                controller.Move(wallRunVec * Time.deltaTime);
            }
        }

        readVelocity = move;

        // The jump velocity sqrt(2·h·|g|) reaches jumpHeight; with the defaults that is sqrt(80) ≈
        // 8.94.
        if (Input.GetButtonDown("Jump") && isGrounded) { velocity.y = Mathf.Sqrt(jumpHeight * -2f * gravity); }
        else if (Input.GetButtonDown("Jump") && jumpAmount > 0 && !canWallRun)
        {
            // Air jumps aim 1.2 times higher, sqrt(96) ≈ 9.80, and are skipped near a wall, where
            // Jump starts a wall run instead.
            velocity.y = Mathf.Sqrt(jumpHeight * 1.2f * -2f * gravity);
            jumpAmount--;

        }
        if (isGrounded)
        {
            jumpAmount = 2;
        }
        if (isGrounded)
        {
            controller.stepOffset = 0.5f;
        }
        else { controller.stepOffset = 1f; }
        if (isWallRunning)
        {
            // While wall running, vertical velocity is zeroed, so the player keeps their height
            // while wallRunVec carries them along.
            velocity.y = 0;
            controller.Move(velocity * Time.deltaTime);
        }
        else
        {
            velocity.y += gravity * Time.deltaTime;
            controller.Move(velocity * Time.deltaTime);
        }
        if (state == MovementState.crouching || slideTime > 0)
        {
            transform.localScale = new Vector3(transform.localScale.x, crouchYMult, transform.localScale.z);
        }
        else { transform.localScale = new Vector3(transform.localScale.x, startYMult, transform.localScale.z); }
    }
    void SlideHandler()
    {
        if (slideTime > 0)
        {
            state = MovementState.sliding;
            speedMult = 0;
            // Slide movement scales with the remaining slideTime, so it starts at 3 times the
            // entry velocity and fades to zero.
            controller.Move(slideStartVelocity * Time.deltaTime * (slideTime * 0.3f));

            slideTime -= 30 * Time.deltaTime;

        }

        if (slideTime < 0)
        {
            slideEndCrouch = true;
        }

        if (Input.GetButtonDown("Sprint"))
        {
            slideTime = 0;
            slideEndCrouch = false;
        }
    }
    public float groundDistance = 0.5f;

    public Transform groundCheck;
    public LayerMask groundMask;


    Vector3 velocity;

    bool isGrounded;

    public Transform wallCheck;
    public LayerMask wallMask;
    public float wallDistance = 1f;
    bool canWallRun = false;


    bool isWallRunning;
    float startYMult = 1;

    Vector3 wallRunVec;
    float wallRunCooldown;
    Vector3 move;

    void CancelWallRun()
    {
        isWallRunning = false;
        // Update lowers this by 5 per second, so a new wall run is blocked for about one second.
        wallRunCooldown = 5;
    }
    void Start()
    {
        startYMult = transform.localScale.y;
    }

    private void FixedUpdate()
    {
        currentPosition = controller.transform.position;
        // This is the distance moved per fixed step, not per second; the 0.15 and 0.18 limits in
        // Update compare against it.
        velocityVector = currentPosition - lastPosition;
        playerVelocity = velocityVector.magnitude;
        lastPosition = currentPosition;
    }
    void Update()
    {
        MoveStateHandler();
        MoveHandler();
        SlideHandler();

        isGrounded = Physics.CheckSphere(groundCheck.position, groundDistance, groundMask);

        if (isGrounded && velocity.y < 0)
        {
            // Resetting to a fixed small downward speed stops fall speed from building up while
            // the player stands.
            velocity.y = -5f;
        }


        canWallRun = Physics.CheckSphere(wallCheck.position, wallDistance, wallMask);
        if (isWallRunning && Input.GetButtonDown("Jump"))
        {
            CancelWallRun();
            // Jumping off a wall uses half of jumpHeight, giving sqrt(40) ≈ 6.32 with the
            // defaults.
            velocity.y = Mathf.Sqrt(jumpHeight * 0.5f * -2f * gravity);
        }

        if (isWallRunning && !canWallRun) { CancelWallRun(); }
        if (isWallRunning && playerVelocity < 0.18f) { isWallRunning = false; }

        // This runs after the wall-jump cancel has set the cooldown, so the same Jump press cannot
        // restart a wall run at once.
        if (canWallRun && Input.GetButtonDown("Jump") && !isGrounded && wallRunCooldown <= 0 && playerVelocity > 0.15f)
        {
            isWallRunning = true;

        }
        else if (isGrounded || !canWallRun)
        {
            isWallRunning = false;
        }
        if (canWallRun && Input.GetButtonDown("Jump"))
        {
            // The wall-run direction is the last fixed-step movement times 10 with its vertical
            // part halved; while running, it is multiplied by speed each frame and capped at 15.
            wallRunVec = velocityVector * 10;
            wallRunVec.y = wallRunVec.y * 0.5f;
        }
        if (isWallRunning)
        {
            jumpAmount = 2;
            wallRunVec = Vector3.ClampMagnitude(wallRunVec * speed, 15f);
            wallRunCooldown = 0;
        }
        else if (wallRunCooldown > 0)
        {
            wallRunCooldown -= 5 * Time.deltaTime;
        }
        Debug.Log(playerVelocity);

        if (controller.transform.position.y < -50f)
        {
            controller.transform.position = new Vector3(0, 5, 0);
            // Syncing pushes the new position to physics, so the controller's next Move starts
            // from the respawn point.
            Physics.SyncTransforms();
            velocity.y = 0;
        }
    }
}
