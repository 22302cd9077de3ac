/*
 * Each frame, while WeaponCreation's CanISword returns true, three configurable keys pick the
 * secondary weapon among bow, boomerang and bomb, and a UI Text is rewritten with the primary and
 * secondary names. A switch enables the chosen usage component and disables the other two. Bow and
 * boomerang also need Inventory to report them owned; bomb needs nothing. All components are
 * fetched from this GameObject in Start, so Update relies on them being present.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponSwitching : MonoBehaviour
{
    BowUsage bow_usage;
    BoomerangUsage boomerang_usage;
    BombUsage bomb_usage;
    WeaponCreation wep_create;
    Inventory inv;
    public KeyCode bow;
    public KeyCode boomerang;
    public KeyCode bomb;
    string secondary = "Bomb";
    public string primary = "Sword";

    public Text weaponText;
    

    // Start is called before the first frame update
    void Start()
    {
        bow_usage = GetComponent<BowUsage>();
        boomerang_usage = GetComponent<BoomerangUsage>();
        bomb_usage = GetComponent<BombUsage>();
        wep_create = GetComponent<WeaponCreation>();
        inv = GetComponent<Inventory>();
        secondary = "Bomb";
        primary = "Sword";
    }

    //Switching to Bow, Boomerang, or Bomb, cannot use the others
    void SwitchToBow(){
        if(inv.haveBow()){
            // CanBow is skipped when AmIBow already returns true, so pressing the key again does
            // not call it twice.
            if(!bow_usage.AmIBow()){
                bow_usage.CanBow();
            }
            boomerang_usage.CannotBoomerang();
            bomb_usage.CannotBomb();
            secondary = "Bow";
        }
        
    }
    void SwitchToBoomerang(){
        if(inv.haveBoomerang()){
            bow_usage.CannotBow();
            if(!boomerang_usage.AmIBoomerang()){
                boomerang_usage.CanBoomerang();
            }
            bomb_usage.CannotBomb();
            secondary = "Boomerang";
        }
        
    }
    void SwitchToBomb(){
        bow_usage.CannotBow();
        boomerang_usage.CannotBoomerang();
        if(!bomb_usage.AmIBomb()){
            bomb_usage.CanBomb();
        }
        secondary = "Bomb";
    }
    

    // Update is called once per frame
    void Update()
    {   
        // Only one key is handled per frame: if several are pressed together, bow wins over
        // boomerang, and boomerang over bomb.
        if(wep_create.CanISword()){
            if(Input.GetKeyDown(bow)){
                SwitchToBow();
            }else if(Input.GetKeyDown(boomerang)){
                SwitchToBoomerang();
            }else if(Input.GetKeyDown(bomb)){
                SwitchToBomb();
            }
        }
        
        // This runs even when switching is blocked, so the label is always current, for example
        // "Primary: Sword" above "Secondary: Bomb".
        weaponText.text = "Primary: " + primary + "\nSecondary: " + secondary;
    }
}
