/*
 * Sits on each spawned portal; PortalMang fills otherPortal and wall, PortalHitWall fills player.
 * Once linked, any colliding object with Movement appears one unit in front of the linked portal,
 * with movement disabled for 0.2 seconds. Weapon or bomb triggers appear 1.1 units in front of it,
 * turn to face out, and keep their speed along its up axis. With otherPortal unset both handlers
 * do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Transport : MonoBehaviour
{
    public GameObject otherPortal; // The portal that this portal is linked to.
    public GameObject player;
    public GameObject wall;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    IEnumerator stopAfterPort(Movement mv)
    {
        yield return new WaitForSeconds(0.2f);
        mv.DisableMovement = false;
    }
    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.GetComponent<Movement>() != null){
            if(otherPortal != null){
                
                collision.gameObject.GetComponent<Movement>().DisableMovement = true;
                // Landing one unit along the exit's up axis keeps the object clear of the exit
                // portal's wall.
                collision.transform.position = otherPortal.transform.position + otherPortal.transform.up;
                StartCoroutine(stopAfterPort(collision.gameObject.GetComponent<Movement>()));
            }
        }
        
        

    }
    void OnTriggerEnter(Collider other){
        if(other.gameObject.CompareTag("weapon") || other.gameObject.CompareTag("bomb")){
            if (otherPortal != null){
                other.transform.position = otherPortal.transform.position + otherPortal.transform.up * 1.1f;
                // The object's right axis is turned to the exit direction, so it faces the way it
                // now travels.
                other.transform.right = otherPortal.transform.up;
                // Speed is kept and direction replaced; e.g. (0,-10,0) entering, with an exit
                // facing +x, leaves as (10,0,0).
                other.gameObject.GetComponent<Rigidbody>().velocity = Vector3.Magnitude(other.gameObject.GetComponent<Rigidbody>().velocity) * otherPortal.transform.up;
            }
             
        }
    }
    



    // Update is called once per frame
    void Update()
    {
        
    }
}
