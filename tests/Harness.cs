// Drives the game as the start does: the example's scenes, the server stand-in in-process on a free
// loopback port with a temporary folder, PlayerPrefs in that folder, frames run without waiting.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string Folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    protected readonly string ServerFolder;
    protected readonly StringWriter Output = new StringWriter();
    protected GameServer Server;
    protected int port;

    protected GameTest()
    {
        ServerFolder = Path.Combine(Folder, "server");
        Directory.CreateDirectory(ServerFolder);
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Server = new GameServer(ServerFolder);
        Server.Start(port);
        PlayerData.Server_Url = "http://127.0.0.1:" + port + "/";
        Host.DataFolder = Folder;
        Host.WaitForWeb = true;
        Host.Quiet = true;
        Host.Out = Output;
        Restart();
    }

    /// <summary>The app started again, as after a quit: objects and statics of the last run gone, prefs and server kept.</summary>
    protected static void Restart()
    {
        Host.Reset();
        PlayerData.instance = null;
        PlayerData.Notice_Showed = false;
        Scene_Loading.Load_Current = 0;
        Scenes.Register();
    }

    public void Dispose()
    {
        Host.Reset();
        Server.Stop();
        try { Directory.Delete(Folder, true); } catch (IOException) { }
    }

    /// <summary>Edits the server's settings file, as a person would.</summary>
    protected void Settings(Func<string, string> edit)
    {
        string file = Path.Combine(ServerFolder, "settings.json");
        File.WriteAllText(file, edit(File.ReadAllText(file)));
    }

    protected static void Frames(float seconds)
    {
        Scenes.Run(seconds);
    }

    /// <summary>Runs frames until the condition holds; fails after the given game seconds.</summary>
    protected static void Until(Func<bool> done, float seconds = 30f)
    {
        for (float t = 0; !done(); t += Host.Step)
        {
            Assert.True(t < seconds, "timed out; errors: " + string.Join("\n", Host.Errors));
            Host.Frame();
        }
    }

    /// <summary>A tap that must reach its trigger, then a second of frames.</summary>
    protected static void Tap(string path, float seconds = 1f)
    {
        Assert.Null(Scenes.Tap(path));
        Frames(seconds);
    }

    protected static string Screen
    {
        get { return Scenes.Show(); }
    }

    protected static string Label(string path)
    {
        return Host.Find(path).GetComponent<UILabel>().text;
    }

    /// <summary>Waits until the text of that key is on the screen.</summary>
    protected static void Says(string key)
    {
        Until(() => Screen.Contains(Localization.Get(key)));
    }

    protected static bool Active(string path)
    {
        GameObject go = Host.Find(path);
        return go != null && go.activeInHierarchy;
    }

    protected static bool InMenu
    {
        get
        {
            return SceneManager.GetActiveScene().buildIndex.Equals(1) && GameUiController.Loaded
                && !GameUiController._Loading.activeSelf && Menu_InGame.Loaded;
        }
    }

    /// <summary>Starts the game from its loading scene, signs in as a guest and waits for the main menu.</summary>
    protected void SignIn(string button = "Panel_Loading/2/1")
    {
        Host.LoadScene(0);
        Until(() => Scene_Loading.Load_Current > 1 && Active(button));
        Tap(button);
        Until(() => InMenu);
        Frames(1f);
        CloseNotice();
        if (SceneManager.GetActiveScene().buildIndex.Equals(Scene.GAMEINTRO))
        {
            Tap("Group_Intro/1");
            Until(() => InMenu);
            Frames(1f);
        }
    }

    /// <summary>Closes the notice shown on start, when it is shown.</summary>
    protected void CloseNotice()
    {
        if (Active("Panel_Menu/9/3")) Tap("Panel_Menu/9/3");
    }

    /// <summary>Types a coupon code in the open settings and sends it.</summary>
    protected static void Coupon(string code)
    {
        Assert.Null(Scenes.Type("Panel_Menu/8/3/2/1", code));
        Tap("Panel_Menu/8/3/3");
    }

    /// <summary>Pages through a first-time guide, when one is shown.</summary>
    protected static void CloseGuide()
    {
        while (Active("Panel_Guide/1")) Tap("Panel_Guide/1");
    }

    /// <summary>The signed-in player's record as the server keeps it (null before the first save).</summary>
    protected System.Text.Json.Nodes.JsonNode Record()
    {
        var players = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(Path.Combine(ServerFolder, "players.json")));
        string record = (string)players[PlayerData._sid]["record"];
        return record == "" ? null : System.Text.Json.Nodes.JsonNode.Parse(record);
    }
}
