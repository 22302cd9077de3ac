/*
 * Enemies.Count drops only when entries are taken out of the list, and this class never removes
 * any. Once the count is zero, the block's flag is set again every frame.
 */
using System.Collections.Generic;
using UnityEngine;

//<summary>
// - When a room gets fully cleared out of enemies, it will change a flag in a corresponding push block, called "pushable."
//<summary>
public class MakePushable : MonoBehaviour
{
    public List<GameObject> Enemies;
    public GameObject pushable_block;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Enemies.Count == 0) {
            pushable_block.GetComponent<Pushable>().pushable = true;
        }
    }
}
