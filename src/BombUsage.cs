/*
 * Places a bomb from the inventory on a key press and explodes it after a delay, all in one
 * coroutine. can_bomb blocks a second bomb until the whole sequence ends, while set_bomb records
 * whether bombs are the selected item and is switched only by CanBomb and CannotBomb. During
 * placement WeaponCreation's sword flag is cleared, and Update also requires it, so no other
 * weapon fires meanwhile.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BombUsage : MonoBehaviour
{
	private Inventory inv;
	private Movement mv;
	private WeaponCreation wep_create;
	public KeyCode Bomb;
	public Rigidbody bomb_prefab;
	public Rigidbody exploion_prefab;
	public AudioClip bomb_sound;
	public AudioClip explosion_sound;
	public float place_time = 0.05f;
	public float bomb_time = 0.3f;
	public float reload_time = 0.4f;
	public float explosion_time = 0.4f;
	private bool can_bomb = true;
	private bool set_bomb = true;

        // Start is called before the first frame update
        void Start()
        {
                inv = GetComponent<Inventory>();
                mv = GetComponent<Movement>();
                wep_create = GetComponent<WeaponCreation>();
        }


	IEnumerator PlaceBomb() {
		// With no bombs the coroutine ends before any flag or sound changes.
		if (inv.GetBombs() == 0) {
			yield break;
		}
		inv.RemoveBombs(1);
		AudioSource.PlayClipAtPoint(bomb_sound, Camera.main.transform.position);
		can_bomb = false;
		wep_create.CannotSword();

                Rigidbody newBomb;
                Vector2 offset;
                wep_create.CreateWeapon(bomb_prefab, out newBomb, out offset, 0.7f);
                newBomb.gameObject.layer = 18;

                yield return new WaitForSeconds(place_time);

		// Movement and sword use return after place_time while the bomb keeps waiting; with the
		// defaults it explodes 0.05 + 0.3 = 0.35 seconds after the press.
		mv.DisableMovement = false;
		wep_create.CanSword();

		yield return new WaitForSeconds(bomb_time);

                // The position is read before the bomb is destroyed so the explosion appears where
                // the bomb lay.
                Vector2 position = newBomb.transform.position;
                Destroy(newBomb.gameObject);

		Rigidbody explosion = Instantiate(exploion_prefab, position, Quaternion.Euler(0, 0, 0));
		AudioSource.PlayClipAtPoint(explosion_sound, Camera.main.transform.position);
		// The explosion's collider is active for two frames only; it is then switched off along
		// with the renderer, and the renderer alone returns for explosion_time.
		yield return null;
		yield return null;
		explosion.gameObject.GetComponent<Collider>().enabled = false;
		explosion.gameObject.GetComponent<Renderer>().enabled = false;
		yield return null;
		yield return null;
		explosion.gameObject.GetComponent<Renderer>().enabled = true;

		yield return new WaitForSeconds(explosion_time);
		
		Destroy(explosion.gameObject);

		// Only here can another bomb be placed.
		can_bomb = true;
	}

	public bool AmIBomb() {
		return set_bomb;
	}
	public void CanBomb() {
		can_bomb = true;
		set_bomb = true;
		Debug.Log("yeah i can bomb now");
	}

	public void CannotBomb() {
		can_bomb = false;
		set_bomb = false;
	}

	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(Bomb) && wep_create.CanISword() && set_bomb && can_bomb) {
			Debug.Log("yes i am bombing now");
			StartCoroutine(PlaceBomb());
		}
	}
}
