/*
 * Checks pickups and drops through frames of the engine: walking, or moving a collector, over
 * tagged pickups fills the player's inventory; the HUD texts follow inventory and health;
 * destroyed enemies drop keys and random items, but nothing when the game quits; and clearing a
 * room's enemy list spawns its key or frees a block.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ItemTests : Stage
{
    /// <summary>
    /// Counts the clones it is on, quitting included.
    /// </summary>
    class Probe : MonoBehaviour
    {
        /// <summary>
        /// Static, so it keeps counting across tests; the drop test reads only its change over
        /// Quit.
        /// </summary>
        public static int made;

        void Awake()
        {
            made++;
        }
    }

    [Fact]
    public void WalkingOverPickupsFillsTheInventory()
    {
        GameObject player = Room.Player(2, 5);
        player.GetComponent<HealthSystem>().MaxHealth = 4;
        string[] tags = { "rupee", "heart", "key", "bomb", "boomerang", "bow", "pgun", "heart" };
        // Eight pickups, one per unit along row 5 from x 3 to 10, each tagged by its kind.
        List<GameObject> pickups = tags.Select((tag, i) => Room.Make(tag, tag, 3 + i, 5, false)).ToList();
        Engine.Frame();
        player.GetComponent<HealthSystem>().damage(1);
        Press(120, KeyCode.RightArrow);
        Inventory inventory = player.GetComponent<Inventory>();
        // Bombs read 4 after the one bomb pickup, from 0 at the start as the HUD test shows.
        Assert.Equal((1, 1, 4), (inventory.GetRupees(), inventory.GetKeys(), inventory.GetBombs()));
        // Two hearts from 3 stop at MaxHealth 4.
        Assert.Equal(4, Health(player));
        Assert.True(inventory.haveBoomerang() && inventory.haveBow() && inventory.havePortalGun());
        // The portal gun, the last weapon on the walk, ends as primary.
        Assert.Equal("Portal Gun", player.GetComponent<WeaponSwitching>().primary);
        Assert.All(pickups, pickup => Assert.True(pickup == null));
    }

    [Fact]
    public void APickupCarryingCollectItemFillsThePlayersInventory()
    {
        GameObject player = Room.Player(2, 5);
        GameObject carrier = Room.Make("Carrier", "Untagged", 8, 5, false);
        carrier.AddComponent<Rigidbody>();
        carrier.AddComponent<CollectItem>();
        Room.Make("Rupee", "rupee", 9, 5, false);
        Room.Make("Gun", "pgun", 11, 5, false);
        Engine.Frame();
        // Moving the carrier onto the rupee credits the player's inventory within two frames and
        // destroys the rupee.
        carrier.transform.position = new Vector3(9, 5, 0);
        Engine.Frame(2);
        Assert.Equal(1, player.GetComponent<Inventory>().GetRupees());
        Assert.Null(GameObject.Find("Rupee"));
        carrier.transform.position = new Vector3(11, 5, 0);
        Engine.Frame(2);
        Assert.Equal("Portal Gun", player.GetComponent<WeaponSwitching>().primary);
        Assert.Null(GameObject.Find("Gun"));
    }

    [Fact]
    public void TheHudKeepsCurrent()
    {
        GameObject player = Room.Player(2, 5);
        player.GetComponent<Inventory>().AddRupees(2);
        player.GetComponent<Inventory>().AddKeys(1);
        Engine.Frame();
        // The HUD texts join their lines with newlines, three lines in the inventory text.
        Assert.Equal("Rupees: 2\nKeys: 1\nBombs: 0", GameObject.Find("Inventory").GetComponent<Text>().text);
        Assert.Equal("Health: 3", GameObject.Find("Health").GetComponent<Text>().text);
        Assert.Equal("Primary: Sword\nSecondary: Bomb", GameObject.Find("Weapons").GetComponent<Text>().text);
        player.GetComponent<Inventory>().getBow();
        // Alpha1 after getBow puts the bow in the secondary slot, as the last check expects.
        Press(1, KeyCode.Alpha1);
        player.GetComponent<HealthSystem>().TakeDamage(0.5f, 0, 0);
        Assert.Equal("Health: 2.5", GameObject.Find("Health").GetComponent<Text>().text);
        Assert.Equal("Primary: Sword\nSecondary: Bow", GameObject.Find("Weapons").GetComponent<Text>().text);
    }

    [Fact]
    public void DestroyedEnemiesDropButNotOnQuit()
    {
        Random.InitState(1);
        string[] drops = { "heart", "bomb", "rupee" };
        GameObject key = Room.Pickup("key", "key");
        // Thirty targets along y 0, one at each x from 0 to 29.
        List<GameObject> enemies = Enumerable.Range(0, 30).Select(i => Target(i, 0)).ToList();
        GameObject[] prefabs = drops.Select(tag => Room.Pickup(tag, tag)).Append(key).ToArray();
        foreach (GameObject enemy in enemies) {
            enemy.AddComponent<DropKey>().Key = key;
            DropItem dropper = enemy.AddComponent<DropItem>();
            (dropper.heart, dropper.bomb, dropper.rupee) = (prefabs[0], prefabs[1], prefabs[2]);
        }
        foreach (GameObject prefab in prefabs) {
            // A Probe on each prefab counts every clone made from it.
            prefab.AddComponent<Probe>();
        }
        Engine.Frame();
        Object.Destroy(enemies[0]);
        Engine.Frame();
        // The key drops where enemy 0 stood, at (0, 0).
        At(0, 0, GameObject.Find("key(Clone)"));
        enemies.Skip(1).Take(19).ToList().ForEach(Object.Destroy);
        Engine.Frame();
        // Enemies 1 to 19 add one key each, 20 in all.
        Assert.Equal(20, GameObject.FindGameObjectsWithTag("key").Length);
        // Each kind has one chance in ten; seeded, each comes up, and never more than one a kill.
        Assert.All(drops, tag => Assert.NotEmpty(GameObject.FindGameObjectsWithTag(tag)));
        // Between 3, one of each kind, and 20, at most one per kill.
        Assert.InRange(drops.Sum(tag => GameObject.FindGameObjectsWithTag(tag).Length), 3, 20);
        int made = Probe.made;
        Engine.Quit();
        // Quit destroys the 10 enemies left, yet no clone is made.
        Assert.Equal(made, Probe.made);
    }

    [Fact]
    public void ClearingARoomSpawnsItsKeyOrFreesItsBlock()
    {
        GameObject room = new GameObject();
        SpawnKey spawner = room.AddComponent<SpawnKey>();
        spawner.key = Room.Pickup("Key", "key");
        GameObject hall = new GameObject();
        MakePushable freer = hall.AddComponent<MakePushable>();
        freer.pushable_block = Room.Make("Block", "Untagged", 3, 3, true);
        freer.pushable_block.AddComponent<Pushable>();
        spawner.Enemies = new List<GameObject> { Target(1, 1), Target(2, 1) };
        freer.Enemies = new List<GameObject> { Target(3, 1) };
        // Every enemy reports to room, then the freer's one is pointed at hall.
        spawner.Enemies.Concat(freer.Enemies).ToList().ForEach(e => e.AddComponent<RemoveFromList>().room = room);
        freer.Enemies[0].GetComponent<RemoveFromList>().room = hall;
        room.transform.position = new Vector3(10, 10, 0);
        Object.Destroy(spawner.Enemies[0]);
        Engine.Frame(2);
        // One destroyed enemy leaves one in the list and no key yet.
        Assert.Single(spawner.Enemies);
        Assert.Null(GameObject.Find("Key(Clone)"));
        Object.Destroy(spawner.Enemies[0]);
        Object.Destroy(freer.Enemies[0]);
        Engine.Frame(3);
        Assert.Single(GameObject.FindGameObjectsWithTag("key"));
        // With both gone the key appears at (18, 16), with the room at (10, 10).
        At(18, 16, GameObject.Find("Key(Clone)"));
        // Once the hall's only enemy is gone, the block becomes pushable.
        Assert.True(freer.pushable_block.GetComponent<Pushable>().pushable);
    }
}
