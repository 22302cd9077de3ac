/*
 * Lets the player push a block along a straight axis. While pushable is set and an
 * ArrowKeyMovement object touches a straight side with a movement input held, contact time builds
 * up. Once it reaches push_time and a raycast ahead finds nothing but floor within 0.6, PushBlock
 * moves the block in small steps and snaps it to the half-unit grid. It then opens lockedDoor if
 * one is set. Mirror blocks reset after down_time and can be pushed again; other blocks keep
 * pushed set and move only once. OnCollisionExit clears partial progress only while no push has
 * begun.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pushable : MonoBehaviour
{
    /// <summary>
    /// Recorded in Start; Reset moves mirror blocks back to this position.
    /// </summary>
    public Vector3 original_pos;
    private float stayed_time = 0.0f;
    private float pushed_distance = 0.0f;
    /// <summary>
    /// Base travel for one push; non-mirror blocks travel twice this.
    /// </summary>
    private float push_distance = 0.5f;
    public float push_distance_step = 0.1f;
    public float push_time = 0.2f;
    public bool mirror;
    /// <summary>
    /// Set when a push starts and cleared only by the mirror reset in PushBlock, so it blocks
    /// further pushes while set.
    /// </summary>
    private bool pushed = false;
    public LayerMask floor;
    public float down_time = 0.5f;
    public GameObject lockedDoor;
    public Sprite openDoor;
    public bool pushable;
    public AudioClip pushable_sound;

    

    // Start is called before the first frame update
    void Start()
    {
        original_pos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        Debug.DrawLine(transform.position, transform.position + Vector3.right * 0.6f);
    }
    
    IEnumerator PushBlock(Vector2 input)
    {
        if(!mirror){
            this.gameObject.AddComponent<AudioSource>();
            GetComponent<AudioSource>().clip = pushable_sound;
            GetComponent<AudioSource>().Play();
        }
        
        float req_distance = push_distance;
        if(!mirror){
            // With push_distance 0.5 a mirror block travels 0.5 and any other block travels 1.0.
            req_distance = req_distance * 2; 
        }
        // E.g. step 0.1 toward +x with a required 1.0 takes about ten frames. Float sums can leave
        // it just short and add an eleventh step, and the grid snap below brings that back to a
        // whole half-unit.
        while(pushed_distance < req_distance){
            // Assigning a Vector2 to the position also sets z to 0.
            transform.position = new Vector2((transform.position.x + input.x * push_distance_step), (transform.position.y + input.y * push_distance_step));
            // Because away has -1, 0 or 1 components, each frame adds exactly push_distance_step.
            pushed_distance += Mathf.Abs(input.x * push_distance_step) + Mathf.Abs(input.y * push_distance_step);
            yield return null;
        }
        // Each coordinate is rounded to the nearest multiple of 0.5; e.g. x 3.26 becomes
        // Round(6.52)/2 = 3.5.
        transform.position = new Vector2((Mathf.Round(transform.position.x * 2)/2), (Mathf.Round(transform.position.y * 2)/2));
        if (lockedDoor){
            lockedDoor.GetComponent<SpriteRenderer>().sprite = openDoor;
            lockedDoor.gameObject.layer = 10;
            
        }
        yield return new WaitForSeconds(down_time);
        // Clearing pushed_distance is required, or the next push's loop would end at once.
        if(mirror){
            pushed_distance = 0.0f;
            stayed_time = 0.0f;
            pushed = false;
        }
    }

    void OnCollisionStay(Collision collision)
    {   
        if(pushable){
            GameObject objCheck = collision.gameObject;
        if(objCheck.GetComponent<ArrowKeyMovement>() != null){
            if(pushed == false){
                Vector3 dir = (objCheck.transform.position - transform.position).normalized;
                Debug.Log("dir" + dir);
                // && binds before ||, so this accepts a nearly horizontal or a nearly vertical
                // offset. E.g. dir (0.999,0.005) passes and (0.7,0.7) fails.
                if(dir.x != 0 && Mathf.Abs(dir.y) < 0.01 || Mathf.Abs(dir.x) < 0.01 && dir.y != 0){
                    // Any held axis counts; its direction is not compared with dir.
                    if(GetInput().magnitude > 0){   
                        // Inside a physics callback Time.deltaTime is the fixed timestep. At 0.02
                        // a push_time of 0.2 needs about ten qualifying contact steps.
                        if(stayed_time >= push_time){
                            RaycastHit hit;
                            // The ray points away from the player, the way the block goes; any hit
                            // except floor within 0.6 blocks the push.
                            Vector3 away = new Vector3(Mathf.Round(-dir.x), Mathf.Round(-dir.y), 0);
                            // ~floor inverts the mask, so every layer except floor can block the
                            // push.
                            if(!Physics.Raycast(transform.position, away, out hit, 0.6f, ~floor)){
                                pushed = true;
                                StartCoroutine(PushBlock(away));
                            }     
                        }else{
                            stayed_time += Time.deltaTime;

                        }
                    }
                }
            }
        }
        
    
        }
        
    }
    
    void OnCollisionExit(Collision collision)
    {
        
            
        // During or after a push the counters are left for PushBlock to manage.
        if(pushed == false){
            pushed_distance = 0.0f;
            stayed_time = 0.0f;
            Debug.Log("is it doing this?");
        }
            
    }
    
    Vector2 GetInput()
     {
         var x = Input.GetAxisRaw("Horizontal");
         var y = Input.GetAxisRaw("Vertical");
          
          // When both axes are held horizontal wins; e.g. (1,1) becomes (1,0).
          if (Mathf.Abs(x) > 0)
          {
              y = 0f;
          }
         return new Vector2(x, y);
     }
    

   
}
