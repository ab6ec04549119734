using System;
using UnityEngine;

/// <summary>
/// Data_Save: every change the player makes. Each code makes its change in the data, saves the
/// record on the server, then calls the handler that shows it. A request that is refused or fails
/// takes the change back and shows a message. Where a handler adds the change itself (Get_Carrot,
/// Get_Costume, Get_Achievement_Exp, the result animations), the change is taken back just before
/// that handler adds it again, so nothing is applied twice.
/// </summary>
public partial class PlayerData
{
    // Diamonds for watching the bonus ad.
    const int Ad_Dia = 5;

    public static void Data_Save(int code, int a, int b, string s)
    {
        switch (code)
        {
            case 2:
                Sign_Out();
                break;

            case 3:
                instance.StartCoroutine(Request("unregister", null, r => Sign_Out(), Fail));
                break;

            case 4:
                Run_Result(s);
                break;

            case 5:
            {
                DateTime old = Dat_Bonus.Ad_Target;
                Commit(c =>
                {
                    Dat_Bonus.Ad_Target = c > 0 ? DateTime.Now.AddMinutes(Dat_Bonus.Ad_Min) : old;
                    Dat_Bonus.Ad_Left = Dat_Bonus.Ad_Target - DateTime.Now;
                    Add(1001, c * Ad_Dia);
                }, () => Grant(1001, Ad_Dia));
                break;
            }

            case 6:
            {
                // The free bonus is one of the shop items, drawn at random.
                int id = 1010 + UnityEngine.Random.Range(0, Dat_Limit.Item_Lim);
                DateTime old = Dat_Bonus.Bonus_Target;
                Commit(c =>
                {
                    Dat_Bonus.Bonus_Target = c > 0 ? DateTime.Now.AddMinutes(Dat_Bonus.Bonus_Min) : old;
                    Dat_Bonus.Bonus_Left = Dat_Bonus.Bonus_Target - DateTime.Now;
                    Add(id, c);
                }, () => Grant(id, 1));
                break;
            }

            case 7:
            {
                // The server puts the coupon's gift in the mailbox; reloading the mail lights the badge.
                WWWForm form = new WWWForm();
                form.AddField("code", s);
                instance.StartCoroutine(Request("coupon", form, r =>
                {
                    Menu_Message.Message_Text("message_coupon");
                    Data_Load(20);
                }, e => Menu_Message.Message_Text("message_coupon_not")));
                break;
            }

            case 8:
            {
                Mail m = Dat_Mail[a];
                WWWForm form = new WWWForm();
                form.AddField("mail", b);
                instance.StartCoroutine(Request("take", form, r => Commit(c => Add(m.Item_id, c * m.Item_count), () =>
                {
                    Grant(m.Item_id, m.Item_count);
                    m.New = 0;
                    Mail_Taking--;
                    Menu_Mail.Set_Mail();
                    Menu_Mail.Set_Taking();
                }), Fail));
                break;
            }

            case 9:
            {
                // Pack a with its bonus; the first paid purchase is doubled. Money[2] counts paid
                // purchases (players who never paid see ads at game over).
                int n = a.Equals(0) ? Dat_Shop_Money.Dia_Plus[0] : Menu_Shop.Money_Plus[a, 1];
                int dbl = Usr_Para.Double;
                if (dbl.Equals(0)) n *= 2;
                Commit(c =>
                {
                    Usr_Para.Money[2] += c;
                    Usr_Para.Double = c > 0 ? 1 : dbl;
                    Add(1001, c * n);
                }, () =>
                {
                    Grant(1001, n);
                    Menu_Shop.Open_Item(Menu_Shop.Current_Tab);
                });
                break;
            }

            case 10:
            {
                int n = b.Equals(0) ? Dat_Shop_Money.Carrot_Plus[0] : Menu_Shop.Money_Plus[b, 0];
                Commit(c =>
                {
                    Usr_Para.Money[1] -= c * Dat_Shop_Money.Carrot_Price[b];
                    Add(1000, c * n);
                }, () =>
                {
                    GameManager.Set_Dia();
                    Grant(1000, n);
                });
                break;
            }

            case 11:
                Commit(c =>
                {
                    Usr_Para.Money[1] -= c * Dat_Shop_Item.Price[a, b];
                    Usr_Item.Get[a] += c * Dat_Shop_Item.Plus[a, b];
                }, () =>
                {
                    GameManager.Set_Dia();
                    Menu_Shop.Click_Buy_Complete();
                });
                break;

            case 13:
                // The shop has already switched the flags; this stores them.
                int[] use = Ints(s);
                Array.Copy(use, Usr_Item.Use, use.Length);
                Commit(c => { }, () => { });
                break;

            case 20:
            {
                // The attempt uses up one copy; success raises the level by one.
                int up = Usr_Cost.Upgrade[a];
                bool ok = UnityEngine.Random.Range(0, 100) < Dat_Percent.Per_Upgrade[Dat_Costume.Rank[a] - 1, b];
                int after = ok ? up + 1 : up;
                Commit(c =>
                {
                    Usr_Cost.Costume[a] -= c;
                    Usr_Cost.Upgrade[a] = c > 0 ? after : up;
                }, () =>
                {
                    // _Ani_Popup2_Upgrade uses up the copy and sets the level itself, and shows the level before.
                    Usr_Cost.Costume[a]++;
                    Usr_Cost.Upgrade[a] = up;
                    Menu_Costume._Ani_Popup2_Upgrade(ok, after);
                }, Close_Popup);
                break;
            }

            case 21:
            {
                int id = Menu_Setting.Gacha();
                Commit(c =>
                {
                    Usr_Cost.Costume[id] += c;
                    Usr_Para.Money[0] -= c * Dat_Shop_Money.Gacha;
                }, () =>
                {
                    // _Ani_Popup2_Gacha adds the costume and takes the cost itself.
                    Usr_Cost.Costume[id]--;
                    Usr_Para.Money[0] += Dat_Shop_Money.Gacha;
                    Menu_Costume._Ani_Popup2_Gacha(id);
                }, Close_Popup);
                break;
            }

            case 22:
            {
                int[] old = (int[])Usr_Para.Costume.Clone();
                Commit(c => Usr_Para.Costume = c > 0 ? new int[] { a, b } : old, () =>
                {
                    if (!s.Equals("1")) Menu_Costume.Click_Wear_Complete(0);
                    if (!s.Equals("0")) Menu_Costume.Click_Wear_Complete(1);
                });
                break;
            }

            case 23:
                Commit(c =>
                {
                    Usr_Para.Money[1] -= c * Dat_Shop_Money.Layer2;
                    Usr_Para.Layer2 = c > 0 ? 1 : 0;
                }, () =>
                {
                    GameManager.Set_Dia();
                    Menu_InGame._Click_Back(false);
                    Menu_Costume.Click_Layers_Lock2_Complete(1);
                    Menu_Costume.Set_Layers(Menu_Costume.Laying);
                });
                break;

            case 30:
            {
                int level = Usr_Achi.Level[a];
                int id = Dat_Achievement.Reward_Id[a];
                int n = Dat_Achievement.Reward[a, level];
                Commit(c =>
                {
                    Usr_Achi.Level[a] = c > 0 ? level + 1 : level;
                    Add(id, c * n);
                }, () =>
                {
                    // Its handler shows its own banner.
                    Grant(id, n, false);
                    Menu_Achievement.Click_Achievement_Level_Complete(a, level + 1);
                });
                break;
            }
        }
    }

    /// <summary>
    /// Code 4. s holds the run's item Use flags. Usr_Score.Result = { carrots, total score } and
    /// Usr_Score.Bonus = { carrot bonus, score bonus, bonus percent }, as Menu_InGame.Ani_Score
    /// prints them; the bonus is Rank * 0.5 % of each.
    /// </summary>
    static void Run_Result(string s)
    {
        int[] used = Ints(s);
        int[] drop = Ints(GameManager.Drop_String);
        int[] gauge = Ints(GameManager.Gauge_String);
        int mode = Usr_Para.Gamemode;
        int best = Usr_Para.Score_B[mode];
        float per = Rank * 0.5f;

        Usr_Score.Bonus[0] = Mathf.RoundToInt(GameManager.Score_Carrot * per * 0.01f);
        Usr_Score.Bonus[1] = Mathf.RoundToInt(GameManager.Score_Current * per * 0.01f);
        Usr_Score.Bonus[2] = per;
        Usr_Score.Result[0] = GameManager.Score_Carrot + (int)Usr_Score.Bonus[0];
        Usr_Score.Result[1] = GameManager.Score_Current + (int)Usr_Score.Bonus[1];
        int total = Usr_Score.Result[1];

        // Achievement progress (Dat_Achievement rows): 0 revives, 1 runs, 2 floors, 3 items used,
        // 4 new best scores, 5 points, 6 perfect jumps (top gauge), 7 carrots, 8 jumps, 9..12 drops
        // by kind, 13..16 ends by cause (E_Why: fall, spikes, obstacle, shark), 17 a run above 1000.
        int[] exp = new int[Dat_Limit.Achievement_Lim];
        exp[0] = GameManager.Overed ? 1 : 0;
        exp[1] = 1;
        exp[2] = GameManager.J_Meter;
        for (int i = 0; i < used.Length; i++) exp[3] += used[i];
        exp[4] = total > best ? 1 : 0;
        exp[5] = GameManager.Score_Current;
        exp[6] = gauge[9];
        exp[7] = GameManager.Score_Carrot;
        for (int i = 0; i < gauge.Length; i++) exp[8] += gauge[i];
        for (int i = 0; i < 4; i++) exp[9 + i] = drop[i];
        exp[13 + GameManager.E_Why] = 1;
        exp[17] = GameManager.Score_Current > 1000 ? 1 : 0;

        Commit(c =>
        {
            for (int i = 0; i < used.Length; i++) if (used[i].Equals(1)) Usr_Item.Get[i] -= c;
            Usr_Para.Money[0] += c * Usr_Score.Result[0];
            if (total > best) Usr_Para.Score_B[mode] = c > 0 ? total : best;
            for (int i = 0; i < exp.Length; i++) Usr_Achi.Exp[i] += c * exp[i];
        }, () =>
        {
            Menu_Shop.Set_Item();
            GameManager.Set_Carrot(false);
            if (total > best) GameManager.Up_Score(total);
            // Get_Achievement_Exp adds the progress itself.
            for (int i = 0; i < exp.Length; i++)
            {
                if (exp[i] > 0)
                {
                    Usr_Achi.Exp[i] -= exp[i];
                    Menu_Achievement.Get_Achievement_Exp(i, exp[i]);
                }
            }
            Social.ReportScore(total, mode.Equals(0) ? GPGSIds.leaderboard_forest_zone : GPGSIds.leaderboard_seabed_zone, r => { });
            Menu_InGame.GameOver2();
        }, () =>
        {
            // Nothing was earned, but the run still ends on its result panel.
            Usr_Score.Result = new int[2];
            Usr_Score.Bonus = new float[3];
            Menu_InGame.GameOver2();
        });
    }

    /// <summary>
    /// change(1) makes the change; the record is saved, then show runs. A failed save runs
    /// change(-1), which puts everything back, shows the network message, then runs failed if any.
    /// </summary>
    static void Commit(Action<int> change, Action show, Action failed = null)
    {
        change(1);
        instance.StartCoroutine(Save_Record(show, e =>
        {
            change(-1);
            Fail(e);
            if (failed != null) failed();
        }));
    }

    // A failed upgrade or draw closes its popup, as its result would (Popup[10] is the animation's).
    static void Close_Popup()
    {
        GameUiController.Popup[10] = false;
        Menu_Costume.Click_Popup_Error(true, -1);
    }

    // Sign-out and unregister: forget the sign-in, back to the loading scene.
    static void Sign_Out()
    {
        PlayerPrefs.SetInt("Sign", 0);
        PlayerPrefs.Save();
        instance.StartCoroutine(instance.LoadScene(0));
    }

    /// <summary>
    /// Adds n of a reward id to the data, by the mail rule: below 1000 a costume, 1000 carrots,
    /// 1001 diamonds, 1010 and up a shop item.
    /// </summary>
    static void Add(int id, int n)
    {
        if (id < 1000) Usr_Cost.Costume[id] += n;
        else if (id.Equals(1000)) Usr_Para.Money[0] += n;
        else if (id.Equals(1001)) Usr_Para.Money[1] += n;
        else Usr_Item.Get[id - 1010] += n;
    }

    // Shows a saved reward: takes it back and lets its handler add it again, then the item banner
    // unless the caller's handler shows its own.
    static void Grant(int id, int n, bool banner = true)
    {
        Add(id, -n);
        if (id < 1000) Menu_Costume.Get_Costume(id, n, true);
        else if (id.Equals(1000)) GameManager.Get_Carrot(n, true, true);
        else if (id.Equals(1001)) GameManager.Get_Dia(n, true);
        else Menu_Shop.Get_Item(id, n, true);
        if (banner) Menu_Message.Message_Item(id, n);
    }

    static int[] Ints(string s)
    {
        return Array.ConvertAll(s.Split(','), int.Parse);
    }
}
