/*
 * Runs an enemy's boomerang throw as a coroutine. The weapon is created beside the enemy and flies
 * outward for travel_time, or until HitSomething is called. It is then pulled back to the enemy
 * and destroyed, and the enemy's movement is re-enabled. elapsed_time and hit_something are shared
 * by the coroutine and HitSomething, and they are reset only when a throw finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBoomerangUsage : MonoBehaviour
{
    public float boomerang_time = 0.1f;
    public float reload_time = 0.1f;
    public float travel_time = 0.5f;
    public float boomerang_speed = 10f;
    public float hit_boomerang_speed = 15f;

    public Rigidbody boomerang_prefab;
    Movement mv;
    WeaponCreation wep_create;
    Animator animator;

    float elapsed_time;
    bool hit_something = false;
    Rigidbody newBoomerang;
    // Start is called before the first frame update
    void Start()
    {
      mv = GetComponent<Movement>();
      wep_create = GetComponent<WeaponCreation>();
      animator = GetComponent<Animator>();
    }

    IEnumerator ShootBoomerang() {
      Debug.Log("boomerang prefab"+boomerang_prefab);
      Vector2 offset;
     wep_create.CreateWeapon(boomerang_prefab, out newBoomerang, out offset, 0.7f);
     newBoomerang.gameObject.GetComponent<BoomerangDamage>().entity = this.gameObject;
     Debug.Log("new_boomerang"+newBoomerang);
     Debug.Log("offset"+offset);
     yield return new WaitForSeconds(boomerang_time);

     newBoomerang.velocity = offset * boomerang_speed;

     yield return null;
     while(elapsed_time < travel_time) {
       
      if (hit_something) {
        break;
      }
      elapsed_time += Time.deltaTime;
      yield return null;
     }
     newBoomerang.velocity = new Vector2(0,0);
     // step uses the delta time of this one frame and is never recomputed, so the boomerang closes
     // the same distance on every return frame.
     float step = boomerang_speed * Time.deltaTime;
     while(Vector2.Distance(newBoomerang.transform.position, this.transform.position) > 0.5f) {
        newBoomerang.transform.position = Vector2.MoveTowards(newBoomerang.transform.position, this.transform.position, step);
        
        yield return null;
     }

     yield return new WaitForSeconds(reload_time);
     Destroy(newBoomerang.gameObject);
     yield return new WaitForSeconds(reload_time);
     
     hit_something = false;
     elapsed_time = 0;
     mv.DisableMovement = false;
    }

    public void HitSomething() {
      hit_something = true;
    } 

    // Update is called once per frame

    void Update() {
      if (mv.DisableMovement == false) {
        // Random.Range(0,1000) yields 0 to 999, so only 997, 998 and 999 pass. That is about a
        // 0.3% chance per frame while movement is enabled.
        if (Random.Range(0,1000) > 996) {
          StartCoroutine(ShootBoomerang());
        }
        
      }
         
    }

    private void OnDestroy() {
        if (newBoomerang != null) {
            Destroy(newBoomerang.gameObject);
        }
    }



}
