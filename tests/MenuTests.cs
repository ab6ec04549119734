/*
 * Checks the main menu's screens (achievements, mail, coupons, settings, notice, guides, message
 * banners and sound) and direct PlayerData.Data_Save calls. Each check looks at both the screen
 * and the server's players.json. PlayRun plays one short run with the in-game jump buttons and
 * returns to the menu. Player reads the signed-in player's entry from the server's file, and Saved
 * parses its record string with JsonUtility into PlayerData.Record. Several tests set PlayerData
 * fields or call menu methods directly, changing only the game's memory until something saves.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    // One run: one jump onto a floor, then jumps until a fall ends it; back to the menu.
    static void PlayRun()
    {
        Tap("Panel_Menu/3/0", 3f);
        // Gives up after 50 taps, listing the host's errors, if the run's result button never
        // appears.
        for (int n = 0; !Active("Panel_InGameUI/3/2/6/1"); n++)
        {
            Assert.True(n < 50, "the run did not end; errors: " + string.Join("\n", Host.Errors));
            // A slot counts as floor when its Pool_Int entry's second value is above 0. While
            // J_Meter is 0, the tap is 1/0 if the next slot is floor and 1/1 if not. Once J_Meter
            // is nonzero the choice flips: a floor next gives 1/1 and a gap gives 1/0. The loop
            // relies on this to end the run.
            int next = (GameManager.J_Count + 1) % GameUiController.ChildCount_InFloor;
            bool floor = GameUiController.Pool_Int[next][1] > 0;
            Tap(floor == GameManager.J_Meter.Equals(0) ? "Panel_InGameUI/1/0" : "Panel_InGameUI/1/1", 2f);
        }
        Tap("Panel_InGameUI/3/2/6/1", 2f);
        Until(() => InMenu && Active("Panel_Menu/3/4"));
    }

    // The signed-in player's entry in the server's file.
    JsonElement Player()
    {
        JsonElement players = JsonDocument.Parse(File.ReadAllText(Path.Combine(ServerFolder, "players.json"))).RootElement;
        JsonElement player;
        // When the player is not in the file this returns a default element with ValueKind
        // Undefined, which the unregister check tests for.
        return players.TryGetProperty(PlayerData._sid, out player) ? player : default(JsonElement);
    }

    PlayerData.Record Saved()
    {
        // Parses the record string the server stored for the player.
        return JsonUtility.FromJson<PlayerData.Record>(Player().GetProperty("record").GetString());
    }

    [Fact]
    public void Achievements_level_up_after_a_run_raises_rank_and_bonus()
    {
        SignIn();
        PlayRun();
        Tap("Panel_Menu/3/4");
        // One run completes achievement 4's progress, shown as 1/1.
        Assert.Equal("1/1", GameUiController.MAchis_Gxt[4].text);
        int dia = PlayerData.Usr_Para.Money[1];
        Tap("Panel_Menu/5/4/1/4/3");
        // The level-up reward goes straight to the player, with no mail banner, adding 5 diamonds
        // and saving level 1.
        Assert.DoesNotContain(Localization.Get("message_mail_item"), Screen);
        Assert.Equal(1, PlayerData.Usr_Achi.Level[4]);
        Assert.Equal(dia + 5, PlayerData.Usr_Para.Money[1]);
        Until(() => Screen.Contains(Localization.Get("message_achievement_get")), 5f);
        // Rank 1 gives a 0.5% bonus. At rank 57 the later test expects 28.5%, that is 57 × 0.5.
        Assert.EndsWith("[-]1 [sub][ff6666]/" + Localization.Get("bonus") + " : [-]0.5%", GameUiController.MAchi_Bonus.text);
        Assert.Equal(1, Saved().Usr_Achi.Level[4]);
        // Filter 2 hides achievement 4. Filter 1 shows it but not achievement 18.
        Tap("Panel_Menu/5/3/2");
        Assert.False(Active("Panel_Menu/5/4/1/4"));
        Tap("Panel_Menu/5/3/1");
        Assert.True(Active("Panel_Menu/5/4/1/4"));
        Assert.False(Active("Panel_Menu/5/4/1/18"));
        Tap("Panel_Menu/5/1");
        Tap("Panel_Menu/5/2");
        Assert.Contains("game service: achievements", Output.ToString());
        Assert.Contains("game service: leaderboard " + GPGSIds.leaderboard_forest_zone, Output.ToString());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Coupons_bring_mail_that_is_claimed_one_by_one_or_all_at_once()
    {
        // Inserts four coupons at the start of the server's coupon array, before the ones already
        // there.
        Settings(s => s.Replace("\"coupons\": [", "\"coupons\": [ { \"code\": \"CARROTS\", \"item_id\": 1000, \"count\": 700 },"
            + " { \"code\": \"MORE\", \"item_id\": 1000, \"count\": 500 }, { \"code\": \"GEMS\", \"item_id\": 1001, \"count\": 20 },"
            + " { \"code\": \"ITEMS\", \"item_id\": 1010, \"count\": 2 },"));
        SignIn("Panel_Loading/2/0");
        Tap("Panel_Menu/3/6");
        Coupon("WELCOME");
        Assert.Contains(Localization.Get("message_coupon"), Screen);
        // The lowercase carrots is accepted as CARROTS, since both the 700 and the 500 carrots
        // arrive.
        foreach (string code in new[] { "carrots", "MORE", "GEMS", "ITEMS" }) Coupon(code);
        Tap("Panel_Menu/8/1");
        Assert.True(Active("Panel_Menu/3/7/1"));
        Tap("Panel_Menu/3/7");
        // Mail arrives in the order the codes were typed. Row 0 is WELCOME, a second old, and row
        // 1 holds the 700 carrots.
        Assert.Contains("Panel_Menu/7/5/1/0/3/2 (0, 0) label: 0" + Localization.Get("time-sec"), Screen);
        Assert.Contains("Panel_Menu/7/5/1/1/2/3 (0, 0) label: 700", Screen);
        int dia = PlayerData.Usr_Para.Money[1], carrots = PlayerData.Usr_Para.Money[0];
        // Claiming row 0 gives WELCOME's 50 diamonds. The mail badge stays lit while other mail is
        // unclaimed.
        Tap("Panel_Menu/7/5/1/0/3");
        Assert.Equal(dia + 50, PlayerData.Usr_Para.Money[1]);
        Assert.False(Active("Panel_Menu/7/5/1/0"));
        Assert.True(Host.Find("Panel_Menu/3/7/1").activeSelf);
        Tap("Panel_Menu/7/4");
        Assert.Equal(carrots + 1200, PlayerData.Usr_Para.Money[0]);
        Assert.False(Active("Panel_Menu/7/5/1/1"));
        Assert.False(Host.Find("Panel_Menu/3/7/1").activeSelf);
        // 70 is 50 + 20 diamonds over the 30 start, and 1200 is 700 + 500 carrots over the 3000
        // start.
        Assert.Equal(new[] { 70, 1200, 3 }, new[] { Saved().Usr_Para.Money[1] - 30, Saved().Usr_Para.Money[0] - 3000, Saved().Usr_Item.Get[0] });
        foreach (JsonElement m in Player().GetProperty("mail").EnumerateArray()) Assert.Equal(0, m.GetProperty("New").GetInt32());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Settings_toggles_refuse_a_guest_coupon_open_links_sign_out_and_unregister()
    {
        SignIn();
        Tap("Panel_Menu/3/6");
        // The toggle stores Setting1 = 1 and shows its mark.
        Tap("Panel_Menu/8/2/3");
        Assert.Equal(1, PlayerPrefs.GetInt("Setting1"));
        Assert.True(Active("Panel_Menu/8/2/3/2"));
        // The jump-control option swaps the jump icon and moves the first jump trigger to x = 200.
        Tap("Panel_Menu/8/2/5");
        Assert.Equal("Icon_Jump2", GameUiController.MSetts_Game_Jump[0].spriteName);
        Assert.Equal(200f, GameUiController.IJump_Tri[0].transform.localPosition.x);
        Coupon("WELCOME");
        Until(() => Screen.Contains(Localization.Get("message_guest")), 5f);
        // A guest's coupon is refused, and the server records no used coupon.
        Assert.Equal(0, Player().GetProperty("coupons").GetArrayLength());
        Tap("Panel_Menu/8/5/0/1");
        Tap("Panel_Menu/8/5/0/3");
        Assert.Contains("open url: https://www.facebook.com/examplegame", Output.ToString());
        Assert.Contains("open url: mailto:support@mail.example?subject=", Output.ToString());
        Tap("Panel_Menu/8/5/0/2");
        Assert.True(Active("Panel_Menu/8/6"));
        // Signing out clears Sign but keeps the player on the server. Unregistering below removes
        // the entry.
        Tap("Panel_Menu/8/5/0/4");
        Assert.Contains(Localization.Get("popup_realsignout"), Screen);
        Tap("Panel_Select/2/3/1");
        Until(() => Active("Panel_Loading/2/1"));
        Assert.Equal(0, PlayerPrefs.GetInt("Sign"));
        Assert.NotEqual(JsonValueKind.Undefined, Player().ValueKind);
        Tap("Panel_Loading/2/1");
        Until(() => InMenu);
        CloseNotice();
        Tap("Panel_Menu/3/6");
        Tap("Panel_Menu/8/5/0/5");
        Assert.Contains(Localization.Get("popup_realunregister"), Screen);
        Tap("Panel_Select/2/3/1");
        Until(() => Active("Panel_Loading/2/1"));
        Assert.Equal(JsonValueKind.Undefined, Player().ValueKind);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Notice_closed_today_is_not_shown_again_until_opened_from_settings()
    {
        Settings(s => s.Replace("Welcome!", "Big news!"));
        PlayerPrefs.SetInt("Intro0", 1);
        SignIn();
        Assert.StartsWith("Big news!", GameUiController.MNoti_Subs.text);
        // Closing the notice stores today's day (yyMMdd) and the app version.
        Assert.Equal(System.DateTime.Now.ToString("yyMMdd"), PlayerPrefs.GetString("Save_Notice_Day"));
        Assert.Equal(Application.version, PlayerPrefs.GetString("Save_Notice_Ver"));
        // Reloading without Restart keeps the stored day, and the notice stays closed.
        Host.LoadScene(0);
        Until(() => InMenu);
        Frames(2f);
        Assert.False(Active("Panel_Menu/9"));
        Tap("Panel_Menu/3/6");
        // The notice opened from settings closes back to settings.
        Tap("Panel_Menu/8/5/0/0");
        Assert.Contains("label: Big news!", Screen);
        Tap("Panel_Menu/9/3");
        Assert.False(Active("Panel_Menu/9"));
        Assert.True(Active("Panel_Menu/8"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Guide_topic_opens_its_screen_with_its_first_time_guide_paged_to_the_end()
    {
        SignIn();
        Tap("Panel_Menu/3/8");
        Assert.True(Active("Panel_Select/3/3/5"));
        Tap("Panel_Select/3/3/3");
        Assert.True(Active("Panel_Menu/5"));
        // The topic opens the achievements screen under its first-time guide. Each tap shows the
        // next page, and the guide closes after the third tap.
        Assert.Contains("Panel_Guide/4/0 (0, 0) sprite: Guide_2_0", Screen);
        Tap("Panel_Guide/1");
        Assert.DoesNotContain("Guide_2_0", Screen);
        Assert.Contains("Panel_Guide/4/1 (0, 0) sprite: Guide_2_1", Screen);
        Tap("Panel_Guide/1");
        Tap("Panel_Guide/1");
        Assert.False(Active("Panel_Guide"));
        Tap("Panel_Menu/5/0");
        // Opening the same screen again shows no guide.
        Tap("Panel_Menu/3/4");
        Assert.False(Active("Panel_Guide"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Banners_show_one_at_a_time_and_close_all_keeps_only_the_last()
    {
        SignIn();
        Tap("Panel_Menu/3/6");
        // Four toggles with no frames between them, so four banners queue.
        for (int i = 2; i <= 5; i++) Tap("Panel_Menu/8/2/" + i, 0f);
        List<string> seen = new List<string>();
        Until(() =>
        {
            string text = Active("Panel_Message/0") ? GameUiController.MMess0_Text.text : null;
            if (text != null && !seen.Contains(text)) seen.Add(text);
            return Active("Panel_Message/2");
        });
        // When close-all appears, two banners are still waiting.
        Assert.Equal("2", GameUiController.MMess_Count_Text.text);
        Tap("Panel_Message/2", 0f);
        Until(() =>
        {
            string text = Active("Panel_Message/0") ? GameUiController.MMess0_Text.text : null;
            if (text != null && !seen.Contains(text)) seen.Add(text);
            return !Active("Panel_Message");
        });
        // The third toggle's banner never shows, because close-all dropped it and kept only the
        // last.
        Assert.Equal(new[] { "message_setting_bgm", "message_setting_fx", "message_setting_cont" }.Select(Localization.Get), seen);
    }

    [Fact]
    public void Farm_says_it_is_being_worked_on()
    {
        SignIn();
        Tap("Panel_Menu/3/2");
        Assert.Contains("Panel_Message/0/2 (0, 0) label: " + Localization.Get("message_menu_working"), Screen);
        Assert.True(Active("Panel_Menu/3"));
    }

    [Fact]
    public void Music_sound_and_vibration_follow_the_settings()
    {
        SignIn();
        Assert.Contains("music: BGM_Forest (volume 0.3)", Output.ToString());
        // Sign-in logs the forest music at 0.3 during the intro and ends at 0.6 in the menu.
        Assert.Equal("music: BGM_Forest (volume 0.6)", LastMusic());
        Tap("Panel_Menu/3/1/2");
        Assert.Equal("music: BGM_Seabed (volume 0.6)", LastMusic());
        Tap("Panel_Menu/3/1/1");
        PlayRun();
        Assert.Contains("vibrate", Output.ToString());
        Assert.Contains("sound: FX_Jump", Output.ToString());
        Tap("Panel_Menu/3/6");
        Tap("Panel_Menu/8/2/2");
        Tap("Panel_Menu/8/2/3");
        Tap("Panel_Menu/8/2/4");
        // Turns off music, sound and vibration. Runs after that log none of them.
        Assert.Contains("music stopped", Output.ToString());
        Tap("Panel_Menu/8/1");
        // Clears the log so the checks below see only the later run.
        Output.GetStringBuilder().Clear();
        Tap("Panel_Menu/3/1/2");
        Tap("Panel_Menu/3/1/1");
        PlayRun();
        Assert.DoesNotContain("music:", Output.ToString());
        Assert.DoesNotContain("sound:", Output.ToString());
        Assert.DoesNotContain("vibrate", Output.ToString());
    }

    string LastMusic()
    {
        // Trim removes any carriage return left by splitting on newlines.
        return System.Array.FindLast(Output.ToString().Split('\n'), l => l.StartsWith("music")).Trim();
    }

    [Fact]
    public void Achievement_level_up_refuses_low_progress_and_max_level_and_rank_bonus_feeds_the_run_result()
    {
        // Marks this guide and episode as seen before sign-in.
        PlayerPrefs.SetInt("Guide3", 1);
        PlayerPrefs.SetInt("Intro1", 1);
        SignIn();
        Tap("Panel_Menu/3/4");
        Tap("Panel_Menu/5/4/1/1/3");
        // Achievement 1 has no progress, so its level-up is refused.
        Until(() => Screen.Contains(Localization.Get("message_achievement_Explow")), 5f);
        PlayerData.Usr_Achi.Level[0] = 3;
        PlayerData.Usr_Achi.Exp[0] = 50;
        Tap("Panel_Menu/5/4/1/0/3");
        // Level 3 is refused as the top level for achievement 0, and neither level changes or gets
        // saved.
        Until(() => Screen.Contains(Localization.Get("message_achievement_levelover")), 5f);
        Assert.Equal(new[] { 3, 0 }, new[] { PlayerData.Usr_Achi.Level[0], PlayerData.Usr_Achi.Level[1] });
        Assert.Equal("", Player().GetProperty("record").GetString());
        for (int i = 0; i < 20; i++) PlayerData.Usr_Achi.Level[i] = PlayerData.Dat_Achievement.Open[i];
        Menu_Achievement.Set_Achievement();
        // Every achievement at its top level gives rank 57 and a 57 × 0.5 = 28.5% bonus, and the
        // names show the max title.
        Assert.Equal(57, PlayerData.Rank);
        Assert.EndsWith("[-]28.5%", GameUiController.MAchi_Bonus.text);
        Assert.Contains(" (" + Localization.Get("achievement_levelmax_title") + ")", GameUiController.MAchis_Nam[0].text);
        Tap("Panel_Menu/5/0");
        PlayRun();
        int score = GameManager.Score_Current;
        Assert.True(score > 0);
        // The run result adds the rank bonus: for a score of 200, round(200 × 0.285) = 57, and 257
        // is saved.
        Assert.Equal(new[] { Mathf.RoundToInt(score * 0.285f), 28.5f }, new[] { PlayerData.Usr_Score.Bonus[1], PlayerData.Usr_Score.Bonus[2] });
        Assert.Equal(score + (int)PlayerData.Usr_Score.Bonus[1], Saved().Usr_Para.Score_B[0]);
    }

    [Fact]
    public void Mail_ages_show_the_largest_whole_unit_and_claimed_mail_is_hidden()
    {
        SignIn();
        Tap("Panel_Menu/3/7");
        System.DateTime now = System.DateTime.Now;
        // Ages take the largest whole unit, rounded down: 59 s, 1 min, 59 min, 1 hour for 1 h 59
        // min, and 1 day for 1 day 23 h.
        int[] seconds = { 59, 61, 3599, 3600 + 59 * 60, 86400 + 3600 * 23 };
        PlayerData.Dat_Mail.Clear();
        foreach (int s in seconds)
        {
            PlayerData.Dat_Mail.Add(new PlayerData.Mail { Id = s, Mail_id = 1, Subs = "raw text", Title = "mail_title_coupon", Item_id = 1001, Item_count = 5, New = 1, Logtime = now.AddSeconds(-s) });
        }
        // Mail_id 0 treats Subs as a localization key. The other rows show theirs as written.
        PlayerData.Dat_Mail[0].Mail_id = 0;
        PlayerData.Dat_Mail[0].Subs = "mail_subs_coupon";
        // Item 1001 shows Avt_1001, and costume 3 shows its costume file.
        PlayerData.Dat_Mail[1].Item_id = 3;
        // Mail already claimed (New = 0) gets no row.
        PlayerData.Dat_Mail[4].New = 0;
        Menu_Mail.Set_Mail();
        Assert.Equal(new[] { "59" + Localization.Get("time-sec"), "1" + Localization.Get("time-min"), "59" + Localization.Get("time-min"),
            "1" + Localization.Get("time-hour"), "1" + Localization.Get("time-day") },
            Enumerable.Range(0, 5).Select(i => GameUiController.MMails_Subs[i, 2].text));
        Assert.Equal(Localization.Get("mail_subs_coupon"), GameUiController.MMails_Subs[0, 1].text);
        Assert.Equal("raw text", GameUiController.MMails_Subs[2, 1].text);
        Assert.Equal(new[] { "Avt_1001", PlayerData.Dat_Costume.File[3] }, new[] { GameUiController.MMails_Icon[0].spriteName, GameUiController.MMails_Icon[1].spriteName });
        Assert.True(Active("Panel_Menu/7/5/1/3"));
        Assert.False(Active("Panel_Menu/7/5/1/4"));
    }

    [Fact]
    public void Close_all_keeps_the_last_queued_banner_with_its_own_payload()
    {
        SignIn();
        // Text banners use Panel_Message/0 and item banners Panel_Message/1, so a text and an item
        // show together.
        Menu_Message.Message_Text("message_coupon");
        Menu_Message.Message_Item(1001, 5);
        Menu_Message.Message_Item(1010, 1);
        Menu_Message.Message_Text("message_guest");
        Menu_Message.Message_Item(3, 2);
        Until(() => Active("Panel_Message/2"));
        // Three are waiting while the first text and the x5 item show.
        Assert.Equal("3", GameUiController.MMess_Count_Text.text);
        Assert.Contains("Panel_Message/1/1/3 (0, 0) label: x5", Screen);
        Tap("Panel_Message/2", 0f);
        // Close-all leaves one: the last item, two of costume 3, shown with the costume mail text.
        // All queues end empty.
        Assert.Equal("1", GameUiController.MMess_Count_Text.text);
        Until(() => Screen.Contains("label: x2"));
        Assert.Contains("sprite: " + PlayerData.Dat_Costume.File[3], Screen);
        Assert.Contains(Localization.Get("message_mail_costume"), Screen);
        Until(() => !Active("Panel_Message"));
        Assert.Empty(GameUiController.MMess_Type);
        Assert.Empty(GameUiController.MMess0_List);
        Assert.Empty(GameUiController.MMess1_List);
    }

    [Fact]
    public void Data_Save_bonus_ad_free_item_coupon_and_mail_are_saved()
    {
        SignIn("Panel_Loading/2/0");
        // Each call is followed by frames so the request finishes before the next.
        PlayerData.Data_Save(5, 0, 0, "0");
        Frames(1f);
        PlayerData.Data_Save(6, 0, 0, "0");
        Frames(1f);
        PlayerData.Data_Save(7, 0, 0, "welcome");
        Frames(1f);
        Assert.Single(PlayerData.Dat_Mail);
        PlayerData.Data_Save(8, 0, PlayerData.Dat_Mail[0].Id, "0");
        Frames(1f);
        PlayerData.Record record = Saved();
        // 30 start diamonds + 5 + the 50 from WELCOME's mail = 85, and the carrots stay at 3000.
        Assert.Equal(new[] { 3000, 30 + 5 + 50 }, new[] { record.Usr_Para.Money[0], record.Usr_Para.Money[1] });
        Assert.Equal(PlayerData.Dat_Limit.Item_Lim + 1, record.Usr_Item.Get.Sum());
        // The ad target is 10 minutes ahead and the bonus target 240, give or take a minute.
        Assert.InRange(new System.DateTime(record.Ad_Target), System.DateTime.Now.AddMinutes(9), System.DateTime.Now.AddMinutes(10));
        Assert.InRange(new System.DateTime(record.Bonus_Target), System.DateTime.Now.AddMinutes(239), System.DateTime.Now.AddMinutes(240));
        Assert.Equal(new[] { 3000, 85 }, new[] { PlayerData.Usr_Para.Money[0], PlayerData.Usr_Para.Money[1] });
        Assert.Equal(0, PlayerData.Mail_Taking);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Data_Save_refusals_change_nothing()
    {
        SignIn("Panel_Loading/2/0");
        // An unknown code and a second use of WELCOME are both refused, leaving one mail on the
        // server.
        PlayerData.Data_Save(7, 0, 0, "NOSUCH");
        Frames(1f);
        Assert.Equal(Localization.Get("message_coupon_not"), GameUiController.MMess0_Text.text);
        PlayerData.Data_Save(7, 0, 0, "WELCOME");
        Frames(3f);
        PlayerData.Data_Save(7, 0, 0, "WELCOME");
        Frames(1f);
        Assert.Equal(Localization.Get("message_coupon_not"), GameUiController.MMess0_Text.text);
        Assert.Single(Player().GetProperty("mail").EnumerateArray());
        PlayerData.Data_Save(8, 0, PlayerData.Dat_Mail[0].Id, "0");
        Frames(3f);
        // Reclaiming a claimed mail is refused and reported as message_network. The diamonds stay
        // at 80 = 30 + 50.
        PlayerData.Dat_Mail[0].New = 1;
        PlayerData.Data_Save(8, 0, PlayerData.Dat_Mail[0].Id, "0");
        Frames(1f);
        Assert.Equal(Localization.Get("message_network"), GameUiController.MMess0_Text.text);
        Assert.Equal(80, PlayerData.Usr_Para.Money[1]);
        Assert.Equal(80, Saved().Usr_Para.Money[1]);
        System.DateTime target = PlayerData.Dat_Bonus.Ad_Target;
        // Points the game at a loopback port where the test started no server.
        PlayerData.Server_Url = "http://127.0.0.1:1/";
        PlayerData.Data_Save(5, 0, 0, "0");
        Frames(3f);
        PlayerData.Data_Save(3, 0, 0, "0");
        Frames(1f);
        Assert.Equal(Localization.Get("message_network"), GameUiController.MMess0_Text.text);
        Assert.Equal(80, PlayerData.Usr_Para.Money[1]);
        Assert.Equal(target, PlayerData.Dat_Bonus.Ad_Target);
        // Failed saves change neither memory nor the server, and the player stays in the menu and
        // signed in.
        Assert.True(InMenu);
        Assert.Equal(1, PlayerPrefs.GetInt("Sign"));
        Assert.Equal(80, Saved().Usr_Para.Money[1]);
    }
}
