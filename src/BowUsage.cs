/*
 * Fires an arrow in the facing direction for one rupee per shot and destroys it after five
 * seconds. can_bow blocks firing during the bow_time windup, set_bow marks the bow as the selected
 * item, and can_throw stays false while an arrow is out; BowAgain sets it true again when an arrow
 * object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BowUsage : MonoBehaviour
{
	public KeyCode Bow;
	public Rigidbody bow_prefab;
	public AudioClip bow_sound;
        private Inventory inv;
        private Movement mv;
        private WeaponCreation wep_create;
	public float bow_time = 0.1f;
	public float reload_time = 0.4f;
	public float bow_speed = 10f;
	private bool can_bow;
	private bool set_bow;
        /// <summary>
        /// Public so BowAgain can reopen firing when the arrow it sits on is destroyed.
        /// </summary>
        public bool can_throw = true;

        // Start is called before the first frame update
        void Start()
        {
                inv = GetComponent<Inventory>();
                mv = GetComponent<Movement>();
                wep_create = GetComponent<WeaponCreation>();	
        }

	IEnumerator ShootBow() {
                // Cleared before the rupee check, and set back on the zero-rupee path so a failed
                // press does not lock the bow.
                can_throw = false;
		if (inv.GetRupees() == 0) {
                        can_throw = true;
			yield break;
		}
		inv.RemoveRupees(1);
		AudioSource.PlayClipAtPoint(bow_sound, Camera.main.transform.position);
		can_bow = false;
		wep_create.CannotSword();
                Rigidbody newArrow;
                Vector2 offset;
                wep_create.CreateWeapon(bow_prefab, out newArrow, out offset, 0.7f);

		yield return new WaitForSeconds(bow_time);
		mv.DisableMovement = false;
		wep_create.CanSword();
                // The arrow may already be gone, so velocity and the later cleanup are guarded.
                if (newArrow != null) {
                        newArrow.velocity = offset * bow_speed;
                }

		can_bow = true;
		// The arrow is removed after five seconds if it has not hit anything.
		yield return new WaitForSeconds(5);
                if (newArrow != null) {
                        Destroy(newArrow.gameObject);
                }
	}

	public bool AmIBow() {
		return set_bow;
	}

	public void CanBow() {
		can_bow = true;
		set_bow = true;
	}

	public void CannotBow() {
		can_bow = false;
		set_bow = false;
	}

	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(Bow) && wep_create.CanISword() && set_bow && can_bow && can_throw) {
			StartCoroutine(ShootBow());
		}
	}
}
