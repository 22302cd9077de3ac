/*
 * Spawns copies of wall_prefab just outside the edge of a fixed rectangle, x 66 to 77 and y 35 to
 * 41, while this object sits on that edge. Update starts SpawnWalls when needed. The coroutine
 * then spawns one copy a second while the avail_spawn budget lasts, and IncSpawn adds one unit
 * back to that budget.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WallSpawn : MonoBehaviour {
	public Rigidbody wall_prefab;
	int max_x = 77;
    int min_x = 66;
    int max_y = 41;
    int min_y = 35;
    bool can_spawn = false;
    bool spawning = false;
    int avail_spawn = 7;
    int base_spawn = 7;
	void Start() { }

    IEnumerator SpawnWalls() {
        spawning = true;
        while(can_spawn) {
            if(avail_spawn > 0) {
                Vector3 position;
                if(transform.position.y <= min_y) {
                        Debug.Log("bottom");
                        // x is drawn within 4 of the object's own x, clamped to 65..78: at x 70 it
                        // falls in 66..74, on y 34, one below the bottom edge.
                        position = new Vector3(Random.Range(Mathf.Max(min_x - 1, transform.position.x - 4), Mathf.Min(max_x + 1, transform.position.x + 4)), min_y - 1, 0);
                } else if(transform.position.y >= max_y) {
                        Debug.Log("top");
                        position = new Vector3(Random.Range(Mathf.Max(min_x - 1, transform.position.x - 4), Mathf.Min(max_x + 1, transform.position.x + 4)), max_y + 1, 0);
                } else if(transform.position.x <= min_x) {
                        Debug.Log("left");
                        position = new Vector3(min_x - 1, Random.Range(Mathf.Max(min_y - 1, transform.position.y - 4), Mathf.Min(max_y + 1, transform.position.y + 4)), 0);
                } else {
                        Debug.Log("right");
                        position = new Vector3(max_x + 1, Random.Range(Mathf.Max(min_y - 1, transform.position.y - 4), Mathf.Min(max_y + 1, transform.position.y + 4)), 0);
                }
                Quaternion spawnRotation = Quaternion.Euler (0, 0, 0);
                Instantiate (wall_prefab, position, spawnRotation);
                avail_spawn -= 1;
            }
            // can_spawn is read only once a second here; when it is false the coroutine ends and
            // clears spawning, so Update can start it again.
            yield return new WaitForSeconds(1);
        }
        spawning = false;
    }

    void IncSpawn() {
        avail_spawn += 1;
    }

    void Update() {
        // The position must be exactly on a side line and strictly between the corners, so corners
        // and any off-line value stop spawning.
        if(transform.position.x > min_x && transform.position.x < max_x && (transform.position.y == min_y || transform.position.y == max_y) || 
           transform.position.y > min_y && transform.position.y < max_y && (transform.position.x == min_x || transform.position.x == max_x)) {
            can_spawn = true;
            if(!spawning) {
                StartCoroutine(SpawnWalls());
            }
        }else {
            can_spawn = false;
        }
    }
}
