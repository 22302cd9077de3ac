/*
 * When the player, found by its ArrowKeyMovement, enters, this stops it, shows the win sprite and
 * moves this object one unit above it. It then plays the win sound and reloads the current scene
 * after five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TriggerWin : MonoBehaviour
{
    public AudioClip win_sound;
    public Sprite linkWinSprite;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    IEnumerator listenAndWait()
    {
        AudioSource.PlayClipAtPoint(win_sound, Camera.main.transform.position);
        yield return new WaitForSeconds(5f);
        // Loading the active scene's own build index restarts the current level.
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.GetComponent<ArrowKeyMovement>() != null){
            other.GetComponent<Movement>().DisableMovement = true;
            other.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            // Disabling the Animator stops it from overwriting the win sprite set next.
            other.GetComponent<Animator>().enabled = false;
            this.transform.position = other.transform.position + new Vector3(0, 1, 0);
            other.GetComponent<SpriteRenderer>().sprite = linkWinSprite;
            StartCoroutine(listenAndWait());
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
