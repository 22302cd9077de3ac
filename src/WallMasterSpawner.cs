/*
 * Spawns a wallmaster hand while the player stands in this trigger, at most one per two seconds
 * and only while the room's numWalls count is below 3; WallMasterMove lowers that count when a
 * hand finishes. flipDirection mirrors the second leg and, with flipFingers or flipKnuckles, the
 * hand's axes. Spawning sets flipDirection on each listed spawner, and the player leaving this
 * trigger clears it here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WallMasterSpawner : MonoBehaviour
{
    public bool flipDirection;
    public List<GameObject> spawnersToFlip;
    public bool flipFingers;
    public bool flipKnuckles;

    public GameObject wallmaster;
    public GameObject room;
    public float firstDist = 3.0f;
    public float seconDist = 5.0f;
    public Vector3 firstDirection = new Vector3(0, 0, 0);
    public Vector3 secondDirection = new Vector3(0, 0, 0);
    public Vector3 fingers = new Vector3(0, 0, 0);
    public Vector3 knuckles = new Vector3(0, 0, 0);
    public Quaternion rotation = new Quaternion(0, 0, 0, 0);
    public float spawnDelay = 1;

    private bool canSpawn = true;

    void Start() { }

    IEnumerator reloadWallGuy()
    {
        yield return new WaitForSeconds(2);
        canSpawn = true;
    }

    private void OnTriggerStay(Collider other)
    {
        bool isPlayer = other.GetComponent<ArrowKeyMovement>() != null;
        if (isPlayer && canSpawn)
        {
            if (room.GetComponent<WallMasterLimit>().numWalls >= 3)
            {
                return;
            }
            // canSpawn blocks further spawns from the stay callbacks until reloadWallGuy sets it
            // back two seconds later.
            canSpawn = false;
            room.GetComponent<WallMasterLimit>().numWalls++;

            // The start point is placed so the second leg ends on (player x, spawner y, 0). With
            // firstDirection (0,1,0), firstDist 3, secondDirection (1,0,0), seconDist 5, player x
            // 10 and spawner y 2, the hand appears at (5,-1,0), moves to (5,2), then to (10,2),
            // then back to (10,-1).
            float directionHold = 1.0f;
            float knux = 1.0f;
            float fing = 1.0f;
            if (flipDirection == true) {
                directionHold = -1.0f;
                if (flipFingers == true) {
                    fing = -1.0f;
                }
                if (flipKnuckles == true)
                {
                    knux = -1.0f;
                }
            }

            // Spawn the wall in
            GameObject wallGuy = Instantiate(wallmaster, new Vector3(other.transform.position.x, transform.position.y, 0) - (firstDirection * firstDist) - (secondDirection * seconDist * directionHold), Quaternion.identity);
            wallGuy.transform.right = fing * fingers;
            wallGuy.transform.up = knux * knuckles;
            wallGuy.GetComponent<WallMasterMove>().roomToNotify = this.room;
            wallGuy.GetComponent<WallMasterMove>().startMeMoving(firstDirection, (secondDirection * directionHold), firstDist, seconDist);

            foreach (var spawner in spawnersToFlip) {
                spawner.GetComponent<WallMasterSpawner>().flipDirection = true;
            }

            StartCoroutine(reloadWallGuy());
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<ArrowKeyMovement>() != null)
        {
            flipDirection = false;
        }
    }

    void Update() { }
}
