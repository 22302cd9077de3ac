/*
 * Exercises the portal gun: the firing rules, shots that turn walls into linked portals, portals
 * that carry the player and thrown weapons, shots that throw an enemy out of the other portal, the
 * reset zone that clears portals, and mirrors that turn shots. Gunner rigs the player's
 * PortalUsage with a shot prefab whose PortalHitWall points at two portal objects for a hit to
 * place. Fire faces the player, presses a key and waits 40 frames for the shot to land, and Shot
 * finds the live shot through its PortalHitWall.
 */
using UnityEngine;
using Xunit;

public class PortalTests : Stage
{
    /// <summary>
    /// The player with the portal gun's shot and the two portals it makes.
    /// </summary>
    static GameObject Gunner(float x, float y)
    {
        GameObject player = Room.Player(x, y);
        // Smaller than a cell, so that one unit out of a portal it touches nothing.
        player.GetComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 1);
        Rigidbody shot = player.GetComponent<PortalUsage>().portal_prefab = Room.Prefab("Shot", "Untagged");
        shot.GetComponent<BoxCollider>().enabled = false;
        shot.gameObject.AddComponent<ProjectileAgain>();
        PortalHitWall hit = shot.gameObject.AddComponent<PortalHitWall>();
        hit.portalBlue = Room.Pickup("Blue", "portal");
        hit.portalOrange = Room.Pickup("Orange", "portal");
        foreach (GameObject portal in new[] { hit.portalBlue, hit.portalOrange }) {
            // The portals are solid rather than triggers, and each gets a Transport whose
            // otherPortal link the tests check.
            portal.GetComponent<BoxCollider>().isTrigger = false;
            portal.AddComponent<Transport>();
        }
        return player;
    }

    static void Fire(GameObject player, string way, KeyCode key)
    {
        Face(player, way);
        Press(1, key);
        Engine.Frame(40);
    }

    static Rigidbody Shot()
    {
        // Takes the first shot found; the tests only call this while one shot is in flight.
        return Object.FindObjectsOfType<PortalHitWall>()[0].GetComponent<Rigidbody>();
    }

    [Fact]
    public void ThePortalGunFiresOneShotAtATimeWhereItMay()
    {
        GameObject player = Gunner(3, 5);
        Wall(8, 5).tag = "no_portal";
        Wall(3, 9).tag = "no_portal";
        Face(player, "right");
        Press(1, KeyCode.O);
        // Before getPortalGun the O key fires nothing.
        Assert.Equal(0, Count<PortalHitWall>());
        player.GetComponent<Inventory>().getPortalGun();
        Press(1, KeyCode.O);
        Engine.Frame(3);
        Assert.Equal(10, Shot().velocity.x);
        // A second key while a shot is in flight adds nothing; the count stays 1 until the shot
        // reaches the no_portal wall at 8 and is gone 30 frames on.
        Press(1, KeyCode.P);
        Assert.Equal(1, Count<PortalHitWall>());
        Engine.Frame(30);
        Assert.Equal(0, Count<PortalHitWall>());
        // With a wall just above, the shot goes straight up.
        GameObject ledge = Room.Make("Ledge", "Untagged", 3, 5.2f, false);
        ledge.GetComponent<BoxCollider>().size = new Vector3(1, 0.1f, 1);
        ledge.layer = 12;
        // Layer 12 enters wallStuff as the bit 1 << 12 = 4096, so the ledge just above the player
        // counts as a wall for PortalUsage.
        player.GetComponent<PortalUsage>().wallStuff = 1 << 12;
        Press(1, KeyCode.P);
        Engine.Frame(3);
        Assert.Equal(10, Shot().velocity.y);
        Engine.Frame(40);
        // One frame after the player is moved into each area, O is refused inside CannotFire and
        // allowed inside CanFire.
        Room.Make("No", "Untagged", 20, 5, false).AddComponent<CannotFire>();
        Room.Make("Yes", "Untagged", 30, 5, false).AddComponent<CanFire>();
        player.transform.position = new Vector3(20, 5, 0);
        Engine.Frame();
        Press(1, KeyCode.O);
        Assert.Equal(0, Count<PortalHitWall>());
        player.transform.position = new Vector3(30, 5, 0);
        Engine.Frame();
        Press(1, KeyCode.O);
        Assert.Equal(1, Count<PortalHitWall>());
    }

    [Fact]
    public void ShotsOnWallsMakeLinkedPortalsThatCarryCreaturesAndWeapons()
    {
        GameObject player = Gunner(5, 5);
        player.GetComponent<Inventory>().getPortalGun();
        GameObject right = Wall(9, 5), left = Wall(1, 5);
        Wall(5, 9);
        PortalMang portals = player.GetComponent<PortalMang>();
        Fire(player, "right", KeyCode.O);
        GameObject orange = portals.portalB;
        At(9, 5, orange);
        // The orange portal faces back into the room: its up vector points along -x, away from the
        // wall at 9.
        Assert.Equal(-1, orange.transform.up.x, 3);
        // The wall holding a portal is retagged portal_wall, and the later check shows it returns
        // to Wall when the portal is replaced.
        Assert.Equal("portal_wall", right.tag);
        Fire(player, "left", KeyCode.P);
        At(1, 5, portals.portalA);
        Assert.Equal(orange, portals.portalA.GetComponent<Transport>().otherPortal);
        Assert.Equal(portals.portalA, orange.GetComponent<Transport>().otherPortal);
        // A new orange portal replaces the old one, whose wall takes portals again.
        Fire(player, "up", KeyCode.O);
        Assert.True(orange == null);
        At(5, 9, portals.portalB);
        Assert.Equal("Wall", right.tag);
        Assert.Equal(portals.portalA, portals.portalB.GetComponent<Transport>().otherPortal);
        // Left is held a frame at a time until y changes, capped at 60 frames; entering the blue
        // portal at x 1 brings the player out one unit below the orange portal at 5,9.
        for (int frame = 0; frame < 60 && player.transform.position.y == 5; frame++) {
            Press(1, KeyCode.LeftArrow);
        }
        At(5, 8, player);
        GameObject arrow = Room.Make("Arrow", "weapon", 3, 5, false);
        // The weapon-tagged arrow flies left into the blue portal; ten frames later its speed of 6
        // points straight down, its right vector points down, and it sits under the orange portal
        // on x 5.
        arrow.AddComponent<Rigidbody>().velocity = new Vector3(-6, 0, 0);
        Engine.Frame(10);
        Assert.Equal((0, -6), (Mathf.Round(arrow.GetComponent<Rigidbody>().velocity.x), arrow.GetComponent<Rigidbody>().velocity.y));
        Assert.Equal(-1, arrow.transform.right.y, 3);
        Assert.InRange(arrow.transform.position.y, 6, 7.9f);
        Assert.Equal(5, arrow.transform.position.x, 3);
    }

    [Fact]
    public void AShotOnAnEnemyThrowsItOutOfTheOtherPortalAndResetClearsThem()
    {
        GameObject player = Gunner(5, 5);
        player.GetComponent<Inventory>().getPortalGun();
        GameObject right = Wall(9, 5), left = Wall(1, 5);
        GameObject enemy = Target(5, 2);
        GameObject zone = Room.Make("Zone", "Untagged", 5, 5, false);
        // The reset zone covers the player's start at 5,5 and lists no mirror blocks.
        zone.AddComponent<Reset>().mirror_blocks = new System.Collections.Generic.List<GameObject>();
        PortalMang portals = player.GetComponent<PortalMang>();
        // With no portal to throw it out of, the shot is spent and the enemy goes on.
        Face(player, "down");
        Press(1, KeyCode.O);
        // Log keeps engine lines starting with Error over those 40 frames, and none may appear.
        Assert.Empty(Log("Error", 40));
        Assert.False(enemy.GetComponent<Movement>().DisableMovement);
        Assert.Equal(0, Count<PortalHitWall>());
        Fire(player, "right", KeyCode.O);
        Fire(player, "left", KeyCode.P);
        Face(player, "down");
        Press(1, KeyCode.O);
        // Frames run one at a time until the enemy's y leaves 2, with 40 as a cap.
        for (int frame = 0; frame < 40 && enemy.transform.position.y == 2; frame++) {
            Engine.Frame();
        }
        // The enemy comes out one unit in front of the blue portal at 1 and is frozen; the orange
        // portal it went through is destroyed and its right wall goes back to Wall.
        At(2, 5, enemy);
        Assert.True(enemy.GetComponent<Movement>().DisableMovement);
        Assert.True(portals.portalB == null);
        Assert.Equal(("Wall", "portal_wall"), (right.tag, left.tag));
        GameObject blue = portals.portalA;
        // Moving the player to 5,9 for one frame destroys the remaining blue portal and returns
        // its wall to Wall.
        player.transform.position = new Vector3(5, 9, 0);
        Engine.Frame();
        Assert.True(blue == null);
        Assert.Equal("Wall", left.tag);
    }

    [Fact]
    public void AShotEnteringAMirrorTurnsByTheNearestCorner()
    {
        Room.Make("Mirror", "Untagged", 5, 5, false).AddComponent<PortalDeflection>();
        Room.Make("Mirror", "Untagged", 5, 15, false).AddComponent<PortalDeflection>();
        // Both shots start at x 2 heading right at 10; the first is 0.2 above its mirror's centre
        // line, the second 0.2 below.
        Rigidbody[] shots = { Room.Make("Shot", "Untagged", 2, 5.2f, false).AddComponent<Rigidbody>(), Room.Make("Shot", "Untagged", 2, 14.8f, false).AddComponent<Rigidbody>() };
        foreach (Rigidbody shot in shots) {
            shot.gameObject.AddComponent<PortalHitWall>();
            shot.velocity = new Vector3(10, 0, 0);
        }
        Engine.Frame(12);
        // Nearest the upper left corner it turns up; nearest the lower left, down.
        Assert.Equal((0, 10), (shots[0].velocity.x, shots[0].velocity.y));
        Assert.Equal((0, -10), (Mathf.Round(shots[1].velocity.x), shots[1].velocity.y));
    }
}
