using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Removes this enemy from its room's list when destroyed, so the room can detect it was cleared.
/// </summary>
public class RemoveFromList : MonoBehaviour
{
    public GameObject room;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnDestroy()
    {
        // A room is expected to carry SpawnKey or MakePushable; SpawnKey is used when both are
        // present.
        if(room.GetComponent<SpawnKey>() != null){
            room.GetComponent<SpawnKey>().Enemies.Remove(this.gameObject);
        }
        else if(room.GetComponent<MakePushable>() != null){
            room.GetComponent<MakePushable>().Enemies.Remove(this.gameObject);
        }
        
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
