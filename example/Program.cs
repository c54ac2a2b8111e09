// The program that plays Unity's part: it builds the objects of each scene (Scenes.cs), runs
// frames of 0.02 s and feeds the player's commands, one a line from standard input:
// press LABEL, click NAME, type FIELD TEXT, swipe up|down|left|right, key Escape, wait SECONDS,
// look, quit. '#' starts a comment. Options: --seed N, --prefs FILE, --version V.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Lean.Touch;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public static class Program
{
    /// <summary>
    /// Start has to run first, because Run drives frames of the scenes that Start registers and
    /// loads.
    /// </summary>
    public static void Main(string[] args)
    {
        Start(args);
        Run(Console.In);
    }

    /// <summary>Reads the options, then builds scene 0 and runs its first frame.</summary>
    public static void Start(string[] args)
    {
        // Defaults hold for any option not given. Options are read as name-value pairs, so the
        // loop bound skips a trailing name that has no value: args {"--seed","7","--prefs"} set
        // seed 7 and keep game.prefs.
        int seed = 1;
        string prefs = "game.prefs", version = "1.0";
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                // A seed that is not an invariant-culture integer makes int.Parse throw, as an
                // unknown option name does below, before any scene is built.
                case "--seed": seed = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                case "--prefs": prefs = args[i + 1]; break;
                case "--version": version = args[i + 1]; break;
                default: throw new ArgumentException("unknown option " + args[i]);
            }
        }
        // The same Width and Height that Scenes uses as the canvas reference resolution are passed
        // here. Scenes are added under their indexes before Load(0), so scene 1 can later be
        // loaded by index.
        Engine.Configure(seed, prefs, version, Scenes.Width, Scenes.Height);
        Engine.AddScene(0, Scenes.Menu);
        Engine.AddScene(1, Scenes.Board);
        Engine.Load(0);
        Engine.Frame();
    }

    /// <summary>Runs the commands until the input ends, quit, or the game quits.</summary>
    public static void Run(TextReader input)
    {
        string line;
        // Engine.quit is tested before each read, so once the game quits no further line is taken.
        // The quit command instead returns at once and leaves the rest of the input unread.
        while (!Engine.quit && (line = input.ReadLine()) != null)
        {
            // 'press OK  # start' becomes 'press OK', and a line holding only a comment is
            // skipped.
            int comment = line.IndexOf('#');
            if (comment >= 0) line = line.Substring(0, comment);
            line = line.Trim();
            if (line.Length == 0) continue;
            // For 'type Name1 Ann Lee' the verb is type and rest is 'Name1 Ann Lee'.
            int space = line.IndexOf(' ');
            string verb = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            switch (verb)
            {
                case "press": Act(Press(rest), "no button " + rest); break;
                case "click": Act(Click(rest), "no object " + rest); break;
                case "type": Act(Type(rest), "no field " + rest); break;
                case "swipe": Act(Swipe(rest), "no swipe " + rest); break;
                // Only Escape is accepted. Any other key name prints a failure and runs no frame,
                // as every failed command does.
                case "key": Act(rest == "Escape", "no key " + rest, () => Engine.Key(KeyCode.Escape)); break;
                case "wait":
                    // Seconds become frames at 50 per second, with Math.Round's default rounding
                    // to even. 'wait 1.5' runs 75 frames, while 'wait 0.01' rounds 0.5 down to 0
                    // and runs none, as a negative time does. The loop stops early if the game
                    // quits, and text that is not an invariant-culture number makes double.Parse
                    // throw.
                    for (int i = (int)Math.Round(double.Parse(rest, CultureInfo.InvariantCulture) * 50); i > 0 && !Engine.quit; i--) Engine.Frame();
                    break;
                case "look": Look(); break;
                case "quit": return;
                default: Console.WriteLine("unknown command " + verb); break;
            }
        }
    }

    // A command that acts is followed by one frame, in which its input holds.
    static void Act(bool done, string failure, Action action = null)
    {
        // A failed lookup returns before Engine.Frame, so the game's time does not advance.
        if (!done)
        {
            Console.WriteLine(failure);
            return;
        }
        // Press, click, type and swipe have already acted while finding their target, so only key
        // passes an action here.
        if (action != null) action();
        Engine.Frame();
    }

    /// <summary>
    /// An object counts as UI when it or any ancestor has a CanvasScaler. Scenes.Canvas adds one to
    /// each canvas root, so everything under it qualifies, while the characters, dice and cells do
    /// not.
    /// </summary>
    static bool IsUI(GameObject go)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            if (t.GetComponent<CanvasScaler>() != null) return true;
        }
        return false;
    }

    /// <summary>
    /// Bounds are inclusive and only x and y are compared, so a point exactly at Screen.width is
    /// inside and depth is ignored.
    /// </summary>
    static bool Inside(Vector3 p) { return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height; }

    // UI positions are points on the screen.
    static bool OnScreen(GameObject go) { return Inside(go.transform.position); }

    /// <summary>
    /// Panels slid off the screen fail this test. The '1 Player' button sits at local x -300 under
    /// content at (640, -360), which gives (340, -360), so press cannot reach it until the content
    /// moves on screen.
    /// </summary>
    static bool Shown(Behaviour b) { return b.enabled && b.gameObject.activeInHierarchy && OnScreen(b.gameObject); }

    static bool Press(string label)
    {
        // Objects are scanned in Engine.Objects order and the first match wins, so when two shown
        // buttons match, the earlier one is pressed.
        foreach (GameObject go in Engine.Objects)
        {
            Button button = go.GetComponent<Button>();
            if (button == null || !Shown(button) || !IsUI(go)) continue;
            // A button matches by its own name or by the text of any enabled Text beneath it,
            // compared exactly and case-sensitively.
            bool match = go.name == label;
            foreach (Text text in go.GetComponentsInChildren<Text>()) match |= text.enabled && text.text == label;
            if (match)
            {
                // onClick is invoked directly, so the listeners that Scenes added run without any
                // pointer event.
                button.onClick.Invoke();
                return true;
            }
        }
        return false;
    }

    static bool Click(string name)
    {
        // The exact name is searched across all objects before the '(Clone)' form, so 'click
        // Dice_1' prefers Dice_1 over Dice_1(Clone) wherever each lies in the list. Unlike press,
        // no on-screen test is made.
        foreach (string wanted in new[] { name, name + "(Clone)" })
        {
            foreach (GameObject go in Engine.Objects)
            {
                if (go.name == wanted && go.activeInHierarchy && !IsUI(go))
                {
                    Engine.Tap(go);
                    return true;
                }
            }
        }
        return false;
    }

    static bool Type(string rest)
    {
        // The field is the first word and the text is everything after the first space, with inner
        // spaces kept. 'type Name1 Ann Lee' sets 'Ann Lee', and 'type Name1' sets it empty.
        int space = rest.IndexOf(' ');
        string field = space < 0 ? rest : rest.Substring(0, space);
        foreach (GameObject go in Engine.Objects)
        {
            // Requiring an InputField stops the menu characters' 'Name' labels from matching the
            // player-name field of the same name.
            InputField input = go.GetComponent<InputField>();
            if (input != null && go.name == field && Shown(input))
            {
                input.text = space < 0 ? "" : rest.Substring(space + 1);
                return true;
            }
        }
        return false;
    }

    static bool Swipe(string direction)
    {
        var deltas = new Dictionary<string, Vector2>
        {
            { "up", new Vector2(0, 200) }, { "down", new Vector2(0, -200) }, { "left", new Vector2(-200, 0) }, { "right", new Vector2(200, 0) }
        };
        if (!deltas.ContainsKey(direction)) return false;
        LeanTouch.SimulateSwipe(deltas[direction]);
        return true;
    }

    static void Look()
    {
        // UI lines come first: for each active, on-screen UI object, one line each for an enabled
        // Button, a non-empty Text, an Image with a sprite and an enabled InputField. Scene 0 then
        // adds the menu view and any other scene adds the board view.
        Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
        foreach (GameObject go in Engine.Objects)
        {
            if (!go.activeInHierarchy || !IsUI(go) || !OnScreen(go)) continue;
            if (go.GetComponent<Button>() != null && go.GetComponent<Button>().enabled) Console.WriteLine("button: " + go.name);
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled && text.text != "") Console.WriteLine("text: " + text.text);
            Image image = go.GetComponent<Image>();
            // Unity's object truth test on sprite means images built with a null sprite name print
            // nothing.
            if (image != null && image.enabled && image.sprite) Console.WriteLine("image: " + image.sprite.name);
            InputField field = go.GetComponent<InputField>();
            if (field != null && field.enabled) Console.WriteLine("field: " + go.name + " = " + field.text);
        }
        if (SceneManager.GetActiveScene().buildIndex == 0) LookMenu();
        else LookBoard();
    }

    static bool InView(GameObject go)
    {
        // Camera.main is the camera tagged MainCamera. Only the x and y of the screen point are
        // checked.
        return go.activeInHierarchy && Inside(Camera.main.WorldToScreenPoint(go.transform.position));
    }

    static void LookMenu()
    {
        foreach (GameObject go in Engine.Objects)
        {
            if (!InView(go) || IsUI(go)) continue;
            // Menu characters are named Character_0 to Character_3, while the board's piece
            // prefabs use a space and never match.
            if (go.name.StartsWith("Character_"))
            {
                Text label = go.GetComponentInChildren<Text>();
                // A character whose collider is still enabled is marked as one to pick, and a
                // disabled Name label prints '-'.
                string pick = go.GetComponent<BoxCollider>().enabled ? " (to pick)" : "";
                Console.WriteLine("character " + go.name + ": " + (label.enabled ? label.text : "-") + pick);
            }
            else if (go.name.StartsWith("Dice_"))
            {
                // The menu dice from Scenes.Menu have no Rigidbody and print as 'die'. A Dice_
                // object with a Rigidbody, as the board's dice prefabs have, prints as 'preview'.
                Console.WriteLine((go.GetComponent<Rigidbody>() != null ? "preview " : "die ") + go.name);
            }
        }
    }

    static void LookBoard()
    {
        GameController game = GameController.instance;
        // With no live GameController instance, only the UI part is printed.
        if (!game) return;
        string view = "default";
        for (int i = 0; i < game.playerHolder.childCount; i++)
        {
            CharecterMovement piece = game.playerHolder.GetChild(i).GetComponent<CharecterMovement>();
            if (!piece.gameObject.activeInHierarchy) continue;
            // A piece with no currentPosition shows 'start'. Both suffixes can appear together,
            // and 'trapped' means _trapCount above zero.
            string cell = piece.currentPosition ? "cell " + piece.currentPosition.name : "start";
            string state = (piece.isCompleted ? " finished" : "") + (piece._trapCount > 0 ? " trapped" : "");
            Console.WriteLine("piece " + piece.playerName + ": " + cell + state);
            // The last active piece whose camFollower is the main camera's SmoothFollow target
            // names the view, and with none the view stays 'default'.
            if (Camera.main.GetComponent<SmoothFollow>().target == piece.camFollower) view = "follow " + piece.playerName;
        }
        Console.WriteLine("view: " + view);
        Console.WriteLine(GameController.isGameOver ? "game over" : "turn: " + GameManager.names[GameController.currentTurn]);
        Console.WriteLine("die: " + game.dice.name);
    }
}
