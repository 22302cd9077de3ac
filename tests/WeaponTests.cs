/*
 * Tests the player's weapons: the sword swing and throw, switching the secondary weapon with
 * number keys, the bow, the boomerang and bombs. Each test builds a player and, where damage is
 * checked, a still Target from Stage. It gives items through Inventory, faces the player with Face
 * and presses keys, then reads positions, velocities, counts of live weapon objects and remaining
 * health after set frames.
 */
using UnityEngine;
using Xunit;

public class WeaponTests : Stage
{
    [Fact]
    public void TheSwordSwingsBesideThePlayerAndIsThrownAtFullHealth()
    {
        GameObject player = Room.Player(3, 5);
        GameObject target = Target(3, 10);
        Face(player, "up");
        Press(1, KeyCode.Z);
        GameObject sword = GameObject.Find("Sword(Clone)");
        // Facing up, the sword appears 0.7 above the player with its right vector pointing up,
        // hidden while the player is frozen.
        At(3, 5.7f, sword);
        Assert.Equal(1, sword.transform.right.y, 3);
        Assert.False(sword.GetComponent<Renderer>().enabled);
        Movement movement = player.GetComponent<Movement>();
        Assert.True(movement.DisableMovement);
        Engine.Frame(10);
        Assert.False(movement.DisableMovement);
        Engine.Frame();
        // At full health the sword becomes visible and flies up at 10, then hits the target at
        // 3,10, leaving it at 2.5, and can_throw is on again.
        Assert.True(sword.GetComponent<Renderer>().enabled);
        Assert.Equal(10, sword.GetComponent<Rigidbody>().velocity.y);
        Engine.Frame(30);
        Assert.True(sword == null);
        Assert.Equal(2.5f, Health(target));
        Assert.True(player.GetComponent<SwordUsage>().can_throw);
        // Below full health the swing's sword is removed.
        player.GetComponent<HealthSystem>().TakeDamage(0.5f, 0, 0);
        // After sixty frames the next swing's sword is gone within 12 frames instead of being
        // thrown.
        Engine.Frame(60);
        Press(1, KeyCode.Z);
        Assert.NotNull(GameObject.Find("Sword(Clone)"));
        Engine.Frame(12);
        Assert.Null(GameObject.Find("Sword(Clone)"));
    }

    [Fact]
    public void SwitchingMakesAnOwnedWeaponTheOneSecondary()
    {
        GameObject player = Room.Player(3, 5);
        BowUsage bow = player.GetComponent<BowUsage>();
        BoomerangUsage boomerang = player.GetComponent<BoomerangUsage>();
        BombUsage bomb = player.GetComponent<BombUsage>();
        // With neither bow nor boomerang owned, keys 1 and 2 leave the bomb selected.
        Press(1, KeyCode.Alpha1);
        Press(1, KeyCode.Alpha2);
        Assert.Equal((false, false, true), (bow.AmIBow(), boomerang.AmIBoomerang(), bomb.AmIBomb()));
        player.GetComponent<Inventory>().getBow();
        player.GetComponent<Inventory>().getBoomerang();
        Press(1, KeyCode.Alpha2);
        Assert.Equal((false, true, false), (bow.AmIBow(), boomerang.AmIBoomerang(), bomb.AmIBomb()));
        Press(1, KeyCode.Alpha1);
        Assert.Equal((true, false, false), (bow.AmIBow(), boomerang.AmIBoomerang(), bomb.AmIBomb()));
        Press(1, KeyCode.Alpha3);
        Assert.Equal((false, false, true), (bow.AmIBow(), boomerang.AmIBoomerang(), bomb.AmIBomb()));
    }

    [Fact]
    public void TheBowCostsARupeeAndFiresOneArrowAtATime()
    {
        GameObject player = Room.Player(3, 5);
        Face(player, "right");
        Wall(12, 5);
        Inventory inventory = player.GetComponent<Inventory>();
        inventory.getBow();
        Press(1, KeyCode.Alpha1);
        // With no rupees X fires nothing; after two are added, a shot costs one and the arrow
        // flies right at 10.
        Press(1, KeyCode.X);
        Assert.Equal(0, Count<BowAgain>());
        inventory.AddRupees(2);
        Press(1, KeyCode.X);
        Engine.Frame(6);
        Assert.Equal(1, inventory.GetRupees());
        Assert.Equal(10, Object.FindObjectsOfType<BowAgain>()[0].GetComponent<Rigidbody>().velocity.x);
        // A second press while the arrow flies neither fires nor charges.
        Press(1, KeyCode.X);
        Assert.Equal((1, 1), (inventory.GetRupees(), Count<BowAgain>()));
        // The wall ends the arrow, and with it the wait for the next.
        Engine.Frame(40);
        Assert.Equal(0, Count<BowAgain>());
        Press(1, KeyCode.X);
        Assert.Equal((0, 1), (inventory.GetRupees(), Count<BowAgain>()));
    }

    [Fact]
    public void TheBoomerangHurtsOrStunsAndComesBack()
    {
        GameObject player = Room.Player(3, 5);
        GameObject target = Target(6, 5);
        GameObject stalfos = Target(3, 8);
        // With WanderStalfos added but disabled so it stays put, this target is stunned rather
        // than hurt: its health stays 3 while its movement is disabled for a time.
        stalfos.AddComponent<WanderStalfos>().enabled = false;
        Wall(1, 5);
        player.GetComponent<Inventory>().getBoomerang();
        Press(1, KeyCode.Alpha2);
        // Thrown with right held, the boomerang reaches the target at 6,5 and is gone 35 frames
        // after the throw.
        Press(1, KeyCode.X, KeyCode.RightArrow);
        Engine.Frame(15);
        Assert.Equal(2.5f, Health(target));
        Engine.Frame(20);
        Assert.Equal(0, Count<BoomerangDamage>());
        Press(1, KeyCode.X, KeyCode.UpArrow);
        Engine.Frame(10);
        Movement stunned = stalfos.GetComponent<Movement>();
        // The stalfos is still frozen 85 frames after the throw and moving again 30 frames later.
        Engine.Frame(75);
        Assert.True(stunned.DisableMovement);
        Engine.Frame(30);
        Assert.False(stunned.DisableMovement);
        Assert.Equal(3, Health(stalfos));
        // With no key held it flies the way the player faces; a wall turns it back at once, long
        // before a full flight's 40 frames.
        Face(player, "left");
        Press(1, KeyCode.X);
        // One frame after the throw it is at 2,5, one unit left of the player and beside the wall
        // at 1.
        At(2, 5, Object.FindObjectsOfType<BoomerangDamage>()[0].gameObject);
        Engine.Frame(12);
        Assert.Equal(0, Count<BoomerangDamage>());
    }

    [Fact]
    public void ABombCostsOneAndExplodesForTwoFrames()
    {
        GameObject player = Room.Player(3, 5);
        Face(player, "right");
        GameObject target = Target(4.5f, 5);
        Press(1, KeyCode.X);
        // With no bombs X places nothing.
        Assert.Null(GameObject.Find("Bomb(Clone)"));
        player.GetComponent<Inventory>().AddBombs(2);
        Press(1, KeyCode.X);
        GameObject bomb = GameObject.Find("Bomb(Clone)");
        Assert.True(player.GetComponent<Movement>().DisableMovement);
        // The placed bomb is on layer 18, holds the player still and leaves one of the two bombs.
        Assert.Equal(18, bomb.layer);
        Assert.Equal(1, player.GetComponent<Inventory>().GetBombs());
        // Eighteen frames later the bomb is gone and an explosion stands in its place; its
        // collider is on for one frame and off the next, and the target 1.5 away drops to 2.5.
        Engine.Frame(18);
        Assert.True(bomb == null);
        Collider fire = GameObject.Find("Explosion(Clone)").GetComponent<Collider>();
        Engine.Frame();
        Assert.True(fire.enabled);
        Engine.Frame();
        Assert.False(fire.enabled);
        Assert.Equal(2.5f, Health(target));
    }
}
