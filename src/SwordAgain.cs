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
        if(GetComponent<DestroyOnWall>() && GameObject.Find("Player")){
            GameObject.Find("Player").GetComponent<SwordUsage>().can_throw = true;
        }
    }
}
