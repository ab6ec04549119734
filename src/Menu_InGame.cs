/*
 * Drives the main-menu and in-game overlay UI: once GameUiController reports it has loaded, it
 * binds the menu, revive, game-over, recharge, bonus, back and pause buttons to handlers here,
 * then runs a once-per-second loop that refreshes the bonus timers. Which menu or popup is open is
 * tracked in the GameUiController.Popup flags; the open methods set a flag, and the shared back
 * handler clears the highest-index flag that is set. GameManager-facing calls (GameStart,
 * GameOver, GameOver2, Main) show, tween and hide the revive and game-over overlays and return to
 * the menu. The static entry points go through the instance stored in Start, so they need Start to
 * have run first.
 */
using System.Collections;
using System;
using UnityEngine;

public class Menu_InGame : MonoBehaviour
{
    /// <summary>
    /// Scratch delegate reused by every binding step; each button keeps its own reference, so
    /// overwriting this field later does not change earlier bindings.
    /// </summary>
    static EventDelegate eventDelegate;
    /// <summary>
    /// Set in Start and used by the static methods that need coroutines or instance handlers; until
    /// Start runs, those methods dereference null.
    /// </summary>
    static Menu_InGame instance;

    /// <summary>
    /// True only between the end of _Start and OnDisable, so other code can tell when the buttons
    /// are bound.
    /// </summary>
    public static bool Loaded = false;

    /// <summary>
    /// Index of the shop item icon that Bonus_Text shows next; it advances once per refresh and
    /// wraps at Item_Lim.
    /// </summary>
    static int Bonus_Cnt;

    void Start()
    {
        instance = this;

        // Started by name so that it can also be stopped by name; it waits for GameUiController
        // before binding anything.
        StartCoroutine("Loading");
    }
    void OnDisable()
    {
        Loaded = false;

        // _Update was started by name in _Start, so stopping it by the same name ends the
        // one-second bonus timer loop.
        StopCoroutine("_Update");
    }

    /// <summary>
    /// Checks GameUiController.Loaded once per frame, at the end of the frame, and runs _Start
    /// exactly once, as soon as the flag is true, then ends.
    /// </summary>
    IEnumerator Loading()
    {
        while (true)
        {
            if (GameUiController.Loaded)
            {
                _Start();
                yield break;
            }

            yield return new WaitForEndOfFrame();
        }
    }
    /// <summary>
    /// Every binding clears the button's onClick list before adding, so a second run replaces the
    /// handlers instead of stacking them and firing each click twice. Each delegate carries its
    /// loop index as parameter 0, which the handler's switch uses; for example, the third main-menu
    /// button calls Click_Main(2).
    /// </summary>
    void _Start()
    {
        for (int i = 0; i < GameUiController.ChildCount_MMenu; i++)
        {
            eventDelegate = new EventDelegate(this, "Click_Main");
            eventDelegate.parameters[0] = new EventDelegate.Parameter(i);
            GameUiController.MMenus_Tri[i].onClick.Clear();
            GameUiController.MMenus_Tri[i].onClick.Add(eventDelegate);
        }
        for (int i = 0; i < GameUiController.IMenus0_Tri.Length; i++)
        {
            eventDelegate = new EventDelegate(this, "Click_Revive");
            eventDelegate.parameters[0] = new EventDelegate.Parameter(i);
            GameUiController.IMenus0_Tri[i].onClick.Clear();
            GameUiController.IMenus0_Tri[i].onClick.Add(eventDelegate);
        }
        for (int i = 0; i < GameUiController.IMenus1_Tri.Length; i++)
        {
            eventDelegate = new EventDelegate(this, "Click_GameOver");
            eventDelegate.parameters[0] = new EventDelegate.Parameter(i);
            GameUiController.IMenus1_Tri[i].onClick.Clear();
            GameUiController.IMenus1_Tri[i].onClick.Add(eventDelegate);
        }
        for (int i = 0; i < GameUiController.MRecharge_Tri.Length; i++)
        {
            eventDelegate = new EventDelegate(this, "Click_Recharge");
            eventDelegate.parameters[0] = new EventDelegate.Parameter(i);
            GameUiController.MRecharge_Tri[i].onClick.Clear();
            GameUiController.MRecharge_Tri[i].onClick.Add(eventDelegate);
        }
        for (int i = 0; i < GameUiController.MBonus_Tri.Length; i++)
        {
            eventDelegate = new EventDelegate(this, "Click_Bonus");
            eventDelegate.parameters[0] = new EventDelegate.Parameter(i);
            GameUiController.MBonus_Tri[i].onClick.Clear();
            GameUiController.MBonus_Tri[i].onClick.Add(eventDelegate);
        }

        // One delegate with fx = true is shared by all close and back buttons below, so each of
        // them plays the click sound and runs the same priority-ordered Click_Back.
        eventDelegate = new EventDelegate(this, "Click_Back");
        eventDelegate.parameters[0] = new EventDelegate.Parameter(true);
        GameUiController.MCost_Back.onClick.Clear();
        GameUiController.MAchi_Back.onClick.Clear();
        GameUiController.MShop_Back.onClick.Clear();
        GameUiController.MMail_Back.onClick.Clear();
        GameUiController.MSett_Back.onClick.Clear();
        GameUiController.MNoti_Back.onClick.Clear();
        GameUiController.Select_Back.onClick.Clear();
        GameUiController.MCost_Back.onClick.Add(eventDelegate);
        GameUiController.MAchi_Back.onClick.Add(eventDelegate);
        GameUiController.MShop_Back.onClick.Add(eventDelegate);
        GameUiController.MMail_Back.onClick.Add(eventDelegate);
        GameUiController.MSett_Back.onClick.Add(eventDelegate);
        GameUiController.MNoti_Back.onClick.Add(eventDelegate);
        GameUiController.Select_Back.onClick.Add(eventDelegate);
        GameUiController.MCostP_Back.onClick.Clear();
        GameUiController.MCostR_Tri[0].onClick.Clear();
        GameUiController.MCostR_Tri[2].onClick.Clear();
        GameUiController.MShopP_Close.onClick.Clear();
        GameUiController.MSett_PopupC.onClick.Clear();
        GameUiController.Selects_Tri[2][0].onClick.Clear();
        GameUiController.MCostP_Back.onClick.Add(eventDelegate);
        GameUiController.MCostR_Tri[0].onClick.Add(eventDelegate);
        GameUiController.MCostR_Tri[2].onClick.Add(eventDelegate);
        GameUiController.MShopP_Close.onClick.Add(eventDelegate);
        GameUiController.MSett_PopupC.onClick.Add(eventDelegate);
        GameUiController.Selects_Tri[2][0].onClick.Add(eventDelegate);

        // No parameter is set because Click_Pause takes none.
        eventDelegate = new EventDelegate(this, "Click_Pause");
        GameUiController.Pause.onClick.Clear();
        GameUiController.Pause.onClick.Add(eventDelegate);

        // 로고 텍스트
        GameUiController.Logo_Name.text = PlayerData._sname;

        // 이어하기
        GameUiController.IMenus0_Item_Icon[0].spriteName = PlayerData.Dat_Shop_Item.File[2];
        // Slot 0 of the revive overlay shows the item sprite from shop file 2, which matches the
        // Get[2] item count used by IMenu_GameOver; slot 1 is the ad option.
        GameUiController.IMenus0_Item_Icon[1].spriteName = "Item_AD";
        GameUiController.IMenus0_Item_Icon[1].color = Color.red;

        // 업데이트
        StartCoroutine("_Update");
        // 메뉴적용
        MenuOn();

        // 로드완료
        Loaded = true;
    }
    /// <summary>
    /// i is the button's index in MMenus_Tri, fixed by the binding loop in _Start.
    /// </summary>
    void Click_Main(int i)
    {
        SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);

        switch (i)
        {
            case 0:
                // 게임시작
                Menu_Gamemode.Set_Gamemode(false);
                // Set_Gamemode(false) runs first so the mode is applied before the game starts.
                GameManager.GameStart();
                break;

            case 1:
                // 일반 모드로 변경
                Menu_Gamemode.Change_Gamemode(0);
                break;

            case 2:
                // 보스 모드로 변경
                Menu_Gamemode.Change_Gamemode(1);
                break;

            case 3:
                // 농장
                Farm();
                break;

            case 4:
                // 무대 의상
                Costume();
                break;

            case 5:
                // 업적
                Achievement();
                break;

            case 6:
                // 상점
                Shop();
                break;

            case 7:
                // 설정
                Setting();
                break;

            case 8:
                // 우편함
                Mail();
                break;

            case 9:
                // 도움말
                Guide();
                break;
        }
    }
    /// <summary>
    /// i is the index in IMenus0_Tri: 0 spends a revive item, 1 plays a reward ad, 2 declines and
    /// goes to the game-over screen.
    /// </summary>
    public void Click_Revive(int i)
    {
        SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);

        switch (i)
        {
            case 0:
                // 아이템
                GameManager.Revive_Item2();
                break;

            case 1:
                // 광고
                AdController.ShowRewardAd_Revive();
                break;

            case 2:
                // 거절
                GameManager.GameOver2();
                break;
        }
    }
    /// <summary>
    /// i is the index in IMenus1_Tri: 0 restarts at once, and 1 returns to the menu with
    /// Main(true), which slides the overlay out.
    /// </summary>
    public void Click_GameOver(int i)
    {
        SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);

        switch (i)
        {
            case 0:
                // 다시하기
                GameManager.GameStart();
                break;

            case 1:
                // 메뉴화면
                Main(true);
                break;
        }
    }
    void Click_Pause()
    {
        SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);

        GameManager.Pause(0);
    }
    /// <summary>
    /// Static route to the back handler for code without the instance; fx chooses whether the click
    /// sound plays.
    /// </summary>
    public static void _Click_Back(bool fx)
    {
        instance.Click_Back(fx);
    }
    /// <summary>
    /// The else-if chain handles only one layer per press, starting from the highest Popup index
    /// that is set, so a popup or loading layer is closed before the menu beneath it. The two
    /// checks after the chain run on every press. For example, with both Popup[6] (shop) and
    /// Popup[4] (a top menu) set, one press closes only the shop, and a second press closes the top
    /// menu.
    /// </summary>
    void Click_Back(bool fx)
    {
        if (fx)
            SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);

        #region 취소조치
        // 클라이언트 로딩
        if (GameUiController.Popup[10])
        {
            Debug.Log(" ");
        }

        // 서버 로딩
        else if (GameUiController.Popup[9])
        {
            Debug.Log(" ");
        }

        // 선택 상정
        else if (GameUiController.Popup[8])
        {
            GameUiController._Select.SetActive(false);

            GameUiController.Popup[8] = false;
        }

        // 상점 프로모션
        else if (GameUiController.Popup[7])
        {
            GameUiController.MShopP.SetActive(false);

            GameUiController.Popup[7] = false;
        }

        // 상점
        else if (GameUiController.Popup[6])
        {
            GameUiController._MShop.SetActive(false);

            GameUiController.Popup[6] = false;

            // The shop can be opened on top of another top menu through the recharge buttons, so
            // it returns to the main screen only when none of those menus is still open.
            if (!GameUiController._MCost.activeSelf && !GameUiController._MAchi.activeSelf && !GameUiController._MSett.activeSelf && !GameUiController._MMail.activeSelf)
            {
                Main(false);

                MenuOn();
            }

            // Changes made in the shop are saved when it is closed, and only if the shop marked
            // itself as touched.
            if (Menu_Shop.Touched)
                Menu_Shop.Save_Item();
        }

        // 알림
        else if (GameUiController.Popup[5])
        {
            GameUiController._MCostP.SetActive(false);
            GameUiController._MCostR.SetActive(false);
            GameUiController.MCostP_Eft.SetActive(false);
            GameUiController.MSett_Popup.SetActive(false);
            GameUiController._MNoti.SetActive(false);

            GameUiController.Popup[5] = false;
        }

        // 천장 메뉴 선택
        else if (GameUiController.Popup[4])
        {
            GameUiController._MCost.SetActive(false);
            GameUiController._MAchi.SetActive(false);
            GameUiController._MShop.SetActive(false);
            GameUiController._MMail.SetActive(false);
            GameUiController._MSett.SetActive(false);
            GameUiController._MNoti.SetActive(false);

            GameUiController.Popup[4] = false;

            MenuOn();

            // Main(false) hides the in-game UI at once instead of playing the slide-out.
            Main(false);


            // 의상 저장여부
            if (Menu_Costume.Touched[0] || Menu_Costume.Touched[1])
            {
                eventDelegate = new EventDelegate(this, "Click_CostumeSave");
                eventDelegate.parameters[0] = new EventDelegate.Parameter(0);
                GameUiController.Selects_Tri[0][0].onClick.Clear();
                GameUiController.Selects_Tri[0][0].onClick.Add(eventDelegate);
                eventDelegate = new EventDelegate(this, "Click_CostumeSave");
                eventDelegate.parameters[0] = new EventDelegate.Parameter(1);
                GameUiController.Selects_Tri[0][1].onClick.Clear();
                GameUiController.Selects_Tri[0][1].onClick.Add(eventDelegate);

                GameUiController.Popup[8] = true;

                Select(0, false, false, "popup_costumesave", null);
            }
        }

        // 메인화면
        else if (GameUiController.Popup[3])
        {
            // 메인화면으로
            Main(false);
        }

        // 일시정지
        else if (GameUiController.Popup[2])
        {
            GameManager.Pause(1);
        }

        // 인게임
        else if (GameUiController.Popup[1])
        {
            GameManager.Pause(0);
        }

        // 서버 연결
        else if (GameUiController.Popup[0])
        {
            Debug.Log(" ");
        }

        // 타이머 메뉴
        if (GameUiController._MSett.activeSelf)
        {
            GameUiController._MBonus.SetActive(false);
        }

        // 메뉴
        if (!GameUiController._MCost.activeSelf &&
            !GameUiController._MAchi.activeSelf &&
            !GameUiController._MShop.activeSelf &&
            !GameUiController._MMail.activeSelf &&
            !GameUiController._MSett.activeSelf &&
            !GameUiController._MNoti.activeSelf)
        {
            MenuOn();
        }
        #endregion
    }
    /// <summary>
    /// Opens the shop on its own popup flag and starts at tab 1 + i, so the first recharge button
    /// opens tab 1; tab 0 is what Shop() opens.
    /// </summary>
    void Click_Recharge(int i)
    {
        SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);

        GameUiController.Popup[6] = true;
        GameUiController._MShop.SetActive(true);
        MenuOff();
        Menu_Shop.Open_Item(1 + i);
    }
    /// <summary>
    /// The remaining times are recomputed only once per second by _Update, so a reward can stay
    /// unavailable for up to a second after its target time. Zero or negative remaining time means
    /// the reward is ready.
    /// </summary>
    void Click_Bonus(int i)
    {
        SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);

        switch (i)
        {
            case 0:
                if (PlayerData.Dat_Bonus.Ad_Left.TotalSeconds <= 0)
                {
                    // 광고 보상
                    AdController.ShowRewardAd_Bonus();
                }
                else
                {
                    Click_Bonus_Error(0);
                }
                break;

            case 1:
                if (PlayerData.Dat_Bonus.Bonus_Left.TotalSeconds <= 0)
                {
                    // 시간 보상
                    PlayerData.Data_Save(6, 0, 0, "0");
                }
                else
                {
                    Click_Bonus_Error(1);
                }
                break;
        }
    }
    /// <summary>
    /// i comes from the select dialog buttons: 1 saves and any other value discards. The string
    /// argument marks which side changed ("2" both, "0" first only, "1" second only), and the
    /// unchanged side is saved with its Before value. Whatever the choice, both touched flags are
    /// cleared and the dialog is closed, so the prompt does not come back on the next close.
    /// </summary>
    void Click_CostumeSave(int i)
    {
        SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);

        // 예, 저장함.
        if (i.Equals(1))
        {
            // 둘다 바꼇다면
            if (Menu_Costume.Touched[0].Equals(true) && Menu_Costume.Touched[1].Equals(true))
            {
                PlayerData.Data_Save(22, Menu_Costume.Current[0], Menu_Costume.Current[1], "2");
            }
            // 주인공만 바꿧다면
            else if (Menu_Costume.Touched[0].Equals(true) && Menu_Costume.Touched[1].Equals(false))
            {
                PlayerData.Data_Save(22, Menu_Costume.Current[0], Menu_Costume.Before[1], "0");
            }
            // 히로인만 바꿧다면
            else if (Menu_Costume.Touched[0].Equals(false) && Menu_Costume.Touched[1].Equals(true))
            {
                PlayerData.Data_Save(22, Menu_Costume.Before[0], Menu_Costume.Current[1], "1");
            }
        }

        Menu_Costume.Touched[0] = false;
        Menu_Costume.Touched[1] = false;

        GameUiController.Popup[8] = false;
        GameUiController._Select.SetActive(false);
    }
    /// <summary>
    /// 0 reports that the ad bonus is not ready and 1 that the timed bonus is not ready; any other
    /// value shows nothing.
    /// </summary>
    public static void Click_Bonus_Error(int i)
    {
        switch (i)
        {
            case 0:
                Menu_Message.Message_Text("message_bonusdia_not");
                break;

            case 1:
                Menu_Message.Message_Text("message_bonusitem_not");
                break;
        }
    }
    /// <summary>
    /// There are two entry cases. When P_InGame is inactive the game starts from the menu: the
    /// in-game panels are shown and the menu is hidden. When it is already active this is a restart
    /// from an overlay, so whichever overlay is up slides out instead. The item panel is shown only
    /// when J_Meter is 0.
    /// </summary>
    public static void GameStart()
    {
        GameUiController._IInfo.SetActive(true);
        GameUiController._IJump.SetActive(true);
        if (GameManager.J_Meter.Equals(0))
        {
            GameUiController._IItem.SetActive(true);
        }

        // 스타트 업데이트중
        if (!GameUiController.P_InGame.activeSelf)
        {
            // 인게임 스타트
            GameUiController.P_InGameBG.SetActive(true);
            GameUiController.P_InGame.SetActive(true);
            GameUiController.P_InGameUI.SetActive(true);
            GameUiController.P_Menu.SetActive(false);
            GameUiController._IMenu.SetActive(false);
            GameUiController._IPaus.SetActive(false);
        }
        // 레디 스타트
        else
        {
            // 아이템 끄기
            if (GameUiController.IMenus0.activeSelf)
            {
                instance.IMenu_ReviveStart();
            }
            // 게임오버
            if (GameUiController.IMenus1.activeSelf)
            {
                instance.StartCoroutine("IMenu_DownStart");
            }
        }

        // 튜토리얼 시작
        switch(PlayerData.Usr_Para.Gamemode)
        {
            case 0:
                // PlayerPrefs.GetInt returns 0 for a missing key, so the mode's guide shows on the
                // first start in that mode and the key is then set to 1 so it does not show again.
                if (PlayerPrefs.GetInt("Zone0").Equals(0) || string.IsNullOrEmpty(PlayerPrefs.GetInt("Zone0").ToString()))
                {
                    Menu_Guide.Start_Guide(4);
                    PlayerPrefs.SetInt("Zone0", 1);
                }

                PlayerPrefs.Save();
                break;

            case 1:
                if (PlayerPrefs.GetInt("Zone1").Equals(0) || string.IsNullOrEmpty(PlayerPrefs.GetInt("Zone1").ToString()))
                {
                    Menu_Guide.Start_Guide(5);
                    PlayerPrefs.SetInt("Zone1", 1);
                }

                PlayerPrefs.Save();
                break;
        }
    }
    /// <summary>
    /// Shows the revive overlay, but only while the in-game panel is active, so a late call after
    /// returning to the menu does nothing.
    /// </summary>
    public static void GameOver()
    {
        if (GameUiController.P_InGame.activeSelf)
        {
            instance.IMenu_GameOver();
        }
    }
    /// <summary>
    /// Shows the game-over results overlay under the same in-game check as GameOver.
    /// </summary>
    public static void GameOver2()
    {
        if (GameUiController.P_InGame.activeSelf)
        {
            instance.IMenu_GameOver2();
        }
    }
    /// <summary>
    /// Slides the results panel from its resting y of -80 down to -1600 while the dim fades from
    /// 210/255 to 0, both over 0.4 s, then waits the fade duration and deactivates the overlay.
    /// P_InGameUI is hidden only when P_InGameBG is already off: Main(true) turns the background
    /// off before starting this, so the UI hides, while a restart from GameStart keeps the
    /// background and so keeps the UI.
    /// </summary>
    IEnumerator IMenu_DownStart()
    {
        GameUiController._IMenu.transform.localPosition = Vector2.zero;

        // Clearing every tween's onFinished first stops a callback left by an earlier overlay
        // transition from firing at the end of this one.
        for (int i = 0; i < GameUiController.IMenus_TweenP.Length; i++)
            GameUiController.IMenus_TweenP[i].onFinished.Clear();

        // IMenus1
        GameUiController.IMenus_TweenP[1].from = new Vector2(0, -80);
        GameUiController.IMenus_TweenP[1].to = new Vector2(0, -1600);
        GameUiController.IMenus_TweenP[1].delay = 0;
        GameUiController.IMenus_TweenP[1].duration = 0.4f;
        GameUiController.IMenus_TweenP[1].ResetToBeginning();
        GameUiController.IMenus_TweenP[1].Play();

        GameUiController.IMenu_TweenA.from = 210f / 255f;
        GameUiController.IMenu_TweenA.to = 0;
        GameUiController.IMenu_TweenA.delay = 0;
        GameUiController.IMenu_TweenA.duration = 0.4f;
        GameUiController.IMenu_TweenA.ResetToBeginning();
        GameUiController.IMenu_TweenA.Play();

        yield return new WaitForSeconds(GameUiController.IMenu_TweenA.duration);

        GameUiController._IMenu.SetActive(false);

        if(!GameUiController.P_InGameBG.activeSelf) GameUiController.P_InGameUI.SetActive(false);
    }
    /// <summary>
    /// Slides the revive panel from 0 down to -1600 over 0.4 s with the dim fading out. Its
    /// onFinished callback deactivates the overlay only after the slide ends, so the panel stays
    /// visible while it moves.
    /// </summary>
    void IMenu_ReviveStart()
    {
        for (int i = 0; i < GameUiController.IMenus0_Box.Length; i++)
            GameUiController.IMenus0_Box[i].isTrigger = false;

        GameUiController._IMenu.transform.localPosition = Vector2.zero;

        for (int i = 0; i < GameUiController.IMenus_TweenP.Length; i++)
            GameUiController.IMenus_TweenP[i].onFinished.Clear();

        // IMenus0
        eventDelegate = new EventDelegate(this, "IMenu_ReviveStart2");
        GameUiController.IMenus_TweenP[0].onFinished.Add(eventDelegate);
        GameUiController.IMenus_TweenP[0].from = Vector2.zero;
        GameUiController.IMenus_TweenP[0].to = new Vector2(0, -1600);
        GameUiController.IMenus_TweenP[0].delay = 0;
        GameUiController.IMenus_TweenP[0].duration = 0.4f;
        GameUiController.IMenus_TweenP[0].ResetToBeginning();
        GameUiController.IMenus_TweenP[0].Play();

        GameUiController.IMenu_TweenA.from = 210f / 255f;
        GameUiController.IMenu_TweenA.to = 0;
        GameUiController.IMenu_TweenA.delay = 0;
        GameUiController.IMenu_TweenA.duration = 0.4f;
        GameUiController.IMenu_TweenA.ResetToBeginning();
        GameUiController.IMenu_TweenA.Play();
    }
    void IMenu_ReviveStart2()
    {
        GameUiController._IMenu.SetActive(false);
    }
    /// <summary>
    /// Prepares and shows the revive overlay. The item count shows as "x" plus the item 2 count,
    /// for example "x3", and the close cover on slot 0 is shown only when that count is 0 or less.
    /// The panel then slides up from -1600 to 0 and the dim fades from 0 to 210/255 over 0.6 s,
    /// after GameManager's delay.
    /// </summary>
    void IMenu_GameOver()
    {
        // 게임오버뜬거니까, 발동 무효해야지
        for (int i = 0; i < GameUiController.IMenus0_Box.Length; i++)
            GameUiController.IMenus0_Box[i].isTrigger = true;

        GameUiController._IJump.SetActive(false);

        // 이어하기
        GameUiController.IMenus0_Item_Cnt[0].text = "x" + PlayerData.Usr_Item.Get[2].ToString();
        GameUiController.IMenus0_Item_Cnt[1].text = " ";
        GameUiController.IMenus0_Item_BG[0].color = GameManager.Color_Item[0];
        GameUiController.IMenus0_Item_BG[1].color = GameManager.Color_Item[0];
        GameUiController.IMenus0_Close[0].SetActive(false);
        GameUiController.IMenus0_Close[1].SetActive(false);

        if (PlayerData.Usr_Item.Get[2] > 0)
            GameUiController.IMenus0_Close[0].SetActive(false);
        else
            GameUiController.IMenus0_Close[0].SetActive(true);

        GameUiController.IMenus0_Close[1].SetActive(false);

        GameUiController._IMenu.transform.localPosition = Vector2.zero;
        GameUiController._IMenu.SetActive(true);
        GameUiController.IMenus0.SetActive(true);
        GameUiController.IMenus1.SetActive(false);

        for (int i = 0; i < GameUiController.IMenus_TweenP.Length; i++)
            GameUiController.IMenus_TweenP[i].onFinished.Clear();

        // IMenus0
        GameUiController.IMenus_TweenP[0].from = new Vector2(0, -1600);
        GameUiController.IMenus_TweenP[0].to = Vector2.zero;
        GameUiController.IMenus_TweenP[0].delay = GameManager.Tw_JDelay_F;
        GameUiController.IMenus_TweenP[0].duration = 0.6f;
        GameUiController.IMenus_TweenP[0].ResetToBeginning();
        GameUiController.IMenus_TweenP[0].Play();

        GameUiController.IMenu_TweenA.from = 0;
        GameUiController.IMenu_TweenA.to = 210f / 255f;
        GameUiController.IMenu_TweenA.delay = GameManager.Tw_JDelay_F;
        GameUiController.IMenu_TweenA.duration = 0.6f;
        GameUiController.IMenu_TweenA.ResetToBeginning();
        GameUiController.IMenu_TweenA.Play();
    }
    /// <summary>
    /// Switches to the results overlay. The revive panel slides up and out to y 1600 only when
    /// neither Overed nor Lowed is set; the results panel slides up from -1600 to -80. Ani_Score is
    /// started here so the score counting follows this tween.
    /// </summary>
    void IMenu_GameOver2()
    {
        GameUiController._IJump.SetActive(false);

        for (int i = 0; i < GameUiController.IMenus0_Box.Length; i++)
            GameUiController.IMenus0_Box[i].isTrigger = false;

        // 게임 오버 분류
        GameUiController.IMenus1_Gameover.spriteName = "Gameover_" + GameManager.E_Why;

        GameUiController._IMenu.transform.localPosition = Vector2.zero;
        GameUiController._IMenu.SetActive(true);
        GameUiController.IMenus1.SetActive(true);

        for (int i = 0; i < GameUiController.IMenus_TweenP.Length; i++)
            GameUiController.IMenus_TweenP[i].onFinished.Clear();

        // IMenus0
        if (!GameManager.Overed && !GameManager.Lowed)
        {
            GameUiController.IMenus_TweenP[0].from = Vector2.zero;
            GameUiController.IMenus_TweenP[0].to = new Vector2(0, 1600);
            GameUiController.IMenus_TweenP[0].delay = GameManager.Tw_JDelay_F;
            GameUiController.IMenus_TweenP[0].duration = 0.6f;
            GameUiController.IMenus_TweenP[0].ResetToBeginning();
            GameUiController.IMenus_TweenP[0].Play();
        }

        // IMenus1
        GameUiController.IMenus_TweenP[1].from = new Vector2(0, -1600);
        GameUiController.IMenus_TweenP[1].to = new Vector2(0, -80);
        GameUiController.IMenus_TweenP[1].delay = GameManager.Tw_JDelay_F;
        GameUiController.IMenus_TweenP[1].duration = 0.6f;
        GameUiController.IMenus_TweenP[1].ResetToBeginning();
        GameUiController.IMenus_TweenP[1].Play();

        // IMenus0 배경
        GameUiController.IMenu_TweenA.from = GameUiController.IMenu_TweenA.to;
        GameUiController.IMenu_TweenA.to = 210f / 255f;
        GameUiController.IMenu_TweenA.delay = GameManager.Tw_JDelay_F;
        GameUiController.IMenu_TweenA.duration = 0.6f;
        GameUiController.IMenu_TweenA.ResetToBeginning();
        GameUiController.IMenu_TweenA.Play();

        StartCoroutine("Ani_Score");
    }
    /// <summary>
    /// Only shows a message; no farm screen is opened.
    /// </summary>
    public static void Farm()
    {
        Menu_Message.Message_Text("message_menu_working");
    }
    /// <summary>
    /// Costume, achievement, mail and settings all open under Popup[4], so one back press closes
    /// whichever is open through the same branch. Costume and achievement also show their guide
    /// once, using the same PlayerPrefs 0-default check as the game modes.
    /// </summary>
    public static void Costume()
    {
        GameUiController.Popup[4] = true;
        GameUiController._MCost.SetActive(true);
        MenuOff();

        Menu_Costume.Open_Costume();

        // 설명
        if (PlayerPrefs.GetInt("Guide2").Equals(0) || string.IsNullOrEmpty(PlayerPrefs.GetInt("Guide2").ToString()))
        {
            Menu_Guide.Start_Guide(1);
            PlayerPrefs.SetInt("Guide2", 1);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Only hands off to PlayerData; nothing on this screen changes.
    /// </summary>
    public static void LeaderBoard()
    {
        // 리더보드 열어주기
        PlayerData.LeaderboardGPGS();
    }
    public static void Achievement()
    {
        GameUiController.Popup[4] = true;
        GameUiController._MAchi.SetActive(true);
        MenuOff();

        Menu_Achievement.Open_Achievement();

        // 설명
        if (PlayerPrefs.GetInt("Guide3").Equals(0) || string.IsNullOrEmpty(PlayerPrefs.GetInt("Guide3").ToString()))
        {
            Menu_Guide.Start_Guide(2);
            PlayerPrefs.SetInt("Guide3", 1);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// The shop uses Popup[6] instead of Popup[4] so that it can sit on top of a top menu and be
    /// closed alone.
    /// </summary>
    public static void Shop()
    {
        GameUiController.Popup[6] = true;
        GameUiController._MShop.SetActive(true);
        MenuOff();

        // 설명
        Menu_Shop.Open_Item(0);

        if (PlayerPrefs.GetInt("Guide4").Equals(0) || string.IsNullOrEmpty(PlayerPrefs.GetInt("Guide4").ToString()))
        {
            Menu_Guide.Start_Guide(3);
            PlayerPrefs.SetInt("Guide4", 1);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Mail opens under Popup[4] like the other top menus.
    /// </summary>
    public static void Mail()
    {
        GameUiController.Popup[4] = true;
        GameUiController._MMail.SetActive(true);
        MenuOff();

        Menu_Mail.Open_Mail();
        GameUiController._MBonus.SetActive(false);
    }
    public static void Setting()
    {
        GameUiController.Popup[4] = true;
        GameUiController._MSett.SetActive(true);
        MenuOff();

        Menu_Setting.Open_Setting();
    }
    /// <summary>
    /// Shows only dialog i out of the ChildCount_Select dialogs. The message is the localized text
    /// followed by text2 in yellow; a null text2 adds nothing, since string concatenation treats
    /// null as empty. btn_back shows or hides the shared back button, and Popup[8] is set so
    /// Click_Back closes this dialog before anything else.
    /// </summary>
    public static void Select(int i, bool btn_back, bool cry, string text, string text2)
    {
        for (int _i = 0; _i < GameUiController.ChildCount_Select; _i++)
            GameUiController._Selects[_i].SetActive(false);

        GameUiController._Selects[i].SetActive(true);

        if (cry)
            GameUiController.Selects_Eye[i].spriteName = "Crt_Cry";
        else
            GameUiController.Selects_Eye[i].spriteName = "Crt_Eye_0";

        GameUiController.Select_Back.gameObject.SetActive(btn_back);
        GameUiController.Selects_Subs[i].text = Localization.Get(text) + "[ffff00]" + text2;
        GameUiController.Selects_Crt[i].ResetToBeginning();
        GameUiController.Selects_Crt[i].Play();
        GameUiController._Select.SetActive(true);
        GameUiController.Popup[8] = true;
    }
    /// <summary>
    /// Opens the guide on the select layer and under Popup[8], so back closes it like a select
    /// dialog.
    /// </summary>
    public static void Guide()
    {
        GameUiController._Select.SetActive(true);
        GameUiController.Popup[8] = true;

        Menu_Guide.Open_Guide();
    }
    /// <summary>
    /// MenuOn and MenuOff always switch the same three groups together, so the logo, the main
    /// buttons and the bonus panel never show apart through these calls.
    /// </summary>
    public static void MenuOn()
    {
        GameUiController._MLogo.SetActive(true);
        GameUiController._MMenu.SetActive(true);
        GameUiController._MBonus.SetActive(true);
    }
    public static void MenuOff()
    {
        GameUiController._MLogo.SetActive(false);
        GameUiController._MMenu.SetActive(false);
        GameUiController._MBonus.SetActive(false);
    }
    /// <summary>
    /// Returns to the menu from play. Score counting is stopped, the map is closed, timeScale is
    /// reset to 1 and the in-game tweens are disabled. b = true is the game-over route: the HUD
    /// groups are hidden and the results overlay slides out. b = false hides the in-game UI at
    /// once.
    /// </summary>
    public static void Main(bool b)
    {
        instance.StopCoroutine("Ani_Score");

        Map_Play._Close();
        GameUiController._Popup(0);

        Time.timeScale = 1.0f;

        GameUiController.InCrt_TweenP.enabled = false;
        GameUiController.InCrt_TweenS.enabled = false;
        GameUiController.InEnd_TweenP.enabled = false;
        GameUiController.InGameBG_TweenP.enabled = false;
        GameUiController.InMap_TweenP.enabled = false;

        GameUiController.P_Menu.SetActive(true);
        GameUiController.P_InGameBG.SetActive(false);
        GameUiController.P_InGame.SetActive(false);

        if (b)
        {
            GameUiController._IInfo.SetActive(false);
            GameUiController._IJump.SetActive(false);
            GameUiController._IItem.SetActive(false);

            instance.StartCoroutine("IMenu_DownStart");
        }
        else
        {
            GameUiController.P_InGameUI.SetActive(false);
        }

        // 인트로는 여기서만 시작해줌! 사용자에게 중요한 이벤트이니까
        #region 튜토리얼 & 인트로
        for (int i = 0; i < PlayerData.Dat_Limit.Gamemode_Lim; i++)
        {
            // 인트로 스킵
            if (!PlayerPrefs.GetInt("Intro" + i).Equals(0) &&
                !string.IsNullOrEmpty(PlayerPrefs.GetInt("Intro" + i).ToString()))
            {
                continue;
            }

            // 언락되었으면~
            if (PlayerData.Rank >= (5 * i))
            {
                if (!PlayerData.Usr_Para.Gamemode.Equals(i))
                {
                    PlayerData.Usr_Para.Gamemode = i;

                    Menu_Gamemode.Set_Gamemode(true);
                }

                PlayerPrefs.SetInt("Intro" + i, 1);
                PlayerPrefs.Save();
                PlayerData.Intro_Episode = i;
                PlayerData.instance.StartCoroutine(PlayerData.instance.LoadScene(Scene.GAMEINTRO));
                break;
            }
        }
        #endregion
    }
    /// <summary>
    /// Counts each score label up from 0 to its target, one label after another, after waiting out
    /// the overlay fade. The step rate is target / 0.5 per second, so each label takes about half a
    /// second whatever its size. For example, a target of 1000 climbs 2000 per second, about 33 per
    /// frame at 60 fps. A target of 0 or less skips the loop, and the final text is written
    /// directly.
    /// </summary>
    IEnumerator Ani_Score()
    {
        GameUiController.IMenus1_Score_Target[0] = GameManager.Score_Current;
        GameUiController.IMenus1_Score_Target[1] = PlayerData.Usr_Score.Result[0];
        GameUiController.IMenus1_Score_Target[2] = PlayerData.Usr_Score.Bonus[1];
        GameUiController.IMenus1_Score_Target[3] = PlayerData.Usr_Score.Result[1];

        float duration = 0.5f;  // Time 

        for (int i = 0; i < GameUiController.IMenus1_Score.Length; i++)
        {
            GameUiController.IMenus1_Score_Current[i] = 0;
            GameUiController.IMenus1_Score_Offset[i] = (GameUiController.IMenus1_Score_Target[i] - GameUiController.IMenus1_Score_Current[i]) / duration;
            GameUiController.IMenus1_Score[i].text = GameUiController.IMenus1_Score_Current[i].ToString();
        }

        yield return new WaitForSeconds(GameUiController.IMenu_TweenA.duration);

        for (int i = 0; i < GameUiController.IMenus1_Score.Length; i++)
        {
            while (GameUiController.IMenus1_Score_Current[i] < GameUiController.IMenus1_Score_Target[i])
            {
                GameUiController.IMenus1_Score_Current[i] += GameUiController.IMenus1_Score_Offset[i] * Time.deltaTime;
                GameUiController.IMenus1_Score[i].text = ((int)GameUiController.IMenus1_Score_Current[i]).ToString();

                yield return null;
            }

            // Once counting stops, the exact target replaces the truncated running value, and
            // labels 1 and 2 gain their breakdown: carrot score plus bonus, and the bonus
            // percentage.
            switch(i)
            {
                case 0:
                    GameUiController.IMenus1_Score[0].text = GameUiController.IMenus1_Score_Target[0].ToString();
                    break;

                case 1:
                    GameUiController.IMenus1_Score[1].text = GameUiController.IMenus1_Score_Target[1].ToString() + 
                        " ("+ GameManager.Score_Carrot + " + " + PlayerData.Usr_Score.Bonus[0] + ")";
                    break;

                case 2:
                    GameUiController.IMenus1_Score[2].text = GameUiController.IMenus1_Score_Target[2].ToString() + " (" + PlayerData.Usr_Score.Bonus[2] + "%)";
                    break;

                case 3:
                    GameUiController.IMenus1_Score[3].text = GameUiController.IMenus1_Score_Target[3].ToString();
                    break;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
    /// <summary>
    /// Uses real-time waits, so the timers keep counting while timeScale is 0. The remaining times
    /// are refreshed every second even when the menu is hidden, so Click_Bonus checks fresh values,
    /// but the text only changes while the menu is active.
    /// </summary>
    IEnumerator _Update()
    {
        while (true)
        {
            PlayerData.Dat_Bonus.Bonus_Left = (PlayerData.Dat_Bonus.Bonus_Target - System.DateTime.Now);
            PlayerData.Dat_Bonus.Ad_Left = (PlayerData.Dat_Bonus.Ad_Target - System.DateTime.Now);

            if (GameUiController._Menu.activeSelf)
            {
                Bonus_Text();
            }

            yield return new WaitForSecondsRealtime(1f);
        }
    }
    /// <summary>
    /// Each call shows the next shop item icon, wrapping to 0 at Item_Lim. The ad timer shows whole
    /// minutes and seconds, for example 75 s as "01:15", or "AD" when ready.
    /// </summary>
    public static void Bonus_Text()
    {
        // 텍스트 애니메이션 카운팅
        GameUiController.MBonus_Icon.spriteName = PlayerData.Dat_Shop_Item.File[Bonus_Cnt];
        Bonus_Cnt++;

        if (Bonus_Cnt >= PlayerData.Dat_Limit.Item_Lim)
        {
            Bonus_Cnt = 0;
        }

        // 남은 시간 띄우기
        if (PlayerData.Dat_Bonus.Ad_Left.TotalSeconds <= 0)
            GameUiController.MBonus_Time[0].text = "AD";
        else
            GameUiController.MBonus_Time[0].text = string.Format("{0:00}:{1:00}",
                (int)PlayerData.Dat_Bonus.Ad_Left.TotalMinutes,
                PlayerData.Dat_Bonus.Ad_Left.Seconds);

        // Above 60 minutes the timer shows hours and minutes, for example 90 minutes as "01:30".
        // At 60 minutes or less it shows minutes and seconds, for example exactly 60 minutes as
        // "60:00". When ready it shows "FREE".
        if (PlayerData.Dat_Bonus.Bonus_Left.TotalSeconds <= 0)
            GameUiController.MBonus_Time[1].text = "FREE";
        else
        {
            // 1시간 이상 남으면
            if (PlayerData.Dat_Bonus.Bonus_Left.TotalMinutes > 60)
                GameUiController.MBonus_Time[1].text = string.Format("{0:00}:{1:00}",
                    PlayerData.Dat_Bonus.Bonus_Left.Hours,
                    PlayerData.Dat_Bonus.Bonus_Left.Minutes);
            else
                GameUiController.MBonus_Time[1].text = string.Format("{0:00}:{1:00}",
                    (int)PlayerData.Dat_Bonus.Bonus_Left.TotalMinutes,
                    PlayerData.Dat_Bonus.Bonus_Left.Seconds);
        }
    }
}
