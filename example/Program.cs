/*
 * Runs the game from standard input instead of a player. Once the scene builders are registered,
 * saved preferences are read and Splash is requested, each line is echoed, split into words and
 * passed to Command. Command sends the line to the engine or, for call, to a script method found
 * by reflection. An exception from one command is printed and the loop reads on. When the loop
 * ends, the engine is shut down and the preferences are written back to the same file.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

// The start: plays the Unity player's part. It loads Splash and PlayerPrefs, then reads one command a line:
// call <object> <method> [args...], wait <seconds>, enter|exit <object> <other>, touch <dx>, show, quit.
public static class Program
{
    const string PrefsFile = "playerprefs.txt";

    public static void Main()
    {
        // Registration must come first: LoadScene below asks for Splash by name, and that name
        // exists only once Scenes.Register has added it.
        Scenes.Register();
        PlayerPrefs.Load(PrefsFile);
        Engine.LoadScene("Splash");
        string line;
        // Application.Quit sets IsQuitting, so a script asking to quit stops the loop before
        // another line is read.
        while (!Engine.IsQuitting && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            // A quoted run counts as one word with its quotes trimmed: call Store Buy "Gold Pack"
            // gives call, Store, Buy and Gold Pack.
            string[] words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
            if (words.Length > 0 && words[0] == "quit")
            {
                break;
            }
            try
            {
                Command(words);
            }
            catch (Exception e)
            {
                // Reflection wraps a script's exception in TargetInvocationException, so the inner
                // message is printed when there is one. A line with too few words also ends up
                // here, as an index error.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
        Engine.Quit();
        PlayerPrefs.Save(PrefsFile);
    }

    static void Command(string[] words)
    {
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "call":
                Call(Find(words[1]), words[2], words.Skip(3).ToArray());
                break;
            case "wait":
                Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "enter":
                Engine.Enter(Find(words[1]), Find(words[2]));
                break;
            case "exit":
                Engine.Exit(Find(words[1]), Find(words[2]));
                break;
            case "touch":
                Engine.TouchMoved(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "show":
                foreach (GameObject go in Engine.Objects.Where(go => go.transform.parent == null).ToArray())
                {
                    Show(go, 0);
                }
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    static GameObject Find(string name)
    {
        return Engine.Find(name) ?? throw new ArgumentException("no object named " + name);
    }

    // What a button's OnClick does: a public method of a script on the object, or GameObject.SetActive.
    static void Call(GameObject go, string method, string[] args)
    {
        if (method == "SetActive")
        {
            go.SetActive(bool.Parse(args[0]));
            return;
        }
        foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
        {
            // Scripts are searched in the order they were added. The first public method,
            // inherited ones included, with this name and as many parameters as there are
            // arguments wins. Each text argument is converted to its parameter's type, so call
            // Garage VehicleBuyBtnClicked 1 passes the int 1.
            MethodInfo m = script.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m != null)
            {
                m.Invoke(script, m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
                return;
            }
        }
        Console.WriteLine("no method " + method + " on " + go.name);
    }

    static void Show(GameObject go, int depth)
    {
        // An inactive object hides its whole subtree. activeSelf is enough here because children
        // are only reached through objects already shown.
        if (!go.activeSelf)
        {
            return;
        }
        string line = new string(' ', 2 * depth) + go.name;
        Text text = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        Button button = go.GetComponent<Button>();
        MeshRenderer renderer = go.GetComponent<MeshRenderer>();
        if (text != null)
        {
            line += " \"" + text.text + "\"" + (text.color.Equals(Color.white) ? "" : " " + text.color);
        }
        if (image != null)
        {
            line += " image " + image.sprite + " fill " + image.fillAmount.ToString(CultureInfo.InvariantCulture) + (image.color.Equals(Color.white) ? "" : " " + image.color) + (image.enabled ? "" : " disabled");
        }
        if (button != null)
        {
            line += button.interactable ? " interactable" : " not interactable";
        }
        if (renderer != null)
        {
            line += " material " + renderer.material;
        }
        // The test uses the local position but the world position is printed, so a child at local
        // zero under a moved parent shows no at part.
        if (!go.transform.localPosition.Equals(Vector3.zero))
        {
            line += " at " + go.transform.position;
        }
        if (!go.transform.localEulerAngles.Equals(Vector3.zero))
        {
            line += " turned " + go.transform.rotation.eulerAngles;
        }
        Console.WriteLine(line);
        foreach (Transform child in go.transform)
        {
            Show(child.gameObject, depth + 1);
        }
    }
}
