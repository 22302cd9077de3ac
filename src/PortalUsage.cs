/*
 * Fires a portal shot when either portal key is pressed, provided the Inventory reports a portal
 * gun, can_portal is set and on_nope is false. ShootPortal creates the projectile through
 * WeaponCreation and waits portal_time. It then gives the projectile the player and its colour for
 * PortalHitWall, aims it, and enables its collider. After a further reload_time it calls CanSword
 * on WeaponCreation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PortalUsage : MonoBehaviour
{
    public KeyCode PortalOrange;
    public KeyCode PortalBlue;
    public float portal_time = 0.05f;
    public float reload_time = 0.2f;
    public float portal_speed = 10.0f;
    public bool can_portal = true; 
    public Rigidbody portal_prefab;
    public bool on_nope;
    public LayerMask wallStuff;
    Animator animator;
    Movement mv;
    WeaponCreation wep_create;
    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        mv = GetComponent<Movement>();
        wep_create = GetComponent<WeaponCreation>();
    }

    private IEnumerator ShootPortal(bool orange)
    {
        // Cleared here; ProjectileAgain sets it again when the shot is destroyed.
        can_portal = false;
        Rigidbody newPortal;
        Vector2 offset;
        // CreateWeapon hands back the projectile and a facing offset through its out parameters.
        wep_create.CreateWeapon(portal_prefab, out newPortal, out offset, 0.2f);
        
        yield return new WaitForSeconds(portal_time);
        // Movement is turned back on after portal_time whether or not the projectile still exists.
        mv.DisableMovement = false;
        // If the projectile was destroyed during the wait, this test fails and the reload wait and
        // CanSword are skipped.
        if (newPortal != null){
            GameObject portalObject = newPortal.gameObject;
            
            portalObject.GetComponent<PortalHitWall>().player = this.gameObject;
            portalObject.GetComponent<PortalHitWall>().orange = orange;
            
            Vector3 direction = offset;
            // The ray runs from 0.4 below the player's centre to 0.3 above it; if it meets
            // anything on the wallStuff layers, the shot goes straight up instead of along the
            // facing offset.
            if(Physics.Raycast(transform.position + new Vector3(0,-0.4f, 0), Vector3.up, 0.7f, wallStuff)){
                direction = Vector3.up;
            }
            // Normalising keeps the speed at portal_speed whatever the offset's length; e.g.
            // offset (0.2,0) with speed 10 gives (10,0,0).
            newPortal.velocity = Vector3.Normalize(direction) * portal_speed;
            // Enabling the collider last means its trigger callbacks only come after player and
            // orange are assigned.
            newPortal.GetComponent<BoxCollider>().enabled = true;
            
            yield return new WaitForSeconds(reload_time);
            wep_create.CanSword();
        }
        
        
       
    }
    // Update is called once per frame
    void Update()
    {
        Debug.DrawLine(transform.position + new Vector3(0, -0.25f, 0), transform.position + new Vector3(0, -0.25f, 0) + Vector3.up);
        // Orange is tested first, so pressing both keys in the same frame fires orange.
        if(Input.GetKeyDown(PortalOrange) && GetComponent<Inventory>().havePortalGun() && can_portal && !on_nope)
        {
            StartCoroutine(ShootPortal(true));
        }
        else if(Input.GetKeyDown(PortalBlue) && GetComponent<Inventory>().havePortalGun() && can_portal && !on_nope)
        {
            StartCoroutine(ShootPortal(false));
        }
            
    }
}
