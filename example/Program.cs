// The start: registers the scenes, loads MainMenu and runs frames while it reads one command a line
// from standard input (see README), until input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        Engine.Frame(1 / 60f);
        for (string line; !Application.quitRequested && (line = Console.ReadLine()) != null;)
        {
            string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("").ToArray();
            try
            {
                switch (word[0])
                {
                    case "mouse": Input.mousePosition = new Vector3(Number(word[1]), Number(word[2]), 0); break;
                    case "press": Input.SetKey(KeyCode.Mouse0, true); break;
                    case "release": Input.SetKey(KeyCode.Mouse0, false); break;
                    case "key": Input.SetKey(KeyCode.Space, word[2] == "down"); break;
                    case "button": Scenes.buttons[word[1]](); break;
                    case "orientation": Input.deviceOrientation = word[1] == "portrait" ? DeviceOrientation.Portrait : DeviceOrientation.LandscapeLeft; break;
                    case "wait":
                        Engine.Run(Number(word[1]));
                        Console.WriteLine(Status());
                        break;
                    case "": break;
                    default: throw new FormatException("unknown command");
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is System.Collections.Generic.KeyNotFoundException)
            {
                Console.WriteLine($"{line}: {e.Message}");
            }
        }
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static string Status()
    {
        GameObject player = GameObject.Find("Player"), runes = GameObject.Find("RuneIndicator");
        string counters = string.Join(" ", CollectibleCount.collectibleCount.Select(c => c.gameObject.name + "=" + c.count).OrderBy(c => c));
        return string.Format(CultureInfo.InvariantCulture, "{0:F2}s {1} player {2} lives {3} counters {4}", Time.time, SceneManager.GetActiveScene().name,
            player ? ((Vector2)player.transform.position).ToString() : "-", runes ? runes.GetComponent<RuneIndicatorController>().lifeStock.ToString() : "-", counters);
    }
}
