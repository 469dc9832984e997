// The start program: plays the Unity engine's part for the game's scripts, and no more. It builds
// what the scene would hold, starts the scripts, then reads one action a line from standard input:
//   click <Script>.<Method>   type <Script>.<Field> <text>   tap <Object>   wait <seconds>
// After start and after each line it runs a frame and prints what changed on the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Builds one Scene and hands it each line of standard input until input ends. The Scene fills
// every unset public GameObject, Text and Button field of its six scripts with a hidden object
// named after the field, takes a snapshot of the objects and sends Start to them. Run turns a line
// into a reflected method call, a text edit, a tap or a run of frames. Frame calls Update on every
// active object. Print compares each shown value with the one it last recorded and writes only the
// changes, plus a popup line for each new root object that carries a Text.
Scene game = new Scene();
for (string line; (line = Console.ReadLine()) != null;)
{
    game.Run(line);
}

public class Scene
{
    /// <summary>Seconds a frame lasts: a power of two, so that timers reach zero exactly.</summary>
    public const float Step = 1f / 16;

    /// <summary>
    /// One instance of each script type, all on the one holder object. Get, click and type find a
    /// script here by its type name: Get needs exactly one match, and Find takes the first.
    /// </summary>
    public readonly MonoBehaviour[] Scripts;
    /// <summary>
    /// Objects that existed when the constructor finished wiring. Only these are printed and can be
    /// tapped; objects made later are looked at only as popups.
    /// </summary>
    private readonly List<GameObject> scene;
    /// <summary>
    /// Last line recorded under each key, such as "MXO.Chip text". Show compares against it, so a
    /// value is printed only when it changes.
    /// </summary>
    private readonly Dictionary<string, string> printed = new Dictionary<string, string>();
    /// <summary>
    /// Index into GameObject.All up to which new objects have already been checked for popups.
    /// </summary>
    private int seen;

    public Scene()
    {
        // GameObject.All is static, so without this a second Scene, as the tests build, would also
        // update and print the previous scene's objects.
        GameObject.All.Clear();
        GameObject holder = new GameObject("Scripts");
        // Components sit on the holder in the order they are added: PanelScript, CreatGame, then
        // MXO, MiniGame, InfoPanel and Reklama. SendMessage follows that order for Start and
        // Update, not the order of the Scripts array.
        PanelScript panel = holder.AddComponent<PanelScript>();
        CreatGame creat = holder.AddComponent<CreatGame>();
        Scripts = new MonoBehaviour[] { holder.AddComponent<MXO>(), panel, creat, holder.AddComponent<MiniGame>(),
            holder.AddComponent<InfoPanel>(), holder.AddComponent<Reklama>() };

        // Every tappable object gets this popup. It is never itself reported, because it exists
        // before seen is set.
        GameObject popup = new GameObject("MoneyGame");
        GameObject popupText = new GameObject("MoneyGame.Text");
        popupText.AddComponent<Text>();
        popup.AddChild(popupText);
        // The five work icons and the monitor are the only objects tap can reach. Each gets a
        // Texst pointing at the popup and an Animation, and starts hidden.
        GameObject[] tappable = new[] { "W1ICON", "W2ICON", "W3ICON", "W4ICON", "W5ICON", "Monitor" }.Select(name =>
        {
            GameObject icon = Hidden(name);
            icon.AddComponent<Texst>().MoneyGame = popup;
            icon.AddComponent<Animation>();
            return icon;
        }).ToArray();
        panel.W1 = tappable[0];
        panel.W2 = tappable[1];
        panel.W3 = tappable[2];
        panel.W4 = tappable[3];
        panel.W5 = tappable[4];
        creat.Monitor = tappable[5];
        creat.Monitor.AddComponent<SpriteRenderer>();
        // These sprites exist only to be named, so that Print can report which one the monitor
        // shows.
        creat.monitor = Enumerable.Range(0, 3).Select(i => new Sprite { name = "CreatGame.monitor[" + i + "]" }).ToArray();
        // Button arrays are filled here because the field loop below only fills fields typed
        // exactly GameObject, Text or Button; an array field left null stays null.
        panel.Mobile = Buttons("PanelScript.Mobile", 5);
        panel.Home = Buttons("PanelScript.Home", 5);
        panel.PC = Buttons("PanelScript.PC", 5);
        panel.Transport = Buttons("PanelScript.Transport", 5);
        panel.People = Buttons("PanelScript.People", 4);

        foreach (MonoBehaviour script in Scripts)
        {
            // GetFields without flags returns only public fields, so private fields of the scripts
            // are never filled.
            foreach (FieldInfo field in script.GetType().GetFields())
            {
                string name = script.GetType().Name + "." + field.Name;
                // Fields wired above, such as panel.W1 or creat.Monitor, are not null and keep
                // their object.
                if (field.GetValue(script) != null)
                {
                    continue;
                }
                // Each filled field gets its own hidden object named Type.Field, for example
                // MXO.Chip. That name is used both in the printed lines and by the type verb.
                if (field.FieldType == typeof(GameObject))
                {
                    field.SetValue(script, Hidden(name));
                }
                else if (field.FieldType == typeof(Text))
                {
                    field.SetValue(script, Hidden(name).AddComponent<Text>());
                }
                else if (field.FieldType == typeof(Button))
                {
                    field.SetValue(script, Hidden(name).AddComponent<Button>());
                }
            }
        }

        // Taken before Start, so objects that scripts create from now on stay out of the snapshot.
        // seen starts at the same count, so those objects are seen only by the popup check.
        scene = GameObject.All.ToList();
        seen = scene.Count;
        // Records every starting value without printing it. The first printed block therefore
        // shows only what Start and the first frame changed, for example MXO.CreatComp going from
        // hidden to shown.
        Print(true);
        foreach (GameObject item in scene)
        {
            // Start reaches hidden objects too, while Frame later skips them.
            item.SendMessage("Start");
        }
        Frame();
        Print(false);
    }

    public T Get<T>() where T : MonoBehaviour
    {
        return Scripts.OfType<T>().Single();
    }

    /// <summary>Does what one input line says, runs a frame and prints what changed.</summary>
    public void Run(string line)
    {
        // Split with a count of 2 keeps everything after the verb in one piece, so typed text may
        // hold spaces, as in "type MXO.NameCompCreat Pixel Forge".
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        try
        {
            // A line that cannot be read runs no frame and prints nothing besides the message.
            if (!Act(words[0], rest))
            {
                Console.WriteLine("cannot read: " + line);
                return;
            }
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine("error: " + e.InnerException.Message);
        }
        Frame();
        Print(false);
    }

    private bool Act(string verb, string rest)
    {
        switch (verb)
        {
            case "click":
                // Only public, parameterless methods declared by the script's own type can be
                // clicked; inherited methods or ones with parameters give "cannot read".
                MonoBehaviour clicked = Find(rest, out string methodName);
                MethodInfo method = clicked?.GetType().GetMethod(methodName,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                method?.Invoke(clicked, null);
                return method != null;
            case "type":
                string[] parts = rest.Split(' ', 2);
                MonoBehaviour typed = Find(parts[0], out string fieldName);
                // Only a public field that holds a Text can be typed into; any other field, or a
                // null value, gives "cannot read".
                Text text = typed?.GetType().GetField(fieldName)?.GetValue(typed) as Text;
                if (text != null)
                {
                    text.text = parts.Length > 1 ? parts[1] : "";
                }
                return text != null;
            case "tap":
                // The name is matched only among snapshot objects that carry a Texst, so a tap on
                // a popup or on the script holder is not understood.
                GameObject target = scene.FirstOrDefault(item => item.name == rest && item.GetComponent<Texst>() != null);
                // A hidden target still counts as read, so the frame runs; only the tap itself is
                // withheld.
                if (target != null && !target.activeSelf)
                {
                    Console.WriteLine(rest + " is hidden: the tap does not reach it");
                }
                else
                {
                    target?.SendMessage("OnMouseUpAsButton");
                }
                return target != null;
            case "wait":
                if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                {
                    return false;
                }
                // Runs one frame fewer than the wait asks for, because Run adds one after Act. For
                // wait 1: 1 / (1/16) = 16 steps, which is 15 frames here plus Run's own. wait 0
                // still gets Run's single frame. Math.Round rounds halves to the even number.
                for (int frame = 1; frame < Math.Round(seconds / Step); frame++)
                {
                    Frame();
                }
                return true;
            default:
                return false;
        }
    }

    private MonoBehaviour Find(string target, out string member)
    {
        string[] parts = target.Split('.', 2);
        member = parts.Length > 1 ? parts[1] : "";
        // The type name must match exactly. A target without a dot leaves member empty, which no
        // method or field name matches.
        return Scripts.FirstOrDefault(script => script.GetType().Name == parts[0]);
    }

    /// <summary>One frame: Update on every script of every shown object.</summary>
    private static void Frame()
    {
        Time.deltaTime = Step;
        // count is fixed before the loop, so an object made during this frame's Update first gets
        // Update on the next frame.
        for (int i = 0, count = GameObject.All.Count; i < count; i++)
        {
            // Only the object's own activeSelf is checked; a shown child of a hidden parent would
            // still update.
            if (GameObject.All[i].activeSelf)
            {
                GameObject.All[i].SendMessage("Update");
            }
        }
    }

    private void Print(bool quiet)
    {
        foreach (GameObject item in scene)
        {
            Text text = item.GetComponent<Text>();
            Button button = item.GetComponent<Button>();
            SpriteRenderer renderer = item.GetComponent<SpriteRenderer>();
            Show(item.name + " shown", item.name + (item.activeSelf ? " shown" : " hidden"), quiet);
            if (text != null)
            {
                Show(item.name + " text", item.name + " = \"" + text.text + "\"", quiet);
            }
            if (button != null)
            {
                Show(item.name + " button", item.name + (button.interactable ? " enabled" : " disabled"), quiet);
            }
            if (renderer != null)
            {
                // A null sprite prints as an empty name. A monitor that never gets a sprite
                // therefore never differs from the quiet baseline and prints nothing.
                Show(item.name + " sprite", item.name + ".sprite = " + renderer.sprite?.name, quiet);
            }
        }
        // Each object made since the last Print is checked once. A root object with a Text on
        // itself or on a child is reported as a popup with that text as it stands now. Children
        // are skipped because their parent is set.
        for (; seen < GameObject.All.Count; seen++)
        {
            GameObject made = GameObject.All[seen];
            Text text = made.GetComponentInChildren<Text>();
            if (made.parent == null && text != null)
            {
                Console.WriteLine("popup \"" + text.text + "\"");
            }
        }
    }

    private void Show(string key, string line, bool quiet)
    {
        // GetValueOrDefault gives null for a new key, so the first value of every key is always
        // recorded; when quiet it is recorded but not printed.
        if (printed.GetValueOrDefault(key) != line)
        {
            printed[key] = line;
            if (!quiet)
            {
                Console.WriteLine(line);
            }
        }
    }

    private static GameObject Hidden(string name)
    {
        GameObject item = new GameObject(name);
        // GameObject starts active, so every object built here is switched off first.
        item.SetActive(false);
        return item;
    }

    private static Button[] Buttons(string name, int count)
    {
        return Enumerable.Range(0, count).Select(i => Hidden(name + "[" + i + "]").AddComponent<Button>()).ToArray();
    }
}
