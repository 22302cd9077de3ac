/*
 * Damages the player on entering this trigger and pushes them along whichever axis separates the
 * two more. The hazard then destroys itself. Objects without ArrowKeyMovement pass through
 * untouched.
 */
using UnityEngine;

public class FireDamage : MonoBehaviour
{
    public float damage = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnTriggerEnter(Collider collision) {
      GameObject player = collision.gameObject;
       
      if (player.GetComponent<ArrowKeyMovement>() != null) {
        Vector3 playerPos = player.transform.position;
      float horiDist = Mathf.Abs(playerPos.x - transform.position.x);
      float vertDist = Mathf.Abs(playerPos.y - transform.position.y);
      // When the horizontal and vertical distances are equal, the push is vertical.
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
      // Only a hit on the player uses up the hazard, so other triggers leave it in place.
      Destroy(gameObject);
      }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
