// The console player: does the engine's part for the scripts in src/ on the Unity stand-in. It
// keeps the ad and share objects across loads, builds each scene's objects, runs the frames and
// turns the steps of its command line into taps, keys and messages.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Frames per game second: a second of frames is this many, and each frame adds timeScale divided
/// by it to Time.time, so at timeScale 1 sixty frames advance game time by exactly 1.
/// </summary>
public static class Player {
    const int FramesPerSecond = 60;
    /// <summary>
    /// Index order is shared with flags, so flags[i] is the texture named teams[i] + " flag"; the
    /// tests read this array to name an expected flag.
    /// </summary>
    public static readonly string[] teams = { "Eagles", "Lions", "Bears", "Wolves", "Sharks", "Tigers", "Falcons", "Panthers" };
    /// <summary>
    /// Built once when the class is first used, so every scene and every restart hands the same
    /// Texture2D objects to its flag components.
    /// </summary>
    static readonly Texture2D[] flags = teams.Select(team => Texture(team + " flag")).ToArray();
    /// <summary>
    /// Components that have had Start; since each load builds new components, each scene's
    /// components get their own Start on their first shown frame.
    /// </summary>
    static readonly HashSet<Component> started = new HashSet<Component>();
    /// <summary>
    /// Buttons built in the current scene; Load resets it and Button uses it to stack each new
    /// button 40 pixels below the last.
    /// </summary>
    static int buttons;

    public static void Main(string[] args) {
        // The platform flag counts only as the first argument and is then skipped, so it never
        // runs as a step.
        bool android = args.Length > 0 && args[0] == "--android";
        Start(android);
        foreach (string step in args.Skip(android ? 1 : 0)) {
            // Once a script has called Application.Quit, no later step runs.
            if (Application.hasQuit) break;
            Step(step);
        }
    }

    // A new engine: the kept objects, then splash, and a second of frames.
    public static void Start(bool android) {
        // Clears the static engine state so a second Start, as each test run makes, begins with no
        // objects, coroutines or stored values, as on a first run.
        GameObject.all.Clear();
        MonoBehaviour.coroutines.Clear();
        PlayerPrefs.DeleteAll();
        Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
        Application.hasQuit = false;
        // The timeScale setter prints a line, so it is set only when an earlier run left it
        // changed, for example paused at 0.
        if (Time.timeScale != 1) Time.timeScale = 1;
        // These objects exist before splash and are registered as kept, so Load leaves them in
        // place.
        Kept("AdmobBannerPersistent").AddComponent<AdmobBannerPersistent>();
        Kept("Ads_buddiz").AddComponent<Ads_buddiz>();
        Kept("Share_game").AddComponent<Share_game>();
        // LoadLevel only records the name; Frames builds splash at the end of the first frame
        // below.
        Application.LoadLevel("splash");
        Second();
    }

    // key=N, Escape, Object.method, or a tap on the shown object NAME; then a second of frames.
    public static void Step(string step) {
        // Only the first '=' and first '.' count, and '=' is tested first, so "a.b=1" stores key
        // "a.b"; a step starting with '=' falls through to the object cases, and a value that is
        // not an integer makes int.Parse throw.
        int equals = step.IndexOf('='), dot = step.IndexOf('.');
        if (equals > 0) PlayerPrefs.SetInt(step.Substring(0, equals), int.Parse(step.Substring(equals + 1)));
        else if (step == "Escape") {
            // The key is down for exactly one frame, so GetKeyDown is true in only one Update.
            Input.keyDown = KeyCode.Escape;
            Frames(1);
            Input.keyDown = KeyCode.None;
        }
        else {
            // The name is the text before the first dot, as in "Result.winner"; Find sees only
            // shown objects, so a button inside a hidden window cannot be reached.
            GameObject target = GameObject.Find(dot > 0 ? step.Substring(0, dot) : step);
            // A missing object is only reported; the second of frames still runs.
            if (target == null) System.Console.WriteLine("no shown object in " + step);
            else if (dot > 0) target.SendMessage(step.Substring(dot + 1));
            else if (Application.platform == RuntimePlatform.Android) {
                // A tap hits the middle of the button's inset: the third button of a scene, at (0,
                // 80, 100, 30), is tapped at (50, 95). An object with no GUITexture throws here.
                Vector2 at = target.GetComponent<GUITexture>().pixelInset.center;
                TouchScreen(at, at);
            }
            else foreach (string mouse in new[] { "OnMouseEnter", "OnMouseUp", "OnMouseExit" }) target.SendMessage(mouse);
        }
        Second();
    }

    // A touch that begins at one place and ends, a frame later, at another.
    public static void TouchScreen(Vector2 from, Vector2 to) {
        // Each phase lasts one frame and the array is replaced, so Update sees Began, then Ended,
        // then no touch.
        Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = from } };
        Frames(1);
        Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = to } };
        Frames(1);
        Input.touches = new Touch[0];
    }

    // A second of frames, and on while game time runs and a coroutine still waits.
    static void Second() {
        Frames(FramesPerSecond);
        while (MonoBehaviour.coroutines.Count > 0 && Time.timeScale > 0) Frames(1);
    }

    // Start once and Update on the shown objects, coroutines, then a pending level load.
    static void Frames(int count) {
        for (int i = 0; i < count; i++) {
            // A snapshot taken at the frame's start: objects created or shown by this frame's
            // calls are first started and updated next frame, and hidden objects' components get
            // neither call.
            List<Component> shown = GameObject.all.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
            // Every newly shown component gets Start before any component gets Update in this
            // frame.
            foreach (Component c in shown) if (started.Add(c)) Call(c, "Start");
            foreach (Component c in shown) Call(c, "Update");
            Time.time += Time.timeScale / FramesPerSecond;
            // Runs after time advances, so a coroutine started in this frame's Update with yield
            // null, or a wait no longer than one frame, goes on later in the same frame.
            MonoBehaviour.RunCoroutines();
            // Any frames left in count run on the new scene.
            if (Application.levelToLoad != null) Load(Application.levelToLoad);
        }
    }

    static void Call(Component c, string method) {
        // GetMethod with these arguments finds only public parameterless methods, so a component
        // without a public Start or Update is skipped; the return value is dropped.
        c.GetType().GetMethod(method, System.Type.EmptyTypes)?.Invoke(c, null);
    }

    static void Load(string level) {
        // Cleared first, so the same level is not loaded again next frame, while a LoadLevel made
        // later is still seen.
        Application.levelToLoad = null;
        // The ad and share objects survive; coroutines of removed objects are dropped by the next
        // RunCoroutines.
        GameObject.all.RemoveAll(o => !UnityEngine.Object.IsKept(o));
        Application.loadedLevelName = level;
        // The tests cut the output at this line to look at one visit of a level.
        System.Console.WriteLine("level " + level);
        buttons = 0;
        Build(level);
    }

    static void Build(string level) {
        // Every level but splash gets a hidden Loading window, handed to its buttons.
        GameObject loading = level == "splash" ? null : Window("Loading");
        switch (level) {
        case "splash":
            new GameObject("splash").AddComponent<splash>();
            break;
        case "mainmenu":
            // The slide buttons are children of mainmenu, with paths like
            // "mainmenu/abtn_QuickPlay", which Find still reaches by the bare name; they share its
            // AudioSource as the swipe sound.
            GameObject help = Window("Help"), menu = new GameObject("mainmenu");
            AudioSource swipe = menu.AddComponent<AudioSource>();
            foreach (var (name, btn) in new[] { ("abtn_QuickPlay", Status.Quick_Match), ("abtn_tournament", Status.Tournament), ("abtn_setting", Status.Setting) }) {
                mainmenu slide = Menu(name, btn, loading, help, menu);
                slide.gameObject.AddComponent<Animation>();
                slide.as_swipe = swipe;
            }
            // These have no parent and are named after their Status value, which is also the step
            // that taps them.
            foreach (Status btn in new[] { Status.Play_quick_match, Status.Play_tounament, Status.New_tounament, Status.Rating, Status.MoreGames, Status.Helps, Status.Share })
                Menu(btn.ToString(), btn, loading, help, null);
            break;
        case "setting":
        case "shop_football":
            Menu("Back", Status.Back, loading, null, null);
            break;
        case "Quickplay":
            foreach (Statuss btn in new[] { Statuss.Play_quick_match, Statuss.Play_Qmatch, Statuss.Back }) Play(btn, loading);
            Flag("PlayerTeam", true);
            Flag("OpponentTeam", false);
            break;
        case "tounament_1":
            foreach (Statuss btn in new[] { Statuss.Play_Status, Statuss.Back }) Play(btn, loading);
            Flag("PlayerTeam", true);
            break;
        case "tounament_2":
            // These flags take a GUITexture before their component, and use flag_tounament_set
            // rather than the flag component that Flag builds.
            foreach (var (name, player) in new[] { ("PlayerFlag", true), ("OpponentFlag", false) }) {
                GameObject go = new GameObject(name);
                go.AddComponent<GUITexture>();
                flag_tounament_set set = go.AddComponent<flag_tounament_set>();
                set.is_player_team = player;
                set.Flag = flags;
            }
            foreach (Statuss btn in new[] { Statuss.Play_Tmatch, Statuss.New_tounament, Statuss.Back }) Play(btn, loading);
            break;
        case "Basket_Match":
            GameObject song = new GameObject("Music");
            AudioSource music = song.AddComponent<AudioSource>();
            song.AddComponent<music>();
            GUITexture playerTeam = Flag("PlayerTeam", true), opponentTeam = Flag("OpponentTeam", false);
            GameObject pauseWindow = Window("PauseWindow"), gameOver = Window("GameOver");
            // Pause has no parent, so it stays findable; the others sit in hidden windows.
            // Mainmenu is built twice, and the step "Mainmenu" finds whichever is shown, the
            // PauseWindow one first if both are.
            Pause(statuss.Pause, null, pauseWindow, music);
            Pause(statuss.Resume, pauseWindow, pauseWindow, music);
            Pause(statuss.Mainmenu, pauseWindow, pauseWindow, music);
            // Named Result, so steps such as "Result.winner" message next_haf.
            next_haf result = new GameObject("Result").AddComponent<next_haf>();
            result.next_btn = Pause(statuss.Next, gameOver, gameOver, music);
            Pause(statuss.Next_half, gameOver, gameOver, music);
            result.replay_btn = Pause(statuss.Replay, gameOver, gameOver, music);
            Pause(statuss.Mainmenu, gameOver, gameOver, music);
            result.flag_player = playerTeam;
            result.flag_opponent = opponentTeam;
            result.flag_texture = flags;
            result.name_flag = teams;
            result.text_status = result.gameObject.AddComponent<GUIText>();
            result.gameover_window = gameOver;
            break;
        }
    }

    static GameObject Kept(string name) {
        GameObject go = new GameObject(name);
        // Registering the object is what makes Load keep it.
        UnityEngine.Object.DontDestroyOnLoad(go);
        return go;
    }

    static GameObject Window(string name) {
        return new GameObject(name, null, false);
    }

    static Texture2D Texture(string name) {
        // The name is what GUITexture.texture prints when the texture is set.
        return new Texture2D { name = name };
    }

    // A button in its own place on screen, with its click sound.
    static GameObject Button(string name, GameObject parent) {
        GameObject go = new GameObject(name, parent);
        // Each button is 30 pixels high at y = 40 times its place in the scene, so the third
        // (buttons is 2 before the increment) covers y 80 to 110 and insets never overlap.
        go.AddComponent<GUITexture>().pixelInset = new Rect(0, 40 * buttons++, 100, 30);
        // Menu, Play and Pause read this back through audio as the click sound, so it must be
        // added here.
        go.AddComponent<AudioSource>();
        return go;
    }

    static mainmenu Menu(string name, Status btn, GameObject loading, GameObject help, GameObject parent) {
        mainmenu b = Button(name, parent).AddComponent<mainmenu>();
        b.btn = btn;
        b.normal_texture = Texture(name + " normal");
        b.selectr_texture = Texture(name + " selected");
        b.as_click = b.audio;
        b.Loaing_window = loading;
        b.Help_window = help;
        return b;
    }

    static void Play(Statuss btn, GameObject loading) {
        play_Match b = Button(btn.ToString(), null).AddComponent<play_Match>();
        b.btn = btn;
        b.normal_texture = Texture(btn + " normal");
        b.selectr_texture = Texture(btn + " selected");
        b.btn_sound = b.audio;
        b.Loaing_window = loading;
    }

    static GameObject Pause(statuss btn, GameObject parent, GameObject window, AudioSource music) {
        pause b = Button(btn.ToString(), parent).AddComponent<pause>();
        b.btn = btn;
        b.normal_texture = Texture(btn + " normal");
        b.selectr_texture = Texture(btn + " selected");
        b.btn_sound = b.audio;
        b.as_Music = music;
        b.window_owned = window;
        return b.gameObject;
    }

    static GUITexture Flag(string name, bool player) {
        GameObject go = new GameObject(name);
        flag f = go.AddComponent<flag>();
        f.is_player_team = player;
        f.Flag = flags;
        f.name_ = teams;
        f.text_gui = go.AddComponent<GUIText>();
        return go.AddComponent<GUITexture>();
    }
}
