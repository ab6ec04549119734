/*
 * Runs the play loop of a climbing game on a ring of pooled floor slots. A jump trigger moves
 * InCrt up one or more slots by tween, and jump_End handles the landing: it scores, applies the
 * slot's pickup and pushes the InEnd objects back, or starts GameOver when the slot is empty.
 * During play, ScoreGauge drains the score multiplier bar and _Update advances the chasing InEnd
 * objects for the chosen Gamemode: a steady climb in mode 0, or a timed shark cycle (Shark_Atk0,
 * then Shark_Atk1) in mode 1. State lives in static fields here and in GameManager and
 * GameUiController. _Start must have run (Loaded true) before GameStart, Revive or any other
 * static entry point uses instance.
 */
using UnityEngine;
using System;
using System.Collections;

public class Map_Play : MonoBehaviour
{

	/// <summary>
	/// Set in _Start, not Awake, so it stays null until GameUiController.Loaded has been seen;
	/// every static method here dereferences it.
	/// </summary>
	public static Map_Play instance = null;
	
	public static bool Loaded = false;
	
	private static float Hardness;
	/// <summary>
	/// Ring slot just below J_Count, set by Jump and _Jump_Super and checked by jump_End for a
	/// coin. After a two-floor jump it is the skipped slot; after a one-floor jump it is the slot
	/// jumped from, which jump_End already reset to type 1 on that earlier landing.
	/// </summary>
	private static int Prev_J;
	private static int random;
	private static int random2;
	private static int random3;
	
	/// <summary>
	/// Scratch holder for the EventDelegate being built; each registration creates a new one, so
	/// earlier listeners keep their own parameters.
	/// </summary>
	private static EventDelegate Act;
	
	/// <summary>
	/// Input gate: cleared when a jump, super jump, fall or GameOver begins, and set again by
	/// _Start, GameStart and a successful jump_End. ScoreGauge's decay and _Update's slot-object
	/// check only act while it is true, that is while InCrt stands on a floor.
	/// </summary>
	private static bool canJump;
	
	/// <summary>
	/// Seconds between ScoreGauge ticks, set in GameStart to 0.03 + 0.03*Stat[3]; a larger Stat[3]
	/// slows the decay, e.g. Stat[3] 0.5 gives 0.045 s per point.
	/// </summary>
	private static float ScoreTime;
	
	void Start()
	{
		// Started by name and polled each frame until GameUiController.Loaded is true, because
		// _Start reads GameUiController's arrays.
		StartCoroutine("Loading");
	}
	
	void OnDisable()
	{
		Loaded = false;
	}
	
	IEnumerator Loading()
	{
		while(true)
		{
			if(GameUiController.Loaded)
			{
				_Start();
				break;
			}
			
			yield return new WaitForEndOfFrame();
		}
	}
	
	void _Start()
	{
		Map_Play.instance = this;
		// Trigger index i jumps i+1 floors, so trigger 0 is a one-floor jump; each trigger gets
		// its own delegate because the parameter is stored inside it.
		for(int i = 0; i<GameUiController.IJump_Tri.Length; i++)
		{
			Act = new EventDelegate(this, "BeginJump");
			Act.parameters[0] = new EventDelegate.Parameter(i+1);
			GameUiController.IJump_Tri[i].onPress.Add(Act);
		}
		
		// When the scale burst on effect 1 (played by End_Down in mode 1) finishes,
		// Tween_Off_Cft(1) hides that effect; Clear leaves this as the only listener.
		Act = new EventDelegate(this, "Tween_Off_Cft");
		Act.parameters[0] = new EventDelegate.Parameter(1);
		GameUiController.InCrt_Eff_Sca[1].onFinished.Clear();
		GameUiController.InCrt_Eff_Sca[1].onFinished.Add(Act);
		
		canJump = true;
		Loaded = true;
	}
	
	/// <summary>
	/// Only stops coroutines; GameManager state and tweens are left as they are.
	/// </summary>
	public static void _Close()
	{
		// Coroutines started by name are stopped by name; _Jump_Super is started by name too, so
		// these stops end it.
		Map_Play.instance.StopCoroutine("ScoreGauge");
		Map_Play.instance.StopCoroutine("_Update");
		Map_Play.instance.StopCoroutine("_Jump_Super");
		Map_Play.instance.StopCoroutine("Shark_Atk0");
		Map_Play.instance.StopCoroutine("Shark_Atk1");
		Map_Play.instance.StopCoroutine(Map_Play.instance.ScoreGauge());
		Map_Play.instance.StopCoroutine(Map_Play.instance._Update());
		Map_Play.instance.StopCoroutine(Map_Play.instance._Jump_Super(150));
		Map_Play.instance.StopCoroutine(Map_Play.instance.Shark_Atk0());
		Map_Play.instance.StopCoroutine(Map_Play.instance.Shark_Atk1());
	}
	
	/// <summary>
	/// Resets the layout for a new run at J_Meter 0: InCrt at y 50 and scale 0.35, the map and
	/// InEnd objects at the origin, and InMeter ten floor intervals down. It then restarts the
	/// shark cycle through Shark_Atk1, which also clears E_Time and the E1 flags. Finally it starts
	/// ScoreGauge and _Update by name, so that _Close and GameOver can stop them.
	/// </summary>
	public static void GameStart()
	{
		GameUiController.InCrt_TweenP.enabled = false;
		GameUiController.InCrt_TweenR.enabled = false;
		
		GameUiController.InMap_TweenS.enabled = false;
		
		GameUiController._InGameBG.transform.localPosition = new Vector2(0, -780);
		
		GameUiController._InMap.transform.localScale = Vector2.one;
		GameUiController._InMap2.transform.localScale = Vector2.one;
		GameUiController._InMap.transform.localPosition = new Vector2(0, -250);
		GameUiController._InMap2.transform.localPosition = Vector2.zero;
		GameUiController._InCrt.transform.localPosition = new Vector2(0, 50);
		GameUiController._InEnd.transform.localPosition = Vector2.zero;
		GameUiController._InEnd2.transform.localPosition = Vector2.zero;
		GameUiController._InMeter.transform.localPosition = new Vector2(0, -10*GameManager.Floor_Interval[PlayerData.Usr_Para.Gamemode]);
		
		GameUiController._InCrt.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		GameUiController._InCrt.transform.localScale = new Vector2(0.35f, 0.35f);
		
		// Tween_Set reads _InGameBG's current position as the tween start, so the -780 above must
		// be set first; at J_Meter 0 the target is also -780.
		Tween_Set();
		
		GameUiController.InGameBG_TweenP.ResetToBeginning();
		GameUiController.InGameBG_TweenP.Play(true);
		
		ScoreTime = 0.03f + 0.03f*GameManager.Stat[3];
		
		
		instance.StopCoroutine("Shark_Atk0");
		instance.StopCoroutine("Shark_Atk1");
		instance.StartCoroutine("Shark_Atk1");
		
		instance.StartCoroutine("ScoreGauge");
		instance.StartCoroutine("_Update");
		
		canJump = true;
		
	}
	
	/// <summary>
	/// Puts the shared tweens back to their standard timing after jumps, super jumps or shark
	/// attacks changed them, and resets the shark props and all InCrt effects. It only configures;
	/// callers play what they need. The background target is -780 minus four units per floor
	/// climbed (e.g. J_Meter 50 gives -980), starting from wherever _InGameBG sits now.
	/// </summary>
	public static void Tween_Set()
	{
		//InCrt
		GameUiController.InCrt_TweenR.from = Vector3.zero;
		// The rotation is only played by _Beginfall, which overrides this delay to 0.
		GameUiController.InCrt_TweenR.to = new Vector3(0, 0, -360);
		GameUiController.InCrt_TweenR.delay = 0.2f;
		GameUiController.InCrt_TweenR.duration = 0.4f;
		
		GameUiController.InCrt_Eff_Sca[1].from = new Vector2(1, 1);
		GameUiController.InCrt_Eff_Sca[1].to = new Vector2(5, 5);
		GameUiController.InCrt_Eff_Sca[1].duration = GameManager.Tw_FSpeed;
		GameUiController.InCrt_Eff_Sca[1].delay = GameManager.Tw_FDelay;
		for(int i = 0; i<GameUiController.ChildCount_InCrt; i++)
		{
			GameUiController.InCrt_Eff_Sca[i].enabled = false;
			GameUiController.InCrt_Eff[i].SetActive(false);
		}
		
		
		//InMap
		GameUiController.InMap_TweenP.duration = GameManager.Tw_FSpeed;
		GameUiController.InMap_TweenP.delay = GameManager.Tw_FDelay;
		
		//InGameBG
		GameUiController.InGameBG_TweenP.from = GameUiController._InGameBG.transform.localPosition;
		GameUiController.InGameBG_TweenP.to = new Vector2(0, -780 - GameManager.J_Meter*4);
		GameUiController.InGameBG_TweenP.duration = GameManager.Tw_FSpeed;
		GameUiController.InGameBG_TweenP.delay = GameManager.Tw_FDelay;
		
		//InEnd & InEnd2
		GameUiController.InEnd_TweenP.duration = GameManager.Tw_FSpeed;
		GameUiController.InEnd_TweenP.delay = GameManager.Tw_FDelay;
		
		GameUiController.InEnd_TweenC.duration = GameManager.Tw_FSpeed*2;
		GameUiController.InEnd_TweenC.delay = GameManager.Tw_FDelay;
		
		GameUiController.InEnd2_TweenP.duration = GameManager.Tw_FSpeed;
		GameUiController.InEnd2_TweenP.delay = GameManager.Tw_FDelay;

		
		//Shark - 1 - InEnd
		GameUiController.InEnds[1].transform.localPosition = new Vector2(0, -150);
		// Idle sway of the shark prop: ping-pong across 100 units every 0.3 s. Shark_Atk0 narrows
		// it to 10 units and Shark_Atk1 restores it.
		GameUiController.InEnds_TweenP[1].style = UITweener.Style.PingPong;
		GameUiController.InEnds_TweenP[1].from = new Vector2(-50, -150);
		GameUiController.InEnds_TweenP[1].to = new Vector2(50, -150);
		GameUiController.InEnds_TweenP[1].duration = 0.3f;
		GameUiController.InEnds_TweenP[1].delay = 0f;
		
		//Shark - 0 - InEnd2
		GameUiController.InEnd2s[0].transform.localPosition = new Vector2(0, -300);
		// from and to are equal, so playing this would not move it; Shark_Atk0 sets its own target
		// before playing index 1.
		GameUiController.InEnd2s_TweenP[0].from = new Vector2(0, -300);
		GameUiController.InEnd2s_TweenP[0].to = new Vector2(0, -300);
		GameUiController.InEnd2s_TweenP[0].duration = 0.8f;
		GameUiController.InEnd2s_TweenP[0].delay = 0f;
		
		GameUiController.InEnd2s_TweenP[0].enabled = false;
		
		//Shark - 1 - InEnd2
		GameUiController.InEnd2s[1].transform.localPosition = new Vector2(0, -300);
		GameUiController.InEnd2s_TweenP[1].from = new Vector2(0, -300);
		GameUiController.InEnd2s_TweenP[1].to = new Vector2(0, -300);
		GameUiController.InEnd2s_TweenP[1].duration = 0.8f;
		GameUiController.InEnd2s_TweenP[1].delay = 0f;
		
		GameUiController.InEnd2s_TweenP[1].enabled = false;
	}
	
	/// <summary>
	/// Callback registered in _Start; i is the index of the effect to hide.
	/// </summary>
	public void Tween_Off_Cft(int i)
	{
		GameUiController.InCrt_Eff[i].SetActive(false);
	}
	
	/// <summary>
	/// Continues a run after GameOver. GameOver rolled J_Count back to the last slot stood on and
	/// set J_Power to 0, so this forces that slot to type 1 with only object 0 shown, and clears
	/// the hazard state for both modes. InCrt tweens back to its standing height, 50 +
	/// J_Meter*Floor_Interval, and jump_End runs on arrival. With J_Power 0 that adds no meter and
	/// scores 0, but it turns jumping back on. The coroutines GameOver stopped are then restarted.
	/// </summary>
	public static void Revive()
	{
		GameUiController.InCrt_TweenP.enabled = false;
		GameUiController.InCrt_TweenR.enabled = false;
		
		GameUiController.Pool_Int[GameManager.J_Count][1] = 1;
		GameUiController.Pool_Floor[GameManager.J_Count][0].SetActive(true);
		GameUiController.Pool_Floor[GameManager.J_Count][1].SetActive(false);
		GameUiController.Pool_Floor[GameManager.J_Count][2].SetActive(false);
		
		GameManager.E_Time = 0;
		GameManager.E_Meter = 0;
		GameManager.E0_Speed = 0;
		
		GameManager.E1_Shark_Current = 0;
		GameManager.E1_Shark_Max = 0;
		GameManager.E1_Ing = false;
		GameManager.E1_Atk = false;
		
		GameUiController._InCrt.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		
		GameUiController._InMap.transform.localPosition = new Vector3(0, GameUiController._InMap.transform.localPosition.y, 0);
		
		GameUiController.InCrt_TweenP.from = GameUiController._InCrt.transform.localPosition;
		GameUiController.InCrt_TweenP.to = new Vector3(0, 50 + GameManager.J_Meter*GameManager.Floor_Interval[PlayerData.Usr_Para.Gamemode], 0);
		GameUiController.InCrt_TweenP.delay = 0;
		GameUiController.InCrt_TweenP.duration = GameManager.Tw_JSpeed_F;
		Act = new EventDelegate(Map_Play.instance, "jump_End");
		GameUiController.InCrt_TweenP.onFinished.Clear();
		GameUiController.InCrt_TweenP.onFinished.Add(Act);
		GameUiController.InCrt_TweenP.ResetToBeginning();
		GameUiController.InCrt_TweenP.Play(true);
		
		instance.StopCoroutine("Shark_Atk0");
		instance.StopCoroutine("Shark_Atk1");
		instance.StartCoroutine("Shark_Atk1");

		instance.StartCoroutine("ScoreGauge");
		instance.StartCoroutine("_Update");
		
		Map_Play.Tween_Set();
		GameUiController.InEnd_TweenP.ResetToBeginning();
		GameUiController.InEnd_TweenP.Play(true);
		
	}
	
	/// <summary>
	/// Difficulty rises about every 17 floors. Hardness = floor(J_Meter*0.06)*0.1, e.g. 0.3 at
	/// J_Meter 50, and F_Limit = min(6 + floor(J_Meter/100), 10), e.g. 8 at 250. Stat[1] cancels
	/// part of Hardness. In mode 0 with Stat[1] 0.5, the climb speed is 2 + 0.3 - 0.15 = 2.15 units
	/// per frame, held within 2 to 6. In mode 1, the shark charge time is 6.6 - 0.3 + 0.15 = 6.45
	/// s, held within 2.2 to 6.6.
	/// </summary>
	public static void End_Hard()
	{
		Hardness = Mathf.Floor(GameManager.J_Meter*0.06f)*0.1f;
		GameManager.F_Limit = Mathf.Min(6 + Mathf.FloorToInt(GameManager.J_Meter*0.01f), 10);
		
		switch(PlayerData.Usr_Para.Gamemode)
		{
			case 0:
				GameManager.E0_Speed = 2f + Hardness - GameManager.Stat[1]*Hardness;
				GameManager.E0_Speed = Mathf.Max(GameManager.E0_Speed, 2f);
				GameManager.E0_Speed = Mathf.Min(GameManager.E0_Speed, 6f);
			break;
			
			case 1:
				GameManager.E1_Shark_Max = 6.6f - Hardness + GameManager.Stat[1]*Hardness;
				GameManager.E1_Shark_Max = Mathf.Min(GameManager.E1_Shark_Max , 6.6f);
				GameManager.E1_Shark_Max = Mathf.Max(GameManager.E1_Shark_Max, 2.2f);
			break;
		}
	}
	
	/// <summary>
	/// Handler for the jump triggers. A press is ignored unless Gaming &gt;= 2, canJump is set and
	/// Map_Pool is not pooling.
	/// </summary>
	void BeginJump(int i)
	{
		//i = direction & value
		
		if(GameManager.Gaming>=2 && canJump && !Map_Pool.Pooling)
		{
			// At J_Meter 0 (the run's first jump), R_List gets 0,1,2,3, or 0,0,1,1,2,3 when item
			// Use[0] is on. With Use[1] on, that first press becomes a 150-floor super jump,
			// whichever trigger was pressed.
			if(GameManager.J_Meter.Equals(0))
			{
				GameUiController._IItem.SetActive(false);
			
				for(int j = 0; j<4; j++)
				{
					if(j.Equals(2) || j.Equals(3))
					{
						GameManager.R_List.Add(j);
					}
					else
					{
						GameManager.R_List.Add(j);
					
						if(PlayerData.Usr_Item.Use[0].Equals(1))
						{
							GameManager.R_List.Add(j);
						}
					}
				}
			
				if(PlayerData.Usr_Item.Use[1].Equals(1))
				{
					Jump_Super(150);
				}
				else
				{
					Jump(i);
				}
			}
			else
			{
				Jump(i);
			}
		}
	}
	
	/// <summary>
	/// When R_Using[2] is set (from landing on a type 5 slot), the press is spent on it instead:
	/// J_Power becomes 0 and no tween starts, so canJump stays true.
	/// </summary>
	void Jump(int i)
	{
		//Attack
		if(GameManager.R_Using[2])
		{
			GameManager.J_Power = 0;
			GameManager.R_Using[2] = false;
			GameUiController.InCrt_Eff[2].SetActive(false);
		}
		//Jump_Normal
		else
		{
			canJump = false;
			
			// Gaming 3 lets ScoreGauge and _Update act; _Jump_Super drops it to 2 to pause them.
			GameManager.Gaming = 3;
			
			GameManager.J_Power = i;
			// J_Count wraps once around the ChildCount_InFloor ring. E.g. with 20 slots, slot 19
			// plus 2 gives 1, so Prev_J is 0; landing on 0 puts Prev_J at the last slot, 19.
			GameManager.J_Count += GameManager.J_Power;
			
			if(GameManager.J_Count>=GameUiController.ChildCount_InFloor)
			{
				GameManager.J_Count -= GameUiController.ChildCount_InFloor;
			}
			
			if(GameManager.J_Count.Equals(0))
			{
				Prev_J = GameUiController.ChildCount_InFloor-1;
			}
			else
			{
				Prev_J = GameManager.J_Count-1;
			}
			
			// The target is one Floor_Interval per floor above the current y, e.g. y 150 with
			// interval 100 and two floors gives 350; jump_End runs on arrival.
			GameUiController.InCrt_TweenP.from = GameUiController._InCrt.transform.localPosition;
			GameUiController.InCrt_TweenP.to = new Vector3(0, GameUiController.InCrt_TweenP.from.y + GameManager.J_Power*GameManager.Floor_Interval[PlayerData.Usr_Para.Gamemode], 0);
			
			GameUiController.InCrt_TweenP.duration = GameManager.Tw_JSpeed;
			GameUiController.InCrt_TweenP.delay = GameManager.Tw_JDelay;
			
			Act = new EventDelegate(Map_Play.instance, "jump_End");
			GameUiController.InCrt_TweenP.onFinished.Clear();
			GameUiController.InCrt_TweenP.onFinished.Add(Act);
			
			GameUiController.InCrt_TweenP.ResetToBeginning();
			GameUiController.InCrt_TweenP.Play(true);
			
			SoundManager.Play_FX(SoundManager.instance.FX_Jump);
		}
	}
	
	/// <summary>
	/// Shows or hides the pause button and jump triggers; _Jump_Super hides them during the flight.
	/// </summary>
	void UI_Turn(bool b)
	{
		GameUiController.Pause.gameObject.SetActive(b);
		GameUiController._IJump.SetActive(b);
	}
	
	/// <summary>
	/// Started by name with its argument, so StopCoroutine("_Jump_Super") in _Close and GameOver
	/// can end it.
	/// </summary>
	public static void Jump_Super(int i)
	{
		instance.StartCoroutine("_Jump_Super", i);
	}
	
	/// <summary>
	/// Super jump over i floors in timed phases: a 0.4 s squash, a 4 s flight with the map and
	/// background scrolling, a 1 s settle, then scoring of the floors passed and a final one-floor
	/// landing through jump_End. Gaming 2 pauses ScoreGauge and _Update for the whole time, and
	/// canJump stays false until jump_End.
	/// </summary>
	IEnumerator _Jump_Super(int i)
	{
		canJump = false;
		
		UI_Turn(false);
		
		GameManager.Gaming = 2;
		// i-1 floors are counted here and the last one by jump_End, so J_Meter ends i higher. The
		// while loop wraps J_Count as often as needed, e.g. slot 0 plus 149 on a 20-slot ring
		// gives slot 9.
		GameManager.J_Power = i-1;
		
		GameManager.J_Meter += GameManager.J_Power;
		GameManager.J_Count += GameManager.J_Power;
		
		while(GameManager.J_Count>=GameUiController.ChildCount_InFloor)
		{
			GameManager.J_Count -= GameUiController.ChildCount_InFloor;
		}
		
		GameUiController.InCrt_TweenP.onFinished.Clear();
		GameUiController.InCrt_TweenP.from = GameUiController._InCrt.transform.localPosition;
		// Squash: InCrt moves down 22 units while its scale goes from 0.35 square to wide and
		// flat.
		GameUiController.InCrt_TweenP.to = new Vector2(0, GameUiController.InCrt_TweenP.from.y - 22);
		GameUiController.InCrt_TweenP.duration = 0.4f;
		GameUiController.InCrt_TweenP.delay = 0;
		
		GameUiController.InCrt_TweenS.from = new Vector2(0.35f, 0.35f);
		GameUiController.InCrt_TweenS.to = new Vector2(0.4255f, 0.175f);
		GameUiController.InCrt_TweenS.duration = 0.4f;
		GameUiController.InCrt_TweenS.delay = 0f;
		GameUiController.InCrt_TweenP.ResetToBeginning();
		GameUiController.InCrt_TweenS.ResetToBeginning();
		GameUiController.InCrt_TweenP.Play(true);
		GameUiController.InCrt_TweenS.Play(true);
		
		yield return new WaitForSeconds(1f);
		
		Map_Pool.Floor_Create(true);
		
		
		GameUiController.InCrt_TweenP.from = GameUiController._InCrt.transform.localPosition;
		// The flight ends 450 units above the new standing height, J_Meter*Floor_Interval. The map
		// scrolls to -J_Meter*Floor_Interval, as jump_End does after a landing.
		GameUiController.InCrt_TweenP.to = new Vector2(0, 450 + GameManager.J_Meter*GameManager.Floor_Interval[PlayerData.Usr_Para.Gamemode]);
		GameUiController.InCrt_TweenP.duration = 4f;
		GameUiController.InCrt_TweenP.delay = 0;
		
		GameUiController.InCrt_TweenS.from = new Vector2(0.35f, 0.175f);
		GameUiController.InCrt_TweenS.to = new Vector2(0.175f, 0.425f);
		GameUiController.InCrt_TweenS.duration = 1f;
		GameUiController.InCrt_TweenS.delay = 0f;
		
		GameUiController.InMap_TweenP.from = GameUiController._InMap2.transform.localPosition;
		GameUiController.InMap_TweenP.to = new Vector2(0, -GameManager.J_Meter*GameManager.Floor_Interval[PlayerData.Usr_Para.Gamemode]);
		GameUiController.InMap_TweenP.duration = 4f;
		GameUiController.InMap_TweenP.delay = 0;
		
		// J_Upper adds one Jump_Up band per floor. Each call compares the background y plus the
		// running J_Upper, so the result can change as the sum grows. E.g. with the background at
		// -780, every call returns 5, so 150 floors give 750 units of scroll.
		for(int i2 = 0; i2<i; i2++)
		{
			GameManager.J_Upper += Jump_Up();
		}
		
		GameUiController.InGameBG_TweenP.from = GameUiController._InGameBG.transform.localPosition;
		GameUiController.InGameBG_TweenP.to = new Vector2(0, GameUiController.InGameBG_TweenP.from.y - GameManager.J_Upper);
		GameUiController.InGameBG_TweenP.duration = 4f;
		GameUiController.InGameBG_TweenP.delay = 0;
		
		GameUiController.InCrt_TweenP.ResetToBeginning();
		GameUiController.InCrt_TweenS.ResetToBeginning();
		GameUiController.InMap_TweenP.ResetToBeginning();
		GameUiController.InGameBG_TweenP.ResetToBeginning();
		GameUiController.InCrt_TweenP.Play(true);
		GameUiController.InCrt_TweenS.Play(true);
		GameUiController.InMap_TweenP.Play(true);
		GameUiController.InGameBG_TweenP.Play(true);
		
		SoundManager.Play_FX(SoundManager.instance.Fx_Jump_Super);
		
		yield return new WaitForSeconds(3f);
		
		GameUiController.InCrt_TweenS.from = GameUiController.InCrt_TweenS.to;
		GameUiController.InCrt_TweenS.to = new Vector2(0.35f, 0.35f);
		GameUiController.InCrt_TweenS.duration = 1f;
		GameUiController.InCrt_TweenS.delay = 0f;
		
		GameUiController.InCrt_TweenP.from = GameUiController._InCrt.transform.localPosition;
		// Settles InCrt at the standing height plus i units, and moves both InEnd objects to that
		// same y.
		GameUiController.InCrt_TweenP.to = new Vector2(0, i + GameManager.J_Meter*GameManager.Floor_Interval[PlayerData.Usr_Para.Gamemode]);
		GameUiController.InCrt_TweenP.duration = 1f;
		GameUiController.InCrt_TweenP.delay = 0;
		
		GameUiController.InCrt_TweenS.ResetToBeginning();
		GameUiController.InCrt_TweenP.ResetToBeginning();
		GameUiController.InCrt_TweenS.Play(true);
		GameUiController.InCrt_TweenP.Play(true);
		
		GameUiController.InEnd_TweenP.from = GameUiController._InEnd.transform.localPosition;
		GameUiController.InEnd_TweenP.to = new Vector2(0, i + GameManager.J_Meter*GameManager.Floor_Interval[PlayerData.Usr_Para.Gamemode]);
		GameUiController.InEnd_TweenP.duration = 1f;
		GameUiController.InEnd_TweenP.delay = 0;
		GameUiController.InEnd_TweenP.ResetToBeginning();
		GameUiController.InEnd_TweenP.Play(true);
		
		GameUiController.InEnd2_TweenP.from = GameUiController._InEnd2.transform.localPosition;
		GameUiController.InEnd2_TweenP.to = new Vector2(0, i + GameManager.J_Meter*GameManager.Floor_Interval[PlayerData.Usr_Para.Gamemode]);
		GameUiController.InEnd2_TweenP.duration = 1f;
		GameUiController.InEnd2_TweenP.delay = 0;
		GameUiController.InEnd2_TweenP.ResetToBeginning();
		GameUiController.InEnd2_TweenP.Play(true);
		
		yield return new WaitForSeconds(1f);
		
		// Each floor passed during the flight is scored once: random3 is the per-floor score, and
		// a coin is awarded with chance rising by C_Plus per coinless floor up to 90, reset to zero
		// after a coin.
		for(int i2 = 0; i2<i; i2++)
		{
			random = UnityEngine.Random.Range(0, 100);
			random2 = UnityEngine.Random.Range(0, 100);
			// The per-floor score is drawn from ceil(5 + Stat[3]*20) up to 9, since Random.Range
			// on ints excludes its upper bound; e.g. Stat[3] 0 gives 5 to 9. Min caps it at 10.
			random3 = UnityEngine.Random.Range(Mathf.CeilToInt(5f + GameManager.Stat[3]*20f), 10);
			random3 = Mathf.Min(random3, 10);
			
			
			if(random<GameManager.C_Count && random2<=(50f + GameManager.Stat[0]*50))
			{
				Score_Carrot(false, 1);
				// With i 150, J_Power is 149 here, outside Score_Jump's 1 to 2 range, so these
				// awards skip the J_Gauge tally.
				Score_Jump(false, random3);
				GameManager.C_Count = 0;
			}
			else
			{
				Score_Jump(false, random3);
				
				GameManager.C_Count += GameManager.C_Plus;
				GameManager.C_Count = Mathf.Min(GameManager.C_Count, 90);
			}
		}
		
		
		// Recomputes difficulty for the raised J_Meter before landing.
		End_Hard();
		
		
		GameManager.J_Power = 1;
		// The last floor flown past is the one below the landing slot, which jump_End checks.
		Prev_J = GameManager.J_Count;
		GameManager.J_Count += GameManager.J_Power;
		
		if(GameManager.J_Count>=GameUiController.ChildCount_InFloor)
		{
			GameManager.J_Count -= GameUiController.ChildCount_InFloor;
		}
		
		// Tween_Set restores the standard timings the flight overrode. jump_End is then called
		// directly rather than as a tween callback, because InCrt's onFinished was cleared at the
		// start.
		Map_Play.Tween_Set();
		jump_End();
		
		UI_Turn(true);
		
	}

	/// <summary>
	/// Background scroll per floor, in bands 1060 units apart. It returns 5 while the background y
	/// plus J_Upper is above -1840, 4 above -2900, and so on down to 1 above -6080, with 0 beyond,
	/// so the backdrop slows and then stops the further it has scrolled. jump_End zeroes J_Upper
	/// first, so there the band depends on y alone, e.g. y -3000 returns 3.
	/// </summary>
	int Jump_Up()
	{	
		if(GameUiController._InGameBG.transform.localPosition.y>(-1840 - GameManager.J_Upper))
		{
			return 5;
		}
		else if(GameUiController._InGameBG.transform.localPosition.y>(-2900 - GameManager.J_Upper))
		{
			return 4;
		}
		else if(GameUiController._InGameBG.transform.localPosition.y>(-3960 - GameManager.J_Upper))
		{
			return 3;
		}
		else if(GameUiController._InGameBG.transform.localPosition.y>(-5020 - GameManager.J_Upper))
		{
			return 2;
		}
		else if(GameUiController._InGameBG.transform.localPosition.y>(-6080 - GameManager.J_Upper))
		{
			return 1;
		}
		else
		{
			return 0;
		}
	}
	
	/// <summary>
	/// Handles a landing on slot J_Count. Pool_Int[slot][1] is the slot's type, and 0 or below ends
	/// the run. Otherwise the meter and score advance, the pickup for that type is applied, and the
	/// slot is reset to type 1 so it cannot pay out twice.
	/// </summary>
	void jump_End()
	{
		if(GameUiController.Pool_Int[GameManager.J_Count][1]>0)
		{
			GameManager.J_Meter += GameManager.J_Power;
			GameManager.J_Upper = 0;
			
			// The score per floor is ceil(Score_Gauge/10) times J_Power: gauge 100 gives 10 per
			// floor, and a two-floor jump at gauge 37 gives 4*2 = 8. Score_Jump then refills the
			// gauge to 100.
			Score_Jump(false, Mathf.CeilToInt(GameManager.Score_Gauge*0.1f)*GameManager.J_Power);
			
			
			GameUiController.InMap_TweenP.from = GameUiController._InMap2.transform.localPosition;
			GameUiController.InMap_TweenP.to = new Vector2(0, -GameManager.J_Meter*GameManager.Floor_Interval[PlayerData.Usr_Para.Gamemode]);
			
			GameUiController.InMap_TweenP.ResetToBeginning();
			GameUiController.InMap_TweenP.Play(true);
			
			GameUiController.InGameBG_TweenP.from = GameUiController.InGameBG_TweenP.transform.localPosition;
			// Jump_Up runs with J_Upper just zeroed, so the background moves J_Power times the
			// band for its current y.
			GameUiController.InGameBG_TweenP.to = new Vector2(0, GameUiController.InGameBG_TweenP.from.y - GameManager.J_Power*Jump_Up());
			
			GameUiController.InGameBG_TweenP.ResetToBeginning();
			GameUiController.InGameBG_TweenP.Play(true);
			
			GameUiController.Pool_Floor[GameManager.J_Count][1].SetActive(false);
			
			// Type 6 zooms the map; restarting MapZoom by name cuts off a zoom already running.
			if(GameUiController.Pool_Int[GameManager.J_Count][1].Equals(6))
			{
				StopCoroutine("MapZoom");
				StartCoroutine("MapZoom");
				GameManager.R_Get[3]++;
				
				SoundManager.Play_FX(SoundManager.instance.FX_Get_Item);
			}
			
			// Type 5 arms the next press as an attack, which Jump spends through R_Using[2]
			// instead of jumping.
			if(GameUiController.Pool_Int[GameManager.J_Count][1].Equals(5))
			{
				GameUiController.InCrt_Eff_Cnt[2].text = "1";
				GameUiController.InCrt_Eff[2].SetActive(true);
				GameManager.R_Using[2] = true;
				GameManager.R_Get[2]++;
				
				SoundManager.Play_FX(SoundManager.instance.FX_Get_Item);
			}

			// Type 4 pushes the InEnd objects back 500 with a cyan flash in mode 0, or restarts
			// the shark cycle in mode 1. Any other type pushes them back 40 per floor in mode 0,
			// and only realigns InEnd in mode 1.
			if(GameUiController.Pool_Int[GameManager.J_Count][1].Equals(4))
			{
				End_Down(true, 500);
				GameManager.R_Get[1]++;
				
				SoundManager.Play_FX(SoundManager.instance.FX_Get_Item);
			}
			else
			{
				switch(PlayerData.Usr_Para.Gamemode)
				{
					case 0:
						End_Down(false, 40*GameManager.J_Power);
					break;
					
					case 1:
						End_Down(false, 0);
					break;
				}
			}
			
			// R_Get tallies pickups by type: index 0 for type 3, 1 for type 4, 2 for type 5 and 3
			// for type 6.
			if(GameUiController.Pool_Int[GameManager.J_Count][1].Equals(3))
			{
				Map_Pool.Floor_Create(true);
				
				Map_Pool.Floor_Change(true, 10);
				GameManager.R_Get[0]++;
				
				SoundManager.Play_FX(SoundManager.instance.FX_Get_Item);
			}
			
			// Types 2 and 13 both pay one carrot.
			if(GameUiController.Pool_Int[GameManager.J_Count][1].Equals(2) || GameUiController.Pool_Int[GameManager.J_Count][1].Equals(13))
			{
				Score_Carrot(false, 1);
				SoundManager.Play_FX(SoundManager.instance.FX_Get_Coin);
			}
			
			// Prev_J's coin is collected with probability Stat[0]; e.g. 0.3 succeeds for random 0
			// to 29. The coin is faded out through Pool_TweenA.
			if((GameUiController.Pool_Int[Prev_J][1].Equals(2) || GameUiController.Pool_Int[Prev_J][1].Equals(13)))
			{
				random = UnityEngine.Random.Range(0, 100);
				
				if(random<GameManager.Stat[0]*100)
				{
					GameUiController.Pool_TweenA[Prev_J].from = 1f;
					GameUiController.Pool_TweenA[Prev_J].to = 0f;
					GameUiController.Pool_TweenA[Prev_J].duration = GameManager.Tw_FSpeed*2;
					
					GameUiController.Pool_TweenA[Prev_J].ResetToBeginning();
					GameUiController.Pool_TweenA[Prev_J].Play(true);
					
					Score_Carrot(false, 1);
					SoundManager.Play_FX(SoundManager.instance.FX_Get_Coin);
				}
			}
			
			// Setting the slot to type 1 also stops it paying again when it becomes Prev_J after
			// the next one-floor jump.
			GameUiController.Pool_Int[GameManager.J_Count][1] = 1;
			
			// Floors left before the shark's limit, e.g. E1_Limit 15 at J_Meter 12 shows 4.
			GameUiController.InCrt_Eff_Cnt[4].text = Mathf.Max(GameManager.E1_Limit - GameManager.J_Meter + 1, 0).ToString();
			
			End_Hard();
			
			Map_Pool.Floor_Create(false);
			
			// J_Power goes back to 0 so that a GameOver while standing rolls J_Count back by
			// nothing.
			GameManager.J_Power = 0;
			
			canJump = true;
		}
		else
		{
			GameManager.E_Why = 0;
			StartCoroutine("GameOver");
			
			if(PlayerData.Usr_Para.Money[2].Equals(0))
			{
				AdController.Show_GameOver();
			}
		}
	}
	
	/// <summary>
	/// Ends the run after a short hit effect. J_Count moves back by J_Power with wrap, leaving it
	/// on the last slot stood on for Revive; e.g. slot 1 after a two-floor jump on a 20-slot ring
	/// becomes 19. It is started by name and runs up to its first yield at once, so ScoreGauge,
	/// _Update and _Jump_Super are stopped before its first wait.
	/// </summary>
	IEnumerator GameOver()
	{
		if(GameManager.Gaming >= 2)
		{
			canJump = false;
			
			GameManager.J_Count -= GameManager.J_Power;
			if(GameManager.J_Count<0)
			{
				GameManager.J_Count += GameUiController.ChildCount_InFloor;
			}
			
			GameManager.J_Power = 0;
			
			instance.StopCoroutine("ScoreGauge");
			instance.StopCoroutine("_Update");
			instance.StopCoroutine("_Jump_Super");
			instance.StopCoroutine(instance.ScoreGauge());
			instance.StopCoroutine(instance._Update());
			instance.StopCoroutine(instance._Jump_Super(150));
			
			yield return new WaitForSeconds(0.2f);
			
			GameUiController.InCrt_Eff[5].SetActive(true);
			SoundManager.Play_Vibr();
			
			yield return new WaitForSeconds(0.5f);
			
			SoundManager.Play_FX(SoundManager.instance.FX_GameOver);
			
			// Scores above 1000 go to GameManager.GameOver unless Overed is set; otherwise, and
			// for every lower score, GameOver2 runs. Lowed records which side of 1000 the score
			// fell on.
			if(GameManager.Score_Current>1000)
			{
				GameManager.Lowed = false;
				
				if(!GameManager.Overed)
				{
					GameManager.GameOver();
				}
				else
				{
					GameManager.GameOver2();
				}
			}
			else
			{
				GameManager.Lowed = true;
				GameManager.GameOver2();
			}
		}
	}
	
	/// <summary>
	/// Pushes the InEnd objects back toward the floor line after a landing. In mode 0, E_Meter
	/// (their height above J_Meter*Floor_Interval) drops by i but not below 0; e.g. 120 after a
	/// two-floor jump (i 80) becomes 40, and drop1 adds a cyan-to-white flash. In mode 1, InEnd
	/// realigns to the floor line unless an attack is in progress. There, drop1 restarts the shark
	/// cycle and plays the scale burst that Tween_Off_Cft hides at its end.
	/// </summary>
	public static void End_Down(bool drop1, int i)
	{
		switch(PlayerData.Usr_Para.Gamemode)
		{
			case 0:
				GameManager.E_Meter -= i;
				
				if(GameManager.E_Meter<0)
				{
					GameManager.E_Meter = 0;
				}
				
				GameUiController.InEnd_TweenP.from = GameUiController._InEnd.transform.localPosition;
				GameUiController.InEnd_TweenP.to = new Vector2(0, GameManager.J_Meter*GameManager.Floor_Interval[PlayerData.Usr_Para.Gamemode] + GameManager.E_Meter);
				GameUiController.InEnd_TweenP.ResetToBeginning();
				GameUiController.InEnd_TweenP.Play(true);
				
				GameUiController.InEnd2_TweenP.from = GameUiController._InEnd2.transform.localPosition;
				GameUiController.InEnd2_TweenP.to = new Vector2(0, GameManager.J_Meter*GameManager.Floor_Interval[PlayerData.Usr_Para.Gamemode] + GameManager.E_Meter);
				GameUiController.InEnd2_TweenP.ResetToBeginning();
				GameUiController.InEnd2_TweenP.Play(true);
				
				if(drop1)
				{
					GameUiController.InEnd_TweenC.from = Color.cyan;
					GameUiController.InEnd_TweenC.to = Color.white;
					GameUiController.InEnd_TweenC.ResetToBeginning();
					GameUiController.InEnd_TweenC.Play(true);
				}
			break;
			
			case 1:
				if(!GameManager.E1_Ing)
				{
					GameUiController.InEnd_TweenP.from = GameUiController._InEnd.transform.localPosition;
					GameUiController.InEnd_TweenP.to = new Vector2(0, GameManager.J_Meter*GameManager.Floor_Interval[PlayerData.Usr_Para.Gamemode]);
					GameUiController.InEnd_TweenP.ResetToBeginning();
					GameUiController.InEnd_TweenP.Play(true);
					
					GameUiController.InEnd2_TweenP.from = GameUiController._InEnd2.transform.localPosition;
					GameUiController.InEnd2_TweenP.to = new Vector2(0, GameManager.J_Meter*GameManager.Floor_Interval[PlayerData.Usr_Para.Gamemode]);
					GameUiController.InEnd2_TweenP.ResetToBeginning();
					GameUiController.InEnd2_TweenP.Play(true);
				}
				
				if(drop1)
				{
					Map_Play.instance.StopCoroutine("Shark_Atk0");
					Map_Play.instance.StopCoroutine("Shark_Atk1");
					Map_Play.instance.StartCoroutine("Shark_Atk1");
				
					GameUiController.InCrt_Eff_Sca[1].ResetToBeginning();
					GameUiController.InCrt_Eff_Sca[1].Play(true);
					GameUiController.InCrt_Eff[1].SetActive(true);
				}
			break;
		}
	}
	
	public static void BeginFall()
	{
		instance.StartCoroutine("_Beginfall");
	}
	
	/// <summary>
	/// Drops InCrt 1500 units while it spins, taking J_Power*0.2 s longer after bigger jumps. First
	/// it clears every effect and R_Using flag and undoes the MapZoom scale. onFinished is cleared
	/// so the fall never reaches jump_End.
	/// </summary>
	IEnumerator _Beginfall()
	{
		canJump = false;
		
		for(int i = 0; i<GameUiController.ChildCount_InCrt; i++)
		{
			GameManager.R_Using[i] = false;
			GameUiController.InCrt_Eff[i].SetActive(false);
		}
		
		GameUiController.InMap_TweenS.enabled = false;
		
		GameUiController._InMap.transform.localScale = Vector2.one;
		GameUiController._InMap2.transform.localScale = Vector2.one;
		instance.StopCoroutine("MapZoom");
		
		GameUiController.InCrt_TweenP.from = GameUiController._InCrt.transform.localPosition;
		GameUiController.InCrt_TweenP.to = new Vector2(0, GameUiController.InCrt_TweenP.from.y - 1500);
		GameUiController.InCrt_TweenP.delay = 0;
		GameUiController.InCrt_TweenP.duration = GameManager.Tw_JSpeed_F + GameManager.J_Power*0.2f;
		GameUiController.InCrt_TweenP.RemoveOnFinished(new EventDelegate(instance, "jump_End"));
		GameUiController.InCrt_TweenP.onFinished.Clear();
		GameUiController.InCrt_TweenP.ResetToBeginning();
		GameUiController.InCrt_TweenP.Play(true);
		
		GameUiController.InCrt_TweenR.delay = 0;
		GameUiController.InCrt_TweenR.ResetToBeginning();
		GameUiController.InCrt_TweenR.Play(true);
		
		yield break;
	}
	
	/// <summary>
	/// Runs every ScoreTime seconds. During play (Gaming &gt;= 3) the gauge loses one point per
	/// tick while InCrt stands, stopping at 10. The bar's color steps from red at 99 to blue at 10
	/// at each multiple of ten. The width is gauge*7, 700 when full, which matches Score_Jump's
	/// tween target. E.g. at 0.03 s per tick, the gauge falls from 100 to 10 in 90 ticks, about 2.7
	/// s.
	/// </summary>
	IEnumerator ScoreGauge()
	{
		while(true)
		{
			if(GameManager.Gaming>=3)
			{
				if(GameManager.Score_Gauge>= 11 && canJump)
				{
					GameManager.Score_Gauge--;
				}
				
				switch(GameManager.Score_Gauge)
				{
					case 99:
						GameUiController.IScore_Gs.color = new Color(1.0f, 0, 0, 0.6f);
					break;
					
					case 90:
						GameUiController.IScore_Gs.color = new Color(0.9f, 0, 0.1f, 0.6f);
					break;
					
					case 80:
						GameUiController.IScore_Gs.color = new Color(0.8f, 0, 0.2f, 0.6f);
					break;
					
					case 70:
						GameUiController.IScore_Gs.color = new Color(0.7f, 0, 0.3f, 0.6f);
					break;
					
					case 60:
						GameUiController.IScore_Gs.color = new Color(0.6f, 0, 0.4f, 0.6f);
					break;
					
					case 50:
						GameUiController.IScore_Gs.color = new Color(0.5f, 0, 0.5f, 0.6f);
					break;
					
					case 40:
						GameUiController.IScore_Gs.color = new Color(0.4f, 0, 0.6f, 0.6f);
					break;
					
					case 30:
						GameUiController.IScore_Gs.color = new Color(0.3f, 0, 0.7f, 0.6f);
					break;
					
					case 20:
						GameUiController.IScore_Gs.color = new Color(0.2f, 0, 0.8f, 0.6f);
					break;
					
					case 10:
						GameUiController.IScore_Gs.color = new Color(0.1f, 0, 0.9f, 0.6f);
					break;
				}
			}
			
			GameUiController.IScore_Gs.width = GameManager.Score_Gauge*7;
			
			yield return new WaitForSeconds(ScoreTime);
		}
	}
	
	IEnumerator _Update()
	{
		while(true)
		{
			if(GameManager.Gaming>=3)
			{
				switch(PlayerData.Usr_Para.Gamemode)
				{
					case 0:
						// In mode 0, the InEnd objects climb E0_Speed units each frame. Once InEnd
						// is 310 or more above the floor line, E_Time accumulates, and the run
						// ends when it exceeds Tw_JDelay_F. Only Revive and Shark_Atk1 clear
						// E_Time, so the grace time is shared across repeated spells above the
						// line.
						GameManager.E_Meter += GameManager.E0_Speed;
						
						GameUiController._InEnd.transform.localPosition = new Vector2(GameUiController._InEnd.transform.localPosition.x, GameUiController._InEnd.transform.localPosition.y + GameManager.E0_Speed);
						GameUiController._InEnd2.transform.localPosition = new Vector2(GameUiController._InEnd2.transform.localPosition.x, GameUiController._InEnd2.transform.localPosition.y + GameManager.E0_Speed);
						
						if(GameUiController._InEnd.transform.localPosition.y>=(GameManager.J_Meter*GameManager.Floor_Interval[PlayerData.Usr_Para.Gamemode]) + 310)
						{
							if(GameManager.E_Time > GameManager.Tw_JDelay_F)
							{
								GameManager.E_Why = 1;
								StartCoroutine("GameOver");
							}
							else
							{
								GameManager.E_Time += Time.deltaTime;
							}
						}
					break;
				
					case 1:
						// In mode 1, a 1.6 s countdown on E_Time starts Shark_Atk0. During the
						// attack, E1_Shark_Current counts up toward E1_Shark_Max and is drawn as
						// the sprite's fill, with alpha at least 0.5. After the strike (E1_Atk),
						// being still at or below E1_Limit ends the run once E_Time exceeds
						// Tw_JDelay_F. E_Time is not cleared when the attack begins, so it already
						// holds the countdown.
						if(GameManager.E1_Ing.Equals(false))
						{
							if(GameManager.E_Time > 1.6f)
							{
								GameManager.E1_Ing = true;
								StartCoroutine("Shark_Atk0");
							}
							else
							{
								GameManager.E_Time += Time.deltaTime;
							}
						}
						else
						{
							GameManager.E1_Shark_Current += Time.deltaTime;
							
							GameUiController.InCrt_Eff4_Spr.alpha = Mathf.Max(GameManager.E1_Shark_Current/GameManager.E1_Shark_Max, 0.5f);
							GameUiController.InCrt_Eff4_Spr.fillAmount = GameManager.E1_Shark_Current/GameManager.E1_Shark_Max;
							
							if(GameManager.E1_Atk && GameManager.J_Meter<=GameManager.E1_Limit)
							{
								if(GameManager.E_Time > GameManager.Tw_JDelay_F)
								{
									GameManager.E_Why = 3;
								
									StartCoroutine("GameOver");
								}
								else
								{
									GameManager.E_Time += Time.deltaTime;
								}
							}
						}

						// The object at index 2 of the current slot ends the run when its x is
						// between -50 and 50 while InCrt stands on that slot.
						if(GameUiController.Pool_Floor[GameManager.J_Count][2].activeSelf)
						{
							if(GameUiController.Pool_Floor[GameManager.J_Count][2].transform.localPosition.x>=-50)
							{
								if(GameUiController.Pool_Floor[GameManager.J_Count][2].transform.localPosition.x<=50)
								{
									if(canJump)
									{
										GameManager.E_Why = 2;
										StartCoroutine("GameOver");
									}
								}
							}
						}
					break;
				}
			}
			
			yield return new WaitForEndOfFrame();
		}
	}
	
	/// <summary>
	/// Punch zoom: scale up to 1.5 in 0.2 s, then back to 1 over 2.8 s.
	/// </summary>
	IEnumerator MapZoom()
	{
		GameUiController.InMap_TweenS.from = GameUiController.InMap_TweenS.transform.localScale;
		GameUiController.InMap_TweenS.to = new Vector2(1.5f, 1.5f);
		GameUiController.InMap_TweenS.duration = 0.2f;
		GameUiController.InMap_TweenS.ResetToBeginning();
		GameUiController.InMap_TweenS.Play(true);
		
		yield return new WaitForSeconds(GameUiController.InMap_TweenS.duration);
		
		GameUiController.InMap_TweenS.from = new Vector2(1.5f, 1.5f);
		GameUiController.InMap_TweenS.to = Vector2.one;
		GameUiController.InMap_TweenS.duration = 2.8f;
		GameUiController.InMap_TweenS.ResetToBeginning();
		GameUiController.InMap_TweenS.Play(true);
		
		yield break;
	}
	
	/// <summary>
	/// One shark attack, started by _Update. E1_Limit = J_Meter + E1_Count is the floor to climb
	/// past before the strike; e.g. 10 + 5 = 15, shown as 6. The shark shakes and InEnd2s[1] rises.
	/// _Update only advances E1_Shark_Current during play, so the wait below pauses while Gaming
	/// &lt; 3.
	/// </summary>
	IEnumerator Shark_Atk0()
	{
		GameManager.E1_Limit = GameManager.J_Meter + GameManager.E1_Count;
		GameManager.E1_Shark_Current = 0;
		
		GameUiController.InCrt_Eff4_Spr.alpha = 0.5f;
		GameUiController.InCrt_Eff4_Spr.fillAmount = 1;
		
		GameUiController.InCrt_Eff_Cnt[4].text = Mathf.Max(GameManager.E1_Limit - GameManager.J_Meter + 1, 0).ToString();
		
		GameUiController.InCrt_Eff[4].SetActive(true);
		
		GameUiController.InEnds_TweenP[1].from = new Vector2(-5, -150);
		GameUiController.InEnds_TweenP[1].to = new Vector2(5, -150);
		GameUiController.InEnds_TweenP[1].duration = 0.1f;
		GameUiController.InEnds_TweenP[1].delay = 0;
			
		GameUiController.InEnds_TweenP[1].ResetToBeginning();
		GameUiController.InEnds_TweenP[1].Play(true);
		
		GameUiController.InEnd2s_TweenP[1].from = new Vector2(0, -300);
		GameUiController.InEnd2s_TweenP[1].to = new Vector2(0, GameManager.E1_Count*GameManager.Floor_Interval[PlayerData.Usr_Para.Gamemode]);
		GameUiController.InEnd2s_TweenP[1].duration = 0.8f;
		GameUiController.InEnd2s_TweenP[1].delay = 0f;
		
		GameUiController.InEnd2s_TweenP[1].ResetToBeginning();
		GameUiController.InEnd2s_TweenP[1].Play(true);
		
		while(GameManager.E1_Shark_Current<=GameManager.E1_Shark_Max)
		{
			yield return new WaitForEndOfFrame();
		}
		
		GameUiController.InEnds[1].transform.localPosition = new Vector2(0, -150);
		GameUiController.InEnds_TweenP[1].enabled = false;
		
		Vector2 Position_First = GameUiController._InEnd.transform.localPosition;
		
		GameUiController.InEnd_TweenP.from = Position_First;
		
		// The strike reaches (E1_Limit+3) floor intervals if J_Meter has passed the limit,
		// otherwise (J_Meter+4); e.g. with limit 15 it is 18 at J_Meter 16 and 16 at J_Meter 12.
		if(GameManager.J_Meter>GameManager.E1_Limit)
		{
			GameUiController.InEnd_TweenP.to = new Vector2(0, (GameManager.E1_Limit+3)*GameManager.Floor_Interval[PlayerData.Usr_Para.Gamemode]);
		}
		else
		{
			GameUiController.InEnd_TweenP.to = new Vector2(0, (GameManager.J_Meter+4)*GameManager.Floor_Interval[PlayerData.Usr_Para.Gamemode]);
		}
		GameUiController.InEnd_TweenP.duration = 0.2f;
		GameUiController.InEnd_TweenP.delay = 0;
		
		GameUiController.InEnd_TweenP.ResetToBeginning();
		GameUiController.InEnd_TweenP.Play(true);
		
		SoundManager.Play_FX(SoundManager.instance.FX_Shark_Atk);
		
		yield return new WaitForSeconds(GameUiController.InEnd_TweenP.duration);
		
		// E1_Atk lets _Update end the run while J_Meter is still at or below E1_Limit.
		GameManager.E1_Atk = true;
		
		GameUiController.InCrt_Eff[4].SetActive(false);
		
		GameUiController.InEnd_TweenP.from = GameUiController._InEnd.transform.localPosition;
		GameUiController.InEnd_TweenP.to = Position_First;
		GameUiController.InEnd_TweenP.duration = 0.8f;
		GameUiController.InEnd_TweenP.delay = 0.8f;
		
		GameUiController.InEnd_TweenP.ResetToBeginning();
		GameUiController.InEnd_TweenP.Play(true);
		
		GameUiController.InEnd2s_TweenP[1].from = GameUiController.InEnd2s[1].transform.localPosition;
		GameUiController.InEnd2s_TweenP[1].to = new Vector2(0, -300);
		GameUiController.InEnd2s_TweenP[1].duration = 0.8f;
		GameUiController.InEnd2s_TweenP[1].delay = 0.8f;
		
		GameUiController.InEnd2s_TweenP[1].ResetToBeginning();
		GameUiController.InEnd2s_TweenP[1].Play(true);
		
		// Waits out the return tweens (0.8 s delay plus 0.8 s) before resetting through
		// Shark_Atk1.
		yield return new WaitForSeconds(GameUiController.InEnd_TweenP.duration + GameUiController.InEnd_TweenP.delay);
		
		StartCoroutine("Shark_Atk1");
		
		yield break;
	}
	
	/// <summary>
	/// Resets the shark cycle. It restores the InEnd_TweenP timing that Shark_Atk0 overrode and the
	/// wide sway, puts InEnd2 on the floor line and the marker at -300, and clears E_Time and the
	/// E1 flags so _Update's 1.6 s countdown starts over. GameStart, Revive and a mode 1 type 4
	/// pickup start it by name, after stopping any running Shark_Atk0.
	/// </summary>
	IEnumerator Shark_Atk1()
	{
		GameUiController.InCrt_Eff[4].SetActive(false);
		GameUiController.InEnd_TweenP.duration = GameManager.Tw_FSpeed;
		GameUiController.InEnd_TweenP.delay = GameManager.Tw_FDelay;
		
		GameUiController.InEnds_TweenP[1].from = new Vector2(-50, -150);
		GameUiController.InEnds_TweenP[1].to = new Vector2(50, -150);
		GameUiController.InEnds_TweenP[1].duration = 0.3f;
		GameUiController.InEnds_TweenP[1].delay = 0f;
	
		GameUiController.InEnds_TweenP[1].ResetToBeginning();
		
		GameUiController._InEnd2.transform.localPosition = new Vector2(0, GameManager.J_Meter*GameManager.Floor_Interval[PlayerData.Usr_Para.Gamemode]);
		
		GameUiController.InEnd2s[1].transform.localPosition = new Vector2(0, -300);
		
		yield return new WaitForFixedUpdate();
		
		GameUiController.InEnds_TweenP[1].Play(true);
		
		GameManager.E_Time = 0;
		GameManager.E1_Ing = false;
		GameManager.E1_Atk = false;
		
		End_Down(false, 0);
		
		yield break;
	}
	
	/// <summary>
	/// Adds i to the score, or sets it when Reset is true, and always refills the gauge to 100 with
	/// tweens to the full-width red bar. For one- and two-floor jumps it also tallies J_Gauge by
	/// gauge level. jump_End passes ceil(gauge/10)*J_Power, so the index is ceil(gauge/10) - 1,
	/// from 0 to 9; e.g. gauge 55 gives index 5.
	/// </summary>
	public static void Score_Jump(bool Reset, int i)
	{
		if(!Reset)
		{
			GameManager.Score_Current += i;
			
			if(GameManager.J_Power > 0 && GameManager.J_Power < 3)
			{
				GameManager.J_Gauge[i/GameManager.J_Power - 1] ++;
			}
		}
		else
		{
			GameManager.Score_Current = i;
		}
		
		GameManager.Score_Gauge = 100;
		
		GameUiController.IScore_C.text = GameManager.Score_Current.ToString();
		
		GameUiController.IScoreG_TweenW.from = GameUiController.IScore_Gs.width;
		GameUiController.IScoreG_TweenW.to = 700;
		
		GameUiController.IScoreG_TweenC.from = GameUiController.IScore_Gs.color;
		GameUiController.IScoreG_TweenC.to = new Color(1.0f, 0, 0, 0.6f);
		
		GameUiController.IScoreG_TweenW.ResetToBeginning();
		GameUiController.IScoreG_TweenC.ResetToBeginning();
		
		GameUiController.IScoreG_TweenW.Play(true);
		GameUiController.IScoreG_TweenC.Play(true);
	}
	
	/// <summary>
	/// Adds to the carrot count, or sets it when Reset is true, then updates the label and replays
	/// its color and scale pulses.
	/// </summary>
	public static void Score_Carrot(bool Reset, int i) 
	{
		if (!Reset)
		{
			GameManager.Score_Carrot += i;
		}
		else
		{
			GameManager.Score_Carrot = i;
		}
		
		GameUiController.ICar.text = GameManager.Score_Carrot.ToString();

		GameUiController.ICar_TweenC.ResetToBeginning();
		GameUiController.ICar_TweenS.ResetToBeginning();

		GameUiController.ICar_TweenC.Play(true);
		GameUiController.ICar_TweenS.Play(true);
	}
}
