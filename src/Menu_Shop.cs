/*
 * Drives the in-game shop panel, which has an item tab and two currency tabs. A coroutine waits
 * until GameUiController reports its widgets loaded. Then _Start wires each button's click to a
 * handler that receives the button's index, and fills the currency rows from PlayerData tables.
 * Open_Item resets the item view and picks a tab. After that, clicks update the static Current_Tab
 * and Current_Item, toggle per-item Use flags in PlayerData, or hand purchases to
 * PlayerData.Data_Save or PurchaseService. Set_Item is the shared refresh: it redraws counts,
 * dimming and highlight from PlayerData for both the shop grid and the two quick slots.
 */
using UnityEngine;
using System.Collections;

public class Menu_Shop : MonoBehaviour
{
	/// <summary>
	/// Set in Start. The static methods below reach instance members such as Change_Item and
	/// Change_Tab through it, so Start must have run before they are called.
	/// </summary>
	public static Menu_Shop instance = null;
	/// <summary>
	/// True once _Start has finished wiring and filling the shop, and cleared whenever this
	/// component is disabled; only _Start sets it back to true.
	/// </summary>
	public static bool Loaded;

	public static int Current_Tab;
	/// <summary>
	/// Index of the selected item. Change_Item uses it to turn off the previous selection marker,
	/// and the buy popup and the toggle button both act on it.
	/// </summary>
	public static int Current_Item;
	/// <summary>
	/// Holds the bonus-adjusted amount for each currency row, with column 0 for carrots and column
	/// 1 for diamonds; row 0 is never filled and stays 0.
	/// </summary>
	public static int[,] Money_Plus;

	/// <summary>
	/// Cleared by Open_Item and set when the player toggles an item through the second button.
	/// </summary>
	public static bool Touched;

	private EventDelegate eventDelegate;

	private void Start()
	{
		instance = this;
		// Wiring is deferred to the Loading coroutine so the GameUiController arrays are read only
		// after it reports Loaded.
		StartCoroutine("Loading");
	}

	private void OnDisable()
	{
		Loaded = false;
	}

	private IEnumerator Loading()
	{
		// Polls at the end of each frame until GameUiController.Loaded is true, then runs _Start
		// once and ends.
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
		// REGISTER
		for (int i = 0; i < GameUiController.MShopI_Btn.Length; i++)
		{
			// Each handler gets the loop index as its argument, so one method serves every button
			// of a group. onClick is cleared first, so running this again leaves one handler per
			// button instead of stacking them.
			eventDelegate = new EventDelegate(this, "Click_Btn");
			eventDelegate.parameters[0] = new EventDelegate.Parameter(i);
			GameUiController.MShopI_Btn[i].onClick.Clear();
			GameUiController.MShopI_Btn[i].onClick.Add(eventDelegate);
		}
		for (int i = 0; i < GameUiController.MShop_Tab.Length; i++)
		{
			eventDelegate = new EventDelegate(this, "Click_Tab");
			eventDelegate.parameters[0] = new EventDelegate.Parameter(i);
			GameUiController.MShop_Tab[i].onClick.Clear();
			GameUiController.MShop_Tab[i].onClick.Add(eventDelegate);
		}
		for (int i = 0; i < GameUiController.ChildCount_MShop; i++)
		{
			eventDelegate = new EventDelegate(this, "Click_Item");
			eventDelegate.parameters[0] = new EventDelegate.Parameter(i);
			GameUiController.MShopI_Tri[i].onClick.Clear();
			GameUiController.MShopI_Tri[i].onClick.Add(eventDelegate);
		}
		for (int i = 0; i < GameUiController.MShopP_Tri.Length; i++)
		{
			eventDelegate = new EventDelegate(this, "Click_Buy");
			eventDelegate.parameters[0] = new EventDelegate.Parameter(i);
			GameUiController.MShopP_Tri[i].onClick.Clear();
			GameUiController.MShopP_Tri[i].onClick.Add(eventDelegate);
		}
		for (int i = 0; i < GameUiController.ChildCount_MShopCD; i++)
		{
			eventDelegate = new EventDelegate(this, "Click_Carrot");
			eventDelegate.parameters[0] = new EventDelegate.Parameter(i);
			GameUiController.MShopC_Tri[i].onClick.Clear();
			GameUiController.MShopC_Tri[i].onClick.Add(eventDelegate);
			eventDelegate = new EventDelegate(this, "Click_Dia");
			eventDelegate.parameters[0] = new EventDelegate.Parameter(i);
			GameUiController.MShopD_Tri[i].onClick.Clear();
			GameUiController.MShopD_Tri[i].onClick.Add(eventDelegate);
			// All currency rows start hidden; the Money_Lim loop below shows only those whose Open
			// flag is 1.
			GameUiController.MShopCs[i].SetActive(false);
			GameUiController.MShopDs[i].SetActive(false);
		}
		for (int i = 0; i < 2; i++)
		{
			eventDelegate = new EventDelegate(this, "Click_IItem");
			eventDelegate.parameters[0] = new EventDelegate.Parameter(i);
			GameUiController.IItem_Tri[i].onClick.Clear();
			GameUiController.IItem_Tri[i].onClick.Add(eventDelegate);
			GameUiController.IItem_Icon[i].spriteName = PlayerData.Dat_Shop_Item.File[i];
		}

		// Money_Lim sets both the row count here and how many MShopCs, MShopDs and label entries
		// the loop indexes.
		Money_Plus = new int[PlayerData.Dat_Limit.Money_Lim, 2];
		for (int i = 0; i < PlayerData.Dat_Limit.Money_Lim; i++)
		{
			if (PlayerData.Dat_Shop_Money.Carrot_Open[i].Equals(1))
			{
				GameUiController.MShopCs[i].SetActive(true);
			}
			if (PlayerData.Dat_Shop_Money.Dia_Open[i].Equals(1))
			{
				GameUiController.MShopDs[i].SetActive(true);
			}
			// Row 0 shows the plain amount without a bonus percentage.
			if (i.Equals(0))
			{
				GameUiController.MShopC_Buy[i].text = string.Format("x" + GetThousandCommaText(PlayerData.Dat_Shop_Money.Carrot_Plus[i]), "0");
				GameUiController.MShopD_Buy[i].text = string.Format("x" + GetThousandCommaText(PlayerData.Dat_Shop_Money.Dia_Plus[i]), "0");
			}
			else
			{
				// The amount plus its percentage bonus, rounded: Carrot_Plus 1000 with
				// Carrot_Bonus 10 gives 1000 + 1000 * 10 * 0.01 = 1100.
				Money_Plus[i, 0] = Mathf.RoundToInt(PlayerData.Dat_Shop_Money.Carrot_Plus[i] + PlayerData.Dat_Shop_Money.Carrot_Plus[i] * PlayerData.Dat_Shop_Money.Carrot_Bonus[i] * 0.01f);
				Money_Plus[i, 1] = Mathf.RoundToInt(PlayerData.Dat_Shop_Money.Dia_Plus[i] + PlayerData.Dat_Shop_Money.Dia_Plus[i] * PlayerData.Dat_Shop_Money.Dia_Bonus[i] * 0.01f);
				GameUiController.MShopC_Buy[i].text = string.Format("x" + GetThousandCommaText(Money_Plus[i, 0]) + "\n" + " (" + PlayerData.Dat_Shop_Money.Carrot_Bonus[i] + "%)", "0");
				GameUiController.MShopD_Buy[i].text = string.Format("x" + GetThousandCommaText(Money_Plus[i, 1]) + "\n" + " (" + PlayerData.Dat_Shop_Money.Dia_Bonus[i] + "%)", "0");
			}
			GameUiController.MShopC_Price[i].text = string.Format(GetThousandCommaText(PlayerData.Dat_Shop_Money.Carrot_Price[i]), "0");
			// The diamond price text comes from the localization key cash plus the row index, such
			// as cash2, not from a number table.
			GameUiController.MShopD_Price[i].text = string.Format(Localization.Get("cash" + i), "0");
		}

		Loaded = true;
	}

	public static void Open_Item(int i)
	{
		// Clears the description labels and the on/off label before any item is selected.
		GameUiController.MShopI_Preset[0].text = Localization.Get("item_unselect");
		GameUiController.MShopI_Preset[1].text = Localization.Get("item_unselect");
		GameUiController.MShopI_Preset[2].text = string.Empty;
		for (int j = 0; j < PlayerData.Dat_Limit.Item_Lim; j++)
		{
			GameUiController.MShopI_Icon[j].spriteName = PlayerData.Dat_Shop_Item.File[j];
			GameUiController.MShopI_Select[j].SetActive(false);
		}
		if (i.Equals(0))
		{
			instance.Change_Item(0);
			instance.Change_Item(0);
		}
		// The second diamond notice is shown only while Usr_Para.Double is 0.
		if (PlayerData.Usr_Para.Double.Equals(0))
		{
			GameUiController.MShopD_Notice[1].SetActive(true);
		}
		else
		{
			GameUiController.MShopD_Notice[1].SetActive(false);
		}
		instance.Change_Tab(i);
		Set_Item();
		Touched = false;
	}

	void Click_Tab(int i)
	{ SoundManager.Play_FX(SoundManager.instance.FX_Click_Button); Change_Tab(i); }
	/// <summary>
	/// Recolors every tab so only the chosen one uses Color_Tab[1], then hides all three panels and
	/// shows the one for the tab; an index other than 0, 1 or 2 leaves all panels hidden.
	/// </summary>
	void Change_Tab(int i)
	{
		Current_Tab = i;
		for (int j = 0; j < GameUiController.MShop_Tab_Btn.Length; j++)
		{
			if (j.Equals(i))
			{
				GameUiController.MShop_Tab_Btn[j].defaultColor = GameManager.Color_Tab[1];
				GameUiController.MShop_Tab_Btn[j].pressed = GameManager.Color_Tab[1];
				GameUiController.MShop_Tab_Btn[j].hover = GameManager.Color_Tab[1];
			}
			else
			{
				GameUiController.MShop_Tab_Btn[j].defaultColor = GameManager.Color_Tab[0];
				GameUiController.MShop_Tab_Btn[j].pressed = GameManager.Color_Tab[0];
				GameUiController.MShop_Tab_Btn[j].hover = GameManager.Color_Tab[0];
			}
		}
		GameUiController.MShopI.SetActive(false);
		GameUiController.MShopC.SetActive(false);
		GameUiController.MShopD.SetActive(false);
		if (Current_Tab.Equals(0))
		{
			GameUiController.MShopI.SetActive(true);
		}
		else if (Current_Tab.Equals(1))
		{
			GameUiController.MShopC.SetActive(true);
		}
		else if (Current_Tab.Equals(2))
		{
			GameUiController.MShopD.SetActive(true);
			// On the diamond tab, the first notice appears only when Money[2] is 0.
			if (PlayerData.Usr_Para.Money[2].Equals(0))
			{
				GameUiController.MShopD_Notice[0].SetActive(true);
			}
			else
			{
				GameUiController.MShopD_Notice[0].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Adds j to the owned count of item i, playing the pickup sound if fx is set, then redraws.
	/// Ids of 1010 and up are shifted down, so both 1012 and 2 add to Get[2].
	/// </summary>
	public static void Get_Item(int i, int j, bool fx)
	{
		if (fx)
		{
			SoundManager.Play_FX(SoundManager.instance.FX_Get_Item);
		}
		if (i >= 1010)
		{
			PlayerData.Usr_Item.Get[i - 1010] += j;
		}
		else
		{
			PlayerData.Usr_Item.Get[i] += j;
		}
		Set_Item();
	}

	/// <summary>
	/// Redraws every item from PlayerData. Owned items are full color with their Close cover
	/// hidden, and unowned ones are dimmed to 0.3 grey and lose their Use flag. The first two items
	/// are also mirrored onto the IItem quick slots.
	/// </summary>
	public static void Set_Item()
	{
		for (int i = 0; i < PlayerData.Dat_Limit.Item_Lim; i++)
		{
			GameUiController.MShopI_Cnt[i].text = string.Format("x" + PlayerData.Usr_Item.Get[i], "0");
			if (PlayerData.Usr_Item.Get[i] > 0)
			{
				GameUiController.MShopI_Close[i].SetActive(false);
				GameUiController.MShopI_IconBG[i].color = new Color(1f, 1f, 1f);
				GameUiController.MShopI_Icon[i].color = new Color(1f, 1f, 1f);
				if (i < 2)
				{
					GameUiController.IItem_Close[i].SetActive(false);
					GameUiController.IItem_IconBG[i].color = new Color(1f, 1f, 1f);
					GameUiController.IItem_Icon[i].color = new Color(1f, 1f, 1f);
				}
			}
			else
			{
				PlayerData.Usr_Item.Use[i] = 0;
				GameUiController.MShopI_Close[i].SetActive(true);
				GameUiController.MShopI_IconBG[i].color = new Color(0.3f, 0.3f, 0.3f);
				GameUiController.MShopI_Icon[i].color = new Color(0.3f, 0.3f, 0.3f);
				if (i < 2)
				{
					GameUiController.IItem_Close[i].SetActive(true);
					GameUiController.IItem_IconBG[i].color = new Color(0.3f, 0.3f, 0.3f);
					GameUiController.IItem_Icon[i].color = new Color(0.3f, 0.3f, 0.3f);
				}
			}
			// Type 1 items never keep a Use flag, so they are always drawn unselected.
			if (PlayerData.Dat_Shop_Item.Type[i].Equals(1))
			{
				PlayerData.Usr_Item.Use[i] = 0;
			}
			if (PlayerData.Usr_Item.Use[i].Equals(1))
			{
				GameUiController.MShopI_BG[i].color = GameManager.Color_Item[1];
				if (i < 2)
				{
					GameUiController.IItem_BG[i].color = GameManager.Color_Item[1];
					// While a quick-slot item is in use, its count shows one less than owned, so
					// Get 3 shows x2.
					GameUiController.IItem_Cnt[i].text = string.Format("x" + (PlayerData.Usr_Item.Get[i] - 1), "0");
				}
			}
			else
			{
				GameUiController.MShopI_BG[i].color = GameManager.Color_Item[0];
				if (i < 2)
				{
					GameUiController.IItem_BG[i].color = GameManager.Color_Item[0];
					GameUiController.IItem_Cnt[i].text = string.Format("x" + PlayerData.Usr_Item.Get[i], "0");
				}
			}
		}
	}

	void Click_Item(int i)
	{ SoundManager.Play_FX(SoundManager.instance.FX_Click_Button); Change_Item(i); }
	/// <summary>
	/// The old marker must be turned off before Current_Item changes, because it is found through
	/// Current_Item.
	/// </summary>
	void Change_Item(int i)
	{
		GameUiController.MShopI_Select[Current_Item].SetActive(false);
		Current_Item = i;
		GameUiController.MShopI_Select[i].SetActive(true);
		GameUiController.MShopI_Preset[0].text = string.Format(Localization.Get("itemt" + i), "0");
		GameUiController.MShopI_Preset[1].text = string.Format(Localization.Get("items" + i), "0");
		Set_Item(i);
	}

	void Click_IItem(int i)
	{ 
		SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);
		// Turns the flag on only when the item is owned and currently off; every other case,
		// including an unowned item, sets it to 0. The flags are then saved.
		if (PlayerData.Usr_Item.Get[i] > 0 && PlayerData.Usr_Item.Use[i].Equals(0))
		{
			PlayerData.Usr_Item.Use[i] = 1;
			GameUiController.IItem_BG[i].color = GameManager.Color_Item[1];
		}
		else
		{
			PlayerData.Usr_Item.Use[i] = 0;
			GameUiController.IItem_BG[i].color = GameManager.Color_Item[0];
		}
		Save_Item();
	}

	/// <summary>
	/// Writes all Use flags as one comma-separated string under save code 13; with three items and
	/// only the first in use, the string is 1,0,0.
	/// </summary>
	public static void Save_Item()
	{
		string uses = string.Empty;
		for (int i = 0; i < PlayerData.Dat_Limit.Item_Lim; i++)
		{
			if (!i.Equals(0))
			{
				uses += ",";
			}
			uses += PlayerData.Usr_Item.Use[i];
		}
		PlayerData.Data_Save(13, 0, 0, uses);
	}

	void Click_Carrot(int i)
	{ // Use Carrot
		SoundManager.Play_FX(SoundManager.instance.FX_Click_Button); 
		// Only the balance is checked here; the purchase itself is passed to Data_Save with code
		// 10 and the row index.
		if (PlayerData.Usr_Para.Money[1] >= PlayerData.Dat_Shop_Money.Carrot_Price[i])
		{ PlayerData.Data_Save(10, 0, i, "0"); }
		else
		{ Menu_Message.Message_Text("message_dia_not"); }
	}
	void Click_Dia(int i)
	{
		SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);
		// When the stored Sign value is 5, a guest message is shown and no purchase starts.
		if (PlayerPrefs.GetInt("Sign").Equals(5))
		{
			Menu_Message.Message_Text("message_guest");
		}
		else
		{
			// The row index selects the store product id passed to PurchaseService; rows beyond 4
			// do nothing.
			switch (i)
			{
				case 0:
					PurchaseService.Purchase("dia_1100");
					break;
				case 1:
					PurchaseService.Purchase("dia_3300");
					break;
				case 2:
					PurchaseService.Purchase("dia_5500");
					break;
				case 3:
					PurchaseService.Purchase("dia_11000");
					break;
				case 4:
					PurchaseService.Purchase("dia_22000");
					break;
				default: break;
			}
		}
	}

	void Click_Btn(int i)
	{
		SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);
		switch (i)
		{
			case 0:
				// Button 0 fills the buy popup for the selected item, one row per purchase option
				// from Plus and Price, and marks popup 7 as open.
				GameUiController.MShopP_Icon.spriteName = PlayerData.Dat_Shop_Item.File[Current_Item];
				GameUiController.MShopP_Sub[0].text = string.Format(Localization.Get("itemt" + Current_Item), "0");
				GameUiController.MShopP_Sub[1].text = string.Format(Localization.Get("items" + Current_Item), "0");
				for (int j = 0; j < GameUiController.MShopP_Buy.GetLength(0); j++)
				{
					GameUiController.MShopP_Buy[j, 0].text = string.Format("+" + PlayerData.Dat_Shop_Item.Plus[Current_Item, j], "0");
					GameUiController.MShopP_Buy[j, 1].text = PlayerData.Dat_Shop_Item.Price[Current_Item, j].ToString();
				}
				GameUiController.Popup[7] = true;
				GameUiController.MShopP.SetActive(true);
				break;
			case 1:
				// Button 1 toggles Use only for Type 0 items, by the same rule as Click_IItem, but
				// does not save the change.
				if (PlayerData.Dat_Shop_Item.Type[Current_Item].Equals(0))
				{
					if (PlayerData.Usr_Item.Get[Current_Item] > 0 && PlayerData.Usr_Item.Use[Current_Item].Equals(0))
					{ PlayerData.Usr_Item.Use[Current_Item] = 1; }
					else
					{ PlayerData.Usr_Item.Use[Current_Item] = 0; }
				}
				Set_Item(Current_Item);
				Touched = true;
				break;
		}
	}

	/// <summary>
	/// Shows the on/off state of Current_Item: Type 0 items show item_on or item_off with a
	/// matching background, and other types show item_auto on the normal background.
	/// </summary>
	void Set_Item(int i)
	{
		if (PlayerData.Dat_Shop_Item.Type[Current_Item].Equals(0))
		{
			switch (PlayerData.Usr_Item.Use[Current_Item])
			{
				case 0:
					GameUiController.MShopI_Preset[2].text = Localization.Get("item_off");
					GameUiController.MShopI_BG[Current_Item].color = GameManager.Color_Item[0];
					break;
				case 1:
					GameUiController.MShopI_Preset[2].text = Localization.Get("item_on");
					GameUiController.MShopI_BG[Current_Item].color = GameManager.Color_Item[1];
					break;
			}
		}
		else
		{
			GameUiController.MShopI_Preset[2].text = Localization.Get("item_auto");
			GameUiController.MShopI_BG[Current_Item].color = GameManager.Color_Item[0];
		}
	}
	
	void Click_Buy(int i)
	{ // BUY
		SoundManager.Play_FX(SoundManager.instance.FX_Click_Button);
		// i is the purchase option row of the popup; its price for Current_Item is checked against
		// Money[1] before Data_Save is called with code 11.
		if (PlayerData.Usr_Para.Money[1] >= PlayerData.Dat_Shop_Item.Price[Current_Item, i])
		{ PlayerData.Data_Save(11, Current_Item, i, "0"); }
		else
		{ Click_Buy_Error(1); }
	}

	/// <summary>
	/// 0 shows the carrot message and 1 the diamond one; any other value shows nothing.
	/// </summary>
	public static void Click_Buy_Error(int i)
	{
		switch (i)
		{ 
			case 0: Menu_Message.Message_Text("message_carrot_not"); break;
			case 1: Menu_Message.Message_Text("message_dia_not"); break;
		}
	}

	/// <summary>
	/// Refreshes the item grid, closes the current popup through Menu_InGame and confirms the
	/// purchase.
	/// </summary>
	public static void Click_Buy_Complete()
	{
		Set_Item();
		Menu_InGame._Click_Back(false);
		Menu_Message.Message_Text("message_item_buy");
	}

	void Click_Close()
	{
		GameUiController.MShopP.SetActive(false);
	}

	/// <summary>
	/// Groups digits with commas, so 1234567 becomes 1,234,567; a value of 0 yields an empty
	/// string.
	/// </summary>
	public static string GetThousandCommaText(int data)
	{ return string.Format("{0:#,###}", data); }
}
