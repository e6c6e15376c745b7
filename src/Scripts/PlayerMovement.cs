/*
 * Moves a CharacterController along the Horizontal and Vertical axes, turns it to face the input
 * direction and offers a short sprint.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float moveSpeed = 20.0f;
    private CharacterController playerController;
    private float timer;
    private bool timerActive = false;
    private bool canSprint = true;
    // Start is called before the first frame update
    void Start()
    {   
        playerController = GetComponent<CharacterController>();
        
    }

    // Update is called once per frame
    void Update()
    {
        // Uses world axes, and Move applies no gravity.
        Vector3 moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
        playerController.Move(moveDirection * Time.deltaTime * moveSpeed);

        if (moveDirection != Vector3.zero)
        {
            playerController.transform.forward = moveDirection;
        }

        // Sprint triples speed for half a second, for example 20 to 60 and back; canSprint blocks
        // another press while the boost lasts.
        if (Input.GetKeyDown(KeyCode.LeftShift) && canSprint) {
            timer = Time.time;
            canSprint = false;
            timerActive = true;
            moveSpeed *= 3;
        }

        if (timerActive) {
            if (Time.time > timer + 0.5f) {
                moveSpeed /= 3;
                timerActive = false;
                canSprint = true;
            }
            
        }


    }
}
