/*
 * Shows the player's mailbox and lets the player claim its attachments. After the shared UI
 * reports it is loaded, the component wires each row's claim button and the claim-all button, then
 * fills the rows from PlayerData.Dat_Mail. Each row shows a sender line, a body, the item icon and
 * count, and how long ago the mail was logged. Claiming goes through PlayerData.Data_Save and only
 * applies to mails still flagged New.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Menu_Mail : MonoBehaviour
{
    public static Menu_Mail instance = null;
    /// <summary>
    /// Set true once the buttons are wired and the list is first filled. Cleared again whenever
    /// this component is disabled.
    /// </summary>
    public static bool Loaded = false;
    /// <summary>
    /// Scratch values reused by Set_Mail for each row's elapsed time.
    /// </summary>
    static System.DateTime LogTime;
    static System.DateTime CurrentTime;
    static System.TimeSpan TotalTime;
    EventDelegate eventDelegate;

    void Start()
    {
        instance = this;
        this.StartCoroutine("Loading");
    }

    void OnDisable()
    {
        Loaded = false;
    }

    /// <summary>
    /// Polls once per frame end until GameUiController.Loaded is true, so _Start never touches UI
    /// references that are not yet assigned.
    /// </summary>
    IEnumerator Loading()
    {
        for (;;)
        {
            if (GameUiController.Loaded == true)
            {
                this._Start();
                break;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    private void _Start()
    {
        // Each row gets its own delegate carrying its index, so a row's button calls Click_Get
        // with that row's slot.
        for (int i = 0; i < GameUiController.ChildCount_MMail; i++)
        {
            eventDelegate = new EventDelegate(this, "Click_Get");
            eventDelegate.parameters[0] = new EventDelegate.Parameter(i);
            GameUiController.MMails_Tri[i].onClick.Clear();
            GameUiController.MMails_Tri[i].onClick.Add(eventDelegate);
        }

        eventDelegate = new EventDelegate(this, "Click_GetAll");
        GameUiController.MMail_Tri.onClick.Clear();
        GameUiController.MMail_Tri.onClick.Add(eventDelegate);

        Set_Mail();
        Loaded = true;
    }

    /// <summary>
    /// Hides every row before asking PlayerData to reload with request 20, so stale rows are not
    /// shown meanwhile.
    /// </summary>
    public static void Open_Mail()
    {
        for (int i = 0; i < GameUiController.ChildCount_MMail; i++) GameUiController.MMails[i].SetActive(false);
        PlayerData.Data_Load(20);
    }

    public static void Set_Taking()
    {
        // The menu badge at slot 5 is visible whenever Mail_Taking is nonzero.
        if (PlayerData.Mail_Taking == 0) GameUiController.MMenu_New[5].SetActive(false);
        else GameUiController.MMenu_New[5].SetActive(true);
    }

    public static void Set_Mail()
    {
        CurrentTime = System.DateTime.Now;
        for (int i = 0; i < PlayerData.Dat_Mail.Count; i++)
        {
            // Mails beyond the number of UI rows are not displayed.
            if (i >= GameUiController.ChildCount_MMail) break;

            LogTime = PlayerData.Dat_Mail[i].Logtime;
            TotalTime = CurrentTime - LogTime;
            // Only the largest nonzero unit is shown; for example, 26 hours gives Days = 1 and
            // shows "1" plus the day suffix, while 90 minutes gives Hours = 1.
            if (TotalTime.Days >= 1) GameUiController.MMails_Subs[i, 2].text = TotalTime.Days.ToString() + Localization.Get("time-day");
            else if (TotalTime.Hours >= 1) GameUiController.MMails_Subs[i, 2].text = TotalTime.Hours.ToString() + Localization.Get("time-hour");
            else if (TotalTime.Minutes >= 1) GameUiController.MMails_Subs[i, 2].text = TotalTime.Minutes.ToString() + Localization.Get("time-min");
            else GameUiController.MMails_Subs[i, 2].text = TotalTime.Seconds.ToString() + Localization.Get("time-sec");

            // Ids of 1000 and up name an avatar sprite directly ("Avt_1005"); smaller ids index
            // the costume file table.
            if (PlayerData.Dat_Mail[i].Item_id >= 1000) GameUiController.MMails_Icon[i].spriteName = "Avt_" + PlayerData.Dat_Mail[i].Item_id;
            else GameUiController.MMails_Icon[i].spriteName = PlayerData.Dat_Costume.File[PlayerData.Dat_Mail[i].Item_id];
            GameUiController.MMails_Subs[i, 0].text = Localization.Get("mail_from") + " " + Localization.Get(PlayerData.Dat_Mail[i].Title);

            // Mail_id 0 treats Subs as a localization key, and 1 shows it as literal text; other
            // values leave the previous text.
            if (PlayerData.Dat_Mail[i].Mail_id.Equals(0)) GameUiController.MMails_Subs[i, 1].text = Localization.Get(PlayerData.Dat_Mail[i].Subs);
            else if (PlayerData.Dat_Mail[i].Mail_id.Equals(1)) GameUiController.MMails_Subs[i, 1].text = PlayerData.Dat_Mail[i].Subs;

            GameUiController.MMails_Cnt[i].text = PlayerData.Dat_Mail[i].Item_count.ToString();

            // A row is visible only while its mail is still New (1).
            if (PlayerData.Dat_Mail[i].New.Equals(1)) GameUiController.MMails[i].SetActive(true);
            else GameUiController.MMails[i].SetActive(false);
        }
        GameUiController.MMail_Grid.Reposition();
        SpringPanel.Begin(GameUiController.MMail_Spring, new Vector2(0, 0), 8f);
    }

    void Click_GetAll()
    {
        SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);

        for (int i = 0; i < GameUiController.ChildCount_MMail; i++)
        {
            this.Get_Mail(i);
        }
    }

    void Click_Get(int i)
    {
        SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);

        this.Get_Mail(i);
    }

    /// <summary>
    /// Skips slots with no mail or mails already claimed, then sends save request 8 with the slot
    /// and the mail's Id.
    /// </summary>
    void Get_Mail(int i)
    {
        if (i < PlayerData.Dat_Mail.Count)
            if (PlayerData.Dat_Mail[i].New.Equals(1))
                PlayerData.Data_Save(8, i, PlayerData.Dat_Mail[i].Id, "0");
    }
}
