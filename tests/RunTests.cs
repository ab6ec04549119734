/*
 * Drives a run end to end through UI paths and static game state: the main menu, zone switching,
 * climbing, landing, pausing, the revive offer, saved results, floor generation, popup slots and
 * pause modes. Each test signs in first. It then either taps UI paths as a player would or sets
 * static fields on GameManager, GameUiController, PlayerData and Map_Pool before calling into
 * them. Floor and Climb pick each jump from whether the next floor slot is active. Make sets every
 * counter the floor generator reads before it builds a single floor.
 */
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
    /// <summary>
    /// Revive and Result are the revive offer and the result panel; tests wait on Active(Result) to
    /// know a run has ended.
    /// </summary>
    const string Revive = "Panel_InGameUI/3/1", Result = "Panel_InGameUI/3/2";

    static bool Floor(int slot)
    {
        // Slot numbers keep growing, so the modulo maps them onto the ring of floor children; if
        // ChildCount_InFloor is 30, slot 31 reads child 1.
        return Active("Panel_InGame/0/2/" + slot % GameUiController.ChildCount_InFloor);
    }

    // Jumps onto floors that are there, as a player would, until the score passes the mark.
    static void Climb(int score)
    {
        // Gaming at 2 or more is what these tests treat as a run in progress, so the loop also
        // stops when the run ends early.
        for (int n = 0; GameManager.Score_Current <= score && GameManager.Gaming >= 2; n++)
        {
            // The 400-jump cap makes a run that never reaches the score fail instead of looping
            // forever.
            Assert.True(n < 400);
            // Button 1/0 is used when the next floor (J_Count + 1) is present, otherwise 1/1; in
            // the run test 1/0 moved J_Meter by one and 1/1 by two (1 to 3), so 1/1 clears a
            // single gap.
            Tap(Floor(GameManager.J_Count + 1) ? "Panel_InGameUI/1/0" : "Panel_InGameUI/1/1", 0.2f);
        }
    }

    string Music
    {
        // FindLast picks the newest "music:" line, so this reflects the latest change; with no
        // such line FindLast returns null and Trim throws.
        get { return System.Array.FindLast(Output.ToString().Split('\n'), l => l.StartsWith("music:")).Trim(); }
    }

    [Fact]
    public void Main_menu_shows_money_best_name_avatar_badges_and_the_notice_once()
    {
        SignIn("Panel_Loading/2/0");
        Assert.False(Active("Panel_Menu/9"));
        Assert.Equal("3000", Label("Panel_Menu/1/0/1"));
        Assert.Equal("30", Label("Panel_Menu/1/1/1"));
        Assert.Equal("[a60400]최고 기록 [000000]0", Label("Panel_Menu/3/0/3"));
        Assert.Equal("Player", Label("Panel_Menu/2/1"));
        Assert.True(Active("Panel_Menu/3/0/5/0/1"));
        Assert.False(Active("Panel_Menu/3/7/1"));
        // Tapping 3/6, entering the coupon and tapping 8/1 switches on the badge 3/7/1, which was
        // off before.
        Tap("Panel_Menu/3/6");
        Coupon("WELCOME");
        Tap("Panel_Menu/8/1");
        Assert.True(Active("Panel_Menu/3/7/1"));
    }

    [Fact]
    public void Zone_switch_moves_the_lock_preview_and_music()
    {
        SignIn();
        // Button 3/1/2 selects zone 1: the preview sprite, the rank 5 lock notice and the seabed
        // music all change with it, and 3/1/1 restores them.
        Tap("Panel_Menu/3/1/2");
        Assert.Equal("Preview_1", Host.Find("Panel_Menu/3/0/1").GetComponent<UISprite>().spriteName);
        Assert.True(Active("Panel_Menu/3/0/6"));
        Assert.Equal("랭크 5부터 바다 밑에 갈 수 있어요.", Label("Panel_Menu/3/0/6/2"));
        Assert.Equal("music: BGM_Seabed (volume 0.6)", Music);
        Tap("Panel_Menu/3/1/1");
        Assert.Equal("Preview_0", Host.Find("Panel_Menu/3/0/1").GetComponent<UISprite>().spriteName);
        Assert.False(Active("Panel_Menu/3/0/6"));
        Assert.Equal("music: BGM_Forest (volume 0.6)", Music);
    }

    [Fact]
    public void A_run_climbs_scores_carrots_and_ends_by_a_fall()
    {
        SignIn();
        Tap("Panel_Menu/3/0");
        Assert.True(Active("Panel_InGame") && !Active("Panel_Menu"));
        // The first short jump lands at meter 1 with score 10, and the long jump that follows
        // reaches meter 3 with score 30, ten points per meter here.
        Tap("Panel_InGameUI/1/0", 0.2f);
        Assert.Equal(1, GameManager.J_Meter);
        Assert.Equal("10", Label("Panel_InGameUI/0/1/0/0"));
        Tap("Panel_InGameUI/1/1", 0.2f);
        Assert.Equal(3, GameManager.J_Meter);
        Assert.Equal("30", Label("Panel_InGameUI/0/1/0/0"));
        // Keeps jumping until at least one carrot is taken and the next slot is empty, so the run
        // stands in front of a gap.
        for (int n = 0; GameManager.Score_Carrot.Equals(0) || Floor(GameManager.J_Count + 1); n++)
        {
            // The cap of 60 jumps, together with the check that the run is still alive, turns a
            // stuck run into a failure.
            Assert.True(n < 60 && GameManager.Gaming >= 2);
            Tap(Floor(GameManager.J_Count + 1) ? "Panel_InGameUI/1/0" : "Panel_InGameUI/1/1", 0.2f);
        }
        Assert.Equal(GameManager.Score_Carrot.ToString(), Label("Panel_InGameUI/0/0/1"));
        Assert.Equal(GameManager.Score_Current.ToString(), Label("Panel_InGameUI/0/1/0/0"));
        // A short jump into the gap ends the run by a fall; the result panel shows Gameover_0 and
        // the revive buttons stay inactive.
        Tap("Panel_InGameUI/1/0");
        Until(() => Active(Result));
        Assert.Equal("Gameover_0", Host.Find("Panel_InGameUI/3/2/4/0/1/0").GetComponent<UISprite>().spriteName);
        // Scenes.Tap returns a "not active" text for a hidden target instead of tapping it, which
        // shows that no revive is offered after a fall.
        Assert.Equal(Revive + "/4/0: not active", Scenes.Tap(Revive + "/4/0"));
        Assert.Contains("ad: video", Output.ToString());
    }

    [Fact]
    public void A_super_jump_lands_on_the_built_floor_at_150_and_the_run_goes_on()
    {
        SignIn();
        Tap("Panel_Menu/3/0");
        // Button 2/2/1 is tapped before the first jump, and the run is then followed until it
        // passes meter 150 or ends.
        Tap("Panel_InGameUI/2/2/1");
        Tap("Panel_InGameUI/1/0");
        Until(() => GameManager.J_Meter >= 150 || GameManager.Gaming < 2);
        // Floor building is already past 150 when the player arrives, and the landing slot holds
        // type 1, an ordinary floor.
        Assert.True(GameManager.F_Meter > 150);
        Assert.Equal(1, GameUiController.Pool_Int[GameManager.J_Count][1]);
        // Waiting a second without the result panel appearing shows that the run went on after the
        // landing.
        Frames(1f);
        Assert.False(Active(Result));
        Tap(Floor(GameManager.J_Count + 1) ? "Panel_InGameUI/1/0" : "Panel_InGameUI/1/1", 0.2f);
        Assert.True(GameManager.J_Meter > 150);
    }

    [Fact]
    public void Pause_stops_the_run_toggles_settings_resumes_and_leaves()
    {
        SignIn();
        Tap("Panel_Menu/3/0");
        Tap("Panel_InGameUI/1/0", 0.2f);
        Tap("Panel_InGameUI/0/2");
        Assert.True(Active("Panel_InGameUI/4"));
        // E_Meter is read while paused and must stay unchanged over two seconds of frames, then
        // rise after resuming.
        float spikes = GameManager.E_Meter;
        Frames(2f);
        Assert.Equal(spikes, GameManager.E_Meter);
        // Toggling settings 2 to 5 turns on marker 2 in the first three, switches the fifth to the
        // Icon_Jump2 icon, moves jump button 1/0 to x 200 and stores Setting0 as 1.
        for (int i = 2; i <= 5; i++) Tap("Panel_InGameUI/4/4/0/" + i);
        Assert.True(Active("Panel_InGameUI/4/4/0/2/2") && Active("Panel_InGameUI/4/4/0/3/2") && Active("Panel_InGameUI/4/4/0/4/2"));
        Assert.Equal("Icon_Jump2", Host.Find("Panel_InGameUI/4/4/0/5/2").GetComponent<UISprite>().spriteName);
        Assert.Equal(200f, Host.Find("Panel_InGameUI/1/0").transform.localPosition.x);
        Assert.Equal(1, PlayerPrefs.GetInt("Setting0"));
        Tap("Panel_InGameUI/4/4/1");
        Assert.False(Active("Panel_InGameUI/4"));
        Frames(0.5f);
        Assert.True(GameManager.E_Meter > spikes);
        // Leaving from the pause panel returns to the menu and must restore timeScale to 1, which
        // pausing had set to 0.
        Tap("Panel_InGameUI/0/2");
        Tap("Panel_InGameUI/4/4/2");
        Assert.True(Active("Panel_Menu/3") && !Active("Panel_InGame"));
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// The three buttons are: revive with the item (stock "x1"), revive after a rewarded video, and
    /// decline the offer.
    /// </summary>
    [Theory]
    [InlineData("Panel_InGameUI/3/1/4/0")]
    [InlineData("Panel_InGameUI/3/1/4/1")]
    [InlineData("Panel_InGameUI/3/1/3")]
    public void Game_over_offers_a_revive_then_saves_and_shows_the_result(string button)
    {
        SignIn();
        Tap("Panel_Menu/3/0");
        Climb(1000);
        Until(() => Active(Revive));
        Assert.Equal("x1", Label("Panel_InGameUI/3/1/4/0/4"));
        Tap(button);
        // Only the 4/1 button may log a rewarded video ad.
        Assert.Equal(button.EndsWith("4/1"), Output.ToString().Contains("ad: rewardedVideo"));
        // Both revive buttons put the run back; it is then ended once more by a jump, and the
        // revive panel must sit at y -1600.
        if (!button.EndsWith("3/1/3"))
        {
            Assert.True(GameManager.Gaming >= 2 && Active("Panel_InGameUI/1"));
            Assert.Contains("다시 일어났어요!", Screen);
            Frames(2f);
            Tap("Panel_InGameUI/1/" + (Floor(GameManager.J_Count + 1) ? 0 : 1), 0.2f);
            Until(() => Active(Result));
            Assert.Equal(-1600f, Host.Find(Revive).transform.localPosition.y);
        }
        Frames(4f);
        // Result[1] is the total that is shown and saved as Score_B, and Result[0] is the money
        // added to the starting 3000.
        int score = GameManager.Score_Current, total = PlayerData.Usr_Score.Result[1];
        Assert.Equal(score.ToString(), Label("Panel_InGameUI/3/2/5/4"));
        Assert.Equal(total.ToString(), Label("Panel_InGameUI/3/2/5/7"));
        // The label holds "carrots + bonus" between parentheses; splitting on '(' and ')' leaves
        // that text at index 1.
        Assert.Equal(GameManager.Score_Carrot + " + " + PlayerData.Usr_Score.Bonus[0], Label("Panel_InGameUI/3/2/5/5").Split('(', ')')[1]);
        var saved = Record();
        Assert.Equal(total, (int)saved["Usr_Para"]["Score_B"][0]);
        Assert.Equal(3000 + PlayerData.Usr_Score.Result[0], (int)saved["Usr_Para"]["Money"][0]);
        // Item slot 2 drops from 1 to 0 only after the item revive, so only that button uses up
        // the item.
        Assert.Equal(button.EndsWith("4/0") ? 0 : 1, (int)saved["Usr_Item"]["Get"][2]);
        // Button 6/0 restarts the run with Gaming at 2 and the score at 0; 6/1 returns to the
        // menu, where the best record now shows the total.
        Tap("Panel_InGameUI/3/2/6/0");
        Assert.True(GameManager.Gaming.Equals(2) && !Active(Result));
        Assert.Equal("0", Label("Panel_InGameUI/0/1/0/0"));
        Tap("Panel_InGameUI/1/0", 0.2f);
        Until(() => Active(Result));
        Tap("Panel_InGameUI/3/2/6/1");
        Assert.True(Active("Panel_Menu/3"));
        Assert.Equal("[a60400]최고 기록 [000000]" + total, Label("Panel_Menu/3/0/3"));
    }

    [Fact]
    public void Popup_slots_clear_below_4_and_at_10_and_slot_0_sets_nothing()
    {
        SignIn();
        GameUiController._Popup(5);
        // Opening slot 2 cleared slot 5, set just before, because a slot below 4 clears the rest.
        GameUiController._Popup(2);
        Assert.Equal(new[] { false, false, true }, GameUiController.Popup[..3]);
        Assert.False(GameUiController.Popup[5]);
        // Slot 6 is added beside 2 without clearing it.
        GameUiController._Popup(6);
        Assert.True(GameUiController.Popup[2] && GameUiController.Popup[6]);
        // Slot 10 leaves itself as the only true entry.
        GameUiController._Popup(10);
        Assert.Single(GameUiController.Popup, true);
        Assert.True(GameUiController.Popup[10]);
        // Slot 0 clears every slot and sets none.
        GameUiController._Popup(0);
        Assert.DoesNotContain(true, GameUiController.Popup);
    }

    [Fact]
    public void Pause_keeps_the_mode_from_before_it()
    {
        SignIn();
        // Each triple is Gaming before, during and after a pause: 3 to 1 to 3, 2 to 0 to 2, and 0
        // to 0 to 2, so a pause begun from 0 resumes into 2.
        foreach (int[] map in new[] { new[] { 3, 1, 3 }, new[] { 2, 0, 2 }, new[] { 0, 0, 2 } })
        {
            GameManager.Gaming = map[0];
            GameManager.Pause(0);
            Assert.Equal(map[1], GameManager.Gaming);
            Assert.Equal(0f, Time.timeScale);
            GameManager.Pause(1);
            Assert.Equal(map[2], GameManager.Gaming);
            Assert.Equal(1f, Time.timeScale);
        }
    }

    [Fact]
    public void Game_start_checks_the_rank_and_sums_capped_costume_stats()
    {
        SignIn();
        // Mode 1 needs a higher rank, so the start is refused with a message and Panel_InGame
        // stays closed.
        PlayerData.Usr_Para.Gamemode = 1;
        GameManager.GameStart();
        Frames(1f);
        Assert.False(Active("Panel_InGame"));
        Assert.Contains("랭크가 부족해요.", Screen);
        PlayerData.Usr_Para.Gamemode = 0;
        PlayerData.Usr_Para.Costume = new[] { 1, 13 };
        PlayerData.Usr_Cost.Upgrade[1] = 2;
        PlayerData.Usr_Cost.Upgrade[13] = 60;
        PlayerData.Usr_Item.Use[0] = 1;
        PlayerData.Usr_Item.Use[2] = 1;
        GameManager.GameStart();
        Assert.True(Active("Panel_InGame"));
        // With upgrade 60 on costume 13, Stat[0] comes out at 0.5, the cap.
        Assert.Equal(0.5f, GameManager.Stat[0], 4);
        PlayerData.Usr_Cost.Upgrade[13] = 0;
        GameManager.GameStart();
        // With that upgrade at 0, the parts add up unclamped: Stat[0] is 0.05 and Stat[1] is 0.12.
        Assert.Equal((1 + 2 + 2) * 0.01f, GameManager.Stat[0], 4);
        Assert.Equal((4 + 2 + 6) * 0.01f, GameManager.Stat[1], 4);
        // After the starts, Use[0] is still 1 while Use[2] has been cleared to 0.
        Assert.Equal(1, PlayerData.Usr_Item.Use[0]);
        Assert.Equal(0, PlayerData.Usr_Item.Use[2]);
    }

    // One floor made at the given meter into the given slot, with the chances set as given.
    static int Make(int slot, int meter, int carrot = 0, int drop = 0, int fish = 0)
    {
        // Every counter the generator reads is set here: target slot, floor meter, a jump meter 18
        // below it, a zero limit and the three chances.
        GameManager.F_Count = slot;
        GameManager.F_Meter = meter;
        GameManager.J_Meter = meter - 18;
        GameManager.F_Limit = 0;
        GameManager.C_Count = carrot;
        GameManager.R_Count = drop;
        GameManager.M2_Count = fish;
        // Pooling must be false after one call, so the test inspects a finished floor; the type is
        // read back from slot % 30.
        Map_Pool.Floor_Create(false);
        Assert.False(Map_Pool.Pooling);
        return GameUiController.Pool_Int[slot % 30][1];
    }

    [Fact]
    public void Floors_follow_their_type_rules_on_a_ring()
    {
        SignIn();
        Tap("Panel_Menu/3/0");
        // A new run starts with the first six slots as type 1.
        for (int i = 0; i < 6; i++) Assert.Equal(1, GameUiController.Pool_Int[i][1]);
        int next = GameManager.F_Count + 1;
        // Emptying the next slot and calling Floor_Change shows it again at y = (F_Meter + 1) *
        // Floor_Interval[0].
        GameUiController.Pool_Int[next][1] = 0;
        Map_Pool.Floor_Change(false, 2);
        Assert.True(Floor(next));
        Assert.Equal((GameManager.F_Meter + 1) * GameManager.Floor_Interval[0], GameUiController.Pool_Floor[next][0].transform.localPosition.y);
        // Slot 30 wraps to child 0 and leaves F_Count at 1; a high carrot chance at meter 60 gives
        // type 2 with the carrot icon and resets C_Count to 0.
        Assert.Equal(2, Make(30, 60, carrot: 1000));
        Assert.Equal(1, GameManager.F_Count);
        Assert.Equal("Icon_Carrot", GameUiController.Pool_Sprite[0][1].spriteName);
        Assert.True(Active("Panel_InGame/0/2/0/1"));
        Assert.Equal(0, GameManager.C_Count);
        // At meter 150 the same carrot chance gives plain type 1.
        Assert.Equal(1, Make(30, 150, carrot: 1000));
        Assert.Equal(1, GameManager.F_Count);
        // With the slot before empty, slot 4 is type 1 and C_Count is set to C_Plus.
        GameUiController.Pool_Int[3][1] = 0;
        Assert.Equal(1, Make(4, 60));
        Assert.Equal(GameManager.C_Plus, GameManager.C_Count);
        // With R_List holding 1 and the slot before as type 1, a drop floor (type 4, sprite
        // Drop_1a) appears at meter 68 but not at 67.
        GameUiController.Pool_Int[6][1] = 1;
        GameManager.R_List.Add(1);
        Assert.NotEqual(4, Make(7, 67, drop: 1000));
        Assert.Equal(4, Make(7, 68, drop: 1000));
        Assert.Equal("Drop_1a", GameUiController.Pool_Sprite[7][1].spriteName);
        GameUiController.Pool_Int[7][1] = 4;
        Assert.Equal(1, Make(8, 68));
        // The fish chance gives type 12 with child 2 shown and child 1 hidden; carrot and fish
        // together give 13 with both shown.
        Assert.Equal(12, Make(9, 60, fish: 1000));
        Assert.True(Active("Panel_InGame/0/2/9/2") && !Active("Panel_InGame/0/2/9/1"));
        Assert.Equal(13, Make(0, 60, carrot: 1000, fish: 1000));
        Assert.True(Active("Panel_InGame/0/2/0/2") && Active("Panel_InGame/0/2/0/1"));
    }

    [Fact]
    public void Landing_scores_by_gauge_and_power_and_a_gap_or_the_spikes_end_the_run()
    {
        SignIn();
        Tap("Panel_Menu/3/0");
        // Slot 2 is made a carrot floor; landing there with the long jump gives meter 2, score 20,
        // one carrot and a count in J_Gauge[9], and the slot turns back to type 1.
        GameUiController.Pool_Int[2][1] = 2;
        Tap("Panel_InGameUI/1/1", 0.2f);
        Assert.Equal(2, GameManager.J_Meter);
        Assert.Equal(20, GameManager.Score_Current);
        Assert.Equal(1, GameManager.J_Gauge[9]);
        Assert.Equal(1, GameManager.Score_Carrot);
        Assert.Equal(1, GameUiController.Pool_Int[2][1]);
        // With Score_Gauge at 11, the next landing adds only 2 points (to 22) and is counted in
        // J_Gauge[1].
        GameManager.Score_Gauge = 11;
        Tap("Panel_InGameUI/1/0", 0.2f);
        Assert.Equal(22, GameManager.Score_Current);
        Assert.Equal(1, GameManager.J_Gauge[1]);
        // With no further jump the run ends with E_Why 1; after a restart, a jump into the emptied
        // slot 1 ends it with E_Why 0 at J_Count 0 and score 0.
        Until(() => Active(Result));
        Assert.Equal(1, GameManager.E_Why);
        Tap("Panel_InGameUI/3/2/6/0");
        GameUiController.Pool_Int[1][1] = 0;
        Tap("Panel_InGameUI/1/0");
        Until(() => Active(Result));
        Assert.Equal(0, GameManager.E_Why);
        Assert.Equal(0, GameManager.J_Count);
        Assert.Equal(0, GameManager.Score_Current);
    }

    [Fact]
    public void Zone_change_wraps_at_both_ends()
    {
        SignIn();
        // Each triple is the starting mode, the argument and the expected mode: arguments 0 and 1
        // both toggle between the two modes, and 5 leaves mode 1 as it is.
        foreach (int[] step in new[] { new[] { 0, 0, 1 }, new[] { 1, 1, 0 }, new[] { 0, 1, 1 }, new[] { 1, 0, 0 }, new[] { 1, 5, 1 } })
        {
            PlayerData.Usr_Para.Gamemode = step[0];
            Menu_Gamemode.Change_Gamemode(step[1]);
            Assert.Equal(step[2], PlayerData.Usr_Para.Gamemode);
        }
    }
}
