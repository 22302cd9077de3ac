/*
 * Handles falls into a pit. The player is locked over the pit and shrunk from full size to 0.2
 * scale over fallTime. The player is then restored, placed 5 units below the camera's position and
 * charged 1 health. Any other object with Movement is dealt 100 damage instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FallInPit : MonoBehaviour
{
    public float fallTime = 2f;
    // Start is called before the first frame update
    void Start()
    {
        
    }
      IEnumerator FallRespawn(GameObject player) {
      
      
      var t= 0f;
      while(t < fallTime) {
        player.transform.localScale = new Vector3(Mathf.Lerp(1f, 0.2f, t/fallTime), Mathf.Lerp(1f, 0.2f, t/fallTime), 1);
        yield return null;
        t += Time.deltaTime;
      }
      player.transform.localScale = new Vector3(1, 1, 1);
      player.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y - 5, 0);
      player.GetComponent<Movement>().DisableMovement = false;
      player.GetComponent<HealthSystem>().Invincible = false;
      player.GetComponent<HealthSystem>().damage(1);
    }

    void OnTriggerEnter(Collider other) {
      if (other.GetComponent<ArrowKeyMovement>() != null) {

        other.GetComponent<HealthSystem>().Invincible = true;
        other.transform.position = this.transform.position;
        other.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        other.GetComponent<Movement>().DisableMovement = true;
        StartCoroutine(FallRespawn(other.gameObject));
      } else if (other.GetComponent<Movement>() !=null) {
          HealthSystem hs = other.GetComponent<HealthSystem>();
          hs.damage(100);
      } 
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
