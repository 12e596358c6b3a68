using UnityEngine;

// the player's own movement, on the Horizontal and Vertical axes

public class ThirdPersonMovement : MonoBehaviour
{
    public float rotateSpeed = 2f; // read by MoveToClickPoint
    public float autoMoveSpeed = 8f; // read by MoveToClickPoint - 8 moves 1 unit per second
    public bool isMoving;
    public bool m_IsGrounded;

    void Update()
    {
        float horizontal = Input.GetAxis("Horizontal");
        float vertical = Input.GetAxis("Vertical");
        isMoving = horizontal != 0f || vertical != 0f;

        // same scale as click-moving
        transform.position += (transform.right * horizontal + transform.forward * vertical) * autoMoveSpeed * Time.deltaTime / 8.0f;

        // grounded while a short ray straight down hits the Walkable layer
        m_IsGrounded = Physics.Raycast(transform.position, Vector3.down, out RaycastHit groundHit, 0.2f, LayerMask.GetMask("Walkable"));
    }
}
