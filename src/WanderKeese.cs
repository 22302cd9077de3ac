/*
 * Flies an enemy in one of eight directions for timeForDirection seconds at a time and damages the
 * player's HealthSystem when the player's child collider enters its trigger. Every fifth stretch
 * is spent resting on the keese_stop sprite. Contact with a collider reverses direction, which the
 * running walk picks up on its next frame, and further contacts are ignored for four frames.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class WanderKeese : MonoBehaviour
{
    public float timeForDirection = 1f;
    public float damage = 0.5f;

    public Sprite keese_stop;

    private float t;
    /// <summary>
    /// 0 down, 1 up, 2 left, 3 right, 4 down-left, 5 up-right, 6 down-right, 7 up-left, so each
    /// even value and the odd value after it are opposites.
    /// </summary>
    private int direction;
    private bool getOffWall;
    private Movement mv;
    private Animator animator;

    void Start() {
        mv = GetComponent<Movement>();
        animator = GetComponent<Animator>();
        StartCoroutine(WanderCoroutine());
    }

    void Update() { }

    // Trigger of the additional box for attacking
    void OnTriggerEnter(Collider collision) {
        // Only a child box can be the player's.
        if (collision.gameObject.transform.parent == null) {
            return;
        }
        GameObject player = collision.gameObject.transform.parent.gameObject;

        // All we care about are the Player.
        bool isPlayer = player.GetComponent<ArrowKeyMovement>() != null;
        if (isPlayer) {
            Vector3 p_pos = player.transform.position;

            //Get the difference in the x and y
            float x_diff = Mathf.Abs(p_pos.x - transform.position.x);
            float y_diff = Mathf.Abs(p_pos.y - transform.position.y);

            //Check the player's position relative to the enemy
            if (x_diff > y_diff) {
                //East or West
                if (p_pos.x > transform.position.x) {
                    player.GetComponent<HealthSystem>().TakeDamage(damage, 1, 0);
                }
                else {
                    player.GetComponent<HealthSystem>().TakeDamage(damage, -1, 0);
                }
            }
            else {
                //North or South
                if (p_pos.y > transform.position.y) {
                    player.GetComponent<HealthSystem>().TakeDamage(damage, 0, 1);
                }
                else {
                    player.GetComponent<HealthSystem>().TakeDamage(damage, 0, -1);
                }
            }
        }
    }

    void OnCollisionStay(Collision collision) {
        if (!getOffWall) {
            // Adding -1 raised to direction % 2 adds 1 to an even value and subtracts 1 from an
            // odd one: 4 (down-left) becomes 5 (up-right), and 7 becomes 6.
            direction = direction + (int)Mathf.Pow(-1, direction % 2);

            getOffWall = true;
            StartCoroutine(LetEmMove());
        }
    }

    IEnumerator LetEmMove() {
        for (int t = 0; t < 4; t++) {
            yield return null;
        }
        getOffWall = false;
    }

    IEnumerator WanderCoroutine() {
        // sleep starts at 0 to 4 and rises by one, modulo 5, after each stretch, and a stretch is
        // spent resting whenever it comes round to 0. A start of 3 gives move, move, rest, then
        // four moves, then rest.
        int sleep = (int)UnityEngine.Random.Range(0f, 5f);
        while (true) {

            direction = (int)UnityEngine.Random.Range(0f, 8f);

            for (t = 0; t < timeForDirection; t += Time.deltaTime) { //for Xs seconds, go direction
                if (!mv.DisableMovement) {
                    if (sleep == 0) { // lil sneaky sleep keese
                        // With the animator off, keese_stop stays shown, and the zero vector
                        // passed to Movement holds the keese still.
                        animator.enabled = false;
                        GetComponent<SpriteRenderer>().sprite = keese_stop;
                        mv.MoveHorizontal(new Vector2(0, 0), -1);
                    }
                    else {
                        // Moving stretches turn the animator back on after a rest.
                        animator.enabled = true;
                        if (direction == 0) { //down
                            mv.MoveVertical(new Vector2(0, -1), -1);
                        }
                        else if (direction == 1) { //up
                            mv.MoveVertical(new Vector2(0, 1), -1);
                        }
                        else if (direction == 2) { //left
                            mv.MoveHorizontal(new Vector2(-1, 0), -1);
                        }
                        else if (direction == 3) { //right
                            mv.MoveHorizontal(new Vector2(1, 0), -1);
                        }
                        else if (direction == 4) { //down and left
                            mv.MoveDiagonal(new Vector2(-1, -1), -1);
                        }
                        else if (direction == 5) { //up and right
                            mv.MoveDiagonal(new Vector2(1, 1), -1);
                        }
                        else if (direction == 6) { //down and right
                            mv.MoveDiagonal(new Vector2(1, -1), -1);
                        }
                        else { //up and left
                            mv.MoveDiagonal(new Vector2(-1, 1), -1);
                        }
                    }
                }
                yield return null;
            }
            sleep = (sleep + 1) % 5;
        }
    }
}
