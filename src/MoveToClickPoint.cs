/*
 * Moves the object toward a point picked with the middle mouse button by setting position and
 * rotation directly. Update copies speed and turn rate from ThirdPersonMovement and cancels click
 * movement whenever that component reports movement or grounding; FixedUpdate then steps toward
 * target.
 */
using UnityEngine;
using UnitySteer.Behaviors;

// this drives the player around by transforming the position directly

public class MoveToClickPoint : MonoBehaviour
{
    ThirdPersonMovement move;
    
    public float clickableDistance = 1f;
    public Vector3 target;
    public float distRemaining;
    public bool isClickMoving;
    private float speed;
    private float rotateSpeed;


    void Start()
    {
        move = GetComponent<ThirdPersonMovement>();
    }

    void Update()
    {
        rotateSpeed = move.rotateSpeed;
        speed = move.autoMoveSpeed;

        // middle mouse version
        if (Input.GetMouseButtonDown(2))
        {
            RaycastHit hit;
            // With the default reach of 1, most clicks miss. The old target is then kept, and
            // click-moving does not start.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, clickableDistance))
            {
                target = hit.point;
                isClickMoving = true;
            }
        }

        // This runs after the click check in the same Update, so a click while grounded or moving
        // is cancelled before FixedUpdate acts on it.
        if (move.isMoving || move.m_IsGrounded)
        {
            isClickMoving = false;
        }
    }

    void FixedUpdate()
    {
           ClickToMove(target);
           // Measured after the move, so RotateTowards uses the previous step's distance and stops
           // turning within 1 unit.
           distRemaining = Vector3.Distance(target, transform.position);        
        
    }

    void ClickToMove(Vector3 target)
    {       

        if (isClickMoving)
        {
            RotateTowards(target);
            MoveTowards(target);
        }        
    }

    void RotateTowards(Vector3 target)
    {
        Quaternion targetLookRotation = Quaternion.LookRotation(target - transform.position);
        if (distRemaining > 1.0f)
        {
            if (transform.position != Vector3.zero)
            {

                transform.rotation = Quaternion.Slerp(transform.rotation, targetLookRotation, rotateSpeed * Time.deltaTime * 1.0f);
            }
            else
            {
                Debug.Log("targetPosition = " + target);
                Debug.Log("targetLookRotation = " + targetLookRotation);
            }
        }           
    }

    void MoveTowards(Vector3 target)
    {
        // Dividing by 8 slows the step: speed 4 at deltaTime 0.02 moves 0.01 units.
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime / 8.0f);
    }
}
