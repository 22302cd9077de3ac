using UnityEngine;

public class ProjectileAgain : MonoBehaviour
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
        /// Only projectiles carrying PortalHitWall re-enable portal firing for their player when
        /// destroyed.
        /// </summary>
        private void OnDestroy() {
                if (GetComponent<PortalHitWall>()) {
                        GetComponent<PortalHitWall>().player.GetComponent<PortalUsage>().can_portal = true;
                }
        }
}
