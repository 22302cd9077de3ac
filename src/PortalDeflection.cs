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
    List<Vector3> directions = new List<Vector3>();
    // Start is called before the first frame update
    void Start()
    {
       directions.Add(new Vector3(1, 1, 0));
       directions.Add(new Vector3(-1, 1, 0));
       directions.Add(new Vector3(-1, -1, 0));
       directions.Add(new Vector3(1, -1, 0));
    }

    void OnTriggerEnter(Collider collision) {
        Debug.Log("hey am i colliding dude");
        if (collision.gameObject.GetComponent<PortalHitWall>()) {
            Vector3 closernum = new Vector3(0, 0, 0);
            // The starting value of 50 lets the first corner be taken as closest. A later corner
            // within 0.05 of the best distance so far destroys the object as an ambiguous hit.
            float closernumdist = 50;
            foreach (Vector3 num in directions) {
                Vector3 partnum = collision.transform.position;
                Vector3 ballPos = transform.position+num;
                float dist = Vector3.Distance(ballPos, partnum);
                if (Mathf.Abs(closernumdist - dist) < 0.05) {
                  Destroy(collision.gameObject);
                }
                if (dist <= closernumdist){
                    closernumdist = dist;
                    closernum = num;
                }
            }
            Debug.Log(closernum + " portaldir");
            Rigidbody velocityOfBall = collision.gameObject.GetComponent<Rigidbody>();
            Vector3 newvelocity = new Vector3(velocityOfBall.velocity.y, velocityOfBall.velocity.x, velocityOfBall.velocity.z);
            if (closernum.x == closernum.y || -1 * closernum.x == -1 * closernum.y ) {
                newvelocity = newvelocity*-1;
            }
            else if
            (velocityOfBall.velocity.x == -1 && velocityOfBall.velocity.y == 1 || velocityOfBall.velocity.x == 1 && velocityOfBall.velocity.y == -1) {
                newvelocity = newvelocity * -1;
            }

            
            velocityOfBall.velocity = newvelocity;
        }
    }

    void Update()
    {
        
    }
}
