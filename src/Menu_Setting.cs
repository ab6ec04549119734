/*
 * Runs the settings menu, the pause menu's settings and exit buttons, the coupon box, the notice
 * pop-up and the account actions. Once the shared UI is loaded, _Start binds every trigger array
 * to a handler that gets the trigger's index. Toggles and the language choice are written to
 * PlayerPrefs, and Set_Setting then redraws both the settings screen and the pause screen from
 * GameManager's values. Logout and unregister use a shared confirm dialog and remember which
 * action is pending in Current until Click_User gets the answer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Menu_Setting : MonoBehaviour
{
    public static Menu_Setting instance = null;
    public static bool Loaded = false;
    /// <summary>
    /// Reused for every binding; each AddCall gets a fresh delegate, so earlier bindings are not
    /// changed by later reassignment.
    /// </summary>
    static EventDelegate eventDelegate;
    /// <summary>
    /// Pending account action set by Click_Setting_Link: 0 is logout, 1 is unregister. Click_User
    /// reads it on confirm.
    /// </summary>
    static int Current;
    static string mailto, subject, body;

    void Start()
    {
        instance = this;
        this.StartCoroutine("Loading");
    }

    void OnDisable()
    {
        Loaded = false;
    }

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
        for (int i = 0; i < GameUiController.MSetts_Game_Tri.Length; i++)
        {
            eventDelegate = new EventDelegate(this, "Click_Setting_Game");
            eventDelegate.parameters[0] = new EventDelegate.Parameter(i);
            GameUiController.MSetts_Game_Tri[i].onClick.Clear();
            GameUiController.MSetts_Game_Tri[i].onClick.Add(eventDelegate);
        }
        for (int i = 0; i < GameUiController.MSetts_Language_Tri.Length; i++)
        {
            eventDelegate = new EventDelegate(this, "Click_Setting_Language");
            eventDelegate.parameters[0] = new EventDelegate.Parameter(i);
            GameUiController.MSetts_Language_Tri[i].onClick.Clear();
            GameUiController.MSetts_Language_Tri[i].onClick.Add(eventDelegate);
        }
        for (int i = 0; i < GameUiController.MSetts_Link_Tri.Length; i++)
        {
            eventDelegate = new EventDelegate(this, "Click_Setting_Link");
            eventDelegate.parameters[0] = new EventDelegate.Parameter(i);
            GameUiController.MSetts_Link_Tri[i].onClick.Clear();
            GameUiController.MSetts_Link_Tri[i].onClick.Add(eventDelegate);
        }
        for (int i = 0; i < GameUiController.IPaus_Game_Tri.Length; i++)
        {
            eventDelegate = new EventDelegate(this, "Click_Pause_Game");
            eventDelegate.parameters[0] = new EventDelegate.Parameter(i);
            GameUiController.IPaus_Game_Tri[i].onClick.Clear();
            GameUiController.IPaus_Game_Tri[i].onClick.Add(eventDelegate);
        }
        for (int i = 0; i < GameUiController.IPaus_Move_Tri.Length; i++)
        {
            eventDelegate = new EventDelegate(this, "Click_Pause_Move");
            eventDelegate.parameters[0] = new EventDelegate.Parameter(i);
            GameUiController.IPaus_Move_Tri[i].onClick.Clear();
            GameUiController.IPaus_Move_Tri[i].onClick.Add(eventDelegate);
        }

        eventDelegate = new EventDelegate(this, "Click_Setting_Coupon");
        GameUiController.MSett_Coupon_Tri.onClick.Clear();
        GameUiController.MSett_Coupon_Tri.onClick.Add(eventDelegate);

        // The coupon button and pressing submit in the coupon input share one delegate, so both
        // run Click_Setting_Coupon.
        GameUiController.MSett_Coupon.onSubmit.Clear();
        GameUiController.MSett_Coupon.onSubmit.Add(eventDelegate);

        eventDelegate = new EventDelegate(this, "Click_Notice");
        GameUiController.MNoti_Tri.onClick.Clear();
        GameUiController.MNoti_Tri.onClick.Add(eventDelegate);

        // Shows the application version prefixed with "v.".
        GameUiController.MSett_Version.text = "v." + Application.version;

        GameUiController.MSett_Popup.SetActive(false);
        Loaded = true;
    }

    public static void Open_Setting()
    {
        GameUiController.MSett_Popup.SetActive(false);
        Set_Setting();
    }

    /// <summary>
    /// Flips the setting between 0 and 1 and saves it under "Setting" plus the index; for example,
    /// Setting[0] going 0 to 1 stores Setting0 = 1, and Set_Setting then shows the "No" marker and
    /// stops the music. An index past the array skips the toggle but still redraws and may still
    /// post a message.
    /// </summary>
    void Click_Setting_Game(int i)
    {
        SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);

        if (i < GameManager.Setting.Length)
        {
            if (GameManager.Setting[i].Equals(0)) GameManager.Setting[i] = 1;
            else GameManager.Setting[i] = 0;

            PlayerPrefs.SetInt("Setting" + i, GameManager.Setting[i]);
            PlayerPrefs.Save();
        }
        Set_Setting();

        switch (i)
        {
            case 0: //BGM
                SoundManager.Play_BGM();
                Menu_Message.Message_Text("message_setting_bgm");
                break;
            case 1: //SFX
                Menu_Message.Message_Text("message_setting_fx");
                break;
            case 2: //Vibration
                Menu_Message.Message_Text("message_setting_vibr");
                break;
            case 3: //Cont
                Menu_Message.Message_Text("message_setting_cont");
                break;
        }
    }

    void Click_Setting_Coupon()
    {
        SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);

        // A stored Sign value of 5 gets the guest notice instead of a coupon request; otherwise a
        // non-empty code is sent with save request 7.
        if (PlayerPrefs.GetInt("Sign").Equals(5))
        {
            Menu_Message.Message_Text("message_guest");
        }
        else if (GameUiController.MSett_Coupon.value != string.Empty)
        {
            PlayerData.Data_Save(7, 0, 0, GameUiController.MSett_Coupon.value);
        }
    }

    /// <summary>
    /// Marks popup slot 5 when opened over the settings panel and slot 4 otherwise, picks a random
    /// costume for the avatar preview, and scrolls the text panel to y 370 before showing the
    /// notice text.
    /// </summary>
    public static void Open_Notice()
    {
        if (GameUiController._MSett.activeSelf) GameUiController.Popup[5] = true;
        else GameUiController.Popup[4] = true;

        int i = Gacha();
        // The eye overlay is shown only for costumes whose Eye flag is 1.
        if (PlayerData.Dat_Costume.Eye[i].Equals(1)) GameUiController.MNoti_Avt[0].gameObject.SetActive(true);
        else GameUiController.MNoti_Avt[0].gameObject.SetActive(false);

        GameUiController.MNoti_Avt[1].spriteName = PlayerData.Dat_Costume.File[i];
        GameUiController.MNoti_Avt[1].gameObject.SetActive(true);
        GameUiController.MNoti_Avt[2].gameObject.SetActive(false);

        SpringPanel.Begin(GameUiController.MNoti_Spring, new Vector2(0f, 370f), 8f);

        GameUiController.MNoti_Subs.text = PlayerData.Notice_Subs;
        GameUiController._MNoti.SetActive(true);
        Menu_InGame.MenuOff();
    }

    void Click_Notice()
    {
        SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);
        // Stores today's date as yyMMdd and the current app version when the notice is closed.
        PlayerPrefs.SetString("Save_Notice_Day", System.DateTime.Now.ToString("yyMMdd"));
        PlayerPrefs.SetString("Save_Notice_Ver", Application.version);
        Menu_InGame._Click_Back(false);
    }

    void Click_Setting_Language(int i)
    {
        SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);
        // The language is stored as an index; Set_Setting maps 0 to Korean and 1 to English, and
        // any other value leaves Localization.language unchanged.
        GameManager.Language = i;
        PlayerPrefs.SetInt("Setting_Language", GameManager.Language);
        PlayerPrefs.Save();

        Set_Setting();

        Menu_Message.Message_Text("message_setting_lang");
    }

    void Click_Setting_Link(int i)
    {
        SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);
        switch (i)
        {
            // Index 0 opens the notice, 1 opens an external web page, and 2 shows the settings
            // popup with popup slot 5 flagged.
            case 0: //공지사항
                Open_Notice();
                break;
            case 1: //페이스북
                Application.OpenURL("https://www.facebook.com/examplegame");
                break;
            case 2: //개발자 정보
                GameUiController.Popup[5] = true;
                GameUiController.MSett_Popup.SetActive(true);
                break;
            case 3: //고객센터

                // Builds a mailto link whose subject and body are escaped separately. The body
                // includes the device identifier, model and OS version.
                mailto = "support@mail.example";
                subject = EscapeURL("문의사항");
                body = EscapeURL("아래에 내용을 적어주세요.\n\n\n\n________\n\n기기 고유Id : " + SystemInfo.deviceUniqueIdentifier + "\n\n기기 모델 : " + SystemInfo.deviceModel + "\n\n기기 버전 : " + SystemInfo.operatingSystem +  "\n\n________");

                Application.OpenURL("mailto:" + mailto + "?subject=" + subject + "&body=" + body);
                break;
            case 4: //계정 로그아웃
                // Logout (4) and unregister (5) set the same two buttons of the first select
                // dialog: button 0 cancels and button 1 confirms, with Current deciding what the
                // confirm does.
                Current = 0;
                eventDelegate = new EventDelegate(instance, "Click_User");
                eventDelegate.parameters[0] = new EventDelegate.Parameter(0);
                GameUiController.Selects_Tri[0][0].onClick.Clear();
                GameUiController.Selects_Tri[0][0].onClick.Add(eventDelegate);

                eventDelegate = new EventDelegate(instance, "Click_User");
                eventDelegate.parameters[0] = new EventDelegate.Parameter(1);
                GameUiController.Selects_Tri[0][1].onClick.Clear();
                GameUiController.Selects_Tri[0][1].onClick.Add(eventDelegate);

                Menu_InGame.Select(0, false, true, "popup_realsignout", null);
                break;
            case 5: //계정 연동해제
                Current = 1;
                eventDelegate = new EventDelegate(instance, "Click_User");
                eventDelegate.parameters[0] = new EventDelegate.Parameter(0);
                GameUiController.Selects_Tri[0][0].onClick.Clear();
                GameUiController.Selects_Tri[0][0].onClick.Add(eventDelegate);

                eventDelegate = new EventDelegate(instance, "Click_User");
                eventDelegate.parameters[0] = new EventDelegate.Parameter(1);
                GameUiController.Selects_Tri[0][1].onClick.Clear();
                GameUiController.Selects_Tri[0][1].onClick.Add(eventDelegate);

                Menu_InGame.Select(0, false, true, "popup_realunregister", null);
                break;
        }
    }

    void Click_Pause_Game(int i)
    {
        SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);
        // Pause-screen toggles reuse the settings logic, so both screens change the same
        // GameManager.Setting values.
        this.Click_Setting_Game(i);
    }
    void Click_Pause_Move(int i)
    {
        SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);
        switch (i)
        {
            case 0: //계속하기
                // Index 0 calls GameManager.Pause(1); index 1 returns to the main screen and then
                // calls GameOver.
                GameManager.Pause(1);
                break;
            case 1: //메인으로
                Menu_InGame.Main(false);
                GameManager.GameOver();
                break;
        }
    }

    public void Click_User(int i)
    {
        SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);
        switch (i)
        {
            // Cancel clears popup slot 8, hides the dialog and stops any coroutine named
            // "Open_Popup2" that was started on this component.
            case 0:
                GameUiController.Popup[8] = false;
                GameUiController._Select.SetActive(false);
                this.StopCoroutine("Open_Popup2");
                break;
            case 1:
                // Confirm posts the matching notice and sends save request 2 for logout or 3 for
                // unregister.
                switch (Current)
                {
                    case 0:
                        Menu_Message.Message_Text("logouted");
                        PlayerData.Data_Save(2, 0, 0, "0");
                        break;
                    case 1:
                        Menu_Message.Message_Text("unregistered");
                        PlayerData.Data_Save(3, 0, 0, "0");
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Redraws the first three toggles on both the settings and pause screens. A value of 0 hides
    /// the "No" marker and uses colour 1; any other value shows it, uses colour 0, and stops the
    /// music (index 0) or the effects (index 1).
    /// </summary>
    public static void Set_Setting()
    {
        for (int i = 0; i < 3; i++)
        {
            if (GameManager.Setting[i].Equals(0))
            {
                GameUiController.MSetts_Game_No[i].SetActive(false);
                GameUiController.MSetts_Game_Btn[i].defaultColor = GameManager.Color_Setting[1];
                GameUiController.MSetts_Game_Btn[i].pressed = GameManager.Color_Setting[1];
                GameUiController.MSetts_Game_Btn[i].hover = GameManager.Color_Setting[1];

                GameUiController.IPaus_Game_No[i].SetActive(false);
                GameUiController.IPaus_Game_Btn[i].defaultColor = GameManager.Color_Setting[1];
                GameUiController.IPaus_Game_Btn[i].pressed = GameManager.Color_Setting[1];
                GameUiController.IPaus_Game_Btn[i].hover = GameManager.Color_Setting[1];
            }
            else
            {
                GameUiController.MSetts_Game_No[i].SetActive(true);
                GameUiController.MSetts_Game_Btn[i].defaultColor = GameManager.Color_Setting[0];
                GameUiController.MSetts_Game_Btn[i].pressed = GameManager.Color_Setting[0];
                GameUiController.MSetts_Game_Btn[i].hover = GameManager.Color_Setting[0];

                GameUiController.IPaus_Game_No[i].SetActive(true);
                GameUiController.IPaus_Game_Btn[i].defaultColor = GameManager.Color_Setting[0];
                GameUiController.IPaus_Game_Btn[i].pressed = GameManager.Color_Setting[0];
                GameUiController.IPaus_Game_Btn[i].hover = GameManager.Color_Setting[0];

                switch (i)
                {
                    case 0: //BGM
                        SoundManager.Stop_BGM();
                        break;
                    case 1: //SFX
                        SoundManager.Stop_FX();
                        break;
                }
            }
        }

        // Setting[3] chooses the jump-button side: 1 puts jump trigger 0 at x 200 and trigger 1 at
        // x -200 and swaps the icons; any other value mirrors both.
        if (GameManager.Setting[3].Equals(1)) //오른쪽
        {

            GameUiController.MSetts_Game_Jump[0].spriteName = "Icon_Jump2";
            GameUiController.MSetts_Game_Jump[1].spriteName = "Icon_Jump1";

            GameUiController.IPaus_Game_Jump[0].spriteName = "Icon_Jump2";
            GameUiController.IPaus_Game_Jump[1].spriteName = "Icon_Jump1";
            GameUiController.IJump_Tri[0].gameObject.transform.localPosition = new Vector2(200, 0);
            GameUiController.IJump_Tri[1].gameObject.transform.localPosition = new Vector2(-200, 0);
        }
        else //왼쪽
        {
            GameUiController.MSetts_Game_Jump[0].spriteName = "Icon_Jump1";
            GameUiController.MSetts_Game_Jump[1].spriteName = "Icon_Jump2";

            GameUiController.IPaus_Game_Jump[0].spriteName = "Icon_Jump1";
            GameUiController.IPaus_Game_Jump[1].spriteName = "Icon_Jump2";
            GameUiController.IJump_Tri[0].gameObject.transform.localPosition = new Vector2(-200, 0);
            GameUiController.IJump_Tri[1].gameObject.transform.localPosition = new Vector2(200, 0);
        }

        switch (GameManager.Language)
        {
            case 0:
                Localization.language = "Korean";
                break;
            case 1:
                Localization.language = "English";
                break;
        }
    }

    /// <summary>
    /// Collects the Id of every costume among the first 150 entries whose Type is above 1, then
    /// returns one at random. Callers use the result as an index into the costume tables.
    /// </summary>
    public static int Gacha()
    {
        List<int> ids = new List<int>();

        for (int i = 0; i < 150; i++)
        {
            if (PlayerData.Dat_Costume.Type[i] > 1)
            {
                ids.Add(PlayerData.Dat_Costume.Id[i]);
            }
        }

        return ids[Random.Range(0, ids.Count)];
    }

    private string EscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
}
