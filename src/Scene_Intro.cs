/*
 * Plays the story intro for the episode in PlayerData.Intro_Episode, then loads scene 1. Start
 * caches the tree under Group_Intro's child 2 as episodes, their pages and each page's layers, and
 * wires the skip trigger. _Start hides everything except the chosen episode's first and last
 * pages, then runs IntroTime, which reveals layers and pages on timers. Skipping stops that
 * coroutine and loads the same scene at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Scene_Intro : MonoBehaviour
{
	public Transform Group_Intro;
	private static GameObject _Intro;
	private static EventDelegate eventDelegate;
	private static UIEventTrigger Intro_Skip;
	private static int ChildCount_Intro;
	private static GameObject[] Intros;
	private static int Type;

	/// <summary>
	/// Static lists survive into later scenes, so Start clears them before refilling them; they are
	/// indexed as [episode][page][layer].
	/// </summary>
	private static List<List<GameObject>> Intros_Page = new List<List<GameObject>>();
	private static List<List<List<GameObject>>> Intros_Page2 = new List<List<List<GameObject>>>();
	private static List<List<List<TweenAlpha>>> Intros_TweenA = new List<List<List<TweenAlpha>>>();
	/// <summary>
	/// Page holds the current page and layer indexes; End holds the episode's page count and the
	/// current page's layer count.
	/// </summary>
	private static int[] Page;
	private static int[] End;
	private static float Intro_Page;
	private static float[] Intro_Layer;

	void Start()
	{
		Intro_Skip = Group_Intro.GetChild(1).GetComponent<UIEventTrigger>();
		_Intro = Group_Intro.GetChild(2).gameObject;
		ChildCount_Intro = Group_Intro.GetChild(2).childCount;
		Intros = new GameObject[ChildCount_Intro];
		Intros_Page.Clear();
		Intros_Page2.Clear();
		Intros_TweenA.Clear();
		for (int i = 0; i < ChildCount_Intro; i++)
		{
			Intros[i] = Group_Intro.GetChild(2).GetChild(i).gameObject;
			Intros_Page.Add(new List<GameObject>());
			Intros_Page2.Add(new List<List<GameObject>>());
			Intros_TweenA.Add(new List<List<TweenAlpha>>());
			for (int j = 0; j < Group_Intro.GetChild(2).GetChild(i).childCount; j++)
			{
				Intros_Page[i].Add(Group_Intro.GetChild(2).GetChild(i).GetChild(j).gameObject);
				Intros_Page2[i].Add(new List<GameObject>());
				Intros_TweenA[i].Add(new List<TweenAlpha>());
				for (int k = 0; k < Group_Intro.GetChild(2).GetChild(i).GetChild(j).childCount; k++)
				{
					Intros_Page2[i][j].Add(Group_Intro.GetChild(2).GetChild(i).GetChild(j).GetChild(k).gameObject);
					Intros_TweenA[i][j].Add(Group_Intro.GetChild(2).GetChild(i).GetChild(j).GetChild(k).GetComponent<TweenAlpha>());
				}
			}
		}
		eventDelegate = new EventDelegate(this, "Click_Skip");
		Intro_Skip.onClick.Clear();
		Intro_Skip.onClick.Add(eventDelegate);
		Page = new int[2];
		End = new int[2];
		// Delays in seconds: IntroTime waits entry 0 between layers and entry 2 before the third
		// layer of pages with more than three layers, and Intro_Page is the pause before turning a
		// page.
		Intro_Layer = new float[5] { 0.5f, 0.7f, 0.9f, 1.1f, 1.3f };
		Intro_Page = 1.8f;
		StartCoroutine("_Start");
	}

	IEnumerator _Start()
	{
		Type = PlayerData.Intro_Episode;
		Page[0] = 0;
		Page[1] = 0;
		End[0] = Intros_Page[PlayerData.Intro_Episode].Count;
		End[1] = Intros_Page2[PlayerData.Intro_Episode][0].Count;
		for (int i = 0; i < ChildCount_Intro; i++)
		{
			Intros[i].SetActive(false);
		}
		for (int i = 0; i < Intros_Page[PlayerData.Intro_Episode].Count; i++)
		{
			Intros_Page[PlayerData.Intro_Episode][i].SetActive(false);
			for (int j = 0; j < Intros_Page2[PlayerData.Intro_Episode][i].Count; j++)
			{
				Intros_Page2[PlayerData.Intro_Episode][i][j].SetActive(false);
			}
		}
		// The last page is switched on from the start and stays on while the other pages are
		// stepped through.
		Intros_Page[PlayerData.Intro_Episode][End[0] - 1].SetActive(true);
		Intros_Page[PlayerData.Intro_Episode][0].SetActive(true);
		Intros_Page2[PlayerData.Intro_Episode][0][0].SetActive(true);
		Intros[PlayerData.Intro_Episode].SetActive(true);

		SoundManager.Play_BGM();
		// Started by name so that Click_Skip can stop it with StopCoroutine("IntroTime").
		yield return StartCoroutine("IntroTime");
	}

	void Click_Skip()
	{
		StopCoroutine("IntroTime");
		_Intro.SetActive(false);
		Intro_Skip.gameObject.SetActive(false);
		PlayerData.instance.StartCoroutine(PlayerData.instance.LoadScene(1));
	}

	IEnumerator IntroTime()
	{
		// Runs while Page[0] is below End[0] - 2. With 5 pages, pages 0 to 2 play all their
		// layers, page 3 is shown with its first layer, and then the loop ends.
		while (Page[0] < End[0] - 2)
		{
			Debug.Log(Page[0] + " / " + End[0] + " : " + Page[1] + " / " + End[1]);
			// For a four-layer page, the waits are 0, 0.5, 0.9 and 0.5 s, followed by 1.8 s before
			// the next page.
			if (Page[1].Equals(0))
			{
				yield return new WaitForSeconds(0f);
				Intros_Page2[Type][Page[0]][Page[1]].SetActive(true);
				Page[1] += 1;
			}
			else if (End[1] > 3 && Page[1].Equals(2))
			{
				yield return new WaitForSeconds(Intro_Layer[2]);
				Intros_Page2[Type][Page[0]][Page[1]].SetActive(true);
				Page[1] += 1;
			}
			else if (Page[1] < End[1])
			{
				yield return new WaitForSeconds(Intro_Layer[0]);
				Intros_Page2[Type][Page[0]][Page[1]].SetActive(true);
				Page[1] += 1;
			}
			else
			{
				yield return new WaitForSeconds(Intro_Page);
				// Turning a page hides the old one, resets the layer index, reloads the layer
				// count and shows the new page's first layer at once.
				Intros_Page[Type][Page[0]].SetActive(false);
				Page[0]++;
				Page[1] = 0;
				End[1] = Intros_Page2[Type][Page[0]].Count;
				Intros_Page[Type][Page[0]].SetActive(true);
				Intros_Page2[Type][Page[0]][Page[1]].SetActive(true);
			}
		}
		// Holds the final view for 2 s before loading scene 1.
		yield return new WaitForSeconds(2f);
		PlayerData.instance.StartCoroutine(PlayerData.instance.LoadScene(1));
	}
}
