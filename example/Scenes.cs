// The engine host's part for the game's three scenes, on the engine stand-in: each builder creates
// the scene's root objects (what the scene files held: the scripts, the panels, the sized groups and
// the prefabs), and Tap/Type/Show are a player's finger and eyes. Everything else the scripts look up
// comes from the stand-in's blank placeholders.
using System;
using System.Text;
using UnityEngine;

public static class Scenes
{
    public static readonly string[] Panels = { "Panel_InGameBG", "Panel_InGame", "Panel_InGameUI", "Panel_Menu",
        "Panel_Select", "Panel_Guide", "Panel_Loading", "Panel_Message" };

    public static void Register()
    {
        Host.RegisterScene(0, LoadingScene);
        Host.RegisterScene(1, MainScene);
        Host.RegisterScene(Scene.GAMEINTRO, IntroScene);
    }

    static void LoadingScene()
    {
        new GameObject("PlayerData").AddComponent<PlayerData>();
        Transform panel = new GameObject("Panel_Loading").transform;
        Label(panel.GetChild(2).GetChild(0), "Google Play Games");     // sign-in buttons
        Label(panel.GetChild(2).GetChild(1), "Guest");
        Label(panel.GetChild(3).GetChild(0), "한국어");                 // languages
        Label(panel.GetChild(3).GetChild(1), "English");
        new GameObject("Scene_Loading").AddComponent<Scene_Loading>().Panel_Loading = panel;
    }

    static void MainScene()
    {
        GameObject game = new GameObject("Game");
        Sound(game.AddComponent<SoundManager>());
        GameUiController ui = game.AddComponent<GameUiController>();
        foreach (string name in Panels)
        {
            typeof(GameUiController).GetField(name).SetValue(ui, new GameObject(name).transform);
        }
        foreach (System.Type type in new[] { typeof(GameManager), typeof(Menu_InGame), typeof(Menu_Costume), typeof(Menu_Achievement),
            typeof(Menu_Shop), typeof(Menu_Mail), typeof(Menu_Setting), typeof(Menu_Message), typeof(Menu_Gamemode),
            typeof(Menu_Guide), typeof(Map_Pool), typeof(Map_Play) })
        {
            game.AddComponent(type);
        }
        var lim = PlayerData.Dat_Limit;

        Transform inGame = ui.Panel_InGame.GetChild(0);
        Avatar(inGame.GetChild(1).GetChild(0));
        Size(inGame.GetChild(1).GetChild(1), 6);                // effects
        Size(inGame.GetChild(0).GetChild(1), 5);                // meter labels
        Size(inGame.GetChild(3), lim.Gamemode_Lim);             // end markers, one per zone
        Size(inGame.GetChild(4), lim.Gamemode_Lim);
        for (int i = 0; i < 30; i++)                            // floors, each with the seabed's fish at child 2
        {
            inGame.GetChild(2).GetChild(i).GetChild(2).gameObject.AddComponent<Prefab_Mode2_Move>();
        }
        Size(ui.Panel_InGameUI.GetChild(2).GetChild(2), 2);     // item slots
        ui.Panel_InGameUI.GetChild(3).GetChild(1).gameObject.SetActive(false);  // revive offer, off until a game over offers it

        Transform menu = ui.Panel_Menu;
        Size(menu.GetChild(1).GetChild(2), 2);                  // recharge: carrots, diamonds
        Size(menu.GetChild(1).GetChild(3), 2);                  // bonus: ad diamonds, free item
        Size(menu.GetChild(3), 9);                              // menu buttons
        Avatar(menu.GetChild(3).GetChild(0).GetChild(5).GetChild(0));
        Size(menu.GetChild(4).GetChild(7).GetChild(1), lim.Costume_Lim);
        Size(menu.GetChild(4).GetChild(3), lim.Stat_Lim);
        Avatar(menu.GetChild(4).GetChild(2).GetChild(0));       // preset
        Avatar(menu.GetChild(4).GetChild(9).GetChild(3));       // draw / upgrade result
        Avatar(menu.GetChild(4).GetChild(8).GetChild(3).GetChild(2).GetChild(0));
        Avatar(menu.GetChild(4).GetChild(8).GetChild(3).GetChild(2).GetChild(1));
        Size(menu.GetChild(5).GetChild(4).GetChild(1), lim.Achievement_Lim);
        Size(menu.GetChild(6).GetChild(5).GetChild(0).GetChild(2), lim.Item_Lim);
        Size(menu.GetChild(6).GetChild(5).GetChild(1).GetChild(0), lim.Money_Lim);
        Size(menu.GetChild(6).GetChild(5).GetChild(2).GetChild(0), lim.Money_Lim);
        Size(menu.GetChild(7).GetChild(5).GetChild(1), 20);     // mail slots
        Size(menu.GetChild(8).GetChild(4).GetChild(2), 2);      // languages

        int[] options = { 2, 6, 1, 1 };                         // yes/no, guide topics, ok, buy layer 2
        for (int i = 0; i < options.Length; i++)
        {
            Size(ui.Panel_Select.GetChild(2 + i).GetChild(3), options[i]);
        }
        for (int i = 0; i < 6; i++)                             // guide topics, 3 pages each
        {
            for (int j = 0; j < 3; j++) ui.Panel_Guide.GetChild(2 + i).GetChild(j).GetComponent<UISprite>().spriteName = "Guide_" + i + "_" + j;
        }
        Avatar(ui.Panel_Loading.GetChild(1).GetChild(3).GetChild(0));
    }

    static void IntroScene()
    {
        Sound(new GameObject("SoundManager").AddComponent<SoundManager>());
        Transform group = new GameObject("Group_Intro").transform;
        for (int e = 0; e < 2; e++)                             // episodes (zones), pages, layers
        {
            for (int p = 0; p < 4; p++)
            {
                for (int l = 0; l < 3; l++)
                {
                    GameObject layer = group.GetChild(2).GetChild(e).GetChild(p).GetChild(l).gameObject;
                    layer.AddComponent<UISprite>().spriteName = "Intro_" + e + "_" + p + "_" + l;
                    TweenAlpha fade = layer.AddComponent<TweenAlpha>();
                    fade.from = 0f;
                    fade.to = 1f;
                    fade.duration = 0.5f;
                }
            }
        }
        new GameObject("Scene_Intro").AddComponent<Scene_Intro>().Group_Intro = group;
    }

    // The group gets n children (the stand-in adds blank ones up to the index asked for).
    static void Size(Transform group, int n)
    {
        if (n > 0) group.GetChild(n - 1);
    }

    // A button's caption, as the scene's art has it.
    static void Label(Transform button, string text)
    {
        button.GetChild(0).GetComponent<UILabel>().text = text;
    }

    // The avatar prefab: child 1 the eyes, children 2 and 3 the costume layers, "Avt_0" meaning none.
    static void Avatar(Transform t)
    {
        t.GetChild(2).GetComponent<UISprite>().spriteName = "Avt_0";
        t.GetChild(3).GetComponent<UISprite>().spriteName = "Avt_0";
        t.gameObject.AddComponent<Prefab_Crt_Avt>();
    }

    static void Sound(SoundManager sound)
    {
        sound.BGM = sound.transform.GetChild(0).gameObject.AddComponent<AudioSource>();
        sound.FX = sound.transform.GetChild(1).gameObject.AddComponent<AudioSource>();
        foreach (var field in typeof(SoundManager).GetFields())
        {
            if (field.FieldType == typeof(AudioClip)) field.SetValue(sound, new AudioClip { name = field.Name });
        }
    }

    /// <summary>A tap: the trigger's onPress then onClick, when it is active; else why not (null when tapped).</summary>
    public static string Tap(string path)
    {
        GameObject go = Host.Find(path);
        if (go == null) return path + ": not found";
        if (!go.activeInHierarchy) return path + ": not active";
        foreach (UIEventTrigger trigger in go.GetComponents<UIEventTrigger>())
        {
            try
            {
                EventDelegate.Execute(trigger.onPress);
                EventDelegate.Execute(trigger.onClick);
            }
            catch (Exception e)
            {
                Host.Fail(trigger, e);
                return "error: " + e.GetType().Name + ": " + e.Message;
            }
            return null;
        }
        return path + ": no trigger";
    }

    public static string Type(string path, string text)
    {
        GameObject go = Host.Find(path);
        if (go == null) return path + ": not found";
        go.GetComponent<UIInput>().value = text;
        return null;
    }

    /// <summary>The screen as text: every active label's text and sprite's name, with path and position.</summary>
    public static string Show()
    {
        StringBuilder text = new StringBuilder();
        foreach (GameObject root in Host.Roots) Show(root.transform, text);
        return text.ToString();
    }

    static void Show(Transform t, StringBuilder text)
    {
        if (!t.gameObject.activeSelf) return;
        string at = Host.Path(t) + " (" + t.localPosition.x + ", " + t.localPosition.y + ") ";
        foreach (UILabel label in t.GetComponents<UILabel>())
        {
            if (label.enabled && !string.IsNullOrEmpty(label.text)) text.AppendLine(at + "label: " + label.text.Replace("\n", "\\n"));
        }
        foreach (UISprite sprite in t.GetComponents<UISprite>())
        {
            if (sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName)) text.AppendLine(at + "sprite: " + sprite.spriteName);
        }
        foreach (UIProgressBar bar in t.GetComponents<UIProgressBar>()) text.AppendLine(at + "bar: " + bar.value.ToString("0.00"));
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), text);
    }

    /// <summary>Runs frames for the given game seconds; paced sleeps so they take that long in real time.</summary>
    public static void Run(float seconds, bool paced = false)
    {
        DateTime next = DateTime.UtcNow;
        for (float t = 0; t < seconds; t += Host.Step)
        {
            Host.Frame();
            next = next.AddSeconds(Host.Step);
            TimeSpan ahead = next - DateTime.UtcNow;
            if (paced && ahead > TimeSpan.Zero) System.Threading.Thread.Sleep(ahead);
        }
    }
}
