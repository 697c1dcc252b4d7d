// The start: plays Unity's part. It builds the two scenes' objects in code (no art: placeholders only),
// wires them to the scripts' fields by name, and feeds typed commands to them, one a line.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Click accepts only these handler names. Any other name is reported as an unknown command
    /// before any script is searched.
    /// </summary>
    static readonly string[] buttonHandlers = { "MenuUI", "LevelToSelect", "Link1", "Link2", "SetLives", "GuiControl", "GUIButton" };

    // Build settings: index 0 "GamePlay", index 1 "MainMenu".
    static Program()
    {
        // The order of these calls sets the build indices named above. Swapping them would make
        // Application.LoadLevel with an index open the other scene.
        Engine.Register("GamePlay", GamePlay);
        Engine.Register("MainMenu", MainMenu);
    }

    public static void Main()
    {
        Start("MainMenu");
        // The loop ends when input runs out or Application.Quit clears isPlaying. No frame passes
        // between lines, so only "wait" moves time, runs Start and Update, and fires Invokes and
        // coroutines.
        string line;
        while (Application.isPlaying && (line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>Loads a scene as the player starts it: the load and a first frame.</summary>
    public static void Start(string scene)
    {
        // LoadSceneAsync only marks the scene as pending. The frame that follows builds it, sends
        // OnEnable down the active tree, then sends Start and Update; without that frame the scene
        // stays empty.
        SceneManager.LoadSceneAsync(scene);
        Engine.Frame(0.05f);
    }

    static void MainMenu()
    {
        Make("MenuPanel videobtnad MusicOn MusicOff mainMenu LivesText");
        Make("ShowRoom LevelsPanel ExitPanel Loading", false);
        // Make returns the last object it made, so the inner call gives ShowroomPanel as Play's
        // parent. Play is active itself but hidden while its parent is inactive.
        Make("Play", true, Make("ShowroomPanel", false));
        // LevelNeededTounlock sits under Lock, which sits under ShowroomPanel; Find reaches
        // ShowroomPanel because it was made on the line above.
        Make("LevelNeededTounlock", true, Make("Lock", true, Find("ShowroomPanel")));
        // This gives LevelsToiteract1 to LevelsToiteract20, all children of the hidden
        // LevelsPanel.
        Make(Numbered("LevelsToiteract", 20), true, Find("LevelsPanel"));
        for (int n = 1; n <= 6; n++) Make("car" + n).transform.position = new Vector3(10 * n, 0, 0);
        Make("cam").AddComponent<Camera>().transform.position = Find("car1").transform.position;
        // Wire runs after every object is made because it finds its objects by name.
        MenuUserInterface menu = Wire(Make("MenuUserInterface").AddComponent<MenuUserInterface>());
        // Every level button starts locked, and Click refuses LevelToSelect on a button that is
        // still locked.
        foreach (Button button in menu.LevelsToiteract) button.interactable = false;
    }

    static void GamePlay()
    {
        Make("HUD Race DGear lives1 lives2 " + Numbered("ObjEnableDisable", 3));
        // All of these start hidden. The tests tell the chosen level and car by which
        // LevelsToEnable and CarsToEnable object is shown.
        Make("GamePausePanel GameCompletePanel tutorial loading Reverse RGear " + Numbered("LevelsToEnable", 20) + " " + Numbered("CarsToEnable", 6), false);
        // The fail panel starts hidden. Its children GameFailPanel1 and the three
        // ContAndrewardVideoButton objects are active themselves but hidden with it, while
        // GameFailPanel2 is inactive itself.
        GameObject fail = Make("GameFailPanel", false);
        Make("GameFailPanel1", true, fail);
        Make("GameFailPanel2", false, fail);
        Make(Numbered("ContAndrewardVideoButton", 3), true, fail);
        Make("levwlss1 levwlss2", false, Make("levwlss"));
        GameObject player = Make("Player");
        player.tag = "Ourplayer";
        player.layer = 2;
        // Finish lies at z 100 and Checkpoint at z 50, and the respawn test expects the player
        // back at the checkpoint's position.
        Trigger("Finish", "finish", 100);
        Trigger("Checkpoint", "checkpoint", 50);
        GameObject hurdle = Make("Hurdle");
        hurdle.tag = "obstacle";
        hurdle.AddComponent<Hurdle>();
        // The BoxCollider lets the "hit" command find an enabled collider on the hurdle.
        hurdle.AddComponent<BoxCollider>();
        hurdle.AddComponent<Animator>();
        // The material is named Hurdle so that a swap to materialToAssign can be told apart.
        hurdle.AddComponent<Renderer>().material = new Material { name = "Hurdle" };
        GameObject map = Make("MapCamera");
        Camera camera = map.AddComponent<Camera>();
        // This is a 1000 by 1000 pixel view, with the camera 10 units back on z.
        camera.pixelWidth = camera.pixelHeight = 1000;
        map.transform.position = new Vector3(0, 0, -10);
        map.AddComponent<TouchCamera>();
        Make("GUI").AddComponent<GamePlayGUI>();
        Wire(Make("Scripts").AddComponent<GameDesign>());
        // Wire returns the script, so materialToAssign is set on it after wiring.
        Wire(player.AddComponent<Obstacles>()).materialToAssign = new Material { name = "materialToAssign" };
        player.AddComponent<RCCCarControllerV2>();
    }

    /// <summary>
    /// Makes a tagged root object at z on the track, with the BoxCollider that the "enter" command
    /// passes to the player.
    /// </summary>
    static void Trigger(string name, string tag, float z)
    {
        GameObject trigger = Make(name);
        trigger.tag = tag;
        trigger.transform.position = new Vector3(0, 0, z);
        trigger.AddComponent<BoxCollider>();
    }

    static string Numbered(string name, int count)
    {
        // Numbered("CarsToEnable", 3) gives "CarsToEnable1 CarsToEnable2 CarsToEnable3", ready for
        // Make's split on spaces.
        return string.Join(" ", Enumerable.Range(1, count).Select(n => name + n));
    }

    /// <summary>Makes the named objects, space-separated, and returns the last.</summary>
    static GameObject Make(string names, bool active = true, GameObject parent = null)
    {
        GameObject made = null;
        foreach (string name in names.Split(' '))
        {
            // activeSelf is set directly rather than through SetActive, so no OnEnable is sent
            // while building. Frame enables the active roots once the builder returns.
            made = new GameObject(name) { activeSelf = active };
            made.transform.parent = parent == null ? null : parent.transform;
        }
        return made;
    }

    public static GameObject Find(string name)
    {
        // Gives the first object made under that name. When none exists, First throws
        // InvalidOperationException, which Run reports as an unknown command.
        return Engine.objects.First(o => o.name == name);
    }

    /// <summary>Sets each public field to the object named after it (list and array entries numbered
    /// from 1), or to that object's component of the field's type, added where it lacks one.</summary>
    static T Wire<T>(T script)
    {
        foreach (FieldInfo field in typeof(T).GetFields())
        {
            // Picks the object type wanted: an array's element type, a generic's first argument
            // (Button for List<Button>), or else the field's own type.
            Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType.IsGenericType ? field.FieldType.GetGenericArguments()[0] : field.FieldType;
            // Fields whose type is not an engine object, and static fields, are left alone.
            if (!typeof(UnityEngine.Object).IsAssignableFrom(type) || field.IsStatic) continue;
            // A single field looks for its own name; a collection looks for name1, name2 and so
            // on, up to name20.
            var found = field.FieldType == type ? new[] { field.Name } : Enumerable.Range(1, 20).Select(n => field.Name + n);
            // TakeWhile stops at the first missing number, so with X1 and X2 but no X3, a field X
            // gets two entries even if X4 exists. A GameObject is used as it is; otherwise the
            // object's first component of the type is taken, or one is added by calling
            // AddComponent through reflection.
            var values = found.Select(n => Engine.objects.FirstOrDefault(o => o.name == n)).TakeWhile(o => o != null)
                .Select(o => type == typeof(GameObject) ? o : o.components.FirstOrDefault(type.IsInstanceOfType) ?? typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(o, null)).ToList();
            // A single field with no matching object keeps its current value.
            if (field.FieldType == type) { if (values.Count > 0) field.SetValue(script, values[0]); continue; }
            // Arrays are made to the exact count and filled by index. Other collections come from
            // their parameterless constructor and are filled by Add.
            IList list = field.FieldType.IsArray ? Array.CreateInstance(type, values.Count) : (IList)Activator.CreateInstance(field.FieldType);
            for (int i = 0; i < values.Count; i++) if (list.IsFixedSize) list[i] = values[i]; else list.Add(values[i]);
            field.SetValue(script, list);
        }
        return script;
    }

    /// <summary>Runs one typed command; a line it does not know is said and passed over.</summary>
    public static void Run(string line)
    {
        // Repeated spaces are dropped. An empty line, or a command missing a word, throws
        // IndexOutOfRangeException, which is caught below as an unknown command.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "click": Click(words[1], words.Length > 2 ? words[2] : null); break;
                // Only escape is known, so another key falls to default. The press reaches
                // GetKeyDown only in the next frame, so a "wait" must follow.
                case "key" when words[1] == "escape": Input.Press(KeyCode.Escape); break;
                case "touch":
                    // Each later word is an x,y pair in pixels. "touch" alone clears all fingers,
                    // and the list stays until the next "touch" command.
                    Input.touches = words.Skip(1).Select(p => p.Split(',')).Select(p => new Vector2(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture))).ToList();
                    break;
                case "hit":
                    Collider collider = Find(words[1]).GetComponent<Collider>();
                    // The crash is sent only for an enabled collider, with the collider's object
                    // as what was hit.
                    if (collider != null && collider.enabled)
                        Find("Player").SendMessage("OnCollisionEnter", new Collision { gameObject = collider.gameObject });
                    else Console.WriteLine(words[1] + " has no enabled collider");
                    break;
                case "enter": Find("Player").SendMessage("OnTriggerEnter", Find(words[1]).GetComponent<Collider>()); break;
                case "event": Find(words[1]).SendMessage(words[2]); break;
                case "wait":
                    // Seconds become 0.05-second frames, rounded: "wait 1" runs 20 frames and
                    // "wait 0.25" runs 5. While timeScale is 0 the frames still run but scaled
                    // time stands still, so nothing scheduled comes due.
                    for (int n = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / 0.05); n > 0; n--) Engine.Frame(0.05f);
                    break;
                case "show": Show(); break;
                default: throw new FormatException();
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is InvalidOperationException)
        {
            // Other exceptions pass through. Exceptions that scripts throw are already logged by
            // Engine.Send and never reach here.
            Console.WriteLine("unknown command: " + line);
        }
    }

    /// <summary>A button press: calls the handler on the script in the scene that has it.</summary>
    static void Click(string handler, string argument)
    {
        if (!buttonHandlers.Contains(handler)) throw new FormatException();
        if (handler == "LevelToSelect" && !Find("LevelsToiteract" + argument).GetComponent<Button>().interactable)
        {
            Console.WriteLine("level button " + argument + " is locked");
            return;
        }
        // The first script with a public method of that name handles the click, taken in object
        // order and then component order, whether active or not. If there is none, First throws
        // InvalidOperationException.
        MonoBehaviour script = Engine.objects.SelectMany(o => o.components).OfType<MonoBehaviour>().First(b => b.GetType().GetMethod(handler) != null);
        ParameterInfo[] parameters = script.GetType().GetMethod(handler).GetParameters();
        // The argument is converted to the handler's first parameter type, so "click LevelToSelect
        // 3" passes 3 to an int parameter. No frame runs, so anything the handler schedules waits
        // for a "wait" command.
        Engine.Send(script, handler, parameters.Length == 0 ? null : Convert.ChangeType(argument, parameters[0].ParameterType, CultureInfo.InvariantCulture));
    }

    static string Number(double value)
    {
        // Prints at most two decimals and no trailing zeros: 2.5 prints as 2.5 and 3.0 prints as
        // 3.
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }

    static void Show()
    {
        Console.WriteLine("scene " + Engine.scene);
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            string shown = o.name;
            Text text = o.GetComponent<Text>();
            Button button = o.GetComponent<Button>();
            Camera camera = o.GetComponent<Camera>();
            Vector3 p = o.transform.position;
            Quaternion r = o.transform.rotation;
            if (text != null) shown += " \"" + text.text + "\"";
            if (button != null) shown += button.interactable ? " interactable" : " locked";
            if (camera != null || o.name == "Player") shown += " at (" + Number(p.x) + ", " + Number(p.y) + ", " + Number(p.z) + ")";
            // The angle about z is twice atan2(z, w), in degrees, brought into -180 to 180. A
            // quarter turn has z = w = 0.7071, so 2 × 45 gives 90, and 270 prints as -90. The
            // result is right only for a rotation about z alone.
            if (camera != null) shown += " rotation " + Number(Math.IEEERemainder(2 * Math.Atan2(r.z, r.w) * 180 / Math.PI, 360)) + " size " + Number(camera.orthographicSize);
            Console.WriteLine(shown);
        }
        Console.WriteLine("Level=" + MenuUserInterface.Level + " CarSelected=" + MenuUserInterface.CarSelected + " Currentlives=" + MenuUserInterface.Currentlives
            + " isGamePause=" + GameDesign.isGamePause + " timeScale=" + Number(Time.timeScale) + " AudioListener.pause=" + AudioListener.pause);
        // Keys that were never saved print as 0, the GetInt default.
        Console.WriteLine("prefs levels=" + PlayerPrefs.GetInt("levels") + " lives=" + PlayerPrefs.GetInt("lives") + " music=" + PlayerPrefs.GetInt("music"));
    }
}
