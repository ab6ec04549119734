/*
 * Keeps the game's data across scenes and handles all traffic with the game server. The first
 * Awake claims the static instance and keeps its object alive across scene loads; every static
 * coroutine starter runs on that instance, so one must exist before any of them is called. Every
 * server call goes through Request, which posts a form carrying the player's id and decodes one
 * reply shape, then calls exactly one of its ok or fail callbacks. The notice, sign-in and full
 * data load call Scene_Loading.Load after each finished step. Table loading must start with
 * Load_Limit, because its counts size the other tables and the starter record.
 */
using GooglePlayGames;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Player data that lives across scenes: the data tables (Dat_*) read from Resources, the player's
/// record (Usr_*) kept on the game server, sign-in, notice and scene loading. Saves are in
/// PlayerData_Save.cs.
/// </summary>
public partial class PlayerData : MonoBehaviour
{
    /// <summary>
    /// Set only by the first Awake; a later copy destroys itself and leaves this reference
    /// unchanged.
    /// </summary>
    public static PlayerData instance;
    public static bool Loaded;
    // Game server address; the host sets it.
    public static string Server_Url = "http://127.0.0.1:5050/";

    // Tables //
    public class Limit
    {
        /// <summary>
        /// Counts that size other arrays: Stat_Lim sets the stat columns of Costume.Stat and the
        /// length of Stat_Max and Stat_Abl, and Costume_Lim, Achievement_Lim and Money_Lim set the
        /// lengths of their tables and of the matching record arrays.
        /// </summary>
        public int Stat_Lim, Item_Lim, Gamemode_Lim, Grade_Lim, Achievement_Lim, Costume_Lim, Money_Lim, Upgrade_Abl, Upgrade_Lim;
        public int[] Stat_Max;
        public float[] Stat_Abl;
    }
    public class Costume
    {
        /// <summary>
        /// Every array is Costume_Lim long and indexed by costume id; Stat is [id, stat].
        /// </summary>
        public int[] Id, Type, Rank, Eye;
        public string[] File;
        public int[,] Stat;
    }
    public class Achievement
    {
        /// <summary>
        /// Indexed by achievement; Count and Reward are [achievement, level].
        /// </summary>
        public string[] Name, Subs1, Subs2;
        public int[] Open, Reward_Id;
        public int[,] Count, Reward;
    }
    public class Shop_Item
    {
        /// <summary>
        /// One entry per CSV row; Plus and Price are [item, bundle] with three bundles.
        /// </summary>
        public int[] Type;
        public string[] File;
        public int[,] Plus, Price;
    }
    public class Shop_Money
    {
        public int Gacha, Layer2;
        /// <summary>
        /// Each array is Money_Lim long, and entries at the same index describe the same bundle.
        /// </summary>
        public int[] Carrot_Open, Carrot_Plus, Carrot_Bonus, Carrot_Price, Dia_Open, Dia_Plus, Dia_Bonus, Dia_Price;
    }
    public class Percent
    {
        // [rank - 1, 0 plain / 1 with ad]
        public int[,] Per_Upgrade;
    }
    public class Bonus
    {
        /// <summary>
        /// The times when the next reward becomes ready; the record stores them as ticks.
        /// </summary>
        public DateTime Bonus_Target, Ad_Target;
        public TimeSpan Bonus_Left, Ad_Left;
        // Minutes until the next free item / ad reward.
        public int Bonus_Min = 240, Ad_Min = 10;
    }
    public class Mail
    {
        /// <summary>
        /// Filled from the reply's mail list; Set_Taking counts an entry as unclaimed when New is
        /// 1.
        /// </summary>
        public int Id, Mail_id, Item_id, Item_count, New;
        public string Title, Subs;
        public DateTime Logtime;
    }

    // User record //
    public class Para
    {
        /// <summary>
        /// In the starter record, Money has three entries, Score_B one per game mode, and Costume
        /// two.
        /// </summary>
        public int[] Money, Score_B, Costume;
        public int Gamemode, Layer2, Double;
    }
    public class Item
    {
        public int[] Get, Use;
    }
    public class Cost
    {
        public int[] Costume, Upgrade;
    }
    public class Achi
    {
        public int[] Level, Exp;
    }
    public class Score
    {
        /// <summary>
        /// Not part of Record, so it is never sent to the server.
        /// </summary>
        public int[] Result = new int[2];
        public float[] Bonus = new float[3];
    }
    // What the server keeps for a player (JSON); DateTimes as ticks.
    public class Record
    {
        public Para Usr_Para;
        public Item Usr_Item;
        public Cost Usr_Cost;
        public Achi Usr_Achi;
        /// <summary>
        /// DateTime ticks; _Data_Load turns them back into DateTimes with new DateTime(ticks).
        /// </summary>
        public long Bonus_Target, Ad_Target;
    }

    /// <summary>
    /// Null until Data_Load(-1) runs the table loaders; Dat_Bonus and Dat_Mail start as empty
    /// objects instead.
    /// </summary>
    public static Limit Dat_Limit;
    public static Costume Dat_Costume;
    public static Achievement Dat_Achievement;
    public static Shop_Item Dat_Shop_Item;
    public static Shop_Money Dat_Shop_Money;
    public static Percent Dat_Percent;
    public static Bonus Dat_Bonus = new Bonus();
    public static List<Mail> Dat_Mail = new List<Mail>();

    /// <summary>
    /// Null until a record is loaded, so any code reading them must run after Data_Load(-1) has
    /// finished.
    /// </summary>
    public static Para Usr_Para;
    public static Item Usr_Item;
    public static Cost Usr_Cost;
    public static Achi Usr_Achi;
    public static Score Usr_Score = new Score();

    // Signed-in player id and name, achievement rank, unclaimed mail count.
    public static string _sid, _sname;
    public static int Rank, Mail_Taking, Intro_Episode;
    /// <summary>
    /// Recomputed on each notice request, and Notice_Showed is reset to false at the same time.
    /// </summary>
    public static bool Notice_Show, Notice_Showed;
    public static string Notice_Subs;

    // Server reply (one shape for every action).
    class Reply
    {
        /// <summary>
        /// JsonUtility fills the fields whose names match the reply's keys, and missing keys keep
        /// their defaults. The record field is itself a JSON string, which Read_Record parses
        /// again.
        /// </summary>
        public bool ok, show, open, banned;
        public string error, text, min_version, why, until, record;
        public List<Mail> mail;
    }

    void Awake()
    {
        // A second copy (the loading scene opened again) leaves the first one in charge.
        if (instance != null && instance != this)
        {
            // Destroys the whole duplicate GameObject, not just this component.
            Destroy(gameObject);
            return;
        }
        instance = this;
        // Keeps this object alive through later SceneManager loads, so the static instance stays
        // valid.
        DontDestroyOnLoad(gameObject);
        Loaded = true;
    }

    public IEnumerator LoadScene(int i)
    {
        // Finishes only when the async load does, so a caller that yields on this coroutine
        // resumes in the new scene.
        yield return SceneManager.LoadSceneAsync(i);
    }

    //--------------------
    // Server
    //--------------------
    // Posts the form to Server_Url + action with the player's id; ok gets the reply.
    static IEnumerator Request(string action, WWWForm form, Action<Reply> ok, Action<string> fail)
    {
        // A null form is allowed; the request then carries only the id.
        if (form == null) form = new WWWForm();
        // Before sign-in _sid is null, so requests such as the notice send an empty id.
        form.AddField("id", _sid ?? "");
        WWW www = new WWW(Server_Url + action, form);
        yield return www;
        // A transport error goes straight to fail, and the body is never parsed.
        if (!string.IsNullOrEmpty(www.error))
        {
            fail(www.error);
            yield break;
        }
        Reply reply = null;
        // Malformed JSON is swallowed, so reply stays null and fail receives the raw body text.
        try { reply = JsonUtility.FromJson<Reply>(www.text); } catch (Exception) { }
        // A decoded reply with ok false passes its own error string to fail.
        if (reply != null && reply.ok) ok(reply);
        else fail(reply != null ? reply.error : www.text);
    }

    // Saves go to the server one after another, each with the record as it is when it is sent,
    // so an older copy never arrives after a newer one.
    static bool Saving;
    /// <summary>
    /// Waits one frame at a time while another save is in flight; both callbacks clear Saving
    /// before calling the caller's callback.
    /// </summary>
    static IEnumerator Save_Record(Action ok, Action<string> fail)
    {
        while (Saving) yield return null;
        Saving = true;
        // Built only after the wait, so each save carries the values current when it is actually
        // sent.
        Record record = new Record();
        record.Usr_Para = Usr_Para;
        record.Usr_Item = Usr_Item;
        record.Usr_Cost = Usr_Cost;
        record.Usr_Achi = Usr_Achi;
        record.Bonus_Target = Dat_Bonus.Bonus_Target.Ticks;
        record.Ad_Target = Dat_Bonus.Ad_Target.Ticks;
        WWWForm form = new WWWForm();
        form.AddField("record", JsonUtility.ToJson(record));
        yield return instance.StartCoroutine(Request("save", form, r => { Saving = false; ok(); }, e => { Saving = false; fail(e); }));
    }

    //--------------------
    // Notice, version, open
    //--------------------
    public static void LoadNotice()
    {
        // Runs on the surviving instance, so the request outlives the scene that asked for it.
        instance.StartCoroutine(_LoadNotice());
    }
    static IEnumerator _LoadNotice()
    {
        yield return instance.StartCoroutine(Request("notice", null, reply =>
        {
            // With app version "1.2.10" and min_version "1.3", Version_Below returns true and the
            // update popup shows. This branch and the server-closed branch never call
            // Scene_Loading.Load, so loading stops there.
            if (Version_Below(Application.version, reply.min_version)) Scene_Loading.Popup_Update();
            else if (!reply.open) Scene_Loading.Popup_Server();
            else
            {
                // Shown until closed today for this version (Menu_Setting.Click_Notice saves both).
                Notice_Show = reply.show && (PlayerPrefs.GetString("Save_Notice_Day") != DateTime.Now.ToString("yyMMdd")
                    || PlayerPrefs.GetString("Save_Notice_Ver") != Application.version);
                Notice_Showed = false;
                Notice_Subs = reply.text;
                // Advances loading only when the version passes and the server is open.
                Scene_Loading.Load();
            }
        }, Load_Failed(0)));
    }
    // "1.2.10" against "1.3": compared number by number.
    static bool Version_Below(string a, string b)
    {
        // A null b becomes "", and any part that fails to parse counts as 0, as does a missing
        // part. So "1.3" equals "1.3.0", and against a null minimum version no positive version is
        // below it.
        string[] x = a.Split('.'), y = (b ?? "").Split('.');
        for (int i = 0; i < Mathf.Max(x.Length, y.Length); i++)
        {
            int m = 0, n = 0;
            if (i < x.Length) int.TryParse(x[i], out m);
            if (i < y.Length) int.TryParse(y[i], out n);
            // The first unequal part decides; for "1.2.10" against "1.3", i=0 gives 1=1 and i=1
            // gives 2<3, so the result is true.
            if (m != n) return m < n;
        }
        return false;
    }

    //--------------------
    // Sign-in
    //--------------------
    // 0 game service, 1 guest on this device.
    public static void Login(int i)
    {
        // Any value other than 0 signs in as a guest.
        if (i.Equals(0))
        {
            PlayGamesPlatform.Activate();
            // On success the service's own id and name become the server id; on failure nothing is
            // sent to the server.
            Social.localUser.Authenticate(success =>
            {
                if (success) instance.StartCoroutine(Server_Login(Social.localUser.id, Social.localUser.userName));
                else Scene_Loading.Login_Failed();
            });
        }
        else
        {
            // A guest is identified by the device id, so a guest record is tied to that device.
            instance.StartCoroutine(Server_Login(SystemInfo.deviceUniqueIdentifier, "Guest"));
        }
    }
    static IEnumerator Server_Login(string id, string name)
    {
        // Set before the request so Request sends it as the id. It stays set even when the login
        // fails.
        _sid = id;
        _sname = name;
        WWWForm form = new WWWForm();
        form.AddField("name", name);
        yield return instance.StartCoroutine(Request("login", form, reply =>
        {
            // A banned player gets the reason and end time, and no loading step follows. Failure
            // here goes straight to Popup_Error, not through Load_Failed, so no step counter is
            // reset.
            if (reply.banned) Scene_Loading.Popup_Banned(reply.why, reply.until);
            else Scene_Loading.Load();
        }, Scene_Loading.Popup_Error));
    }

    public static void AchievementGPGS()
    {
        Social.localUser.Authenticate(success => { if (success) Social.ShowAchievementsUI(); });
    }
    public static void LeaderboardGPGS()
    {
        // The board is picked before signing in; Gamemode 0 picks one board and any other value
        // the other. Usr_Para must already be loaded.
        string id = Usr_Para.Gamemode.Equals(0) ? GPGSIds.leaderboard_forest_zone : GPGSIds.leaderboard_seabed_zone;
        Social.localUser.Authenticate(success => { if (success) PlayGamesPlatform.Instance.ShowLeaderboardUI(id); });
    }

    //--------------------
    // Load
    //--------------------
    // -1 everything at start (one loading step per part), 12 achievements, 20 mail.
    public static void Data_Load(int code)
    {
        instance.StartCoroutine(_Data_Load(code));
    }
    static IEnumerator _Data_Load(int code)
    {
        // Codes other than -1, 12 and 20 match no case and do nothing.
        switch (code)
        {
            case -1:
                // Tables: 6 steps, one a frame.
                foreach (Action table in new Action[] { Load_Limit, Load_Costume, Load_Achievement, Load_Shop_Item, Load_Shop_Money, Load_Percent })
                {
                    // Yielding before each loader spreads the parsing over six frames; Load_Limit
                    // runs first because the others size their arrays from Dat_Limit.
                    yield return null;
                    table();
                    Scene_Loading.Load();
                }
                // Record: 6 steps.
                Reply reply = null;
                // The reply arrives through the closure. On failure Load_Failed(2) runs, reply
                // stays null, and the next line stops before any Usr_* field is touched.
                yield return instance.StartCoroutine(Request("load", null, r => reply = r, Load_Failed(2)));
                if (reply == null) yield break;
                // An empty record string yields the starter record for a new player.
                Record record = Read_Record(reply.record);
                Usr_Para = record.Usr_Para; Scene_Loading.Load();
                Usr_Item = record.Usr_Item; Scene_Loading.Load();
                Usr_Cost = record.Usr_Cost; Scene_Loading.Load();
                Usr_Achi = record.Usr_Achi; Scene_Loading.Load();
                Dat_Bonus.Bonus_Target = new DateTime(record.Bonus_Target);
                Dat_Bonus.Ad_Target = new DateTime(record.Ad_Target);
                Scene_Loading.Load();
                Set_Rank(); Scene_Loading.Load();
                // Mail: 2 steps.
                reply = null;
                // reply was cleared just before this call, so a failed mail request reads as null
                // instead of the earlier load reply.
                yield return instance.StartCoroutine(Request("mail", null, r => reply = r, Load_Failed(2)));
                if (reply == null) yield break;
                Read_Mail(reply); Scene_Loading.Load();
                Set_Taking(); Scene_Loading.Load();
                break;
            case 12:
                // Fetches the whole record but replaces only Usr_Achi; the other in-memory fields
                // are left as they are.
                yield return instance.StartCoroutine(Request("load", null, r =>
                {
                    Usr_Achi = Read_Record(r.record).Usr_Achi;
                    Menu_Achievement.Set_Achievement();
                    Menu_Achievement.Set_Sort(Menu_Achievement.Sorting);
                }, Fail));
                break;
            case 20:
                // Replaces Dat_Mail with the server's list and recounts unclaimed mail before
                // refreshing the mail menu.
                yield return instance.StartCoroutine(Request("mail", null, r =>
                {
                    Read_Mail(r);
                    Set_Taking();
                    Menu_Mail.Set_Mail();
                    Menu_Mail.Set_Taking();
                }, Fail));
                break;
        }
    }
    // A loading step that failed shows the error popup and puts the steps back to where it began
    // (0 the notice, 2 the data load), so the sign-in after the popup runs it again.
    static Action<string> Load_Failed(int step)
    {
        return error =>
        {
            Scene_Loading.Load_Current = step;
            Scene_Loading.Load_Ing[step] = false;
            Scene_Loading.Popup_Error(error);
        };
    }
    static void Fail(string error)
    {
        // Used by the in-game refreshes: loaded state is left untouched and the player only sees a
        // network message.
        Debug.LogWarning("Server: " + error);
        Menu_Message.Message_Text("message_network");
    }

    // An empty record is a new player: the starter record.
    static Record Read_Record(string text)
    {
        if (!string.IsNullOrEmpty(text)) return JsonUtility.FromJson<Record>(text);
        Record record = new Record();
        record.Usr_Para = new Para();
        record.Usr_Para.Money = new int[] { 3000, 30, 0 };
        record.Usr_Para.Score_B = new int[Dat_Limit.Gamemode_Lim];
        record.Usr_Para.Costume = new int[2];
        record.Usr_Item = new Item();
        // At least 10 long: with Item_Lim 4 the arrays are 10 long and only the first 4 items
        // start at 1; with Item_Lim 12 all 12 do.
        record.Usr_Item.Get = new int[Mathf.Max(10, Dat_Limit.Item_Lim)];
        record.Usr_Item.Use = new int[record.Usr_Item.Get.Length];
        // One of each item to try.
        for (int i = 0; i < Dat_Limit.Item_Lim; i++) record.Usr_Item.Get[i] = 1;
        record.Usr_Cost = new Cost();
        record.Usr_Cost.Costume = new int[Dat_Limit.Costume_Lim];
        record.Usr_Cost.Upgrade = new int[Dat_Limit.Costume_Lim];
        record.Usr_Achi = new Achi();
        record.Usr_Achi.Level = new int[Dat_Limit.Achievement_Lim];
        record.Usr_Achi.Exp = new int[Dat_Limit.Achievement_Lim];
        // Both bonuses ready at once.
        record.Bonus_Target = record.Ad_Target = DateTime.Now.Ticks;
        return record;
    }
    static void Read_Mail(Reply reply)
    {
        // A reply without a mail list leaves an empty list, so the counting loops still run.
        Dat_Mail = reply.mail ?? new List<Mail>();
    }
    // Rank is the sum of achievement levels (Menu_Achievement.Set_Achievement does the same).
    static void Set_Rank()
    {
        Rank = 0;
        // With levels {2, 0, 3}, Rank is 5.
        for (int i = 0; i < Usr_Achi.Level.Length; i++) Rank += Usr_Achi.Level[i];
    }
    static void Set_Taking()
    {
        Mail_Taking = 0;
        // With three mails whose New values are 1, 0 and 1, Mail_Taking is 2.
        for (int i = 0; i < Dat_Mail.Count; i++) if (Dat_Mail[i].New.Equals(1)) Mail_Taking++;
    }

    //--------------------
    // Tables (Resources/Dat_*.csv, first line is the header)
    //--------------------
    static List<string[]> Csv(string name)
    {
        List<string[]> rows = new List<string[]>();
        string[] lines = Resources.Load<TextAsset>(name).text.Split('\n');
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length > 0) rows.Add(lines[i].Trim().Split(','));
        }
        return rows;
    }
    // Tables of named values: Key,value[,value...]
    static Dictionary<string, string[]> Keys(string name)
    {
        Dictionary<string, string[]> keys = new Dictionary<string, string[]>();
        // Column 0 is the key and values start at index 1; a repeated key keeps only its last row.
        foreach (string[] row in Csv(name)) keys[row[0]] = row;
        return keys;
    }
    static int[] Cells(string[] row, int from, int count)
    {
        int[] a = new int[count];
        // For the row "Stat_Max,5,8,3" with from 1 and count 3, the result is {5, 8, 3}.
        for (int i = 0; i < count; i++) a[i] = int.Parse(row[from + i]);
        return a;
    }
    static void Load_Limit()
    {
        Dictionary<string, string[]> k = Keys("Dat_Limit");
        Dat_Limit = new Limit();
        Dat_Limit.Stat_Lim = int.Parse(k["Stat_Lim"][1]);
        Dat_Limit.Item_Lim = int.Parse(k["Item_Lim"][1]);
        Dat_Limit.Gamemode_Lim = int.Parse(k["Gamemode_Lim"][1]);
        Dat_Limit.Grade_Lim = int.Parse(k["Grade_Lim"][1]);
        Dat_Limit.Achievement_Lim = int.Parse(k["Achievement_Lim"][1]);
        Dat_Limit.Costume_Lim = int.Parse(k["Costume_Lim"][1]);
        Dat_Limit.Money_Lim = int.Parse(k["Money_Lim"][1]);
        Dat_Limit.Upgrade_Abl = int.Parse(k["Upgrade_Abl"][1]);
        Dat_Limit.Upgrade_Lim = int.Parse(k["Upgrade_Lim"][1]);
        Dat_Limit.Stat_Max = Cells(k["Stat_Max"], 1, Dat_Limit.Stat_Lim);
        Dat_Limit.Stat_Abl = new float[Dat_Limit.Stat_Lim];
        // The invariant culture makes "0.5" parse the same on any device locale.
        for (int i = 0; i < Dat_Limit.Stat_Lim; i++) Dat_Limit.Stat_Abl[i] = float.Parse(k["Stat_Abl"][1 + i], System.Globalization.CultureInfo.InvariantCulture);
    }
    // Id,Type,Rank,Eye,File,Stat0..; ids not listed are unused (Type 0).
    static void Load_Costume()
    {
        int n = Dat_Limit.Costume_Lim;
        Dat_Costume = new Costume();
        Dat_Costume.Id = new int[n];
        Dat_Costume.Type = new int[n];
        Dat_Costume.Rank = new int[n];
        Dat_Costume.Eye = new int[n];
        Dat_Costume.File = new string[n];
        Dat_Costume.Stat = new int[n, Dat_Limit.Stat_Lim];
        // Defaults come first: Id i, Eye 1, File "Avt_" + i, and Type, Rank and Stat 0. Each CSV
        // row then overwrites its own id.
        for (int i = 0; i < n; i++)
        {
            Dat_Costume.Id[i] = i;
            Dat_Costume.Eye[i] = 1;
            Dat_Costume.File[i] = "Avt_" + i;
        }
        foreach (string[] row in Csv("Dat_Costume"))
        {
            // Rows are placed by the id in column 0, not by position, so they can come in any
            // order. Each id must be below Costume_Lim.
            int i = int.Parse(row[0]);
            Dat_Costume.Type[i] = int.Parse(row[1]);
            Dat_Costume.Rank[i] = int.Parse(row[2]);
            Dat_Costume.Eye[i] = int.Parse(row[3]);
            Dat_Costume.File[i] = row[4];
            for (int j = 0; j < Dat_Limit.Stat_Lim; j++) Dat_Costume.Stat[i, j] = int.Parse(row[5 + j]);
        }
    }
    // Name,Subs1,Subs2,Open,Reward_Id,Count0..CountN,Reward0..RewardN (levels 0..N, N >= Open).
    static void Load_Achievement()
    {
        List<string[]> rows = Csv("Dat_Achievement");
        // The level count comes from the first row's width: 17 columns give (17-5)/2 = 6 levels,
        // with Count in columns 5–10 and Reward in 11–16. Rows are read by position, and only the
        // first Achievement_Lim rows are used.
        int n = Dat_Limit.Achievement_Lim, levels = (rows[0].Length - 5) / 2;
        Dat_Achievement = new Achievement();
        Dat_Achievement.Name = new string[n];
        Dat_Achievement.Subs1 = new string[n];
        Dat_Achievement.Subs2 = new string[n];
        Dat_Achievement.Open = new int[n];
        Dat_Achievement.Reward_Id = new int[n];
        Dat_Achievement.Count = new int[n, levels];
        Dat_Achievement.Reward = new int[n, levels];
        for (int i = 0; i < n; i++)
        {
            string[] row = rows[i];
            Dat_Achievement.Name[i] = row[0];
            Dat_Achievement.Subs1[i] = row[1];
            Dat_Achievement.Subs2[i] = row[2];
            Dat_Achievement.Open[i] = int.Parse(row[3]);
            Dat_Achievement.Reward_Id[i] = int.Parse(row[4]);
            for (int j = 0; j < levels; j++)
            {
                Dat_Achievement.Count[i, j] = int.Parse(row[5 + j]);
                Dat_Achievement.Reward[i, j] = int.Parse(row[5 + levels + j]);
            }
        }
    }
    // Type,File,Plus0..2,Price0..2 (three bundles per item).
    static void Load_Shop_Item()
    {
        List<string[]> rows = Csv("Dat_Shop_Item");
        Dat_Shop_Item = new Shop_Item();
        // Sized by the row count, not by a Limit value.
        Dat_Shop_Item.Type = new int[rows.Count];
        Dat_Shop_Item.File = new string[rows.Count];
        Dat_Shop_Item.Plus = new int[rows.Count, 3];
        Dat_Shop_Item.Price = new int[rows.Count, 3];
        for (int i = 0; i < rows.Count; i++)
        {
            Dat_Shop_Item.Type[i] = int.Parse(rows[i][0]);
            Dat_Shop_Item.File[i] = rows[i][1];
            for (int j = 0; j < 3; j++)
            {
                Dat_Shop_Item.Plus[i, j] = int.Parse(rows[i][2 + j]);
                // Plus is read from columns 2–4 and Price from columns 5–7.
                Dat_Shop_Item.Price[i, j] = int.Parse(rows[i][5 + j]);
            }
        }
    }
    static void Load_Shop_Money()
    {
        Dictionary<string, string[]> k = Keys("Dat_Shop_Money");
        int n = Dat_Limit.Money_Lim;
        Dat_Shop_Money = new Shop_Money();
        // Gacha and Layer2 are single values from column 1; each of the eight arrays holds
        // Money_Lim cells.
        Dat_Shop_Money.Gacha = int.Parse(k["Gacha"][1]);
        Dat_Shop_Money.Layer2 = int.Parse(k["Layer2"][1]);
        Dat_Shop_Money.Carrot_Open = Cells(k["Carrot_Open"], 1, n);
        Dat_Shop_Money.Carrot_Plus = Cells(k["Carrot_Plus"], 1, n);
        Dat_Shop_Money.Carrot_Bonus = Cells(k["Carrot_Bonus"], 1, n);
        Dat_Shop_Money.Carrot_Price = Cells(k["Carrot_Price"], 1, n);
        Dat_Shop_Money.Dia_Open = Cells(k["Dia_Open"], 1, n);
        Dat_Shop_Money.Dia_Plus = Cells(k["Dia_Plus"], 1, n);
        Dat_Shop_Money.Dia_Bonus = Cells(k["Dia_Bonus"], 1, n);
        Dat_Shop_Money.Dia_Price = Cells(k["Dia_Price"], 1, n);
    }
    // Rank,Plain,Ad (percent).
    static void Load_Percent()
    {
        List<string[]> rows = Csv("Dat_Percent");
        Dat_Percent = new Percent();
        // Rows are read by position, so row i holds rank i+1; the Rank column is not read. Column
        // 1 is the plain odds and column 2 the odds with the ad.
        Dat_Percent.Per_Upgrade = new int[rows.Count, 2];
        for (int i = 0; i < rows.Count; i++)
        {
            Dat_Percent.Per_Upgrade[i, 0] = int.Parse(rows[i][1]);
            Dat_Percent.Per_Upgrade[i, 1] = int.Parse(rows[i][2]);
        }
    }
}
