/*
 * Runs the loading scene from a cold start and checks its progress bar, sign-in, language choice,
 * first-visit episode, and the popups it shows for server settings and failures. Set rewrites one
 * top-level key of the server's settings file before the scene asks for it. SignInScreen loads
 * scene 0 and waits until more than one step is done and the guest button shows. Restart between
 * stages clears the app's statics but keeps prefs and the server's files, which is how remembered
 * sign-in and language are checked.
 */
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoadingTests : GameTest
{
    const string Guest = "Panel_Loading/2/1";

    void Set(string key, JsonNode value)
    {
        Settings(s =>
        {
            JsonNode settings = JsonNode.Parse(s);
            settings[key] = value;
            return settings.ToJsonString();
        });
    }

    static void SignInScreen()
    {
        Host.LoadScene(0);
        Until(() => Scene_Loading.Load_Current > 1 && Active(Guest));
    }

    static float Bar
    {
        get { return Host.Find("Panel_Loading/4").GetComponent<UIProgressBar>().value; }
    }

    [Fact]
    public void Start_fills_the_bar_in_17_steps_then_opens_the_main_scene_with_the_notice()
    {
        Set("notice", "Carrot sale today");
        SignInScreen();
        // At the sign-in screen two of the seventeen steps are done, so the bar reads 2/17, about
        // 0.1176, to four places.
        Assert.Equal(2f / 17f, Bar, 4);
        Assert.Null(Scenes.Tap(Guest));
        float last = Bar;
        // Checks on every frame that the bar never moves back while the remaining steps run up to
        // 17.
        Until(() =>
        {
            Assert.True(Bar >= last);
            last = Bar;
            return Scene_Loading.Load_Current.Equals(17);
        });
        Assert.Equal(1f, Bar);
        Assert.Equal("게임을 시작하는 중...", Label("Panel_Loading/4/3"));
        Until(() => InMenu);
        Frames(1f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Active("Panel_Menu/9"));
        Assert.Contains("label: Carrot sale today", Screen);
    }

    [Fact]
    public void Language_buttons_switch_the_texts()
    {
        SignInScreen();
        // Picks a language on the sign-in screen. The English label after Restart shows the choice
        // outlived the restart.
        Tap("Panel_Loading/3/1");
        Restart();
        SignIn();
        Assert.Equal("[a60400]Best [000000]0", Label("Panel_Menu/3/0/3"));
        Tap("Panel_Menu/3/6");
        // Settings button 0 stores 0 in Setting_Language and shows the first language's text.
        // Button 1 switches back, given up to 10 game seconds.
        Tap("Panel_Menu/8/4/2/0");
        Assert.Contains("label: 언어를 바꿨어요.", Screen);
        Assert.Equal(0, PlayerPrefs.GetInt("Setting_Language"));
        Tap("Panel_Menu/8/4/2/1");
        Until(() => Screen.Contains("label: Language changed."), 10f);
    }

    [Theory]
    [InlineData("Panel_Loading/2/0", "Player", "gdevice-0001")]
    [InlineData(Guest, "Guest", "device-0001")]
    public void Sign_in_is_remembered_and_starts_by_itself_next_time(string button, string name, string id)
    {
        SignIn(button);
        Assert.Equal(name, Label("Panel_Menu/2/1"));
        // The server's players file holds the account id that each sign-in button uses.
        Assert.Contains("\"" + id + "\"", File.ReadAllText(Path.Combine(ServerFolder, "players.json")));
        Restart();
        Host.LoadScene(0);
        Until(() =>
        {
            // After Restart the remembered account loads by itself: once loading has started, the
            // sign-in button never shows.
            Assert.False(Scene_Loading.Load_Current > 0 && Active(button));
            return InMenu;
        });
        Frames(1f);
        Assert.Equal(name, Label("Panel_Menu/2/1"));
    }

    [Fact]
    public void First_visit_plays_the_zone_episode_until_skipped()
    {
        SignInScreen();
        Tap(Guest);
        Until(() => InMenu);
        Frames(1f);
        CloseNotice();
        // A first visit plays the zone's episode: only its first picture group shows, and the
        // music plays at 0.3.
        Until(() => Active("Group_Intro/2/0/0/0"));
        Assert.False(Active("Group_Intro/2/1"));
        Assert.Contains("music: BGM_Forest (volume 0.3)", Output.ToString());
        Frames(1.5f);
        // After 1.5 more seconds the episode shows its next picture.
        Assert.Contains("sprite: Intro_0_0_1", Screen);
        Tap("Group_Intro/1");
        Until(() => InMenu);
        Frames(3f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // Skipping returns to the menu scene and stores Intro0 = 1.
        Assert.Equal(1, PlayerPrefs.GetInt("Intro0"));
    }

    [Fact]
    public void Loading_popups_for_update_closed_server_ban_and_error()
    {
        // A minimum version above the app's opens the update popup. Its button opens the store
        // page and quits.
        Set("min_version", "1.0.10");
        Host.LoadScene(0);
        Until(() => Active("Panel_Loading/5"));
        Assert.Equal("새 버전이 나왔어요. 업데이트해 주세요.", Label("Panel_Loading/5/3/1"));
        Tap("Panel_Loading/5/2");
        Assert.Contains("open url: market://details?id=com.example.game", Output.ToString());
        Assert.Contains("quit", Output.ToString());

        Set("min_version", "1.0.0");
        // With the server marked closed, the popup shows the maintenance text and its button opens
        // a web page.
        Set("open", false);
        Restart();
        Host.LoadScene(0);
        Until(() => Active("Panel_Loading/5"));
        Assert.Equal("서버 점검 중이에요. 잠시 후 다시 와 주세요.", Label("Panel_Loading/5/3/1"));
        Tap("Panel_Loading/5/2");
        Assert.Contains("open url: https://www.facebook.com/examplegame", Output.ToString());

        Set("open", true);
        // Bans the guest's device id. The popup shows the ban's end and reason, and closing it
        // returns to the sign-in buttons with Sign cleared to 0.
        Set("bans", JsonNode.Parse("[{\"id\":\"device-0001\",\"why\":\"cheating\",\"until\":\"2099-01-01\"}]"));
        Restart();
        SignInScreen();
        Tap(Guest);
        Until(() => Active("Panel_Loading/5"));
        Assert.Equal("이용이 제한된 계정이에요.\n[ffff00]기간: [-]2099-01-01\n[ffff00]사유: [-]cheating", Label("Panel_Loading/5/3/1"));
        Tap("Panel_Loading/5/2");
        Assert.True(Active(Guest) && !Active("Panel_Loading/4"));
        Assert.Equal(0, PlayerPrefs.GetInt("Sign"));

        // With no server, loading shows an error popup, and closing it returns to the sign-in
        // buttons.
        Server.Stop();
        Restart();
        Host.LoadScene(0);
        Until(() => Active("Panel_Loading/5"));
        Assert.StartsWith("오류가 발생했어요: [ffff00]", Label("Panel_Loading/5/3/1"));
        Tap("Panel_Loading/5/2");
        Assert.True(Active(Guest));

        // Signing in again after a failed notice or data load runs that step again and finishes.
        Set("notice", "Back again");
        Set("bans", new JsonArray());
        // Starts the server again on the same port with a new notice, so signing in reruns the
        // failed step and shows that notice.
        Server.Start(port);
        Tap(Guest);
        Until(() => InMenu);
        Frames(1f);
        Assert.Equal(17, Scene_Loading.Load_Current);
        Assert.Contains("label: Back again", Screen);
        // The remembered sign-in now loads by itself. Stopping the server once two steps are done
        // makes a later step fail. Signing in again still finishes all 17 steps.
        Restart();
        Host.LoadScene(0);
        Until(() => Scene_Loading.Load_Current > 2);
        Server.Stop();
        Until(() => Active("Panel_Loading/5"));
        Server.Start(port);
        Tap("Panel_Loading/5/2");
        Tap(Guest);
        Until(() => InMenu);
        Assert.Equal(17, Scene_Loading.Load_Current);
    }
}
