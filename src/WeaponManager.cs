using UnityEngine;

/// <summary>
/// Looks up Inventory, Movement and Animator on the same GameObject in Start, so those components
/// must be attached alongside it.
/// </summary>
public class WeaponManager : MonoBehaviour
{
    public KeyCode secondary;
    public KeyCode primary;

    private Inventory inv;
    private Movement mv;
    private Animator animator;

    public int set_weapon;

    /// <summary>
    /// Indexes line up with the weapons array: 0 Bow, 1 Boomerang, 2 Bomb; only the bomb is owned
    /// at start.
    /// </summary>
    public bool[] has_weapon= {false,false,true}; //Bow,Boomerang,Bomb
    string[] weapons = {"Bow","Boomerang","Bomb"};




    // Start is called before the first frame update
    void Start()
    {
        inv = GetComponent<Inventory>();
        mv = GetComponent<Movement>();
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {    
    }

}
