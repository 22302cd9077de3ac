/*
 * Moves the camera by one room when the player touches this door trigger, then slides the player
 * through the doorway. ChangeTheRoom picks the direction from the door's side of the camera and
 * starts MoveCamera, which disables the player's Movement, pans the camera over TravelTime, then
 * moves the player 3 units over another TravelTime. Movement.isTransitioning is the shared guard:
 * a second touch while it is set starts nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChangeRoom : MonoBehaviour
{
        public bool Horizontal;
        Camera camera;
	public float TravelTime = 0.5f;
        public float WaitTime = 0.1f;

        // Start is called before the first frame update
        void Start()
        {
                camera = Camera.main;
        }

	/// <summary>
	/// Both phases run in sequence, so a full change takes about twice TravelTime.
	/// </summary>
	IEnumerator MoveCamera(Vector3 finalLocation, Vector3 currLocation, Vector3 playerOffset, Rigidbody playerBody, Movement disabler) {
		disabler.isTransitioning = true;
		disabler.DisableMovement = true;
		playerBody.velocity = new Vector3(0,0,0);
		// The player ends 3 units past the door.
		Vector3 finalPlayerLocation = playerBody.transform.position + playerOffset;
		Vector3 playerPosition = playerBody.transform.position;
		// percent is elapsed time over TravelTime; with TravelTime 0.5 and t at 0.25 the camera
		// sits halfway between rooms.
		for (float t = 0.0f; t < TravelTime; ) {	
			float percent = t/TravelTime;
			camera.transform.position = Vector3.Lerp(currLocation, finalLocation, percent);
			yield return null;
			t += Time.deltaTime;
		}
		// Snaps to the exact target, since the loop ends before percent reaches 1; the player's
		// slide below ends the same way.
		camera.transform.position = finalLocation;
		for (float t = 0.0f; t < TravelTime; ) {
			float percent = t/TravelTime;
			playerBody.transform.position = Vector3.Lerp(playerPosition, finalPlayerLocation, percent);
			yield return null;
			t += Time.deltaTime;
		}
		playerBody.transform.position = finalPlayerLocation;
		// this is so you can't move after the camera moves (to prevent clipping)
		playerBody.velocity = new Vector3(0,0,0);
		disabler.DisableMovement = false;
                disabler.isTransitioning = false;
	}

        public void ChangeTheRoom(Rigidbody playerBody, Movement disabler) {
                playerBody.velocity = new Vector3(0,0,0);
		float slide_len = 3;
                if (Horizontal) {
                        // A door left of the camera centre leads to the room on the left, so
                        // camera and player both move in the negative x direction.
                        if (transform.position.x < camera.transform.position.x) {
				Vector3 playerMove = new Vector3(-slide_len, 0, 0);
				// 16 units across and 11 units vertically are the room steps this camera moves by.
				Vector3 finalCamLoc = new Vector3(-16.0f, 0, 0) + camera.transform.position;
                                // Checked after the offsets are built, so a touch during a change
                                // still zeroes the player's velocity but starts no second
                                // coroutine.
                                if (!disabler.isTransitioning) {
					StartCoroutine(MoveCamera(finalCamLoc, camera.transform.position, playerMove, playerBody, disabler));
				}
                        } else {
				Vector3 playerMove = new Vector3(slide_len, 0, 0);
				Vector3 finalCamLoc = new Vector3(16.0f, 0, 0) + camera.transform.position;
                                if (!disabler.isTransitioning) {
					StartCoroutine(MoveCamera(finalCamLoc, camera.transform.position, playerMove, playerBody, disabler));
				}
                        }
                } else {
                        if (transform.position.y < camera.transform.position.y) {
                                Vector3 playerMove = new Vector3(0, -slide_len, 0);
                                Vector3 finalCamLoc = new Vector3(0, -11.0f, 0) + camera.transform.position;
				if (!disabler.isTransitioning) {
					StartCoroutine(MoveCamera(finalCamLoc, camera.transform.position, playerMove, playerBody, disabler));
				}
                        } else {
                                Vector3 playerMove = new Vector3(0, slide_len, 0);
                                Vector3 finalCamLoc = new Vector3(0, 11.0f, 0) + camera.transform.position;
				if (!disabler.isTransitioning) {
					StartCoroutine(MoveCamera(finalCamLoc, camera.transform.position, playerMove, playerBody, disabler));
				}
                        }
                }
        }
}
