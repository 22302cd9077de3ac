/*
 * When the player leaves this trigger, every surface tagged as holding a portal is retagged to
 * pillar or Wall. Both of the player's portals are destroyed, and each listed mirror block goes
 * back to the position its Pushable recorded at Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class Reset : MonoBehaviour
{
    public List<GameObject> mirror_blocks;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnTriggerExit(Collider other)
    {
        Debug.Log("hello");
        if(other.gameObject.CompareTag("player")){
            PortalMang portmang = other.gameObject.GetComponent<PortalMang>();
            // The tag search covers surfaces anywhere in the scene, not just near this trigger.
            GameObject[] portalPillars = GameObject.FindGameObjectsWithTag("portal_pillar");
            foreach (GameObject pillar in portalPillars){
                pillar.tag = "pillar";
            }
            GameObject[] portalWalls = GameObject.FindGameObjectsWithTag("portal_wall");
            foreach (GameObject wall in portalWalls){
                wall.tag = "Wall";
            }
            
            Destroy(portmang.portalA);
            Destroy(portmang.portalB);
            foreach(GameObject block in mirror_blocks){
                // Every listed block must carry a Pushable for its original_pos.
                block.transform.position = block.GetComponent<Pushable>().original_pos;
            }
        }
    }

}
