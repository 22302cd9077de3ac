using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Four-way wanderer that turns off walls and hurts the player on contact, the same as the other
/// melee enemies.
/// </summary>
public class WanderStalfos : MonoBehaviour
{
    public float timeForDirection = 1f;
    public float damage = 0.5f;
    public LayerMask dontHitThis;

    private List<Vector2> directions = new List<Vector2>();
    private int direction;
    private float t;
    private bool getOffWall;
    private Movement mv;

    void Start() {
        mv = GetComponent<Movement>();
        directions.Add(new Vector2(1, 0));
        directions.Add(new Vector2(-1, 0));
        directions.Add(new Vector2(0, 1));
        directions.Add(new Vector2(0, -1));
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
            // This turns to the paired opposite direction: 0 and 1 swap, and 2 and 3 swap.
            direction = direction + (int)Mathf.Pow(-1, direction % 2);

            //buffer to get off the wall
            int turns = 0;
            while (turns++ < 4 && Physics.Raycast(transform.position, directions[direction], 1f, dontHitThis)) {
                // Steps down one way, wrapping from 0 round to 3, trying each way once.
                direction = (direction + 3) % 4;
            }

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
        while (true) {
            direction = (int)UnityEngine.Random.Range(0f, 4f);

            // While all four directions are blocked within 1 unit, it tries again each frame.
            while (Physics.Raycast(transform.position, directions[direction], 1f, dontHitThis)) {
                direction = (int)UnityEngine.Random.Range(0f, 4f);
                yield return null;
            }

            for (t = 0; t < timeForDirection; t += Time.deltaTime) { //for Xs seconds, go direction
                if (!mv.DisableMovement) {
                    if (direction == 0) { //right
                        mv.MoveHorizontal(directions[0], -1);
                    }
                    else if (direction == 1) { //left
                        mv.MoveHorizontal(directions[1], -1);
                    }
                    else if (direction == 2) { //up
                        mv.MoveVertical(directions[2], -1);
                    }
                    else { //down
                        mv.MoveVertical(directions[3], -1);
                    }
                }

                yield return null;
            }
        }
    }
}
