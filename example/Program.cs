// The stand-in for the engine's player, not the engine: builds SampleScene from the project's
// scripts, runs frames and turns typed lines into the taps and collisions Unity would deliver.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class SampleScene
{
    /// <summary>
    /// Printed in place of the state whenever Command returns false; it lists the words and
    /// arguments Command accepts.
    /// </summary>
    public const string help = "commands: tap | hit Shard|x5Shard|Strength|High|CM|Spike|Ground | leave | bg 0|1|2 | delete | wait SECONDS";
    /// <summary>
    /// Build reassigns these on every load of SampleScene, so after a reload (delete, a background
    /// choice, a death) they name the new scene's objects, not the destroyed ones.
    /// </summary>
    public static GameObject cube, tap, ground, black, shield, music, dMusic, mountain, forest, stats, bgButton, shardCount, deleteButton;
    public static GameObject[] buttons;
    /// <summary>
    /// Prefab templates keyed by the names hit accepts besides Ground; hit clones one per command.
    /// </summary>
    public static Dictionary<string, GameObject> prefabs;
    public static Camera mainCamera;
    public static Sprite newCube;

    public static void Main()
    {
        // Makes the floats in State print with a dot as the decimal separator under any machine
        // locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Start();
        Console.WriteLine(State());
        string line;
        // Reads until end of input, where ReadLine gives null.
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Command(line) ? State() : help);
        }
    }

    // Registers the builder, loads SampleScene and runs its first frame.
    public static void Start()
    {
        // Kept in the dictionary, so a later SceneManager.LoadScene("SampleScene") from a script
        // calls Build again.
        SceneManager.scenes["SampleScene"] = Build;
        SceneManager.Load("SampleScene");
        // Load has already run every Awake; this first frame runs each Start and Update before the
        // first state is printed.
        Engine.Frame();
    }

    /// <summary>
    /// Runs inside SceneManager.Load with Engine.loading set, so no Awake runs here; once Build
    /// returns, the new objects wake in creation order, after every field below has been assigned.
    /// </summary>
    static void Build()
    {
        // Global first, so Global.global is set before AfterSpawn.Awake loads the save.
        new GameObject("Global").AddComponent<Global>();

        // Prefabs (the true flag) are not in the scene's object list, so they get no Update and no
        // tag search finds them until they are instantiated.
        GameObject sparkle = Sparkle("Sparkle"), white = Sparkle("White");
        GameObject trail = new GameObject("Trail", true);
        trail.AddComponent<SpriteRenderer>();
        trail.AddComponent<TrailScript>();
        // One CM template serves both the hit command and CMSpawn.cm, so both clone the same
        // object.
        GameObject cm = Pickup("CM", "CM");
        cm.AddComponent<CMMove>();
        prefabs = new Dictionary<string, GameObject>
        {
            ["Shard"] = Pickup("Shard", "Shard"),
            ["x5Shard"] = Pickup("x5Shard", "Untagged"),
            ["Strength"] = Pickup("Strength", "Untagged"),
            ["High"] = Pickup("High", "Untagged"),
            ["Spike"] = Pickup("Spike", "Spike"),
            ["CM"] = cm
        };
        GameObject tile = new GameObject("Tile", true);
        // The template's obj points at itself; Instantiate turns a reference to the original into
        // one to the clone, so each cloned tile's obj is that clone.
        tile.AddComponent<BackgroundScript>().obj = tile;

        music = Inactive("Music");
        dMusic = new GameObject("dMusic");
        mountain = Inactive("Mountain");
        forest = Inactive("Forest");
        stats = Inactive("Stats");
        bgButton = Inactive("BackgroundButton");
        shardCount = new GameObject("ShardCount");
        mainCamera = new GameObject("Main Camera").AddComponent<Camera>();
        newCube = new Sprite { name = "newCube" };
        // The FadeOut clip would raise this alpha; without clips it stays transparent.
        black = Inactive("Black");
        // Components added to an inactive object do not wake it; their Awake runs when
        // SetActive(true) is called outside a load.
        black.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
        black.AddComponent<Animator>();

        cube = new GameObject("Cube");
        cube.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "cube" };
        // Base mass; the tests see 25 during the Strength buff and 5 again once it ends.
        cube.AddComponent<Rigidbody2D>().mass = 5f;
        cube.AddComponent<ConstantForce2D>();
        cube.AddComponent<Collider2D>();
        AfterSpawn afterSpawn = cube.AddComponent<AfterSpawn>();
        afterSpawn.music = music;
        afterSpawn.black = black;
        afterSpawn.bgButton = bgButton;
        afterSpawn.newCube = newCube;
        afterSpawn.stats = stats;
        shield = Inactive("Shield");
        shield.AddComponent<SpriteRenderer>();
        shield.AddComponent<ShieldPos>().cube = cube;
        CubeCollider cubeCollider = cube.AddComponent<CubeCollider>();
        cubeCollider.cube = cube;
        cubeCollider.sparkle = sparkle;
        cubeCollider.white = white;
        cubeCollider.shield = shield;
        cubeCollider.black = black.GetComponent<Image>();
        cubeCollider.animator = black.GetComponent<Animator>();
        cubeCollider.shardCount = shardCount;
        cubeCollider.mainCamera = mainCamera;
        cube.AddComponent<TrailSpawn>().trail = trail;

        tap = new GameObject("Tap");
        // The tap command sends OnMouseDown to this object, whose Jump acts on the cube.
        tap.AddComponent<Jump>().cube = cube;

        BackgroundChanger changer = new GameObject("Backgrounds").AddComponent<BackgroundChanger>();
        changer.mountain = mountain;
        changer.forest = forest;
        changer.dMusic = dMusic;
        // Its tag and Collider2D are what hit Ground and leave hand to the cube.
        ground = new GameObject("Ground") { tag = "Ground" };
        ground.AddComponent<Collider2D>();
        ground.AddComponent<GroundChanger>();
        GroundCol groundCol = ground.AddComponent<GroundCol>();
        groundCol.mount = mountain;
        groundCol.sprite = ground.AddComponent<SpriteRenderer>();
        groundCol.groundAnim = ground.AddComponent<Animator>();

        // The first live tile; unlike a cloned tile, its obj is the template, not itself.
        new GameObject("Tile").AddComponent<BackgroundScript>().obj = tile;
        GameObject spawner = new GameObject("CMSpawn");
        spawner.transform.position = new Vector3(-2.4f, 0f, 0f);
        spawner.AddComponent<CMSpawn>().cm = cm;

        buttons = new GameObject[3];
        for (int id = 0; id < buttons.Length; id++)
        {
            buttons[id] = new GameObject("Background" + id);
            // ID is a non-public instance field, set here by reflection to the index, so bg N
            // reaches the button with ID N; if the field is renamed, GetField returns null and
            // this line throws.
            typeof(BackgroundChoose).GetField("ID", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(buttons[id].AddComponent<BackgroundChoose>(), id);
        }
        deleteButton = new GameObject("Delete");
        deleteButton.AddComponent<Delete>();
    }

    static GameObject Inactive(string name)
    {
        // Live, so it is in the object list, but deactivated: tag searches skip it, and its
        // scripts neither wake nor update until it is activated.
        GameObject o = new GameObject(name);
        o.SetActive(false);
        return o;
    }

    static GameObject Sparkle(string name)
    {
        GameObject o = new GameObject(name, true);
        SpriteRenderer sprite = o.AddComponent<SpriteRenderer>();
        o.AddComponent<SparkleFly>();
        // Instantiate remaps this renderer reference, so a clone's SparkleColor holds the clone's
        // own renderer.
        o.AddComponent<SparkleColor>().sprite = sprite;
        return o;
    }

    static GameObject Pickup(string name, string tag)
    {
        // A prefab with a tag and a Collider2D; hit passes that collider to the cube.
        GameObject o = new GameObject(name, true) { tag = tag };
        o.AddComponent<Collider2D>();
        return o;
    }

    // Runs one command and the frames after it; an empty or unknown line changes nothing.
    public static bool Command(string line)
    {
        // Dropping empty pieces lets extra spaces between words pass.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // arg is null unless the line has exactly two words, so hit, bg or wait with no argument
        // or with too many fails every guard and reaches default.
        string arg = words.Length == 2 ? words[1] : null;
        int frames = 1;
        // An empty line switches on "", which no case matches, so it returns false.
        switch (words.Length == 0 ? "" : words[0])
        {
            case "tap" when words.Length == 1:
                tap.SendMessage("OnMouseDown");
                break;
            // The ?? keeps null away from ContainsKey, which throws on a null key.
            case "hit" when arg == "Ground" || prefabs.ContainsKey(arg ?? ""):
                // A pickup is made as the level would hold it, then meets the cube as physics would send it.
                GameObject other = arg == "Ground" ? ground : UnityEngine.Object.Instantiate(prefabs[arg], cube.transform.position, Quaternion.identity);
                // The pickup clone is placed at the cube's position; for Ground, the live ground
                // itself is sent and nothing is cloned.
                cube.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
                break;
            case "leave" when words.Length == 1:
                // This is the only exit the player can send, and it always ends contact with the
                // ground.
                cube.SendMessage("OnTriggerExit2D", ground.GetComponent<Collider2D>());
                break;
            case "bg" when int.TryParse(arg, out int id) && id >= 0 && id < buttons.Length:
                buttons[id].SendMessage("OnMouseUp");
                break;
            case "delete" when words.Length == 1:
                deleteButton.SendMessage("OnMouseDown");
                break;
            case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0f:
                // Each frame is 0.02 real seconds, so wait counts real time: wait 4.9 runs 245
                // frames, and wait 0 runs none but still returns true. Game time advances 0.02 ×
                // timeScale per frame, so at timeScale 1.5, wait 1 covers 1.5 game seconds.
                frames = (int)Math.Round(seconds / Engine.step);
                break;
            default:
                return false;
        }
        // Every accepted command other than wait is followed by one frame, so the scripts react
        // before State is read.
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
        return true;
    }

    public static string State()
    {
        Rigidbody2D body = cube.GetComponent<Rigidbody2D>();
        Color color = ground.GetComponent<SpriteRenderer>().color;
        // Only live, active, undestroyed objects count here: prefabs are never in the object list,
        // and Sparkle, White, Trail and Tile clones keep their template's Untagged tag.
        GameObject[] untagged = GameObject.FindGameObjectsWithTag("Untagged");
        // An Animator state prints as "-" until some Play call sets it.
        return $"shards={Global.shards} buynum={Global.buynum} bgID={Global.bgID} deaths={Global.deaths} jumps={Global.jumps} d_jumps={Global.d_jumps} distance={Global.distance} cur={StatsCount.cur} "
            + $"timeScale={Time.timeScale} jumped={Jump.jumped} high_buff={CubeCollider.high_buff} strength_buff={CubeCollider.strength_buff} extra_life={CubeCollider.extra_life} dead={CubeCollider.dead} "
            + $"position=({cube.transform.position.x}, {cube.transform.position.y}) velocity=({body.velocity.x}, {body.velocity.y}) torque={cube.GetComponent<ConstantForce2D>().torque} mass={body.mass} "
            + $"sprite={cube.GetComponent<SpriteRenderer>().sprite.name} stats={stats.activeSelf} bgButton={bgButton.activeSelf} shield={shield.activeSelf} music={music.activeSelf} "
            + $"dMusic={dMusic.activeSelf} mountain={mountain.activeSelf} forest={forest.activeSelf} camera={mainCamera.orthographicSize} black={black.GetComponent<Animator>().state ?? "-"} "
            + $"ground={ground.GetComponent<Animator>().state ?? "-"} groundColor=({color.r}, {color.g}, {color.b}) cm={GameObject.FindGameObjectsWithTag("CM").Length} "
            + $"sparkles={untagged.Count(o => o.name.StartsWith("Sparkle") || o.name.StartsWith("White"))} trails={untagged.Count(o => o.name.StartsWith("Trail"))} tiles={untagged.Count(o => o.name.StartsWith("Tile"))}";
    }
}
