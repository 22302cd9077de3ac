using UnityEngine;

public class Ascend : MonoBehaviour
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
	/// Teleports camera and player to fixed coordinates for the upper area.
	/// </summary>
	void OnTriggerEnter(Collider collider) {
		GameObject gm = collider.gameObject;
		if (gm.CompareTag("player")) {
                        camera.transform.position = new Vector3(23.5f, 62, -10);
                        gm.transform.position = new Vector3(22f, 58, 0f);
		}
	}
}
