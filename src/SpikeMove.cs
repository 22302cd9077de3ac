/*
 * A spike trap that, while at rest, sphere-casts along its negative right axis and its up axis for
 * the player layer. On a hit it lunges that way until it reaches its reach distance or touches the
 * player, then crawls back home. goingHome stays true for the whole attack and stops new casts.
 * hitSomething, set by OnCollisionEnter when an ArrowKeyMovement object touches the spike, cuts
 * the lunge short. That contact also calls TakeDamage with 0.5 and a unit direction along the axis
 * where the object is farther from the spike.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class SpikeMove : MonoBehaviour
{
    public LayerMask playerLayer;
    public float MoveSpeed = 4.0f;
    public float crawlSpeed = 2.0f;
    public float rightMoveDist = 5.0f;
    public float upMoveDist = 4.0f;
    private Vector3 home;
    private bool goingHome;
    private bool hitSomething = false;
    private float MoveIncrement;
    private float CrawlIncrement;


    // Start is called before the first frame update
    void Start()
    {
        home = transform.position;
        // Step sizes are added once per frame; MoveSpeed 4 gives 0.08 units a frame.
        MoveIncrement = MoveSpeed * 0.02f;
        CrawlIncrement = crawlSpeed * 0.02f;

    }
    IEnumerator SpikeAttack(Vector3 direction, float distance)
    {
        goingHome = true;
        // A touch before this lunge does not end it.
        hitSomething = false;

        // With rightMoveDist 5 and 0.08 a frame, the lunge ends within 0.1 of its target after
        // about 62 frames.
        while (Vector3.Distance(this.transform.position, home + direction * distance) > 0.1f)
        {
            if (hitSomething == true)
            {
                hitSomething = false;
                break;
            }
            this.transform.position += direction * MoveIncrement;
            yield return null;
        }   

        // The crawl retraces the lunge direction backward at CrawlIncrement, e.g. crawlSpeed 2
        // gives 0.04 a frame, until within 0.05 of home.
        while (Vector3.Distance(this.transform.position, home) > 0.05)
        {
            this.transform.position -= direction * CrawlIncrement;
            yield return null;
        }
        goingHome = false;
    }

    void OnCollisionEnter(Collision collision)
    {
        GameObject other = collision.gameObject;
        if(other.GetComponent<ArrowKeyMovement>() != null)
        {
            hitSomething = true;
            Vector3 other_pos = other.transform.position;
            float horiDist = Mathf.Abs(other_pos.x - this.transform.position.x);
            float vertDist = Mathf.Abs(other_pos.y - this.transform.position.y);
            // The larger separation picks the axis; e.g. the player at (+1, +0.3) from the spike
            // gives horiDist 1 > 0.3, so the direction is (1,0).
            if(horiDist > vertDist){
                if(other_pos.x > this.transform.position.x)
                {
                     other.GetComponent<HealthSystem>().TakeDamage(0.5f, 1, 0);
                }
                else{
                    other.GetComponent<HealthSystem>().TakeDamage(0.5f, -1, 0);
                }
               
            }else{
                if(other_pos.y > this.transform.position.y)
                {
                    other.GetComponent<HealthSystem>().TakeDamage(0.5f, 0, 1);
                }
                else{
                    other.GetComponent<HealthSystem>().TakeDamage(0.5f, 0, -1);
                }
            }
            
        }
    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit hit = new RaycastHit();
        Debug.DrawLine(this.transform.position, this.transform.position - transform.right * rightMoveDist, Color.red);
        Debug.DrawLine(this.transform.position, this.transform.position + transform.up * upMoveDist, Color.red);

        //sphere cast and hitting the player
        if (goingHome == false && Physics.SphereCast(this.transform.position, 0.25f, -transform.right, out hit, 10, playerLayer))
        {

            Debug.Log(hit.collider.tag);
            StartCoroutine(SpikeAttack(-transform.right, rightMoveDist));



        }

        else if (goingHome == false && Physics.SphereCast(this.transform.position, 0.25f, transform.up, out hit, 10, playerLayer))
        {
            StartCoroutine(SpikeAttack(transform.up, upMoveDist));
        }
    }
}
