/*
 * When its object is destroyed, may spawn a heart, bomb or rupee at that spot, unless the
 * application is quitting.
 */
using UnityEngine;

public class DropItem : MonoBehaviour
{
        public GameObject heart;
        public GameObject bomb;
        public GameObject rupee;
	private bool isQuitting = false;
        // Start is called before the first frame update
        void Start()
        {
        }

        /// <summary>
        /// Set on quit so objects torn down at shutdown spawn no drops.
        /// </summary>
        void OnApplicationQuit() {
                isQuitting = true;
        }

        void OnDestroy() {
		if (!isQuitting) {
			// The float from 0 to 10 is truncated, so 0, 1 and 2 each come up about one time in
			// ten and any other value, such as 7.4 becoming 7, drops nothing.
			int choice = (int) Random.Range(0f, 10f);
			if (choice == 0) {
				Instantiate(heart, this.transform.position, Quaternion.identity);
			} else if (choice == 1) {
				Instantiate(bomb, this.transform.position, Quaternion.identity);
			} else if (choice == 2) {
				Instantiate(rupee, this.transform.position, Quaternion.identity);
			}
		}
        }

        // Update is called once per frame
        void Update()
        {
                
        }
}
