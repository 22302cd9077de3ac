using UnityEngine;

public class BowAgain : MonoBehaviour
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
        /// Lets the player shoot again once this arrow is gone, however it was destroyed; BowUsage
        /// clears can_throw when a shot starts.
        /// </summary>
        private void OnDestroy() {
                GameObject player = GameObject.Find("Player");
                if (player != null) {
                        player.GetComponent<BowUsage>().can_throw = true;
                }
        }
}
