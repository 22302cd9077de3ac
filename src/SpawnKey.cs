using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns one key when every listed enemy is gone.
/// </summary>
public class SpawnKey : MonoBehaviour
{
    public List<GameObject> Enemies;
    public GameObject key;
    public AudioClip finish_sound;
    bool Spawned;
    bool isQuitting;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    void OnApplicationQuit()
    {
        // Stops destroyed enemies during shutdown from triggering a key spawn.
        isQuitting = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (Enemies.Count == 0 && Spawned == false && !isQuitting)
        {
            Spawned = true;
            // The key appears at a fixed offset of (8, 6) from the room origin.
            Instantiate(key, transform.position + new Vector3(8f, 6, 0), Quaternion.identity);
            AudioSource.PlayClipAtPoint(finish_sound, Camera.main.transform.position);
        }
    }
}
