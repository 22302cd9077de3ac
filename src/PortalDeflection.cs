/*
 * Deflects objects with PortalHitWall that enter this trigger. It finds which of four diagonal
 * corner offsets is nearest the object, swaps the velocity's x and y, and negates the result for
 * the (1, 1) and (-1, -1) corners. For example, velocity (3, 0) near (1, -1) becomes (0, 3), and
 * near (1, 1) it becomes (0, -3).
 */
using System.Collections.Generic;
using UnityEngine;

public class PortalDeflection : MonoBehaviour
{
    List<Vector3> corners = new List<Vector3>();
    // Start is called before the first frame update
    void Start()
    {
       corners.Add(new Vector3(1, 1, 0));
       corners.Add(new Vector3(-1, 1, 0));
       corners.Add(new Vector3(-1, -1, 0));
       corners.Add(new Vector3(1, -1, 0));
    }

    void OnTriggerEnter(Collider collision) {
        Debug.Log("hey am i colliding dude");
        if (collision.gameObject.GetComponent<PortalHitWall>()) {
            Vector3 closestCorner = new Vector3(0, 0, 0);
            // The starting value of 50 lets the first corner be taken as closest. A later corner
            // within 0.05 of the best distance so far destroys the object as an ambiguous hit.
            float closestDist = 50;
            foreach (Vector3 corner in corners) {
                Vector3 ballPos = collision.transform.position;
                Vector3 cornerPos = transform.position+corner;
                float dist = Vector3.Distance(cornerPos, ballPos);
                if (Mathf.Abs(closestDist - dist) < 0.05) {
                  Destroy(collision.gameObject);
                }
                if (dist <= closestDist){
                    closestDist = dist;
                    closestCorner = corner;
                }
            }
            Debug.Log(closestCorner + " portaldir");
            Rigidbody ball = collision.gameObject.GetComponent<Rigidbody>();
            Vector3 newvelocity = new Vector3(ball.velocity.y, ball.velocity.x, ball.velocity.z);
            if (closestCorner.x == closestCorner.y) {
                newvelocity = newvelocity*-1;
            }
            else if
            (ball.velocity.x == -1 && ball.velocity.y == 1 || ball.velocity.x == 1 && ball.velocity.y == -1) {
                newvelocity = newvelocity * -1;
            }

            
            ball.velocity = newvelocity;
        }
    }

    void Update()
    {
        
    }
}
