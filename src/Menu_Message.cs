/*
 * Shows short pop-up notices one at a time from a queue held in GameUiController. MMess_Type keeps
 * the order and kind of each pending notice: 0 for a localized text and 1 for an item with a
 * count. The text or the id/count pair is kept in MMess0_List or MMess1_List, in matching order.
 * Each enqueue starts ShowMessage, but only the first running copy drains the queue, sliding each
 * panel in, holding it, sliding it out, and moving a pending-count badge alongside. Click_Close
 * drops everything but one pending entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Menu_Message : MonoBehaviour
{
    public static Menu_Message instance = null;
    public static bool Loaded = false;
    EventDelegate eventDelegate;
    static int Current;
    /// <summary>
    /// True while a ShowMessage loop is draining the queue, so that later calls return at once
    /// instead of showing notices on top of each other.
    /// </summary>
    static bool Showing;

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

    void _Start()
    {
        eventDelegate = new EventDelegate(this, "Click_Close");
        GameUiController.MMess_Count_Tri.onClick.Clear();
        GameUiController.MMess_Count_Tri.onClick.Add(eventDelegate);

        // The slide-out wait in ShowMessage uses this 0.4 s duration, so the tween and the hide
        // line up.
        for (int i = 0; i < GameUiController.MMess_TweenP.Length; i++)
        {
            GameUiController.MMess_TweenP[i].duration = 0.4f;
        }
        Showing = false;
        Loaded = true;
    }

    /// <summary>
    /// Requires instance to be set, meaning Start has run, because the coroutine is started on it.
    /// </summary>
    public static void Message_Text(string str)
    {
        GameUiController.MMess_Type.Add(0);
        GameUiController.MMess0_List.Add(Localization.Get(str));
        instance.StartCoroutine("ShowMessage");
    }

    /// <summary>
    /// i is the item id and j the count; both go into one small list so the pair leaves the queue
    /// together.
    /// </summary>
    public static void Message_Item(int i, int j)
    {
        GameUiController.MMess_Type.Add(1);
        GameUiController.MMess1_List.Add(new List<int>());
        GameUiController.MMess1_List[GameUiController.MMess1_List.Count - 1].Add(i);
        GameUiController.MMess1_List[GameUiController.MMess1_List.Count - 1].Add(j);
        instance.StartCoroutine("ShowMessage");
    }
    IEnumerator ShowMessage()
    {
        // A second copy started while one is already showing exits at once, because the running
        // loop will reach the newly queued entry.
        if (!Showing)
        {
            for (;;)
            {
                if (GameUiController.MMess_Type.Count > 0 && GameUiController.MMess_Type != null)
                {
                    Showing = true;

                    // The type is read first, because it decides which side list holds this
                    // entry's payload; each branch removes from the type queue and from its own
                    // list so the lists stay aligned.
                    Current = GameUiController.MMess_Type[0];
                    GameUiController._MMess.SetActive(true);
                    if (Current.Equals(0))
                    {
                        GameUiController.MMess0_Text.text = GameUiController.MMess0_List[0].ToString();
                        GameUiController.MMess0_List.RemoveAt(0);
                        GameUiController.MMess_Type.RemoveAt(0);

                        GameUiController.MMesses[0].SetActive(true);

                        // The text panel slides down from y 100 to its rest position at 0.
                        GameUiController.MMess_TweenP[0].from = new Vector2(0f, 100f);
                        GameUiController.MMess_TweenP[0].to = new Vector2(0f, 0f);
                        GameUiController.MMess_TweenP[0].ResetToBeginning();
                        GameUiController.MMess_TweenP[0].Play(true);
                    }
                    else if (Current.Equals(1))
                    {
                        // Same id rule as the mail list: 1000 and up is an avatar sprite with the
                        // item caption, and lower ids index the costume files with the costume
                        // caption.
                        if (GameUiController.MMess1_List[0][0] >= 1000)
                        {
                            GameUiController.MMess1_Icon.spriteName = "Avt_" + GameUiController.MMess1_List[0][0].ToString();
                            GameUiController.MMess1_Count.text = "x" + GameUiController.MMess1_List[0][1].ToString();
                            GameUiController.MMess1_Text.text = Localization.Get("message_mail_item");
                        }
                        else
                        {
                            GameUiController.MMess1_Icon.spriteName = PlayerData.Dat_Costume.File[GameUiController.MMess1_List[0][0]];
                            GameUiController.MMess1_Count.text = "x" + GameUiController.MMess1_List[0][1].ToString();
                            GameUiController.MMess1_Text.text = Localization.Get("message_mail_costume");
                        }

                        GameUiController.MMess1_List[0].Clear();
                        GameUiController.MMess1_List.RemoveAt(0);
                        GameUiController.MMess_Type.RemoveAt(0);

                        GameUiController.MMesses[1].SetActive(true);

                        // The item panel slides from y 125 to -25, lower than the text panel, so
                        // the count badge below targets y -50 for this kind.
                        GameUiController.MMess_TweenP[1].from = new Vector2(0f, 125f);
                        GameUiController.MMess_TweenP[1].to = new Vector2(0f, -25f);
                        GameUiController.MMess_TweenP[1].ResetToBeginning();
                        GameUiController.MMess_TweenP[1].Play(true);
                    }

                    // When more notices are waiting, the badge shows how many and drops in beside
                    // the panel, and the hold is shortened to 1.2 s instead of 1.6 s. Each notice
                    // therefore takes 1.6 s or 2.0 s including the 0.4 s slide-out.
                    if (GameUiController.MMess_Type.Count >= 1 && GameUiController.MMess_Type != null)
                    {
                        GameUiController.MMess_Count.SetActive(true);
                        GameUiController.MMess_Count_Text.text = GameUiController.MMess_Type.Count.ToString();
                        if (Current.Equals(0))
                        {
                            GameUiController.MMess_Count_TweenP.to = new Vector2(315f, 0f);
                        }
                        else if (Current.Equals(1))
                        {
                            GameUiController.MMess_Count_TweenP.to = new Vector2(315f, -50f);
                        }
                        GameUiController.MMess_Count.transform.localPosition = new Vector2(315f, 100f);
                        GameUiController.MMess_Count_TweenP.from = new Vector2(315f, 100f);
                        GameUiController.MMess_Count_TweenP.ResetToBeginning();
                        GameUiController.MMess_Count_TweenP.Play(true);
                        yield return new WaitForSeconds(1.2f);
                    }
                    else
                    {
                        GameUiController.MMess_Count.SetActive(false);
                        yield return new WaitForSeconds(1.6f);
                    }

                    // The slide-out reverses the panel's slide-in, and the badge rises from where
                    // it stopped back to y 100.
                    if (Current.Equals(0))
                    {
                        GameUiController.MMess_Count_TweenP.from = new Vector2(315f, 0f);
                        GameUiController.MMess_TweenP[0].from = new Vector2(0f, 0f);
                        GameUiController.MMess_TweenP[0].to = new Vector2(0f, 100f);
                        GameUiController.MMess_TweenP[0].ResetToBeginning();
                        GameUiController.MMess_TweenP[0].Play(true);
                    }
                    else if (Current.Equals(1))
                    {
                        GameUiController.MMess_Count_TweenP.from = new Vector2(315f, -50f);
                        GameUiController.MMess_TweenP[1].from = new Vector2(0f, -25f);
                        GameUiController.MMess_TweenP[1].to = new Vector2(0f, 125f);
                        GameUiController.MMess_TweenP[1].ResetToBeginning();
                        GameUiController.MMess_TweenP[1].Play(true);
                    }

                    GameUiController.MMess_Count_TweenP.to = new Vector2(315f, 100f);
                    GameUiController.MMess_Count_TweenP.ResetToBeginning();
                    GameUiController.MMess_Count_TweenP.Play(true);

                    // Waits one slide duration (0.4 s from _Start) before hiding both panels and
                    // the container.
                    yield return new WaitForSeconds(GameUiController.MMess_TweenP[0].duration);

                    GameUiController.MMesses[0].SetActive(false);
                    GameUiController.MMesses[1].SetActive(false);
                    GameUiController._MMess.SetActive(false);

                    // Cleared before looping, so the next pass either shows the following entry or
                    // finds the queue empty and ends.
                    Showing = false;
                }
                else
                {
                    yield break;
                }
            }
        }
    }

    void Click_Close()
    {
        // Leaves exactly one entry pending so the running loop still shows one more notice; each
        // dropped entry is removed from the side list its type points to, keeping the parallel
        // lists in step.
        GameUiController.MMess_Count_Text.text = "1";
        while (GameUiController.MMess_Type.Count > 1)
        {
            if (GameUiController.MMess_Type[0].Equals(0))
            {
                GameUiController.MMess0_List.RemoveAt(0);
            }
            else if (GameUiController.MMess_Type[0].Equals(1))
            {
                GameUiController.MMess1_List[0].Clear();
                GameUiController.MMess1_List.RemoveAt(0);
            }
            GameUiController.MMess_Type.RemoveAt(0);
        }
    }
}
