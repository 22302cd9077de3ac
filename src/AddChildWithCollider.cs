using UnityEngine;

public class AddChildWithCollider : MonoBehaviour
{
        // Start is called before the first frame update
        void Start()
        {
                // Creates a child trigger box on layer 10, tagged "Door", at this object's
                // position.
                GameObject tmp = new GameObject();
                tmp.layer = 10;
                tmp.AddComponent<BoxCollider>();
                tmp.tag = "Door";
                tmp.transform.parent = this.transform;
                tmp.transform.position = this.transform.position;
        }

        // Update is called once per frame
        void Update()
        {
                
        }
}
