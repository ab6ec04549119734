using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    //----------------------------------------------------------------
    //----------------------------------------------------------------
    // GameSystem

    //---------------------------------------------------------
    // 게임 화면 : 일시 상태, Normal = 0 / Pause = 1 , Play = 2 ,Pause = 3
    public static int Gaming = 0;

    //---------------------------------------------------------
    // Item - Super - 불쌍한 당근
    public static bool Lowed = false;

    //---------------------------------------------------------
    // Item - Revive - 방주
    public static bool Overed = false;

    //------------------------------------------------------------------------------

    // 득점 - 현재
    public static int Score_Current = 0;
    // 득점 - 당근
    public static int Score_Carrot = 0;
    // 게이지 득점
    public static int Score_Gauge = 0;

    // 층 구간 - 누적
    public static int[] Floor_Interval;

    // 해금 요구
    public static int[] Rank_Need;

    // 이번 게임에서의 아이템 사용 현황
    public static string Item_String;

    // 이번 게임에서의 드롭 아이템 현황
    public static string Drop_String;

    // 이번 게임에서의 게이지 현황
    public static string Gauge_String;

    // 설정 - BGM , FX , Vibration , Notification
    public static int[] Setting;

    // 언어 설정
    public static int Language;

    // 일반 - 당근 , 착지 횟수 , 최고 착지 층 , 층 단위
    public static int F_Count, F_Meter, F_Limit, Meter_Int;

    //------------------------------------------------------------------------------
    // 점프 - 일반 - 당근 , 착지 횟수 , 최고 착지 층 , power
    // 그라인드 - 최고도달 층수 , 설치 개수 , 최고 높이 power(누적) , 현재 설치개수만큼 power 존재 여부
    public static int J_Count, J_Meter, J_Upper, J_Power;
    public static int[] J_Gauge;

    //------------------------------------------------------------------------------
    // 낙하 - 원인 - 0. 가시 / 1. 샤크
    public static int E_Why;

    // 낙하 - 0. 단순 낙하 - 시간 , 낙하 가속도
    public static float E_Time, E_Meter, E0_Speed;


    // 낙하 - 1. 샤크 - 추적 (거리 , 가속도 , 단순 공격) , 파워
    public static float E1_Shark_Current, E1_Shark_Max;
    public static int E1_Count, E1_Limit = 0;
    public static bool E1_Ing =
    false,
    E1_Atk = false;

    //----------------------------------------------------------------
    //------------------------------------------------------------------------------
    // Item

    // 당근 [획득, 최고, 현재]
    public static int C_Count, C_Plus, C_Max;

    public static int[] R_Get;
    // 랜덤 [획득, = 1 / 최고, 유지 / On = True / 현재, 사용]
    public static int R_Count, R_Plus, R_Max;
    public static bool[] R_Using;

    // 미스터리 2 - 당근 [획득, 최고, 현재]
    public static int M2_Count, M2_Plus, M2_Max;

    public static List<int> R_List = new List<int>();
    //------------------------------------------------------------------------------

    //------------------------
    // 출퇴장 속도
    public static float Tw_JSpeed, Tw_JDelay, Tw_JSpeed_F, Tw_JDelay_F, Tw_FSpeed, Tw_FDelay;

    //----------------------------------------------------------------

    public static float[] Stat;

    //----------------------------------------------------------------
    //----------------------------------------------------------------
    // UI - Color

    public static Color[] Color_Orange;

    //----------------------------
    public static Color[] Color_Green;

    //----------------------------
    public static Color[] Color_Red;

    //----------------------------
    public static Color[] Color_Blue;

    //----------------------------
    // 프로그레스 바 - 층 - j, i || 출발지=[2] -> 도착지 [0]
    public static Color[,] Color_Layer;

    //----------------------------
    // 설정
    public static Color[] Color_Setting;

    // 색칠
    public static Color[] Color_Point;

    // 정렬
    public static Color[] Color_Sort;

    //----------------------------
    public static Color[] Color_Item;

    //----------------------------
    // 당근 판매기 - 상단 텍스트
    public static Color[] Color_Sub;

    //----------------------------
    // 상자 판매기 - 오른쪽 상단 탭
    public static Color[] Color_Tab;

    //----------------------------------------------------------------
    // ↑ Define in Unity ↑
    //----------------------------------------------------------------

    // Start to find Instance
    void Start()
    {
        instance = this;

        // Only build index 1 runs the loading sequence. In other scenes the static fields it fills
        // stay null.
        if (SceneManager.GetActiveScene().buildIndex.Equals(1))
        {
            StartCoroutine("Loading");
        }
    }

    IEnumerator Loading()
    {
        // This loop polls once per frame until every menu and map script reports that it has
        // loaded, because the steps below read UI and data those scripts set up.
        while (true)
        {
            if (Menu_InGame.Loaded && Menu_Costume.Loaded && Menu_Achievement.Loaded && Menu_Shop.Loaded && Menu_Mail.Loaded
                 && Menu_Setting.Loaded && Menu_Gamemode.Loaded && Menu_Guide.Loaded
                 && Map_Pool.Loaded && Map_Play.Loaded)
            {
                //----------------
                // 색상 일괄 적용
                //----------------
                // Orange
                Color_Orange = new Color[]{
                    // 0. Normal
                    new Color ( 0.95686275f, 0.5686275f, 0.007843138f ),

                    // 1. Upgrade Roll
                    new Color ( 0.77254903f, 0.61960787f, 0.39607844f ),

                    // 2. Upgrade Base
                    new Color ( 0.38039216f, 0.22745098f, 0.003921569f )
                };

                // Green
                Color_Green = new Color[]{
                    // 0. 점프기 해금 전
                    new Color ( 0.9019608f, 1f, 0.7882353f ),

                    // 1. 점프기 해금 전 - 열어야 해
                    new Color ( 0.6901961f, 0.84313726f, 0.5568628f ),

                    // 2. 점프기
                    new Color ( 0.5294118f, 0.7176471f, 0.3254902f ),

                    // 3. Normal
                    new Color ( 0.43529412f, 0.6666667f, 0.40784314f ),

                    // 4. Upgrade Roll
                    new Color ( 0.42352942f, 0.6313726f, 0.2f ),

                    // 5. Upgrade Base
                    new Color ( 0.18039216f, 0.27450982f, 0.16862746f )
                };

                // Red
                Color_Red = new Color[]{
                    // 0. Normal
                    new Color( 1f, 0.3137255f, 0.11764706f ),

                    // 1. Upgrade Base
                    new Color ( 0.40784314f, 0.12941177f, 0.047058824f )
                };

                // Blue
                Color_Blue = new Color[]{
                    // 0. Normal
                    new Color( 0.28627452f, 0.8627451f, 1f ),

                    // 1. Upgrade Base
                    new Color ( 0.007843138f, 0.5686275f, 0.95686275f )
                };

                // 프로그레스 바 - 층 - j, i || 출발지=[2] -> 도착지 [0]
                Color_Layer = new Color[,]{
                    {
                        // 0. Background
                        Color_Orange[2],

                        // 1. For floor
                        Color_Orange[0]
                    },
                    {
                        // 0. Background
                        Color_Green[5],

                        // 1. For floor
                        Color_Green[2]
                    }
                };

                // 설정
                Color_Setting = new Color[] {
                    // True
                    Color.white,

                    // False
                    Color_Orange[0]
                };

                // 색칠 [0]초기 , [1]설정값텍스트
                Color_Point = new Color[] {
                    // True
                    Color.white,

                    // False
                    Color_Orange[2]
                };

                // 정렬 [0]초기 , [1]설정값텍스트
                Color_Sort = new Color[] {
                    // False
                    Color.white,

                    // True
                    Color_Orange[0]
                };

                // 아이템 목록 - 당근 , 가격 , 갯수
                Color_Item = new Color[] {
                    // False
                    Color_Green[3],

                    // True
                    Color_Orange[0],
                };

                // 당근 판매기 - 상단 텍스트
                Color_Sub = new Color[] {
                    // True
                    Color_Green[5],

                    // False
                    Color_Orange[2],
                };

                // 상자 판매기 - 오른쪽 상단 탭
                Color_Tab = new Color[] {
                    // True
                    Color_Green[3],

                    // False
                    Color_Green[1],
                };

                // 설정값 이미지
                Setting = new int[4];
                // PlayerPrefs.GetInt returns 0 for a missing key, so on a fresh install every
                // setting starts at 0, which means on.
                for (int i = 0; i < Setting.Length; i++)
                {
                    Setting[i] = PlayerPrefs.GetInt("Setting" + i);
                }
                PlayerPrefs.Save();
                Language = PlayerPrefs.GetInt("Setting_Language");

                //----------------
                // 스탯 기본 값 설정
                //----------------
                Stat = new float[PlayerData.Dat_Limit.Stat_Lim];

                //----------------
                // 층 구간 , 해금 요구
                //----------------
                Floor_Interval = new int[] { 100, 110, 110 };
                // This is indexed by Gamemode. A mode is playable only when PlayerData.Rank is at
                // least this value, for example rank 5 for mode 1.
                Rank_Need = new int[] { 0, 5, 10 };

                //----------------
                // 화폐 - 최신화
                //----------------
                Set_Carrot(false);
                // Set_Dia always plays the balance tween, but Set_Carrot(false) does not, so only
                // the gem counter animates on load.
                Set_Dia();

                //----------------
                // 최고 기록 - 최신화
                //----------------
                Set_Score();

                //----------------
                // 코스트 - 최신화
                //----------------
                GameUiController.MCostP_Crt_Carrot.text = "[ff5555] -[-]" + PlayerData.Dat_Shop_Money.Gacha.ToString();

                //----------------
                // 코스츔 - 적용
                //----------------
                Menu_Costume.Set_Costume(0);
                // Both costume slots, 0 and 1, are applied. GameStart sums the stats of both.
                Menu_Costume.Set_Costume(1);

                //----------------
                // 도전과제 - 목록 + 보상받기
                //----------------
                Menu_Achievement.Set_Achievement();

                //----------------
                // 아이템 - 가격 , 갯수 , 보유량
                //----------------
                Menu_Shop.Set_Item();

                //----------------
                // 설정
                //----------------
                Menu_Setting.Set_Setting();

                //----------------
                // 우편
                //----------------
                Menu_Mail.Set_Taking();

                //----------------
                // 게임 - 안 내용 셋업
                //----------------
                Menu_Gamemode.Set_Gamemode(true);
                // The in-game menu is reset to its game over state so that the first run starts
                // from a known UI state.
                Menu_InGame.GameOver();

                // 기다리기
                yield return new WaitForEndOfFrame();

                // 메뉴 나가기
                GameUiController.MMenu_Crt.SetActive(false);
                // The menu object is turned off and on in the same frame, so its disable and
                // enable handlers run again after the wait above.
                GameUiController.MMenu_Crt.SetActive(true);

                // 로딩 사라지게
                GameUiController._Loading.SetActive(false);

                // 2층 로딩 사라지게
                GameUiController._Loading2.SetActive(false);

                // 공지사항 필요할 시
                if (PlayerData.Notice_Show && !PlayerData.Notice_Showed)
                {
                    // The flag is set before the notice opens so the notice shows at most once
                    // while the flag keeps its value.
                    PlayerData.Notice_Showed = true;
                    Menu_Setting.Open_Notice();
                }

                // 그외 메인화면 적용
                else
                {
                    Menu_InGame.Main(false);
                }

                // 끝
                yield break;
            }

            // 다른 스크립트 대기
            else
            {
                // One frame is yielded per check, so this loop never blocks the frame.
                yield return new WaitForEndOfFrame();
            }
        }
    }



    //----------------------------------------------------------------
    //----------------------------------------------------------------
    // Functions

    //--------------------------------
    // Update - Money
    //--------------------------------
    // Carrot - 획득 ( i = 값 )
    public static void Get_Carrot(int i, bool ani, bool fx)
    {
        if (fx)
        {
            SoundManager.Play_FX(SoundManager.instance.FX_Get_Coin);
        }
        PlayerData.Usr_Para.Money[0] += i;
        Set_Carrot(ani);
    }

    public static void Set_Carrot(bool ani)
    {
        GameUiController.MCar.text = PlayerData.Usr_Para.Money[0].ToString();
        if (ani)
        {
            GameUiController.MCar_TweenC.ResetToBeginning();
            GameUiController.MCar_TweenS.ResetToBeginning();
            GameUiController.MCar_TweenC.Play(true);
            GameUiController.MCar_TweenS.Play(true);
        }
    }


    // Dia - 획득 ( i = 값 )
    public static void Get_Dia(int i, bool fx)
    {
        if (fx)
        {
            SoundManager.Play_FX(SoundManager.instance.FX_Get_Coin);
        }

        PlayerData.Usr_Para.Money[1] += i;
        Set_Dia();
    }

    public static void Set_Dia()
    {
        GameUiController.MDia.text = PlayerData.Usr_Para.Money[1].ToString();
        GameUiController.MDia_TweenC.ResetToBeginning();
        GameUiController.MDia_TweenS.ResetToBeginning();
        GameUiController.MDia_TweenC.Play(true);
        GameUiController.MDia_TweenS.Play(true);
    }

    //--------------------------------
    // 점수 갱신 - Best = 0
    public static void Up_Score(int i)
    {
        PlayerData.Usr_Para.Score_B[PlayerData.Usr_Para.Gamemode] = i;
        Set_Score();
        Menu_Message.Message_Text("message_score_newbest");
    }

    // 메뉴창에 보이는 매타 점수 갱신
    // 게임 도중 보이는 매타 점수 갱신
    public static void Set_Score()
    {
        GameUiController.MMenus_Score.text = "[a60400]" + Localization.Get("best", true) + " [000000]" + PlayerData.Usr_Para.Score_B[PlayerData.Usr_Para.Gamemode].ToString();
        GameUiController.IScore_B.text = "[a60400]" + Localization.Get("best", true) + " [ffffff]" + PlayerData.Usr_Para.Score_B[PlayerData.Usr_Para.Gamemode].ToString();
    }

    //--------------------------------
    // 게임 진행
    //--------------------------------
    // 게임 - 시작
    public static void GameStart()
    {
        // Rank_Need is indexed by Gamemode, so a mode beyond the array length throws here.
        if (PlayerData.Rank >= Rank_Need[PlayerData.Usr_Para.Gamemode])
        {
            //----------------
            // 게임 스텟 - 준비
            //----------------
            // 일반
            F_Count = 0;
            F_Meter = 0;
            F_Limit = 0;

            // 점프
            J_Count = 0;
            J_Meter = 0;
            J_Power = 0;
            // Ten slots match the fixed loop of 10 in GameOver2, which reads J_Gauge, R_Get and
            // Usr_Item.Use by index 0 to 9.
            J_Gauge = new int[10];

            // 추락
            E_Time = 0f;
            E_Meter = 0f;
            E0_Speed = 0f;

            // 샤크
            E1_Count = 9;
            E1_Limit = 0;
            E1_Shark_Current = 0f;
            E1_Shark_Max = 0f;
            E1_Ing = false;
            E1_Atk = false;

            // 당근
            C_Count = 0;

            // 랜덤
            R_Count = 0;

            // 미스터리 - 당근2
            M2_Count = 0;

            // 랜덤 획득수
            R_Get = new int[10];

            // 스코어
            Score_Current = 0;
            Score_Carrot = 0;
            Score_Gauge = 100;
            // R_List is a shared static list, so it is cleared here rather than replaced.
            R_List.Clear();

            // 최초 선정
            R_Using = new bool[GameUiController.ChildCount_InCrt];
            for (int i = 0; i < GameUiController.ChildCount_InCrt; i++)
            {
                R_Using[i] = false;
            }

            // 아이템 사용여부 last
            for (int i = 0; i < PlayerData.Dat_Limit.Item_Lim; i++)
            {
                // Only items of type 1 have their use flag reset for the new run.
                if (PlayerData.Dat_Shop_Item.Type[i].Equals(1))
                {
                    PlayerData.Usr_Item.Use[i] = 0;
                }
            }

            // - 게이지 표시
            GameUiController._IItem.SetActive(true);

            //------------------------
            // 출퇴장 속도
            Tw_JSpeed = 0.1f;
            Tw_JDelay = 0f;
            Tw_JSpeed_F = 2f;
            Tw_JDelay_F = 0.2f;
            Tw_FSpeed = 0.08f;
            Tw_FDelay = 0.06f;

            // 게이밍 켜기
            Gaming = 2;

            // popup : ingame
            GameUiController._Popup(1);

            //------------------------
            // 게임관련 상태
            //------------------------
            Lowed = false;
            Overed = false;

            //----------------
            // 게임 스텟 - 개성*업그레이드*능력치
            //----------------
            for (int ii = 0; ii < PlayerData.Dat_Limit.Stat_Lim; ii++)
            {
                // For each stat, the base value plus upgrade level times Upgrade_Abl is added up
                // for both costumes, capped at Stat_Max[ii], then scaled by Stat_Abl[ii]. For
                // example, bases 3 and 2, upgrades 1 and 0, Upgrade_Abl 1, cap 5 and scale 0.5
                // give min(6,5)*0.5 = 2.5.
                Stat[ii] = (Mathf.Min(PlayerData.Dat_Costume.Stat[PlayerData.Usr_Para.Costume[0], ii] + PlayerData.Usr_Cost.Upgrade[PlayerData.Usr_Para.Costume[0]] * PlayerData.Dat_Limit.Upgrade_Abl
                + (PlayerData.Dat_Costume.Stat[PlayerData.Usr_Para.Costume[1], ii] + PlayerData.Usr_Cost.Upgrade[PlayerData.Usr_Para.Costume[1]]* PlayerData.Dat_Limit.Upgrade_Abl), PlayerData.Dat_Limit.Stat_Max[ii]))
                * PlayerData.Dat_Limit.Stat_Abl[ii];
            }

            // 화면 상태변경
            Map_Play.Score_Carrot(true, 0);
            Map_Play.Score_Jump(true, 0);

            // 메뉴 - 초기화
            Menu_InGame.GameStart();

            // 풀 - 준비
            Map_Pool.GameStart();

            // 맵 - 준비
            Map_Play.GameStart();
        }
        else
        {
            Menu_Message.Message_Text("message_rank_not");
        }
    }

    // 게임 - 죽으면, 부활 , 아이템
    public static void Revive_AD()
    {
        if (!Overed)
        {
            // The ad path only requests the ad here. Overed is set by Revive, so only one revive
            // is allowed per run.
            AdController.ShowRewardAd_Revive();
        }
        else
        {
            Menu_Message.Message_Text("message_revive_not");
        }
    }

    // 게임 - 죽으면, 부활 , 아이템
    public static void Revive_Item2()
    {
        if (!Overed)
        {
            if (PlayerData.Usr_Item.Get[2] > 0)
            {
                // This only flags the item as used. The count in Usr_Item.Get is not changed here.
                PlayerData.Usr_Item.Use[2] = 1;
                Revive();
            }
            else
            {
                Menu_Message.Message_Text("message_item_not");
            }

        }
        else
        {
            Menu_Message.Message_Text("message_revive_not");
        }
    }

    // 게임 - 일시 정지 , 재개
    public static void Pause(int i)
    {
        switch (i)
        {
            // Pausing maps 3 to 1 and everything else to 0. Resuming reverses this, with 1 mapping
            // to 3 and anything else to 2, so the mode before the pause is kept across the pause.
            case 0:
                // False 이면 Gaming = 0
                // True  이면 Gaming = 1
                if (Gaming.Equals(3))
                {
                    Gaming = 1;
                }
                else
                {
                    Gaming = 0;
                }

                // 메뉴 나타내기
                GameUiController.IPaus_Crt.ResetToBeginning();
                GameUiController.IPaus_Crt.Play(true);

                //페이지 - 일시정지
                GameUiController._Popup(2);
                // Setting timeScale to 0 freezes scaled time, so time-based play stops until case
                // 1 sets it back to 1.
                Time.timeScale = 0f;

                GameUiController._IPaus.SetActive(true);
                break;

            case 1:
                // True 이면 Gaming = 2
                // False 이면 Gaming = 3
                if (Gaming.Equals(1))
                {
                    Gaming = 3;
                }
                else
                {
                    Gaming = 2;
                }

                //페이지 - 인게임
                GameUiController._Popup(1);
                Time.timeScale = 1f;
                GameUiController._IPaus.SetActive(false);
                break;
        }
    }

    // 게임 - 물 1층이라도 닿으면, 종료
    public static void GameOver()
    {
        // Values 0 and 1 mean a paused or idle state, so a game over in those states only closes
        // the popup instead of running the fall.
        if (Gaming >= 2)
        {
            Gaming = 0;
            GameUiController._Popup(3);

            Map_Play.BeginFall();
            Menu_InGame.GameOver();
        }
        else
        {
            GameUiController._Popup(0);
        }
    }

    public static void GameOver2()
    {
        // Unlike GameOver, this version does not check Gaming first and always ends the run.
        Gaming = 0;
        GameUiController._Popup(3);

        Map_Play.BeginFall();

        // 아이템 사용 - 초기화
        Item_String = "";
        Drop_String = "";
        Gauge_String = "";
        // This builds three comma-joined strings of ten values each, such as "0,1,0,...". Only
        // Item_String is passed to Data_Save.
        for (int i = 0; i < 10; i++)
        {
            if (!i.Equals(0))
            {
                Item_String += ",";
                Drop_String += ",";
                Gauge_String += ",";
            }
            Item_String += PlayerData.Usr_Item.Use[i];
            Drop_String += R_Get[i];
            Gauge_String += J_Gauge[i];
        }
        PlayerData.Data_Save(4, 0, 0, Item_String);
    }

    // 게임 - 라즈 바, 다시 시작
    public static void Revive()
    {
        Menu_InGame.GameStart();

        Map_Play.Revive();

        // 페이지 적용
        GameUiController._Popup(1);
        Gaming = 2;
        // Setting Overed after reviving blocks both revive paths for the rest of the run.
        // GameStart resets it for the next run.
        Overed = true;

        Menu_Message.Message_Text("message_revive");
    }
}
