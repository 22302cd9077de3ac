/*
 * Adds player input to the Rigidbody's velocity every frame, so the ball speeds up over time
 * instead of moving at a fixed speed. Every collision is passed to each callback that other code
 * has added to collision_callbacks.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZALVATOFunBallController : MonoBehaviour
{      
    public delegate void VoidFunctionCollisionParam(Collision coll);
    public List<VoidFunctionCollisionParam> collision_callbacks = new List<VoidFunctionCollisionParam>();
    private Rigidbody rb;
    
    public float acceleration = 1f;


    void Awake()
    {
      
      rb = GetComponent<Rigidbody>();

    }

    void Start() {
      // Freezing Z keeps the ball on the flat play plane even when collisions push it.
      GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
    }

    // Update is called once per frame
    void Update()
    {
       rb.velocity += (new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"))) * acceleration * Time.deltaTime;
    }

    void OnCollisionEnter(Collision collision) {
      foreach(VoidFunctionCollisionParam callback in collision_callbacks) {
        callback(collision);
      }
    }

}
