// The example host: does Unity's part for the scripts in src/. It builds a scene in code, plays a first
// frame, then plays the commands typed on standard input and prints what changed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using SWS;

/// <summary>
/// Plays the scripts in simulated frames. Each command that plays ends with at least one frame,
/// after which only objects and GUI output whose description changed are printed.
/// </summary>
public static class Program
{
    /// <summary>
    /// Passed to Application.PlayFrame as Time.deltaTime, so 60 frames make one second: "wait 60"
    /// advances tweens and timers by one second.
    /// </summary>
    const float frameTime = 1 / 60f;
    /// <summary>
    /// Name of the scene last built, kept so a request for scene 0 can rebuild the same scene.
    /// </summary>
    static string current;
    /// <summary>
    /// Last description printed for each object name, so objects with the same name share an entry.
    /// Load does not clear it, so after a rebuild only objects whose description differs from
    /// before are printed again.
    /// </summary>
    static readonly Dictionary<string, string> printed = new Dictionary<string, string>();
    static string drawn = "";

    public static void Main(string[] args)
    {
        // Load runs only when exactly one argument is given. A wrong count or an unknown scene
        // name prints the usage and ends.
        if (args.Length != 1 || !Load(args[0]))
        {
            Console.WriteLine("usage: dotnet run --project example -- menu|oldmenu|demo");
            return;
        }
        string line;
        // ReadLine gives null at the end of input, which ends the program.
        while ((line = Console.ReadLine()) != null)
            Execute(line);
    }

    // Builds the scene afresh and plays its first frame; false for an unknown scene.
    public static bool Load(string scene)
    {
        // GameObject's constructor adds each new object to Application.scene, so the old objects
        // and tweens must go first or both scenes would play together.
        Application.ClearScene();
        switch (scene)
        {
            case "menu": BuildMenu(); break;
            case "oldmenu": BuildOldMenu(); break;
            case "demo": BuildDemo(); break;
            default: return false;
        }
        // current is set before the first frame, so a scene 0 request made during that frame
        // rebuilds this scene. That frame runs Start on the components of shown objects.
        current = scene;
        Frames(1);
        return true;
    }

    // Type.Method [arg], press KEY, hold KEY N or wait N.
    public static void Execute(string line)
    {
        // Splits into the command word and the rest, which may hold spaces:
        // "CameraInputDemo.ShowInformation Hi there" gives the argument "Hi there".
        string[] words = line.Trim().Split(' ', 2);
        try
        {
            if (words[0] == "press")
            {
                // keysDown is emptied at the end of each frame, so the key reads as down for
                // exactly one frame. An unknown key name makes Enum.Parse throw, and the catch
                // below prints it.
                Input.keysDown.Add(Enum.Parse<KeyCode>(words[1]));
                Frames(1);
            }
            else if (words[0] == "hold")
            {
                // "hold LeftArrow 30" keeps the key held for 30 frames, then releases it.
                string[] keyAndFrames = words[1].Split(' ');
                KeyCode key = Enum.Parse<KeyCode>(keyAndFrames[0]);
                Input.keysHeld.Add(key);
                Frames(int.Parse(keyAndFrames[1]));
                Input.keysHeld.Remove(key);
            }
            else if (words[0] == "wait")
                Frames(int.Parse(words[1]));
            else if (words[0].Contains('.'))
                Call(words[0].Split('.'), words.Length > 1 ? words[1] : null);
            else
                Console.WriteLine("Unknown command: " + line);
        }
        catch (Exception e)
        {
            // Reflection wraps a script's exception in TargetInvocationException, so the inner
            // message is printed when there is one.
            Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
        }
    }

    // Calls a public method on the scene's component of that type, as a button or callback would.
    static void Call(string[] typeAndMethod, string arg)
    {
        // Takes the first type with that simple name in the assembly that defines Store.
        Type type = typeof(Store).Assembly.GetTypes().FirstOrDefault(t => t.Name == typeAndMethod[0]);
        // FindObjectOfType skips hidden objects, so a component on an object hidden at the time
        // counts as missing.
        UnityEngine.Object target = type == null ? null : UnityEngine.Object.FindObjectOfType(type);
        // The method name must match exactly, case included. An overloaded name makes GetMethod
        // throw AmbiguousMatchException, which Execute prints.
        MethodInfo method = type?.GetMethod(typeAndMethod[1]);
        if (target == null || method == null)
        {
            Console.WriteLine("No " + string.Join(".", typeAndMethod) + " in this scene");
            return;
        }
        // A parameterless method gets no arguments. Otherwise one argument is passed: an int when
        // the text parses, as 3 for "LevelSelected 3"; else the text itself; or null when none was
        // typed.
        method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { int.TryParse(arg, out int n) ? n : arg });
        // One frame after the call lets Update and OnGUI react and prints what changed.
        Frames(1);
    }

    // Plays the frames, loads a scene asked for after its frame, then prints what changed.
    static void Frames(int count)
    {
        // At least one frame is played, so "wait 0" acts as "wait 1".
        for (int i = 0; i < Math.Max(1, count); i++)
        {
            Application.PlayFrame(frameTime);
            int level = Application.requestedLevel;
            Application.requestedLevel = -1;
            // Scene 0 rebuilds the current scene. Load plays and prints its own first frame, so
            // this command's remaining frames are dropped and nothing more is printed here.
            if (level == 0)
            {
                Console.WriteLine("Scene 0 asked for: " + current + " is loaded afresh");
                Load(current);
                return;
            }
            // Any other index is only reported, and the current scene keeps playing.
            if (level > 0)
                Console.WriteLine("Scene " + level + " asked for: the game scene is not part of this code");
        }
        foreach (GameObject g in Application.scene)
        {
            string state = Describe(g);
            // A name not seen before gives null, so it is always printed the first time.
            if (printed.GetValueOrDefault(g.name) != state)
                Console.WriteLine(state);
            printed[g.name] = state;
        }
        // GUI.drawn is emptied at the start of each frame, so this holds what the last frame drew.
        string gui = string.Join("; ", GUI.drawn);
        if (gui != drawn)
            Console.WriteLine("GUI: " + (gui == "" ? "nothing drawn" : gui));
        drawn = gui;
    }

    /// <summary>
    /// Builds one line per object from its name and visibility, its text if it has a Text, its
    /// position and angles unless both are zero, and its Animator's Speed (0 if never set), e.g.
    /// "Coins: shown, text "20"".
    /// </summary>
    static string Describe(GameObject g)
    {
        string state = g.name + ": " + (g.activeInHierarchy ? "shown" : "hidden");
        Text text = g.GetComponent<Text>();
        if (text != null)
            state += ", text \"" + text.text + "\"";
        if (!g.transform.position.Equals(default(Vector3)) || !g.transform.localEulerAngles.Equals(default(Vector3)))
            state += ", at " + g.transform.position + ", angles " + g.transform.localEulerAngles;
        Animator animator = g.GetComponent<Animator>();
        if (animator != null)
            state += ", Speed " + animator.GetFloat("Speed");
        return state;
    }

    #region Scenes

    /// <summary>
    /// Fields are set before the first frame so the manager's Start finds every object. The car and
    /// level screens, all five cars, the previous arrow and the unlock button start hidden.
    /// </summary>
    public static void BuildMenu()
    {
        MainMenuUIManager1 ui = Make("Canvas").AddComponent<MainMenuUIManager1>();
        ui.mainMenu = Make("MainMenu");
        ui.selectCar = Make("SelectCar", false);
        ui.selectLevel = Make("SelectLevel", false);
        ui.mainCam = Make("MainCamera");
        ui.playerCoins = MakeText("PlayerCoins");
        ui.levelLocks = Many("LevelLock", 15, false);
        ui.levelText = Many("LevelText", 15);
        ui.cars = Many("Car", 5, false);
        ui.selectCarNextArrow = Make("NextArrow");
        ui.selectCarPreviousArrow = Make("PreviousArrow", false);
        ui.lockedText = MakeText("LockedText", false);
        ui.lockedTextContainer = Make("LockedTextContainer", false);
        ui.nextButton = Make("NextButton");
        ui.unlockButton = Make("UnlockButton", false);
        Make("AdsInAppManager").AddComponent<AdsInAppManager>();
        MakePopUpAndSound();
    }

    public static void BuildOldMenu()
    {
        // Same layout with seven cars, mission status marks and a level screen named LevelSelect.
        // Unlike the new menu, the first car starts shown.
        MainMenuUIManager ui = Make("Canvas").AddComponent<MainMenuUIManager>();
        ui.mainMenu = Make("MainMenu");
        ui.SelectCar = Make("SelectCar", false);
        ui.LevelSelect = Make("LevelSelect", false);
        ui.mainCam = Make("MainCamera");
        ui.missionStatus = Many("MissionStatus", 15, false);
        ui.cars = Many("Car", 7, false);
        ui.cars[0].SetActive(true);
        ui.selectCarNextArrow = Make("NextArrow");
        ui.selectCarPreviousArrow = Make("PreviousArrow", false);
        ui.lockedText = MakeText("LockedText", false);
        ui.lockedTextContainer = Make("LockedTextContainer", false);
        ui.nextButton = Make("NextButton");
        ui.unlockButton = Make("UnlockButton", false);
        ui.levelLocks = Many("LevelLock", 15, false);
        ui.levelText = Many("LevelText", 15);
        MakePopUpAndSound();
    }

    public static void BuildDemo()
    {
        GameObject walker = Make("Walker");
        // Two straight legs of 10 units, 20 in all, take 4 seconds at splineMove's default speed
        // of 5.
        walker.AddComponent<splineMove>().waypoints = new[] { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 0, 10) };
        walker.AddComponent<Animator>();
        walker.AddComponent<PathInputDemo>();
        GameObject camera = Make("Camera");
        // One 20-unit leg from z -10 to z 10, also 4 seconds at speed 5.
        camera.AddComponent<splineMove>().waypoints = new[] { new Vector3(0, 5, -10), new Vector3(0, 5, 10) };
        camera.AddComponent<CameraInputDemo>();
        Make("Spinner").AddComponent<RotateScript>().rotateSpeed = 2;
        RotationHelper wheel = Make("Wheel").AddComponent<RotationHelper>();
        // 360 degrees over 2 seconds: the demo test expects 180 after one second.
        wheel.rotation = 360;
        wheel.duration = 2;
        Make("Store").AddComponent<Store>().coinsText = MakeText("Coins");
        MakePopUpAndSound();
    }

    // Every scene holds the popups and the button click.
    static void MakePopUpAndSound()
    {
        PopUpManager popUp = Make("PopupCanvas").AddComponent<PopUpManager>();
        popUp.popUpPanel = Make("PopUp", false);
        popUp.quitPopUpPanel = Make("QuitPopUp", false);
        popUp.popUpHeadingText = MakeText("PopUpHeading");
        popUp.popUpMessageText = MakeText("PopUpMessage");
        GameObject sound = Make("SoundManager");
        // The AudioSource sits on the SoundManager object, so each click prints "Sound:
        // SoundManager plays".
        sound.AddComponent<SoundManager>().buttonClick = sound.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Creating the object adds it to Application.scene. Hiding it before the first frame means its
    /// scripts neither start nor update.
    /// </summary>
    static GameObject Make(string name, bool shown = true)
    {
        GameObject g = new GameObject(name);
        g.SetActive(shown);
        return g;
    }

    static Text MakeText(string name, bool shown = true)
    {
        return Make(name, shown).AddComponent<Text>();
    }

    /// <summary>
    /// Names are numbered from 1: Many("Car", 5) makes Car1 to Car5.
    /// </summary>
    static GameObject[] Many(string name, int count, bool shown = true)
    {
        GameObject[] all = new GameObject[count];
        for (int i = 0; i < count; i++)
            all[i] = Make(name + (i + 1), shown);
        return all;
    }

    #endregion
}
