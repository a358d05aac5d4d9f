// The engine's part at run time: turns typed lines into taps, waits and car movements, then prints
// each object the command showed or hid and each on-screen Text and Image whose text or sprite
// changed. Log lines print as they happen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    static Dictionary<Graphic, string> shown = new Dictionary<Graphic, string>();
    static Dictionary<GameObject, bool> active = new Dictionary<GameObject, bool>();
    static Dictionary<string, Button> bound = new Dictionary<string, Button>();

    // Binds a button to the command that taps it, as a scene file's OnClick does.
    public static void Bind(Button button, string command)
    {
        bound[command] = button;
    }

    public static void Execute(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
            return;
        string arg = words.Length > 1 ? words[1] : null;
        Console.WriteLine("> " + line.Trim());
        switch (words[0])
        {
            case "wait":
                SceneManager.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "type":
                UnityEngine.Object.FindObjectsOfType<InputField>()[0].text = arg ?? string.Empty;
                break;
            case "click":
                string[] point = arg.Split(' ');
                SceneManager.Click(float.Parse(point[0], CultureInfo.InvariantCulture), float.Parse(point[1], CultureInfo.InvariantCulture));
                break;
            case "pass":
                string[] numbers = arg.Split(' ');
                Pass(int.Parse(numbers[0]), int.Parse(numbers[1]));
                break;
            default:
                Tap(words[0], arg);
                break;
        }
        PrintScreen();
    }

    // Calls the public method on the loaded scene's behaviour that has it, as a Button's OnClick does;
    // the argument is a number or the name of a GameObject. A bound button that is hidden, not
    // interactable or not enabled does nothing.
    static void Tap(string method, string arg)
    {
        Button button;
        string command = arg == null ? method : method + " " + arg;
        if (bound.TryGetValue(command, out button) && button
            && !(button.gameObject.activeInHierarchy && button.interactable && button.enabled))
        {
            Console.WriteLine("button " + command + " is off");
            return;
        }
        foreach (MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Reverse())
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
            if (info == null)
                continue;
            object[] args = new object[info.GetParameters().Length];
            if (args.Length == 1)
            {
                int number;
                args[0] = int.TryParse(arg, out number) ? (object)number
                    : UnityEngine.Object.FindObjectsOfType<Transform>().First(t => t.gameObject.name == arg).gameObject;
            }
            try
            {
                info.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return;
        }
        Console.WriteLine("no button " + method + " on this screen");
    }

    // Moves car N of the racing group (0 is the player's) onto waypoint W and enters its trigger.
    static void Pass(int car, int waypoint)
    {
        Transform carTransform = PlaySceneController.Instance.MainCarsObjs[GlobalData.iCarNo - 1].transform.GetChild(car);
        Transform point = PlaySceneController.Instance.LapLevelSelect[GlobalData.iLevelNo - 1].transform.GetChild(1).GetChild(waypoint);
        carTransform.position = point.position;
        carTransform.gameObject.SendMessage("OnTriggerEnter", point.GetComponent<Collider>());
        SceneManager.Run(SceneManager.frameTime);
    }

    public static string Saved()
    {
        return "saved: Coins " + PlayerPrefs.GetInt("Coins") + ", SelectLap " + PlayerPrefs.GetInt("SelectLap")
            + ", AllStars " + PlayerPrefs.GetInt("AllStars") + ", PlayerName " + PlayerPrefs.GetString("PlayerName");
    }

    // Prints each object shown or hidden since the last command (not those a scene load built), then
    // each on-screen Text and Image whose text or sprite changed.
    static void PrintScreen()
    {
        Dictionary<GameObject, bool> now = new Dictionary<GameObject, bool>();
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>(true))
        {
            bool was;
            now[t.gameObject] = t.gameObject.activeSelf;
            if (active.TryGetValue(t.gameObject, out was) && was != t.gameObject.activeSelf)
                Console.WriteLine("  " + (was ? "hidden " : "shown ") + t.gameObject.name);
        }
        active = now;
        foreach (Graphic graphic in UnityEngine.Object.FindObjectsOfType<Graphic>())
        {
            Image image = graphic as Image;
            string value = image ? (image.sprite ? image.sprite.name : string.Empty) : ((Text)graphic).text;
            string old;
            if (shown.TryGetValue(graphic, out old) ? old == value : value == string.Empty)
                continue;
            shown[graphic] = value;
            Console.WriteLine("  " + graphic.transform.parent.gameObject.name + "/" + graphic.gameObject.name + " = " + value);
        }
    }
}
