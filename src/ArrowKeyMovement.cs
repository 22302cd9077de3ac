/*
 * Reads the keyboard each frame to move the player along one axis at a time through the shared
 * Movement component, feed the animator its direction parameters, and handle debug keys that
 * reload a scene or toggle invincibility with a stocked inventory. Start caches the Animator,
 * Rigidbody, HealthSystem, Inventory and Movement on the same object, and Update and
 * OnTriggerEnter rely on all of them being present. Entering a trigger that carries ChangeRoom
 * hands this Rigidbody and Movement to it, which then runs the room transition and blocks movement
 * until it ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement; 

public class ArrowKeyMovement : MonoBehaviour
{
        public float movement_speed = 5f;
    	public KeyCode GodMode;
    	public KeyCode portal_level;
    	public KeyCode main_level;
    	private Animator animator;
    	private Rigidbody rb;
        private Movement mv;
    	private HealthSystem hs;
        private Inventory inv;


        void Start()
        {
                animator = GetComponent<Animator>();
                animator.SetBool("weapon", false);
                rb = GetComponent<Rigidbody>();
                hs = GetComponent<HealthSystem>();
                inv = GetComponent<Inventory>();
                mv = GetComponent<Movement>();
        }
	/// <summary>
	/// Destroys every active GameObject returned by the search, this player included, so nothing is
	/// left over when the next scene loads.
	/// </summary>
	public void DestroyAllGameObjects() {
		GameObject[] objects = FindObjectsOfType<GameObject>();
	 
		for (int i = 0; i < objects.Length; i++) {
			Destroy(objects[i]);
		}
	}

        void Update()
        {
                if (Input.GetKeyDown(portal_level)) {
                        DestroyAllGameObjects();
                        SceneManager.LoadScene("PortalGame");
                        GameObject.Find("Player").GetComponent<WeaponSwitching>().primary = "N/A";
                } else if (Input.GetKeyDown(main_level)) {
                        DestroyAllGameObjects();
                        SceneManager.LoadScene("MainGame");
                } 
		// Save happens before the stock-up, so the matching revert on the next press restores what
		// the player had; the flag is flipped only after, so the branch reads the state from
		// before the press.
		if (Input.GetKeyDown(GodMode)) {
			if (!hs.Invincible) {
                                inv.saveInvent();
				inv.AddRupees(100);
				inv.AddKeys(100);
				inv.AddBombs(100);
				inv.hasBoomerang = true;
				inv.hasBow = true;
			} else {
                                inv.revertInvent();
			}
			hs.Invincible = !hs.Invincible;
		}

                Vector2 input = GetInput();

                // While a room change or weapon use holds DisableMovement, input still reaches the
                // animator below but moves nothing.
                if (!mv.DisableMovement) {
                        // GetInput zeroes vertical whenever horizontal is held, so only one of
                        // these calls runs; with no input at all MoveVertical still runs with a
                        // zero vector.
                        if (input.x != 0) {
                                mv.MoveHorizontal(input, -1);
                        } else {
                                mv.MoveVertical(input, -1);
                        }
                }

                animator.SetFloat("horizontal_input", input.x);
                animator.SetFloat("vertical_input", input.y);

                // don't animate when not moving

                if (animator.GetCurrentAnimatorStateInfo(0).IsName("run_down") || animator.GetCurrentAnimatorStateInfo(0).IsName("run_up") || animator.GetCurrentAnimatorStateInfo(0).IsName("run_left") || animator.GetCurrentAnimatorStateInfo(0).IsName("run_right")) { 
                        // Inside a run state with no axis held, the animation freezes on its
                        // current frame instead of switching state; outside the four run states
                        // the speed is left as it was.
                        if (Input.GetAxisRaw("Horizontal") == 0 && Input.GetAxisRaw("Vertical") == 0) {
                                animator.speed = 0;
                        } else {
                                animator.speed = 1;
                        }
                }
        }


        void OnTriggerEnter(Collider collision) {
                GameObject coll = collision.gameObject;
                ChangeRoom room = coll.GetComponent<ChangeRoom>();
                if (room != null) {
                        room.ChangeTheRoom(rb, mv);
                }
        }

        Vector2 GetInput() {
                float horizontal = Input.GetAxisRaw("Horizontal");
                float vertical = Input.GetAxisRaw("Vertical");

                // Holding right and up gives (1, 0), so the player never moves diagonally.
                if (Mathf.Abs(horizontal) > 0) {
                        vertical = 0;
                }

                return new Vector2(horizontal, vertical);
        }

}
