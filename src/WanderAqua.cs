using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Moves horizontally within 3 units to the left of its start and hurts the player on touch.
/// </summary>
public class WanderAqua : MonoBehaviour
{
    public float timeForDirection = 1f;

    private Vector3 startLoc;
    private Vector3 leftLoc;
    private float t;
    private Movement mv;

    void Start() {
        mv = GetComponent<Movement>();
        startLoc = transform.position;
        leftLoc = startLoc + new Vector3(-3, 0, 0);
        StartCoroutine(dragonMove());
    }

    // Trigger of the additional box for attacking
    void OnTriggerEnter(Collider collision) {
        // The player is recognised by the parent object of the touched collider, so a collider
        // with no parent is not the player's.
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
                    player.GetComponent<HealthSystem>().TakeDamage(0.5f, 1, 0);
                }
                else {
                    player.GetComponent<HealthSystem>().TakeDamage(0.5f, -1, 0);
                }
            }
            else {
                //North or South
                if (p_pos.y > transform.position.y) {
                    player.GetComponent<HealthSystem>().TakeDamage(0.5f, 0, 1);
                }
                else {
                    player.GetComponent<HealthSystem>().TakeDamage(0.5f, 0, -1);
                }
            }
        }
    }

    IEnumerator dragonMove() {
        while (true) {
            int direction = (int)UnityEngine.Random.Range(0f, 2f);
            for (t = 0; t < timeForDirection; t += Time.deltaTime) {
                // Outside the 3-unit band, it heads back toward the band.
                if ((transform.position.x < leftLoc.x) || transform.position.x > startLoc.x) {
                    direction = transform.position.x < leftLoc.x ? 1 : 0;
                }
                if (direction == 0) {
                    mv.MoveHorizontal(new Vector2(-1, 0), -1);
                }
                else {
                    mv.MoveHorizontal(new Vector2(1, 0), -1);
                }
                yield return null;
            }
        }
    }
}
