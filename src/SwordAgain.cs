using UnityEngine;

public class SwordAgain : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //Sword can be thrown again once this prefab is destroyed
    private void OnDestroy() {
        // Only sword copies carrying DestroyOnWall re-enable throwing, on a GameObject named
        // "Player" with SwordUsage where one is left.
        GameObject player = GameObject.Find("Player");
        if(GetComponent<DestroyOnWall>() && player != null){
            player.GetComponent<SwordUsage>().can_throw = true;
        }
    }
}
