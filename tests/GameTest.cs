/*
 * Sets up every test class with a shared server, a fresh engine per test and input helpers. The
 * server starts once, on first use of GameTest, and is also published as http_proxy. Each
 * constructor rebuilds the engine with its output captured into log, and each helper drives one
 * input, usually followed by engine steps so its effect can be asserted at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh engine loop that builds the example's scenes, with one server
/// stand-in for all tests, reached directly and through http_proxy.
/// </summary>
public abstract class GameTest
{
    static readonly GameServer server = StartServer();
    protected readonly List<string> log = new List<string>();

    static GameServer StartServer()
    {
        // Listens on the port after the configured one, e.g. 8081 when PortSetting returns 8080.
        GameServer s = new GameServer(GameServer.PortSetting() + 1);
        Environment.SetEnvironmentVariable("http_proxy", s.BaseUrl);
        return s;
    }

    protected GameTest()
    {
        Engine.Reset();
        Engine.Output = log.Add;
        Engine.SceneBuilder = Scenes.Build;
        Scenes.serverUrl = server.BaseUrl;
        // The fixed seed makes random choices repeat from test to test, and the new device id
        // makes each test appear as a new device.
        UnityEngine.Random.InitState(1);
        SystemInfo.deviceUniqueIdentifier = Guid.NewGuid().ToString("N");
    }

    protected static void Load(string scene)
    {
        Engine.LoadLevel(scene);
        Engine.Step();
    }

    protected static void StartMatch(int wickets)
    {
        Load("MatchSelection");
        Click("IND");
        Click("Wickets" + wickets);
        // These two extra frames let the scene change from the wicket button take effect; the
        // match tests expect the scene named IND afterwards.
        Engine.Step();
        Engine.Step();
    }

    protected static void Click(string button) { Scenes.buttons[button].onClick.Invoke(); }

    protected static void Type(string name)
    {
        Scenes.nameField.text = name;
        // The field is set before the handler is called, so the handler reads the new text.
        Scenes.nameBox.onClickedInputBox(Scenes.nameField);
    }

    protected static void Back()
    {
        Engine.Press(KeyCode.Escape);
        Engine.Step();
    }

    protected static void Tap()
    {
        Engine.Tap(960, 540);
        Engine.Step();
    }

    protected static GameObject Find(string name) { return GameObject.Find(name); }
    protected static string Label(string name) { return Find(name).GetComponent<Text>().text; }
}
