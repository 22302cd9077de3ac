/*
 * A locked door that opens when an object with an Inventory holding at least one key bumps it. It
 * spends one key, swaps the sprite and sets unlocked, so later bumps cost nothing. A lone door
 * moves to layer 10. A paired door also opens adjacentDoor and sets both colliders 0.5 wide,
 * shifting each 0.25 away from the other. It then adds AddChildWithCollider to both doors.
 */
using UnityEngine;

public class Unlock : MonoBehaviour
{
    BoxCollider bx;

    public GameObject adjacentDoor;
    public Sprite openDoor;
    public bool unlocked = false;
    // Start is called before the first frame update
    void Start()
    {
        bx = GetComponent<BoxCollider>();
    }

    
    void OnCollisionEnter(Collision collision)
    {
        Inventory invt = collision.gameObject.GetComponent<Inventory>();
        // Without the unlocked check every later bump would spend another key.
        if (invt != null && invt.GetKeys() > 0 && unlocked == false)
        {
            unlocked = true;
            invt.RemoveKeys(1);
            
            GetComponent<SpriteRenderer>().sprite = openDoor;
            if(adjacentDoor != null){
                
                adjacentDoor.GetComponent<SpriteRenderer>().sprite = adjacentDoor.GetComponent<Unlock>().openDoor;
                // Marking the partner unlocked keeps a bump on it from spending another key.
                adjacentDoor.GetComponent<Unlock>().unlocked = true;
                BoxCollider bx2 = adjacentDoor.GetComponent<BoxCollider>();
                bx2.size = new Vector3(0.5f, 1, 0.2f);
                gameObject.GetComponent<BoxCollider>().size = new Vector3(0.5f, 1, 0.2f);
                // E.g. with the partner to the right, its centre moves +0.25 and this one's −0.25,
                // spreading the two colliders apart by 0.5.
                if(bx2.transform.position.x > transform.position.x){
                    bx2.center += new Vector3(0.25f, 0, 0);
                    gameObject.GetComponent<BoxCollider>().center += new Vector3(-0.25f, 0, 0);
                }else{
                    bx2.center += new Vector3(-0.25f, 0, 0);
                    gameObject.GetComponent<BoxCollider>().center += new Vector3(0.25f, 0, 0);
                }
                this.gameObject.AddComponent<AddChildWithCollider>();
                adjacentDoor.AddComponent<AddChildWithCollider>();
                


            }else{
                gameObject.layer = 10;
            }
            
            
        }

    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
