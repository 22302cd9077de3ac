using UnityEngine;

public class CanFire : MonoBehaviour
{
        // Start is called before the first frame update
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
                
        }

        /// <summary>
        /// Entering this zone lets the player's portal gun fire again; only objects tagged "player"
        /// count.
        /// </summary>
        void OnTriggerEnter(Collider other) {
		GameObject coll = other.gameObject;
		if (coll.CompareTag("player")) {
                        coll.GetComponent<PortalUsage>().on_nope = false;
		}
	}
}
