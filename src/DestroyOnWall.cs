using UnityEngine;

public class DestroyOnWall : MonoBehaviour
{
        // Start is called before the first frame update
        void Start()
        {
        }


        /// <summary>
        /// The projectile is destroyed on walls, locks, doors or enemies.
        /// </summary>
        void OnTriggerEnter(Collider other) {
		if (other.CompareTag("Wall") || other.CompareTag("Lock") || other.CompareTag("Door")) {
			Destroy(gameObject);
		} else if (other.CompareTag("enemy")) {
			Destroy(gameObject);
		}
        }

        /// <summary>
        /// Also handles spawning already overlapping something.
        /// </summary>
        void OnTriggerStay(Collider other) {
		if (other.CompareTag("Wall") || other.CompareTag("Lock") || other.CompareTag("Door")) {
			Destroy(gameObject);
		} else if (other.CompareTag("enemy")) {
			Destroy(gameObject);
		}
        }

        // Update is called once per frame
        void Update()
        {
                
        }
}
