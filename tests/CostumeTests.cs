/*
 * Drives the costume screen with taps and direct calls and checks the screen and the record the
 * server keeps. Gift puts coupons in the server's settings and claims them through the settings
 * and mail screens, so costumes and diamonds arrive as they would for a player. Open and Popup
 * reach the costume list and its upgrade and draw popups. Setting PlayerData fields directly
 * changes only the game's memory, so Record stays null until some action saves. The asserts assume
 * a new player starts with 3000 carrots and 30 diamonds.
 */
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class CostumeTests : GameTest
{
    // Gifts as a person gives them: coupons in the server's settings, typed in the settings, claimed in the mail.
    void Gift(params int[] items)
    {
        // Each (item id, count) pair becomes a coupon named GIFT plus the pair's first index. For
        // example, Gift(1001, 100, 5, 1, 7, 1) adds GIFT0 for 100 of item 1001, GIFT2 for one of
        // item 5 and GIFT4 for one of item 7.
        Settings(s =>
        {
            JsonNode n = JsonNode.Parse(s);
            for (int i = 0; i < items.Length; i += 2)
                n["coupons"].AsArray().Add(new JsonObject { ["code"] = "GIFT" + i, ["item_id"] = items[i], ["count"] = items[i + 1] });
            return n.ToJsonString();
        });
        // Opens settings, types every code, closes settings, then opens the mail, claims all and
        // closes it. The server refuses coupons typed by a guest, so callers sign in with
        // Panel_Loading/2/0.
        Tap("Panel_Menu/3/6");
        for (int i = 0; i < items.Length; i += 2) Coupon("GIFT" + i);
        Tap("Panel_Menu/8/1");
        Tap("Panel_Menu/3/7");
        Tap("Panel_Menu/7/4");
        Tap("Panel_Menu/7/2");
    }

    void Open()
    {
        // The costume screen can open with its first-time guide over it, and CloseGuide pages that
        // away.
        Tap("Panel_Menu/3/3");
        CloseGuide();
    }

    // Opens the upgrade (0) or draw (1) popup, confirms, then skips the animation.
    static void Popup(int i)
    {
        Tap("Panel_Menu/4/6/" + i);
        Tap("Panel_Menu/4/8/3", 0.2f);
        Tap("Panel_Menu/4/8/3");
    }

    [Fact]
    public void Costumes_sort_buy_layer2_wear_and_keep_the_worn_ones()
    {
        SignIn("Panel_Loading/2/0");
        // Item 1001 raises diamonds from 30 to 130. The layer-2 purchase below leaves 30, so it
        // costs 100.
        Gift(1001, 100, 5, 1, 7, 1);
        Open();
        // Filter 2 lists the gifted costumes 5 and 7 but not 6. Filter 3 does the reverse, and
        // 4/5/0 brings back the full list.
        Tap("Panel_Menu/4/5/2");
        Assert.True(Active("Panel_Menu/4/7/1/5") && Active("Panel_Menu/4/7/1/7"));
        Assert.False(Active("Panel_Menu/4/7/1/6"));
        Tap("Panel_Menu/4/5/3");
        Assert.True(Active("Panel_Menu/4/7/1/6"));
        Assert.False(Active("Panel_Menu/4/7/1/5"));
        Tap("Panel_Menu/4/5/0");

        // Buys the second layer. The buy button then hides, and the diamond label drops to 30.
        Tap("Panel_Menu/4/4/1/2");
        Tap("Panel_Select/5/3/0");
        Assert.False(Active("Panel_Menu/4/4/1/2"));
        Assert.Equal("30", Host.Find("Panel_Menu/1/1/1").GetComponent<UILabel>().text);

        // Wearing costume 5 on the first layer shows its worn mark at 8/0.
        Tap("Panel_Menu/4/7/1/5");
        Tap("Panel_Menu/4/7/1/5/8/2");
        Assert.True(Active("Panel_Menu/4/7/1/5/8/0"));
        // On the second-layer tab, costume 7 is only selected, not saved. The save prompt on
        // leaving stores it, which gives the [5,7] checked below.
        Tap("Panel_Menu/4/4/1");
        Tap("Panel_Menu/4/7/1/7");
        string stats = Screen;
        Assert.Contains("Panel_Menu/4/3/0/4 (0, 0) label: 1+[ffff33]2◀[-] / 50", stats);
        Assert.Contains("Panel_Menu/4/3/0/0 (0, 0) label: " + Localization.Get("stat0") + " : 3%", stats);

        // Leaving with an unsaved selection asks popup_costumesave. Confirming saves both layers,
        // the bought layer and the unchanged 30 diamonds.
        Tap("Panel_Menu/4/0");
        Assert.Contains(Localization.Get("popup_costumesave"), Screen);
        Tap("Panel_Select/2/3/1");
        JsonNode para = Record()["Usr_Para"];
        Assert.Equal("[5,7]", para["Costume"].ToJsonString());
        Assert.Equal(1, (int)para["Layer2"]);
        Assert.Equal(30, (int)para["Money"][1]);
        // The main menu's avatar shows the second-layer costume at child 3 and the first-layer one
        // at child 2 (see the wear-rules test).
        Assert.Equal("Avt_7", Host.Find("Panel_Menu/3/0/5/0/3").GetComponent<UISprite>().spriteName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A_draw_pays_carrots_and_the_server_keeps_the_costume()
    {
        SignIn();
        Open();
        // A new guest owns no costume, so the first result reads gacha_new.
        Popup(1);
        Until(() => Active("Panel_Menu/4/9/2/3"));
        Assert.Equal(Localization.Get("gacha_new"), Host.Find("Panel_Menu/4/9/6").GetComponent<UILabel>().text);
        // One draw took 1000 of the 3000 carrots, and the second draw below leaves 1000.
        Assert.Equal("2000", Host.Find("Panel_Menu/1/0/1").GetComponent<UILabel>().text);
        Tap("Panel_Menu/4/9/2/3");
        Until(() => Active("Panel_Menu/4/9/2/3"));
        Tap("Panel_Menu/4/9/2/2");
        Assert.False(Active("Panel_Menu/4/9"));
        Assert.Equal("1000", Host.Find("Panel_Menu/1/0/1").GetComponent<UILabel>().text);
        JsonNode record = Record();
        Assert.Equal(1000, (int)record["Usr_Para"]["Money"][0]);
        int owned = 0;
        // Each draw adds one copy to some costume, so the copies sum to 2 whatever was drawn.
        foreach (JsonNode n in record["Usr_Cost"]["Costume"].AsArray()) owned += (int)n;
        Assert.Equal(2, owned);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void An_upgrade_with_the_ad_uses_a_copy_and_the_server_keeps_the_level()
    {
        SignIn("Panel_Loading/2/0");
        Gift(1, 2);
        Open();
        Tap("Panel_Menu/4/7/1/1");
        Tap("Panel_Menu/4/6/0");
        // The ad option raises the shown chance from 60% to 80%, and confirming then plays a
        // rewarded video.
        Tap("Panel_Menu/4/8/3/2/3/0");
        Assert.Contains("60%/[ffff00]▶80%", Screen);
        Tap("Panel_Menu/4/8/3");
        Assert.Contains("ad: rewardedVideo", Output.ToString());
        Until(() => Active("Panel_Menu/4/9/2/0"));
        // The outcome is random, so the test reads it from the result label and accepts either.
        bool up = Host.Find("Panel_Menu/4/9/6").GetComponent<UILabel>().text == Localization.Get("upgrade_success");
        JsonNode cost = Record()["Usr_Cost"];
        // The two gifted copies drop to one after the attempt. The level rises only on success.
        Assert.Equal(1, (int)cost["Costume"][1]);
        Assert.Equal(up ? 1 : 0, (int)cost["Upgrade"][1]);
        Tap("Panel_Menu/4/9/2/0");
        Assert.Equal(up, Active("Panel_Menu/4/7/1/1/2"));
        Assert.Empty(Host.Errors);
    }
    [Fact]
    public void Wear_rules_refuse_an_unpaid_layer_unowned_and_same_costumes_and_the_prompt_saves_both_layers()
    {
        SignIn();
        // These copies exist only in memory, so nothing reaches the server until the wear below
        // saves.
        PlayerData.Usr_Cost.Costume[5] = PlayerData.Usr_Cost.Costume[7] = 1;
        Open();
        // Opening the unpaid second layer offers to buy it. With 30 diamonds the purchase is
        // refused and nothing is saved.
        Tap("Panel_Menu/4/4/1");
        Tap("Panel_Select/5/3/0");
        Says("message_dia_not");
        Tap("Panel_Select/1");
        Assert.False(Active("Panel_Select/5"));
        Assert.Null(Record());

        Tap("Panel_Menu/4/7/1/3");
        Tap("Panel_Menu/4/7/1/3/8/2");
        Says("message_costume_not");
        Assert.Null(Record());

        Tap("Panel_Menu/4/7/1/5");
        Tap("Panel_Menu/4/7/1/5/8/2");
        // Wearing saves at once: costume 5 on the first layer, with the second layer empty.
        Assert.Equal("[5,0]", Record()["Usr_Para"]["Costume"].ToJsonString());
        // Marks the layer as paid in memory only, skipping the purchase.
        PlayerData.Usr_Para.Layer2 = 1;
        Tap("Panel_Menu/4/4/1");
        Tap("Panel_Menu/4/7/1/5");
        Tap("Panel_Menu/4/7/1/5/8/3");
        // Wearing the same costume on both layers is refused, and the saved record keeps [5,0].
        Says("message_costume_same");
        Assert.Equal("[5,0]", Record()["Usr_Para"]["Costume"].ToJsonString());

        Tap("Panel_Menu/4/4/0");
        Tap("Panel_Menu/4/7/1/5");
        Tap("Panel_Menu/4/7/1/5/8/4");
        // Taking costume 5 off saves [0,0] and hides its worn mark.
        Assert.Equal("[0,0]", Record()["Usr_Para"]["Costume"].ToJsonString());
        Assert.False(Active("Panel_Menu/4/7/1/5/8/0"));

        // Selects 5 on the first layer and 7 on the second without wearing either. The prompt on
        // leaving then saves both.
        Tap("Panel_Menu/4/7/1/5");
        Tap("Panel_Menu/4/4/1");
        Tap("Panel_Menu/4/7/1/7");
        Tap("Panel_Menu/4/0");
        Tap("Panel_Select/2/3/1");
        Assert.Equal("[5,7]", Record()["Usr_Para"]["Costume"].ToJsonString());
        Assert.Equal("Avt_5", Host.Find("Panel_Menu/3/0/5/0/2").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void Upgrade_and_draw_checks_refuse_one_copy_the_limit_and_too_few_carrots()
    {
        SignIn();
        Open();
        Tap("Panel_Menu/4/7/1/3");
        // Click_Popup_Check is called directly. Its second argument picks the upgrade (0) or the
        // draw (1), as in Popup.
        PlayerData.Usr_Cost.Costume[3] = 1;
        Menu_Costume.Click_Popup_Check(false, 0);
        Says("message_upgrade_not");
        PlayerData.Usr_Cost.Costume[3] = 2;
        // An upgrade needs a second copy and a level below Upgrade_Lim. Each refusal names its
        // reason.
        PlayerData.Usr_Cost.Upgrade[3] = PlayerData.Dat_Limit.Upgrade_Lim;
        Menu_Costume.Click_Popup_Check(false, 0);
        Says("message_upgrade_over");
        PlayerData.Usr_Para.Money[0] = PlayerData.Dat_Shop_Money.Gacha - 1;
        Menu_Costume.Click_Popup_Check(false, 1);
        Says("message_carrot_not");
        // None of the three refusals opened popup 10 or saved anything.
        Assert.False(GameUiController.Popup[10]);
        Assert.Null(Record());

        // One level below the limit passes. Waiting until popup 10 closes lets the upgrade finish,
        // leaving one of the two copies.
        PlayerData.Usr_Cost.Upgrade[3] = PlayerData.Dat_Limit.Upgrade_Lim - 1;
        Menu_Costume.Click_Popup_Check(false, 0);
        Assert.True(GameUiController.Popup[10]);
        Until(() => !GameUiController.Popup[10]);
        Assert.Equal(1, (int)Record()["Usr_Cost"]["Costume"][3]);
        // Exactly Gacha carrots are enough for a draw, which leaves 0.
        PlayerData.Usr_Para.Money[0] = PlayerData.Dat_Shop_Money.Gacha;
        Menu_Costume.Click_Popup_Check(false, 1);
        Assert.True(GameUiController.Popup[10]);
        Until(() => !GameUiController.Popup[10]);
        Assert.Equal(0, (int)Record()["Usr_Para"]["Money"][0]);
    }

    [Fact]
    public void Upgrade_saves_raise_the_level_on_success_only_and_a_refused_draw_changes_nothing()
    {
        SignIn();
        PlayerData.Usr_Cost.Costume[1] = 3;
        Open();
        Tap("Panel_Menu/4/7/1/1");
        // The test relies on Per_Upgrade[0, 0] at 100 giving a success and at 0 giving a failure.
        PlayerData.Dat_Percent.Per_Upgrade[0, 0] = 100;
        Popup(0);
        Until(() => Active("Panel_Menu/4/9"));
        Assert.Equal(Localization.Get("upgrade_success"), Host.Find("Panel_Menu/4/9/6").GetComponent<UILabel>().text);
        Assert.Equal("+1", Host.Find("Panel_Menu/4/7/1/1/2").GetComponent<UILabel>().text);
        Tap("Panel_Menu/4/9/2/0");
        PlayerData.Dat_Percent.Per_Upgrade[0, 0] = 0;
        Popup(0);
        Until(() => Active("Panel_Menu/4/9"));
        Assert.Equal(Localization.Get("upgrade_fail"), Host.Find("Panel_Menu/4/9/6").GetComponent<UILabel>().text);
        JsonNode cost = Record()["Usr_Cost"];
        // Three copies, two attempts, so one copy is left. Only the success raised the level, to
        // 1.
        Assert.Equal(1, (int)cost["Costume"][1]);
        Assert.Equal(1, (int)cost["Upgrade"][1]);
        Tap("Panel_Menu/4/9/2/0");

        // With the server down, a draw shows message_network. The popups close, the 3000 carrots
        // and the copy stay, and Time.timeScale is back at 1.
        Server.Stop();
        Popup(1);
        Says("message_network");
        Assert.False(Active("Panel_Menu/4/8") || Active("Panel_Menu/4/9"));
        Assert.Equal(3000, PlayerData.Usr_Para.Money[0]);
        Assert.Equal("3000", Host.Find("Panel_Menu/1/0/1").GetComponent<UILabel>().text);
        Assert.Equal(1, PlayerData.Usr_Cost.Costume[1]);
        Assert.Equal(1f, Time.timeScale);
    }
}
