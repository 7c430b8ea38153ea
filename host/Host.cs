// The start: plays the engine's part for the game's scripts. It builds the scenes in code, reads
// one command a line, runs frames and prints what the screen would show after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Stands in for the engine's driver so the game's scripts can run from text. Start resets the stub
/// engine, registers a builder for each scene name and loads one scene. Run turns each command into
/// mouse or key state plus some frames, then returns the printed screen. Main feeds standard input
/// to Run line by line until the input ends, and the builders lay out every object in code and set
/// the fields the scripts read.
/// </summary>
public static class Host
{
    const string Usage = "commands: press X Y, move X Y, release X Y, key NAME [FRAMES], wait SECONDS, scene NAME";
    const float Force = 200;

    public static void Main(string[] args)
    {
        Console.WriteLine(Start(args.Length > 0 ? args[0] : "menu"));
        for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(Run(line));
    }

    public static string Start(string scene)
    {
        // Reset marks every object of an earlier game gone and clears time, input and coroutines,
        // so repeated Start calls in one process begin alike.
        Engine.Reset();
        // The builders run inside the stub's LoadScene at the end of a frame; registering again on
        // each Start only overwrites the same keys.
        SceneManager.builders["single"] = () => Table(false);
        SceneManager.builders["multi"] = () => Table(true);
        SceneManager.builders["menu"] = Menu;
        SceneManager.builders["flight"] = Flight;
        return Run("scene " + scene);
    }

    // Screen pixels, (0, 0) at the bottom left.
    public static string Run(string command)
    {
        // Runs of spaces give no empty words; an empty line has no first word and falls to the
        // usage text.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "press":
            case "move":
            case "release":
                // The stub camera maps pixels to the world as ((x - 400) / 50, (y - 300) / 50), so
                // 400 425 is (0, 2.5), where the cue ball starts.
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                // press and move both hold the button, so a move after a press is a drag; the
                // scripts' Down and Up tests compare with the frame before.
                Input.mouseHeld = words[0] != "release";
                Engine.Frame();
                // Until every body rests and no coroutine waits, 30 s at most.
                for (int frame = 0; words[0] == "release" && frame < 1500 && (Engine.Waiting ||
                    Object.FindObjectsOfType<Rigidbody2D>().Any(body => body.velocity.sqrMagnitude > 0.01f)); frame++)
                    Engine.Frame();
                break;
            case "key":
                // The key is let go without a frame of its own, so the next command's first frame
                // sees it up; GetKeyDown holds only in the first held frame.
                Input.keysHeld.Add(words[1]);
                Frames(words.Length > 2 ? int.Parse(words[2]) : 1);
                Input.keysHeld.Remove(words[1]);
                break;
            case "wait":
                // Seconds round to whole 0.02 s frames: wait 2.46 runs 123 frames, and a wait
                // under half a frame runs none.
                Frames((int)Math.Round(Number(words[1]) / Engine.deltaTime));
                break;
            case "scene":
                SceneManager.LoadScene(words[1]);
                // The scene loads at the end of the first frame; its behaviours start in the second.
                Frames(2);
                break;
            default:
                return Usage;
        }
        return Screen();
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Frames(int count)
    {
        for (int frame = 0; frame < count; frame++) Engine.Frame();
    }

    static string Screen()
    {
        var screen = new StringBuilder(FormattableString.Invariant($"{Time.time:0.00} s, scene {SceneManager.GetActiveScene().name}\n"));
        // Objects come in scene order, one line each, since every object has exactly one
        // Transform; a prefab taken out by Resources.Add is not listed.
        foreach (GameObject obj in Object.FindObjectsOfType<Transform>().Select(transform => transform.gameObject))
        {
            var parts = new List<string>();
            // Table has neither, so its line holds only its edge points.
            if (obj.GetComponent<Renderer>() || obj.GetComponent<RectTransform>()) parts.Add(((Vector2)obj.transform.position).ToString());
            if (obj.GetComponent<MeshRenderer>() is MeshRenderer mesh && !mesh.enabled) parts.Add("hidden");
            if (obj.GetComponent<LineRenderer>() is LineRenderer line && line.enabled)
                parts.Add($"line {(Vector2)line.GetPosition(0)} to {(Vector2)line.GetPosition(1)}");
            // Newlines become spaces so each object stays on one line, which the tests'
            // line-anchored patterns need.
            if (obj.GetComponent<Text>() is Text text) parts.Add($"\"{text.text.Replace('\n', ' ')}\"" + (text.enabled ? "" : " hidden"));
            if (obj.GetComponent<Image>() is Image image) parts.Add(image.enabled ? "shown" : "hidden");
            if (obj.GetComponent<AudioSource>() is AudioSource audio)
                parts.Add(audio.isPlaying ? "playing " + audio.clip.name : FormattableString.Invariant($"click volume {audio.lastVolume:0.00}"));
            if (obj.GetComponent<EdgeCollider2D>() is EdgeCollider2D edge) parts.Add($"{edge.pointCount} points from {edge.points[0]}");
            // Objects with nothing to show, such as Camera and Game, get no line.
            if (parts.Count > 0) screen.AppendLine(obj.name + " " + string.Join(", ", parts));
        }
        return screen.ToString();
    }

    // The table for both games: black at the centre, two reds, two yellows, holes inside radius 5.
    static void Table(bool multi)
    {
        new GameObject("Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        var table = new GameObject("Table");
        table.AddComponent<EdgeCollider2D>();
        // Radius 5 gives the 33 edge points from (0, 5) that the tests read.
        table.AddComponent<CircleEdgeCollider2D>().Radius = 5;
        new GameObject("Sound").AddComponent<AudioSource>().clip = new AudioClip { name = "click3r" };
        Ball("Black", BallColour.Colour.Black, 0, 0);
        Ball("Red 1", BallColour.Colour.Red, 2, 2.67f);
        Ball("Red 2", BallColour.Colour.Red, 1.9f, -1.6f);
        Ball("Yellow 1", BallColour.Colour.Yellow, 1.2f, 1.3f);
        Ball("Yellow 2", BallColour.Colour.Yellow, -1.5f, -2.5f);
        // Pairs of x and y for five holes: hole 3, for one, is at (0, -4.3).
        float[] holes = { 3.2f, 3.1f, 3.95f, -1.45f, 0, -4.3f, 2.86f, -3.21f, 0, 4.3f };
        for (int hole = 0; hole < holes.Length / 2; hole++)
        {
            var obj = new GameObject("Hole " + (hole + 1));
            obj.transform.position = new Vector3(holes[2 * hole], holes[2 * hole + 1], 0);
            obj.AddComponent<MeshRenderer>();
            // With no Rigidbody2D a hole never changes a ball's velocity in the stub physics; both
            // sides only hear of the contact, and pairs of holes are skipped.
            obj.AddComponent<CircleCollider2D>().radius = 0.3f;
            obj.AddComponent<Hole>();
        }
        GameObject cueBall = Ball("Cue ball", BallColour.Colour.White, 0, 2.5f), arrow = new GameObject("Arrow");
        cueBall.AddComponent<LineRenderer>();
        arrow.AddComponent<MeshRenderer>();
        if (multi)
        {
            // AddComponent sends Awake before the fields below are set, so the scripts find arrow,
            // force and the labels only from Start, in the next frame.
            var cue = cueBall.AddComponent<CueMulti>();
            cue.arrow = arrow;
            cue.force = Force;
            var game = new GameObject("Game").AddComponent<GameStateMulti>();
            game.gameOverLabel = Label("Game over", "");
            game.penaltyDescriptionLabel = Label("Penalty", "");
            game.player1Chevron = new GameObject("Player 1 chevron").AddComponent<Image>().gameObject;
            game.player2Chevron = new GameObject("Player 2 chevron").AddComponent<Image>().gameObject;
            game.player1TwoShots = Label("Player 1 two shots", "x2");
            game.player2TwoShots = Label("Player 2 two shots", "x2");
        }
        else
        {
            var cue = cueBall.AddComponent<Cue>();
            cue.arrow = arrow;
            cue.force = Force;
            var game = new GameObject("Game").AddComponent<GameState>();
            game.shotsCount = Label("Shots", "0");
            game.penaltiesCount = Label("Penalties", "0");
            game.scoreCount = Label("Score", "0");
            game.gameOverLabel = Label("Game over", "");
            game.penaltyDescriptionLabel = Label("Penalty", "");
            game.redScoreX = Label("Red X", "X");
            // Resources.Add takes this ball out of the scene, so it is neither shown nor moved
            // until a script instantiates it.
            Resources.Add("YellowBall", Ball("YellowBall", BallColour.Colour.Yellow, 0, 0));
        }
    }

    static GameObject Ball(string name, BallColour.Colour colour, float x, float y)
    {
        var ball = new GameObject(name);
        ball.transform.position = new Vector3(x, y, 0);
        ball.AddComponent<MeshRenderer>();
        ball.AddComponent<Rigidbody2D>().drag = 1;
        ball.AddComponent<CircleCollider2D>().radius = 0.25f;
        ball.AddComponent<BallColour>().colour = colour;
        return ball;
    }

    static GameObject Label(string name, string text)
    {
        var label = new GameObject(name);
        label.AddComponent<Text>().text = text;
        return label;
    }

    static void Menu()
    {
        var music = new GameObject("Music");
        music.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
        music.AddComponent<MusicManager>();
        var banner = new GameObject("Banner");
        banner.AddComponent<RectTransform>().position = new Vector3(400, 500, 0);
        banner.AddComponent<LoopLoop>();
        // AddComponent has already sent MusicManager its Awake, so whatever that sets up is in
        // place before this call.
        MusicManager.instance.Play();
    }

    static void Flight()
    {
        var body = new GameObject("Body");
        body.AddComponent<MeshRenderer>();
        // Drag 1 divides the body's velocity by 1 + 1 × 0.02 = 1.02 each frame.
        body.AddComponent<Rigidbody2D>().drag = 1;
        body.AddComponent<TestFlight>();
    }
}
