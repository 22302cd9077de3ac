using UnityEngine;

public class CannotFire : MonoBehaviour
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
        /// Entering this zone blocks the portal gun by setting on_nope on the player.
        /// </summary>
        void OnTriggerEnter(Collider other) {
		GameObject coll = other.gameObject;
		if (coll.CompareTag("player")) {
                        coll.GetComponent<PortalUsage>().on_nope = true;
		}
	}
}
