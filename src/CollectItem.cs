/*
 * Picks up items the player touches by their tag: it destroys the item, updates the player's
 * Inventory or HealthSystem, and plays a clip at the camera. On the player it uses its own
 * components; on any other object it reads those of the object named Player, which must exist when
 * Start runs.
 */
using UnityEngine;

public class CollectItem : MonoBehaviour
{
	public AudioClip rupee_collection_sound_clip;
	public AudioClip heart_collection_sound_clip;
	public AudioClip key_collection_sound_clip;
	private Inventory inventory;
	private HealthSystem healthsystem;

        // Start is called before the first frame update
        void Start()
        {
		if (this.CompareTag("player")) { // if this script is attached to a player object
			inventory = GetComponent<Inventory>();	
			healthsystem = GetComponent<HealthSystem>();	
			if (inventory == null) {
                                Debug.Log("ERROR why is this ever null");
			}
		} else {
			GameObject player = GameObject.Find("Player");
			inventory = player.GetComponent<Inventory>();
			healthsystem = player.GetComponent<HealthSystem>();	
			if (inventory == null) {
				Debug.Log("ERROR why is this ever null");
			}
		}
        }

        void OnTriggerEnter(Collider other) {
		Debug.Log("I COLLIDED WITH SOMETHING");
                GameObject coll = other.gameObject;
		// Tag strings are compared exactly, so an item tagged anything else is ignored and left in
		// place.
		if (coll.tag == "rupee") { // obj is a rupee
			Debug.Log("Rupee Collected");
			Destroy(coll);
			if (inventory != null) {
				inventory.AddRupees(1);
			}
		AudioSource.PlayClipAtPoint(rupee_collection_sound_clip, Camera.main.transform.position);
		} else if (coll.tag == "heart") {
			Debug.Log("Heart Collected");
			Destroy(coll);
			healthsystem.PickupHealth();
		AudioSource.PlayClipAtPoint(heart_collection_sound_clip, Camera.main.transform.position);
		} else if (coll.tag == "key") {
			Debug.Log("Key Collected");
			Destroy(coll);
			inventory.AddKeys(1);
		AudioSource.PlayClipAtPoint(key_collection_sound_clip, Camera.main.transform.position);
		} else if (coll.tag == "bomb") {
			Debug.Log("Bomb collected");
			Destroy(coll);
			// A bomb pickup adds four bombs and plays the heart clip.
			inventory.AddBombs(4);
		AudioSource.PlayClipAtPoint(heart_collection_sound_clip, Camera.main.transform.position);
		} else if (coll.tag == "boomerang") {
			// Weapon pickups only set inventory state and play no sound.
			inventory.getBoomerang();
			Destroy(coll);
                } else if (coll.tag == "bow") {
			inventory.getBow();
			Destroy(coll);
                } else if (coll.tag == "pgun") {
			inventory.getPortalGun();
                        // Picking up the portal gun also makes it the primary weapon on the
                        // inventory's object.
                        inventory.GetComponent<WeaponSwitching>().primary = "Portal Gun";
			Destroy(coll);
                }
        }



        // Update is called once per frame
        void Update()
        {
                
        }
}
