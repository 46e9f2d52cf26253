// The engine's part of the game, played without Unity: builds each scene's objects as the scene
// would hold them, runs frames at a fixed step, and turns a player's typed commands into mouse
// input, or touch input as on Android. Everything a player would see or hear is written as a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public class GameHost
{
    /// <summary>
    /// Seconds per frame, also given to Time.deltaTime; "wait 1" runs Math.Round(1 / 0.02) = 50
    /// frames.
    /// </summary>
    public const float FrameStep = 0.02f;
    /// <summary>How far, in pixels, a drag moves in one frame.</summary>
    const float DragStep = 8;

    /// <summary>
    /// Chooses touch or mouse input for every frame of this host, and sets whether
    /// Application.platform reports Android.
    /// </summary>
    readonly bool touch;
    readonly TextWriter output;
    /// <summary>
    /// Behaviours whose Start has already run in the current scene; Load empties it so the next
    /// scene's behaviours get Start again.
    /// </summary>
    readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
    /// <summary>The scene's UI buttons and what a tap on each calls, as Unity's UI would.</summary>
    readonly Dictionary<GameObject, Action> uiButtons = new Dictionary<GameObject, Action>();
    /// <summary>
    /// Whether the pointer was down on the previous frame, so a mouse press counts only on the
    /// frame it goes from up to down.
    /// </summary>
    bool held;
    /// <summary>The engine is one per process, so one game plays at a time: the last one started.</summary>
    static GameHost current;

    /// <summary>
    /// Every printed line in order, engine log messages included; the same lines also go to the
    /// output writer when there is one.
    /// </summary>
    public List<string> Log { get; } = new List<string>();

    static GameHost()
    {
        // Subscribed once per process; each engine log message goes to whichever host was built
        // last, so an older host's Log stops growing once a newer one exists.
        Application.logMessageReceived += (message, stackTrace, type) => current.Print(message);
    }

    public GameHost(bool touch, int width, int height, TextWriter output)
    {
        // Platform, screen size and frame step are all set before Load, because AddComponent runs
        // each script's Awake while the scene is being built.
        this.touch = touch;
        this.output = output;
        Application.platform = touch ? RuntimePlatform.Android : RuntimePlatform.WindowsEditor;
        Application.quitRequested = false;
        // Set before Load so the log lines of Home's scripts land in this host's Log.
        current = this;
        Screen.width = width;
        Screen.height = height;
        Time.deltaTime = FrameStep;
        Load("Home");
        // One idle frame with the pointer up at the origin runs Start and the first Update of
        // every Home script.
        Frame(new Vector3(), false, null);
    }

    /// <summary>Plays one command: tap X Y, drag X1 Y1 X2 Y2, escape, wait SECONDS or show.</summary>
    public void Run(string command)
    {
        // A null separator list splits on any whitespace, and RemoveEmptyEntries makes a blank
        // line give no words, so FirstOrDefault is null and nothing runs.
        string[] words = command.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // Every word after the first must be a number in invariant form; "drag 100 200 140 230"
        // gives n = {100, 200, 140, 230}.
        float[] n = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
        switch (words.FirstOrDefault())
        {
            case "tap":
                // A tap is two frames at the same point: down, then up.
                Press(new Vector3(n[0], n[1], 0));
                Release(new Vector3(n[0], n[1], 0));
                break;
            case "drag":
                Vector3 from = new Vector3(n[0], n[1], 0), to = new Vector3(n[2], n[3], 0);
                // One moved frame per DragStep pixels, rounded up and at least one; from (100,200)
                // to (140,230) is 50 pixels, 50 / 8 = 6.25, so 7 steps.
                int steps = Math.Max(1, (int)Math.Ceiling(Math.Sqrt(Vector3.SqrMagnitude(to - from)) / DragStep));
                Press(from);
                // Stops early once a frame has asked the game to quit.
                for (int i = 1; i <= steps && !Application.quitRequested; i++)
                {
                    float t = (float)i / steps;
                    // Point i lies i/steps of the way along, so the last moved frame lands exactly
                    // on the end point.
                    Frame(new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, 0), true, TouchPhase.Moved);
                }
                Release(to);
                break;
            case "escape":
                // The pointer stays where it was and is up; Escape is the pressed key for this one
                // frame only, since the next frame passes KeyCode.None.
                Frame(Input.mousePosition, false, null, KeyCode.Escape);
                break;
            case "wait":
                // Rounded to whole frames: 0.5 seconds is 25 frames; a wait shorter than half a
                // frame runs none.
                double frames = Math.Round(n[0] / FrameStep);
                for (int i = 0; i < frames && !Application.quitRequested; i++) Frame(Input.mousePosition, false, null);
                break;
            case "show":
                Show();
                break;
            case null:
                break;
            default:
                // No frame runs for an unknown command.
                Print("unknown command: " + command);
                break;
        }
    }

    void Press(Vector3 point)
    {
        Frame(point, true, TouchPhase.Began);
    }

    void Release(Vector3 point)
    {
        // Skipped once a quit was asked for, so no frame runs after the game quits.
        if (!Application.quitRequested) Frame(point, false, TouchPhase.Ended);
    }

    /// <summary>Runs one frame with the given pointer, then loads the level asked for.</summary>
    void Frame(Vector3 point, bool down, TouchPhase? phase, KeyCode key = KeyCode.None)
    {
        // A touch press is only the Began frame; a mouse press is down now and not held before, so
        // the moved frames of a drag never click UI again.
        bool pressed = touch ? phase == TouchPhase.Began : down && !held;
        held = down;
        Input.mousePosition = point;
        // In touch mode the mouse button always reads up.
        Input.SetMouseButton(!touch && down);
        // Only frames given a phase carry a touch; wait, escape and reload frames give touchCount
        // 0.
        Input.touches = touch && phase != null ? new[] { new Touch { phase = phase.Value, position = point } } : new Touch[0];
        Input.keyPressed = key;
        // UI buttons act before any script's Update in the same frame.
        if (pressed) ClickUI(point);
        // A snapshot of behaviours on active objects; anything added during this frame's Start or
        // Update waits for the next frame.
        MonoBehaviour[] behaviours = Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToArray();
        foreach (MonoBehaviour b in behaviours)
        {
            // All new behaviours get Start before any behaviour gets this frame's Update;
            // started.Add is false for those already started.
            if (started.Add(b)) Call(b, "Start");
        }
        foreach (MonoBehaviour b in behaviours)
        {
            // Checked again because an earlier Start or Update may have destroyed the behaviour or
            // made its object inactive.
            if (b && b.gameObject.activeInHierarchy) Call(b, "Update");
        }
        // A scene change asked for during the frame is applied only after the whole frame has run,
        // and not at all after a quit.
        if (Application.levelToLoad != null && !Application.quitRequested)
        {
            Load(Application.levelToLoad);
            // The new scene gets one frame at once with the same pointer, so its Start runs now;
            // down equals held there, so the press cannot click the new scene's UI.
            Frame(point, held, null);
        }
    }

    void Call(MonoBehaviour b, string method)
    {
        try
        {
            // SendMessage invokes by reflection, so an exception thrown by Start or Update arrives
            // wrapped, and its inner exception is what gets printed.
            b.SendMessage(method);
        }
        catch (TargetInvocationException e)
        {
            // As in Unity, an exception is logged and the game goes on.
            Print("exception in " + b.GetType().Name + "." + method + ": " + e.InnerException);
        }
    }

    void ClickUI(Vector3 point)
    {
        Action click;
        // The pixel point goes through the main camera into world space; only the collider found
        // here, and only if it is a key of uiButtons, acts.
        Collider2D hit = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(point));
        if (hit && uiButtons.TryGetValue(hit.gameObject, out click)) click();
    }

    void Show()
    {
        // Every active object of the scene, in the order the live objects were created, with its
        // tag, position and sprite name if it has one.
        foreach (GameObject g in Resources.FindObjectsOfTypeAll<GameObject>().Where(g => g.activeInHierarchy))
        {
            SpriteRenderer r = g.GetComponent<SpriteRenderer>();
            Print(g.name + " [" + g.tag + "] " + g.transform.position + (r && r.sprite ? " sprite " + r.sprite.name : ""));
        }
        Print("camera rect " + Camera.main.rect);
    }

    void Print(string line)
    {
        Log.Add(line);
        // With no writer the lines are only kept in Log.
        output?.WriteLine(line);
    }

    void Load(string scene)
    {
        // FindObjectsOfTypeAll returns an array, so destroying objects while looping does not
        // disturb the loop; children are destroyed along with their parents.
        foreach (GameObject g in Resources.FindObjectsOfTypeAll<GameObject>()) Object.Destroy(g);
        started.Clear();
        uiButtons.Clear();
        // Cleared so Frame does not load the same scene again.
        Application.levelToLoad = null;
        Application.loadedLevelName = scene;
        Print("scene " + scene);
        // Every scene gets its camera first; an unknown scene name gets only the camera.
        MakeCamera();
        switch (scene)
        {
            case "Home":
                BuildHome();
                break;
            case "Settings":
                BuildSettings();
                break;
            case "PuzzleOne":
                // The three vectors are where AnsOne, AnsTwo and AnsThree are placed, at z = -1.
                BuildPuzzle(false, new Vector3(-0.86f, 2.15f, -1), new Vector3(4.92f, 1.47f, -1), new Vector3(0.92f, -1.88f, -1));
                break;
            case "PuzzleThree":
                BuildPuzzle(true, new Vector3(-4.9f, 2, -1), new Vector3(0, 2, -1), new Vector3(4.9f, 2, -1));
                break;
        }
    }

    void BuildHome()
    {
        Make("MainMenu").AddComponent<MainMenu>();
        Rater rater = Make("Rater").AddComponent<Rater>();
        Make("AdmobAds").AddComponent<AdmobAds>();
        Make("FireBaseNotification").AddComponent<FireBaseNotification>();
        Make("GamePromoScript").AddComponent<GamePromoScript>();
        Make("ExitScript").AddComponent<ExitScript>();
        // Play is 3 by 1.5 units; the other buttons take the default 2 by 1.
        Button("Play", 0, 0, 3, 1.5f);
        Button("Rate", -6, -3.5f);
        Button("MoreGames", -2, -3.5f);
        Button("Settings", 2, -3.5f);
        Button("Birds", 6, -3.5f);
        // Game1 to Game4 sit at x = -6, -2, 2 and 6.
        for (int i = 0; i < 4; i++) Button("Game" + (i + 1), -6 + 4 * i, 3.5f);
        // A second object named Rater, a child of Canvas, so the path "Canvas/Rater" finds it
        // while the name Rater alone finds the script's object made first.
        GameObject prompt = Make("Rater", Make("Canvas").transform);
        // The method group becomes an Action bound to this Rater instance, and ClickUI calls it
        // when this button is tapped.
        uiButtons[Button("RateIt", -2, -1.5f, parent: prompt.transform)] = rater.btnRatingRateIt;
        uiButtons[Button("RemindMeLater", 2, -1.5f, parent: prompt.transform)] = rater.btnRatingRemindMeLater;
    }

    void BuildSettings()
    {
        Make("MainMenu").AddComponent<MainMenu>();
        Make("MoreGames").AddComponent<MoreGames>();
        Make("ExitScript").AddComponent<ExitScript>();
        Button("Home", -7, 4);
        Button("PuzzleOne", -2, 0);
        Button("PuzzleThree", 2, 0);
        Button("KidsMaths", -6, -3.5f);
        Button("LearnVehiclesForKids", -2, -3.5f);
        Button("123Numbers", 2, -3.5f);
        Button("Fruits", 6, -3.5f);
    }

    /// <summary>A puzzle scene; its pictures are placed by the puzzle script's Start.</summary>
    void BuildPuzzle(bool three, params Vector3[] outlines)
    {
        // Both puzzles put every script on this one object; the two script types share field names
        // but no common type, so dynamic binds the fields at run time.
        GameObject game = Make("Game");
        // The answer script comes first: the question script's Awake looks it up.
        dynamic answers = three ? game.AddComponent<AnsThreeScript>() : (object)game.AddComponent<AnsScript>();
        game.AddComponent<AudioSource>();
        dynamic questions = three ? game.AddComponent<QueThreeScript>() : (object)game.AddComponent<QueScript>();
        GameObject[] que = new GameObject[3], ans = new GameObject[3];
        string[] number = { "One", "Two", "Three" };
        for (int i = 0; i < 3; i++)
        {
            que[i] = Make("Que" + number[i]);
            que[i].AddComponent<SpriteRenderer>();
            // The 3D box, 2 by 2 by 0.2 units, is what Physics.Raycast tests, unlike the 2D
            // colliders of the buttons.
            que[i].AddComponent<BoxCollider>().size = new Vector3(2, 2, 0.2f);
            que[i].AddComponent<Animation>();
            ans[i] = Make("Ans" + number[i]);
            ans[i].transform.position = outlines[i];
            ans[i].AddComponent<SpriteRenderer>();
        }
        // Fields are set after AddComponent has already run Awake, so scripts can rely on them
        // only from Start on, which runs on the next frame.
        Wire(questions, que, ans);
        if (three) Wire(answers, que, ans);
        GameObject shield = Make("Shield");
        Make("ShieldAnimation", shield.transform).AddComponent<Animator>();
        // A field that a script lacks throws a binder exception here, at run time rather than at
        // compile time.
        questions.Shield = shield;
        questions.PS1 = Make("PS1");
        // Clips carry only a name, which is what the Animation stub writes when one is played.
        questions.ansClip1 = new AnimationClip { name = "AnsClip1" };
        questions.ansClip2 = new AnimationClip { name = "AnsClip2" };
        questions.ansClip3 = new AnimationClip { name = "AnsClip3" };
        questions.SmallClappingAudio = new AudioClip { name = "SmallClapping" };
        Make("ExitScript").AddComponent<ExitScript>();
        Make("MainMenu").AddComponent<MainMenu>();
        Button("Home", -7.5f, 4.2f, 1.5f);
    }

    /// <summary>
    /// Assigns the six objects to fields of these names on either script type.
    /// </summary>
    static void Wire(dynamic script, GameObject[] que, GameObject[] ans)
    {
        script.QueOne = que[0];
        script.QueTwo = que[1];
        script.QueThree = que[2];
        script.AnsOne = ans[0];
        script.AnsTwo = ans[1];
        script.AnsThree = ans[2];
    }

    void MakeCamera()
    {
        GameObject camera = Make("Main Camera");
        camera.tag = "MainCamera";
        // The camera sits at z = -10.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<ControllingCameraAspectScript>();
    }

    /// <summary>
    /// Creating the GameObject registers it in the scene; a null parent leaves it at the root.
    /// </summary>
    static GameObject Make(string name, Transform parent = null)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        return g;
    }

    /// <summary>A 2D button, w by h world units, centred at (x, y).</summary>
    static GameObject Button(string name, float x, float y, float w = 2, float h = 1, Transform parent = null)
    {
        GameObject g = Make(name, parent);
        g.transform.position = new Vector3(x, y, 0);
        g.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        return g;
    }
}
