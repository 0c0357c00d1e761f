// Example host, commands: loads scene 0, then reads one command a line from standard input (# starts
// a comment) and runs frames of 1/50 s as the engine would. The commands are listed in README.md.
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Drives the example from text commands: each command either advances the engine by whole frames
/// or changes input state that the next frames read.
/// </summary>
public static class Host
{
    /// <summary>
    /// Scenes must be registered before Engine.Load can find scene 0, and one frame runs before the
    /// first command is read.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        Engine.Load(0);
        Engine.Frame();
        string line;
        while ((line = System.Console.ReadLine()) != null) Run(line);
    }

    public static void Run(string line)
    {
        // Everything after the first '#' is dropped, then the rest is split on spaces with empty
        // words removed. For example, "touch 100 200 5 # tap" gives touch, 100, 200 and 5, and a
        // blank or comment-only line gives no words and does nothing.
        string[] w = line.Split('#')[0].Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0])
        {
            // A missing argument throws IndexOutOfRangeException, and a non-numeric one throws
            // FormatException.
            case "frames": Frames(int.Parse(w[1])); break;
            // press sends OnPress(true), then OnPress(false), then OnClick. hold sends only the
            // first of these. release sends only OnPress(false), with no OnClick.
            case "press": Press(w[1], true, true); break;
            case "hold": Press(w[1], true, false); break;
            case "release": Press(w[1], false, true); break;
            case "touch":
                // Holds one touch at (x, y) for n frames: Began on the first frame and Stationary
                // after it. The count w[3] is parsed again on every pass.
                for (int i = 0; i < int.Parse(w[3]); i++)
                {
                    Input.touches = new[] { new Touch { position = new Vector2(float.Parse(w[1]), float.Parse(w[2])), phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary } };
                    Engine.Frame();
                }
                break;
            case "key": Input.keysDown.Add(w[1]); Engine.Frame(); break;
            // Only the x axis is set, and no frame runs; the value stays until the next tilt.
            case "tilt": Input.acceleration = new Vector3(float.Parse(w[1]), 0, 0); break;
            case "show": Show(); break;
            default: Debug.Log("unknown command: " + w[0]); break;
        }
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    /// <summary>As NGUI does: the object becomes the selected one, gets OnPress(true), and on release
    /// OnPress(false) and OnClick.</summary>
    static void Press(string name, bool down, bool up)
    {
        // Several panels share button names such as Retry, LoadMainMenu and EnterSettings, so the
        // first match in Engine.Objects() order wins.
        GameObject go = Engine.Objects().Find(g => g.name == name);
        if (go == null) { Debug.Log("no active object " + name); return; }
        // The object is selected before any message is sent, as in the summary.
        UICamera.selectedObject = go;
        if (down) go.SendMessage("OnPress", true);
        if (up) { go.SendMessage("OnPress", false); if (down) go.SendMessage("OnClick"); }
    }

    static void Show()
    {
        GUIController gui = GUIController.instance;
        Debug.Log("scene: " + Application.loadedLevelName + ", time scale " + Time.timeScale);
        // Lists the GUIController fields whose value is a GameObject active in the hierarchy.
        Debug.Log("shown: " + string.Join(", ", typeof(GUIController).GetFields()
            .Where(f => f.GetValue(gui) is GameObject && ((GameObject)f.GetValue(gui)).activeInHierarchy).Select(f => f.Name)));
        // An object counts as a button if it has a UIButtonMessage, or a MonoBehaviour with a
        // non-public instance OnPress method.
        Debug.Log("buttons: " + string.Join(", ", Engine.Objects().Where(g => g.GetComponents<MonoBehaviour>()
            .Any(c => c is UIButtonMessage || c.GetType().GetMethod("OnPress", BindingFlags.Instance | BindingFlags.NonPublic) != null)).Select(g => g.name)));
        // Only enabled labels with non-empty text are printed. Stars and "Label - score" repeat
        // under many parents, so they are prefixed with the parent's name.
        foreach (GameObject g in Engine.Objects())
            if (g.GetComponent<UILabel>() != null && g.GetComponent<UILabel>().enabled && g.GetComponent<UILabel>().text != "")
                Debug.Log("  " + (g.name == "Stars" || g.name == "Label - score" ? g.transform.parent.name + "/" : "") + g.name + ": " + g.GetComponent<UILabel>().text);
        BoatManager boats = BoatManager.instance;
        // Menu and loading scenes have no BoatManager, so the report stops after the GUI part.
        if (boats == null) return;
        BoatControl boat = boats.currentBoat;
        Debug.Log("boat: " + boat.transform.position + ", heading " + boat.transform.eulerAngles.y.ToString("0") + ", speed " + boat.currentSpeed.ToString("0.00"));
        Debug.Log("camera: " + Camera.main.transform.position + ", facing " + Camera.main.transform.forward);
        // The parking-centre state is reported only while boats.canPark is true.
        Debug.Log("checkpoints shown: " + string.Join(", ", GameObject.FindGameObjectsWithTag("CheckPoint").Select(g => g.name))
            + (boats.canPark ? "; parking open, centre " + (Object.FindObjectOfType(typeof(ParkingArea)) != null && ((ParkingArea)Object.FindObjectOfType(typeof(ParkingArea))).parkingAreaCenter.gameObject.activeSelf ? "shown" : "hidden") : ""));
        Debug.Log("timer: " + Timer.instance.guiTime.ToString("0.00") + " s");
        foreach (HudElementController element in Engine.Objects().Select(g => g.GetComponent<HudElementController>()).Where(e => e != null))
            Debug.Log("hud: " + element.name + " on screen at " + Camera.main.WorldToScreenPoint(element.transform.position));
        // The indicator and strip-centre screen points are printed only while the landing strip is
        // active.
        if (boat.landingStrip.activeInHierarchy)
            Debug.Log("landing indicator on screen at " + Camera.main.WorldToScreenPoint(boat.landingStrip.transform.FindChild("LandingIndicator").position)
                + ", strip centre at " + Camera.main.WorldToScreenPoint(boat.landingStripCenter.position));
    }
}
