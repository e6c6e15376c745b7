/*
 * Moves a Rigidbody character from keys: W/S walk, Q/E strafe, A/D turn, Space jumps and Left
 * Shift dashes in the held direction. Update samples keys and applies one-off forces for jumps and
 * dashes. FixedUpdate turns held keys into a steady 5 units per second velocity and rotates the
 * body. A dash blocks walking and turning for one second through isDashing and timer. Grounding is
 * tracked by collisions with an object named Ground.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{   

    Rigidbody controller;
    
    bool goingFoward = false;
    bool goingBackward = false;
    bool goingLeft = false;
    bool goingRight = false;
    bool dash = false;
    bool isDashing = false;
    bool turningLeft = false;
    bool turningRight = false;
    bool jumping = false;
    bool grounded = false;
    float timer;
    // Start is called before the first frame update
    void Start()
    {   
        controller = GetComponent<Rigidbody>();
        
    }

    // Update is called once per frame
    void Update()
    {
       
        goingFoward = Input.GetKey(KeyCode.W);
        goingBackward = Input.GetKey(KeyCode.S);
        goingLeft = Input.GetKey(KeyCode.Q);
        goingRight = Input.GetKey(KeyCode.E);
        dash = Input.GetKeyDown(KeyCode.LeftShift);
        turningLeft = Input.GetKey(KeyCode.A);
        turningRight = Input.GetKey(KeyCode.D);
        jumping = Input.GetKeyDown(KeyCode.Space);
        // With no move key held, horizontal velocity is cleared so the body stops at once, while
        // gravity still acts on y.
        if (!goingFoward && !goingBackward && !goingLeft && !goingRight) {
            controller.velocity = new Vector3(Vector3.zero.x, controller.velocity.y, Vector3.zero.z);

        }


        if (jumping && grounded) {
            controller.AddForce (transform.up * 400);
        }

        // Only the first matching direction dashes per press, because isDashing is set at once;
        // forward pushes with 600, the others with 800.
        if (goingFoward && dash && !isDashing) {
            isDashing = true;
            timer = Time.time;
            controller.AddForce(transform.forward * 600);
        }

        if (goingBackward && dash && !isDashing)
        {
            isDashing = true;
            timer = Time.time;
            controller.AddForce(-transform.forward * 800);
        
        }

        if (goingLeft && dash && !isDashing)
        {
            isDashing = true;
            timer = Time.time;
            controller.AddForce(-transform.right * 800);

        }
        if (goingRight && dash && !isDashing)
        {
            isDashing = true;
            timer = Time.time;
            controller.AddForce(transform.right * 800);

        }

        // The dash lock ends one second after the press; because timer starts at 0, no lock
        // applies once the first second has passed.
        if (timer + 1f < Time.time)
        {
            isDashing = false;
        }
    }

    void FixedUpdate()
    {
        if(!isDashing) {
            // Each branch overwrites velocity, so with several keys held the later branch wins;
            // for example, W plus E moves only right.
            if (goingFoward)
            {
                controller.velocity = new Vector3(transform.forward.x * 5f, controller.velocity.y, transform.forward.z * 5f);
            }

            if (goingBackward)
            {
                controller.velocity = new Vector3(transform.forward.x * -5f, controller.velocity.y, transform.forward.z * -5f);
            }

            if (goingLeft)
            {
                controller.velocity = new Vector3(transform.right.x * -5f, controller.velocity.y, transform.right.z * -5f);
            }

            if (goingRight)
            {
                controller.velocity = new Vector3(transform.right.x * 5f, controller.velocity.y, transform.right.z * 5f);
            }


            if (turningLeft)
            {
                // This is 1.5 degrees per physics step, about 75 degrees per second at the default
                // 50 Hz step.
                transform.Rotate(0, -1.5f, 0);
            }

            if (turningRight)
            {
                transform.Rotate(0, 1.5f, 0);
            }
        }
    }

    void OnCollisionEnter(Collision collision) {
        if(collision.gameObject.name == "Ground") {
            grounded = true;
        }
    }

    void OnCollisionExit(Collision collision) {
        if(collision.gameObject.name == "Ground" && grounded == true) {
            grounded = false;
        }
    }
}
