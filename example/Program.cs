// The start: does the engine's part for the scripts in src/. It builds a room whenever a scene
// loads, holds the keys that each line of standard input names for that line's frames, and prints
// the player's position and the HUD after each line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Room.Settings();
        SceneManager.sceneLoaded += scene => Room.Build();
        Engine.Begin("MainGame", "PortalGame");
        for (string line = Console.ReadLine(); line != null; line = Console.ReadLine()) {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int frames = 1;
            if (words.Length > 0 && int.TryParse(words[^1], out int count)) {
                frames = count;
                words = words[..^1];
            }
            string[] unknown = words.Where(w => !Enum.GetNames(typeof(KeyCode)).Contains(w)).ToArray();
            if (unknown.Length > 0) {
                Console.WriteLine("Not a key: " + string.Join(" ", unknown));
                continue;
            }
            Engine.Hold(words.Select(Enum.Parse<KeyCode>).ToArray());
            Engine.Frame(frames);
            Engine.ReleaseAll();
            Console.WriteLine(Room.Status());
        }
        Engine.Quit();
    }
}

/// <summary>
/// One room as a scene would hold it, with the prefabs that the player's scripts clone.
/// </summary>
public static class Room
{
    public const int PlayerHitbox = 8;
    public const int EnemyHitbox = 9;
    static GameObject player;
    static Text health;
    static Text inventory;
    static Text weapons;

    /// <summary>
    /// The game's layer settings: an opened door (10) and a placed bomb (18) let the player
    /// through; the player's and the enemies' hit boxes meet only each other.
    /// </summary>
    public static void Settings()
    {
        Physics.IgnoreLayerCollision(0, 10);
        Physics.IgnoreLayerCollision(0, 18);
        for (int layer = 0; layer < 32; layer++) {
            if (layer != EnemyHitbox) {
                Physics.IgnoreLayerCollision(PlayerHitbox, layer);
            }
            if (layer != PlayerHitbox) {
                Physics.IgnoreLayerCollision(EnemyHitbox, layer);
            }
        }
    }

    /// <summary>
    /// A walled room 16 by 11 with a locked door on the right, the player, pickups and an enemy.
    /// </summary>
    public static void Build()
    {
        MainCamera();
        for (int x = 0; x < 16; x++) {
            Make("Wall", "Wall", x, 0, true);
            Make("Wall", "Wall", x, 10, true);
        }
        for (int y = 1; y < 10; y++) {
            Make("Wall", "Wall", 0, y, true);
            if (y != 5) {
                Make("Wall", "Wall", 15, y, true);
            }
        }
        Make("Door", "Lock", 15, 5, true).AddComponent<Unlock>().openDoor = new Sprite { name = "door_open" };
        Player(2, 5);
        Make("Rupee", "rupee", 3, 5, false);
        Make("Key", "key", 4, 5, false);
        Make("Bow", "bow", 5, 5, false);
        Make("Bomb", "bomb", 6, 5, false);
        Make("Heart", "heart", 3, 2, false);
        Make("Boomerang", "boomerang", 5, 2, false);
        DropItem drops = Enemy<WanderAqua>(13, 8).AddComponent<DropItem>();
        drops.heart = Pickup("Heart", "heart");
        drops.bomb = Pickup("Bomb", "bomb");
        drops.rupee = Pickup("Rupee", "rupee");
    }

    /// <summary>
    /// The camera over the room, at its centre.
    /// </summary>
    public static GameObject MainCamera()
    {
        GameObject camera = new GameObject { name = "Main Camera", tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(7.5f, 5, -10);
        return camera;
    }

    public static string Status()
    {
        Vector3 at = player.transform.position;
        return $"Player at ({at.x:F2}, {at.y:F2}) | {health.text} | {inventory.text.Replace("\n", ", ")} | {weapons.text.Replace("\n", ", ")}";
    }

    public static GameObject Make(string name, string tag, float x, float y, bool solid)
    {
        GameObject made = new GameObject { name = name, tag = tag };
        made.transform.position = new Vector3(x, y, 0);
        made.AddComponent<BoxCollider>().isTrigger = !solid;
        made.AddComponent<SpriteRenderer>();
        return made;
    }

    /// <summary>
    /// The player with its scripts, its keys (listed in the README), its weapons' prefabs and the
    /// HUD texts that its scripts fill.
    /// </summary>
    public static GameObject Player(float x, float y)
    {
        player = Make("Player", "player", x, y, true);
        player.AddComponent<Rigidbody>();
        // Its own body, so that a collision with it names the hit box, whose parent is the player.
        Hitbox(player, PlayerHitbox, 1, false).AddComponent<Rigidbody>();
        player.AddComponent<Animator>();
        player.AddComponent<Facing>();
        player.AddComponent<Movement>();
        HealthSystem healthSystem = player.AddComponent<HealthSystem>();
        Inventory items = player.AddComponent<Inventory>();
        player.AddComponent<WeaponCreation>();
        ArrowKeyMovement arrows = player.AddComponent<ArrowKeyMovement>();
        arrows.GodMode = KeyCode.G;
        arrows.portal_level = KeyCode.N;
        arrows.main_level = KeyCode.M;
        SwordUsage sword = player.AddComponent<SwordUsage>();
        sword.Sword = KeyCode.Z;
        sword.sword_prefab = Prefab("Sword", "weapon");
        sword.sword_prefab.gameObject.AddComponent<WeaponDamage>();
        sword.sword_prefab.gameObject.AddComponent<SwordAgain>();
        sword.sword_prefab.GetComponent<SpriteRenderer>().enabled = false;
        BowUsage bow = player.AddComponent<BowUsage>();
        bow.Bow = KeyCode.X;
        bow.bow_prefab = Prefab("Arrow", "weapon");
        bow.bow_prefab.gameObject.AddComponent<WeaponDamage>();
        bow.bow_prefab.gameObject.AddComponent<DestroyOnWall>();
        bow.bow_prefab.gameObject.AddComponent<BowAgain>();
        BoomerangUsage boomerang = player.AddComponent<BoomerangUsage>();
        boomerang.Boomerang = KeyCode.X;
        boomerang.boomerang_prefab = Prefab("Boomerang", "weapon");
        boomerang.boomerang_prefab.gameObject.AddComponent<BoomerangDamage>();
        BombUsage bomb = player.AddComponent<BombUsage>();
        bomb.Bomb = KeyCode.X;
        bomb.bomb_prefab = Prefab("Bomb", "bomb");
        bomb.exploion_prefab = Prefab("Explosion", "weapon");
        bomb.exploion_prefab.gameObject.AddComponent<WeaponDamage>();
        WeaponSwitching switching = player.AddComponent<WeaponSwitching>();
        switching.bow = KeyCode.Alpha1;
        switching.boomerang = KeyCode.Alpha2;
        switching.bomb = KeyCode.Alpha3;
        player.AddComponent<CollectItem>();
        PortalUsage portals = player.AddComponent<PortalUsage>();
        portals.PortalOrange = KeyCode.O;
        portals.PortalBlue = KeyCode.P;
        player.AddComponent<PortalMang>();
        healthSystem.Health = health = new GameObject { name = "Health" }.AddComponent<Text>();
        inventory = new GameObject { name = "Inventory" }.AddComponent<Text>();
        inventory.gameObject.AddComponent<InventoryDisplayer>().inventory = items;
        switching.weaponText = weapons = new GameObject { name = "Weapons" }.AddComponent<Text>();
        return player;
    }

    /// <summary>
    /// An enemy with its wanderer script and a trigger box a little larger than itself.
    /// </summary>
    public static GameObject Enemy<T>(float x, float y) where T : Component, new()
    {
        GameObject enemy = Make(typeof(T).Name, "enemy", x, y, true);
        enemy.AddComponent<Rigidbody>();
        Hitbox(enemy, EnemyHitbox, 1.2f, true);
        enemy.AddComponent<Animator>();
        enemy.AddComponent<Movement>();
        enemy.AddComponent<HealthSystem>();
        enemy.AddComponent<T>();
        return enemy;
    }

    static GameObject Hitbox(GameObject owner, int layer, float size, bool trigger)
    {
        GameObject box = new GameObject { layer = layer };
        BoxCollider collider = box.AddComponent<BoxCollider>();
        collider.size = new Vector3(size, size, 1);
        collider.isTrigger = trigger;
        box.transform.position = owner.transform.position;
        box.transform.parent = owner.transform;
        return box;
    }

    /// <summary>
    /// An inactive object to clone, with a blank sprite.
    /// </summary>
    public static Rigidbody Prefab(string name, string tag)
    {
        GameObject prefab = Pickup(name, tag);
        prefab.AddComponent<SpriteRenderer>();
        return prefab.AddComponent<Rigidbody>();
    }

    public static GameObject Pickup(string name, string tag)
    {
        GameObject prefab = new GameObject { name = name, tag = tag };
        prefab.SetActive(false);
        prefab.AddComponent<BoxCollider>().isTrigger = true;
        return prefab;
    }
}

/// <summary>
/// Stands in for the player's animation controller: shows a sprite named after the last arrow
/// held, which the weapons read to face.
/// </summary>
public class Facing : MonoBehaviour
{
    void Update()
    {
        float horizontal = Input.GetAxisRaw("Horizontal"), vertical = Input.GetAxisRaw("Vertical");
        if (GetComponent<Animator>().enabled && (horizontal != 0 || vertical != 0)) {
            string way = horizontal > 0 ? "right" : horizontal < 0 ? "left" : vertical > 0 ? "up" : "down";
            GetComponent<SpriteRenderer>().sprite = new Sprite { name = "player_" + way };
        }
    }
}
