/*
 * Fires three-shot volleys at the player and plays a looping sound, but only while the player is
 * inside the rectangle x 65 to 78, y 45 to 53. ContinueFiring loops for the object's whole
 * lifetime: it fires whenever the player is inside and waits ReloadTime between checks. Update
 * adds and starts the AudioSource once, the first time the player enters. Collisions push the
 * player away along the axis that separates them more.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireBalls : MonoBehaviour
{
    public GameObject player;
    public Rigidbody Fireball;
    public float ballSpeed = 4f;
    public float ReloadTime= 3f;
    public float damage = 1f;
    public AudioClip dragon_sound;
    private bool singing = false;
    

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(ContinueFiring());
    }

    void OnCollisionEnter(Collision collision) {
      // The collider that hits is taken to be a child of the player, so the player checks run on
      // its parent object; one with no parent is not the player's.
      if (collision.gameObject.transform.parent == null) {
        return;
      }
      GameObject player = collision.gameObject.transform.parent.gameObject;
       
         if (player.GetComponent<ArrowKeyMovement>() != null) {
      Vector3 playerPos = player.transform.position;
      float horiDist = Mathf.Abs(playerPos.x - transform.position.x);
      float vertDist = Mathf.Abs(playerPos.y - transform.position.y);
      // Knockback runs along the larger separation. For example, a player 3 units right and 1 unit
      // up gives (1, 0). Equal distances fall to the vertical branch.
      if (horiDist > vertDist) {
        if (playerPos.x > transform.position.x) {
          player.GetComponent<HealthSystem>().TakeDamage(damage, 1f, 0f);          
        } else {
          player.GetComponent<HealthSystem>().TakeDamage(damage, -1f, 0f);             
        }
        
      } else {
        if (playerPos.y > transform.position.y) {
          player.GetComponent<HealthSystem>().TakeDamage(damage, 0f, 1f);         
          } else {
          player.GetComponent<HealthSystem>().TakeDamage(damage, 0f, -1f);              
        }
      }
      
    } 
  }
    IEnumerator ContinueFiring() {
        while(true) {
        
        if (player.transform.position.x >= 65 && player.transform.position.x <= 78 && player.transform.position.y >= 45 && player.transform.position.y <= 53) {
        Rigidbody fb1 = Instantiate(Fireball, this.transform.position+ new Vector3(-1.25f,.5f, 0), Quaternion.identity);
        Rigidbody fb2 = Instantiate(Fireball, this.transform.position+ new Vector3(-1.25f,.5f, 0), Quaternion.identity);
        Rigidbody fb3 = Instantiate(Fireball, this.transform.position+ new Vector3(-1.25f,.5f, 0), Quaternion.identity);
        Vector3 velocity = Vector3.Normalize(player.transform.position - this.transform.position);
        fb1.velocity = velocity*ballSpeed;
        // The ±0.2 y offsets are added after normalizing, so the side shots move slightly faster
        // and fan out above and below the aimed shot.
        fb2.velocity = (velocity+ new Vector3(0,-0.2f,0))*ballSpeed;
        fb3.velocity = (velocity+ new Vector3(0,+0.2f,0))*ballSpeed;
        } 
        var t= 0f;
        while(t < ReloadTime) {
          yield return null;
          t += Time.deltaTime;
        }
        }
    }
    void Update()
    {
       if (player.transform.position.x >= 65 && player.transform.position.x <= 78 && player.transform.position.y >= 45 && player.transform.position.y <= 53 && ! singing) {
          singing = true;
          gameObject.AddComponent<AudioSource>();
          GetComponent<AudioSource>().clip = dragon_sound;
          GetComponent<AudioSource>().loop = true;
          GetComponent<AudioSource>().Play();
        }
    }

}
