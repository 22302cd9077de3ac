/*
 * Moves a hand that starts one unit outside the 66–77 by 35–41 rectangle onto its edge. WanderWall
 * picks the side from the start position, drives the Rigidbody at speed 0.75 toward the matching
 * edge, then stops and snaps it there. Start looks up the object named Player and must find it,
 * because its position is read at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WanderWallmaster : MonoBehaviour
{
    GameObject player;
    Rigidbody rb;
    Vector2 player_pos;
    Vector3 first_direction;
    Vector3 second_direction;
    float speed = 0.75f;
    int max_x = 77;
    int min_x = 66;
    int max_y = 41;
    int min_y = 35;

    void Start() {
        player = GameObject.Find("Player");
        rb = GetComponent<Rigidbody>();
        player_pos = player.transform.position;
        StartCoroutine(WanderWall());
    }

    IEnumerator WanderWall() {
        Debug.Log("ok does this actually start");
        Vector3 initial_pos = transform.position;
        Debug.Log("initial position" + initial_pos);
        Vector3 first_turn;
        // The comparisons are exact: a start at x 65 moves right to x 66, x 78 moves left to 77,
        // and y 34 moves up to 35. Any other start falls to the last branch and moves down to y
        // 41.
        if (initial_pos.x + 1== min_x) {
            first_turn = new Vector3(min_x, initial_pos.y, initial_pos.z);
            first_direction = new Vector3(1, 0, 0);
        }
        else if (initial_pos.x - 1 == max_x) {
            first_turn = new Vector3(max_x, initial_pos.y, initial_pos.z);
            first_direction = new Vector3(-1, 0, 0);
        }
        else if (initial_pos.y + 1 == min_y) {
            first_turn = new Vector3(initial_pos.x, min_y, initial_pos.z);
            first_direction = new Vector3(0, 1, 0);
        }
        else {
            first_turn = new Vector3(initial_pos.x, max_y, initial_pos.z);
            first_direction = new Vector3(0, -1, 0);
        }
        Debug.Log("first_turn" + first_turn);
        Debug.Log("transform.position" + transform.position);
        // At 0.75, a one-unit move takes about 1.3 s.
        rb.velocity = new Vector3(first_direction.x * speed, first_direction.y * speed, 0);
        // The threshold is squared, so the wait ends within about 0.22 units of the turn point,
        // where the hand is stopped and put exactly on it.
        while (Vector3.SqrMagnitude(transform.position - first_turn) > 0.05f) // 0.05 is squared, 0.23ish distance
        {
            // wait for object to finish moving
            yield return null;
        }
        rb.velocity = Vector3.zero;
        transform.position = first_turn;
        Debug.Log("time for the second turn");
    }

    void Update() {
    }

    void OnTriggerEnter() {
    }
}
