using UnityEngine;

public class AddChildWithCollider : MonoBehaviour
{
        // Start is called before the first frame update
        void Start()
        {
                // Creates a child trigger box on layer 10, tagged "Door", at this object's
                // position.
                GameObject child = new GameObject();
                child.layer = 10;
                child.AddComponent<BoxCollider>();
                child.tag = "Door";
                child.transform.parent = this.transform;
                child.transform.position = this.transform.position;
        }

        // Update is called once per frame
        void Update()
        {
                
        }
}
