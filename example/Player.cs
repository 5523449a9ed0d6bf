// example/: plays the Unity player's part. It builds the start menu and the level in code, as the editor's
// scene files and inspector would, and turns the commands typed on standard input into the mouse and the keys.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Player
{
    public const string Level = "Game";
    const string Help = "commands: look | click NAME | press [twig|wood|bigWood|rock|bigRock|brick|hay] | move X Y | release | turn N | wait SECONDS | quit\n";
    /// <summary>
    /// Each name also forms the reflected fields &lt;name&gt;Quantity on UIManager and
    /// &lt;name&gt;Object on ConstructionScript, so a new entry needs both; width and height size
    /// its prefab's collider.
    /// </summary>
    static readonly (string name, float width, float height)[] materials =
        { ("twig", 2, .2f), ("wood", 3, .4f), ("bigWood", 5, .6f), ("rock", .8f, .8f), ("bigRock", 1.5f, 1.5f), ("brick", 1, .5f), ("hay", 1.5f, 1) };
    /// <summary>
    /// Panels of the current scene in creation order; click takes the last active one of that name,
    /// so of the two end screens' Exit buttons only the shown screen's answers.
    /// </summary>
    static readonly List<(GameObject panel, Action click)> screen = new List<(GameObject, Action)>();
    /// <summary>
    /// Outlives the level, but the destroyed component then reads false, which is how Look and
    /// press know the level is gone.
    /// </summary>
    static ConstructionScript builder;

    public static void Main()
    {
        // So float.Parse reads "1.5" and Look prints a decimal point on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Application.quitting += () => Environment.Exit(0);
        Open();
        for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
            Console.Write(Do(line));
    }

    public static void Open()
    {
        SceneManager.builders["StartMenu"] = StartMenuScene;
        SceneManager.builders[Level] = LevelScene;
        SceneManager.LoadScene("StartMenu");
        // One frame lets SceneManager apply the pending load and build StartMenuScene before Open
        // returns.
        Engine.Run(Engine.step);
    }

    public static string Do(string line)
    {
        // An empty line leaves no words, so word[0] throws and the help text answers.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (word[0])
            {
                case "look":
                    return Look();
                case "click":
                    // With no match the default pair has a null click, so an unknown or hidden
                    // name does nothing.
                    screen.LastOrDefault(b => b.panel.activeInHierarchy && b.panel.name == word[1]).click?.Invoke();
                    break;
                case "press" when word.Length == 1 || materials.Any(m => m.name == word[1]):
                    // The bar's buttons answer only while no screen covers them.
                    if (word.Length > 1 && builder && !UIManager.instance.screens.activeInHierarchy)
                        builder.ConsumeResource(word[1]);
                    // Frame clears the button after one frame, so each press is read once; a bare
                    // press clicks without taking material.
                    Input.SetButton(true);
                    break;
                case "move":
                    Input.mousePosition = new Vector3(float.Parse(word[1]), float.Parse(word[2]), 0);
                    break;
                case "release":
                    Input.SetButton(false);
                    break;
                case "turn":
                    // "turn 5" becomes 1, and it holds only for the one frame run below.
                    Input.horizontal = Math.Clamp(float.Parse(word[1]), -1, 1);
                    break;
                case "wait":
                    // Runs Math.Round(seconds / 0.02) frames, e.g. "wait 2.1" gives 105, with no
                    // extra frame.
                    Engine.Run(float.Parse(word[1]));
                    return "";
                default:
                    return Help;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            return Help;
        }
        // Other commands advance one 0.02 s frame so their input takes effect.
        Engine.Run(Engine.step);
        Input.horizontal = 0;
        return "";
    }

    static string Look()
    {
        string text = "scene " + SceneManager.GetActiveScene().name + "\non screen:";
        foreach (var b in screen.Where(b => b.panel.activeInHierarchy))
            text += " " + b.panel.name;
        if (builder)
        {
            var ui = UIManager.instance;
            text += (ui.timer.gameObject.activeInHierarchy ? "\ntimer " + ui.timer.text : "") + "\nstock:";
            // Quantities are read in the materials order from the bar's Text fields.
            foreach (var m in materials)
                text += " " + m.name + " " + ((Text)typeof(UIManager).GetField(m.name + "Quantity").GetValue(ui)).text;
            text += "\npigs left " + Object.FindObjectsOfType<PigScript>().Length;
            // Inactive prefabs are skipped, so this lists the elements placed in the level.
            foreach (var rb in Object.FindObjectsOfType<Rigidbody2D>())
                text += $"\n{rb.gameObject.name} at {rb.transform.position.x:0.00} {rb.transform.position.y:0.00}, turned {rb.transform.eulerAngles.z} degrees";
        }
        return text + "\n";
    }

    static void StartMenuScene()
    {
        // Drops the panels of the scene being left, so click and look see only this scene's.
        screen.Clear();
        var menu = Make("StartMenu").AddComponent<StartMenu>();
        menu.SceneName = Level;
        menu.loading = Panel("Loading");
        menu.startButton = Panel("Play", null, menu.Play);
        menu.loadButton = Panel("Load");
        Panel("Exit", null, menu.Exit);
        Make("LoadScene").AddComponent<LoadScene>();
        Make("Music").AddComponent<DontDestroy>();
    }

    static void LevelScene()
    {
        screen.Clear();
        var game = Make("GameManager").AddComponent<GameManager>();
        var ui = Make("UIManager").AddComponent<UIManager>();
        ui.timerBox = Panel("TimerBox");
        ui.timer = Make("timer", ui.timerBox).AddComponent<Text>();
        var bar = Panel("Bar");
        ui.screens = Panel("Screens");
        ui.winScreen = EndScreen("Win", ui.screens, game);
        ui.gameOverScreen = EndScreen("GameOver", ui.screens, game);

        var audio = Make("AudioManager").AddComponent<AudioManager>();
        // Each AudioSource field gets a child object and each clip a name taken from the field, so
        // a play prints e.g. "story plays endBad".
        foreach (var field in typeof(AudioManager).GetFields())
            if (field.FieldType == typeof(AudioSource))
                field.SetValue(audio, Make(field.Name, audio.gameObject).AddComponent<AudioSource>());
            else if (field.FieldType == typeof(AudioClip))
                field.SetValue(audio, new AudioClip { name = field.Name });
            else if (field.FieldType == typeof(AudioClip[]))
                field.SetValue(audio, new[] { new AudioClip { name = field.Name } });

        builder = Make("Construction").AddComponent<ConstructionScript>();
        foreach (var m in materials)
        {
            typeof(UIManager).GetField(m.name + "Quantity").SetValue(ui, Make(m.name, bar).AddComponent<Text>());
            // Built inactive, so the prefab is neither simulated nor listed, while copies made by
            // Instantiate come out active.
            var prefab = Box(m.name, 0, 0, m.width, m.height, false);
            prefab.layer = LayerMask.NameToLayer("Element");
            prefab.AddComponent<Rigidbody2D>();
            typeof(ConstructionScript).GetField(m.name + "Object").SetValue(builder, prefab);
        }

        var explosion = Make("explosion", null, false);
        // Each pig is 1 high at centre y -2.5, so its bottom sits on the ground's top at -3.
        foreach (float x in new[] { 3f, 5f, 7f })
            Box("pig", x, -2.5f, 1, 1).AddComponent<PigScript>().explosion = explosion;
        Box("ground", 0, -3.5f, 40, 1);
        // A trigger area over x -9 to -3 and y -4 to 4.
        game.wind = Box("wind", -6, 0, 6, 8);
        game.wind.GetComponent<Collider2D>().isTrigger = true;
        game.wind.AddComponent<Wind>().force = 0.1f;
    }

    static GameObject EndScreen(string name, GameObject screens, GameManager game)
    {
        // Starts hidden, which hides its three buttons through activeInHierarchy.
        var end = Panel(name, screens, null, false);
        Panel("MainMenu", end, game.MainMenu);
        Panel("PlayAgain", end, game.PlayAgain);
        Panel("Exit", end, game.Exit);
        return end;
    }

    static GameObject Panel(string name, GameObject parent = null, Action click = null, bool active = true)
    {
        var panel = Make(name, parent, active);
        screen.Add((panel, click));
        return panel;
    }

    static GameObject Box(string name, float x, float y, float width, float height, bool active = true)
    {
        var box = Make(name, null, active);
        box.transform.position = new Vector3(x, y, 0);
        box.AddComponent<Collider2D>().size = new Vector2(width, height);
        return box;
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var made = new GameObject(name);
        if (parent)
            made.transform.parent = parent.transform;
        made.SetActive(active);
        return made;
    }
}
