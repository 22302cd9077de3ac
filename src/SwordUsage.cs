/*
 * On the sword key, when WeaponCreation allows it, SwingSword plays the swing sound, freezes
 * movement, starts the sword animation and creates a sword. After sword_time it restores movement.
 * At full health with can_throw set the sword is shown and thrown along the facing offset at
 * sword_speed; otherwise it is destroyed at once. After reload_time it calls CanSword, and five
 * seconds later removes a thrown sword that still exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwordUsage : MonoBehaviour
{
    public KeyCode Sword;
    public float sword_time = 0.2f;
    public float reload_time = 0.05f;
    public float sword_speed = 10.0f;
    public Rigidbody sword_prefab;
    /// <summary>
    /// This class only ever clears it, so each instance throws once unless other code sets it
    /// again.
    /// </summary>
    public bool can_throw = true;
    public AudioClip swing_sound;
    public AudioClip throw_sound;
    Animator animator;
    HealthSystem health_sys;
    Movement mv;
    WeaponCreation wep_create;
    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        health_sys = GetComponent<HealthSystem>();
        mv = GetComponent<Movement>();
        wep_create = GetComponent<WeaponCreation>();
        animator.SetBool("sword", false);
    }

    private IEnumerator SwingSword()
    {
        AudioSource.PlayClipAtPoint(swing_sound, Camera.main.transform.position);

        mv.DisableMovement = true;
        animator.SetTrigger("sword");
        animator.SetBool("weapon", true);
        animator.speed = 1;
        Rigidbody newSword;
        Vector2 offset;
        wep_create.CreateWeapon(sword_prefab, out newSword, out offset, 0.7f);
        yield return new WaitForSeconds(sword_time);
        mv.DisableMovement = false;
        animator.SetBool("weapon", false);
        
        // One frame passes after the weapon flag is cleared before the throw decision.
        yield return null;
        // Only exact equality with MaxHealth allows a throw.
        if(health_sys.GetCurrentHealth() == health_sys.MaxHealth && can_throw){
            can_throw = false;
            AudioSource.PlayClipAtPoint(throw_sound, Camera.main.transform.position);
            GameObject swordObject = newSword.gameObject;
            swordObject.GetComponent<Renderer>().enabled = true;
            swordObject.AddComponent<DestroyOnWall>();
            if(swordObject != null){
                // The offset is not normalised, so the speed is its length times sword_speed; e.g.
                // (1,0) gives 10.
                newSword.velocity = offset * sword_speed;
            }
            
        }
        else{
            Destroy(newSword.gameObject);
        }


        
        
        yield return new WaitForSeconds(reload_time);
        wep_create.CanSword();

        yield return new WaitForSeconds(5f);
        // The check fails once the sword has been destroyed elsewhere, so only a surviving sword
        // is removed here.
        if(newSword){
            Destroy(newSword.gameObject);
        }
       
    }
    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(Sword) && wep_create.CanISword())
        {
            
            StartCoroutine(SwingSword());
            
        }

        
        
       
    }
}
