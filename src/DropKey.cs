using UnityEngine;

public class DropKey : MonoBehaviour
{
        public GameObject Key;
	private bool isQuitting = false;

        // Start is called before the first frame update
        void Start()
        {
        }

	void OnApplicationQuit() {
		isQuitting = true;
	}

        /// <summary>
        /// Always drops a key when destroyed, unless the application is quitting.
        /// </summary>
        void OnDestroy() {
		if (!isQuitting) {
			Instantiate(Key, this.transform.position, Quaternion.identity);
		}
        }

        // Update is called once per frame
        void Update()
        {
                
        }
}
