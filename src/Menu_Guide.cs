/*
 * Runs the guide screens: a menu of six guide topics and a paged tutorial overlay. After the
 * shared UI loads, _Start wires the fade tween to Click_New and the page trigger to Click_Next and
 * allocates the page state. Open_Guide binds each topic button to Click_Guide with its index.
 * Start_Guide resets and shows one guide; then each trigger click reveals the next page or closes
 * the overlay, with the trigger briefly hidden between clicks.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Menu_Guide : MonoBehaviour {
	public static bool Loaded;
	static EventDelegate eventDelegate;
	void Start() {
		// Open_Guide builds its delegates on this static instance, so it depends on Start having
		// run.
		instance = this;
		StartCoroutine("Loading");
	}
	void OnDisable() {
		Loaded = false;
	}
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
		for (int a = 0; a < GameUiController.ChildCount_Select; a++) {
			GameUiController._Selects[a].SetActive(false);
		}
		GameUiController.Guide_TweenA.from = 0.0f;
		GameUiController.Guide_TweenA.to = 0.6f;
		GameUiController.Guide_TweenA.duration = 0.5f;
		// The fade's onFinished calls Click_New, so the first page appears only after the 0.5
		// second fade to 0.6.
		eventDelegate = new EventDelegate(this, "Click_New");
		GameUiController.Guide_TweenA.onFinished.Clear();
		GameUiController.Guide_TweenA.onFinished.Add(eventDelegate);
		eventDelegate = new EventDelegate(this, "Click_Next");
		GameUiController.Guide_Tri.onClick.Clear();
		GameUiController.Guide_Tri.onClick.Add(eventDelegate);
		GameUiController.Selects1_Loc[0].key = "intro";
		GameUiController.Selects1_Loc[1].key = "zone";
		GameUiController.Selects1_Loc[2].key = "costume";
		GameUiController.Selects1_Loc[3].key = "achievement";
		GameUiController.Selects1_Loc[4].key = "shop";
		GameUiController.Selects1_Loc[5].key = "farm";
		// Page and End exist only after this runs, so Start_Guide must not be called before
		// loading finishes.
		Page    = new int[2];
		End     = new int[2];
		Loaded  = true;
	}
	public static void Open_Guide() {
		for (int a = 0; a < 6; a++) {
			// A new delegate per button, each carrying its own index as the Click_Guide parameter;
			// the shared static field only holds it until it is added.
			eventDelegate = new EventDelegate(instance, "Click_Guide");
			eventDelegate.parameters[0] = new EventDelegate.Parameter(a);
			GameUiController.Selects_Tri[1][a].onClick.Clear();
			GameUiController.Selects_Tri[1][a].onClick.Add(eventDelegate);
		}
		Menu_InGame.Select(1, true, false, "guide_subs", null);
	}
	public void Click_Guide(int i) {
		SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);
		Menu_InGame._Click_Back(false);
		// Topics 2 to 5 store "Guide" plus their index as 0; topics 0 and 1 instead store per-mode
		// "Intro" or "Zone" keys below.
		if (i >= 2) {
			PlayerPrefs.SetInt("Guide" + i, 0);
			PlayerPrefs.Save();
		}
		switch (i) {
		case 0:
			PlayerPrefs.SetInt("Intro" + PlayerData.Usr_Para.Gamemode, 0);
			PlayerPrefs.Save();
			Menu_InGame.Main(false);
			break;
		case 1:
			PlayerPrefs.SetInt("Zone" + PlayerData.Usr_Para.Gamemode, 0);
			PlayerPrefs.Save();
			GameManager.GameStart();
			break;
		case 2:
			Menu_InGame.Costume();
			break;
		case 3:
			Menu_InGame.Achievement();
			break;
		case 4:
			Menu_InGame.Shop();
			break;
		case 5:
			Menu_InGame.Farm();
			break;
		}
	}
	static int Type;
	static int[] Page;
	static int[] End;
	/// <summary>
	/// End[0] is the page count of guide i, so a guide with three pages lets Click_Next advance
	/// from page 0 to 2 before closing.
	/// </summary>
	public static void Start_Guide(int i) {
		Type = i;
		Page[0] = 0;
		End[0] = GameUiController.Guides_Page[i].Count;
		for (int a = 0; a < GameUiController.ChildCount_Guide; a++) {
			GameUiController.Guides[a].SetActive(false);
		}
		for (int a = 0; a < GameUiController.Guides_Page[i].Count; a++) {
			GameUiController.Guides_Page[i][a].SetActive(false);
		}
		GameUiController.Guides[i].SetActive(true);
		GameUiController.Guide_TweenA.ResetToBeginning();
		GameUiController.Guide_TweenA.Play(true);
		GameUiController.Guide_Tri.gameObject.SetActive(true);
		GameUiController._Guide.SetActive(true);
		// Swaps popup flags so index 9 marks the guide as the open popup.
		GameUiController.Popup[8] = false;
		GameUiController.Popup[9] = true;
	}
	void Click_New() {
		GameUiController.Guides_Page[Type][Page[0]].SetActive(true);
		StartCoroutine("EnableClick");
	}
	void Click_Next() {
		SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);
		// Past the last page the overlay closes instead of advancing; the trigger is still
		// re-enabled by EnableClick afterwards.
		if (Page[0] < End[0] - 1) {
			GameUiController.Guides_Page[Type][Page[0]].SetActive(false);
			Page[0]++;
			GameUiController.Guides_Page[Type][Page[0]].SetActive(true);
		}
		else {
			GameUiController.Popup[9] = false;
			GameUiController._Guide.SetActive(false);
		}
		StartCoroutine("EnableClick");
	}
	/// <summary>
	/// Hides the trigger for 0.2 seconds so a fast double click cannot skip a page.
	/// </summary>
	IEnumerator EnableClick() {
		GameUiController.Guide_Tri.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		GameUiController.Guide_Tri.gameObject.SetActive(true);
	}
	public static Menu_Guide instance = null;
}
