/*
 * Runs the enemy scripts through whole frames of the engine, in rooms that the Stage helpers
 * build, and checks the results: where enemies and the player end up, the player's health, and how
 * many boomerang, fire or hand objects are alive. Seeded tests call Random.InitState first, so
 * each run takes the same random turns and the exact positions asserted hold. Between repeated
 * hits the tests wait out the player's damage lock, or move the player, so each check starts from
 * a known state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests : Stage
{
    [Fact]
    public void WanderersMoveInTheirPatterns()
    {
        // The seed fixes the wander choices, so the single-direction check and the distances below
        // come out the same on every run.
        Random.InitState(3);
        GameObject aqua = Room.Enemy<WanderAqua>(11, 7);
        GameObject[] enemies = { Room.Enemy<WanderGel>(3, 3), Room.Enemy<WanderStalfos>(7, 3), Room.Enemy<WanderGoriya>(11, 3), Room.Enemy<WanderKeese>(3, 7), aqua };
        Vector3[] starts = enemies.Select(e => e.transform.position).ToArray();
        // A Goriya keeps one way for its whole timeForDirection of 1 s.
        HashSet<Vector3> ways = new HashSet<Vector3>();
        for (int frame = 0; frame < 50; frame++) {
            Vector3 before = enemies[2].transform.position;
            Engine.Frame();
            // A frame in which the Goriya stood still would add the zero vector as a second entry,
            // so Assert.Single also demands a step on every one of the 50 frames.
            ways.Add((enemies[2].transform.position - before).normalized);
        }
        Assert.Single(ways);
        Engine.Frame(50);
        // After 100 frames in all, each of the five must be more than 0.1 from where it began.
        Assert.All(enemies.Zip(starts), pair => Assert.True(Vector3.Distance(pair.First.transform.position, pair.Second) > 0.1f));
        // The Aqua keeps to its row, within 3 units left of where it began.
        Assert.Equal(7, aqua.transform.position.y);
        // The 0.1 margins around 8 and 11 allow for float drift at the ends of its run.
        Assert.InRange(aqua.transform.position.x, 7.9f, 11.1f);
    }

    [Fact]
    public void TouchingAWanderersTriggerCostsDamageWithKnockbackAway()
    {
        GameObject player = Room.Player(0, 0);
        GameObject[] enemies = { Room.Enemy<WanderGel>(10, 10), Room.Enemy<WanderStalfos>(20, 10), Room.Enemy<WanderGoriya>(30, 10), Room.Enemy<WanderKeese>(40, 10), Room.Enemy<WanderAqua>(50, 10) };
        Vector3[] sides = { new Vector3(1, 0), new Vector3(-1, 0), new Vector3(0, 1), new Vector3(0, -1), new Vector3(1, 0.5f) };
        Vector3[] pushes = { new Vector3(4, 0), new Vector3(-4, 0), new Vector3(0, 4), new Vector3(0, -4), new Vector3(4, 0) };
        Engine.Frame();
        for (int i = 0; i < enemies.Length; i++) {
            // Frozen, each enemy stays put, so the player placed one unit off on the chosen side
            // touches it on the next frame.
            enemies[i].GetComponent<Movement>().DisableMovement = true;
            player.transform.position = enemies[i].transform.position + sides[i];
            Engine.Frame();
            // A fresh player has 3 health, as the HUD test shows, so each touch costs 0.5.
            Assert.Equal(2.5f, Health(player));
            // Comparing the printed vectors checks the push at two decimals: in each case 4 units
            // straight away from the enemy, and for the Aqua's side (1, 0.5) along the larger x
            // part only.
            Assert.Equal(pushes[i].ToString(), player.GetComponent<Rigidbody>().velocity.ToString());
            // The next pass again expects 2.5, so this must bring health back to 3; the 55 frames
            // then let the hit's lock run out.
            player.GetComponent<HealthSystem>().PickupHealth();
            Engine.Frame(55);
        }
    }

    [Fact]
    public void AWandererTurningOffAWallFindsAFreeWay()
    {
        // Each stands in a corridor open only to the left; the side walls turn it to the blocked
        // right, from where it must step on to a free way.
        GameObject gel = Room.Enemy<WanderGel>(5, 0), stalfos = Room.Enemy<WanderStalfos>(5, 4), goriya = Room.Enemy<WanderGoriya>(5, 8);
        gel.GetComponent<WanderGel>().dontHitThis = stalfos.GetComponent<WanderStalfos>().dontHitThis = goriya.GetComponent<WanderGoriya>().dontHitThis = 1;
        foreach (GameObject enemy in new[] { gel, stalfos, goriya }) {
            float y = enemy.transform.position.y;
            // The wall at x 6 closes the right end; the rows at y + 1 and y - 1 from x 2 to 5 are
            // the corridor's sides.
            Wall(6, y);
            for (int x = 2; x < 6; x++) {
                Wall(x, y + 1);
                Wall(x, y - 1);
            }
        }
        // Walled in on all four sides, each stands still and the game goes on.
        GameObject[] boxed = { Room.Enemy<WanderGel>(20, 0), Room.Enemy<WanderStalfos>(20, 4), Room.Enemy<WanderGoriya>(20, 8) };
        boxed[0].GetComponent<WanderGel>().dontHitThis = boxed[1].GetComponent<WanderStalfos>().dontHitThis = boxed[2].GetComponent<WanderGoriya>().dontHitThis = 1;
        foreach (GameObject enemy in boxed) {
            float y = enemy.transform.position.y;
            Wall(19, y);
            Wall(21, y);
            Wall(20, y + 1);
            Wall(20, y - 1);
        }
        // No other call in this test runs a frame, so all the movement asserted below happens
        // inside this call, during which no error line may be logged.
        Assert.Empty(Log("Error", 10));
        // Only the Goriya is checked for distance: it must get past 4.5, more than half a unit
        // from its start at 5 toward the open left.
        Assert.True(goriya.transform.position.x < 4.5f);
        // Exact equality: a boxed enemy may not shift along x at all.
        Assert.All(boxed, enemy => Assert.Equal(20, enemy.transform.position.x));
    }

    [Fact]
    public void AnEnemyThrowsItsBoomerangNowAndThen()
    {
        Random.InitState(1);
        GameObject player = Room.Player(5, 2);
        GameObject thrower = Target(5, 6);
        thrower.AddComponent<WeaponCreation>();
        // The chained assignment hands the prefab to the script and keeps it as a Rigidbody, so
        // the next line can add BoomerangDamage to it and every thrown clone carries that.
        Rigidbody boomerang = thrower.AddComponent<EnemyBoomerangUsage>().boomerang_prefab = Room.Prefab("Boomerang", "weapon");
        boomerang.gameObject.AddComponent<BoomerangDamage>();
        // Up to 3000 frames are run until the first thrown boomerang exists; the seed makes that
        // the same frame each run.
        for (int frame = 0; frame < 3000 && Count<BoomerangDamage>() == 0; frame++) {
            Engine.Frame();
        }
        // While its boomerang is out, the thrower must stay still.
        Assert.True(thrower.GetComponent<Movement>().DisableMovement);
        Engine.Frame(20);
        // The player, 4 below the thrower, is hit for 0.5 within 20 frames.
        Assert.Equal(2.5f, Health(player));
        Engine.Frame(40);
        // Forty frames later the boomerang is gone and the thrower can move again.
        Assert.Equal(0, Count<BoomerangDamage>());
        Assert.False(thrower.GetComponent<Movement>().DisableMovement);
    }

    [Fact]
    public void TheBossBreathesFireAtThePlayerInItsRoom()
    {
        GameObject player = Room.Player(70, 50);
        GameObject boss = Room.Make("Boss", "enemy", 75, 50, true);
        boss.layer = Room.EnemyHitbox;
        FireBalls fire = boss.AddComponent<FireBalls>();
        fire.player = player;
        fire.ReloadTime = 2;
        fire.Fireball = Room.Prefab("Fireball", "Untagged");
        fire.Fireball.gameObject.AddComponent<FireDamage>();
        // One frame is enough for a first volley of three fireballs.
        Engine.Frame();
        Assert.Equal(3, Count<FireDamage>());
        Engine.Frame(40);
        Assert.Equal(2.5f, Health(player));
        // The hit pushes the player to the left of 70, away from the boss at 75.
        Assert.True(player.transform.position.x < 70);
        int left = Count<FireDamage>();
        Assert.True(left < 3);
        // Out of the boss's room no volley comes.
        player.transform.position = new Vector3(60, 50, 0);
        Engine.Frame(100);
        // At x 60 the player is out of the room, so over 100 frames the fireball count may not
        // grow.
        Assert.True(Count<FireDamage>() <= left);
        player.transform.position = new Vector3(74, 50, 0);
        Engine.Frame();
        // Standing at 74, a unit from the boss, costs a further 1 within a single frame.
        Assert.Equal(1.5f, Health(player));
    }

    [Fact]
    public void ASpikeLungesAtThePlayerInLineThenCrawlsHome()
    {
        GameObject player = Room.Player(5, 5);
        player.layer = 11;
        GameObject spike = Room.Make("Spike", "Untagged", 10, 5, true);
        // 1 << 11 is 2048, the mask bit for the player's layer 11 set above.
        spike.AddComponent<SpikeMove>().playerLayer = 1 << 11;
        Engine.Frame(60);
        Assert.Equal(2.5f, Health(player));
        // The push goes toward negative x, away from the spike.
        Assert.True(player.GetComponent<Rigidbody>().velocity.x < 0);
        player.transform.position = new Vector3(5, 8, 0);
        Engine.Frame(150);
        // Out of line at y 8, the player lets the spike return to within 0.05 of its home x of 10
        // in 150 frames.
        Assert.InRange(spike.transform.position.x, 9.95f, 10.05f);
    }

    [Fact]
    public void AWallHandCarriesThePlayerToTheEntrance()
    {
        GameObject player = Room.Player(35, 5);
        WallMasterLimit limit = new GameObject().AddComponent<WallMasterLimit>();
        GameObject hand = Room.Pickup("Hand", "enemy");
        hand.AddComponent<WallMasterMove>();
        WallMasterSpawner spawner = Room.Make("Zone", "Untagged", 35, 5, false).AddComponent<WallMasterSpawner>();
        // A 4 by 4 zone centred on the player at (35, 5) has the player well inside it.
        spawner.GetComponent<BoxCollider>().size = new Vector3(4, 4, 1);
        spawner.wallmaster = hand;
        spawner.room = limit.gameObject;
        spawner.firstDirection = Vector3.up;
        spawner.secondDirection = Vector3.right;
        spawner.spawnersToFlip = new List<GameObject>();
        Engine.Frame(2);
        // Two frames in, one hand is counted in the room's limit.
        Assert.Equal(1, limit.numWalls);
        Engine.Frame(280);
        // The player is carried to (39.5, 2.5) and the camera moved to (39.5, 7).
        At(39.5f, 2.5f, player);
        At(39.5f, 7, camera);
        Assert.True(player.GetComponent<BoxCollider>().enabled && !player.GetComponent<Movement>().DisableMovement);
        Engine.Frame(120);
        // After 120 more frames the hand is destroyed and the limit's count is back to 0.
        Assert.Equal((0, 0), (limit.numWalls, Count<WallMasterMove>()));
        // A room holding 3 hands gets no more.
        limit.numWalls = 3;
        player.transform.position = new Vector3(35, 5, 0);
        Engine.Frame(3);
        // With numWalls at 3, standing in the zone again spawns no hand in 3 frames.
        Assert.Equal(0, Count<WallMasterMove>());
    }

    [Fact]
    public void AWallHandSlidesToTheBoxAndBuildsWallsFromItsEdge()
    {
        Random.InitState(5);
        Room.Player(50, 50);
        GameObject hand = Room.Make("Hand", "enemy", 65, 38, false);
        hand.AddComponent<Rigidbody>();
        hand.AddComponent<WanderWallmaster>();
        hand.AddComponent<WallSpawn>().wall_prefab = Room.Prefab("Built", "Wall");
        Engine.Frame(60);
        // Within 60 frames the hand has built its first wall.
        Assert.Single(GameObject.FindGameObjectsWithTag("Wall"));
        Engine.Frame(400);
        At(66, 38, hand);
        GameObject[] walls = GameObject.FindGameObjectsWithTag("Wall");
        // The seed fixes the path: after 400 more frames the hand rests at (66, 38), with seven
        // walls in the column x 65 between y 34 and 42.
        Assert.Equal(7, walls.Length);
        Assert.All(walls, wall => Assert.Equal(65, wall.transform.position.x));
        Assert.All(walls, wall => Assert.InRange(wall.transform.position.y, 34, 42));
    }

    [Fact]
    public void FallingInAPitShrinksThePlayerAndCostsAHealth()
    {
        GameObject player = Room.Player(3, 5);
        Room.Make("Pit", "Untagged", 5, 5, false).AddComponent<FallInPit>();
        GameObject enemy = Target(5, 8);
        // Twenty frames of holding right walk the player from x 3 onto the pit at 5.
        Press(20, KeyCode.RightArrow);
        At(5, 5, player);
        // Held at the pit's centre, the player is shrinking, its scale between 0.2 and 0.99.
        Assert.InRange(player.transform.localScale.x, 0.2f, 0.99f);
        // The wait ends on the first frame the scale is back to 1, or after 200 frames.
        for (int frame = 0; frame < 200 && player.transform.localScale.x < 1; frame++) {
            Engine.Frame();
        }
        // Back at once in the plane of play, 5 below the camera.
        Assert.Equal("(7.50, 0.00, 0.00)", player.transform.position.ToString());
        Assert.Equal(1, player.transform.localScale.x);
        // The fall cost 1 of the starting 3, and the HUD shows it at once.
        Assert.Equal(2, Health(player));
        Assert.Equal("Health: 2", GameObject.Find("Health").GetComponent<Text>().text);
        // Once back, it can swing its sword and be hurt again.
        Press(1, KeyCode.Z);
        Assert.NotNull(GameObject.Find("Sword(Clone)"));
        Engine.Frame(60);
        // After 60 frames this hit lands, taking 2 to 1.5, so the player can be hurt again.
        player.GetComponent<HealthSystem>().TakeDamage(0.5f, 0, 0);
        Assert.Equal(1.5f, Health(player));
        enemy.transform.position = new Vector3(5, 5, 0);
        Engine.Frame();
        // An enemy put on the pit is destroyed within one frame.
        Assert.True(enemy == null);
    }
}
