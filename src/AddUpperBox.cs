using UnityEngine;

public class AddUpperBox : MonoBehaviour
{
        // Start is called before the first frame update
        void Start()
        {
                // Adds a child collider covering only the upper half of a unit cell: centre raised
                // 0.25, height 0.5.
                GameObject child = new GameObject();
                BoxCollider col = child.AddComponent<BoxCollider>();
                col.center += new Vector3(0, 0.25f, 0);
                col.size = new Vector3(1.0f, 0.5f, 1.0f);
                child.transform.parent = this.transform;
                child.transform.position = this.transform.position;
        }

        // Update is called once per frame
        void Update()
        {
                
        }
}
