/*
 * xUnit tests that drive SampleScene with the same Command strings as the console player, then
 * check the statics of Global, CubeCollider, Jump and StatsCount, the objects SampleScene exposes
 * and the JSON save. Each test gets a fresh temporary folder through PERSISTENT_DATA_PATH, which
 * persistentDataPath reads, and Dispose removes it. Play writes info.dat, resets the statics that
 * survive loads and starts the scene; a test may call it again for a new load. Timings follow
 * frame counts: each command runs one frame, and wait N runs N/0.02 frames.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// One class, so the tests that share the scripts' static state run one at a time.
public class GameTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own empty save folder.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory().FullName;

    public GameTests()
    {
        // persistentDataPath reads this variable on each access, so the scripts save into this
        // folder.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }

    // Writes the save, clears the statics a scene load keeps, then starts SampleScene as the start does.
    void Play(int buynum, int bgID = 0)
    {
        // Only buynum and bgID are written; Play(5, 2) writes {"buynum":5,"bgID":2}, and every
        // other field is absent from the file.
        File.WriteAllText(Path.Combine(folder, "info.dat"), $"{{\"buynum\":{buynum},\"bgID\":{bgID}}}");
        CubeCollider.extra_life = false;
        Jump.jumped = 0;
        StatsCount.cur = 0;
        MusicScript.adMusic = 0;
        // A test may switch the ad result to Failed; this restores the default answer.
        Advertisement.result = ShowResult.Finished;
        SampleScene.Start();
    }

    static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Assert.True(SampleScene.Command(command), command);
        }
    }

    int Saved(string field)
    {
        // Reads the file afresh, so it checks what reached disk rather than the statics.
        return JsonDocument.Parse(File.ReadAllText(Path.Combine(folder, "info.dat"))).RootElement.GetProperty(field).GetInt32();
    }

    static GameObject[] Live(string name)
    {
        // Finds only live clones; templates made as prefabs never match.
        return GameObject.FindGameObjectsWithTag("Untagged").Where(o => o.name.StartsWith(name)).ToArray();
    }

    static T Cube<T>() where T : Component
    {
        return SampleScene.cube.GetComponent<T>();
    }

    [Fact]
    public void SaveAndLoadKeepEveryFieldAndIgnoreUnreadableJson()
    {
        Play(0);
        (Global.shards, Global.buynum, Global.bgID, Global.deaths, Global.jumps) = (1, 2, 3, 4, 5);
        (Global.d_jumps, Global.distance, Global.longest, Global.totalTime) = (6, 7, 8, 9);
        // Nine values are saved, zeroed and then loaded, to show that every field makes the round
        // trip.
        Global.global.SaveShards();
        (Global.shards, Global.buynum, Global.bgID, Global.deaths, Global.jumps) = (0, 0, 0, 0, 0);
        (Global.d_jumps, Global.distance, Global.longest, Global.totalTime) = (0, 0, 0, 0);
        Global.global.LoadShards();
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 }, new[] { Global.shards, Global.buynum, Global.bgID, Global.deaths, Global.jumps, Global.d_jumps, Global.distance, Global.longest, Global.totalTime });

        // Unreadable JSON leaves the current values alone: shards keeps the 42 set after the load,
        // and buynum keeps 2.
        File.WriteAllText(Path.Combine(folder, "info.dat"), "{ not json");
        Global.shards = 42;
        Global.global.LoadShards();
        Assert.Equal(42, Global.shards);
        Assert.Equal(2, Global.buynum);
    }

    [Fact]
    public void DeleteZeroesTheSaveAndTheReloadedScene()
    {
        Play(5, 2);
        // hit Shard first makes a nonzero save, so delete is seen clearing it.
        Run("hit Shard", "delete");
        Assert.Equal(0, Saved("shards"));
        Assert.Equal(0, Saved("buynum"));
        Assert.Equal((0, 0, 0), (Global.shards, Global.buynum, Global.bgID));
    }

    [Fact]
    public void RunStartUnlocksByBuynum()
    {
        Play(0);
        // At buynum 0 the stats and background button stay hidden at timeScale 1.1; at buynum 10
        // both show, the sprite changes, timeScale is 1.5 and the cube moves to (-2.2, -1.8).
        Assert.False(SampleScene.stats.activeSelf);
        Assert.False(SampleScene.bgButton.activeSelf);
        Assert.Equal(1.1f, Time.timeScale);

        Play(10);
        Assert.True(SampleScene.stats.activeSelf);
        Assert.True(SampleScene.bgButton.activeSelf);
        Assert.Same(SampleScene.newCube, Cube<SpriteRenderer>().sprite);
        Assert.Equal(1.5f, Time.timeScale);
        Assert.Equal((-2.2f, -1.8f), (SampleScene.cube.transform.position.x, SampleScene.cube.transform.position.y));
    }

    [Fact]
    public void JumpFollowsUpgradesBuffAndDeath()
    {
        Play(1);
        // At buynum 1 a tap makes no jump.
        Run("tap");
        Assert.Equal(0, Global.jumps);

        Play(2);
        // At buynum 2 the second tap adds no jump: jumps stays 1, with velocity 10 and torque
        // -300.
        Run("tap", "tap");
        Assert.Equal(10f, Cube<Rigidbody2D>().velocity.y);
        Assert.Equal(-300f, Cube<ConstantForce2D>().torque);
        Assert.Equal(1, Global.jumps);

        Play(8);
        // At buynum 8 the second tap counts as a double jump, with torque -75.
        Run("tap", "tap");
        Assert.Equal(1, Global.d_jumps);
        Assert.Equal(-75f, Cube<ConstantForce2D>().torque);

        Play(2);
        // High raises the jump to 12; the buff still holds after 4.9 seconds of waiting and is
        // gone 0.1 seconds later.
        Run("hit High", "tap", "wait 4.9");
        Assert.Equal(12f, Cube<Rigidbody2D>().velocity.y);
        Assert.True(CubeCollider.high_buff);
        Run("wait 0.1");
        Assert.False(CubeCollider.high_buff);

        Play(2);
        // After a Spike with no extra life, a tap makes no jump.
        Run("hit Spike", "tap");
        Assert.Equal(0, Global.jumps);
    }

    [Fact]
    public void ShardsAddAndSaveAtOnce()
    {
        Play(0);
        // Each hit saves at once: 1 for a Shard, then 5 more for an x5Shard.
        Run("hit Shard");
        Assert.Equal(1, Saved("shards"));
        Run("hit x5Shard");
        Assert.Equal(6, Saved("shards"));
    }

    [Fact]
    public void StrengthShieldsForFiveSeconds()
    {
        Play(1);
        // Strength shows the shield on the cube and raises mass from 5 to 25 for 5 seconds.
        Run("hit Strength");
        Assert.True(SampleScene.shield.activeSelf);
        Assert.Equal(SampleScene.cube.transform.position, SampleScene.shield.transform.position);
        Assert.Equal(25f, Cube<Rigidbody2D>().mass);
        Run("wait 5");
        Assert.False(SampleScene.shield.activeSelf);
        Assert.False(CubeCollider.strength_buff);
        Assert.Equal(5f, Cube<Rigidbody2D>().mass);

        Run("hit Strength");
        // A shield faded to alpha 0 is switched off within one frame.
        SampleScene.shield.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
        Run("wait 0.02");
        Assert.False(SampleScene.shield.activeSelf);
    }

    [Fact]
    public void HighSpawnsTrailsUntilTheBuffEnds()
    {
        Play(0);
        Run("hit High", "tap", "wait 1");
        Assert.InRange(Live("Trail").Length, 10, 12);
        Run("wait 4");
        // After the buff ends no new trails appear, so the count holds over the next second.
        int trails = Live("Trail").Length;
        Run("wait 1");
        Assert.Equal(trails, Live("Trail").Length);

        GameObject trail = Live("Trail")[0];
        // A trail faded to alpha 0 is gone after one frame.
        trail.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
        Run("wait 0.02");
        Assert.DoesNotContain(trail, Live("Trail"));
    }

    [Fact]
    public void CMCountsAndSpawnsOneAtATime()
    {
        Play(0);
        // At buynum 0 no CM appears within 3 seconds.
        Run("wait 3");
        Assert.Empty(GameObject.FindGameObjectsWithTag("CM"));

        Play(1);
        Run("hit CM");
        // hit CM adds 1 to distance and cur, and saves the distance.
        Assert.Equal((1, 1, 1), (Global.distance, StatsCount.cur, Saved("distance")));
        GameObject cm = Assert.Single(GameObject.FindGameObjectsWithTag("CM"));
        Run("wait 2");
        // Within 2 seconds the CM is replaced, with a single one present at both checks.
        Assert.NotSame(cm, Assert.Single(GameObject.FindGameObjectsWithTag("CM")));
    }

    [Fact]
    public void GroundLandingClearsTheJumpAndSparkles()
    {
        Play(2, 2);
        // Landing after a jump clears torque and jumped; with bgID 2 the sparkle color is (0.094,
        // 0.25, 0.16).
        Run("tap", "hit Ground");
        Assert.Equal(0f, Cube<ConstantForce2D>().torque);
        Assert.Equal(0, Jump.jumped);
        Color color = Live("Sparkle").Concat(Live("White")).First().GetComponent<SpriteRenderer>().color;
        Assert.Equal((0.094f, 0.25f, 0.16f), (color.r, color.g, color.b));
        // One second after leaving the ground, no sparkle remains.
        Run("leave", "wait 1");
        Assert.Empty(Live("Sparkle").Concat(Live("White")));
    }

    [Fact]
    public void SpikeSpendsTheExtraLifeThenKills()
    {
        Play(11);
        // buynum 11 gives an extra life: the first Spike spends it and raises the shield instead
        // of killing.
        Run("hit Spike");
        Assert.False(CubeCollider.extra_life);
        Assert.True(SampleScene.shield.activeSelf);
        Assert.False(CubeCollider.dead);

        // A Spike after the 5-second shield kills: one death is saved, timeScale drops to 0.1, the
        // camera size is 4, FadeOut plays and the shard count is hidden.
        Run("wait 5", "hit Spike", "wait 1");
        GameObject cube = SampleScene.cube;
        Assert.True(CubeCollider.dead);
        Assert.Equal(1, Saved("deaths"));
        Assert.Equal(0.1f, Time.timeScale);
        Assert.Equal(4f, SampleScene.mainCamera.orthographicSize);
        Assert.Equal("FadeOut", SampleScene.black.GetComponent<Animator>().state);
        Assert.False(SampleScene.shardCount.activeSelf);
        // 0.08 real seconds, or 4 frames, later the scene has reloaded with a new cube.
        Run("wait 0.08");
        Assert.NotSame(cube, SampleScene.cube);
        Assert.False(CubeCollider.dead);
    }

    [Fact]
    public void BackgroundChoiceSavesAndReloadsAfterTheAd()
    {
        Play(0);
        GameObject cube = SampleScene.cube;
        // Choosing a background reloads the scene after the ad, saves bgID 1 and shows the
        // mountain with the BlueGround state.
        Run("bg 1");
        Assert.NotSame(cube, SampleScene.cube);
        Assert.Equal(0, MusicScript.adMusic);
        Assert.Equal(1, Saved("bgID"));
        Assert.True(SampleScene.mountain.activeSelf);
        Assert.False(SampleScene.dMusic.activeSelf);
        Assert.Equal("BlueGround", SampleScene.ground.GetComponent<Animator>().state);
        Run("bg 2");
        Assert.True(SampleScene.forest.activeSelf);

        // A failed ad still reloads the scene and leaves adMusic at 0.
        Advertisement.result = ShowResult.Failed;
        cube = SampleScene.cube;
        Run("bg 1");
        Assert.Equal(0, MusicScript.adMusic);
        Assert.NotSame(cube, SampleScene.cube);
        Assert.True(SampleScene.mountain.activeSelf);
    }

    [Fact]
    public void BackgroundTilesSpawnTheirSuccessorAndLeave()
    {
        Play(0);
        GameObject first = Live("Tile")[0];
        // The second tile stands at x 17.68 at buynum 0 and at 17.657 at buynum 10, compared to
        // three decimals.
        Assert.Equal(17.68f, Live("Tile")[1].transform.position.x, 3);
        Run("wait 5");
        Assert.DoesNotContain(first, Live("Tile"));

        Play(10);
        Assert.Equal(17.657f, Live("Tile")[1].transform.position.x, 3);
    }
}
