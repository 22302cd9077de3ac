/*
 * Checks HealthSystem through frames of the engine: a hit's damage, knockback, flash and lock, the
 * repeating low-health sound, and death, which destroys an enemy or reloads the scene for the
 * player.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HealthTests : Stage
{
    [Fact]
    public void DamageKnocksBackFlashesAndLocksForFlashtime()
    {
        GameObject player = Room.Player(3, 5);
        HealthSystem health = player.GetComponent<HealthSystem>();
        Movement movement = player.GetComponent<Movement>();
        // Naming the clip gives the "sound: low" lines counted at the end.
        health.lowHealth = new AudioClip { name = "low" };
        Engine.Frame();
        health.TakeDamage(1, 1, 0);
        Assert.Equal(2, health.GetCurrentHealth());
        Assert.True(health.Invincible && movement.DisableMovement);
        // A second hit during the lock does nothing, so health stays at 2.
        health.TakeDamage(1, 1, 0);
        bool flashed = false;
        for (int i = 0; i < 10; i++) {
            Engine.Frame();
            flashed |= player.GetComponent<SpriteRenderer>().color.g < 0.5f;
        }
        Assert.True(flashed);
        Assert.Equal(2, health.GetCurrentHealth());
        At(3.8f, 5, player);
        Engine.Frame(42);
        Assert.False(health.Invincible || movement.DisableMovement);
        Assert.Equal(1, player.GetComponent<SpriteRenderer>().color.g);
        // At 1 or below the low-health sound repeats every 0.2 s.
        health.TakeDamage(1, 0, 0);
        Assert.Equal(5, Log("sound: low", 50).Split('\n').Length);
    }

    [Fact]
    public void DeathDestroysAnEnemyOrReloadsThePlayersScene()
    {
        Begin("MainGame");
        GameObject player = Room.Player(3, 5);
        GameObject enemy = Target(6, 5);
        Engine.Frame();
        enemy.GetComponent<HealthSystem>().TakeDamage(3, 0, 0);
        Engine.Frame();
        Assert.True(enemy == null);
        // The pit's path takes health even while invincible.
        HealthSystem health = player.GetComponent<HealthSystem>();
        health.Invincible = true;
        // damage(1) still takes 3 to 2 with Invincible set.
        health.damage(1);
        Assert.Equal(2, health.GetCurrentHealth());
        health.Invincible = false;
        health.TakeDamage(2, 0, 0);
        Engine.Frame();
        // The player's death must bring the load count to 2, and after the reload only the camera
        // is left.
        Assert.Equal(2, loads);
        Assert.True(player == null);
        Assert.Equal(new[] { camera }, Object.FindObjectsOfType<GameObject>());
    }
}
