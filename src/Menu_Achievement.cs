/*
 * Runs the achievement menu. Once the shared UI has loaded, it binds the sort tabs, each row's
 * level-up button and the social buttons, then fills every row from PlayerData's achievement
 * tables and the player's levels and experience. Set_Achievement redraws all rows, the menu badge
 * and the rank bonus, and runs again whenever experience or a level changes. A level-up click is
 * checked here and then handed to PlayerData.Data_Save, while the new level is applied through
 * Click_Achievement_Level_Complete. Rows start hidden and are shown only by Set_Sort, according to
 * the chosen tab.
 */
using System.Collections;
using UnityEngine;

public class Menu_Achievement : MonoBehaviour
{
    public static bool Loaded = false;

    /// <summary>
    /// Index of the tab last chosen by click. Set_Sort does not store it itself.
    /// </summary>
    public static int Sorting;

    public static float File;

    /// <summary>
    /// Replaced with a new delegate for each button, so no two buttons share the same parameter
    /// object.
    /// </summary>
    EventDelegate eventDelegate;

    private void Start()
    {
        StartCoroutine("Loading");
    }

    private void OnDisable()
    {
        Loaded = false;
    }

    private IEnumerator Loading()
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

    private void _Start()
    {
        for (int i = 0; i < GameUiController.MAchi_Sorts.Length; i++)
        {
            // NGUI finds the target method by this name string, so renaming Click_Sort,
            // Click_Achievement_Level or Click_Social breaks the binding. Parameter 0 fixes the
            // row or tab index that the handler receives.
            eventDelegate = new EventDelegate(this, "Click_Sort");

            eventDelegate.parameters[0] = new EventDelegate.Parameter(i);

            // Clearing first keeps a second run of this method from stacking duplicate handlers.
            GameUiController.MAchi_Sorts[i].onClick.Clear();
            GameUiController.MAchi_Sorts[i].onClick.Add(eventDelegate);
        }

        for (int i = 0; i < GameUiController.ChildCount_MAchi; i++)
        {
            eventDelegate = new EventDelegate(this, "Click_Achievement_Level");

            eventDelegate.parameters[0] = new EventDelegate.Parameter(i);

            GameUiController.MAchis_Tri[i].onClick.Clear();
            GameUiController.MAchis_Tri[i].onClick.Add(eventDelegate);

            // Rows stay hidden until Set_Sort shows the ones that match a tab.
            GameUiController.MAchis[i].SetActive(false);
        }

        for (int i = 0; i < GameUiController.MAchi_Social.Length; i++)
        {
            eventDelegate = new EventDelegate(this, "Click_Social");

            eventDelegate.parameters[0] = new EventDelegate.Parameter(i);

            GameUiController.MAchi_Social[i].onClick.Clear();
            GameUiController.MAchi_Social[i].onClick.Add(eventDelegate);
        }

        for (int i = 0; i < PlayerData.Dat_Limit.Achievement_Lim; i++)
        {
            GameUiController.MAchis_Crt[i].spriteName = "Avt_" + PlayerData.Dat_Achievement.Reward_Id[i];
        }

        Set_Achievement();

        Loaded = true;
    }

    public static void Open_Achievement()
    {
        PlayerData.Data_Load(12);
    }

    /// <summary>
    /// Redraws every achievement row, then stores the sum of all levels as PlayerData.Rank.
    /// </summary>
    public static void Set_Achievement()
    {
        int rank = 0;
        bool badgeShown = false;

        GameUiController.MMenu_New[1].SetActive(false);

        for (int i = 0; i < PlayerData.Dat_Limit.Achievement_Lim; i++)
        {
            // Open holds an achievement's top level, so a level below it means more levels remain
            // and the row shows the target for the next one.
            if (PlayerData.Usr_Achi.Level[i] < PlayerData.Dat_Achievement.Open[i])
            {
                // Only the first 15 achievements show the next level number after their name.
                if (i < 15)
                {
                    GameUiController.MAchis_Nam[i].text = string.Format(Localization.Get(PlayerData.Dat_Achievement.Name[i]) + " (" + (PlayerData.Usr_Achi.Level[i] + 1) + ")");
                }
                else
                {
                    GameUiController.MAchis_Nam[i].text = string.Format(Localization.Get(PlayerData.Dat_Achievement.Name[i]));
                }

                GameUiController.MAchis_Sub[i].text = string.Format(Localization.Get(PlayerData.Dat_Achievement.Subs1[i]) + " " + PlayerData.Dat_Achievement.Count[i, PlayerData.Usr_Achi.Level[i]] + Localization.Get(PlayerData.Dat_Achievement.Subs2[i]));
                GameUiController.MAchis_Gxt[i].text = string.Format(PlayerData.Usr_Achi.Exp[i] + "/" + PlayerData.Dat_Achievement.Count[i, PlayerData.Usr_Achi.Level[i]]);
            }
            else
            {
                GameUiController.MAchis_Nam[i].text = string.Format(Localization.Get(PlayerData.Dat_Achievement.Name[i]) + " (" + Localization.Get("achievement_levelmax_title") + ")");
                GameUiController.MAchis_Sub[i].text = string.Format(Localization.Get("achievement_levelmax_subs"));
                GameUiController.MAchis_Gxt[i].text = string.Format(Localization.Get("achievement_levelmax_exp") + " (" + PlayerData.Usr_Achi.Exp[i] + ")");
            }

            if (PlayerData.Dat_Achievement.Open[i].Equals(0))
            {
                GameUiController.MAchis_Gau[i].value = 0;
            }
            else
            {
                // The float cast keeps the fraction: 3 of 10 gives 0.3, where integer division
                // would give 0. At top level this reads Count[i, Open], and the reward line below
                // reads Reward[i, Open], so both tables need that column too.
                GameUiController.MAchis_Gau[i].value = (float)PlayerData.Usr_Achi.Exp[i] / PlayerData.Dat_Achievement.Count[i, PlayerData.Usr_Achi.Level[i]];
            }

            GameUiController.MAchis_Cnt[i].text = "x" + PlayerData.Dat_Achievement.Reward[i, PlayerData.Usr_Achi.Level[i]];

            // A full gauge colors the row orange. The first full row also shows the menu badge,
            // which was hidden at the start of this pass.
            if (GameUiController.MAchis_Gau[i].value >= 1)
            {
                GameUiController.MAchis_Gac[i].color = new Color(244f / 255f, 145f / 255f, 2f / 255f);

                if (!badgeShown)
                {
                    badgeShown = true;

                    GameUiController.MMenu_New[1].SetActive(true);
                }
            }
            else
            {
                GameUiController.MAchis_Gac[i].color = new Color(0f, 161f / 255f, 175f / 255f);
            }

            rank += PlayerData.Usr_Achi.Level[i];
        }

        PlayerData.Rank = rank;

        // The bonus is half a percent per rank, shown with one decimal, so rank 7 reads 3.5%.
        GameUiController.MAchi_Bonus.text = string.Format("[ff6666]" + Localization.Get("rank") + " : [-]" 
            + PlayerData.Rank + " [sub][ff6666]/" + Localization.Get("bonus") + " : [-]" 
            + (PlayerData.Rank * 0.5f).ToString("0.0") + "%");
    }

    /// <summary>
    /// Adds j experience to achievement i and redraws every row.
    /// </summary>
    public static void Get_Achievement_Exp(int i, int j)
    {
        PlayerData.Usr_Achi.Exp[i] += j;

        Set_Achievement();
    }

    public void Click_Achievement_Level(int i)
    {
        SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);

        // Experience is checked before the top level, so a row at top level with experience below
        // Count[i, Level] shows the low-experience message.
        if (PlayerData.Usr_Achi.Exp[i] < PlayerData.Dat_Achievement.Count[i, PlayerData.Usr_Achi.Level[i]])
        {
            Click_Achievement_Level_Error(0);
        }
        else if (PlayerData.Usr_Achi.Level[i] >= PlayerData.Dat_Achievement.Open[i])
        {
            Click_Achievement_Level_Error(1);
        }
        else
        {
            // Hands the level-up to PlayerData without changing the level or the experience here.
            PlayerData.Data_Save(30, i, 0, "0");
        }
    }

    public static void Click_Achievement_Level_Error(int i)
    {
        // Any code other than 0 or 1 shows no message.
        switch (i)
        {
            case 0:
                Menu_Message.Message_Text("message_achievement_Explow");
                break;
            case 1:
                Menu_Message.Message_Text("message_achievement_levelover");
                break;
        }
    }

    public static void Click_Achievement_Level_Complete(int i, int j)
    {
        // The level is set to j as given, not increased by one, then every row is redrawn.
        PlayerData.Usr_Achi.Level[i] = j;

        Set_Achievement();

        Menu_Message.Message_Text("message_achievement_get");
    }

    public void Click_Social(int i)
    {
        SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);

        // Any index other than 0 or 1 does nothing beyond the click sound.
        switch (i)
        {
            case 0:
                PlayerData.AchievementGPGS();
                break;
            case 1:
                PlayerData.LeaderboardGPGS();
                break;
        }
    }

    private void Click_Sort(int i)
    {
        SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);

        Sorting = i;

        Set_Sort(i);
    }

    /// <summary>
    /// Highlights tab i and shows the rows that match it. Rows whose Open is 0 are never shown by
    /// any tab. An index above 2 highlights its tab but changes no rows.
    /// </summary>
    public static void Set_Sort(int i)
    {
        for (int j = 0; j < GameUiController.MAchi_Sorts.Length; j++)
        {
            GameUiController.MAchi_Sorts_BG[j].color = GameManager.Color_Sort[0];
        }

        GameUiController.MAchi_Sorts_BG[i].color = GameManager.Color_Sort[1];

        switch (i)
        {
            case 0:
                // The all tab only shows rows and never hides them, which undoes the hiding done
                // by the other two tabs.
                for (int j = 0; j < PlayerData.Dat_Limit.Achievement_Lim; j++)
                {
                    if (!PlayerData.Dat_Achievement.Open[j].Equals(0))
                    {
                        GameUiController.MAchis[j].SetActive(true);
                    }
                }
                break;
            case 1:
                // The in-progress tab shows rows below their top level and hides the rest.
                for (int j = 0; j < PlayerData.Dat_Limit.Achievement_Lim; j++)
                {
                    if (!PlayerData.Dat_Achievement.Open[j].Equals(0))
                    {
                        if (PlayerData.Usr_Achi.Level[j] < PlayerData.Dat_Achievement.Open[j])
                        {
                            GameUiController.MAchis[j].SetActive(true);
                        }
                        else
                        {
                            GameUiController.MAchis[j].SetActive(false);
                        }
                    }
                }
                break;
            case 2:
                // Only the completed tab springs the scroll view back to its start before showing
                // the rows that have reached their top level.
                SpringPanel.Begin(GameUiController.MAchi_Spring, new Vector3(0, 420), 8);

                for (int j = 0; j < PlayerData.Dat_Limit.Achievement_Lim; j++)
                {
                    if (!PlayerData.Dat_Achievement.Open[j].Equals(0))
                    {
                        if (PlayerData.Usr_Achi.Level[j].Equals(PlayerData.Dat_Achievement.Open[j]))
                        {
                            GameUiController.MAchis[j].SetActive(true);
                        }
                        else
                        {
                            GameUiController.MAchis[j].SetActive(false);
                        }
                    }
                }
                break;
        }

        // Re-laying the grid closes the spaces left by hidden rows.
        GameUiController.MAchi_Grid.Reposition();
    }
}
