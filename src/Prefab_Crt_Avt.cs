/*
 * Shows a character avatar made of an eye sprite and two costume layers, each costume layer having
 * five child objects for its variants. On enable, it reads each costume sprite's name to work out
 * a part number and shows or hides pieces from PlayerData.Dat_Costume. While the eye is visible it
 * runs a looping blink coroutine, which OnDisable stops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Prefab_Crt_Avt : MonoBehaviour
{
	private bool Loaded;
	private UISprite Eye;
	private UISprite[] Costume;
	GameObject[,] Costume2;
	private int random;
	private int parts;

	/// <summary>
	/// Caches child 1 as the eye, children 2 and 3 as the costume sprites, and five children under
	/// each of those. Start and OnEnable both call it when it has not run yet, since OnEnable can
	/// run before Start.
	/// </summary>
	private void set()
	{
		Eye = transform.GetChild(1).GetComponent<UISprite>();
		Costume = new UISprite[2];
		for (int i = 0; i < Costume.Length; i++)
		{
			Costume[i] = transform.GetChild(2 + i).GetComponent<UISprite>();
		}

		Costume2 = new GameObject[2,5];
		for (int i = 0; i < Costume2.GetLength(0); i++)
		{
			for (int j = 0; j < Costume2.GetLength(1); j++)
			{
				Costume2[i, j] = transform.GetChild(2 + i).GetChild(j).gameObject;
			}
		}
		Loaded = true;
	}

	void Start ()
	{
		if (!Loaded)
		{
			set();
		}
    }

	void OnEnable()
	{
		if (!Loaded)
		{
			set();
		}

		Eye.gameObject.SetActive(true);
		for (int i = 0; i < Costume.Length; i++)
		{
			if (!Costume[i].spriteName.Contains("Crt"))
			{
				// The part number follows a four-character prefix, and with a + suffix the last
				// two characters are cut as well: a nine-character name ending in 105+0 gives
				// Substring(4, 3) = 105.
				if (!Costume[i].spriteName.Contains("+"))	{ parts = int.Parse(Costume[i].spriteName.Substring(4)); }
				else										{ parts = int.Parse(Costume[i].spriteName.Substring(4, Costume[i].spriteName.Length - 6)); }
				if (parts.Equals(0))	{ Costume[i].gameObject.SetActive(false); }
				else					{ Costume[i].gameObject.SetActive(true); }
				if (PlayerData.Dat_Costume.Eye[parts].Equals(0))
				{
					Eye.gameObject.SetActive(false);
				}
				for (int j = 0; j < Costume2.GetLength(1); j++)
				{ Costume2[i, j].SetActive(false); }
				// Parts of 100 and up choose a child variant, so 102 activates child 2, and the
				// sprite is renamed to its File entry with +0 appended.
				if (parts >= 100)
				{
					Costume[i].spriteName = PlayerData.Dat_Costume.File[parts] + "+0";
					Costume2[i, parts - 100].SetActive(true);
				}
			}
			else
			{
				Costume[i].gameObject.SetActive(true);
			}
		}
		if (Eye.gameObject.activeSelf)
		{
			Eye.spriteName = "Crt_Eye_0";
			// Stopping first keeps a single blink loop running when the object is enabled again.
			StopCoroutine("_Update");
			StartCoroutine("_Update");
		}
	}
	void OnDisable()
	{ // Stop Coroutine //
		StopCoroutine("_Update");
	}

	IEnumerator _Update()
	{
		// Eyes Effect //
		while (true)
		{
			// Eyes 1 //
			Eye.spriteName = "Crt_Eye_0";
			// The eye stays open for 2.8 s, then closes over three 0.04 s frames; one time in
			// three, a second blink follows.
			yield return new WaitForSeconds(2.8f);
			// Eyes 2-3 //
			Eye.spriteName = "Crt_Eye_1";
			yield return new WaitForSeconds(0.04f);
			Eye.spriteName = "Crt_Eye_2";
			yield return new WaitForSeconds(0.04f);
			Eye.spriteName = "Crt_Eye_1";
			yield return new WaitForSeconds(0.04f);
			// Eyes 1 //
			random = Random.Range(0, 3);
			if (random.Equals(0))
			{
				Eye.spriteName = "Crt_Eye_0";
				yield return new WaitForSeconds(0.08f);
				// Eyes 2-3 //
				Eye.spriteName = "Crt_Eye_1";
				yield return new WaitForSeconds(0.04f);
				Eye.spriteName = "Crt_Eye_2";
				yield return new WaitForSeconds(0.04f);
				Eye.spriteName = "Crt_Eye_1";
				yield return new WaitForSeconds(0.04f);
			}
		}
	}
}
