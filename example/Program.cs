// The console start: it does the engine's part. It starts the game's server stand-in, points the
// scenes' links and http_proxy at it, loads IntroScene and runs 60 frames a second of game time,
// taking one command a line from standard input (see README). Every log line goes to standard
// output, and so does each change of a label or of a watched object's visibility ("screen: ...").
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    static readonly string[] Watched = { "EnterNamePanel", "LeaderboardPanel", "RatePopup", "SaveMeScreen", "PauseScreen", "SIX_TXT", "FOUR_TXT", "Fireworks(Clone)", "Star1", "Star2", "Star3", "Star4", "Star5" };
    static Dictionary<string, string> shown = new Dictionary<string, string>();
    static string scene;

    public static int Main()
    {
        using (GameServer server = new GameServer(GameServer.PortSetting()))
        {
            Environment.SetEnvironmentVariable("http_proxy", server.BaseUrl);
            Scenes.serverUrl = server.BaseUrl;
            UnityEngine.Random.InitState(7);
            Engine.SceneBuilder = Scenes.Build;
            Engine.LoadLevel("IntroScene");
            Command("wait 0.5");
            string line;
            while (!Engine.quit && (line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0 || line.StartsWith("#")) { continue; }
                Console.WriteLine("> " + line);
                Command(line.Trim());
                ShowScreen();
            }
        }
        return 0;
    }

    static void Command(string line)
    {
        int space = line.IndexOf(' ');
        string verb = space < 0 ? line : line.Substring(0, space);
        string arg = space < 0 ? string.Empty : line.Substring(space + 1);
        switch (verb)
        {
            case "wait":
                int frames = (int)Math.Round(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture) / Engine.FrameTime);
                for (int i = 0; i < frames && !Engine.quit; i++)
                {
                    Engine.Step();
                    ShowScreen();
                }
                break;
            case "tap":
                Engine.Tap(Screen.width / 2, Screen.height / 2);
                Engine.Step();
                break;
            case "back":
                Engine.Press(KeyCode.Escape);
                Engine.Step();
                break;
            case "type":
                Scenes.nameField.text = arg;
                Scenes.nameBox.onClickedInputBox(Scenes.nameField);
                break;
            case "click":
                Button button;
                if (!Scenes.buttons.TryGetValue(arg, out button))
                {
                    GameObject found = GameObject.Find(arg);
                    button = found ? found.GetComponent<Button>() : null;
                }
                if (button && button.gameObject.activeInHierarchy) { button.onClick.Invoke(); }
                else { Console.WriteLine("no button " + arg + " on the screen"); }
                break;
            case "answer":
                EtceteraAndroidManager.alertButtonClicked(arg);
                break;
            case "background":
                Engine.SendApplicationPause(true);
                break;
            default:
                Console.WriteLine("unknown command: " + verb);
                break;
        }
    }

    /// <summary>Active, and no panel on its way is scaled to nothing.</summary>
    static bool Visible(GameObject go)
    {
        if (!go || !go.activeInHierarchy) { return false; }
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            if (t.localScale.x == 0) { return false; }
        }
        return true;
    }

    /// <summary>Prints what changed on the screen since the last command.</summary>
    static void ShowScreen()
    {
        if (scene != Application.loadedLevelName)
        {
            scene = Application.loadedLevelName;
            shown.Clear();
            Console.WriteLine("screen: scene " + scene);
        }
        foreach (Text t in Scenes.texts)
        {
            string old;
            if (Visible(t ? t.gameObject : null) && t.text.Length > 0 && (!shown.TryGetValue(t.name, out old) || old != t.text))
            {
                shown[t.name] = t.text;
                Console.WriteLine("screen: " + t.name + " = " + t.text.Replace("\n", " | "));
            }
        }
        foreach (string name in Watched)
        {
            string now = Visible(GameObject.Find(name)) ? "shown" : "hidden", old;
            if (shown.TryGetValue(name, out old) ? old != now : now == "shown")
            {
                shown[name] = now;
                Console.WriteLine("screen: " + name + " " + now);
            }
        }
    }
}
