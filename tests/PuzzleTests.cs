/*
 * Covers the room puzzles and effects: pushable and mirror blocks, locked and double doors, the
 * upper box, the win trigger, the typewriter, the sliding UI panel, the screen shake and the ball
 * controller. Block and Door build the pushable block and locked door the first tests share. Each
 * test then moves the player with Press or sets its position directly, runs frames, and asserts on
 * positions, sprites, layers, colliders or counts. The win test also uses Stage's Begin, whose
 * load counter shows the scene reloading.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PuzzleTests : Stage
{
    static Pushable Block(float x, float y, bool mirror)
    {
        Pushable block = Room.Make("Block", "Untagged", x, y, true).AddComponent<Pushable>();
        block.pushable = true;
        block.mirror = mirror;
        return block;
    }

    static Unlock Door(float x, float y)
    {
        Unlock door = Room.Make("Door", "Lock", x, y, true).AddComponent<Unlock>();
        door.openDoor = new Sprite { name = "open" };
        return door;
    }

    [Fact]
    public void ABlockLeanedOnInLineSlidesOneStepAndOpensItsDoor()
    {
        GameObject player = Room.Player(3, 5);
        GameObject door = Room.Make("Door", "Lock", 9, 9, true);
        Pushable block = Block(5, 5, false);
        block.lockedDoor = door;
        block.openDoor = new Sprite { name = "open" };
        // Twenty frames bring the player against the block without moving it; it only slides after
        // being leaned on for 30 more.
        Press(20, KeyCode.RightArrow);
        At(5, 5, block.gameObject);
        Press(30, KeyCode.RightArrow);
        // The block moves exactly one step to x 6, and its linked door gets the open sprite and
        // layer 10.
        Assert.Equal(6f, block.transform.position.x);
        Assert.Equal(("open", 10), (door.GetComponent<SpriteRenderer>().sprite.name, door.layer));
        // Leaned on out of line, or with a wall behind it, a block stays.
        Pushable aside = Block(5, 2, false), walled = Block(5, 8, false);
        Wall(6, 8);
        // The first lean is half a unit off the block's row; the second is in line, but the block
        // at 5,8 has a wall at 6,8 behind it.
        foreach (Vector3 lean in new[] { new Vector3(4, 2.5f), new Vector3(4, 8) }) {
            player.transform.position = lean;
            Press(40, KeyCode.RightArrow);
        }
        At(5, 2, aside.gameObject);
        At(5, 8, walled.gameObject);
        // Leaned on with a key across it, it still goes the way it was checked, not into a wall.
        Pushable across = Block(5, 12, false);
        // The wall at 4,13 keeps the player from moving up, and the one at 5,13 is where the block
        // would land if it followed the up key; it ends one step right at 6,12 instead.
        Wall(4, 13);
        Wall(5, 13);
        player.transform.position = new Vector3(4, 12, 0);
        Press(40, KeyCode.UpArrow);
        At(6, 12, across.gameObject);
    }

    [Fact]
    public void AMirrorBlockMovesHalfAStepAgainUntilTheResetZoneIsLeft()
    {
        GameObject player = Room.Player(3, 5);
        Pushable mirror = Block(5, 5, true);
        GameObject zone = Room.Make("Zone", "Untagged", 4, 5, false);
        // The 10 by 3 zone around 4,5 spans x -1 to 9 and y 3.5 to 6.5, so the player's later move
        // to 3,9 is outside it.
        zone.GetComponent<BoxCollider>().size = new Vector3(10, 3, 1);
        zone.AddComponent<Reset>().mirror_blocks = new List<GameObject> { mirror.gameObject };
        Press(40, KeyCode.RightArrow);
        // A mirror block moves half a step per push: 5 to 5.5, then to 6.
        Assert.Equal(5.5f, mirror.transform.position.x);
        Press(40, KeyCode.RightArrow);
        Assert.Equal(6f, mirror.transform.position.x);
        player.transform.position = new Vector3(3, 9, 0);
        Engine.Frame();
        // Leaving the zone puts the listed mirror block back at its start, 5,5.
        At(5, 5, mirror.gameObject);
    }

    [Fact]
    public void AKeyOpensALockedDoorOrBothHalvesOfADoubleDoor()
    {
        GameObject player = Room.Player(3, 5);
        Unlock door = Door(5, 5);
        Press(20, KeyCode.RightArrow);
        // With no key the locked door at 5 stops the player at 4.
        At(4, 5, player);
        Assert.False(door.unlocked);
        Inventory inventory = player.GetComponent<Inventory>();
        inventory.AddKeys(2);
        // Stepping back and pushing again spends one of the two keys, opens the door on layer 10
        // and lets the player past x 5.
        Press(5, KeyCode.LeftArrow);
        Press(40, KeyCode.RightArrow);
        Assert.Equal((1, "open", 10), (inventory.GetKeys(), door.GetComponent<SpriteRenderer>().sprite.name, door.gameObject.layer));
        Assert.True(player.transform.position.x > 5);
        Unlock left = Door(10, 2), right = Door(11, 2);
        left.adjacentDoor = right.gameObject;
        // Walking up into the left half at 10,2 spends the last key and also opens the right half
        // named by adjacentDoor.
        player.transform.position = new Vector3(10, 1, 0);
        Engine.Frame(2);
        Assert.Equal(0, inventory.GetKeys());
        Assert.True(right.unlocked);
        Assert.Equal("open", right.GetComponent<SpriteRenderer>().sprite.name);
        // The right half's collider ends 0.5 wide, with the left half's centre at -0.25 and the
        // right's at 0.25; the Door-tagged pieces are children of the halves, left then right, all
        // on layer 10.
        Assert.Equal((0.5f, -0.25f, 0.25f), (right.GetComponent<BoxCollider>().size.x, left.GetComponent<BoxCollider>().center.x, right.GetComponent<BoxCollider>().center.x));
        GameObject[] halves = GameObject.FindGameObjectsWithTag("Door");
        Assert.Equal(new[] { left.transform, right.transform }, halves.Select(h => h.transform.parent).OrderBy(p => p.position.x));
        Assert.All(halves, half => Assert.Equal(10, half.layer));
        // An upper box covers the top half of its cell.
        GameObject ledge = new GameObject();
        ledge.AddComponent<AddUpperBox>();
        Engine.Frame();
        // Single finds the one collider AddUpperBox put on a child of the ledge; centre y 0.25
        // with height 0.5 spans y 0 to 0.5.
        BoxCollider upper = Object.FindObjectsOfType<BoxCollider>().Single(b => b.transform.parent == ledge.transform);
        Assert.Equal((0.25f, 0.5f), (upper.center.y, upper.size.y));
    }

    [Fact]
    public void WinningFreezesThePlayerAndReloadsTheScene()
    {
        Begin("MainGame");
        GameObject player = Room.Player(3, 5);
        TriggerWin win = Room.Make("Win", "Untagged", 5, 5, false).AddComponent<TriggerWin>();
        win.linkWinSprite = new Sprite { name = "win" };
        Press(20, KeyCode.RightArrow);
        // The win freezes movement, stops the animator and swaps in the win sprite, with the
        // player one unit below the trigger.
        Assert.True(player.GetComponent<Movement>().DisableMovement && !player.GetComponent<Animator>().enabled);
        Assert.Equal("win", player.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(player.transform.position.y + 1, win.transform.position.y);
        // Loads stay at 1 through 240 frames and reach 2 within 20 more, and the player built
        // before the reload is destroyed.
        Engine.Frame(240);
        Assert.Equal(1, loads);
        Engine.Frame(20);
        Assert.Equal(2, loads);
        Assert.True(player == null);
    }

    [Fact]
    public void TheTypewriterShowsLettersOneByOneAndHidesThemOnLeaving()
    {
        GameObject player = Room.Player(3, 5);
        GameObject board = Room.Make("Typewriter", "Untagged", 6, 5, false);
        board.AddComponent<AudioSource>();
        Typewriter typewriter = board.AddComponent<Typewriter>();
        // The three letters sit at 20, 21 and 22 on y 20, away from the board and player.
        typewriter.letters = Enumerable.Range(0, 3).Select(i => Room.Make("Letter", "Untagged", 20 + i, 20, false)).ToList();
        Renderer[] letters = typewriter.letters.Select(l => l.GetComponent<Renderer>()).ToArray();
        Engine.Frame();
        Assert.All(letters, r => Assert.False(r.enabled));
        player.transform.position = new Vector3(6, 5, 0);
        // One letter shows after 15 frames on the board, all three by frame 25.
        Engine.Frame(15);
        Assert.Equal(1, letters.Count(r => r.enabled));
        Engine.Frame(10);
        Assert.Equal(3, letters.Count(r => r.enabled));
        player.transform.position = new Vector3(3, 5, 0);
        Engine.Frame();
        Assert.All(letters, r => Assert.False(r.enabled));
        // Gone again before the first letter, the player leaves them all hidden.
        player.transform.position = new Vector3(6, 5, 0);
        Engine.Frame(5);
        player.transform.position = new Vector3(3, 5, 0);
        Engine.Frame(30);
        Assert.All(letters, r => Assert.False(r.enabled));
    }

    [Fact]
    public void SpaceSlidesThePanelOutAndBack()
    {
        RectTransform panel = new GameObject().AddComponent<RectTransform>();
        panel.gameObject.AddComponent<LerpToDesiredUIPosition>();
        Press(1, KeyCode.Space);
        // One frame after Space the panel is at -27.2, a tenth of the way to -272, where 150
        // frames settle it; a second Space brings it back to 0.
        Assert.Equal(-27.2f, panel.anchoredPosition.x, 3);
        Engine.Frame(150);
        Assert.Equal(-272, panel.anchoredPosition.x, 1);
        Press(1, KeyCode.Space);
        Engine.Frame(150);
        Assert.Equal(0, panel.anchoredPosition.x, 1);
    }

    [Fact]
    public void AShakeJoltsTheObjectThenPutsItBack()
    {
        GameObject shaker = new GameObject();
        shaker.transform.parent = camera.transform;
        // As a child of the camera, the shaker's world position is the camera's plus its local
        // offset.
        shaker.AddComponent<ScreenShakeEffect>();
        Engine.Frame();
        ScreenShakeEffect.Shake(0.1f, 0.5f);
        Engine.Frame(3);
        // Three frames in, the local offset has length 0.5, the shake's second argument; three
        // more frames and it is zero again, leaving the shaker at the camera's 7.5,5.
        Assert.Equal(0.5f, shaker.transform.localPosition.magnitude, 3);
        Engine.Frame(3);
        Assert.Equal(Vector3.zero.ToString(), shaker.transform.localPosition.ToString());
        At(7.5f, 5, shaker);
    }

    [Fact]
    public void TheBallSpeedsUpWithInputAndTellsEveryCallbackOfACollision()
    {
        GameObject ball = Room.Make("Ball", "Untagged", 3, 5, true);
        Rigidbody body = ball.AddComponent<Rigidbody>();
        ZALVATOFunBallController controller = ball.AddComponent<ZALVATOFunBallController>();
        // With acceleration 10, ten frames of the right arrow bring x velocity to 2, and z
        // position is frozen.
        controller.acceleration = 10;
        GameObject wall = Wall(6, 5);
        List<GameObject> touched = new List<GameObject>();
        // The same callback is added twice, and the one wall hit appears twice in touched, so
        // every callback gets each collision.
        controller.collision_callbacks.Add(collision => touched.Add(collision.gameObject));
        controller.collision_callbacks.Add(collision => touched.Add(collision.gameObject));
        Press(10, KeyCode.RightArrow);
        Assert.Equal(2, body.velocity.x, 3);
        Assert.Equal(RigidbodyConstraints.FreezePositionZ, body.constraints);
        Engine.Frame(60);
        Assert.Equal(new[] { wall, wall }, touched);
        // The wall ended its speed, so input the other way takes it off at once.
        Press(3, KeyCode.LeftArrow);
        Assert.True(ball.transform.position.x < 5);
    }
}
