using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the player: loads Title0, then plays one typed command at a time. Each
/// command runs at least one frame.
/// </summary>
public static class Commands
{
    /// <summary>A fresh engine with the scenes registered and Title0 loaded.</summary>
    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        Engine.Load("Title0");
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        string argument = words.Length > 1 ? words[1] : "";
        float number = 0;
        bool hasNumber = words.Length > 2 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        switch (words[0])
        {
            case "tap":
                Engine.Tap(new Vector3(540, 960, 0));
                Engine.Frame();
                break;
            case "key" when Enum.TryParse(argument, out KeyCode key):
                Engine.HoldKey(key);
                Engine.Frame();
                Engine.ReleaseKey(key);
                Engine.Frame();
                break;
            case "click" when argument.Contains('.'):
                Engine.Frame(() => Click(argument.Substring(0, argument.LastIndexOf('.')), argument.Substring(argument.LastIndexOf('.') + 1)));
                break;
            case "slider" when hasNumber:
                Engine.Frame(() =>
                {
                    Slider slider = GameObject.Find(argument)?.GetComponent<Slider>();
                    if (slider == null) Console.WriteLine("no slider " + argument);
                    else slider.value = number;
                });
                break;
            case "touch" when argument == "box" || argument == "wall":
                Touch(argument == "box");
                break;
            case "wait" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                Engine.Run(seconds);
                break;
            case "show":
                Engine.Frame();
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + line.Trim() + " (tap, key NAME, click TYPE.METHOD, slider NAME VALUE, touch box|wall, wait SECONDS, show)");
                break;
        }
    }

    /// <summary>A UI button press: that public method of the active component of that type.</summary>
    static void Click(string type, string method)
    {
        Component target = Engine.FindAll<Component>().Find(c => c.GetType().Name == type);
        MethodInfo called = target?.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public, Type.EmptyTypes);
        if (called == null) Console.WriteLine("nothing to click: " + type + "." + method);
        else called.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    /// <summary>The Character meets an edge of the current box tagged "box", or a part that is not: Enter and Stay now, Exit the next frame.</summary>
    static void Touch(bool edge)
    {
        GameObject character = GameObject.Find("Character");
        StageMove box = Engine.FindAll<StageLoop>().FirstOrDefault()?.stage1;
        Collider2D part = Engine.FindAll<Collider2D>().Find(c => c.GetComponentInParent<StageMove>() == box && (c.gameObject.tag == "box") == edge);
        if (character == null || part == null)
        {
            Console.WriteLine("nothing to touch");
            Engine.Frame();
            return;
        }
        Engine.Trigger(character, "OnTriggerEnter2D", part);
        Engine.Trigger(character, "OnTriggerStay2D", part);
        Engine.Frame();
        Engine.Trigger(character, "OnTriggerExit2D", part);
        Engine.Frame();
    }

    static void Show()
    {
        Console.WriteLine("scene " + Engine.SceneName);
        foreach (Text text in Engine.FindAll<Text>()) Console.WriteLine("text " + text.gameObject.name + ": " + text.text.Replace("\n", "\\n"));
        foreach (Image image in Engine.FindAll<Image>().Where(i => i.sprite != null)) Console.WriteLine("image " + image.gameObject.name + ": " + image.sprite.name);
        foreach (Slider slider in Engine.FindAll<Slider>()) Console.WriteLine("slider " + slider.gameObject.name + ": " + Format(slider.value));
        foreach (var pref in Engine.Prefs) Console.WriteLine("pref " + pref.Key + "=" + Format(pref.Value));
    }

    static string Format(object value) => ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
}
