/*
 * Checks the shop and bonus flows by tapping UI paths: buying and switching items, buying carrots
 * with diamonds, paid diamond packs, bonus timers, and refusals for too few diamonds or a guest
 * paying. After each flow the tests compare the menu labels with the saved record from Record();
 * its Usr_Para.Money holds three counters, and Usr_Item Get and Use hold stock and flags per item.
 * Open enters the shop and closes its guide before any shop tap. Store answers follow
 * Purchasing.Store.AnswerPaid, which one test turns on and resets in a finally block.
 */
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    void Open()
    {
        Tap("Panel_Menu/3/5");
        CloseGuide();
    }

    [Fact]
    public void Shop_items_are_bought_and_switched_on_and_the_server_keeps_them()
    {
        SignIn();
        Open();
        // Item 1 is selected and 3/0 opens its buy dialog at price 12; buying lowers the second
        // counter from 30 to 18 and raises the stock to x6.
        Tap("Panel_Menu/6/5/0/2/1");
        Assert.True(Active("Panel_Menu/6/5/0/2/1/6"));
        Assert.Equal(Localization.Get("item_off"), Label("Panel_Menu/6/5/0/1/4"));
        Tap("Panel_Menu/6/5/0/3/0");
        Assert.Equal("12", Label("Panel_Menu/6/7/6/1/4"));
        Tap("Panel_Menu/6/7/6/1");
        Says("message_item_buy");
        Assert.False(Active("Panel_Menu/6/7"));
        Assert.Equal("18", Label("Panel_Menu/1/1/1"));
        Assert.Equal("x6", Label("Panel_Menu/6/5/0/2/1/4"));
        // Button 3/1 switches the item's use flag from off to on, and leaving the shop saves
        // money, stock and flag.
        Tap("Panel_Menu/6/5/0/3/1");
        Assert.Equal(Localization.Get("item_on"), Label("Panel_Menu/6/5/0/1/4"));
        Tap("Panel_Menu/6/2");
        Assert.True(Active("Panel_Menu/3"));
        JsonNode record = Record();
        Assert.Equal(18, (int)record["Usr_Para"]["Money"][1]);
        Assert.Equal(6, (int)record["Usr_Item"]["Get"][1]);
        Assert.Equal(1, (int)record["Usr_Item"]["Use"][1]);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Carrots_are_bought_with_diamonds_and_an_unpaid_diamond_pack_grants_nothing()
    {
        // This sign-in path can reach the store, unlike the plain SignIn, whose payment is refused
        // as a guest.
        SignIn("Panel_Loading/2/0");
        Open();
        Tap("Panel_Menu/6/4/1");
        Assert.True(Active("Panel_Menu/6/5/1") && !Active("Panel_Menu/6/5/0"));
        // Carrot pack 0 adds 1000 carrots (3000 to 4000) for 10 diamonds (30 to 20).
        Tap("Panel_Menu/6/5/1/0/0/4");
        Assert.Equal("4000", Label("Panel_Menu/1/0/1"));
        Assert.Equal("20", Label("Panel_Menu/1/1/1"));
        Tap("Panel_Menu/6/4/2");
        // The store answers unpaid, so the diamonds stay at 20 and the saved money is [4000,20,0].
        Tap("Panel_Menu/6/5/2/0/0/4");
        Assert.Contains("store: dia_1100 unpaid", Output.ToString());
        Says("message_purchase_not");
        Assert.Equal("20", Label("Panel_Menu/1/1/1"));
        Assert.Equal("[4000,20,0]", Record()["Usr_Para"]["Money"].ToJsonString());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Bonus_timers_give_a_free_item_and_ad_diamonds_then_count_down()
    {
        SignIn();
        Assert.Equal("AD", Label("Panel_Menu/1/3/0/2"));
        Assert.Equal("FREE", Label("Panel_Menu/1/3/1/2"));
        // A double tap pays once; the second is refused at once.
        Assert.Null(Scenes.Tap("Panel_Menu/1/3/1"));
        Tap("Panel_Menu/1/3/1");
        Says("message_bonusitem_not");
        Assert.Null(Scenes.Tap("Panel_Menu/1/3/0"));
        Tap("Panel_Menu/1/3/0");
        Says("message_bonusdia_not");
        // Exactly one rewarded video is logged, and the diamonds go from 30 to 35.
        Assert.Single(Output.ToString().Split('\n'), l => l.StartsWith("ad: rewardedVideo"));
        Assert.Equal("35", Label("Panel_Menu/1/1/1"));
        // Once FREE is gone the item timer reads about four minutes and the ad timer about ten;
        // the patterns allow for one second having passed.
        Until(() => Label("Panel_Menu/1/3/1/2") != "FREE");
        Assert.Matches("^(03:59|04:00)$", Label("Panel_Menu/1/3/1/2"));
        Assert.Matches("^(09:5[0-9]|10:00)$", Label("Panel_Menu/1/3/0/2"));
        JsonNode record = Record();
        Assert.Equal(35, (int)record["Usr_Para"]["Money"][1]);
        int items = 0;
        foreach (JsonNode n in record["Usr_Item"]["Get"].AsArray()) items += (int)n;
        // The summed item stock equals Item_Lim + 1 after the free item.
        Assert.Equal(PlayerData.Dat_Limit.Item_Lim + 1, items);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Recharge_opens_the_shop_on_its_tab()
    {
        SignIn();
        // Recharge button 1/2/0 replaces the menu with shop tab 1, and 1/2/1 opens tab 2.
        Tap("Panel_Menu/1/2/0");
        Assert.True(Active("Panel_Menu/6/5/1") && !Active("Panel_Menu/6/5/0") && !Active("Panel_Menu/3"));
        Tap("Panel_Menu/6/2");
        Assert.True(Active("Panel_Menu/3"));
        Tap("Panel_Menu/1/2/1");
        Assert.True(Active("Panel_Menu/6/5/2") && !Active("Panel_Menu/6/5/1"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Buy_checks_refuse_too_few_diamonds_and_a_guest_paying()
    {
        SignIn();
        Open();
        // Item 2 costs more than the 30 diamonds on hand, so the purchase is refused.
        Tap("Panel_Menu/6/5/0/2/2");
        Tap("Panel_Menu/6/5/0/3/0");
        Tap("Panel_Menu/6/7/6/2");
        Says("message_dia_not");
        Tap("Panel_Menu/6/4/1");
        Tap("Panel_Menu/6/5/1/0/4/4");
        Tap("Panel_Menu/6/4/2");
        Tap("Panel_Menu/6/5/2/0/0/4");
        // The plain sign-in is a guest: paying is refused before any store call, and nothing is
        // saved, so Record() is null.
        Says("message_guest");
        Assert.DoesNotContain("store:", Output.ToString());
        Assert.Null(Record());

        // With the diamonds set to exactly Price[2, 2], item 2 can be bought, leaving money
        // [3000,0,0] and stock 11.
        PlayerData.Usr_Para.Money[1] = PlayerData.Dat_Shop_Item.Price[2, 2];
        Tap("Panel_Menu/6/4/0");
        Tap("Panel_Menu/6/5/0/2/2");
        Tap("Panel_Menu/6/5/0/3/0");
        Tap("Panel_Menu/6/7/6/2");
        Says("message_item_buy");
        Assert.Equal("[3000,0,0]", Record()["Usr_Para"]["Money"].ToJsonString());
        Assert.Equal(11, (int)Record()["Usr_Item"]["Get"][2]);
    }

    [Fact]
    public void Use_flags_switch_by_hand_only_for_type0_items_in_stock_and_are_saved()
    {
        SignIn();
        // Item 2 stays on auto, item 1 with no stock stays off, and only item 0 switches on, saved
        // as Use [1,0,0,0,0...].
        PlayerData.Usr_Item.Get[1] = 0;
        Open();
        Tap("Panel_Menu/6/5/0/2/2");
        Tap("Panel_Menu/6/5/0/3/1");
        Assert.Equal(Localization.Get("item_auto"), Label("Panel_Menu/6/5/0/1/4"));
        Tap("Panel_Menu/6/5/0/2/1");
        Tap("Panel_Menu/6/5/0/3/1");
        Assert.Equal(Localization.Get("item_off"), Label("Panel_Menu/6/5/0/1/4"));
        Tap("Panel_Menu/6/5/0/2/0");
        Tap("Panel_Menu/6/5/0/3/1");
        Assert.Equal(Localization.Get("item_on"), Label("Panel_Menu/6/5/0/1/4"));
        Tap("Panel_Menu/6/2");
        Assert.Equal("[1,0,0,0,0", Record()["Usr_Item"]["Use"].ToJsonString().Substring(0, 10));
    }

    [Fact]
    public void Paid_packs_double_only_the_first_purchase_and_carrot_packs_add_their_bonus()
    {
        SignIn("Panel_Loading/2/0");
        Open();
        Tap("Panel_Menu/6/4/2");
        // Before the first paid purchase, markers 2/1 and 6/6 are shown; after it they are gone.
        Assert.True(Active("Panel_Menu/6/5/2/1") && Active("Panel_Menu/6/6"));
        Purchasing.Store.AnswerPaid = true;
        try
        {
            // The first paid pack lifts the diamonds from 30 to 96, and the second pack then adds
            // 10 at its plain amount (106).
            Tap("Panel_Menu/6/5/2/0/1/4");
            Assert.Equal("96", Label("Panel_Menu/1/1/1"));
            Assert.False(Active("Panel_Menu/6/5/2/1") || Active("Panel_Menu/6/6"));
            Tap("Panel_Menu/6/5/2/0/0/4");
            Assert.Equal("106", Label("Panel_Menu/1/1/1"));
        }
        finally
        {
            Purchasing.Store.AnswerPaid = false;
        }
        // Carrot pack 1 costs 30 diamonds (106 to 76) and raises the carrots to 6150; the third
        // money entry reads 2 and Double 1.
        Tap("Panel_Menu/6/4/1");
        Tap("Panel_Menu/6/5/1/0/1/4");
        Assert.Equal("6150", Label("Panel_Menu/1/0/1"));
        JsonNode para = Record()["Usr_Para"];
        Assert.Equal("[6150,76,2]", para["Money"].ToJsonString());
        Assert.Equal(1, (int)para["Double"]);
    }
}
