/*
 * Tracks an object's health and reacts to hits. TakeDamage lowers health, plays sounds, refreshes
 * the optional Health text and starts DamageResponse. DamageResponse flashes the sprite, pushes
 * the object and blocks movement and further hits for flashtime. At zero health the object is
 * destroyed, or for the player every object is destroyed and the scene reloads. notLow is shared
 * with Update so that the low-health warning starts once per drop to 1 or below.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement; 
using UnityEngine.UI;

public class HealthSystem : MonoBehaviour
{
    public float MaxHealth = 3;
    private float CurrHealth;
    private SpriteRenderer renderer;
    public bool Invincible;
    public float flashtime = 1;
    public float PushSpeed = 4;
    public AudioClip damage_sound;
    public AudioClip death_sound;
    public AudioClip lowHealth;
    public Text Health;
    WeaponCreation wc;
    Movement mv;
    bool notLow = true;

    // Start is called before the first frame update
    void Start()
    {
        renderer = GetComponent<SpriteRenderer>();
        wc = GetComponent<WeaponCreation>();
        mv = GetComponent<Movement>();
        CurrHealth = MaxHealth;
        if (Health != null) {
          Health.text = "Health: " + CurrHealth.ToString();
        }
    }

    /// <summary>
    /// This path has no Invincible check and no DamageResponse, so it leaves the sword usable.
    /// </summary>
    public void damage(float damageAmount) {
      CurrHealth -= damageAmount;
      if (CurrHealth <= 0) {
        AudioSource.PlayClipAtPoint(death_sound, Camera.main.transform.position);
        if (CompareTag("player")) {
          SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        } else {
          Destroy(gameObject);
        }
      }
      else {
        AudioSource.PlayClipAtPoint(damage_sound, Camera.main.transform.position);
      }
      
      if (Health != null) {
        Health.text = "Health: " + CurrHealth.ToString();
      }
    }

  public float GetCurrentHealth() {
    return CurrHealth;
  }

  public void PickupHealth() {
    CurrHealth += 1;
    if (CurrHealth > MaxHealth) {
      CurrHealth = MaxHealth;
    }
    if(Health != null) {
      Health.text = "Health: " + CurrHealth.ToString();
    }
  }

  public void DestroyAllGameObjects() {
    GameObject[] obj = GameObject.FindObjectsOfType<GameObject>();
    for (int i = 0; i < obj.Length; i++) {
      Destroy(obj[i]);
    }
  }
  public void TakeDamage(float Damage, float Horizontal, float Vertical) {
    if (Invincible == false) {
      CurrHealth -= Damage;
      if (CurrHealth <= 0) {
        AudioSource.PlayClipAtPoint(death_sound, Camera.main.transform.position);
        if (CompareTag("player")) {
          DestroyAllGameObjects();
          SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        } else {
          Destroy(gameObject);
        }
      } else if (CurrHealth <= 1 && notLow) {
        AudioSource.PlayClipAtPoint(damage_sound, Camera.main.transform.position);
        notLow = false;
        StartCoroutine(lowHealthSound());
      }
      else {
        AudioSource.PlayClipAtPoint(damage_sound, Camera.main.transform.position);
      }
      
      if (CompareTag("player")) {
          wc.CannotSword();
      }

      if (Health != null) {
        Health.text = "Health: " + CurrHealth.ToString();
      }

      StartCoroutine(DamageResponse(Horizontal, Vertical));
    }
  }

  IEnumerator lowHealthSound() {
    while(true) {
      // The sound repeats every 0.2 s while health is 1 or below.
      if (CurrHealth <= 1) {
        AudioSource.PlayClipAtPoint(lowHealth, Camera.main.transform.position);
        yield return new WaitForSeconds(0.2f);
      } else {
        yield break;
      }
    }
    
  }  

  IEnumerator DamageResponse(float Horizontal, float Vertical) {
    Invincible = true;
    if (mv != null) {
      mv.DisableMovement = true;
    }
    
    var t = 0f;
    while(t < flashtime) {
      // percent climbs from 0 to 1 in every tenth of flashtime, so with flashtime 1 the sprite
      // fades from white to red ten times.
      var percent = (t % (flashtime/10)) / (flashtime/10);
      renderer.color = Color.Lerp(Color.white, Color.red, percent);
      // Velocity is set again every frame, so the push holds at direction times PushSpeed for the
      // whole flash. For example, (1, 0) gives 4 units/s to the right.
      GetComponent<Rigidbody>().velocity = new Vector2(Horizontal*PushSpeed, Vertical*PushSpeed);
      yield return null;
      t += Time.deltaTime;
    } 

    renderer.color = Color.white;
    Invincible = false;
    if (mv != null) {
      mv.DisableMovement = false; 
    }
    if (CompareTag("player")) {
      wc.CanSword();
    }
  }
  // Update is called once per frame
    void Update()
    {
      if (CurrHealth > 1) {
        notLow = true;
      }
         
    }

}
