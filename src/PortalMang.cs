/*
 * Holds the player's two portals, portalA for blue and portalB for orange, and links them through
 * their Transport components. AddPortal, called by a shot that lands on a wall, fills the slot of
 * the shot's colour. It restores the old portal's surface tag and cross-links the new portal with
 * the other one if it exists. ThrowEnemy, called when a shot hits an enemy, places the enemy in
 * front of the other colour's portal and launches it along that portal's up axis. It then destroys
 * the portal of the shot's colour, and returnMovement gives the enemy control back after
 * disableTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PortalMang : MonoBehaviour
{
    /// <summary>
    /// Speed the thrown enemy leaves the portal with, along the portal's up axis.
    /// </summary>
    public float throwSpeed = 5.0f;
    /// <summary>
    /// Seconds the thrown enemy's Movement stays disabled before returnMovement restores it.
    /// </summary>
    public float disableTime = 0.5f;
    public GameObject portalA;
    public GameObject portalB;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Counts frame times until disableTime passes, then zeroes the enemy's velocity and re-enables
    /// its Movement; e.g. 0.5 seconds at 60 fps ends after about 30 frames.
    /// </summary>
    private IEnumerator returnMovement(GameObject enemy)
    {
        var t = 0.0f;
        while (t < disableTime)
        {
            yield return null;
            t += Time.deltaTime;
        }
        enemy.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, 0.0f, 0.0f);
        enemy.GetComponent<Movement>().DisableMovement = false;
    }

    /// <summary>
    /// An orange shot hitting an enemy pops it out of the blue portal (portalA) and removes the
    /// orange one; a blue shot does the reverse. With no portal to pop it out of, nothing happens.
    /// </summary>
    public void ThrowEnemy(GameObject enemy, bool orange)
    {
        GameObject portalIn; GameObject portalOut;
        if(!orange){
            portalIn = portalB;
            portalOut = portalA;
        }else{
            portalIn = portalA;
            portalOut = portalB;
        }
        // With no exit portal the enemy is left untouched and no coroutine starts.
        if(portalIn == null){
            return;
        }
        enemy.GetComponent<Movement>().DisableMovement = true;

        // One unit along the exit portal's up axis puts the enemy in front of the portal rather
        // than inside its wall.
        enemy.transform.position = portalIn.transform.position + portalIn.transform.up;
        enemy.GetComponent<Rigidbody>().velocity = portalIn.transform.up * throwSpeed;
        if(portalOut != null){
            // portal_wall goes back to Wall and any other tag to pillar, so the surface can take a
            // portal again.
            if(portalOut.GetComponent<Transport>().wall.CompareTag("portal_wall"))
            {
                portalOut.GetComponent<Transport>().wall.tag = "Wall";
            }
            else{
                portalOut.GetComponent<Transport>().wall.tag = "pillar";
            }
            Destroy(portalOut);
        }
        StartCoroutine(returnMovement(enemy));
    }



    /// <summary>
    /// The ref parameters are the portalA and portalB fields themselves, so assigning
    /// portalToReplace writes the slot directly. When the other slot is empty the new portal is
    /// left unlinked; placing the other colour later links both through this same code.
    /// </summary>
    private void changeAndAdd(ref GameObject portalToReplace, ref GameObject portalToConnect, ref GameObject newPortal)
    {
        if(portalToReplace != null){
            if(portalToReplace.GetComponent<Transport>().wall.CompareTag("portal_wall"))
            {
                portalToReplace.GetComponent<Transport>().wall.tag = "Wall";
            }
            else{
                portalToReplace.GetComponent<Transport>().wall.tag = "pillar";
            }
            Destroy(portalToReplace);
        }
        
        portalToReplace = newPortal;
        
        
        if(portalToConnect != null)
        {
            portalToReplace.GetComponent<Transport>().otherPortal = portalToConnect;
            portalToConnect.GetComponent<Transport>().otherPortal = portalToReplace;
        }
    }
    public void AddPortal(ref GameObject newPortal, bool orange)
    {
        
        // A blue shot (orange false) fills portalA and links to portalB; orange does the reverse.
        if(!orange){
            changeAndAdd(ref portalA, ref portalB, ref newPortal);
        }else{
            changeAndAdd(ref portalB, ref portalA, ref newPortal);
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
