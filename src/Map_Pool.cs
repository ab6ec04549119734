/*
 * Builds the endless column of floors the player climbs by reusing a fixed ring of pooled floor
 * objects. GameStart resets every pooled slot and the meter grids, then starts _Floor_Create. That
 * coroutine fills one slot per frame with a floor type chosen by fixed rules and weighted rolls,
 * stores the type in Pool_Int[slot][1], and passes the slot to Floor_Anim, which shows the
 * matching children and slides the floor in from one side. Floor_Change later turns gaps into
 * plain floors. All of this state is static and shared with GameManager and GameUiController:
 * F_Count and F_Meter mark the next slot and meter to build, and J_Count and J_Meter mark the
 * player's.
 */
using System.Collections;
using UnityEngine;

public class Map_Pool : MonoBehaviour
{
    /// <summary>
    /// Set in Start. The static Floor_Create starts its coroutine on this object, so it needs Start
    /// to have run first.
    /// </summary>
    public static Map_Pool instance = null;

    /// <summary>
    /// Set once GameUiController has finished loading, and cleared when this object is disabled.
    /// </summary>
    public static bool Loaded = false;

    /// <summary>
    /// Roll results shared across methods. Floor_Anim overwrites random, so _Floor_Create reads its
    /// own roll before it calls Floor_Anim.
    /// </summary>
    private static int random;
    private static int random2;
    private static int random3;

    /// <summary>
    /// prev_F is the ring slot just before the one being built. slot and meter are scratch values
    /// that Floor_Change and Floor_Anim both overwrite.
    /// </summary>
    private static int prev_F;
    private static int slot;
    private static int meter;

    /// <summary>
    /// True while _Floor_Create is running, and false once it reaches its stop condition.
    /// </summary>
    public static bool Pooling = false;

    private void Start()
    {
        instance = this;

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
            // The pooled floor arrays belong to GameUiController, so nothing starts until it
            // reports that it has loaded. The check runs again at the end of every frame.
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
        Loaded = true;
    }

    public static void GameStart()
    {
        // Resets every pooled slot: all three children are hidden and each position tween is
        // zeroed and given the speed and delay of the current game.
        for (int i = 0; i < GameUiController.ChildCount_InFloor; i++)
        {
            GameUiController.Pool_Floor[0][0].transform.localPosition = Vector2.zero;

            GameUiController.Pool_Floor[i][0].SetActive(false);
            GameUiController.Pool_Floor[i][1].SetActive(false);
            GameUiController.Pool_Floor[i][2].SetActive(false);

            GameUiController.Pool_TweenP[i].from = Vector2.zero;
            GameUiController.Pool_TweenP[i].to = Vector2.zero;
            GameUiController.Pool_TweenP[i].duration = GameManager.Tw_FSpeed;
            GameUiController.Pool_TweenP[i].delay = GameManager.Tw_FDelay;
        }

        GameManager.Meter_Int = 0;

        GameUiController.InMap_TweenS.enabled = false;

        // Negative heights make each grid lay its rows upward. Grid 0 places rows one floor apart
        // and grid 1 places them ten floors apart, matching the ten-meter label steps in
        // _Floor_Create.
        GameUiController.Meter_Grid[0].cellHeight = -GameManager.Floor_Interval[PlayerData.Usr_Para.Gamemode];
        GameUiController.Meter_Grid[1].cellHeight = -GameManager.Floor_Interval[PlayerData.Usr_Para.Gamemode] * 10;

        GameUiController.Meter_Grid[0].Reposition();
        GameUiController.Meter_Grid[1].Reposition();

        // Builds the opening run of floors with the normal stop distance.
        Floor_Create(false);
    }

    public static void Floor_Create(bool Item0)
    {
        instance.StartCoroutine(instance._Floor_Create(Item0));
    }

    /// <summary>
    /// Builds one floor per frame from F_Count and F_Meter until the built meter runs far enough
    /// ahead of the player.
    /// </summary>
    private IEnumerator _Floor_Create(bool Item0)
    {
        Pooling = true;

        while (true)
        {
            // F_Count is a ring index into the pool. With 30 slots, a count of 31 wraps to 1.
            // It is wrapped before every branch, so the fixed floors are in range too.
            if (GameManager.F_Count >= GameUiController.ChildCount_InFloor)
            {
                GameManager.F_Count -= GameUiController.ChildCount_InFloor;
            }

            // Meters 0 to 5 and meter 150 get a plain floor with no roll, and the chance counters
            // are not raised for them.
            if (GameManager.F_Meter >= 0 && GameManager.F_Meter <= 5)
            {
                GameUiController.Pool_Int[GameManager.F_Count][1] = 1;

                GameUiController.Pool_Floor[GameManager.F_Count][0].SetActive(true);
                GameUiController.Pool_Floor[GameManager.F_Count][1].SetActive(false);
                GameUiController.Pool_Floor[GameManager.F_Count][2].SetActive(false);

                Floor_Anim(false, false, GameManager.F_Count);
            }
            else if (GameManager.F_Meter.Equals(150))
            {
                GameUiController.Pool_Int[GameManager.F_Count][1] = 1;

                GameUiController.Pool_Floor[GameManager.F_Count][0].SetActive(true);
                GameUiController.Pool_Floor[GameManager.F_Count][1].SetActive(false);
                GameUiController.Pool_Floor[GameManager.F_Count][2].SetActive(false);

                Floor_Anim(false, false, GameManager.F_Count);
            }
            else
            {
                // Integer Random.Range excludes its maximum, so both rolls fall in 1 to 99.
                random = Random.Range(1, 100);
            	random2 = Random.Range(1, 100);

                // The slot before slot 0 is the last slot of the ring, for example 29 with 30
                // slots.
                if (GameManager.F_Count.Equals(0))
                {
                    prev_F = GameUiController.ChildCount_InFloor - 1;
                }
                else
                {
                    prev_F = GameManager.F_Count - 1;
                }

                // The branches form a priority chain in which each counter acts as a threshold for
                // random2. A counter of 20 passes the 19 rolls from 1 to 19 out of 99. Each branch
                // that fires resets its own counter to 0.
                if (random2 < GameManager.M2_Count)
                {
                    // A second roll picks type 13 and also resets C_Count when it falls under
                    // C_Count; otherwise the floor is type 12. M2_Count is reset in both cases.
                    random3 = Random.Range(1, 100);

                    if (random3 < GameManager.C_Count)
                    {
                        GameUiController.Pool_Int[GameManager.F_Count][1] = 13;
                        GameManager.C_Count = 0;
                    }
                    else
                    {
                        GameUiController.Pool_Int[GameManager.F_Count][1] = 12;
                    }

                    GameManager.M2_Count = 0;
                }
                else if (random2 < GameManager.R_Count && GameUiController.Pool_Int[prev_F][1] > 0 && GameManager.J_Meter >= 50)
                {
                    random3 = Random.Range(0, GameManager.R_List.Count);

                    GameUiController.Pool_Int[GameManager.F_Count][1] = 3 + GameManager.R_List[random3];

                    GameManager.R_Count = 0;
                }
                else if (random2 < GameManager.C_Count)
                {
                    GameUiController.Pool_Int[GameManager.F_Count][1] = 2;
                    GameManager.C_Count = 0;
                }
                else if (random >= 65 || (GameUiController.Pool_Int[prev_F][1].Equals(0) || GameUiController.Pool_Int[prev_F][1] > 2))
                {
                    GameUiController.Pool_Int[GameManager.F_Count][1] = 1;

                    // The counters grow only after a plain floor or a gap, so a run of those
                    // raises the chance of every special type.
                    Floor_CountUp();
                }
                else
                {
                    GameUiController.Pool_Int[GameManager.F_Count][1] = 0;

                    Floor_CountUp();
                }

                Floor_Anim(false, false, GameManager.F_Count);
            }

        	// Floor_Anim read F_Meter before this increment, so the floor was placed at the meter
        	// it was built for.
        	GameManager.F_Meter++;
            GameManager.F_Count++;

            // Moves the meter strip up ten floors and relabels it at most once per frame. With
            // Meter_Int at 0, label i reads i*10 - 10, giving -10m, 0m, 10m and so on, and
            // Meter_Int becomes 10.
            if (GameManager.J_Meter >= GameManager.Meter_Int)
            {
                GameUiController._InMeter.transform.localPosition = new Vector2(0, GameUiController._InMeter.transform.localPosition.y + GameManager.Floor_Interval[PlayerData.Usr_Para.Gamemode] * 10);

                for (int i = 0; i < GameUiController.ChildCount_Meter_Label; i++)
                {
                    GameUiController.Meter_Label[i].text = (-10 + (GameManager.Meter_Int + i * 10)).ToString() + "m";
                }

                GameManager.Meter_Int += 10;
            }

            // Normal building stops once F_Meter passes J_Meter + 18 - F_Limit. With J_Meter 0 and
            // F_Limit 0, it stops after meter 18 is built. With Item0 set, it stops after J_Meter
            // + 10.
            if (!Item0)
            {
                if (GameManager.F_Meter > GameManager.J_Meter + (18 - GameManager.F_Limit))
                {
                    Pooling = false;
                    yield break;
                }
            }
            else if (GameManager.F_Meter > GameManager.J_Meter + 10)
            {
                Pooling = false;
                yield break;
            }

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Turns gaps into plain floors over i consecutive slots. The run starts at the player's slot
    /// when crt is true, and at the next slot to be built otherwise.
    /// </summary>
    public static void Floor_Change(bool crt, int i)
    {
        for (int j = 0; j < i; j++)
        {
            if (crt)
            {
                slot = GameManager.J_Count + j;
            }
            else
            {
                slot = GameManager.F_Count + j;
            }

            // A single subtraction wraps the index, so the start slot plus j must stay below twice
            // the pool size.
            if (slot >= GameUiController.ChildCount_InFloor)
            {
                slot -= GameUiController.ChildCount_InFloor;
            }

            // Types 0 and 11 both become plain floors. They are redrawn with drop0 set, which
            // gives them the BG_Bottom_1 base sprite.
            if (GameUiController.Pool_Int[slot][1].Equals(0) || GameUiController.Pool_Int[slot][1].Equals(11))
            {
                GameUiController.Pool_Int[slot][1] = 1;

                // Floor_Anim counts from the player's slot and meter, so a start at the next slot to
                // be built is passed as its distance ahead of the player.
                Floor_Anim(true, true, crt ? j : GameManager.F_Meter - GameManager.J_Meter + j);
            }
        }
    }

    /// <summary>
    /// Raises the carrot, drop and child-2 chances after each plain floor or gap, each up to its
    /// maximum.
    /// </summary>
    public static void Floor_CountUp()
    {
        // Each counter is raised by its step and capped. For example, C_Count 18 with a step of 5
        // and a maximum of 20 becomes 20.
        GameManager.C_Count += GameManager.C_Plus;
        GameManager.C_Count = Mathf.Min(GameManager.C_Count, GameManager.C_Max);

        GameManager.R_Count += GameManager.R_Plus;
        GameManager.R_Count = Mathf.Min(GameManager.R_Count, GameManager.R_Max);

        GameManager.M2_Count += GameManager.M2_Plus;
        GameManager.M2_Count = Mathf.Min(GameManager.M2_Count, GameManager.M2_Max);
    }

    /// <summary>
    /// Redraws one pooled slot from its stored type. With item0 set, i is an offset from the
    /// player's slot and meter; otherwise i is the slot itself, placed at F_Meter.
    /// </summary>
    public static void Floor_Anim(bool item0, bool drop0, int i)
    {
        int m;

        if (item0)
        {
            meter = GameManager.J_Meter + i;
            slot = GameManager.J_Count + i;

            if (slot >= GameUiController.ChildCount_InFloor)
            {
                slot -= GameUiController.ChildCount_InFloor;
            }

            m = slot;
        }
        else
        {
            meter = GameManager.F_Meter;
            m = i;
        }

        // drop0 selects the base sprite. Only Floor_Change passes true.
        if (drop0)
        {
            GameUiController.Pool_Sprite[m][0].spriteName = "BG_Bottom_1";
        }
        else
        {
            GameUiController.Pool_Sprite[m][0].spriteName = "BG_Bottom_0";
        }

        // Type 13 shows all three children with the carrot icon, 12 shows children 0 and 2, 3 to 9
        // show a drop icon, 2 shows the carrot icon, and 1 shows only the floor itself.
        if (GameUiController.Pool_Int[m][1].Equals(13))
        {
            GameUiController.Pool_Floor[m][0].SetActive(true);
            GameUiController.Pool_Floor[m][1].SetActive(true);
            GameUiController.Pool_Floor[m][2].SetActive(true);
            GameUiController.Pool_Sprite[m][1].alpha = 1;
            GameUiController.Pool_Sprite[m][1].spriteName = "Icon_Carrot";
        }
        else if (GameUiController.Pool_Int[m][1].Equals(12))
        {
            GameUiController.Pool_Floor[m][0].SetActive(true);
            GameUiController.Pool_Floor[m][1].SetActive(false);
            GameUiController.Pool_Floor[m][2].SetActive(true);
        }
        else if (GameUiController.Pool_Int[m][1] >= 3 && GameUiController.Pool_Int[m][1] < 10)
        {
            GameUiController.Pool_Floor[m][0].SetActive(true);
            GameUiController.Pool_Floor[m][1].SetActive(true);
            GameUiController.Pool_Floor[m][2].SetActive(false);
            GameUiController.Pool_Sprite[m][1].alpha = 1;
            GameUiController.Pool_Sprite[m][1].spriteName = GameUiController.Pool_DropName[GameUiController.Pool_Int[m][1] - 3];
        }
        else if (GameUiController.Pool_Int[m][1].Equals(2))
        {
            GameUiController.Pool_Floor[m][0].SetActive(true);
            GameUiController.Pool_Floor[m][1].SetActive(true);
            GameUiController.Pool_Floor[m][2].SetActive(false);
            GameUiController.Pool_Sprite[m][1].alpha = 1;
            GameUiController.Pool_Sprite[m][1].spriteName = "Icon_Carrot";
        }
        else if (GameUiController.Pool_Int[m][1].Equals(1))
        {
            GameUiController.Pool_Floor[m][0].SetActive(true);
            GameUiController.Pool_Floor[m][1].SetActive(false);
            GameUiController.Pool_Floor[m][2].SetActive(false);
        }
        else
        {
            // Any other type, including gaps (0) and type 11, hides all three children.
            GameUiController.Pool_Floor[m][0].SetActive(false);
            GameUiController.Pool_Floor[m][1].SetActive(false);
            GameUiController.Pool_Floor[m][2].SetActive(false);
        }

        // Each floor with a positive type starts 600 units to the left or right, picked by a
        // 0-or-1 roll, at a height of meter times the mode's floor interval, then tweens to x 0.
        // At meter 7 with an interval of 100, it slides from (600, 700) or (-600, 700) to (0,
        // 700).
        if (GameUiController.Pool_Int[m][1] > 0)
        {
            random = Random.Range(0, 2);

            if (random.Equals(0))
            {
                GameUiController.Pool_Floor[m][0].transform.localPosition = new Vector2(600, meter * GameManager.Floor_Interval[PlayerData.Usr_Para.Gamemode]);
            }
            else
            {
                GameUiController.Pool_Floor[m][0].transform.localPosition = new Vector2(-600, meter * GameManager.Floor_Interval[PlayerData.Usr_Para.Gamemode]);
            }

            GameUiController.Pool_TweenP[m].from = GameUiController.Pool_Floor[m][0].transform.localPosition;
            GameUiController.Pool_TweenP[m].to = new Vector2(0, GameUiController.Pool_Floor[m][0].transform.localPosition.y);
            GameUiController.Pool_TweenP[m].ResetToBeginning();
            GameUiController.Pool_TweenP[m].Play(true);
        }
    }
}
