/*
 * Drives the startup screen: waits for PlayerData to report it has loaded, wires the login,
 * language and popup buttons, then steps a progress bar through a fixed count of stages before
 * loading the next scene. Each _Load call performs one stage and advances a shared static counter.
 * Stage 0 requests notices, stage 1 replays the saved login choice or shows the login screen, and
 * each later stage asks PlayerData for data once. Static fields let the static entry points reach
 * the single instance's UI, and the bar moves only as often as Load is called.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Scene_Loading : MonoBehaviour
{
    /// <summary>
    /// Set in Start; the static popup, login and Load methods route through it, so Start must have
    /// run first.
    /// </summary>
    public static Scene_Loading instance;
    /// <summary>
    /// Shared scratch slot; each assignment is a new EventDelegate, so triggers already holding an
    /// earlier one keep their own.
    /// </summary>
    private static EventDelegate eventDelegate;
    private AsyncOperation asyncLoad;
    public Transform Panel_Loading;
    /// <summary>
    /// Static so the static Popup_* and Login_Failed methods can reach them; _Start fills them from
    /// fixed child indexes of Panel_Loading.
    /// </summary>
    private static Transform Group_Login, Group_Loading, Group_Language, Group_Popup;
    private static GameObject _Login, _Loading, _Language;
    private static UIEventTrigger[] Login_Tri, Language_Tri;
    private static UIProgressBar Loading_Bar;
    private static UILabel Loading_Subs, Popup_Subs;
    public static GameObject _Popup;
    private static UIEventTrigger Popup_Tri;
    /// <summary>
    /// Load_Current is the stage about to run and Load_Max the stage count; reaching Load_Max
    /// starts the scene load.
    /// </summary>
    public static int Load_Current, Load_Max;
    /// <summary>
    /// Per-stage guards: slots 0 and 1 belong to stages 0 and 1, slot 2 is shared by every later
    /// stage, so each request is sent once.
    /// </summary>
    public static bool[] Load_Ing;
    void Start()
    {
        instance = this;
        StartCoroutine("Loading");
    }
    /// <summary>
    /// Checks PlayerData.Loaded at each end of frame, calls _Start once when it is true, then ends.
    /// </summary>
    IEnumerator Loading()
    {
        while (true)
        {
            if (PlayerData.Loaded)
            {
                _Start();
                yield break;
            }
            yield return new WaitForEndOfFrame();
        }
    }
    void _Start()
    {
        // Child 2 is the login group, 3 the language group, 4 the loading group and 5 the popup;
        // reordering these children breaks the lookups.
        Group_Login = Panel_Loading.GetChild(2).transform;
        _Login = Group_Login.gameObject;
        Login_Tri = new UIEventTrigger[2];
        for (int i = 0; i < 2; i++)
        {
            // Each button gets its own delegate carrying its index, so Click_Login receives 0 or
            // 1; clearing first leaves one handler per trigger.
            eventDelegate = new EventDelegate(this, "Click_Login");
            eventDelegate.parameters[0] = new EventDelegate.Parameter(i);
            Login_Tri[i] = Group_Login.GetChild(i).GetComponent<UIEventTrigger>();
            Login_Tri[i].onClick.Clear();
            Login_Tri[i].onClick.Add(eventDelegate);
        }
        Group_Language = Panel_Loading.GetChild(3).transform;
        _Language = Group_Language.gameObject;
        // One language button per child, so child order defines the index Click_Language receives.
        Language_Tri = new UIEventTrigger[Group_Language.childCount];
        for (int i = 0; i < Language_Tri.Length; i++)
        {
            eventDelegate = new EventDelegate(this, "Click_Language");
            eventDelegate.parameters[0] = new EventDelegate.Parameter(i);
            Language_Tri[i] = Group_Language.GetChild(i).GetComponent<UIEventTrigger>();
            Language_Tri[i].onClick.Clear();
            Language_Tri[i].onClick.Add(eventDelegate);
        }
        Group_Loading = Panel_Loading.GetChild(4).transform;
        _Loading = Group_Loading.gameObject;
        Loading_Bar = Group_Loading.GetComponent<UIProgressBar>();
        Loading_Subs = Group_Loading.GetChild(3).GetComponent<UILabel>();
        Group_Popup = Panel_Loading.GetChild(5).transform;
        _Popup = Group_Popup.gameObject;
        Popup_Subs = Group_Popup.GetChild(3).GetChild(1).GetComponent<UILabel>();
        Popup_Tri = Group_Popup.GetChild(2).GetComponent<UIEventTrigger>();
        _Popup.SetActive(false);
        // A missing key reads as 0, so the first launch uses Korean; any stored value other than 1
        // also falls back to Korean.
        switch (PlayerPrefs.GetInt("Setting_Language"))
        {
            case 0: Localization.language = "Korean"; break;
            case 1: Localization.language = "English"; break;
            default: Localization.language = "Korean"; break;
        }
        Clear();
        _Loading.SetActive(true);
        _Login.SetActive(false);
        _Language.SetActive(false);
        StartCoroutine("_Load");
    }
    void Clear()
    {
        Load_Current = 0;
        // Seventeen stages: 0 and 1 each have their own case, while 2 through 16 all take the
        // default branch.
        Load_Max = 17;
        Load_Ing = new bool[3];
    }
    public static void Popup_Update()
    {
        Popup_Subs.text = Localization.Get("notice_update");
        eventDelegate = new EventDelegate(instance, "Click_Popup");
        eventDelegate.parameters[0] = new EventDelegate.Parameter(0);
        Popup_Tri.onClick.Clear();
        Popup_Tri.onClick.Add(eventDelegate);
        _Popup.SetActive(true);
    }
    public static void Popup_Server()
    {
        Popup_Subs.text = Localization.Get("notice_server");
        eventDelegate = new EventDelegate(instance, "Click_Popup");
        eventDelegate.parameters[0] = new EventDelegate.Parameter(1);
        Popup_Tri.onClick.Clear();
        Popup_Tri.onClick.Add(eventDelegate);
        _Popup.SetActive(true);
    }
    public static void Popup_Error(string str)
    {
        // The color tag sets off the appended error text; parameter 2 sends the close button to
        // Login_Failed.
        Popup_Subs.text = Localization.Get("notice_error") + "[ffff00]" + str;
        eventDelegate = new EventDelegate(instance, "Click_Popup");
        eventDelegate.parameters[0] = new EventDelegate.Parameter(2);
        Popup_Tri.onClick.Clear();
        Popup_Tri.onClick.Add(eventDelegate);
        _Popup.SetActive(true);
    }
    public static void Popup_Banned(string why, string time)
    {
        // Each label is shown in the tagged color, and [-] resets the color before the ban time or
        // reason. Like Popup_Error, it binds parameter 2.
        Popup_Subs.text = Localization.Get("notice_banned0") + "\n[ffff00]" + Localization.Get("notice_banned1") + "[-]" + time + "\n[ffff00]" + Localization.Get("notice_banned2") + "[-]" + why;
        eventDelegate = new EventDelegate(instance, "Click_Popup");
        eventDelegate.parameters[0] = new EventDelegate.Parameter(2);
        Popup_Tri.onClick.Clear();
        Popup_Tri.onClick.Add(eventDelegate);
        _Popup.SetActive(true);
    }
    /// <summary>
    /// Hides the popup, then acts on the parameter bound by the Popup_* method: 0 opens the store
    /// page and quits, 1 opens an external page and quits, 2 returns to the login screen.
    /// </summary>
    void Click_Popup(int i)
    {
        _Popup.SetActive(false);
        switch (i)
        {
            default: break;
            case 0:
                Application.OpenURL("market://details?id=com.example.game");
                Application.Quit();
                break;
            case 1:
                Application.OpenURL("https://www.facebook.com/examplegame");
                Application.Quit();
                break;
            case 2:
                Login_Failed();
                break;
        }
    }
    /// <summary>
    /// An unrecognized index leaves the current language unchanged but is still saved, and _Start
    /// later reads it back as Korean.
    /// </summary>
    void Click_Language(int i)
    {
        switch (i)
        {
            default: break;
            case 0: Localization.language = "Korean"; break;
            case 1: Localization.language = "English"; break;
        }
        PlayerPrefs.SetInt("Setting_Language", i);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Stores Sign 1 for button 0 and 5 for button 1, so stage 1 on a later launch replays the same
    /// login without showing the buttons.
    /// </summary>
    void Click_Login(int i)
    {
        _Loading.SetActive(true);
        _Login.SetActive(false);
        _Language.SetActive(false);
        switch (i)
        {
            default: break;
            case 0: PlayerPrefs.SetInt("Sign", 1); break;
            case 1: PlayerPrefs.SetInt("Sign", 5); break;
        }
        PlayerPrefs.Save();
        PlayerData.Login(i);
    }
    public static void Login_Failed()
    {
        // Clearing Sign makes the next stage 1 show the login screen instead of retrying
        // automatically.
        PlayerPrefs.SetInt("Sign", 0);
        PlayerPrefs.Save();
        // Stops any pending stage or scene load on both objects before the login screen is shown
        // again.
        PlayerData.instance.StopAllCoroutines();
        instance.StopAllCoroutines();
        _Loading.SetActive(false);
        _Login.SetActive(true);
        _Language.SetActive(true);
    }
    /// <summary>
    /// Runs one more stage; each call advances Load_Current by exactly one.
    /// </summary>
    public static void Load()
    {
        instance.StartCoroutine("_Load");
    }
    /// <summary>
    /// Runs the stage named by Load_Current, then advances the counter and the bar. It never yields
    /// a value, so the whole stage completes within the StartCoroutine call.
    /// </summary>
    IEnumerator _Load()
    {
        Debug.Log("Loading : " + Load_Current + " / " + Load_Max);
        switch (Load_Current)
        {
            case 0:
                {
                    // The flag stops a second run of this stage from requesting the notices again.
                    if (!Load_Ing[Load_Current])
                    {
                        Loading_Subs.text = Localization.Get("loading_notice");
                        Load_Ing[Load_Current] = true;
                        PlayerData.LoadNotice();
                    }
                }
                break;
            case 1:
                {
                    if (!Load_Ing[Load_Current])
                    {
                        Loading_Subs.text = Localization.Get("loading");
                        Load_Ing[Load_Current] = true;
                        Debug.Log("Login : " + PlayerPrefs.GetInt("Sign"));
                        // Sign holds the last login choice: 1 replays button 0, 5 and 6 replay
                        // button 1, and 0 or any other value shows the login and language screens.
                        // Click_Login then stores 5 even when Sign was 6.
                        switch (PlayerPrefs.GetInt("Sign"))
                        {
                            default:
                            case 0:
                                _Loading.SetActive(false);
                                _Login.SetActive(true);
                                _Language.SetActive(true);
                                break;
                            case 1: Click_Login(0); break;
                            case 5: Click_Login(1); break;
                            case 6: Click_Login(1); break;
                        }
                    }
                }
                break;
            // Stages 2 onward share slot 2, so Data_Load(-1) is sent once and the remaining calls
            // only advance the bar.
            default:
                if (!Load_Ing[2])
                {
                    Load_Ing[2] = true;
                    PlayerData.Data_Load(-1);
                }
                break;
        }
        // The counter advances even when stage 1 only showed the login screen, so the next Load
        // call runs stage 2. For example, after the first call the bar is 1/17, about 0.06.
        Load_Current++;
        Loading_Bar.value = (float)Load_Current / Load_Max;
        // Exact equality: the scene loads once, when the seventeenth call finishes, and further
        // calls push the counter past Load_Max without loading again.
        if (Load_Current.Equals(Load_Max))
        {
            Loading_Subs.text = Localization.Get("loading_game");
            StartCoroutine(_LoadScene(1));
        }
        yield break;
    }
    /// <summary>
    /// Loads build index 1 asynchronously; the coroutine ends when the AsyncOperation completes.
    /// </summary>
    IEnumerator _LoadScene(int i)
    {
        asyncLoad = SceneManager.LoadSceneAsync(i);
        yield return asyncLoad;
    }
}
