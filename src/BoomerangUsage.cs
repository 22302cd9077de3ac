/*
 * Throws a boomerang in the held direction and pulls it back to the player, and can stun an enemy
 * on request from BoomerangDamage. ShootBoomerang runs the whole throw: it creates the boomerang
 * through WeaponCreation, lets it fly for travel_time or until HitSomething sets hit_something,
 * then moves it toward the thrower each frame and destroys it on arrival. can_boomerang blocks a
 * new throw until the reload wait ends, and set_boomerang marks the boomerang as the selected
 * item. Both start false, so nothing is thrown until CanBoomerang is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoomerangUsage : MonoBehaviour
{
	public KeyCode Boomerang;
	public Rigidbody boomerang_prefab;
	public AudioClip boomerang_sound;
	private Animator animator;
	private Movement mv;
	private WeaponCreation wep_create;
	public float boomerang_time = 0.1f;
	public float reload_time = 0.1f;
	public float travel_time = 0.5f;
	public float boomerang_speed = 10f;
	public float hit_boomerang_speed = 15f;
	private bool can_boomerang;
	private bool set_boomerang;
	/// <summary>
	/// Flight time of the current throw; it and hit_something are reset only after the reload wait,
	/// so a throw always starts from zero.
	/// </summary>
	private float elapsed_time;
	private bool hit_something;

	// Start is called before the first frame update
	void Start()
	{
		animator = GetComponent<Animator>();
		mv = GetComponent<Movement>();
		wep_create = GetComponent<WeaponCreation>();	
	}

	IEnumerator ShootBoomerang() {
		wep_create.CannotSword();
		can_boomerang = false;
		Vector2 input = GetInput();
        	// Normalizing keeps diagonal input at unit length, so (1, 1) becomes about (0.71,
        	// 0.71); with no keys held the vector stays zero.
        	input.Normalize();
		Vector2 offset;
		Rigidbody newBoomerang;

		// The boomerang's launch direction comes back through offset, which sets its velocity
		// below.
		wep_create.CreateWeapon(boomerang_prefab, input, out offset, out newBoomerang);
                newBoomerang.gameObject.GetComponent<BoomerangDamage>().entity = this.gameObject;
		animator.SetTrigger("boomerang");
		animator.SetBool("weapon", true);
		// The thrower stands still for boomerang_time before the boomerang starts moving.
		yield return new WaitForSeconds(boomerang_time);
		mv.DisableMovement = false;
		animator.SetBool("weapon", false);
		wep_create.CanSword();

		newBoomerang.velocity = offset * boomerang_speed; // fly off

		// The first throw adds an AudioSource; later ones play and stop that one again.
		if (this.GetComponent<AudioSource>() == null) {
			this.gameObject.AddComponent<AudioSource>();
		}
		this.GetComponent<AudioSource>().clip = boomerang_sound;
		this.GetComponent<AudioSource>().loop = true;
		this.GetComponent<AudioSource>().Play();
		
		yield return null;

		// Counts frame time until travel_time passes, leaving early once a trigger has reported a
		// hit.
		while (elapsed_time < travel_time) {
			if (hit_something) {
				break;
			}
			elapsed_time += Time.deltaTime;
			yield return null; // wait
		}

		newBoomerang.velocity = new Vector2(0,0); // go back now (travel_time has passed or smoehow it hit somthing)
		// Flies back at boomerang_speed until within 0.5 units of the thrower, following it if it
		// moves.
		while(Vector2.Distance(newBoomerang.transform.position, this.transform.position) > 0.5f) {
			// MoveTowards never overshoots; at boomerang_speed 10 and 60 frames a second it closes
			// about 0.17 units per frame, and it follows the thrower's current position each
			// frame.
			newBoomerang.transform.position = Vector2.MoveTowards(newBoomerang.transform.position, this.transform.position, boomerang_speed * Time.deltaTime);
			yield return null;
		}	
		Destroy(newBoomerang.gameObject);

		// can_boomerang comes back only after the return and reload_time, so one boomerang is out
		// at a time.
		yield return new WaitForSeconds(reload_time);
		hit_something = false;
		elapsed_time = 0;
		can_boomerang = true;
		this.GetComponent<AudioSource>().Stop();
		
	}

	IEnumerator PlayAudio() {
		this.gameObject.AddComponent<AudioSource>();
		this.GetComponent<AudioSource>().clip = boomerang_sound;
                this.GetComponent<AudioSource>().loop = true;
		this.GetComponent<AudioSource>().Play();
		yield return null;
	}

	IEnumerator StopAudio() {
		this.GetComponent<AudioSource>().Stop();
		yield return null;
	}

	Vector2 GetInput() {
		// all of this is to get the direction the weapon should be shot in
		float horizontal = Input.GetAxisRaw("Horizontal");
		float vertical = Input.GetAxisRaw("Vertical");
		return new Vector2(horizontal, vertical);
	}

	/// <summary>
	/// Re-sets DisableMovement every frame because other code can clear it during the stun;
	/// movement is released only after stop_time has elapsed.
	/// </summary>
	IEnumerator StopEnemy(GameObject enemy, float stop_time) {
		Movement enemy_mv = enemy.GetComponent<Movement>();
		enemy_mv.DisableMovement = true;
		enemy.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
                Debug.Log("k it stopped");
                for (float t = 0.0f; t < stop_time; ) {
                        if (!enemy_mv.DisableMovement) {
                                enemy_mv.DisableMovement = true;
                        }
                        yield return null;
                        t += Time.deltaTime;
                }
		enemy_mv.DisableMovement = false;
                Debug.Log("k it's supposed to start again");
	}

	/// <summary>
	/// The stun runs on this component, so disabling or destroying the thrower would end it early.
	/// </summary>
	public void StopThatEnemy(GameObject enemy, float stop_time) {
		StartCoroutine(StopEnemy(enemy, stop_time));
	}

	public void HitSomething() {
		hit_something = true;
	}

	public bool AmIBoomerang() {
		return set_boomerang;
	}

	public void CanBoomerang() {
		can_boomerang = true;
		set_boomerang = true;
	}

	public void CannotBoomerang() {
		can_boomerang = false;
		set_boomerang = false;
	}

	// Update is called once per frame
	void Update()
	{
		// All four checks must pass, so the key does nothing during a sword or other weapon
		// action.
		if (Input.GetKeyDown(Boomerang) && wep_create.CanISword() && set_boomerang && can_boomerang) {
			StartCoroutine(ShootBoomerang());
		}
	}
}
