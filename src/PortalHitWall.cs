/*
 * A fired portal shot decides what to do with each collider it touches. Surfaces that can't take a
 * portal make it vanish. An enemy is handed to the player's PortalMang to be thrown, and the shot
 * vanishes. A Wall or pillar gets a blue or orange portal facing back along the shot's flight, and
 * the shot vanishes. The hit surface is retagged to portal_wall or portal_pillar, so later shots
 * vanish on it until PortalMang or Reset restores the tag. Colliders with none of the checked tags
 * leave the shot flying.
 */
using System.Collections.Generic;
using UnityEngine;

public class PortalHitWall : MonoBehaviour
{
    public GameObject player; 
    public GameObject portalBlue;
    public GameObject portalOrange;
    private List<Vector3> directions = new List<Vector3>();
    /// <summary>
    /// Set by PortalUsage before the shot's collider is enabled; it chooses both the prefab and the
    /// PortalMang slot the new portal goes into.
    /// </summary>
    public bool orange;
    private bool placingPortal = false;
    // Start is called before the first frame update
    void Start()
    {
        directions.Add(Vector3.right);
        directions.Add(Vector3.left);
        directions.Add(Vector3.up);
        directions.Add(Vector3.down);
    }

    private void MakePortal(Collider other)
    {   
        if(placingPortal == false){
            placingPortal = true;
            // These tags cover surfaces that already hold a portal (portal_wall, portal_pillar), a
            // portal itself, and doors, locks and no_portal spots.
            if(other.CompareTag("portal_wall") || other.CompareTag("no_portal") || other.CompareTag("portal_pillar") || other.CompareTag("Door") || other.CompareTag("portal") || other.CompareTag("Lock")){
                placingPortal = false;
                Destroy(this.gameObject);
            }
            else if(other.CompareTag("enemy")){
                player.GetComponent<PortalMang>().ThrowEnemy(other.gameObject, orange);
                placingPortal = false;
                Destroy(this.gameObject);
            }
            else if(other.CompareTag("Wall") || other.CompareTag("pillar")){
                GameObject portalToInst;
                if(orange){
                    portalToInst = portalOrange;
                }else{
                    portalToInst = portalBlue;
                }
                // The portal is placed at the hit object's own position, not at the point of
                // contact.
                var newportal = Instantiate(portalToInst, other.transform.position, Quaternion.identity);
                // The portal's up axis points against the shot's flight, so it faces where the
                // shot came from; e.g. velocity (10,0,0) gives up = (-1,0,0).
                Vector3 norm = Vector3.Normalize(GetComponent<Rigidbody>().velocity) * (-1);
                newportal.transform.up = norm;
                // PortalMang reads this tag back to restore Wall or pillar when the portal is
                // replaced or destroyed by a throw.
                if(other.CompareTag("Wall")){
                    other.tag = "portal_wall";
                }else{
                    other.tag = "portal_pillar";
                }
                newportal.GetComponent<Transport>().wall = other.gameObject;
                
                newportal.GetComponent<Transport>().player = player;
                // AddPortal destroys any earlier portal of the same colour and links the new one
                // with the other colour's portal if there is one.
                player.GetComponent<PortalMang>().AddPortal(ref newportal, orange);
                Destroy(this.gameObject);
            }
            placingPortal = false;
            
        }

            
    }
    
    void OnTriggerEnter(Collider other){
        MakePortal(other);

        
    }
    void OnTriggerStay(Collider other){
        MakePortal(other);
        
    }
    void LateUpdate(){
        placingPortal = false;
    }



}
