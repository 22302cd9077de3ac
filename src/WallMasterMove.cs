/*
 * A hand that grabs the player on contact travels a three-leg path started by startMeMoving. It
 * then drops the player and the main camera at fixed positions, lowers the room's numWalls count
 * and destroys itself. OnTriggerEnter parents the player to the hand, so the player rides along
 * every leg, and the release runs only if a player was caught. roomToNotify must be set before the
 * path ends, which WallMasterSpawner does before it calls startMeMoving.
 */
using UnityEngine;
using System.Collections;

public class WallMasterMove : MonoBehaviour
{
    public GameObject roomToNotify; // set by the spawner that creates this wallmaster
    private GameObject player;
    private Vector3 location; // position of the wallmaster before it moves
    public float moveSpeed = 2.0f;
    public float firstDist = 3.0f;
    public float secondDist = 5.0f;

    private void Start()
    {
    }

    private void OnTriggerEnter(Collider other) {
        if (other.GetComponent<ArrowKeyMovement>() != null) {
            other.GetComponent<Movement>().DisableMovement = true;
            other.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            other.GetComponent<BoxCollider>().enabled = false;
            other.transform.position = this.transform.position;
            // Once parented, the player follows each position later set on the hand, and its
            // collider stays off until the release.
            other.transform.parent = this.transform;

            player = other.gameObject;
        }
    }

    /// <summary>
    /// secondDirection is a Vector2, so any z part of the caller's Vector3 is dropped before the
    /// legs run.
    /// </summary>
    public void startMeMoving(Vector3 firstDirection, Vector2 secondDirection, float newFirstDist, float newSecondDist) {
        this.firstDist = newFirstDist;
        this.secondDist = newSecondDist;

        StartCoroutine(MoveInDirection(firstDirection, secondDirection));
    }

    IEnumerator MoveInDirection(Vector3 firstDirection, Vector3 secondDirection)
    {
        location = transform.position;

        // Each leg lasts its distance over moveSpeed: with the defaults that is 3 / 2 = 1.5 s out,
        // 5 / 2 = 2.5 s across and 1.5 s back.
        float firstTime = firstDist / moveSpeed;
        float secondTime = secondDist / moveSpeed;

        for (float t = 0; t < firstTime; t += Time.deltaTime)
        {
            transform.position = Vector3.Lerp(location, location + firstDirection * firstDist, t / firstTime);
            yield return null;
        }
        // t usually stops short of the leg time, so the hand is snapped to the exact end before
        // the next leg starts from there.
        transform.position = location + firstDirection * firstDist;
        location = transform.position;
        for (float t = 0; t < secondTime; t += Time.deltaTime)
        {
            transform.position = Vector3.Lerp(location, location + secondDirection * secondDist, t / secondTime);
            yield return null;
        }
        transform.position = location + secondDirection * secondDist;
        location = transform.position;
        for (float t = 0; t < firstTime; t += Time.deltaTime)
        {
            transform.position = Vector3.Lerp(location, location - firstDirection * firstDist, t / firstTime);
            yield return null;
        }
        // The third leg undoes the first, so the hand finishes at its start plus the second leg.
        transform.position = location - firstDirection * firstDist;
        
        location = transform.position;

        if (player != null)
        {
            player.transform.parent = null;
            player.GetComponent<Movement>().DisableMovement = false;
            player.GetComponent<BoxCollider>().enabled = true;

            player.transform.position = new Vector3(39.5f, 2.5f, 0f);
            Camera.main.transform.position = new Vector3(39.5f, 7f, -10f);
        }

        roomToNotify.GetComponent<WallMasterLimit>().numWalls--;
        Destroy(this.gameObject);
    }

    void Update()
    {
        
    }
}
