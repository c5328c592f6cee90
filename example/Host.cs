// Plays the Unity host's part for the game: builds each scene's objects as the scene files would,
// runs the frames at a fixed 1/30 s and turns typed commands into button presses.
using System.Globalization;
using System.Text;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Each frame advances game time by this much times Time.timeScale and real time by exactly
    /// this much, so one second of waiting is 30 frames.
    /// </summary>
    public const float FrameTime = 1f / 30;
    // The buttons of the loaded scene, by the name of the handler each is wired to.
    static Dictionary<string, (Button button, Action handler)> buttons = new Dictionary<string, (Button, Action)>();

    public static void Main(string[] args)
    {
        // "-screen-height 480" gives a 480-pixel screen. Without the flag the height is 720.
        int at = Array.IndexOf(args, "-screen-height");
        Start(at >= 0 ? int.Parse(args[at + 1]) : 720);
        // The splash is printed before any command is read.
        Console.Write(Show());
        string line;
        // hasQuit is tested first, so no further line is read once the game has quit. A closed
        // input also ends the loop.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Command(line));
            Console.Write(Show());
        }
    }

    // A new start of the program at the splash: only what PlayerPrefs saved is kept.
    public static void Start(int screenHeight)
    {
        // Resets every static value the stubs keep between runs, so a second Start in the same
        // process begins like a fresh launch. The prefs file on disk is left alone, which is how
        // saved progress carries over.
        UnityEngine.Screen.height = screenHeight;
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Application.openedURL = null;
        Application.hasQuit = false;
        MobileAds.initialized = false;
        InterstitialAd.shown = 0;
        // build must be set before the frame below. LoadScene only records the index, and
        // PlayerLoop.Frame calls build when it loads the pending scene.
        SceneManager.build = Build;
        SceneManager.LoadScene(0);
        // This first frame loads the splash and runs the Start and Update of its scripts, so the
        // first Show already lists its objects.
        PlayerLoop.Frame(FrameTime);
    }

    public static string Command(string line)
    {
        // Only the command and its number are read; any further words are ignored.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float number = 0;
        // Answers "?" for an empty line or for a second word that is not a number in the invariant
        // format, so "wait 1,5" is rejected. With one word the number stays 0, so "throttle" alone
        // sets the throttle to 0.
        if (words.Length == 0 || words.Length > 1 && !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return "?";
        // Looked up before the switch because the throttle case is guarded by it. GameObject.Find
        // skips inactive objects, so off a level "throttle 5" falls to default and reports that
        // throttle can't be pressed.
        GameObject throttle = GameObject.Find("Throttle");
        switch (words[0])
        {
            case "wait":
                // Wait runs its own frames, so this case returns without the extra frame below.
                Wait(number);
                return "waited " + number + " s";
            case "escape":
                // The key becomes visible to GetKeyDown only in the frame run below.
                Input.PressKey(KeyCode.Escape);
                break;
            case "throttle" when throttle != null:
                // The slider clamps the value: "throttle 20" gives 15 in a level, where maxValue
                // is 15, and a negative number gives 0.
                throttle.GetComponent<Slider>().value = number;
                break;
            default:
                // Any other word is taken as a handler name, as Show lists under buttons. Press
                // runs its own frame.
                return Press(words[0]) ? "pressed " + words[0] : words[0] + " can't be pressed here now";
        }
        // One frame lets the game react to the key or the new throttle before the screen is shown.
        PlayerLoop.Frame(FrameTime);
        return line;
    }

    // Reaches the handler only while its button is active and interactable, as in Unity.
    public static bool Press(string handler)
    {
        // An unknown handler name, or a button that cannot be pressed, returns false without
        // running a frame, so time does not move.
        if (!buttons.TryGetValue(handler, out var wired) || !Pressable(wired.button)) return false;
        wired.handler();
        // The frame after the handler loads any scene the handler asked for, since LoadPending
        // runs at the start and end of each frame.
        PlayerLoop.Frame(FrameTime);
        return true;
    }

    static bool Pressable(Button button)
    {
        // activeInHierarchy also checks every parent. A Close button inside a hidden tutorial
        // panel therefore stays unpressable until its panel is shown, even though the button
        // itself is active.
        return button.gameObject.activeInHierarchy && button.interactable;
    }

    // Runs the frames of that many seconds, or until the game quits.
    public static void Wait(float seconds)
    {
        // Rounding makes 2.1 s give 63 frames even when the float quotient falls just short of 63.
        // 0.2 s gives 6 frames and 0.01 s gives none.
        for (int i = 0; i < Math.Round(seconds / FrameTime) && !Application.hasQuit; i++) PlayerLoop.Frame(FrameTime);
    }

    /// <summary>
    /// Lists only components on active objects, since FindObjectsOfType skips inactive ones,
    /// grouped by kind. An image prints its sprite's name or, without a sprite, its colour, so the
    /// fade overlay shows as its RGBA value.
    /// </summary>
    public static string Show()
    {
        StringBuilder screen = new StringBuilder("== " + SceneManager.GetActiveScene().name + "\n");
        foreach (Text text in GameObject.FindObjectsOfType<Text>()) screen.AppendLine($"{text.gameObject.name}: \"{text.text}\" {text.color}");
        foreach (Image image in GameObject.FindObjectsOfType<Image>()) screen.AppendLine($"{image.gameObject.name}: {image.sprite?.name ?? image.color.ToString()}");
        foreach (Slider slider in GameObject.FindObjectsOfType<Slider>()) screen.AppendLine($"{slider.gameObject.name} slider: {slider.value:F2}");
        foreach (RectTransform rect in GameObject.FindObjectsOfType<RectTransform>()) screen.AppendLine($"{rect.gameObject.name} height: {rect.sizeDelta.y}");
        foreach (Animator animator in GameObject.FindObjectsOfType<Animator>()) screen.AppendLine($"{animator.gameObject.name} animation: {animator.state}");
        foreach (Collider thing in GameObject.FindObjectsOfType<Collider>()) screen.AppendLine($"{thing.gameObject.name} at {thing.transform.position}");
        // A sound is listed while isPlaying is true: a looping one until it is stopped, others for
        // their clip length in real time.
        screen.AppendLine("sounds: " + string.Join(", ", GameObject.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying).Select(a => a.gameObject.name)));
        // Only buttons that Press would accept are listed, and they are listed by the handler name
        // a command must type, not by the object's name.
        screen.AppendLine("buttons: " + string.Join(" ", buttons.Where(b => Pressable(b.Value.button)).Select(b => b.Key)));
        if (Application.openedURL != null) screen.AppendLine("opened " + Application.openedURL);
        if (InterstitialAd.shown > 0) screen.AppendLine("interstitials shown: " + InterstitialAd.shown);
        if (Application.hasQuit) screen.AppendLine("quit");
        return screen.ToString();
    }

    /// <summary>
    /// Called by PlayerLoop with the build index of a pending load, and returns the scene's name.
    /// Index 0 is the splash, 1 is the menu, and any higher index is a level named one lower, so
    /// index 3 becomes "level2".
    /// </summary>
    static string Build(int index)
    {
        // The previous scene's objects are already gone, so its buttons go too. Otherwise Press
        // could reach handlers of scripts no longer in the scene.
        buttons.Clear();
        if (index == 0)
        {
            Add<Splash>("Splash");
            return "splash";
        }
        Fade fade = Add<Fade>("Main Camera");
        fade.overlay = Add<Image>("Overlay");
        // The overlay starts clear at alpha 0, matching the Fade's own starting alpha.
        fade.overlay.color = new Color(0, 0, 0, 0);
        if (index == 1)
        {
            Menu();
            return "menu";
        }
        Level();
        return "level" + (index - 1);
    }

    /// <summary>
    /// Every menu button is keyed by its handler's name, so the commands here are PlayBtn,
    /// InstructionsBtn, ExitBtn, VolumeBtn and so on.
    /// </summary>
    static void Menu()
    {
        SceanManager menu = Add<SceanManager>("SceanManager");
        menu.OnVolume = new Sprite { name = "OnVolume" };
        menu.OffVolume = new Sprite { name = "OffVolume" };
        Wire("Play", null, menu.PlayBtn);
        Wire("Instructions", null, menu.InstructionsBtn);
        Wire("Exit", null, menu.ExitBtn);
        menu.volume = Wire("Volume", null, menu.VolumeBtn);
        menu.volume.gameObject.AddComponent<Image>().sprite = menu.OnVolume;
        // The rate panel starts hidden, so its Rate and Later buttons cannot be pressed until the
        // panel is shown.
        menu.ratePanel = Label("RatePanel", "Enjoying the ride? Rate us", null, false).gameObject;
        Wire("Rate", menu.ratePanel, menu.RateBtn);
        Wire("Later", menu.ratePanel, menu.LaterBtn);
        GameObject panel = menu.instructionPanel = Label("InstructionPanel", "How to play", null, false).gameObject;
        InstructionScript pages = panel.AddComponent<InstructionScript>();
        // Four pages, Page0 to Page3, each with an Animator, are made as children of the panel.
        // The script is given the page objects, not the animators.
        pages.InstructionIMG = Enumerable.Range(0, 4).Select(i => Add<Animator>("Page" + i, panel).gameObject).ToArray();
        pages.NextBtn = Wire("Next", panel, pages.NextBTN).gameObject;
        pages.PreviousBtn = Wire("Previous", panel, pages.PreviousBTN).gameObject;
        // This Close is keyed InstructionsBtnClose. It shares only its object name with the Close
        // buttons of a level's tutorials.
        Wire("Close", panel, menu.InstructionsBtnClose);
    }

    // One layout for every level: a looping path, with two "next" triggers, a signal, a person on
    // the track and the end station along its first side.
    static void Level()
    {
        EditorPathScript path = Add<EditorPathScript>("Path");
        // Eight waypoints run along y 0 from x 100 to 500, up to y 50, back to x 0 and down to the
        // origin, so the track closes on the train's start at x 0.
        foreach ((int x, int y) in new[] { (100, 0), (200, 0), (300, 0), (400, 0), (500, 0), (500, 50), (0, 50), (0, 0) })
        {
            GameObject waypoint = Make("Waypoint", path.gameObject);
            waypoint.transform.position = new Vector3(x, y, 0);
            path.path_Objs.Add(waypoint.transform);
        }

        // With the train 4 wide and a next trigger 2 wide, they overlap while their centres are
        // under 3 apart, so while the train is between x 247 and 253.
        GameObject train = Solid("Train", 0, 4);
        MoveOnPathScript move = train.AddComponent<MoveOnPathScript>();
        PlayerController player = train.AddComponent<PlayerController>();
        move.pahtName = "Path";
        // Both triggers share the name and the tag "next", one at 250 and one at 280.
        Solid("next", 250, 2).tag = "next";
        Solid("next", 280, 2).tag = "next";
        // The signal is 20 wide, so the train is inside it while its centre is between 308 and
        // 332, both ends excluded.
        Signal(Solid("signal", 320, 20), "Red", "Yellow", "Green");
        // The person is 4 wide, so the train touches him between 366 and 374.
        GameObject man = Solid("Man", 370, 4);
        man.tag = "ManOnTrack";
        man.AddComponent<Animator>();
        for (int i = 0; i < 4; i++) Make("Body", man);
        // The Spared image starts hidden under the man and is listed only once it is activated.
        Add<Image>("Spared", man, false).sprite = new Sprite { name = "spared" };
        // The station is 20 wide, so the train is inside it between 408 and 432. On the return
        // side at y 50 nothing overlaps, because the y gap of 50 is more than the half-heights of
        // 5 each allow.
        GameObject end = Solid("Station", 420, 20);
        end.tag = "end";
        Make("Platform", end);
        // Only Red starts lit here too. The order only decides which lamp is the first child of
        // Lamps, and for the station that is Green.
        Signal(end, "Green", "Red", "Yellow");

        player.LevelText = Label("LevelText", "");
        player.SpeedLimitText = Label("SpeedLimitText", "0");
        player.SpeedText = Label("SpeedText", "0");
        player.textHolder = Make("TextHolder");
        player.ScreanText = Label("ScreanText", "", player.textHolder);
        // The speed display and the mover share one slider, and the throttle is a second one. Both
        // run from 0 to 15.
        player.slider = move.slider = Add<Slider>("Speed");
        move.slider1 = Add<Slider>("Throttle");
        move.slider.maxValue = move.slider1.maxValue = 15;
        move.slider1handle = Add<RectTransform>("Handle", move.slider1.gameObject).gameObject;
        // A clip length of 0 with loop on keeps the engine sound, and likewise the brake, playing
        // until stopped. The horn instead counts as playing for 3 s of real time after each Play.
        player.TrainRunning = Sound("EngineSound", train, 0, true);
        player.TrainRunning.Play();
        player.TrainHorn = Sound("HornSound", train, 3, false);
        move.TrainBreak = Sound("BrakeSound", train, 0, true);
        // Both banners start hidden.
        player.GOobj = Label("GameOver", "Game Over", null, false).gameObject;
        player.GCobj = Label("Complete", "Level Complete", null, false).gameObject;
        Wire("Home", null, player.HomeBtn);
        Wire("Horn", null, player.HornBtn);
        Wire("Brake", null, move.BreakBtn);
        // Each tutorial is a hidden panel named Tutorial with a Close child. The four Close
        // buttons are told apart only by handler names such as instructionsClose.
        player.instructionsPanel = Tutorial("Drive with the throttle and keep to the speed limit", player.instructionsClose);
        player.instructionsSignalPanel = Tutorial("Wait at a red signal until it turns green", player.instructionsSignalClose);
        player.instructionsStopPanel = Tutorial("Stop inside the station", player.instructionsStopClose);
        player.instructionsHornPanel = Tutorial("Sound the horn to warn the person on the track", player.instructionsHornClose);
    }

    // Its lights under a child "Lamps", in the order given; only red is on at the start.
    static void Signal(GameObject signal, params string[] order)
    {
        GameObject lamps = Make("Lamps", signal);
        // Lamps are named after the signal and the colour, as "signal Red" or "Station Green",
        // which is what GameObject.Find is given. A repeated colour makes ToDictionary throw, and
        // a missing one makes the lookups below throw.
        Dictionary<string, GameObject> lights = order.ToDictionary(n => n, n => Add<Image>(signal.name + " " + n, lamps, n == "Red").gameObject);
        // Every lamp gets the sprite name "light", so Show tells lamps apart only by object name.
        foreach (GameObject light in lights.Values) light.GetComponent<Image>().sprite = new Sprite { name = "light" };
        SignalScript script = signal.AddComponent<SignalScript>();
        script.redLight = lights["Red"];
        script.yellowLight = lights["Yellow"];
        script.greenLight = lights["Green"];
    }

    /// <summary>
    /// A child is attached before SetActive. An active child of an inactive parent still counts as
    /// inactive through activeInHierarchy.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject made = new GameObject(name);
        if (parent != null) made.transform.parent = parent.transform;
        made.SetActive(active);
        return made;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    static GameObject Solid(string name, float x, float size)
    {
        GameObject solid = Make(name);
        solid.transform.position = new Vector3(x, 0, 0);
        // Every solid is 10 high and 10 deep, so along the first side, where all sit at y 0,
        // overlap depends on x alone.
        solid.AddComponent<Collider>().size = new Vector3(size, 10, 10);
        return solid;
    }

    static Text Label(string name, string text, GameObject parent = null, bool active = true)
    {
        Text label = Add<Text>(name, parent, active);
        label.text = text;
        return label;
    }

    static Button Wire(string name, GameObject parent, Action handler)
    {
        Button button = Add<Button>(name, parent);
        // A second button wired to a method of the same name replaces the first, leaving only the
        // newer one pressable.
        buttons[handler.Method.Name] = (button, handler);
        return button;
    }

    static GameObject Tutorial(string text, Action close)
    {
        GameObject panel = Label("Tutorial", text, null, false).gameObject;
        Wire("Close", panel, close);
        return panel;
    }

    static AudioSource Sound(string name, GameObject on, float clipLength, bool loop)
    {
        // The sound is a child of the given object, so Show lists it only while that object is
        // active.
        AudioSource sound = Add<AudioSource>(name, on);
        sound.clipLength = clipLength;
        sound.loop = loop;
        return sound;
    }
}
