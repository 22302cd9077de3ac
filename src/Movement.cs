/*
 * Moves a Rigidbody at movespeed while keeping it on a half-unit grid. When moving along one axis,
 * the object is first steered onto the nearest half-unit line of the other axis, with the input
 * turned into sideways motion until it lines up. A MoveSpeed of -1 means use movespeed. rb is
 * fetched lazily in case a move is called before Start.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    Rigidbody rb;
    public float movespeed = 4;
    public bool DisableMovement;
    public bool isTransitioning = false;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    public void MoveHorizontal(Vector2 current_input, float MoveSpeed = -1)
    {
        if (MoveSpeed == -1) {
            MoveSpeed = movespeed;
        }
        if (rb == null) {
            rb = GetComponent<Rigidbody>();
        }
        // For example, y 2.3 gives desiredY of round(4.6)/2 = 2.5. With input (1, 0) and speed 4,
        // velocity becomes (0, 4), moving up until the gap is within one frame's travel, where the
        // object snaps to the line and horizontal motion begins.
        float desiredY = Mathf.Round(transform.position.y * 2) / 2;
        if (Mathf.Abs(transform.position.y - desiredY) < MoveSpeed * Time.deltaTime) {
            transform.position = new Vector2(transform.position.x, desiredY);
        }
        if (transform.position.y < desiredY) {
            rb.velocity = new Vector2(current_input.y, Mathf.Abs(current_input.x)) * MoveSpeed;
        }
        else if (transform.position.y > desiredY) {
            rb.velocity = new Vector2(current_input.y, Mathf.Abs(current_input.x) * -1) * MoveSpeed;
        }
        else {
            rb.velocity = current_input * MoveSpeed;
        }
    }

    public void MoveVertical(Vector2 current_input, float MoveSpeed = -1) {
        if (MoveSpeed == -1) {
            MoveSpeed = movespeed;
        }
        if (rb == null) {
            rb = GetComponent<Rigidbody>();
        }
        float desiredX = Mathf.Round(transform.position.x * 2) / 2;
        // This mirrors MoveHorizontal with the axes swapped: while off the x line, vertical input
        // becomes motion toward that line.
        if (Mathf.Abs(transform.position.x - desiredX) < MoveSpeed * Time.deltaTime) {
            transform.position = new Vector2(desiredX, transform.position.y);
        }
        if (transform.position.x < desiredX) {
            rb.velocity = new Vector2(Mathf.Abs(current_input.y), current_input.x) * MoveSpeed;
        }
        else if (transform.position.x > desiredX) {
            rb.velocity = new Vector2(Mathf.Abs(current_input.y) * -1, current_input.x) * MoveSpeed;
        }
        else {
            rb.velocity = current_input * MoveSpeed;
        }
    }

    public void MoveDiagonal(Vector2 current_input, float MoveSpeed = -1) {
        if (MoveSpeed == -1) {
            MoveSpeed = movespeed;
        }
        if (rb == null) {
            rb = GetComponent<Rigidbody>();
        }
        rb.velocity = current_input*MoveSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
