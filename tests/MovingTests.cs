/*
 * Drives the player and camera through frames with held keys and checks where they end up: grid
 * movement stopped by a wall, the G key toggling invincibility and a full inventory, the N and M
 * keys switching scenes, door triggers, and stairs. Each test builds objects with Room helpers on
 * the stage cleared by the Stage base. It then alternates Press or Engine.Frame with At and state
 * assertions, so every check reads the state after a fixed number of frames.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MovingTests : Stage
{
    [Fact]
    public void ArrowKeysMoveOnTheHalfGridUntilAWall()
    {
        GameObject player = Room.Player(2, 5.2f);
        Wall(5, 5);
        // Up is held with right for all ten frames, yet y ends at 5, so the up key does not lift
        // the player off the line it is steered onto.
        Press(10, KeyCode.RightArrow, KeyCode.UpArrow);
        // Two frames steer it down onto y 5, then it runs right at 4 units a second.
        At(2.56f, 5, player);
        Press(60, KeyCode.RightArrow);
        // Sixty more frames of running end at x 4, one cell before the wall at 5, so the wall
        // stops the player rather than the key release.
        At(4, 5, player);
    }

    [Fact]
    public void GodModeFillsTheInventoryAndGivesItBack()
    {
        GameObject player = Room.Player(2, 5);
        Inventory inventory = player.GetComponent<Inventory>();
        HealthSystem health = player.GetComponent<HealthSystem>();
        // Two rupees are added first so the cheat's amount can be told from what was owned: 2 +
        // 100 = 102 while it is on, and back to 2 after.
        inventory.AddRupees(2);
        Press(1, KeyCode.G);
        Assert.True(health.Invincible);
        Assert.Equal((102, 100, 100), (inventory.GetRupees(), inventory.GetKeys(), inventory.GetBombs()));
        Assert.True(inventory.haveBow() && inventory.haveBoomerang());
        // Damage taken while invincible must leave health at 3.
        health.TakeDamage(1, 0, 0);
        Assert.Equal(3, health.GetCurrentHealth());
        Press(1, KeyCode.G);
        Assert.False(health.Invincible);
        Assert.Equal((2, 0, 0), (inventory.GetRupees(), inventory.GetKeys(), inventory.GetBombs()));
        Assert.False(inventory.haveBow() || inventory.haveBoomerang());
    }

    [Fact]
    public void LevelKeysDestroyEverythingAndLoadTheirScene()
    {
        string loaded = null;
        // The handler runs on every load, recording the scene name and calling Room.Build, so the
        // new scene has the one player the later check counts.
        SceneManager.sceneLoaded += scene => {
            loaded = scene.name;
            Room.Build();
        };
        // PortalGame is given second, and the check after N expects it at build index 1.
        Engine.Begin("MainGame", "PortalGame");
        GameObject player = GameObject.Find("Player");
        Press(1, KeyCode.N);
        // Unity's == null is true for destroyed objects, so this shows the old player and the
        // stage's camera were both destroyed by the key.
        Assert.True(player == null && camera == null);
        Assert.Equal("PortalGame", loaded);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Single(GameObject.FindGameObjectsWithTag("player"));
        Press(1, KeyCode.M);
        Assert.Equal("MainGame", loaded);
    }

    [Fact]
    public void ADoorTriggerPansTheCameraThenSlidesThePlayer()
    {
        GameObject player = Room.Player(13, 5);
        // The first door is horizontal; the second keeps the default and sits away from the player
        // until it is moved onto it during the pan.
        Room.Make("Door", "Untagged", 15, 5, false).AddComponent<ChangeRoom>().Horizontal = true;
        GameObject second = Room.Make("Door", "Untagged", 2, 2, false);
        second.AddComponent<ChangeRoom>();
        Press(14, KeyCode.RightArrow);
        Movement movement = player.GetComponent<Movement>();
        Assert.True(movement.DisableMovement);
        float stopped = player.transform.position.x;
        // A second door touched during the pan starts nothing.
        second.transform.position = player.transform.position;
        // After 25 frames the camera has panned to 23.5 while the player's x is unchanged, so the
        // pan comes before the slide.
        Engine.Frame(25);
        At(23.5f, 5, camera);
        Assert.Equal(stopped, player.transform.position.x, 2);
        Engine.Frame(26);
        // The next 26 frames slide the player between 2.8 and 3 units on, then movement is enabled
        // again with the camera left where the pan put it.
        Assert.InRange(player.transform.position.x - stopped, 2.8f, 3);
        Assert.False(movement.DisableMovement);
        At(23.5f, 5, camera);
    }

    [Fact]
    public void StairsPutThePlayerAndCameraAtTheirPlaces()
    {
        GameObject player = Room.Player(2, 5);
        Room.Make("Up", "Untagged", 3, 5, false).AddComponent<Ascend>();
        Press(2, KeyCode.RightArrow);
        At(22, 58, player);
        At(23.5f, 62, camera);
        // The down stairs sit exactly where the up stairs left the player, so they act without any
        // key held.
        Room.Make("Down", "Untagged", 22, 58, false).AddComponent<Descend>();
        Engine.Frame(2);
        At(19, 75, player);
        At(23.5f, 74, camera);
    }
}
