using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays Unity's part in a console. It opens the menu, then reads one command a line:
/// "wait S" plays S seconds of frames, "shoot N" and "alert N" are the player's weapon on live
/// animal N, and "Name [arg]" clicks the button that calls that public method of the scene's
/// script. After each command it prints the screen.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Start();
        System.Console.WriteLine(Screen());
        string line;
        while (!EngineHost.QuitCalled && (line = System.Console.ReadLine()) != null)
        {
            try
            {
                Command(line);
            }
            catch (System.Exception e)
            {
                // As Unity's console would, it logs the error and plays on.
                System.Console.WriteLine("Error on \"" + line + "\": " + e.Message);
            }
            System.Console.WriteLine(Screen());
        }
        if (EngineHost.QuitCalled)
        {
            System.Console.WriteLine("The game quit.");
        }
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        string arg = words.Length > 1 ? words[1] : null;
        if (words[0] == "wait")
        {
            for (int i = (int)System.Math.Round(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture) / Scenes.FrameSeconds); i > 0; i--)
            {
                EngineHost.Frame(Scenes.FrameSeconds);
            }
        }
        else if (words[0] == "shoot")
        {
            Animals()[int.Parse(arg)].health = 0;
        }
        else if (words[0] == "alert")
        {
            Animals()[int.Parse(arg)].Attack = true;
        }
        else
        {
            Click(words[0], arg);
        }
    }

    static void Click(string name, string arg)
    {
        MonoBehaviour script = Script();
        MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        if (method == null)
        {
            throw new System.ArgumentException("no such button");
        }
        bool isNumber = int.TryParse(arg, out int number);
        object[] args = arg == null ? null : new object[] { isNumber ? number : arg };
        // Each level button calls levelselection with its own index; a locked one takes no click.
        if (script is MainManu menu && name == "levelselection" && !menu.LevelsButton[number].interactable)
        {
            return;
        }
        method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    /// <summary>The scene's script: MainManu in the menu, GameManager in a level.</summary>
    public static MonoBehaviour Script()
    {
        return Object.FindObjectsOfType<MainManu>().FirstOrDefault() ?? (MonoBehaviour)Object.FindObjectsOfType<GameManager>().FirstOrDefault();
    }

    /// <summary>The live animals in play, numbered as the screen shows them.</summary>
    public static NaveMoveTarget[] Animals()
    {
        return Object.FindObjectsOfType<NaveMoveTarget>().Where(animal => !animal.IsChild && animal.gameObject.activeInHierarchy).ToArray();
    }

    static string Screen()
    {
        MonoBehaviour script = Script();
        StringBuilder screen = new StringBuilder("== scene " + Application.loadedLevel + " (" + script.GetType().Name + "), currentLevel " + MainManu.currentLevel + ", Rewardx2 " + GameManager.Rewardx2 + "\n");
        List<string> shown = new List<string>();
        foreach (FieldInfo field in script.GetType().GetFields())
        {
            object value = field.GetValue(script);
            if (value is GameObject panel && panel.activeInHierarchy)
            {
                shown.Add(panel.name);
            }
            else if (value is Text text && text.gameObject.activeInHierarchy)
            {
                screen.Append(field.Name + ": " + text.text + "\n");
            }
            else if (value is Slider slider)
            {
                screen.Append(field.Name + ": " + slider.value.ToString("0.0") + "\n");
            }
            else if (value is Button[] buttons)
            {
                screen.Append("unlocked levels: " + string.Join(" ", Enumerable.Range(0, buttons.Length).Where(i => buttons[i].interactable)) + "\n");
            }
        }
        screen.Append("shown: " + string.Join(" ", shown) + "\n");
        if (script is MainManu menu)
        {
            screen.Append("gun shown: " + System.Array.FindIndex(menu.Guns, gun => gun.activeSelf) + "\n");
        }
        NaveMoveTarget[] animals = Animals();
        for (int i = 0; i < animals.Length; i++)
        {
            float distance = Vector3.Distance(animals[i].transform.position, Scenes.Player.position);
            screen.Append("animal " + i + " " + animals[i].gameObject.name + ": health " + animals[i].health + ", " + animals[i].animCntrlr.playing + ", " + distance.ToString("0.0") + " from the player\n");
        }
        AudioSource[] sources = Object.FindObjectsOfType<AudioSource>();
        screen.Append("muted audio: " + sources.Count(source => source.mute) + "/" + sources.Length + "; time scale " + Time.timeScale);
        return screen.ToString();
    }
}
