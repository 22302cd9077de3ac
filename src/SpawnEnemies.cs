using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds enemies and their spawn locations; nothing here uses them.
/// </summary>
public class SpawnEnemies : MonoBehaviour
{
    public List<GameObject> enemies;
    public List<Vector3> locations;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
