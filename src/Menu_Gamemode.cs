/*
 * Sets up the selected game mode once the shared UI has loaded. Change_Gamemode steps the stored
 * mode index forward or back with wrap-around and hands off to Set_Gamemode. Set_Gamemode writes
 * that mode's GameManager tuning values, background atlas, preview sprite, drop sprite names and
 * ending objects. It then shows or hides the rank lock and refreshes the score. Loaded is set only
 * after GameUiController.Loaded and is cleared on disable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Menu_Gamemode : MonoBehaviour {
	public static bool Loaded = false;
	static EventDelegate eventDelegate;
	void Start() {
		StartCoroutine("Loading");
	}
	void OnDisable() {
		Loaded = false;
	}
	/// <summary>
	/// Polls once per frame until GameUiController.Loaded is true, then runs _Start once and ends.
	/// </summary>
	IEnumerator Loading() {
		while (true) {
			if (GameUiController.Loaded) {
				_Start();
				break;
			}
			else {
				yield return new WaitForEndOfFrame();
			}
		}
	}
	void _Start() {
		Loaded = true;
	}
	/// <summary>
	/// 0 steps back and 1 steps forward, wrapping at both ends; any other value keeps the mode but
	/// still reapplies it with music. With Gamemode_Lim 2: mode 0 and i=0 gives 1, and mode 1 and
	/// i=1 gives 0.
	/// </summary>
	public static void Change_Gamemode(int i) {
		if (i == 0) {
			if (PlayerData.Usr_Para.Gamemode > 0) {
				PlayerData.Usr_Para.Gamemode--;
			}
			else {
				PlayerData.Usr_Para.Gamemode = PlayerData.Dat_Limit.Gamemode_Lim - 1;
			}
		}
		else if (i == 1) {
			if (PlayerData.Usr_Para.Gamemode < PlayerData.Dat_Limit.Gamemode_Lim - 1) {
				PlayerData.Usr_Para.Gamemode++;
			}
			else {
				PlayerData.Usr_Para.Gamemode = 0;
			}
		}
		Set_Gamemode(true);
	}
	/// <summary>
	/// Only modes 0 and 1 have a case, so Atlas and the other per-mode values are set only for
	/// those indices; bgm controls whether background music restarts.
	/// </summary>
	public static void Set_Gamemode(bool bgm) {
		UIAtlas Atlas = null;
		switch(PlayerData.Usr_Para.Gamemode) {
		case 0:
			GameManager.C_Plus = 8;
			GameManager.C_Max = 90;
			GameManager.R_Plus = 1;
			GameManager.R_Max = 40;
			GameManager.M2_Plus = 0;
			GameManager.M2_Max = 0;
			Atlas = Resources.Load("Atlases/BG_Forest", typeof(UIAtlas)) as UIAtlas;
			GameUiController.MMenus_Preview.spriteName = "Preview_0";
			GameUiController.Pool_DropName[0] = "Drop_0";
			GameUiController.Pool_DropName[1] = "Drop_1a";
			GameUiController.Pool_DropName[2] = "Drop_2";
			GameUiController.Pool_DropName[3] = "Drop_3";
			GameUiController.InEnds[0].SetActive(true);
			GameUiController.InEnd2s[0].SetActive(true);
			GameUiController.InEnds[1].SetActive(false);
			GameUiController.InEnd2s[1].SetActive(false);
			break;
		case 1:
			GameManager.C_Plus = 16;
			GameManager.C_Max = 90;
			GameManager.R_Plus = 1;
			GameManager.R_Max = 40;
			GameManager.M2_Plus = 6;
			GameManager.M2_Max = 50;
			Atlas = Resources.Load("Atlases/BG_Seabed", typeof(UIAtlas)) as UIAtlas;
			GameUiController.MMenus_Preview.spriteName = "Preview_1";
			GameUiController.Pool_DropName[0] = "Drop_0";
			GameUiController.Pool_DropName[1] = "Drop_1b";
			GameUiController.Pool_DropName[2] = "Drop_2";
			GameUiController.Pool_DropName[3] = "Drop_3";
			GameUiController.InEnds[0].SetActive(false);
			GameUiController.InEnd2s[0].SetActive(false);
			GameUiController.InEnds[1].SetActive(true);
			GameUiController.InEnd2s[1].SetActive(true);
			break;
		}
		if (bgm) SoundManager.Play_BGM();
		// Rank_Need is indexed by mode; when the rank is too low the lock text key gets the mode
		// number appended, e.g. "gamemode_lock1" for mode 1.
		if (PlayerData.Rank >= GameManager.Rank_Need[PlayerData.Usr_Para.Gamemode]) {
			GameUiController.MMenu_Lock.SetActive(false);
		}
		else {
			GameUiController.MMenu_Lock_Loc.key = "gamemode_lock" + PlayerData.Usr_Para.Gamemode;
			GameUiController.MMenu_Lock.SetActive(true);
		}
		for (int a = 0; a < GameUiController.IngameBG_Sprite.Length; a++) {
			GameUiController.IngameBG_Sprite[a].atlas = Atlas;
		}
		// Only the first sprite of each floor pool entry, up to ChildCount_InFloor, takes the
		// mode's atlas.
		for (int a = 0; a < GameUiController.ChildCount_InFloor; a++) {
			GameUiController.Pool_Sprite[a][0].atlas = Atlas;
		}
		GameManager.Set_Score();
	}
}
