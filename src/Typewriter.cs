using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Typewriter : MonoBehaviour
{
    public List<GameObject> letters;
    public AudioClip letter_sound;
    bool in_room;

    // Start is called before the first frame update
    void Start()
    {
        foreach(GameObject letter in letters){
            letter.GetComponent<Renderer>().enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Waits 0.25 s, then reveals one letter every 0.1 s with a sound; ten letters take about 1.25
    /// s.
    /// </summary>
    IEnumerator TypeLetters(){
        in_room = true;
        yield return new WaitForSeconds(0.25f);
        GetComponent<AudioSource>().clip = letter_sound;

        foreach(GameObject letter in letters){
            // Leaving the trigger clears in_room, which stops the reveal partway so hidden letters
            // are not shown again.
            if(!in_room){
                break;
            }
            letter.GetComponent<Renderer>().enabled = true;
            AudioSource.PlayClipAtPoint(letter_sound, Camera.main.transform.position);
            yield return new WaitForSeconds(0.1f);
        }
    }

    //Letters are gradually shown to the player when they enter, and vanish when leaving
    private void OnTriggerEnter(Collider other) {
        // Compares against the lowercase tag "player"; every entry starts a new coroutine even if
        // one is still running.
        if(other.gameObject.CompareTag("player")){
            StartCoroutine(TypeLetters());
        }
    }
    private void OnTriggerExit(Collider other) {
        if(other.gameObject.CompareTag("player")){
            in_room = false;
            foreach(GameObject letter in letters){
                letter.GetComponent<Renderer>().enabled = false;
            }
        }
    }
}
