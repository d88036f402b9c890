// The start program's commands: input for the next frames, waiting, clicks, and looking at the
// scene. Everything is printed through the engine stand-in's output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start sets up the engine once, then Run handles one input line per call. Results, and the errors
/// Run catches, are written through Print to Host.Output.
/// </summary>
public static class Commands
{
    // A fresh engine with the game's layers and scenes, at the main menu.
    public static void Start()
    {
        // Scenes.Register runs after Host.Reset and before Host.Start, which asks for "MainMenu"
        // by the name that Register adds.
        Host.Reset();
        Scenes.Register();
        Host.Start("MainMenu");
        Host.Frame();
    }

    public static void Run(string line)
    {
        // Text from the first '#' on is dropped. Splitting on a null separator array breaks on any
        // whitespace and drops empty pieces, so "press  Fire1 # hit" becomes ["press", "Fire1"]. A
        // blank or comment-only line does nothing.
        int comment = line.IndexOf('#');
        string[] words = (comment >= 0 ? line.Substring(0, comment) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        try
        {
            // Arguments are read by position without a count check. For "axis Horizontal" the
            // missing words[2] throws IndexOutOfRangeException, which the catch below prints;
            // extra words are ignored.
            switch (words[0])
            {
                case "press":
                    Host.Press(words[1]);
                    break;
                case "release":
                    Host.Release(words[1]);
                    break;
                case "axis":
                    Host.SetAxis(words[1], Number(words[2]));
                    break;
                case "wait":
                    Host.Wait(Number(words[1]));
                    break;
                case "click":
                    // A click is handled within a frame, as the UI does.
                    Active(words[1]).GetComponent<Button>().onClick.Invoke();
                    Host.Frame();
                    break;
                case "slide":
                    Active(words[1]).GetComponent<Slider>().value = Number(words[2]);
                    Host.Frame();
                    break;
                case "look":
                    Look();
                    break;
                case "inspect":
                    Inspect(Active(words[1]));
                    break;
                default:
                    Print("unknown command " + words[0]);
                    break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is NullReferenceException)
        {
            Print("cannot run '" + line.Trim() + "': " + e.Message);
        }
    }

    static float Number(string text)
    {
        // Invariant culture keeps "0.5" meaning one half on every machine; "abc" throws a
        // FormatException that Run reports.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static GameObject Active(string name)
    {
        // GameObject.Find returns only active objects, so a hidden panel cannot be clicked or
        // inspected by name. The null result is thrown as a NullReferenceException so Run's catch
        // prints it.
        GameObject found = GameObject.Find(name);
        if (found == null)
        {
            throw new NullReferenceException("no active object named " + name);
        }
        return found;
    }

    static void Print(string line)
    {
        Host.Output.WriteLine(line);
    }

    static void Look()
    {
        Print("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        List<Text> texts = new List<Text>();
        foreach (GameObject root in Host.Roots())
        {
            Show(root, "", texts);
        }
        // Texts are printed after the whole tree, with each line break shown as " | ".
        foreach (Text text in texts)
        {
            Print("text " + text.name + ": " + text.text.Replace("\n", " | "));
        }
    }

    static void Show(GameObject go, string indent, List<Text> texts)
    {
        // An inactive object ends the walk for its whole subtree, so none of its children or texts
        // are printed.
        if (!go.activeInHierarchy)
        {
            return;
        }
        Vector3 at = go.transform.position;
        Print(indent + go.name + " " + new Vector2(at.x, at.y));
        Text text = go.GetComponent<Text>();
        // Disabled Text components and empty ones, such as the blank quest labels, are left out.
        if (text != null && text.enabled && text.text.Length > 0)
        {
            texts.Add(text);
        }
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Show(go.transform.GetChild(i).gameObject, indent + "  ", texts);
        }
    }

    // The public fields and properties of each component, as an inspector shows them.
    static void Inspect(GameObject go)
    {
        Print(go.name);
        foreach (Component c in go.GetComponents<Component>())
        {
            Print(c.GetType().Name);
            // Walks from the component's own type up to, but not including, Component.
            // DeclaredOnly prints each member once, at the type that declares it, so members of
            // base classes appear too.
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (MemberInfo member in t.GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (member is FieldInfo field)
                    {
                        Print("  " + field.Name + " = " + Format(field.GetValue(c)));
                    }
                    else if (member is PropertyInfo property && property.GetIndexParameters().Length == 0)
                    {
                        Print("  " + property.Name + " = " + Format(property.GetValue(c)));
                    }
                }
            }
        }
    }

    static string Format(object value)
    {
        // Case order matters. Unity objects come before IEnumerable, so a Transform prints its
        // name and not its children, and strings come before it so they don't print as characters.
        // A destroyed object equals null; 1.256f prints "1.26", 2f prints "2".
        switch (value)
        {
            case null:
                return "null";
            case UnityEngine.Object obj:
                return obj == null ? "null" : obj.name;
            case float f:
                return f.ToString("0.##", CultureInfo.InvariantCulture);
            case string s:
                return "\"" + s.Replace("\n", " | ") + "\"";
            case IEnumerable items:
                List<string> shown = new List<string>();
                foreach (object item in items)
                {
                    shown.Add(Format(item));
                }
                return "[" + string.Join(", ", shown) + "]";
            default:
                return value.ToString();
        }
    }
}
