using UnityEngine;

public class CanMove : MonoBehaviour
{
        /// <summary>
        /// A flag with no behaviour of its own.
        /// </summary>
        public bool canMove = true;

        // Start is called before the first frame update
        void Start() {
        }

        // Update is called once per frame
        void Update() {
        }
}
