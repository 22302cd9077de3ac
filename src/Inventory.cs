/*
 * Holds the rupee, key and bomb counts and the weapon flags, with a single snapshot slot.
 * saveInvent copies the current values and revertInvent puts them back. The portal gun flag is not
 * part of the snapshot, so it stays as it is after a revert.
 */
using UnityEngine;

public class Inventory : MonoBehaviour
{
    private int rupeeCount;
    private int keyCount;
    private int bombCount;

    public bool hasBoomerang = false;
    public bool hasBow = false;
    public bool hasPortalGun = false;

    /// <summary>
    /// Snapshot values start as zero or false until saveInvent first runs, so a revert before any
    /// save empties the counts and clears both flags.
    /// </summary>
    private int oldRupeeCount;
    private int oldKeyCount;
    private int oldBombCount;

    private bool oldHasBoomerang = false;
    private bool oldHasBow = false;

    public void saveInvent() {
        oldRupeeCount = rupeeCount;
        oldKeyCount = keyCount;
        oldBombCount = bombCount;

        oldHasBoomerang = hasBoomerang;
        oldHasBow = hasBow;
    }

    public void revertInvent() {
        rupeeCount = oldRupeeCount;
        keyCount = oldKeyCount;
        bombCount = oldBombCount;

        hasBoomerang = oldHasBoomerang;
        hasBow = oldHasBow;
    }

    public void getBoomerang() {
        hasBoomerang = true;
    }
    public void getBow() {
        hasBow = true;
    }

    public void getPortalGun() {
      hasPortalGun = true;
    }
    public bool havePortalGun() {
      return hasPortalGun;
    }
    public bool haveBoomerang() {
        return hasBoomerang;
    }
    public bool haveBow() {
        return hasBow;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void AddRupees(int numRupees) {
        rupeeCount += numRupees;
    }
    /// <summary>
    /// No lower bound is kept, so removing more than is held leaves a negative count.
    /// </summary>
    public void RemoveRupees(int numRupees) {
        rupeeCount -= numRupees;
    }
    public int GetRupees() {
        return rupeeCount;
    }


    public void AddKeys(int numKeys) {
        keyCount += numKeys;
    }
    public void RemoveKeys(int numKeys) {
        keyCount -= numKeys;
    }
    public int GetKeys() {
        return keyCount;
    }



    public void AddBombs(int numBombs) {
        bombCount += numBombs;
    }
    public void RemoveBombs(int numBombs) {
        bombCount -= numBombs;
    }
    public int GetBombs() {
        return bombCount;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
