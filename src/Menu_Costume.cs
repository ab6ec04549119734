/*
 * Runs the costume menu. Once the shared UI references are ready, it binds NGUI click handlers,
 * then shows a filterable grid of costumes, two wearable layers with summed stat bars, and popups
 * for upgrading a costume or drawing a random one. Per-layer state lives in static arrays: Before
 * holds what is worn and Current what is selected, and most view methods read Laying to know which
 * layer they act on. Saves go through PlayerData.Data_Save with a numeric code, and the public
 * static *_Complete and _Ani_Popup2_* methods, which nothing in this class calls, update the view
 * with the outcome.
 */
using UnityEngine;
using System.Collections;

public class Menu_Costume : MonoBehaviour
{
	/// <summary>
	/// Set true only at the end of _Start, after the state arrays are allocated and the handlers
	/// bound; OnDisable clears it again.
	/// </summary>
	public static bool Loaded;

	/// <summary>
	/// Costume index worn on each layer, copied from PlayerData.Usr_Para.Costume by Set_Costume;
	/// Click_Costume falls back to it when the selected cell is clicked again.
	/// </summary>
	public static int[] Before;
	/// <summary>
	/// Costume index selected on each layer; equals Before until the player picks another cell, and
	/// is what Set_Stat, the wear buttons and the popups read.
	/// </summary>
	public static int[] Current;

	/// <summary>
	/// Indexed [stat, column]: columns 0 and 1 hold each layer's value including upgrade bonus,
	/// column 2 their sum capped at that stat's maximum.
	/// </summary>
	public static int[,] Stat;

	/// <summary>
	/// Set_Sort is passed this value again after every change in owned counts or upgrades, so the
	/// chosen filter survives refreshes.
	/// </summary>
	public static int Sorting; // 0.모든 캐릭터 1.알바생 2.보유중 3.미보유
	/// <summary>
	/// Also picks which layer Click_Costume and the popups act on, and which part of the stat text
	/// is highlighted; layer 1 can only be chosen once Usr_Para.Layer2 is 1.
	/// </summary>
	public static int Laying; // 0.라인 1 1.라인 2
	/// <summary>
	/// Rank of the selected costume on the active layer, read in Click_Popup; AdUpgrade uses row
	/// Ranking-1 of Per_Upgrade, so rank 1 reads row 0.
	/// </summary>
	public static int Ranking;

	/// <summary>
	/// While false, Ani_Popup plays the full reveal and then sets it true, so later runs go
	/// straight to the save until Click_Popup reopens the popup.
	/// </summary>
	public static bool Skiping;
	/// <summary>
	/// Per layer, true when the selection differs from what is worn and the selected costume is
	/// owned; Click_Costume recomputes it and Click_Wear_Complete clears one layer.
	/// </summary>
	public static bool[] Touched;

	/// <summary>
	/// 1 means the ad option is on: an upgrade confirm opens AdController.ShowRewardAd_Upgrade
	/// instead of the reveal, and the value is passed to Data_Save. AdUpgrade flips it between 0
	/// and 1.
	/// </summary>
	public static int Upgrade_Ad;

	/// <summary>
	/// Scratch slot. Each binding builds a new EventDelegate and adds it to a list, so overwriting
	/// this field leaves earlier bindings in place.
	/// </summary>
	private EventDelegate eventDelegate;

	void Start()
	{
		// Static methods start coroutines through instance, so it must be set before any of them
		// runs.
		instance = this;
		// _Start reads GameUiController's static references, so binding waits in Loading until
		// that controller reports itself loaded.
		StartCoroutine("Loading");
	}
	void OnDisable()
	{
		Loaded = false;
	}
	private IEnumerator Loading()
	{
		// Polls once per frame end with no timeout, until GameUiController.Loaded turns true.
		for(;;)
		{
			if(GameUiController.Loaded) 
			{
				_Start();
				
				break;
			}
			yield return new WaitForEndOfFrame();
		}
	}
	/// <summary>
	/// Binds every button to its handler with fixed arguments, paints each cell's star rating,
	/// prepares the gacha star tweens and allocates the state arrays; each onClick.Clear before Add
	/// keeps a repeated run from stacking handlers.
	/// </summary>
	private void _Start()
	{
		eventDelegate = new EventDelegate(this, "Click_Re_Gacha");
		GameUiController.MCostR_Tri[3].onClick.Clear();
		GameUiController.MCostR_Tri[3].onClick.Add(eventDelegate);
		
		eventDelegate = new EventDelegate(this, "Click_AdUpgrade");
		GameUiController.MCostP_Ad_Tri.onClick.Clear();
		GameUiController.MCostP_Ad_Tri.onClick.Add(eventDelegate);

		// Each detail button gets Click_Popup(i, 0): the button index picks upgrade (0) or gacha
		// (1), and stage 0 opens the popup.
		for(int i=0; i<GameUiController.MCost_Btn.Length; i++) 
		{
			eventDelegate = new EventDelegate(this, "Click_Popup");
			eventDelegate.parameters[0] = new EventDelegate.Parameter(i);
			eventDelegate.parameters[1] = new EventDelegate.Parameter(0);

			GameUiController.MCost_Btn[i].onClick.Clear();
			GameUiController.MCost_Btn[i].onClick.Add(eventDelegate);
		}
		for(int i=0; i<GameUiController.ChildCount_MCost; i++) 
		{
			eventDelegate = new EventDelegate(this, "Click_Costume");
			eventDelegate.parameters[0] = new EventDelegate.Parameter(i);
			
			GameUiController.MCosts_Tri[i].onClick.Clear();
			GameUiController.MCosts_Tri[i].onClick.Add(eventDelegate);

			// Click_Wear dispatches on the column j: 0 and 1 wear the selection on that layer, 2
			// and 3 clear that layer.
			for(int j=0; j<GameUiController.MCosts_BtnTri.GetLength(1); j++) 
			{
				eventDelegate = new EventDelegate(this, "Click_Wear");
				eventDelegate.parameters[0] = new EventDelegate.Parameter(i);
				eventDelegate.parameters[1] = new EventDelegate.Parameter(j);
				
				GameUiController.MCosts_BtnTri[i,j].onClick.Clear();
				GameUiController.MCosts_BtnTri[i,j].onClick.Add(eventDelegate);
			}
		}
		for(int i=0; i<GameUiController.MCost_Sorts_Tri.Length; i++) 
		{
			eventDelegate = new EventDelegate(this, "Click_Sort");
			eventDelegate.parameters[0] = new EventDelegate.Parameter(i);
			
			GameUiController.MCost_Sorts_Tri[i].onClick.Clear();
			GameUiController.MCost_Sorts_Tri[i].onClick.Add(eventDelegate);
		}
		for(int i=0; i<GameUiController.MCost_Layers_Tri.Length; i++) 
		{
			eventDelegate = new EventDelegate(this, "Click_Layer");
			eventDelegate.parameters[0] = new EventDelegate.Parameter(i);
			
			GameUiController.MCost_Layers_Tri[i].onClick.Clear();
			GameUiController.MCost_Layers_Tri[i].onClick.Add(eventDelegate);
		}
		eventDelegate = new EventDelegate(this, "Click_Layer2_Lock");

		GameUiController.MCost_Layer2_Lock.onClick.Clear();
		GameUiController.MCost_Layer2_Lock.onClick.Add(eventDelegate);

		// Cells whose Type is 0 are skipped here, and every Set_Sort filter also hides them.
		for(int i=0; i<GameUiController.ChildCount_MCost; i++) 
		{
			if(!PlayerData.Dat_Costume.Type[i].Equals(0)) 
			{
				GameUiController.MCosts_Spr[i].spriteName = PlayerData.Dat_Costume.File[i];
				
				// Star k shows when Rank exceeds k, so rank 2 lights stars 0 and 1 and hides star
				// 2.
				if(PlayerData.Dat_Costume.Rank[i] > 0)
					GameUiController.MCosts_Star[i,0].SetActive(true);
				else
					GameUiController.MCosts_Star[i,0].SetActive(false);

				if(PlayerData.Dat_Costume.Rank[i] > 1)
					GameUiController.MCosts_Star[i,1].SetActive(true);
				else
					GameUiController.MCosts_Star[i,1].SetActive(false);

				if(PlayerData.Dat_Costume.Rank[i] > 2)
					GameUiController.MCosts_Star[i,2].SetActive(true);
				else
					GameUiController.MCosts_Star[i,2].SetActive(false);
			}
		}
		for(int i=0; i<GameUiController.MCostR_Stars.Length; i++) 
		{
			// Each result star drops from 100 units above its resting place, shrinks from double
			// size and fades in over 0.4 s. Star i waits for the background tween's duration plus
			// 0.5 s per index, so star 2 starts 1 s after star 0.
			GameUiController.MCostR_Star_TweenP[i].from = new Vector2(
				GameUiController.MCostR_Stars[i].transform.localPosition.x, 
				GameUiController.MCostR_Stars[i].transform.localPosition.y + 100
				);
			GameUiController.MCostR_Star_TweenP[i].to = GameUiController.MCostR_Stars[i].transform.localPosition;
			GameUiController.MCostR_Star_TweenP[i].duration = 0.4f;
			GameUiController.MCostR_Star_TweenP[i].delay = GameUiController.MCostR_StarBG_TweenP.duration + 0.5f * i;

			GameUiController.MCostR_Star_TweenS[i].from = new Vector2(2, 2);
			GameUiController.MCostR_Star_TweenS[i].to = Vector2.one;
			GameUiController.MCostR_Star_TweenS[i].duration = 0.4f;
			GameUiController.MCostR_Star_TweenS[i].delay = GameUiController.MCostR_StarBG_TweenP.duration + 0.5f * i;

			GameUiController.MCostR_Star_TweenA[i].from = 0f;
			GameUiController.MCostR_Star_TweenA[i].to = 1f;
			GameUiController.MCostR_Star_TweenA[i].duration = 0.4f;
			GameUiController.MCostR_Star_TweenA[i].delay = GameUiController.MCostR_StarBG_TweenP.duration + 0.5f * i;
		}

		// Two entries each, one per layer; Set_Stat and Click_Costume loop over these lengths.
		Touched	= new bool[2];
		Before	= new int[2];
		Current	= new int[2];
		
		Stat	= new int[PlayerData.Dat_Limit.Stat_Lim, 3];

		GameUiController.MCost_Layer2_Price.text	= PlayerData.Dat_Shop_Money.Layer2.ToString();

		GameUiController.Selects3_Price.text 		= PlayerData.Dat_Shop_Money.Layer2.ToString();

		GameUiController.MCostP_Ad_Icon.spriteName= "Item_AD";
		GameUiController.MCostP_Ad_Icon.color	= Color.red;
		GameUiController.MCostP_Ad_Close.SetActive(false);
		GameUiController.MCostP_Ad_Lab[0].gameObject.SetActive(false);
		
		GameUiController.MCostR_StarBG_TweenP.duration = 0.4f;
		GameUiController.MCostR_StarBG_TweenS.duration = 0.4f;

		// The popup, the result panel and the effect start hidden; Click_Popup and the result
		// coroutines turn them on.
		GameUiController._MCostP.SetActive(false);
		GameUiController._MCostR.SetActive(false);
		GameUiController.MCostP_Eft.SetActive(false);

		GameUiController.IMenus1_Eye.spriteName = "Crt_Cry";

		// Only from here may Open_Costume and the other static entry points run, since they index
		// Before, Current, Stat and Touched.
		Loaded = true;
	}
	/// <summary>
	/// Resets the menu on each open: hides badges, selection markers and buttons, returns to filter
	/// 0 and layer 0, reloads what both layers wear and rebuilds the stats. Needs _Start to have
	/// run, because it reads arrays allocated there.
	/// </summary>
	public static void Open_Costume()
	{
		for(int i=0; i<PlayerData.Dat_Limit.Costume_Lim; i++) 
		{
			GameUiController.MCosts_New[i].SetActive(false);
			GameUiController.MCosts_Event[i].SetActive(false);
			GameUiController.MCosts_News[i].Reposition();

			for(int j=0; j<GameUiController.MCosts_Target.GetLength(1); j++) 
			{
				GameUiController.MCosts_Target[i,j].SetActive(false);
			}
			for(int k=0; k<GameUiController.MCosts_Wear.GetLength(1); k++) 
			{
				GameUiController.MCosts_Wear[i,k].SetActive(false);
				GameUiController.MCosts_Btn[i,k].SetActive(false);
			}
		}

		for(int i=0; i<GameUiController.ChildCount_MCost_Stat; i++) 
		{
			// Each max bar is 3.2 units per point plus 4, so a max of 50 gives 164; Set_Stat draws
			// the filled bars on the same 3.2 scale.
			GameUiController.MCost_Stats_Max[i].width = (int)(PlayerData.Dat_Limit.Stat_Max[i] * 3.2f) + 4;
		}

		// Set before Set_Stat runs, since it reads Laying to choose which layer's part to
		// highlight.
		Sorting = 0;
		Laying = 0;

		Set_Sort(Sorting);
		Set_Layers(Laying);
		
		// Set_Costume fills Before and Current for one layer, and Set_Stat adds both layers, so
		// both must be loaded first.
		Set_Costume(0);
		Set_Costume(1);
		Set_Stat();

		// Springs the grid panel back to its start position (-210, 0) with strength 8.
		SpringPanel.Begin(GameUiController.MCost_Spring, new Vector2(-210, 0), 8);
	}
	private void Click_Sort(int i)
	{
		SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);
		
		Sorting = i; Set_Sort(Sorting);
	}
	/// <summary>
	/// Refreshes each cell's count, lock and upgrade labels, highlights sort tab i, then shows only
	/// the cells that pass filter i and lays the grid out again.
	/// </summary>
	public static void Set_Sort(int i)
	{
		for(int j=0; j<PlayerData.Dat_Limit.Costume_Lim; j++) 
		{
			if(!PlayerData.Dat_Costume.Type[j].Equals(0)) 
			{
				// Owned count sets the look: above 1 shows a count such as "x3", exactly 1 hides
				// the count, and 0 greys the sprite to 30% and shows the lock overlay.
				if(PlayerData.Usr_Cost.Costume[j] > 1) 
				{
					GameUiController.MCosts_Cnt[j].gameObject.SetActive(true);
					GameUiController.MCosts_Cnt[j].text = string.Format("x" + PlayerData.Usr_Cost.Costume[j]);

					GameUiController.MCosts_Spr[j].color = new Color(1, 1, 1);
					GameUiController.MCosts_Close[j].SetActive(false);
				}
				else if(PlayerData.Usr_Cost.Costume[j] > 0) 
				{
					GameUiController.MCosts_Cnt[j].gameObject.SetActive(false);
					GameUiController.MCosts_Cnt[j].text = string.Format("x" + PlayerData.Usr_Cost.Costume[j]);
					
					GameUiController.MCosts_Spr[j].color = new Color(1, 1, 1);
					GameUiController.MCosts_Close[j].SetActive(false);
				}
				else 
				{
					GameUiController.MCosts_Cnt[j].gameObject.SetActive(false);
					
					GameUiController.MCosts_Spr[j].color = new Color(0.3f, 0.3f, 0.3f);
					GameUiController.MCosts_Close[j].SetActive(true);
				}
				// Upgrade level 0 hides the label; level 2 shows "+2".
				if(PlayerData.Usr_Cost.Upgrade[j] > 0) 
				{
					GameUiController.MCosts_Upg[j].gameObject.SetActive(true);
					GameUiController.MCosts_Upg[j].text = string.Format("+" + PlayerData.Usr_Cost.Upgrade[j]);
				}
				else 
				{
					GameUiController.MCosts_Upg[j].gameObject.SetActive(false);
				}
			}
		}

		// Every tab is reset to the normal colour first, so only the chosen one keeps the
		// highlight.
		for(int j=0; j<GameUiController.MCost_Sorts_Tri.Length; j++) 
		{
			GameUiController.MCost_Sorts_BG[j].color = GameManager.Color_Sort[0];
		}
		GameUiController.MCost_Sorts_BG[i].color = GameManager.Color_Sort[1];

		// Filter 0 keeps every costume with a nonzero Type, 1 only Type 3, 2 the owned ones and 3
		// the unowned ones; only filters 1 and 3 spring the panel back to the start.
		switch(i) 
		{
			case 0: 
			{
				for(int j=0; j<PlayerData.Dat_Limit.Costume_Lim; j++) 
				{
					if(!PlayerData.Dat_Costume.Type[j].Equals(0)) 
					{
						GameUiController.MCosts[j].SetActive(true);
					}
					else 
					{
						GameUiController.MCosts[j].SetActive(false);
					}
				}

				break;
			}
			case 1: 
			{
				SpringPanel.Begin(GameUiController.MCost_Spring, new Vector2(-210, 0), 8);

				for(int j=0; j<PlayerData.Dat_Limit.Costume_Lim; j++) 
				{
					if(PlayerData.Dat_Costume.Type[j].Equals(3)) 
					{
						GameUiController.MCosts[j].SetActive(true);
					}
					else 
					{
						GameUiController.MCosts[j].SetActive(false);
					}
				}

				break;
			}
			case 2: 
			{
				for(int j=0; j<PlayerData.Dat_Limit.Costume_Lim; j++) 
				{
					if(PlayerData.Usr_Cost.Costume[j] > 0 && !PlayerData.Dat_Costume.Type[j].Equals(0)) 
					{
						GameUiController.MCosts[j].SetActive(true);
					}
					else 
					{
						GameUiController.MCosts[j].SetActive(false);
					}
				}

				break;
			}
			case 3: 
			{
				SpringPanel.Begin(GameUiController.MCost_Spring, new Vector2(-210, 0), 8);

				for(int j=0; j<PlayerData.Dat_Limit.Costume_Lim; j++) 
				{
					if(PlayerData.Usr_Cost.Costume[j].Equals(0) && !PlayerData.Dat_Costume.Type[j].Equals(0)) 
					{
						GameUiController.MCosts[j].SetActive(true);
					}
					else 
					{
						GameUiController.MCosts[j].SetActive(false);
					}
				}

				break;
			}
		}

		// Runs after the visibility changes so the grid lays out the new set of cells.
		GameUiController.MCost_Grid.Reposition();
	}
	/// <summary>
	/// Recomputes both layers' values and their capped total for each stat, rewrites the labels
	/// with the active layer's part marked, and restarts every bar tween from 0. Example: layer 0
	/// with base 10, upgrade 2 and Upgrade_Abl 3 gives 16, layer 1 with base 5 gives 5, and with a
	/// max of 20 the total is min(21, 20) = 20.
	/// </summary>
	public static void Set_Stat()
	{
		for(int i=0; i<PlayerData.Dat_Limit.Stat_Lim; i++) 
		{
			for(int j=0; j<Current.Length; j++) 
			{
				// The upgrade level of costume Current[j] adds the same bonus to every stat of
				// that costume.
				Stat[i,j] = PlayerData.Dat_Costume.Stat[Current[j],i] + PlayerData.Usr_Cost.Upgrade[Current[j]] * PlayerData.Dat_Limit.Upgrade_Abl;
			}
			
			Stat[i,2] = Mathf.Min(Stat[i,0] + Stat[i,1], PlayerData.Dat_Limit.Stat_Max[i]);

			// The arrow marker and yellow colour go on the part that comes from the active layer.
			if(Laying.Equals(0)) 
			{
				GameUiController.MCost_Stats_Point[i].text = string.Format(
					"[ffff33]▶" + Stat[i,0] + "[-]" + "+" + Stat[i,1] + " / " + PlayerData.Dat_Limit.Stat_Max[i]
					);
			}
			else 
			{
				GameUiController.MCost_Stats_Point[i].text = string.Format(
					Stat[i,0] + "+" + "[ffff33]" + Stat[i,1] + "◀[-]" + " / " + PlayerData.Dat_Limit.Stat_Max[i]
					);
			}

			// Widths use 3.2 units per point, clamped to the stat's maximum: 16 points gives 51.2,
			// truncated to 51.
			GameUiController.MCost_Stats_TweenW[i,0].to = (int)Mathf.Min(Stat[i,0] * 3.2f, PlayerData.Dat_Limit.Stat_Max[i] * 3.2f);
			GameUiController.MCost_Stats_TweenW[i,1].to = (int)Mathf.Min(Stat[i,2] * 3.2f, PlayerData.Dat_Limit.Stat_Max[i] * 3.2f);

			for(int j=0; j<GameUiController.MCost_Stats_TweenW.GetLength(1); j++) 
			{
				GameUiController.MCost_Stats_TweenW[i,j].from = 0;
				GameUiController.MCost_Stats_TweenW[i,j].ResetToBeginning();
				GameUiController.MCost_Stats_TweenW[i,j].Play(true);
			}

			// Percent is total × Stat_Abl × 100, rounded; a total of 20 with Stat_Abl 0.01 shows
			// 20%.
			GameUiController.MCost_Stats_Name[i].text = string.Format(Localization.Get("stat"+i) + " : " + Mathf.RoundToInt(Stat[i,2] * PlayerData.Dat_Limit.Stat_Abl[i] * 100) + "%");
		}
	}
	/// <summary>
	/// Layer 1 can be switched to only once bought; otherwise the tab opens the purchase dialog
	/// instead.
	/// </summary>
	private void Click_Layer(int i)
	{
		SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);
		
		if(i.Equals(1)) 
		{
			if(PlayerData.Usr_Para.Layer2.Equals(1)) 
			{
				Laying = i; Set_Layers(Laying);
			}
			else 
			{
				Click_Layer2_Lock();
			}
		}
		else 
		{
			Laying = i; Set_Layers(Laying);
		}
	}
	/// <summary>
	/// Clears and rebinds the confirm button of dialog 3 every time, so a press there runs only the
	/// purchase handler.
	/// </summary>
	private void Click_Layer2_Lock()
	{
		SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);

		eventDelegate = new EventDelegate(instance, "Click_Layers_Lock2");
		GameUiController.Selects_Tri[3][0].onClick.Clear();
		GameUiController.Selects_Tri[3][0].onClick.Add(eventDelegate);

		Menu_InGame.Select(3, true, false, "popup_layer2", null);
	}
	/// <summary>
	/// Checks currency index 1 against the layer price, then whether the layer is already bought,
	/// and only then calls Data_Save with code 23; Click_Layers_Lock2_Complete is the method here
	/// that stores the unlock.
	/// </summary>
	private void Click_Layers_Lock2()
	{
		SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);

		if(PlayerData.Usr_Para.Money[1] < PlayerData.Dat_Shop_Money.Layer2) 
		{
			Click_Layers_Lock2_Error(0);
		}
		else if(PlayerData.Usr_Para.Layer2.Equals(1)) 
		{
			Click_Layers_Lock2_Error(1);
		}
		else 
		{
			PlayerData.Data_Save(23, 0, 0, "0");
		}
	}
	public static void Click_Layers_Lock2_Error(int i)
	{
		switch(i) 
		{
			case 0: 
			{
				Menu_Message.Message_Text("message_dia_not"); break;
			}
			case 1: 
			{
				Menu_Message.Message_Text("message_buyed"); break;
			}
		}
	}
	public static void Click_Layers_Lock2_Complete(int i)
	{
		// Set_Layers and Click_Layer treat layer 1 as unlocked only when this is 1.
		PlayerData.Usr_Para.Layer2 = i;
		
		Menu_Message.Message_Text("message_costume_layer2");
	}
	/// <summary>
	/// Applies the lock overlay and layer i's colours, then rebuilds the stats, because the
	/// highlighted part of the stat text follows Laying; callers set Laying first.
	/// </summary>
	public static void Set_Layers(int i)
	{
		if(PlayerData.Usr_Para.Layer2.Equals(1)) 
		{
			GameUiController.MCost_Layer2_Lock.gameObject.SetActive(false);
		}
		else 
		{
			GameUiController.MCost_Layer2_Lock.gameObject.SetActive(true);
		}

		for(int j=0; j<PlayerData.Dat_Limit.Costume_Lim; j++) 
		{
			// Every cell background takes the active layer's highlight colour, so the grid shows
			// which layer a click will change.
			GameUiController.MCosts_BG[j].color = GameManager.Color_Layer[i,1];
		}
		for(int j=0; j<GameUiController.MCost_Layers_BG.Length; j++) 
		{
			GameUiController.MCost_Layers_BG[j].color = GameManager.Color_Layer[j,0];
		}
		GameUiController.MCost_Layers_BG[i].color = GameManager.Color_Layer[i,1];

		GameUiController.MCost_Grid.Reposition();
		Set_Stat();
	}
	/// <summary>
	/// Selection logic for the active layer, in three cases. Clicking the selected cell reverts to
	/// the worn costume; clicking the worn cell selects it; clicking any other cell selects it and
	/// shows its button in column Laying. Example with 4 worn: clicking 7 selects 7 and shows
	/// column Laying; clicking 7 again returns to 4 and shows column Laying+2, unless the index is
	/// 0.
	/// </summary>
	private void Click_Costume(int i)
	{
		SoundManager.Play_FX(SoundManager.instance.FX_Click_Costume);

		// Clears the old selection's marker and buttons first, since Current[Laying] is
		// overwritten below.
		GameUiController.MCosts_Target[Current[Laying],Laying].SetActive(false);
		GameUiController.MCosts_Btn[Current[Laying],Laying].SetActive(false);
		GameUiController.MCosts_Btn[Current[Laying],Laying+2].SetActive(false);
		GameUiController.MCosts_Grid[Current[Laying]].Reposition();

		if(i.Equals(Current[Laying])) 
		{
			Current[Laying] = Before[Laying];
			GameUiController.MCosts_Btn[Current[Laying],Laying].SetActive(false);
			if(!Current[Laying].Equals(0)) GameUiController.MCosts_Btn[Current[Laying],Laying+2].SetActive(true);
		}
		else if(i.Equals(Before[Laying])) 
		{
			Current[Laying] = i;
			GameUiController.MCosts_Btn[Current[Laying],Laying].SetActive(false);
			if(!Current[Laying].Equals(0)) GameUiController.MCosts_Btn[Current[Laying],Laying+2].SetActive(true);
		}
		else 
		{
			Current[Laying] = i;
			GameUiController.MCosts_Btn[Current[Laying],Laying].SetActive(true);
			GameUiController.MCosts_Btn[Current[Laying],Laying+2].SetActive(false);
		}

		GameUiController.MCosts_Target[Current[Laying],Laying].SetActive(true);
		GameUiController.MCosts_Grid[Current[Laying]].Reposition();

		// Index 0 hides this layer's preview avatar, and the buttons in column Laying+2 are never
		// shown for it.
		if(Current[Laying].Equals(0)) 
		{
			GameUiController.MCost_Preset_Avt[Laying].gameObject.SetActive(false);
		}
		else 
		{
			GameUiController.MCost_Preset_Avt[Laying].gameObject.SetActive(true);
		}
		// Recomputes Touched for both layers, not only the active one.
		for(int j=0; j<Touched.Length; j++) 
		{
			if(!Before[j].Equals(Current[j]) && !PlayerData.Usr_Cost.Costume[Current[j]].Equals(0)) 
			{
				Touched[j] = true;
			}
			else 
			{
				Touched[j] = false;
			}
		}

		GameUiController.MCost_Preset_Avt[Laying].spriteName = PlayerData.Dat_Costume.File[Current[Laying]];
		// Switched off and on so Unity runs OnEnable again on the preview's components after the
		// sprite change.
		GameUiController.MCost_Preset.SetActive(false);
		GameUiController.MCost_Preset.SetActive(true);
		Set_Stat();

		StartCoroutine("Ani_Costume");
	}
	/// <summary>
	/// Bounces the preview twice: up 10 units over 0.1 s, down over 0.06 s, waiting each tween's
	/// duration before the next step.
	/// </summary>
	private IEnumerator Ani_Costume()
	{
		for(int i=0; i<4; i++) 
		{
			if(i%2==0) 
			{
				GameUiController.MCost_Preset_TweenP.from = new Vector2(0, 380);
				GameUiController.MCost_Preset_TweenP.to = new Vector2(0, 390);

				GameUiController.MCost_Preset_TweenP.duration = 0.1f;
				
				GameUiController.MCost_Preset_TweenP.ResetToBeginning();
				GameUiController.MCost_Preset_TweenP.Play(true);
			}
			else 
			{
				GameUiController.MCost_Preset_TweenP.from = new Vector2(0, 390);
				GameUiController.MCost_Preset_TweenP.to = new Vector2(0, 380);

				GameUiController.MCost_Preset_TweenP.duration = 0.06f;
				
				GameUiController.MCost_Preset_TweenP.ResetToBeginning();
				GameUiController.MCost_Preset_TweenP.Play(true);
			}
			yield return new WaitForSeconds(GameUiController.MCost_Preset_TweenP.duration);
		}
		yield break;
	}
	/// <summary>
	/// A costume already worn on the other layer is refused unless it is index 0, and an unowned
	/// selection is refused. Cases 2 and 3 save 0 for their layer and keep the other layer's worn
	/// costume.
	/// </summary>
	private void Click_Wear(int i, int j)
	{
		SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);
		
		switch(j) 
		{
			case 0: 
			{
				if(Current[0].Equals(Before[1]) && Current[0]>0) 
				{
					Click_Wear_Error(0);
				}
				else if(PlayerData.Usr_Cost.Costume[Current[0]].Equals(0)) 
				{
					Click_Wear_Error(1);
				}
				else 
				{
					// Code 22 takes layer 0's index, layer 1's index, and "0" or "1" matching the
					// layer being changed.
					PlayerData.Data_Save(22, Current[0], Before[1], "0");
				}

				break;
			}
			case 1: 
			{
				if(Current[1].Equals(Before[0]) && Current[1]>0) 
				{
					Click_Wear_Error(0);
				}
				else if(PlayerData.Usr_Cost.Costume[Current[1]].Equals(0)) 
				{
					Click_Wear_Error(1);
				}
				else 
				{
					PlayerData.Data_Save(22, Before[0], Current[1], "1");
				}
				
				break;
			}
			case 2: 
			{
				PlayerData.Data_Save(22, 0, Before[1], "0");
				break;
			}
			case 3: 
			{
				PlayerData.Data_Save(22, Before[0], 0, "1");
				break;
			}
		}
	}
	public static void Click_Wear_Error(int i)
	{
		switch(i) 
		{
			case 0: 
			{
				Menu_Message.Message_Text("message_costume_same"); break;
			}
			case 1: 
			{
				Menu_Message.Message_Text("message_costume_not"); break;
			}
		}
	}
	/// <summary>
	/// Clears layer i's selection UI and the worn mark on its previous costume, then reloads
	/// through Set_Costume from Usr_Para.Costume; the new costume shows as worn only if that value
	/// already holds it.
	/// </summary>
	public static void Click_Wear_Complete(int i)
	{
		Touched[i] = false;

		GameUiController.MCosts_Target[Current[i],i].SetActive(false);
		GameUiController.MCosts_Btn[Current[i],i].SetActive(false);
		GameUiController.MCosts_Btn[Current[i],i+2].SetActive(false);

		GameUiController.MCosts_Wear[Before[i],i].SetActive(false);

		Set_Costume(i);
		Set_Stat();
	}
	/// <summary>
	/// Adds Number copies to the owned count and refreshes the grid with the current filter. Any
	/// Number of 0 or more shows the new badge, while -1, as used after an upgrade, removes one
	/// copy without a badge.
	/// </summary>
	public static void Get_Costume(int Index, int Number, bool fx)
	{
		if(Number >= 0) 
		{
			GameUiController.MCosts_New[Index].SetActive(true);
			GameUiController.MCosts_News[Index].Reposition();
		}

		PlayerData.Usr_Cost.Costume[Index] += Number;

		Set_Sort(Sorting);
	}
	public static void Up_Costume(int Index, int Number, bool fx)
	{
		// Sets the upgrade level outright rather than adding to it.
		PlayerData.Usr_Cost.Upgrade[Index] = Number;

		Set_Sort(Sorting);
	}
	/// <summary>
	/// Loads layer i's worn costume into both Before and Current, marks its cell as selected and
	/// worn, and pushes its sprite to the avatar views outside this menu as well.
	/// </summary>
	public static void Set_Costume(int i)
	{
		Before[i] = PlayerData.Usr_Para.Costume[i];

		Current[i] = PlayerData.Usr_Para.Costume[i];
		GameUiController.MCosts_Target[Current[i],i].SetActive(true);
		GameUiController.MCosts_Wear[Current[i],i].SetActive(true);
		
		GameUiController.MCosts_Grid[Current[i]].Reposition();
		GameUiController.MCost_Preset_Avt[i].spriteName = PlayerData.Dat_Costume.File[Current[i]];
		GameUiController.MMenu_Crt_Avt[i].spriteName = PlayerData.Dat_Costume.File[Current[i]];
		GameUiController.InCrt_Avt[i].spriteName = PlayerData.Dat_Costume.File[Current[i]];
		GameUiController.Loading2_Avt[i].spriteName = PlayerData.Dat_Costume.File[Current[i]];
		GameUiController.MCost_Preset.SetActive(false);
		GameUiController.MCost_Preset.SetActive(true);
	}
	/// <summary>
	/// j is the stage and i the kind (0 upgrade, 1 gacha). Stage 0 opens the popup, 1 runs the
	/// checks, and 2 sets Time.timeScale to 10 to fast-forward the reveal. Ranking is read again on
	/// every call, so AdUpgrade uses the rank of the costume being upgraded.
	/// </summary>
	private void Click_Popup(int i, int j)
	{
		SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);

		Ranking = PlayerData.Dat_Costume.Rank[Current[Laying]];
		
		switch(j) 
		{
			case 0: //Open Popup
			{
				GameUiController.Popup[5] = true;
				GameUiController.MCostP_Back.gameObject.SetActive(true);
				GameUiController.MCostP_Crt_Carrot.text = string.Format(
					"[ff5555] -[-]" + PlayerData.Dat_Shop_Money.Gacha
					);

				// Grows the card from 242 to 320 over 0.4 s; the delay is reset because Ani_Popup
				// leaves it at 0.5.
				GameUiController.MCostP_Crt_TweenH.from = 242;
				GameUiController.MCostP_Crt_TweenH.to = 320;
				GameUiController.MCostP_Crt_TweenH.delay = 0;
				GameUiController.MCostP_Crt_TweenH.duration = 0.4f;

				if(i.Equals(0)) 
				{
					GameUiController.MCostP_Notice.key = "popup_upgrade";
					GameUiController.MCostP_Crt_Item[0].SetActive(false);
					GameUiController.MCostP_Crt_Item[1].SetActive(true);

					// An upgrade takes two copies. With 2 or more, both slots show the costume;
					// with 1, the second slot shows costume 0 behind a closed overlay; with none,
					// both slots are closed.
					if(PlayerData.Usr_Cost.Costume[Current[Laying]] >= 2) 
					{
						GameUiController.MCostP_Crt_Avt[0,0].spriteName = PlayerData.Dat_Costume.File[Current[Laying]];
						GameUiController.MCostP_Crt_Avt[1,0].spriteName = PlayerData.Dat_Costume.File[Current[Laying]];
						GameUiController.MCostP_Crt_Avt_Close[0].SetActive(false);
						GameUiController.MCostP_Crt_Avt_Close[1].SetActive(false);
					}
					else if(PlayerData.Usr_Cost.Costume[Current[Laying]] >= 1) 
					{
						GameUiController.MCostP_Crt_Avt[0,0].spriteName = PlayerData.Dat_Costume.File[Current[Laying]];
						GameUiController.MCostP_Crt_Avt[1,0].spriteName = PlayerData.Dat_Costume.File[0];
						GameUiController.MCostP_Crt_Avt_Close[0].SetActive(false);
						GameUiController.MCostP_Crt_Avt_Close[1].SetActive(true);
					}
					else 
					{
						GameUiController.MCostP_Crt_Avt[0,0].spriteName = PlayerData.Dat_Costume.File[Current[Laying]];
						GameUiController.MCostP_Crt_Avt[1,0].spriteName = PlayerData.Dat_Costume.File[0];
						GameUiController.MCostP_Crt_Avt_Close[0].SetActive(true);
						GameUiController.MCostP_Crt_Avt_Close[1].SetActive(true);
					}
				}
				else if(i.Equals(1)) 
				{
					GameUiController.MCostP_Notice.key = "popup_gacha";
					GameUiController.MCostP_Crt_Item[0].SetActive(true);
					GameUiController.MCostP_Crt_Item[1].SetActive(false);
				}

				// Set to 1 so the toggle in AdUpgrade leaves it at 0; the popup always opens with
				// the ad option off.
				Upgrade_Ad = 1;

				AdUpgrade();

				Skiping = false;

				// The trigger is rebound to Click_Popup(i, 1) only once the grow tween finishes,
				// so the checks become reachable only after the card has grown.
				eventDelegate = new EventDelegate(this, "Change_Popup");
				eventDelegate.parameters[0] = new EventDelegate.Parameter(i);
				eventDelegate.parameters[1] = new EventDelegate.Parameter(1);
				
				GameUiController.MCostP_Crt_TweenH.onFinished.Clear();
				GameUiController.MCostP_Crt_TweenH.onFinished.Add(eventDelegate);

				GameUiController.MCostP_Crt_TweenH.ResetToBeginning();
				GameUiController.MCostP_Crt_TweenH.Play(true);

				GameUiController._MCostP.SetActive(true);

				break;
			}
			case 1: 
			{
				if(i.Equals(0)) 
				{
					Click_Popup_Check(false, 0);
				}
				else if(i.Equals(1)) 
				{
					Click_Popup_Check(false, 1);
				}

				break;
			}
			case 2: 
			{
				// Scaled-time waits in Ani_Popup shrink by the same factor, so the rest of the
				// reveal plays ten times faster; the result coroutines set the scale back to 1.
				Time.timeScale = 10;

				break;
			}
		}
	}
	/// <summary>
	/// Checks kind i and either reports an error or starts the reveal. An upgrade needs at least 2
	/// copies and a level below Upgrade_Lim, and with the ad option on it opens a reward ad instead
	/// of animating. A gacha draw needs currency index 0 to cover the price.
	/// </summary>
	public static void Click_Popup_Check(bool close, int i)
	{
		switch(i) 
		{
			case 0: 
			{
				if(PlayerData.Usr_Cost.Costume[Current[Laying]] < 2) 
				{
					Click_Popup_Error(close, 0);
				}
				else if(PlayerData.Usr_Cost.Upgrade[Current[Laying]] >= PlayerData.Dat_Limit.Upgrade_Lim) 
				{
					Click_Popup_Error(close, 1);
				}
				else if(Upgrade_Ad.Equals(1)) 
				{
					AdController.ShowRewardAd_Upgrade();
				}
				else 
				{
					_Ani_Popup(i);
				}

				break;
			}
			case 1: 
			{
				if(PlayerData.Usr_Para.Money[0] < PlayerData.Dat_Shop_Money.Gacha) 
				{
					Click_Popup_Error(close, 3);
				}
				else 
				{
					_Ani_Popup(i);
				}

				break;
			}
		}
	}
	public static void Click_Popup_Error(bool Close, int i)
	{
		// With Close true, shuts both popups and the effect, restores normal time and clears popup
		// flag 5 before showing message i.
		if(Close) 
		{
			GameUiController._MCostP.SetActive(false);
			GameUiController._MCostR.SetActive(false);
			GameUiController.MCostP_Eft.SetActive(false);
			Time.timeScale = 1;
			GameUiController.Popup[5] = false;
		}

		switch(i) 
		{
			case 0: 
			{
				Menu_Message.Message_Text("message_upgrade_not"); break;
			}
			case 1: 
			{
				Menu_Message.Message_Text("message_upgrade_over"); break;
			}
			case 2: 
			{
				Menu_Message.Message_Text("message_ad_close"); break;
			}
			case 3: 
			{
				Menu_Message.Message_Text("message_carrot_not"); break;
			}
		}
	}
	/// <summary>
	/// Rebinds the card button to Click_Popup(i, j) and drops the tween's finish callback so it
	/// does not fire on later plays. Ani_Popup passes j = 10, which matches no case, so presses do
	/// nothing until it rebinds to stage 2.
	/// </summary>
	private void Change_Popup(int i, int j)
	{
		GameUiController.MCostP_Crt_TweenH.onFinished.Clear();

		eventDelegate = new EventDelegate(this, "Click_Popup");
		eventDelegate.parameters[0] = new EventDelegate.Parameter(i);
		eventDelegate.parameters[1] = new EventDelegate.Parameter(j);
		
		GameUiController.MCostP_Crt_Tri.onClick.Clear();
		GameUiController.MCostP_Crt_Tri.onClick.Add(eventDelegate);
	}
	private void Click_AdUpgrade()
	{
		SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);

		AdUpgrade();
	}
	/// <summary>
	/// Flips Upgrade_Ad and redraws the rate label with the marker on the chosen rate: after
	/// flipping to 0 it sits on Per_Upgrade[Ranking-1, 0], after flipping to 1 on column 1. The
	/// colours are indexed by the new value.
	/// </summary>
	private void AdUpgrade()
	{
		switch(Upgrade_Ad) 
		{
			case 0: 
			{
				Upgrade_Ad = 1;
				GameUiController.MCostP_Ad_Lab[2].text = string.Format(
					PlayerData.Dat_Percent.Per_Upgrade[Ranking-1,0]+"%/" + "[ffff00]▶" + PlayerData.Dat_Percent.Per_Upgrade[Ranking-1,1] + "%"
					);

				break;
			}
			case 1: 
			{
				Upgrade_Ad = 0;
				GameUiController.MCostP_Ad_Lab[2].text = string.Format(
					"[ffff00]▶" + PlayerData.Dat_Percent.Per_Upgrade[Ranking-1,0] + "%[-]/" + PlayerData.Dat_Percent.Per_Upgrade[Ranking-1,1]+"%"
					);

				break;
			}
		}

		GameUiController.MCostP_Ad_BG[0].color = GameManager.Color_Item[Upgrade_Ad];
		GameUiController.MCostP_Ad_BG[1].color = GameManager.Color_Item[Upgrade_Ad];
		
		GameUiController.MCostP_Ad_Lab[1].effectColor = GameManager.Color_Sub[Upgrade_Ad];
		GameUiController.MCostP_Ad_Lab[2].effectColor = GameManager.Color_Sub[Upgrade_Ad];
	}
	/// <summary>
	/// A coroutine needs a MonoBehaviour to run on, so this static entry point goes through
	/// instance.
	/// </summary>
	public static void _Ani_Popup(int i)
	{
		instance.StartCoroutine(instance.Ani_Popup(i));
	}
	/// <summary>
	/// Reveal before the save. On the first run the card grows from 320 to 600 over 0.6 s, the
	/// button becomes a skip after 0.06 s, the card shrinks to 240 after a 0.5 s delay, and a flash
	/// scales 1 to 20 over 0.6 s and then fades in over 1 s. At normal speed that is 0.06 + 0.54 +
	/// 0.5 + 1.6 = 2.7 s.
	/// </summary>
	private IEnumerator Ani_Popup(int i)
	{
		// Flag 10 stays set until a result coroutine clears it.
		GameUiController.Popup[10] = true;

		Change_Popup(i, 10);

		if(!Skiping) 
		{
			Skiping = true;

			GameUiController.MCostP_Back.gameObject.SetActive(false);

			GameUiController.MCostP_Crt_TweenH.from = 320;
			GameUiController.MCostP_Crt_TweenH.to = 600;
			GameUiController.MCostP_Crt_TweenH.duration = 0.6f;
			
			GameUiController.MCostP_Crt_TweenH.onFinished.Clear();
			GameUiController.MCostP_Crt_TweenH.ResetToBeginning();
			GameUiController.MCostP_Crt_TweenH.Play(true);

			yield return new WaitForSeconds(GameUiController.MCostP_Crt_TweenH.duration * 0.1f);
			
			GameUiController.MCostP_Notice.key = "popup_skip";

			Change_Popup(i, 2);

			yield return new WaitForSeconds(GameUiController.MCostP_Crt_TweenH.duration * 0.9f);

			GameUiController.MCostP_Crt_TweenH.from = 600;
			GameUiController.MCostP_Crt_TweenH.to = 240;
			GameUiController.MCostP_Crt_TweenH.delay = 0.5f;
			GameUiController.MCostP_Crt_TweenH.duration = 0.1f;

			GameUiController.MCostP_Crt_TweenH.ResetToBeginning();
			GameUiController.MCostP_Crt_TweenH.Play(true);
			yield return new WaitForSeconds(GameUiController.MCostP_Crt_TweenH.delay);

			GameUiController.MCostP_Eft.SetActive(true);

			GameUiController.MCostP_Eft_TweenS.gameObject.transform.localScale = Vector3.one;
			GameUiController.MCostP_Eft_TweenA.GetComponent<UISprite>().alpha = 0;

			GameUiController.MCostP_Eft_TweenS.from = new Vector3(1, 1, 1);
			GameUiController.MCostP_Eft_TweenS.to = new Vector3(20, 20, 20);
			GameUiController.MCostP_Eft_TweenS.duration = 0.6f;
			GameUiController.MCostP_Eft_TweenS.ResetToBeginning();
			GameUiController.MCostP_Eft_TweenS.Play(true);

			GameUiController.MCostP_Eft_TweenA.from = 0;
			GameUiController.MCostP_Eft_TweenA.to = 1;
			GameUiController.MCostP_Eft_TweenA.delay = GameUiController.MCostP_Eft_TweenS.duration;
			GameUiController.MCostP_Eft_TweenA.duration = 1;
			GameUiController.MCostP_Eft_TweenA.ResetToBeginning();
			GameUiController.MCostP_Eft_TweenA.Play(true);

			yield return new WaitForSeconds(GameUiController.MCostP_Eft_TweenS.duration 
				+ GameUiController.MCostP_Eft_TweenA.duration);
		}

		// Code 20 saves an upgrade of the selected costume together with the ad choice, and code
		// 21 saves a gacha draw; _Ani_Popup2_Upgrade and _Ani_Popup2_Gacha are the result views
		// here.
		if(i.Equals(0)) 
		{
			PlayerData.Data_Save(20, Current[Laying], Upgrade_Ad, "0");
		}
		else if(i.Equals(1)) 
		{
			PlayerData.Data_Save(21, 0, 0, "0");
		}
		
		yield break;
	}
	public static void _Ani_Popup2_Upgrade(bool Success, int After)
	{
		instance.StartCoroutine(instance.Ani_Popup2_Upgrade(Success, After));
	}
	/// <summary>
	/// One copy is consumed whatever the outcome. On success the level is stored and the two labels
	/// slide 150 units apart while the old one dims to half. On failure every tween gets equal from
	/// and to values, so the labels stay still.
	/// </summary>
	private IEnumerator Ani_Popup2_Upgrade(bool Success, int After)
	{
		Get_Costume(Current[Laying], -1, false);

		GameUiController.MCostR_Star.SetActive(false);
		GameUiController.MCostR_Spr[1].spriteName = PlayerData.Dat_Costume.File[Current[Laying]];
		GameUiController.MCostR_Star.SetActive(false);
		GameUiController.MCostR_Stat.SetActive(true);
		// Read before Up_Costume below, so this label shows the old level.
		GameUiController.MCostR_Stat_Txt[0].text = string.Format("+" + PlayerData.Usr_Cost.Upgrade[Current[Laying]]);
		GameUiController.MCostR_Stat_Txt[1].text = string.Format("+" + After);

		if(Success) 
		{
			SoundManager.Play_FX(SoundManager.instance.FX_Upgrade_Success);
			

			Up_Costume(Current[Laying], After, true);

			GameUiController.MCostR_Spr[0].spriteName = "Avt_0";
			GameUiController.MCostR_Spr[0].gameObject.SetActive(false);

			GameUiController.MCostR_Stat_TweenA[0].from = 1;
			GameUiController.MCostR_Stat_TweenA[0].to = 0.5f;
			GameUiController.MCostR_Stat_TweenP[0].from = new Vector2(0, 0);
			GameUiController.MCostR_Stat_TweenP[0].to = new Vector2(-150, 0);
			GameUiController.MCostR_Stat_TweenA[1].from = 0;
			GameUiController.MCostR_Stat_TweenA[1].to = 1;
			GameUiController.MCostR_Stat_TweenP[1].from = new Vector2(0, 0);
			GameUiController.MCostR_Stat_TweenP[1].to = new Vector2(150, 0);

			GameUiController.MCostR_Subs.text = Localization.Get("upgrade_success");
		}
		else 
		{
			SoundManager.Play_FX(SoundManager.instance.FX_Upgrade_Failed);

			GameUiController.MCostR_Spr[0].spriteName = "Crt_Cry";
			GameUiController.MCostR_Spr[0].gameObject.SetActive(true);

			GameUiController.MCostR_Stat_TweenA[0].from = 1;
			GameUiController.MCostR_Stat_TweenA[0].to = 1;
			GameUiController.MCostR_Stat_TweenP[0].from = new Vector2(0, 0);
			GameUiController.MCostR_Stat_TweenP[0].to = new Vector2(0, 0);
			GameUiController.MCostR_Stat_TweenA[1].from = 0;
			GameUiController.MCostR_Stat_TweenA[1].to = 0;
			GameUiController.MCostR_Stat_TweenP[1].from = new Vector2(0, 0);
			GameUiController.MCostR_Stat_TweenP[1].to = new Vector2(0, 0);

			GameUiController.MCostR_Subs.text = Localization.Get("upgrade_fail");
		}

		for(int i=0; i<GameUiController.MCostR_Stat_TweenA.Length; i++) 
		{
			GameUiController.MCostR_Stat_TweenA[i].ResetToBeginning();
			GameUiController.MCostR_Stat_TweenP[i].ResetToBeginning();
			GameUiController.MCostR_Stat_TweenA[i].Play(true);
			GameUiController.MCostR_Stat_TweenP[i].Play(true);
		}


		GameUiController._MCostR.SetActive(true);

		// After an upgrade only the first result button is shown.
		GameUiController.MCostR_Tri[0].gameObject.SetActive(true);
		GameUiController.MCostR_Tri[1].gameObject.SetActive(false);
		GameUiController.MCostR_Tri[2].gameObject.SetActive(false);
		GameUiController.MCostR_Tri[3].gameObject.SetActive(false);

		// The overlay is reset to full alpha, the popup is hidden after 0.1 s, and then the
		// overlay fades out over 0.2 s, so the switch happens while the overlay is opaque.
		GameUiController.MCostR_TweenA.gameObject.SetActive(true);
		GameUiController.MCostR_TweenA.from = 1;
		GameUiController.MCostR_TweenA.to = 0;
		GameUiController.MCostR_TweenA.duration = 0.2f;
		GameUiController.MCostR_TweenA.ResetToBeginning();


		yield return new WaitForSeconds(0.1f);

		GameUiController._MCostP.SetActive(false);
		GameUiController.MCostP_Eft.SetActive(false);

		GameUiController.MCostR_TweenA.Play(true);

		// Undoes any fast-forward from stage 2 and releases flag 10, then refreshes the grid and
		// stats for the new count and level.
		Time.timeScale = 1;
		GameUiController.Popup[10] = false;

		Set_Sort(Sorting);
		Set_Stat();

		yield break;
	}
	public static void _Ani_Popup2_Gacha(int Result)
	{
		instance.StartCoroutine(instance.Ani_Popup2_Gacha(Result));
	}
	/// <summary>
	/// Adds one copy of Result, takes the gacha price through GameManager.Get_Carrot, and reveals
	/// one star per rank with the stagger set up in _Start.
	/// </summary>
	private IEnumerator Ani_Popup2_Gacha(int Result)
	{
		Get_Costume(Result, 1, true);
		GameManager.Get_Carrot(-PlayerData.Dat_Shop_Money.Gacha, true, false);

		GameUiController.MCostR_Star.SetActive(true);

		GameUiController.MCostR_Spr[0].spriteName = "Avt_0";
		GameUiController.MCostR_Spr[0].gameObject.SetActive(false);

		GameUiController.MCostR_Spr[1].spriteName = PlayerData.Dat_Costume.File[Result];
		GameUiController.MCostR_Spr[1].gameObject.SetActive(true);

		SoundManager.Play_FX(SoundManager.instance.FX_Upgrade_Success);

		// A count of exactly 1 after adding one means the costume was not owned before, so it gets
		// the "new" text and a vibration.
		if(PlayerData.Usr_Cost.Costume[Result].Equals(1)) 
		{
			GameUiController.MCostR_Subs.text = Localization.Get("gacha_new");
			SoundManager.Play_Vibr();
		}
		else 
		{
			GameUiController.MCostR_Subs.text = Localization.Get("gacha_get");
		}

		GameUiController.MCostR_Star.SetActive(true);
		GameUiController.MCostR_Stat.SetActive(false);

		GameUiController.MCostR_StarBG_TweenP.ResetToBeginning();
		GameUiController.MCostR_StarBG_TweenS.ResetToBeginning();
		GameUiController.MCostR_StarBG_TweenP.Play(true);
		GameUiController.MCostR_StarBG_TweenS.Play(true);

		for(int i=0; i<GameUiController.MCostR_Stars.Length; i++) 
		{
			GameUiController.MCostR_Stars[i].SetActive(false);

			// Star i plays only when the rank exceeds i; rank 3 plays stars 0, 1 and 2.
			if(PlayerData.Dat_Costume.Rank[Result] > i) 
			{
				GameUiController.MCostR_Star_TweenP[i].ResetToBeginning();
				GameUiController.MCostR_Star_TweenS[i].ResetToBeginning();
				GameUiController.MCostR_Star_TweenA[i].ResetToBeginning();
				GameUiController.MCostR_Stars[i].SetActive(true);
				GameUiController.MCostR_Star_TweenP[i].Play(true);
				GameUiController.MCostR_Star_TweenS[i].Play(true);
				GameUiController.MCostR_Star_TweenA[i].Play(true);
			}
		}


		GameUiController._MCostR.SetActive(true);

		// Buttons 2 and 3 appear here; _Start binds button 3 to Click_Re_Gacha for another draw.
		GameUiController.MCostR_Tri[0].gameObject.SetActive(false);
		GameUiController.MCostR_Tri[1].gameObject.SetActive(false);
		GameUiController.MCostR_Tri[2].gameObject.SetActive(true);
		GameUiController.MCostR_Tri[3].gameObject.SetActive(true);

		GameUiController.MCostR_TweenA.gameObject.SetActive(true);
		GameUiController.MCostR_TweenA.from = 1;
		GameUiController.MCostR_TweenA.to = 0;
		GameUiController.MCostR_TweenA.duration = 0.2f;
		GameUiController.MCostR_TweenA.ResetToBeginning();
			
		yield return new WaitForSeconds(0.1f);

		GameUiController._MCostP.SetActive(false);
		GameUiController.MCostP_Eft.SetActive(false);

		GameUiController.MCostR_TweenA.Play(true);

		Time.timeScale = 1;
		GameUiController.Popup[10] = false;

		Set_Sort(Sorting);
		Set_Stat();

		yield break;
	}
	private void Click_Re_Upgrade()
	{
		SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);
		
		Click_Popup_Check(false, 0);
	}
	private void Click_Re_Gacha()
	{
		SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);

		// Skiping is still true from the previous reveal, so a repeated draw skips the animation.
		Click_Popup_Check(false, 1);
	}
	/// <summary>
	/// Set in Start, so static entry points that start coroutines need Start to have run.
	/// </summary>
	public static Menu_Costume instance = null;
}
