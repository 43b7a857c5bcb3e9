// The Unity editor's part: builds each scene's objects in code, as the saved scenes would hold
// them, with the scripts' public fields wired and each button's onClick pointing at the game's
// method. Engine.SceneBuilder calls Build with the loaded level's name.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    public static string serverUrl = "http://127.0.0.1:8642";
    public static Dictionary<string, Button> buttons = new Dictionary<string, Button>();
    public static List<Text> texts = new List<Text>();
    public static InputField nameField;
    public static InputBox nameBox;
    public static readonly string[] Teams = { "IND", "AUS", "ENG", "NZ", "SL", "SA", "WI", "PAK" };

    public static void Build(string scene)
    {
        buttons.Clear();
        texts.Clear();
        Make("GameManager", null).AddComponent<GameManager>();
        SoundManagaer sound = Make("SoundManager", null).AddComponent<SoundManagaer>();
        foreach (FieldInfo f in typeof(SoundManagaer).GetFields())
        {
            if (f.FieldType == typeof(AudioSource)) { f.SetValue(sound, Make(f.Name, sound.gameObject).AddComponent<AudioSource>()); }
        }
        Make("ThirdParties", null).AddComponent<ThirdParties>().link_remote_data = serverUrl + "/remote_data.json";

        if (Array.IndexOf(Teams, scene) >= 0)
        {
            Match();
            return;
        }
        ButtonHandler handler = Make("ButtonHandler", null).AddComponent<ButtonHandler>();
        MoreGames(handler);
        if (scene == "IntroScene")
        {
            Intro(handler);
        }
        else if (scene == "MatchSelection")
        {
            GameObject teams = Ui("Teams", null);
            Tween(teams, 0.3f);
            foreach (string team in Teams) { Button(team, teams, () => handler.SelectTeam(team)); }
            foreach (int wickets in new[] { 1, 3, 5 }) { Button("Wickets" + wickets, teams, () => handler.SelectWickets(wickets)); }
            Button("Home", null, () => handler.LoadScene("Home"));
        }
        else if (scene == "HelpScene")
        {
            Label("HelpText", null).text = "Tap when the ball reaches the bat. Watch out for the duck!";
            Button("Home", null, () => handler.LoadScene("Home"));
        }
        else if (scene == "GameOverScene")
        {
            GameOverScreen(handler);
        }
        else
        {
            throw new ArgumentException("no scene named " + scene);
        }
    }

    static GameObject Make(string name, GameObject parent, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        Place(go, parent, x, y);
        return go;
    }

    static GameObject Ui(string name, GameObject parent, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        Place(go, parent, x, y);
        return go;
    }

    static void Place(GameObject go, GameObject parent, float x, float y)
    {
        if (parent != null) { go.transform.SetParent(parent.transform); }
        go.transform.localPosition = new Vector3(x, y, 0);
    }

    static GameObject Button(string name, GameObject parent, UnityAction onClick)
    {
        GameObject go = Ui(name, parent);
        Button b = go.AddComponent<Button>();
        b.onClick.AddListener(onClick);
        buttons[name] = b;
        return go;
    }

    static Text Label(string name, GameObject parent)
    {
        Text t = Ui(name, parent).AddComponent<Text>();
        texts.Add(t);
        return t;
    }

    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static GameObject Scaled0(GameObject go)
    {
        go.transform.localScale = new Vector3(0, 0, 0);
        return go;
    }

    static void Tween(GameObject go, float multiplier)
    {
        TweenY tween = go.AddComponent<TweenY>();
        tween.time = 0.5f;
        tween.multiplier = multiplier;
    }

    static GameObject SoundButton(GameObject parent)
    {
        GameObject go = Button("Sound", parent, () => SoundManagaer._obj.ToggleSound());
        Ui("on", go);
        Ui("off", go);
        return go;
    }

    /// <summary>The more-games panel waits below the screen; its grid holds one strip a game.</summary>
    static void MoreGames(ButtonHandler handler)
    {
        GameObject panel = Ui("MoreGames", null, 0, -Screen.height);
        Tween(panel, 0.5f);
        GameObject strip = Ui("Strip", null);
        strip.AddComponent<Button>();
        Ui("Icon", strip).AddComponent<Image>();
        Ui("Name", strip).AddComponent<Text>();
        Engine.Prefab(strip);
        Ui("MoreGamesGrid", panel).AddComponent<MoreGamesData>().m_strip = strip;
        Button("MoreGames", null, handler.ShowScrollView);
    }

    static void Leaderboard(ButtonHandler handler)
    {
        GameObject panel = Scaled0(Ui("LeaderboardPanel", null));
        LeaderboardData board = panel.AddComponent<LeaderboardData>();
        board.link_leaderboard = serverUrl + "/leaderboard";
        board.leaderboardText = Label("LeaderboardText", panel);
        Button("Leaderboard", null, handler.ShowGlobalLeaderboard);
    }

    static void Intro(ButtonHandler handler)
    {
        Leaderboard(handler);
        GameObject panel = Scaled0(Ui("EnterNamePanel", null));
        RegesterUserScreen register = panel.AddComponent<RegesterUserScreen>();
        register.link_register_user = serverUrl + "/register";
        register.link_update_score = serverUrl + "/update_score";
        register.WelcomeText = Hidden(Label("WelcomeText", null).gameObject);
        register.EditButn = Hidden(Button("EditName", null, register.EditName));
        nameField = Ui("NameField", panel).AddComponent<InputField>();
        nameBox = panel.AddComponent<InputBox>();
        nameBox.ipText = nameField.gameObject;
        nameBox.dummyObject = Label("Placeholder", panel).gameObject;
        nameBox.dummyObject.GetComponent<Text>().text = "Enter your name";
        nameBox.continueButn = Hidden(Button("Continue", panel, register.ContinueGame));
        nameBox.requiredText = Hidden(Label("Required", panel).gameObject);
        nameBox.requiredText.GetComponent<Text>().text = "At least 3 letters";
        Button("Play", null, () => handler.LoadScene("Play")).AddComponent<ButtonWiggle>();
        Button("Help", null, () => handler.LoadScene("Help"));
    }

    /// <summary>
    /// The pitch: balls come from the right toward the stumps at x -5.6, the bat meets them near x
    /// -4.5, and a batted ball flies right into the run zones at the screen's edge, the higher the
    /// more runs, past the duck that flies up and down at x 3.
    /// </summary>
    static void Match()
    {
        GameObject player = Make("Player", null, -4.9f, -2.5f);
        player.AddComponent<Animator>();
        PlayerController pc = player.AddComponent<PlayerController>();
        pc._cam = Make("Main Camera", null).AddComponent<Camera>();

        GameObject save = Hidden(Ui("SaveMeScreen", null));
        pc.SaveMeScreen = save;
        pc.saveMeButtons = new[] { Ui("BuySave", save), Button("WatchVideo", save, pc.ShowVideoAds) };
        pc.wicket_text = Label("SaveMeText", save);

        pc.ScoreBoard = Ui("ScoreBoard", null);
        for (int place = 0; place < 6; place++)
        {
            GameObject digit = Ui("Digit" + place, pc.ScoreBoard);
            for (int glyph = 0; glyph < 10; glyph++) { Ui(glyph.ToString(), digit); }
        }
        pc.scoreText = Label("ScoreText", null).gameObject;
        pc.bestScoreText = Label("BestScoreText", null).gameObject;
        pc.wicketsLeftText = Label("WicketsLeftText", null).gameObject;
        pc.RunsText = Label("RunsText", null).gameObject;
        pc.HighScore_popup = Ui("HighScorePopup", null);
        pc.HighScore_popup.AddComponent<Animator>();
        pc.pauseScreen = Hidden(Ui("PauseScreen", null));
        Button("Resume", pc.pauseScreen, pc.ResumeGame);
        Button("Pause", null, pc.PauseGame);
        pc.SoundHandler = Hidden(SoundButton(null));
        pc.tapToplay = Ui("TapToPlay", null);
        Tween(pc.tapToplay, 0.1f);

        GameObject fireworks = Make("Fireworks", null);
        fireworks.AddComponent<DestroyObj>();
        Engine.Prefab(fireworks);
        pc.Fireworks = new[] { fireworks };
        Make("FireworksPosition", null);
        pc.bheemEyes = Make("BheemEyes", null);
        FlashController flash = Make("CameraFlash", null).AddComponent<FlashController>();
        flash.xRangeMin = -8;
        flash.xRangeMax = 8;
        flash.yRangeMin = 2;
        flash.yRangeMax = 4.5f;
        pc.duckObject = Make("Duck", null, 3, 0);
        pc.duckObject.AddComponent<Collider2D>();
        pc.Audience = new[] { Make("Audience1", null), Make("Audience2", null) };
        foreach (GameObject fans in pc.Audience) { fans.AddComponent<Animator>(); }
        Make("SIX_TXT", null).AddComponent<Animator>();
        Make("FOUR_TXT", null).AddComponent<Animator>();

        GameObject ball = Make("Ball", null);
        ball.AddComponent<Collider2D>().size = new Vector2(0.3f, 0.3f);
        ball.AddComponent<BallController>().bounceMaterial = new PhysicsMaterial2D();
        Engine.Prefab(ball);
        pc.ballObject_Bowl = new[] { ball };
        GameObject batted = Make("BattedBall", null);
        batted.AddComponent<Rigidbody2D>();
        batted.AddComponent<Collider2D>().size = new Vector2(0.3f, 0.3f);
        batted.AddComponent<BatBallController>();
        batted.AddComponent<DestroyObj>();
        Hidden(Make("SixTrail", batted));
        Engine.Prefab(batted);
        pc.ballObject_Bat = batted;

        GameObject zones = Make("Runs_container", null);
        float[] bottom = { -8, -3, -1, 0.6f, 2 }, top = { -3, -1, 0.6f, 2, 9 };
        string[] runs = { "1", "2", "3", "4", "6" };
        for (int z = 0; z < runs.Length; z++)
        {
            Collider2D zone = Make(runs[z], zones, 0, (bottom[z] + top[z]) / 2).AddComponent<Collider2D>();
            zone.size = new Vector2(1, top[z] - bottom[z]);
        }
        pc.Runs_container_new = Make("Runs_container_new", null);
        GameObject stumps = Make("Stumps", null, -5.6f, -3);
        stumps.AddComponent<Collider2D>().size = new Vector2(0.6f, 2);
        stumps.AddComponent<Animator>();
    }

    static void GameOverScreen(ButtonHandler handler)
    {
        Leaderboard(handler);
        GameObject over = Ui("GameOver", null);
        GameOver gameOver = over.AddComponent<GameOver>();
        gameOver.starContainer = Ui("Stars", over);
        for (int star = 1; star <= 5; star++) { Ui("Star" + star, gameOver.starContainer); }
        gameOver.soundContainer = SoundButton(over);
        gameOver.Selected_Wicket_Text = Label("SelectedWicketText", over).gameObject;
        gameOver.cur_score = Label("CurrentScore", over);
        gameOver.best_score = Label("BestScore", over);
        gameOver.besttemp_score = Label("BestLabel", over);
        foreach (string best in new[] { "bestScore_1", "bestScore_3", "bestScore_5" }) { Label(best, over); }
        Button("Home", null, () => handler.LoadScene("Home"));
        Button("Replay", null, () => handler.LoadScene("Replay"));

        GameObject popup = Scaled0(Ui("RatePopup", null));
        RateMyApp rate = popup.AddComponent<RateMyApp>();
        rate._messageText = Label("RateText", popup);
        Button("RateNow", popup, rate.RateNow);
        Button("RemindLater", popup, rate.RemindLater);
    }
}
