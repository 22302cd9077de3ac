using UnityEngine;

/// <summary>
/// Holds numWalls; nothing here reads it.
/// </summary>
public class WallMasterLimit : MonoBehaviour
{
    public int numWalls;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
