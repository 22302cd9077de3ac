using UnityEngine;

public class Descend : MonoBehaviour
{
        Camera camera;
        // Start is called before the first frame update
        void Start()
        {
                camera = Camera.main;
        }

        // Update is called once per frame
        void Update()
        {
                
        }

	/// <summary>
	/// Teleports camera and player to fixed coordinates for the lower area.
	/// </summary>
	void OnTriggerEnter(Collider collider) {
		GameObject gm = collider.gameObject;
		if (gm.CompareTag("player")) {
                        camera.transform.position = new Vector3(23.5f, 74, -10);
                        gm.transform.position = new Vector3(19f, 75, 0f);
		}
	}
}
