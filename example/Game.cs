// The host's part: builds GameScene, runs frames, passes on input.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Build sets this, so after each scene load it points at the new canvas; Main and the tests
    /// reach the player and buttons through it.
    /// </summary>
    public static UIManage ui;
    public static Transform background;

    public static void Main()
    {
        // LoadScene clears Engine.scene and then runs the builder registered under the same name,
        // so the entry has to be in place first.
        Engine.scenes["GameScene"] = Build;
        SceneManager.LoadScene("GameScene");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
            Vector3 p = ui.player.transform.position;
            // One status line per input line, read only after all of that command's frames and any
            // button action have run.
            Console.WriteLine($"score {ui.scoreDisplay.GetComponent<Text>().text} player {p.x:F2},{p.y:F2}{(ui.playButton.activeSelf ? " [Play]" : "")}{(ui.tryAgainButton.activeSelf ? " [Try Again]" : "")} rocks {string.Join(" ", Tagged("Rock").Select(g => g.transform.position.x.ToString("F2")))} ground {Tagged("Ground").Length} background {background.position.x:F2}");
        }
    }

    public static void Build()
    {
        GameObject cam = Make("MainCamera", 4, 0);
        GameObject player = Make(null, 0, 0.5f);
        Add<Camera>(cam);
        // The camera tracks the Character component with an xOffset of 4, matching the camera's
        // starting x of 4 beside the player's 0.
        Add<CameraFollow>(cam, "playerChar", Add<Character>(player, "charSpeed", 5f, "jumpHeight", 400f), "xOffset", 4f);
        Add<Rigidbody2D>(player);
        Add<BoxCollider2D>(player);
        Add<Animator>(player);
        Add<AudioSource>(player);
        GameObject ground = Make("Ground", 0, -1);
        // The 20 by 2 box centred at y -1 has its top at y 0, where the player's default 1 by 1
        // box rests with its centre at 0.5.
        Add<BoxCollider2D>(ground, "size", new Vector2(20, 2));
        Add<ReplicatingGround>(ground);
        background = Add<Parallax>(Make(), "parallaxSpeed", 0.5f).transform;
        for (int i = -1; i < 2; i++)
        {
            // Three 10-wide sprites at world x -10, 0 and 10 sit under the parallax object.
            Add<SpriteRenderer>(Make(null, 10 * i, 0, background), "sprite", new Sprite(new Bounds(new Vector3(10, 10, 0))));
        }
        GameObject rock = Make("Rock");
        // The rock is only a template: outside the scene it gets no frames, physics or Tagged
        // hits, and it is handed to the spawner as rockPrefab.
        Engine.scene.Remove(rock);
        Add<BoxCollider2D>(rock, "isTrigger", true);
        Add<Rock>(rock);
        // World x 12 under the camera at 4 leaves the spawner 8 ahead of the camera, and it keeps
        // that offset as the camera moves.
        Add<RockSpawner>(Make(null, 12, 0.5f, cam.transform), "rockPrefab", rock, "minSpawnInterval", 1f, "maxSpawnInterval", 3f);
        GameObject canvas = Make();
        Add<Text>(canvas, "text", "0");
        Add<SceneM>(canvas);
        // The canvas also serves as the score display; both buttons are bare objects whose
        // activeSelf flag is all that Run checks.
        ui = Add<UIManage>(canvas, "scoreDisplay", canvas, "tryAgainButton", Make(), "playButton", Make(), "player", player);
        ui.tryAgainButton.SetActive(false);
    }

    public static GameObject[] Tagged(string tag) => Engine.scene.Where(g => g.CompareTag(tag)).ToArray();

    /// <summary>
    /// The initializer sets parent before position, so x and y are world coordinates; the setter
    /// subtracts the parent's position to get the local offset.
    /// </summary>
    static GameObject Make(string tag = null, float x = 0, float y = 0, Transform parent = null) => new GameObject { tag = tag, transform = { parent = parent, position = new Vector3(x, y, 0) } };

    /// <summary>
    /// fields holds name, value pairs, and non-public fields are matched too, so private serialized
    /// fields can be set by name.
    /// </summary>
    static T Add<T>(GameObject g, params object[] fields) where T : Component, new()
    {
        T c = g.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, fields[i + 1]);
        }
        return c;
    }

    public static void Run(string line)
    {
        // Engine.Frame clears the press after Update, so a jump reaches only the first frame that
        // this command runs.
        Input.pressed = line == "jump" ? "Jump" : null;
        // A number runs that many frames, and any other word runs one frame; for example, "play"
        // steps once and then presses the button.
        for (int i = int.TryParse(line, out int frames) ? frames : 1; i > 0; i--)
        {
            Engine.Frame();
        }
        // Button commands act only while their button is shown.
        if (line == "play" && ui.playButton.activeSelf)
        {
            ui.Play();
            ui.GetComponent<SceneM>().Play();
        }
        if (line == "again" && ui.tryAgainButton.activeSelf)
        {
            ui.GetComponent<SceneM>().ResetStage();
        }
    }
}
