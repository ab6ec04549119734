/*
 * Caches references into a fixed NGUI scene hierarchy once, in Start, and stores them in public
 * static fields so other scripts can reach panels, groups, labels, sprites, tweens and event
 * triggers without searching the scene. Eight panel transforms are assigned in the Inspector. From
 * each one, Start walks hard-coded child indices with GetChild and stores the GameObject or
 * component it finds, sizing arrays either by constants or by the live child count of a container.
 * Arrays in one group are parallel, so entry i in each of them belongs to the same child object.
 * After caching, Start sets which panels and groups are active and then raises the static Loaded
 * flag, which OnDisable lowers; _Popup maintains a small static array of popup flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All cached references are static, so the values seen by other scripts are those written by
/// whichever instance ran Start last; a second instance running Start would overwrite every field
/// with lookups into its own hierarchy.
/// </summary>
public class GameUiController : MonoBehaviour
{
    // 인스턴스
    public static GameUiController instance;
    // 배열
    public static bool[] Popup;

    // 0. Panel
    public Transform Panel_InGameBG;    public static GameObject P_InGameBG;
    /// <summary>
    /// Each public Transform on the left is assigned in the Inspector, and Start copies its
    /// GameObject into the static P_ field beside it, so the statics stay null until Start has run.
    /// Panel_InGame also acts as the InMap group itself, so P_InGame, _InMap and the parent of
    /// every InGame group are one object.
    /// </summary>
    public Transform Panel_InGame;      public static GameObject P_InGame;
    public Transform Panel_InGameUI;    public static GameObject P_InGameUI;    
    public Transform Panel_Menu;        public static GameObject P_Menu;
    public Transform Panel_Select;      public static GameObject P_Select;
    public Transform Panel_Guide;       public static GameObject P_Guide;
    /// <summary>
    /// The Loading panel is the first group cached and switched on in Start, before any other
    /// lookup takes place.
    /// </summary>
    public Transform Panel_Loading;     public static GameObject P_Loading;
    public Transform Panel_Message;     public static GameObject P_Message;

    // 1-1. InGameBG
    #region [InGameBG]
    public static Transform Group_InGameBG;         public static GameObject _InGameBG;
    /// <summary>
    /// The tween sits on the first child of Panel_InGameBG, the object Group_InGameBG refers to
    /// once Start finishes. IngameBG_Sprite has one entry per child of that object, in child order.
    /// </summary>
    public static TweenPosition InGameBG_TweenP;
    public static UISprite[] IngameBG_Sprite;
    #endregion
    // 1-2. InGame
    #region [InGame]
    public static Transform Group_InGame;           public static GameObject _InGame;
    // 1-2-1. InMap
    #region [InMap]
    public static Transform Group_InMap;            public static GameObject _InMap;                    public static GameObject _InMap2;
    /// <summary>
    /// InMap_TweenS sits on Panel_InGame itself, while InMap_TweenP sits on that panel's first
    /// child, which is also _InMap2.
    /// </summary>
    public static TweenScale InMap_TweenS;
    public static TweenPosition InMap_TweenP;
    #endregion
    // 1-2-2. InCrt
    #region [InCrt]
    public static Transform Group_InCrt;            public static GameObject _InCrt;
    /// <summary>
    /// Two avatar sprites, taken from children 2 and 3 of the first child of the InCrt group.
    /// </summary>
    public static UISprite[] InCrt_Avt;
    /// <summary>
    /// Number of effect slots, read from the second child of the InCrt group. InCrt_Eff,
    /// InCrt_Eff_Alp, InCrt_Eff_Sca and InCrt_Eff_Cnt are all created with this length and share
    /// the slot index.
    /// </summary>
    public static int ChildCount_InCrt;
    public static GameObject[] InCrt_Eff;           public static TweenAlpha[] InCrt_Eff_Alp;           public static TweenScale[] InCrt_Eff_Sca;           public static UILabel[] InCrt_Eff_Cnt;
    /// <summary>
    /// Sprite found under effect slot 4 (counting from zero), so the effect container must have at
    /// least five children or the GetChild call in Start throws.
    /// </summary>
    public static UISprite InCrt_Eff4_Spr;
    public static TweenPosition InCrt_TweenP;
    public static TweenRotation InCrt_TweenR;
    public static TweenScale InCrt_TweenS;
    #endregion
    // 1-2-3. InEnd
    #region [InEnd]
    public static Transform Group_InEnd;            public static GameObject _InEnd;
    public static TweenPosition InEnd_TweenP;
    public static TweenColor InEnd_TweenC;
    /// <summary>
    /// One GameObject per child of the InEnd group, with that child's TweenPosition stored at the
    /// same index in InEnds_TweenP.
    /// </summary>
    public static GameObject[] InEnds;              public static TweenPosition[] InEnds_TweenP;
    public static int ChildCount_InEnd;
    #endregion
    // 1-2-4. InEnd2
    #region [InEnd2]
    public static Transform Group_InEnd2;           public static GameObject _InEnd2;
    public static TweenPosition InEnd2_TweenP;
    public static GameObject[] InEnd2s;             public static TweenPosition[] InEnd2s_TweenP;
    public static int ChildCount_InEnd2;
    #endregion
    // 1-2-5. InFloor
    #region [InFloor]
    public static Transform Group_InFloor;          public static int ChildCount_InFloor;

    /// <summary>
    /// The five Pool_ lists are parallel: index i in each one describes the i-th child of the
    /// InFloor group. They are static and created by field initialisers, so Start clears them
    /// before filling; otherwise another run of Start would append a second set of entries after
    /// the first.
    /// </summary>
    public static List<List<GameObject>> Pool_Floor = new List<List<GameObject>>();
    public static List<List<UISprite>> Pool_Sprite = new List<List<UISprite>>();
    public static List<TweenPosition> Pool_TweenP = new List<TweenPosition>();
    public static List<TweenAlpha> Pool_TweenA = new List<TweenAlpha>();
    /// <summary>
    /// Each inner list starts as {i, 0}, the floor's own index followed by a zero.
    /// </summary>
    public static List<List<int>> Pool_Int = new List<List<int>>();

    public static GameObject _InFloor;
    /// <summary>
    /// Allocated in Start with PlayerData.Dat_Limit.Item_Lim slots; every slot starts as null.
    /// </summary>
    public static string[] Pool_DropName;
    #endregion
    // 1-2-6. InMeter
    #region [InMeter]
    public static Transform Group_InMeter;          public static GameObject _InMeter;
    /// <summary>
    /// Filled from the children of the InMeter group's second child after being cleared, so after
    /// Start its count equals ChildCount_Meter_Label.
    /// </summary>
    public static List<UILabel> Meter_Label = new List<UILabel>();
    /// <summary>
    /// Two grids, taken from children 0 and 1 of the InMeter group; grid 1 is therefore the parent
    /// of every label in Meter_Label.
    /// </summary>
    public static UIGrid[] Meter_Grid;
    public static int ChildCount_Meter_Label;
    #endregion
    #endregion
    // 1-3. InGameUI
    #region [InGameUI]
    public static Transform Group_InGameUI;         public static GameObject _InGameUI;
    // 1-3-1. IInfo
    #region [IInfo]
    public static Transform Group_IInfo;            public static GameObject _IInfo;
    // 1-3-1-1. ICar
    #region [ICar]
    public static UILabel ICar;
    /// <summary>
    /// The color and scale tweens sit on the same object as the ICar label, so playing them
    /// animates that label.
    /// </summary>
    public static TweenColor ICar_TweenC;
    public static TweenScale ICar_TweenS;
    #endregion
    // 1-3-1-2. IScore
    #region [IScore]
    public static UILabel IScore_C;
    public static UILabel IScore_B;
    public static UILabel IScore_G;
    public static UISprite IScore_Gs;
    /// <summary>
    /// The width and color tweens sit on the same object as the IScore_Gs sprite, which is a
    /// sibling of the IScore_G label.
    /// </summary>
    public static TweenWidth IScoreG_TweenW;
    public static TweenColor IScoreG_TweenC;
    #endregion
    // 1-3-1-3. Pause
    #region [Pause]
    public static UIEventTrigger Pause;
    #endregion
    #endregion
    // 1-3-2. IJump
    #region [IJump]
    public static Transform Group_IJump;            public static GameObject _IJump;
    /// <summary>
    /// Two triggers, children 0 and 1 of the IJump group, in that order.
    /// </summary>
    public static UIEventTrigger[] IJump_Tri;
    #endregion
    // 1-3-3. IItem
    #region [IItem]
    public static Transform Group_IItem;            public static GameObject _IItem;
    /// <summary>
    /// Slot count read from the IItem group's third child. The seven IItem_ arrays are sized by it
    /// and share one index per slot; each slot supplies its children 0, 2, 3, 4, 5 and 6 plus its
    /// own trigger.
    /// </summary>
    public static int ChildCount_IItem;
    public static UISprite[] IItem_BG;              public static UISprite[] IItem_IconBG;              public static UISprite[] IItem_Icon;
    public static UILabel[] IItem_Cnt;
    public static GameObject[] IItem_Close;         public static GameObject[] IItem_Select;
    public static UIEventTrigger[] IItem_Tri;
    #endregion
    // 1-3-4. IMenu
    #region [IMenu]
    public static Transform Group_IMenu;            public static GameObject _IMenu;
    public static TweenAlpha IMenu_TweenA;
    /// <summary>
    /// Index 0 is the tween on IMenus0 (IMenu child 1) and index 1 the tween on IMenus1 (IMenu
    /// child 2).
    /// </summary>
    public static TweenPosition[] IMenus_TweenP;
    public static GameObject IMenus0;
    /// <summary>
    /// Three colliders: indices 0 and 1 are the two item slots under IMenus0's child 4, and index 2
    /// is IMenus0's child 3. IMenus0_Tri follows the same layout, while the item sprite, label and
    /// close arrays have only the two slot entries.
    /// </summary>
    public static BoxCollider2D[] IMenus0_Box;
    public static UIEventTrigger[] IMenus0_Tri;
    public static UISprite[] IMenus0_Item_BG;       public static UISprite[] IMenus0_Item_Icon;
    public static UILabel[] IMenus0_Item_Cnt;
    public static GameObject[] IMenus0_Close;
    public static GameObject IMenus1;
    public static UISprite IMenus1_Eye;
    public static UISprite IMenus1_Gameover;
    /// <summary>
    /// Four score labels, each paired by index with the Current, Target and Offset float arrays;
    /// Start allocates all four arrays with length 4, so their values begin at 0.
    /// </summary>
    public static UILabel[] IMenus1_Score;          public static float[] IMenus1_Score_Current;        public static float[] IMenus1_Score_Target;         public static float[] IMenus1_Score_Offset;
    public static UIEventTrigger[] IMenus1_Tri;
    #endregion
    // 1-3-5. IPaus
    #region [IPaus]
    public static Transform Group_IPaus;            public static GameObject _IPaus;
    public static TweenPosition IPaus_Crt;
    public static GameObject IPaus_Title;
    /// <summary>
    /// Four triggers on children 2 to 5 of the pause panel's first inner group. IPaus_Game_No and
    /// IPaus_Game_Btn cover only the first three of them, and the fourth trigger object (child 5)
    /// holds the two IPaus_Game_Jump sprites.
    /// </summary>
    public static UIEventTrigger[] IPaus_Game_Tri;
    public static GameObject[] IPaus_Game_No;
    public static UIButton[] IPaus_Game_Btn;
    public static UISprite[] IPaus_Game_Jump;
    public static UIEventTrigger[] IPaus_Move_Tri;
    #endregion
    #endregion
    // 2-1. Menu
    #region [Menu]
    public static Transform Group_Menu;             public static GameObject _Menu;
    // 2-1-1. MMoney
    #region [MMoney]
    public static Transform Group_MMoney;           public static GameObject _MMoney;
    public static UILabel MCar;
    public static UILabel MDia;
    /// <summary>
    /// Both tween pairs sit on the same objects as the MCar and MDia labels.
    /// </summary>
    public static TweenColor MCar_TweenC;           public static TweenScale MCar_TweenS;
    public static TweenColor MDia_TweenC;           public static TweenScale MDia_TweenS;
    // 2-1-1-1. MRecharge
    #region [MRecharge]
    public static GameObject _MRecharge;
    /// <summary>
    /// One trigger per child of MMoney's third child, so this array's length follows the scene
    /// rather than a constant.
    /// </summary>
    public static UIEventTrigger[] MRecharge_Tri;
    #endregion
    // 2-1-1-2. MBonus
    #region [MBonus]
    public static GameObject _MBonus;
    public static UISprite MBonus_Icon;
    /// <summary>
    /// MBonus_Time and MBonus_Tri are sized by the child count of MMoney's fourth child, and every
    /// child there needs a label at its own child 2. MBonus_Icon is found under that group's child
    /// 1.
    /// </summary>
    public static UILabel[] MBonus_Time;
    public static UIEventTrigger[] MBonus_Tri;
    #endregion
    #endregion
    // 2-1-2. MLogo
    #region [MLogo]
    public static Transform Group_MLogo;            public static GameObject _MLogo;
    public static UILabel Logo_Name;
    #endregion
    // 2-1-3. MMenu
    #region [MMenu]
    public static Transform Group_MMenu;            public static GameObject _MMenu;                    public static int ChildCount_MMenu;
    /// <summary>
    /// Length is ChildCount_MMenu, which Start sets to the MMenu child count plus one, because
    /// child 1 supplies two triggers (its children 1 and 2) instead of one.
    /// </summary>
    public static UIEventTrigger[] MMenus_Tri;
    /// <summary>
    /// Created with ChildCount_MMenu - 2 slots, which is the MMenu child count minus one; Start
    /// fills indices 0 to 5.
    /// </summary>
    public static GameObject[] MMenu_New;
    public static UILabel MMenus_Score;
    public static UISprite MMenus_Preview;
    public static GameObject MMenu_Lock;
    public static UILocalize MMenu_Lock_Loc;
    public static GameObject MMenu_Crt;
    public static GameObject MMenu_Crt_Eye;
    public static UISprite[] MMenu_Crt_Avt;
    #endregion
    #endregion

    // 2-2. MCost
    #region [MCost]
    public static Transform Group_MCost;            public static GameObject _MCost;
    public static UIEventTrigger MCost_Back;
    /// <summary>
    /// Two triggers from children 0 and 1 of MCost's child 6.
    /// </summary>
    public static UIEventTrigger[] MCost_Btn;
    /// <summary>
    /// Number of rows in the scrolling list under MCost child 7, child 1. It is the length of every
    /// MCosts_ array and the first dimension of the MCosts_ two-dimensional arrays.
    /// </summary>
    public static int ChildCount_MCost;
    public static UIGrid MCost_Grid;
    public static GameObject MCost_Spring;
    public static GameObject _MCostP;
    public static UISprite[] MCosts_BG;
    public static GameObject[] MCosts;
    public static UISprite[] MCosts_Spr;
    public static UILabel[] MCosts_Upg;
    public static UILabel[] MCosts_Cnt;
    public static UIGrid[] MCosts_News;             public static GameObject[] MCosts_New;      public static GameObject[] MCosts_Event;        public static GameObject[] MCosts_Close;
    public static UIEventTrigger[] MCosts_Tri;
    /// <summary>
    /// Second dimension is PlayerData.Dat_Limit.Grade_Lim, so each row needs that many star
    /// children under its child 6.
    /// </summary>
    public static GameObject[,] MCosts_Star;
    public static GameObject[,] MCosts_Target;
    public static GameObject[,] MCosts_Wear;
    /// <summary>
    /// Per row, MCosts_Wear takes children 0 and 1 of the row's child 8, and MCosts_Btn with
    /// MCosts_BtnTri takes children 2 to 5 of that same child, so child 8 needs at least six
    /// children.
    /// </summary>
    public static GameObject[,] MCosts_Btn;
    public static UIEventTrigger[,] MCosts_BtnTri;
    public static UIGrid[] MCosts_Grid;

    //========================================================================================================================
    public static GameObject MCost_Preset;
    /// <summary>
    /// Two avatar sprites from children 2 and 3 of the preset object; they are filled in the same
    /// loop as MCostR_Spr.
    /// </summary>
    public static UISprite[] MCost_Preset_Avt;
    public static TweenPosition MCost_Preset_TweenP;
    // MCost_Sorts
    public static UISprite[] MCost_Sorts_BG;
    // MCost_Layers                                   
    public static UIEventTrigger[] MCost_Layers_Tri;
    public static UISprite[] MCost_Layers_BG;
    /// <summary>
    /// The price label is child 3 of the second layer's child 2, and MCost_Layer2_Lock is the
    /// trigger on that same child 2.
    /// </summary>
    public static UILabel MCost_Layer2_Price;
    public static UIEventTrigger MCost_Layer2_Lock;
    //========================================================================================================================
    public static UILabel[] MCost_Stats_Name;
    /// <summary>
    /// Each stat row keeps its name label, max sprite, point label and two width tweens, from
    /// children 2 and 3 of the row.
    /// </summary>
    public static UISprite[] MCost_Stats_Max;       public static UILabel[] MCost_Stats_Point;      public static TweenWidth[,] MCost_Stats_TweenW;
    public static int ChildCount_MCost_Stat;
    //========================================================================================================================
    public static UIEventTrigger[] MCost_Sorts_Tri;

    // MCostP
    public static GameObject[] MCostP_Crt_Item;
    public static UILocalize MCostP_Notice;
    public static UILabel MCostP_Crt_Carrot;
    /// <summary>
    /// First index is the avatar slot 0 or 1 and second index chooses that slot's child 2 or child
    /// 3.
    /// </summary>
    public static UISprite[,] MCostP_Crt_Avt;
    public static GameObject[] MCostP_Crt_Avt_Close;
    public static TweenHeight MCostP_Crt_TweenH;
    public static GameObject MCostP_Eft;
    public static TweenScale MCostP_Eft_TweenS;
    public static TweenAlpha MCostP_Eft_TweenA;
    public static UIEventTrigger MCostP_Crt_Tri;
    public static UIEventTrigger MCostP_Back;

    /// <summary>
    /// Index 0 is child 0 of the ad object's first child and index 1 is the ad object's child 1;
    /// both live under MCostP child 3, child 2, child 3.
    /// </summary>
    public static UISprite[] MCostP_Ad_BG;
    public static UISprite MCostP_Ad_Icon;
    public static UILabel[] MCostP_Ad_Lab;
    public static GameObject MCostP_Ad_Close;
    public static UIEventTrigger MCostP_Ad_Tri;

    // MCostR
    public static GameObject _MCostR;
    public static UISprite[] MCostR_Spr;
    public static UIEventTrigger[] MCostR_Tri;
    public static UILabel MCostR_Subs;
    public static TweenAlpha MCostR_TweenA;
    public static GameObject MCostR_Star;
    public static TweenPosition MCostR_StarBG_TweenP;
    public static TweenScale MCostR_StarBG_TweenS;
    /// <summary>
    /// Three stars, children 1 to 3 of MCostR child 4, each with position, scale and alpha tweens
    /// at the same index.
    /// </summary>
    public static GameObject[] MCostR_Stars;        public static TweenPosition[] MCostR_Star_TweenP;   public static TweenScale[] MCostR_Star_TweenS;      public static TweenAlpha[] MCostR_Star_TweenA;
    public static GameObject MCostR_Stat;
    /// <summary>
    /// Two stat labels, children 0 and 1 of MCostR child 5, each with alpha and position tweens on
    /// the same object.
    /// </summary>
    public static UILabel[] MCostR_Stat_Txt;        public static TweenPosition[] MCostR_Stat_TweenP;   public static TweenAlpha[] MCostR_Stat_TweenA;
    #endregion
    // 2-3. MAchi
    #region [MAchi]
    public static Transform Group_MAchi;            public static GameObject _MAchi;                    public static int ChildCount_MAchi;
    /// <summary>
    /// MAchi_Back is MAchi child 0, and the two MAchi_Social triggers are children 1 and 2.
    /// </summary>
    public static UIEventTrigger MAchi_Back;
    public static UIEventTrigger[] MAchi_Sorts;     public static UISprite[] MAchi_Sorts_BG;
    public static UILabel MAchi_Bonus;
    public static UIEventTrigger[] MAchi_Social;
    /// <summary>
    /// ChildCount_MAchi rows taken from MAchi child 4, child 1; all nine MAchis_ arrays share the
    /// row index.
    /// </summary>
    public static GameObject[] MAchis;
    public static UILabel[] MAchis_Nam;
    public static UILabel[] MAchis_Sub;
    public static UISprite[] MAchis_Crt;
    public static UILabel[] MAchis_Cnt;
    public static UIEventTrigger[] MAchis_Tri;
    public static UILabel[] MAchis_Gxt;
    /// <summary>
    /// MAchis_Gau sits on the same row child 3 as MAchis_Tri, and MAchis_Gac and MAchis_Gxt are
    /// children 1 and 2 of that object.
    /// </summary>
    public static UIProgressBar[] MAchis_Gau;       public static UISprite[] MAchis_Gac;
    public static UIGrid MAchi_Grid;
    public static GameObject MAchi_Spring;
    #endregion
    // 2-4. MShop
    #region [MShop]
    public static Transform Group_MShop;            public static GameObject _MShop;                    public static int ChildCount_MShop;
    public static UIEventTrigger MShop_Back;
    /// <summary>
    /// Three shop tabs, children 0 to 2 of MShop child 4; button, background, name and trigger
    /// share the tab index.
    /// </summary>
    public static UIButton[] MShop_Tab_Btn;
    public static UISprite[] MShop_Tab_BG;          public static UILabel[] MShop_Tab_Name;
    public static UIEventTrigger[] MShop_Tab;
    // 2-4-1. MShopI
    #region [MShopI]
    public static GameObject MShopI;
    /// <summary>
    /// ChildCount_MShop slots from MShop child 5, child 0, child 2, laid out like the in-game IItem
    /// slots (children 0, 2, 3, 4, 5, 6 plus the slot's own trigger).
    /// </summary>
    public static UISprite[] MShopI_BG;             public static UISprite[] MShopI_IconBG;             public static UISprite[] MShopI_Icon;
    public static UILabel[] MShopI_Cnt;
    public static GameObject[] MShopI_Close;        public static GameObject[] MShopI_Select;
    public static UIEventTrigger[] MShopI_Tri;
    public static UILabel[] MShopI_Preset;
    public static UIEventTrigger[] MShopI_Btn;
    #endregion
    #region [MShopP]
    public static GameObject MShopP;
    public static UIEventTrigger MShopP_Close;
    public static UISprite MShopP_Icon;
    public static UILabel[] MShopP_Sub;
    /// <summary>
    /// Three purchase options by two labels each; the second index picks child 2 or child 4 of the
    /// option.
    /// </summary>
    public static UILabel[,] MShopP_Buy;
    public static UIEventTrigger[] MShopP_Tri;
    public static int[] MShopP_Plus;
    public static int[] MShopP_Price;
    #endregion
    // 2-4-2. MShopC
    #region [MShopC]
    public static int ChildCount_MShopCD;
    public static GameObject MShopC;
    public static GameObject[] MShopCs;
    public static UILabel[] MShopC_Buy;             public static UILabel[] MShopC_Price;
    public static UIEventTrigger[] MShopC_Tri;
    public static GameObject MShopD;
    /// <summary>
    /// Index 0 lies inside MShopD, while index 1 is MShop's own child 6, outside MShopD.
    /// </summary>
    public static GameObject[] MShopD_Notice;
    public static GameObject[] MShopDs;
    public static UILabel[] MShopD_Buy;             public static UILabel[] MShopD_Price;
    public static UIEventTrigger[] MShopD_Tri;
    #endregion
    #endregion
    // 2-5. MMail
    #region [MMail]
    public static Transform Group_MMail;            public static GameObject _MMail;
    public static UIEventTrigger MMail_Back;
    public static UIEventTrigger MMail_Tri;
    public static UIGrid MMail_Grid;
    public static GameObject MMail_Spring;
    /// <summary>
    /// Number of mail rows under MMail child 5, child 1; all MMails_ arrays share the row index.
    /// </summary>
    public static int ChildCount_MMail;
    public static GameObject[] MMails;
    public static UIEventTrigger[] MMails_Tri;
    public static UISprite[] MMails_Icon;
    public static UILabel[] MMails_Cnt;
    /// <summary>
    /// Three labels per row: indices 0 and 1 are children 1 and 2 of the row's child 1, and index 2
    /// is child 2 of the row's trigger object.
    /// </summary>
    public static UILabel[,] MMails_Subs;
    #endregion
    // 2-6. MSett
    #region [MSett]
    public static Transform Group_MSett;            public static GameObject _MSett;
    public static UIEventTrigger MSett_Back;        public static UILabel MSett_Version;                public static UIInput MSett_Coupon;
    /// <summary>
    /// Number of language entries under MSett child 4, child 2; it sizes MSetts_Language_Tri.
    /// </summary>
    public static UIEventTrigger MSett_Coupon_Tri;  public static int ChildCount_MSett_Language;
    // 2-6-1. Setting
    #region [MSetts1]
    public static UIEventTrigger[] MSetts_Game_Tri;
    /// <summary>
    /// These arrays follow the same layout as the IPaus_Game_ arrays: four triggers, with No and
    /// Btn for the first three and the Jump sprites under the fourth.
    /// </summary>
    public static GameObject[] MSetts_Game_No;
    public static UIButton[] MSetts_Game_Btn;
    public static UISprite[] MSetts_Game_Jump;
    public static UIEventTrigger[] MSetts_Language_Tri;
    #endregion
    #region [MSetts2]
    /// <summary>
    /// Six link triggers from MSett child 5, child 0.
    /// </summary>
    public static UIEventTrigger[] MSetts_Link_Tri;
    #endregion
    #region [MSetts3]
    public static GameObject MSett_Popup;           public static UIEventTrigger MSett_PopupC;
    #endregion
    #endregion
    // 2-7. MNoti
    #region[MNoti]
    public static Transform Group_MNoti;       public static GameObject _MNoti;
    /// <summary>
    /// Three avatar sprites, children 1 to 3 of MNoti child 5, child 0, child 0.
    /// </summary>
    public static GameObject MNoti_Spring;     public static UILabel MNoti_Subs;    public static UISprite[] MNoti_Avt;
    public static UIEventTrigger MNoti_Back;
    public static UIEventTrigger MNoti_Tri;
    #endregion
    // 3-1. Select
    #region [Select]
    public static Transform Group_Select;           public static GameObject _Select;                   public static int ChildCount_Select;
    public static UIEventTrigger Select_Back;
    /// <summary>
    /// One inner list per select page holding that page's triggers from its child 3; the page count
    /// is ChildCount_Select.
    /// </summary>
    public static List<List<UIEventTrigger>> Selects_Tri = new List<List<UIEventTrigger>>();
    public static GameObject[] _Selects;
    public static UILabel[] Selects_Subs;
    public static TweenPosition[] Selects_Crt;
    public static UISprite[] Selects_Eye;
    /// <summary>
    /// Localize components that pair by index with the triggers in Selects_Tri[1], because both
    /// come from the children of the second select page's child 3.
    /// </summary>
    public static List<UILocalize> Selects1_Loc = new List<UILocalize>();
    public static UILocalize Selects2_Loc;
    public static UILabel Selects3_Price;
    #endregion
    // 3-2. Guide
    #region [Guide]
    public static Transform Group_Guide;            public static GameObject _Guide;                    public static int ChildCount_Guide;
    /// <summary>
    /// One inner list per guide, holding every child of that guide in order.
    /// </summary>
    public static List<List<GameObject>> Guides_Page = new List<List<GameObject>>();
    public static TweenAlpha Guide_TweenA;
    public static UIEventTrigger Guide_Tri;
    public static GameObject[] Guides;
    #endregion
    // 4-1. Loading
    #region [Loading]
    public static Transform Group_Loading;          public static GameObject _Loading;                  public static GameObject _Loading2;
    public static UISprite[] Loading2_Avt;
    #endregion
    // 4-2. Message
    #region [Message]
    public static Transform Group_Message;          public static GameObject _MMess;
    /// <summary>
    /// Start clears this list and then replaces it with a new empty list.
    /// </summary>
    public static List<int> MMess_Type = new List<int>();
    // 4-2-0. Message
    #region [MMess]
    public static GameObject[] MMesses;             public static TweenPosition[] MMess_TweenP;
    #endregion
    // 4-2-1. MMess0
    #region [MMess0]
    public static UILabel MMess0_Text;
    /// <summary>
    /// Static and cleared in Start alongside MMess1_List and MMess_Type.
    /// </summary>
    public static List<string> MMess0_List = new List<string>();
    #endregion
    // 4-2-2. MMess1
    #region [MMess1]
    public static UISprite MMess1_Icon;             public static UILabel MMess1_Count;             public static UILabel MMess1_Text;  
    public static List<List<int>> MMess1_List = new List<List<int>>();
    #endregion
    // 4-2-3. MMess_Count
    public static GameObject MMess_Count;           public static UILabel MMess_Count_Text;
    public static TweenPosition MMess_Count_TweenP;
    public static UIEventTrigger MMess_Count_Tri;
    #endregion

    // 캐싱
    private void OnDisable()
    {
        // Unity calls OnDisable when the component or its object is disabled or destroyed. Start
        // runs only once per component, so after the object is enabled again Loaded remains false
        // unless other code sets it.
        Loaded = false;
    }
    /// <summary>
    /// Start does all caching in one pass: the Loading panel first, then the in-game groups, the
    /// in-game UI, the menu groups, Select, Guide and Message, and finally the initial active
    /// states. Every lookup relies on fixed child order, so reordering or removing a child in the
    /// scene either makes Transform.GetChild throw or leaves a null component, usually noticed
    /// later in other scripts.
    /// </summary>
    private void Start()
    {
        // 인스턴스
        instance = this;
        // 인스턴스 세팅
        #region
        // 배열
        Popup = new bool[11];

        // 이하 그룹
        // 1-1. InGameBG
        Group_InGameBG = Panel_InGameBG.transform;
        // The P_ statics mirror the Inspector panels, and the group lookups below read them or the
        // Panel_ transforms, so these assignments come before any other caching.
        P_InGameBG = Panel_InGameBG.gameObject;
        P_InGame = Panel_InGame.gameObject;
        P_InGameUI = Panel_InGameUI.gameObject;
        P_Menu = Panel_Menu.gameObject;
        P_Select = Panel_Select.gameObject;
        P_Guide = Panel_Guide.gameObject;
        P_Loading = Panel_Loading.gameObject;
        P_Message = Panel_Message.gameObject;

        // 4-1. Loading
        Group_Loading = P_Loading.transform;
        // Child 0 is _Loading and child 1 is _Loading2; Loading2_Avt comes from children 2 and 3
        // of child 1, child 3, child 0.
        _Loading = Group_Loading.GetChild(0).gameObject;
        _Loading2 = Group_Loading.GetChild(1).gameObject;

        Loading2_Avt = new UISprite[2];
        for (int i = 0; i < Loading2_Avt.Length; i++)
        {
            Loading2_Avt[i]                 = Group_Loading.GetChild(1).GetChild(3).GetChild(0).GetChild(2 + i).GetComponent<UISprite>();
        }

        // The Loading panel and its second view are switched on before the remaining groups are
        // cached, and the visibility block at the end of Start does not switch them off.
        P_Loading.SetActive(true);
        _Loading2.SetActive(true);

        // 1-1. InGameBG
        Group_InGameBG                      = Panel_InGameBG.GetChild(0).transform;
        // From here on Group_InGameBG refers to the panel's first child, replacing the panel
        // transform assigned at the top of Start.
        _InGameBG                           = Group_InGameBG.gameObject;
        InGameBG_TweenP                     = Group_InGameBG.GetComponent<TweenPosition>();
        // Sized from the live child count; with three children the array holds three entries, and
        // a child without a UISprite leaves a null entry.
        IngameBG_Sprite = new UISprite[Group_InGameBG.childCount];
        for (int i = 0; i < IngameBG_Sprite.Length; i++)
        {
            IngameBG_Sprite[i]              = Group_InGameBG.GetChild(i).GetComponent<UISprite>();
        }

        // 1-2. InGame
        Group_InGame                        = Panel_InGame.GetChild(0).transform;
        // _InGame is the first child of Group_InGame, not the group itself; Group_InMeter below
        // resolves to the same child, so _InGame and _InMeter name one object.
        _InGame                             = Panel_InGame.GetChild(0).GetChild(0).gameObject;
        // 1-2-1. InMap
        Group_InMap                         = Panel_InGame.transform;
        // InMap is the whole in-game panel, so toggling _InMap has the same effect as toggling
        // P_InGame and hides or shows every InGame group together.
        _InMap                              = Group_InMap.gameObject;
        _InMap2                             = Group_InMap.GetChild(0).gameObject;
        InMap_TweenS                        = Group_InMap.GetComponent<TweenScale>();
        InMap_TweenP                        = Group_InMap.GetChild(0).GetComponent<TweenPosition>();
        // 1-2-2. InCrt
        Group_InCrt                         = Group_InGame.GetChild(1).transform;
        _InCrt                              = Group_InCrt.gameObject;

        // This path goes through effect slot 4, which the loop below also caches as InCrt_Eff[4].
        InCrt_Eff4_Spr                      = Group_InCrt.GetChild(1).GetChild(4).GetChild(2).GetComponent<UISprite>();
        InCrt_Avt                           = new UISprite[2];
        for (int i = 0; i < InCrt_Avt.Length; i++)
        {
            InCrt_Avt[i]                    = Group_InCrt.GetChild(0).GetChild(2 + i).GetComponent<UISprite>();
        }

        // The effect container is InCrt child 1; every effect object needs a child 0 carrying the
        // alpha and scale tweens and a child 1 carrying the count label.
        ChildCount_InCrt                    = Group_InCrt.GetChild(1).childCount;
        InCrt_Eff                           = new GameObject[ChildCount_InCrt];
        InCrt_Eff_Alp                       = new TweenAlpha [ChildCount_InCrt];
        InCrt_Eff_Sca                       = new TweenScale [ChildCount_InCrt];
        InCrt_Eff_Cnt                       = new UILabel    [ChildCount_InCrt];
        for (int i = 0; i < ChildCount_InCrt; i++)
        {
            InCrt_Eff[i]                    = Group_InCrt.GetChild(1).GetChild(i).gameObject;
            InCrt_Eff_Alp[i]                = Group_InCrt.GetChild(1).GetChild(i).GetChild(0).GetComponent<TweenAlpha>();
            InCrt_Eff_Sca[i]                = Group_InCrt.GetChild(1).GetChild(i).GetChild(0).GetComponent<TweenScale>();
            InCrt_Eff_Cnt[i]                = Group_InCrt.GetChild(1).GetChild(i).GetChild(1).GetComponent<UILabel>();
            // Each effect slot is switched off once its references are stored.
            InCrt_Eff       [i].SetActive(false);
        }

        // The position, rotation and scale tweens all sit on the InCrt group, so they move the
        // avatar and the effect slots together.
        InCrt_TweenP                        = Group_InCrt           .GetComponent<TweenPosition>();
        InCrt_TweenR                        = Group_InCrt           .GetComponent<TweenRotation>();
        InCrt_TweenS                        = Group_InCrt           .GetComponent<TweenScale>();
        // 1-2-5. InFloor
        Group_InFloor                       = Group_InGame.GetChild(2).transform;
        // Each child of InFloor is one floor object; this count is the number of pool entries.
        ChildCount_InFloor                  = Group_InFloor.childCount;

        // The static lists would keep entries from an earlier Start otherwise; clearing keeps each
        // pool's count equal to ChildCount_InFloor.
        Pool_Floor                          .Clear();   Pool_Sprite         .Clear();   Pool_TweenP         .Clear();   Pool_TweenA         .Clear();   Pool_Int            .Clear();
        Pool_DropName = new string[PlayerData.Dat_Limit.Item_Lim];

        // 참고로 Floor 풀 관리는 //
        // 풀=하나의 Floor  //
        // 0: Prefab        //
        // 1: Deco Sprite   //
        // 2: Road          //
        for (int i = 0; i < ChildCount_InFloor; i++)
        {
            // Pool_Floor[i] holds the floor root, then its children 1 and 2, so Pool_Floor[i][1]
            // and Pool_Sprite[i][1] refer to the same child object.
            Pool_Floor                      .Add(new List<GameObject>   ());
            Pool_Floor      [i]             .Add(Group_InFloor.GetChild(i).gameObject);
            Pool_Floor      [i]             .Add(Group_InFloor.GetChild(i).GetChild(1).gameObject);
            Pool_Floor      [i]             .Add(Group_InFloor.GetChild(i).GetChild(2).gameObject);

            Pool_Sprite                     .Add(new List<UISprite>     ());
            // The sprites come from children 0, 1 and 2 of the floor, so sprite index k is child
            // k, while Pool_Floor indices are shifted by one because index 0 is the root.
            Pool_Sprite     [i]             .Add(Group_InFloor.GetChild(i).GetChild(0).GetComponent<UISprite>());
            Pool_Sprite     [i]             .Add(Group_InFloor.GetChild(i).GetChild(1).GetComponent<UISprite>());
            Pool_Sprite     [i]             .Add(Group_InFloor.GetChild(i).GetChild(2).GetComponent<UISprite>());

            // The position tween is read from the floor root and the alpha tween from child 1.
            Pool_TweenP                     .Add(Group_InFloor.GetChild(i)          .GetComponent<TweenPosition>());
            Pool_TweenA                     .Add(Group_InFloor.GetChild(i).GetChild(1).GetComponent<TweenAlpha>());

            Pool_Int                        .Add(new List<int>          ());
            // With six floor children Pool_Int ends as {0,0}, {1,0}, and so on up to {5,0}.
            Pool_Int        [i]             .Add(i);
            Pool_Int        [i]             .Add(0);
        }
        // 1-2-6. InMeter
        Group_InMeter                       = Group_InGame.GetChild(0).transform;
        _InMeter                            = Group_InMeter.gameObject;

        // Cleared before filling for the same reason as the floor pools.
        Meter_Label                         .Clear();
        ChildCount_Meter_Label              = Group_InMeter.GetChild(1).childCount;
        for (int i = 0; i < ChildCount_Meter_Label; i++)
        {
            Meter_Label                     .Add(Group_InMeter.GetChild(1).GetChild(i).GetComponent<UILabel>());
        }

        // Grid 0 is InMeter child 0 and grid 1 is InMeter child 1, the label container read just
        // above.
        Meter_Grid = new UIGrid[2];
        for (int i = 0; i < Meter_Grid.Length; i++)
        {
            Meter_Grid[i]                   = Group_InMeter.GetChild(i).GetComponent<UIGrid>();
        }

        // 1-2-3. InEnd
        Group_InEnd                         = Group_InGame.GetChild(3).transform;
        // InEnd is InGame child 3 and InEnd2 child 4, both with a position tween on the group and
        // one per child.
        _InEnd                              = Group_InEnd.gameObject;
        InEnd_TweenP                        = Group_InEnd.GetComponent<TweenPosition>();
        InEnd_TweenC                        = Group_InEnd.GetComponent<TweenColor>();
        ChildCount_InEnd                    = Group_InEnd.childCount;
        InEnds                              = new GameObject   [ChildCount_InEnd];
        InEnds_TweenP                       = new TweenPosition[ChildCount_InEnd];
        for (int i = 0; i < ChildCount_InEnd; i++)
        {
            InEnds[i]                       = Group_InEnd.GetChild(i).gameObject;
            InEnds_TweenP[i]                = Group_InEnd.GetChild(i).GetComponent<TweenPosition>();
        }
        // 1-2-4. InEnd2
        Group_InEnd2                        = Group_InGame.GetChild(4).transform;
        _InEnd2                             = Group_InEnd2.gameObject;
        InEnd2_TweenP                       = Group_InEnd2.GetComponent<TweenPosition>();
        ChildCount_InEnd2                   = Group_InEnd2.childCount;
        InEnd2s                             = new GameObject   [ChildCount_InEnd2];
        InEnd2s_TweenP                      = new TweenPosition[ChildCount_InEnd2];
        for (int i = 0; i < ChildCount_InEnd2; i++)
        {
            InEnd2s[i]                      = Group_InEnd2.GetChild(i).gameObject;
            InEnd2s_TweenP[i]               = Group_InEnd2.GetChild(i).GetComponent<TweenPosition>();
        }

        // 1-3. InGameUI
        Group_InGameUI                      = Panel_InGameUI.transform;
        // 1-3-1. IInfo
        Group_IInfo                         = Group_InGameUI.GetChild(0).transform;
        // IInfo is InGameUI child 0; ICar, IScore and Pause are its children 0, 1 and 2.
        _IInfo                              = Group_IInfo.gameObject;
        // 1-3-1-1. ICar
        ICar                                = Group_IInfo.GetChild(0).GetChild(1).GetComponent<UILabel>();
        ICar_TweenC                         = Group_IInfo.GetChild(0).GetChild(1).GetComponent<TweenColor>();
        ICar_TweenS                         = Group_IInfo.GetChild(0).GetChild(1).GetComponent<TweenScale>();
        // 1-3-1-2. IScore
        IScore_C                            = Group_IInfo.GetChild(1).GetChild(0).GetChild(0).GetComponent<UILabel>();
        // IScore_C and IScore_B are child 0 of IScore's children 0 and 1, while IScore_G and
        // IScore_Gs are children 2 and 1 of IScore child 2.
        IScore_B                            = Group_IInfo.GetChild(1).GetChild(1).GetChild(0).GetComponent<UILabel>();
        IScore_G                            = Group_IInfo.GetChild(1).GetChild(2).GetChild(2).GetComponent<UILabel>();
        IScore_Gs                           = Group_IInfo.GetChild(1).GetChild(2).GetChild(1).GetComponent<UISprite>();
        IScoreG_TweenW                      = Group_IInfo.GetChild(1).GetChild(2).GetChild(1).GetComponent<TweenWidth>();
        IScoreG_TweenC                      = Group_IInfo.GetChild(1).GetChild(2).GetChild(1).GetComponent<TweenColor>();
        // 1-3-1-3. Pause
        Pause                               = Group_IInfo.GetChild(2)           .GetComponent<UIEventTrigger>();
        // 1-3-2. IJump
        Group_IJump                         = Group_InGameUI.GetChild(1).transform;
        // IJump is InGameUI child 1 and IItem child 2, IMenu child 3 and IPaus child 4.
        _IJump                              = Group_IJump.gameObject;

        IJump_Tri                           = new UIEventTrigger[2];
        for (int i = 0; i < IJump_Tri.Length; i++)
        {
            IJump_Tri[i]                    = Group_IJump.GetChild(i).GetComponent<UIEventTrigger>();
        }
        // 1-3-3. IItem
        Group_IItem                         = Group_InGameUI.GetChild(2).transform;
        _IItem                              = Group_IItem.gameObject;

        // Slot count comes from IItem child 2, not from the IItem group's own child count.
        ChildCount_IItem                    = Group_IItem.GetChild(2).childCount;
        IItem_BG                            = new UISprite[ChildCount_IItem];
        IItem_IconBG                        = new UISprite[ChildCount_IItem];
        IItem_Icon                          = new UISprite[ChildCount_IItem];
        IItem_Cnt                           = new UILabel [ChildCount_IItem];
        IItem_Close                         = new GameObject[ChildCount_IItem];
        IItem_Select                        = new GameObject[ChildCount_IItem];
        IItem_Tri                           = new UIEventTrigger[ChildCount_IItem];

        for (int i = 0; i < ChildCount_IItem; i++)
        {
            IItem_BG[i]                     = Group_IItem.GetChild(2).GetChild(i).GetChild(0).GetComponent<UISprite>();
            IItem_IconBG[i]                 = Group_IItem.GetChild(2).GetChild(i).GetChild(2).GetComponent<UISprite>();
            IItem_Icon[i]                   = Group_IItem.GetChild(2).GetChild(i).GetChild(3).GetComponent<UISprite>();
            IItem_Cnt[i]                    = Group_IItem.GetChild(2).GetChild(i).GetChild(4).GetComponent<UILabel>();
            IItem_Close[i]                  = Group_IItem.GetChild(2).GetChild(i).GetChild(5).gameObject;
            IItem_Select[i]                 = Group_IItem.GetChild(2).GetChild(i).GetChild(6).gameObject;
            IItem_Tri[i]                    = Group_IItem.GetChild(2).GetChild(i).GetComponent<UIEventTrigger>();
        }
        // 1-3-4. IMenu
        Group_IMenu                         = Group_InGameUI.GetChild(3).transform;
        _IMenu                              = Group_IMenu.gameObject;
        // The alpha tween sits on IMenu child 0, not on the IMenu group.
        IMenu_TweenA                        = Group_IMenu.GetChild(0).GetComponent<TweenAlpha>();
        IMenus0                             = Group_IMenu.GetChild(1).gameObject;
        IMenus1                             = Group_IMenu.GetChild(2).gameObject;

        // Both sprites are found under IMenus1 child 4, child 0: the eye under its child 0, child
        // 2 and the game-over sprite under its child 1, child 0.
        IMenus1_Eye                         = Group_IMenu.GetChild(2).GetChild(4).GetChild(0).GetChild(0).GetChild(2).GetComponent<UISprite>();
        IMenus1_Gameover                    = Group_IMenu.GetChild(2).GetChild(4).GetChild(0).GetChild(1).GetChild(0).GetComponent<UISprite>();

        IMenus_TweenP                       = new TweenPosition[2];
        IMenus0_Box                         = new BoxCollider2D[3];
        IMenus0_Tri                         = new UIEventTrigger[3];
        IMenus0_Item_BG                     = new UISprite[2  ];    IMenus0_Item_Icon           = new UISprite[2  ];
        IMenus0_Item_Cnt                    = new UILabel [2  ];    IMenus0_Close               = new GameObject[2];
        IMenus1_Score                       = new UILabel [4  ];
        // New float arrays hold 0, so every score starts at current 0, target 0 and offset 0 on
        // each Start.
        IMenus1_Score_Current               = new float   [4  ];    IMenus1_Score_Target        = new float[4    ];  IMenus1_Score_Offset           = new float[4];

        IMenus1_Tri                         = new UIEventTrigger[2];
        for (int i = 0; i < IMenus_TweenP.Length; i++)
        {
            IMenus_TweenP[i]                = Group_IMenu.GetChild(1 + i).GetComponent<TweenPosition>();
        }
        // The bound is fixed at 2 because only the two item slots have sprites and labels; the
        // third collider and trigger are set after the loop.
        for (int i = 0; i < 2; i++)
        {
            IMenus0_Box[i]                  = Group_IMenu.GetChild(1).GetChild(4).GetChild(i).GetComponent<BoxCollider2D>      ();
            IMenus0_Tri[i]                  = Group_IMenu.GetChild(1).GetChild(4).GetChild(i).GetComponent<UIEventTrigger>     ();
            IMenus0_Item_BG[i]              = Group_IMenu.GetChild(1).GetChild(4).GetChild(i).GetChild(0).GetComponent<UISprite>();
            IMenus0_Item_Icon[i]            = Group_IMenu.GetChild(1).GetChild(4).GetChild(i).GetChild(3).GetComponent<UISprite>();
            IMenus0_Item_Cnt[i]             = Group_IMenu.GetChild(1).GetChild(4).GetChild(i).GetChild(4).GetComponent<UILabel>();
            IMenus0_Close[i]                = Group_IMenu.GetChild(1).GetChild(4).GetChild(i).GetChild(5).gameObject;
        }
        IMenus0_Box[2]                      = Group_IMenu.GetChild(1).GetChild(3).GetComponent<BoxCollider2D>();
        IMenus0_Tri[2]                      = Group_IMenu.GetChild(1).GetChild(3).GetComponent<UIEventTrigger>();

        for (int i = 0; i < IMenus1_Score.Length; i++)
        {
            // Labels come from children 4 to 7 of IMenus1 child 5, so score index k is child 4 +
            // k.
            IMenus1_Score[i]                = Group_IMenu.GetChild(2).GetChild(5).GetChild(4 + i).GetComponent<UILabel>();
        }
        for (int i = 0; i < IMenus1_Tri.Length; i++)
        {
            // Two triggers, children 0 and 1 of IMenus1 child 6.
            IMenus1_Tri[i]                  = Group_IMenu.GetChild(2).GetChild(6).GetChild(i).GetComponent<UIEventTrigger>();
        }

        // 1-3-5. IPaus
        Group_IPaus                         = Group_InGameUI.GetChild(4).transform;
        _IPaus                              = Group_IPaus.gameObject;
        IPaus_Crt                           = Group_IPaus.GetChild(3).GetChild(0).GetComponent<TweenPosition>();
        IPaus_Title                         = Group_IPaus.GetChild(4).GetChild(0).GetChild(1).gameObject;
        // The title under the pause group is hidden as soon as it is cached.
        IPaus_Title.                        SetActive(false);
        IPaus_Game_Tri                      = new UIEventTrigger[4];
        IPaus_Game_No                       = new GameObject    [3];
        IPaus_Game_Btn                      = new UIButton      [3];
        IPaus_Game_Jump                     = new UISprite      [2];
        IPaus_Move_Tri                      = new UIEventTrigger[2];

        for (int i = 0; i < IPaus_Game_Tri.Length; i++)
        {
            // Triggers come from children 2 to 5 of the pause group's child 4, child 0, so trigger
            // index k is child 2 + k.
            IPaus_Game_Tri[i]               = Group_IPaus.GetChild(4).GetChild(0).GetChild(2 + i).GetComponent<UIEventTrigger>();
        }
        for (int i = 0; i < IPaus_Game_No.Length; i++)
        {
            IPaus_Game_No[i]                = Group_IPaus.GetChild(4).GetChild(0).GetChild(2 + i).GetChild(2).gameObject;
            IPaus_Game_Btn[i]               = Group_IPaus.GetChild(4).GetChild(0).GetChild(2 + i).GetComponent<UIButton>();
        }
        for (int i = 0; i < IPaus_Game_Jump.Length; i++)
        {
            // The jump sprites are children 2 and 3 of child 5, the object behind
            // IPaus_Game_Tri[3].
            IPaus_Game_Jump[i]              = Group_IPaus.GetChild(4).GetChild(0).GetChild(5).GetChild(2 + i).GetComponent<UISprite>();
        }

        for (int i = 0; i < IPaus_Move_Tri.Length; i++)
        {
            // Two move triggers from children 1 and 2 of the pause group's child 4.
            IPaus_Move_Tri[i]               = Group_IPaus.GetChild(4).GetChild(1 + i).GetComponent<UIEventTrigger>();
        }

        // 2-1. Menu
        Group_Menu                          = Panel_Menu.transform;       
        _Menu                               = Group_Menu.gameObject;
        // 2-1-1. MMoney
        Group_MMoney                        = Group_Menu.GetChild(1).transform;
        _MMoney                             = Group_MMoney.gameObject;
        // MCar reads Money child 0, child 1 and MDia reads Money child 1, child 1; the tweens come
        // from those same objects.
        MCar                                = Group_MMoney.GetChild(0).GetChild(1).GetComponent<UILabel>();
        MDia                                = Group_MMoney.GetChild(1).GetChild(1).GetComponent<UILabel>();
        MCar_TweenC                         = Group_MMoney.GetChild(0).GetChild(1).GetComponent<TweenColor>();
        MCar_TweenS                         = Group_MMoney.GetChild(0).GetChild(1).GetComponent<TweenScale>();
        MDia_TweenC                         = Group_MMoney.GetChild(1).GetChild(1).GetComponent<TweenColor>();
        MDia_TweenS                         = Group_MMoney.GetChild(1).GetChild(1).GetComponent<TweenScale>();
        // 2-1-1-1. MRecharge
        _MRecharge                          = Group_MMoney.GetChild(2).gameObject;
        // The array length follows the recharge container's child count, and every child there
        // needs a UIEventTrigger.
        MRecharge_Tri                       = new UIEventTrigger[Group_MMoney.GetChild(2).childCount];
        for (int i = 0; i < MRecharge_Tri.Length; i++)
        {
            MRecharge_Tri[i]                = Group_MMoney.GetChild(2).GetChild(i).GetComponent<UIEventTrigger>();
        }
        // 2-1-1-2. MBonus
        _MBonus                             = Group_MMoney.GetChild(3).gameObject;
        MBonus_Icon                         = Group_MMoney.GetChild(3).GetChild(1).GetChild(3).GetComponent<UISprite>();
        // Both arrays share one length and index, taken from MMoney child 3's child count.
        MBonus_Time                         = new UILabel[Group_MMoney.GetChild(3).childCount];
        MBonus_Tri                          = new UIEventTrigger[Group_MMoney.GetChild(3).childCount];
        for (int i = 0; i < MBonus_Tri.Length; i++)
        {
            MBonus_Time[i]                  = Group_MMoney.GetChild(3).GetChild(i).GetChild(2).GetComponent<UILabel>();
            MBonus_Tri[i]                   = Group_MMoney.GetChild(3).GetChild(i).GetComponent<UIEventTrigger>();
        }

        // 2-1-2. MLogo
        Group_MLogo                         = Group_Menu.GetChild(2).transform;
        _MLogo                              = Group_MLogo.gameObject;
        Logo_Name                           = Group_MLogo.GetChild(1).GetComponent<UILabel>();
        // 2-1-3. MMenu
        Group_MMenu                         = Group_Menu.GetChild(3).transform;
        _MMenu                              = Group_MMenu.gameObject;

        // With nine MMenu children ChildCount_MMenu is 10, matching the ten triggers assigned
        // below, and MMenu_New gets 8 slots.
        ChildCount_MMenu                    = Group_MMenu.childCount + 1;
        MMenus_Preview                      = Group_MMenu.GetChild(0).GetChild(1).GetComponent<UISprite>();
        MMenus_Score                        = Group_MMenu.GetChild(0).GetChild(3).GetComponent<UILabel>();
        // The lock object is child 6 of MMenu child 0, and its localize component is that object's
        // child 2.
        MMenu_Lock                          = Group_MMenu.GetChild(0).GetChild(6).gameObject;
        MMenu_Lock_Loc                      = Group_MMenu.GetChild(0).GetChild(6).GetChild(2).GetComponent<UILocalize>();
        MMenu_Crt                           = Group_MMenu.GetChild(0).GetChild(5).GetChild(0).gameObject;
        MMenu_Crt_Eye                       = Group_MMenu.GetChild(0).GetChild(5).GetChild(0).GetChild(1).gameObject;

        MMenu_Crt_Avt                       = new UISprite[2];
        for (int i = 0; i < MMenu_Crt_Avt.Length; i++)
        {
            MMenu_Crt_Avt[i]                = Group_MMenu.GetChild(0).GetChild(5).GetChild(0).GetChild(2 + i).GetComponent<UISprite>();
        }

        MMenu_New                           = new GameObject[ChildCount_MMenu - 2];

        for (int i = 0; i < 4; i++)
        {
            // Children 2 to 5 keep their marker at child 2, so MMenu_New[0..3] are read there.
            MMenu_New[i]                    = Group_MMenu.GetChild(2 + i).GetChild(2).gameObject;
        }
        for (int i = 0; i < 2; i++)
        {
            // Children 6 and 7 keep their marker at child 1; with i = 1 this reads child 7 into
            // MMenu_New[5].
            MMenu_New[i + 4]                = Group_MMenu.GetChild(2 + i + 4).GetChild(1).gameObject;
        }

        MMenus_Tri                          = new UIEventTrigger[ChildCount_MMenu];
        // Trigger index 0 is child 0, indices 1 and 2 are child 1's children 1 and 2, and each
        // index k from 3 to 9 is child k - 1, so MMenu needs at least nine children.
        MMenus_Tri[0]                       = Group_MMenu.GetChild(0).GetComponent<UIEventTrigger>();
        MMenus_Tri[1]                       = Group_MMenu.GetChild(1).GetChild(1).GetComponent<UIEventTrigger>();
        MMenus_Tri[2]                       = Group_MMenu.GetChild(1).GetChild(2).GetComponent<UIEventTrigger>();
        MMenus_Tri[3]                       = Group_MMenu.GetChild(2).GetComponent<UIEventTrigger>();
        MMenus_Tri[4]                       = Group_MMenu.GetChild(3).GetComponent<UIEventTrigger>();
        MMenus_Tri[5]                       = Group_MMenu.GetChild(4).GetComponent<UIEventTrigger>();
        MMenus_Tri[6]                       = Group_MMenu.GetChild(5).GetComponent<UIEventTrigger>();
        MMenus_Tri[7]                       = Group_MMenu.GetChild(6).GetComponent<UIEventTrigger>();
        MMenus_Tri[8]                       = Group_MMenu.GetChild(7).GetComponent<UIEventTrigger>();
        MMenus_Tri[9]                       = Group_MMenu.GetChild(8).GetComponent<UIEventTrigger>();
        // 2-2. MCost
        Group_MCost                         = Group_Menu.GetChild(4).transform;
        _MCost                              = Group_MCost.gameObject;
        MCost_Back                          = Group_MCost.GetChild(0)            .GetComponent<UIEventTrigger>();
        // Rows are read from MCost child 7, child 1, which also carries the grid and the
        // SpringPanel.
        ChildCount_MCost                    = Group_MCost.GetChild(7).GetChild(1).childCount;
        MCost_Grid                          = Group_MCost.GetChild(7).GetChild(1).GetComponent<UIGrid>();
        // The GameObject is taken from the SpringPanel component, so this lookup depends on that
        // component being on the row container.
        MCost_Spring                        = Group_MCost.GetChild(7).GetChild(1).GetComponent<SpringPanel>().gameObject;
        _MCostP                             = Group_MCost.GetChild(8).gameObject;
        // MCostP is MCost child 8; its notice is child 1, back trigger child 2, character trigger
        // child 3 and effect child 4.
        MCostP_Notice                       = Group_MCost.GetChild(8).GetChild(1).GetComponent<UILocalize>();
        MCostP_Back                         = Group_MCost.GetChild(8).GetChild(2).GetComponent<UIEventTrigger>();
        MCostP_Crt_Tri                      = Group_MCost.GetChild(8).GetChild(3).GetComponent<UIEventTrigger>();
        MCostP_Crt_TweenH                   = Group_MCost.GetChild(8).GetChild(3).GetChild(0).GetComponent<TweenHeight>();
        MCostP_Crt_Carrot                   = Group_MCost.GetChild(8).GetChild(3).GetChild(1).GetChild(1).GetComponent<UILabel>();
        MCostP_Eft                          = Group_MCost.GetChild(8).GetChild(4).gameObject;

        MCostP_Eft_TweenS                   = Group_MCost.GetChild(8).GetChild(4).GetChild(0).GetComponent<TweenScale>();
        MCostP_Eft_TweenA                   = Group_MCost.GetChild(8).GetChild(4).GetChild(1).GetComponent<TweenAlpha>();
        // The button, item, avatar and close arrays all have two entries and are filled in one
        // loop below.
        MCost_Btn                           = new UIEventTrigger[2];
        MCostP_Crt_Item                     = new GameObject[2];
        MCostP_Crt_Avt                      = new UISprite[2, 2];
        MCostP_Crt_Avt_Close                = new GameObject[2];

        MCosts                              = new GameObject   [ChildCount_MCost];
        MCosts_BG                           = new UISprite     [ChildCount_MCost];
        MCosts_Spr                          = new UISprite     [ChildCount_MCost];
        MCosts_Upg                          = new UILabel      [ChildCount_MCost];
        MCosts_Cnt                          = new UILabel      [ChildCount_MCost];
        MCosts_News                         = new UIGrid       [ChildCount_MCost];      
        MCosts_New                          = new GameObject   [ChildCount_MCost];
        MCosts_Event                        = new GameObject   [ChildCount_MCost];
        MCosts_Close                        = new GameObject   [ChildCount_MCost];
        MCosts_Tri                          = new UIEventTrigger[ChildCount_MCost];
        // All MCosts_ arrays are created before the row loop further down fills them.
        MCosts_Star                         = new GameObject[ChildCount_MCost, PlayerData.Dat_Limit.Grade_Lim];
        MCosts_Target                       = new GameObject[ChildCount_MCost, 2];
        MCosts_Wear                         = new GameObject[ChildCount_MCost, 2];
        MCosts_Btn                          = new GameObject[ChildCount_MCost, 4];
        MCosts_BtnTri                       = new UIEventTrigger[ChildCount_MCost, 4];
        MCosts_Grid                         = new UIGrid[ChildCount_MCost];

        for (int i = 0; i < MCost_Btn.Length; i++)
        {
            // MCostP_Crt_Item[i] is child 1 + i of MCostP child 3, and MCostP_Crt_Avt_Close[i]
            // sits under child 2 of MCostP child 3, child 2, at its child 3 + i.
            MCost_Btn[i]                    = Group_MCost.GetChild(6).GetChild(i)                          .GetComponent<UIEventTrigger>();
            MCostP_Crt_Item[i]              = Group_MCost.GetChild(8).GetChild(3).GetChild(1 + i)          .gameObject;
            MCostP_Crt_Avt[i, 0]            = Group_MCost.GetChild(8).GetChild(3).GetChild(2).GetChild(i).GetChild(2).GetComponent<UISprite>();
            MCostP_Crt_Avt[i, 1]            = Group_MCost.GetChild(8).GetChild(3).GetChild(2).GetChild(i).GetChild(3).GetComponent<UISprite>();
            MCostP_Crt_Avt_Close[i]         = Group_MCost.GetChild(8).GetChild(3).GetChild(2).GetChild(2).GetChild(3 + i).gameObject;
        }

        // Both references come from MCost child 4, child 1, child 2; MCost_Layers_Tri[1] is the
        // trigger on MCost child 4, child 1.
        MCost_Layer2_Price                  = Group_MCost.GetChild(4).GetChild(1).GetChild(2).GetChild(3).GetComponent<UILabel>();
        MCost_Layer2_Lock                   = Group_MCost.GetChild(4).GetChild(1).GetChild(2)              .GetComponent<UIEventTrigger>();

        MCost_Layers_Tri                    = new UIEventTrigger[2];
        MCost_Layers_BG                     = new UISprite[2];
        // Layer index k is MCost child 4, child k, with its background sprite at child 0.
        for (int i = 0; i < MCost_Layers_Tri.Length; i++)
        {
            MCost_Layers_Tri[i]             = Group_MCost.GetChild(4).GetChild(i).GetComponent<UIEventTrigger>();
            MCost_Layers_BG[i]              = Group_MCost.GetChild(4).GetChild(i).GetChild(0).GetComponent<UISprite>();
        }
        //========================================================================================================================
        // MCost_Sorts
        MCost_Sorts_Tri                     = new UIEventTrigger[4];
        // Four sort triggers from MCost child 5, with each background sprite at that trigger's
        // child 0.
        MCost_Sorts_BG                      = new UISprite[4];
        for (int i = 0; i < MCost_Sorts_Tri.Length; i++)
        {
            MCost_Sorts_Tri[i]              = Group_MCost.GetChild(5).GetChild(i).GetComponent<UIEventTrigger>();
            MCost_Sorts_BG[i]               = Group_MCost.GetChild(5).GetChild(i).GetChild(0).GetComponent<UISprite>();
        }

        // MCost_Preset
        #region
        MCost_Preset = Group_MCost.GetChild(2).GetChild(0).gameObject;
        // Allocated here and filled in the loop that also fills MCostR_Spr.
        MCost_Preset_Avt = new UISprite[2];

        MCost_Preset_TweenP = Group_MCost.GetChild(2).GetComponent<TweenPosition>();

        // The ad icon, close object and trigger all live under MCostP child 3, child 2, child 3,
        // child 0.
        MCostP_Ad_Icon                    = Group_MCost.GetChild(8).GetChild(3).GetChild(2).GetChild(3).GetChild(0).GetChild(3).GetComponent<UISprite>();
        MCostP_Ad_Close                   = Group_MCost.GetChild(8).GetChild(3).GetChild(2).GetChild(3).GetChild(0).GetChild(4).gameObject;
        MCostP_Ad_Tri                     = Group_MCost.GetChild(8).GetChild(3).GetChild(2).GetChild(3).GetChild(0).GetComponent<UIEventTrigger>();

        MCostP_Ad_BG                      = new UISprite[2];
        MCostP_Ad_BG                      [0] = Group_MCost.GetChild(8).GetChild(3).GetChild(2).GetChild(3).GetChild(0).GetChild(0).GetComponent<UISprite>();
        MCostP_Ad_BG                      [1] = Group_MCost.GetChild(8).GetChild(3).GetChild(2).GetChild(3).GetChild(1).GetComponent<UISprite>();

        MCostP_Ad_Lab                     = new UILabel[3];
        // Label 0 is on the same child 4 that MCostP_Ad_Close refers to; labels 1 and 2 are
        // children 2 and 3 of the ad group.
        MCostP_Ad_Lab                     [0] = Group_MCost.GetChild(8).GetChild(3).GetChild(2).GetChild(3).GetChild(0).GetChild(4).GetComponent<UILabel>();
        MCostP_Ad_Lab                     [1] = Group_MCost.GetChild(8).GetChild(3).GetChild(2).GetChild(3).GetChild(2).GetComponent<UILabel>();
        MCostP_Ad_Lab                     [2] = Group_MCost.GetChild(8).GetChild(3).GetChild(2).GetChild(3).GetChild(3).GetComponent<UILabel>();


        #endregion
        // MCostR is MCost child 9; its star group is child 4, stat group child 5, subtitle child 6
        // and fading object child 7.
        _MCostR                             = Group_MCost.GetChild(9).gameObject;
        MCostR_Star                         = Group_MCost.GetChild(9).GetChild(4).gameObject;
        MCostR_Subs                         = Group_MCost.GetChild(9).GetChild(6).GetComponent<UILabel>();
        MCostR_TweenA                       = Group_MCost.GetChild(9).GetChild(7).GetComponent<TweenAlpha>();
        MCostR_StarBG_TweenP                = Group_MCost.GetChild(9).GetChild(4).GetComponent<TweenPosition>();
        MCostR_StarBG_TweenS                = Group_MCost.GetChild(9).GetChild(4).GetComponent<TweenScale>();
        MCostR_Spr                          = new UISprite[2];
        MCostR_Stars                        = new GameObject[3];
        MCostR_Star_TweenP                  = new TweenPosition[3];
        MCostR_Star_TweenS                  = new TweenScale[3];
        MCostR_Star_TweenA                  = new TweenAlpha[3];

        // The loop bound comes from MCost_Preset_Avt, and MCostR_Spr must have the same length of
        // 2 for the shared index to stay in range.
        for (int i = 0; i < MCost_Preset_Avt.Length; i++)
        {
            MCost_Preset_Avt[i]             = Group_MCost.GetChild(2).GetChild(0).GetChild(2 + i).GetComponent<UISprite>();
            MCostR_Spr[i]                   = Group_MCost.GetChild(9).GetChild(3).GetChild(2 + i).GetComponent<UISprite>();
        }
        for (int i = 0; i < MCostR_Stars.Length; i++)
        {
            // Star index k is child 1 + k of the star group; child 0 is not cached.
            MCostR_Stars[i]                 = Group_MCost.GetChild(9).GetChild(4).GetChild(1 + i).gameObject;
            MCostR_Star_TweenP[i]           = Group_MCost.GetChild(9).GetChild(4).GetChild(1 + i).GetComponent<TweenPosition>();
            MCostR_Star_TweenS[i]           = Group_MCost.GetChild(9).GetChild(4).GetChild(1 + i).GetComponent<TweenScale>();
            MCostR_Star_TweenA[i]           = Group_MCost.GetChild(9).GetChild(4).GetChild(1 + i).GetComponent<TweenAlpha>();
        }
        MCostR_Tri                          = new UIEventTrigger[4];
        for (int j = 0; j < MCostR_Tri.Length; j++)
        {
            // Four result triggers, children 0 to 3 of MCostR child 2.
            MCostR_Tri[j]                   = Group_MCost.GetChild(9).GetChild(2).GetChild(j).GetComponent<UIEventTrigger>();
        }
        MCostR_Stat                         = Group_MCost.GetChild(9).GetChild(5).gameObject;
        MCostR_Stat_Txt                     = new UILabel[2];
        MCostR_Stat_TweenA                  = new TweenAlpha[2];
        MCostR_Stat_TweenP                  = new TweenPosition[2];
        for (int i = 0; i < MCostR_Stat_Txt.Length; i++)
        {
            MCostR_Stat_Txt[i]              = Group_MCost.GetChild(9).GetChild(5).GetChild(i).GetComponent<UILabel>();
            MCostR_Stat_TweenA[i]           = Group_MCost.GetChild(9).GetChild(5).GetChild(i).GetComponent<TweenAlpha>();
            MCostR_Stat_TweenP[i]           = Group_MCost.GetChild(9).GetChild(5).GetChild(i).GetComponent<TweenPosition>();
        }

        // MCost_Stats
        ChildCount_MCost_Stat               = Group_MCost.GetChild(3).childCount;
        // The stat arrays are sized by MCost child 3's child count, one row per child.
        MCost_Stats_Name                    = new UILabel      [ChildCount_MCost_Stat];
        MCost_Stats_Max                     = new UISprite     [ChildCount_MCost_Stat];
        MCost_Stats_Point                   = new UILabel      [ChildCount_MCost_Stat];
        MCost_Stats_TweenW                  = new TweenWidth[ChildCount_MCost_Stat, 2];
        for (int i = 0; i < ChildCount_MCost_Stat; i++)
        {
            MCost_Stats_Name                [i] = Group_MCost.GetChild(3).GetChild(i).GetChild(0).GetComponent<UILabel>();
            MCost_Stats_Max                 [i] = Group_MCost.GetChild(3).GetChild(i).GetChild(1).GetComponent<UISprite>();
            MCost_Stats_Point               [i] = Group_MCost.GetChild(3).GetChild(i).GetChild(4).GetComponent<UILabel>();
            // With the second dimension of 2 this reads children 2 and 3 of each stat row.
            for (int j = 0; j < MCost_Stats_TweenW.GetLength(1); j++)
            {
                MCost_Stats_TweenW          [i, j] = Group_MCost.GetChild(3).GetChild(i).GetChild(2 + j).GetComponent<TweenWidth>();
            }
        }

        // MCosts
        for (int i = 0; i < ChildCount_MCost; i++)
        {
            // Each row's children: 0 background, 1 sprite, 2 upgrade label, 3 count label, 4
            // close, 5 badge grid, 6 stars, 7 targets, 8 wear and button grid.
            MCosts                          [i] = Group_MCost.GetChild(7).GetChild(1).GetChild(i).gameObject;
            MCosts_BG                       [i] = Group_MCost.GetChild(7).GetChild(1).GetChild(i).GetChild(0).GetComponent<UISprite>();
            MCosts_Spr                      [i] = Group_MCost.GetChild(7).GetChild(1).GetChild(i).GetChild(1).GetComponent<UISprite>();
            MCosts_Upg                      [i] = Group_MCost.GetChild(7).GetChild(1).GetChild(i).GetChild(2).GetComponent<UILabel>();
            MCosts_Cnt                      [i] = Group_MCost.GetChild(7).GetChild(1).GetChild(i).GetChild(3).GetComponent<UILabel>();
            MCosts_Close                    [i] = Group_MCost.GetChild(7).GetChild(1).GetChild(i).GetChild(4).gameObject;
            MCosts_News                     [i] = Group_MCost.GetChild(7).GetChild(1).GetChild(i).GetChild(5).GetComponent<UIGrid>();
            MCosts_New                      [i] = Group_MCost.GetChild(7).GetChild(1).GetChild(i).GetChild(5).GetChild(0).gameObject;
            MCosts_Event                    [i] = Group_MCost.GetChild(7).GetChild(1).GetChild(i).GetChild(5).GetChild(1).gameObject;
            MCosts_Tri                      [i] = Group_MCost.GetChild(7).GetChild(1).GetChild(i).GetComponent<UIEventTrigger>();
            MCosts_Grid                     [i] = Group_MCost.GetChild(7).GetChild(1).GetChild(i).GetChild(8).GetComponent<UIGrid>();
            // With Grade_Lim of 5 this reads children 0 to 4 of the row's child 6.
            for (int j = 0; j < MCosts_Star.GetLength(1); j++)
            {
                MCosts_Star                 [i, j] = Group_MCost.GetChild(7).GetChild(1).GetChild(i).GetChild(6).GetChild(j).gameObject;
            }
            for (int j = 0; j < MCosts_Target.GetLength(1); j++)
            {
                MCosts_Target               [i, j] = Group_MCost.GetChild(7).GetChild(1).GetChild(i).GetChild(7).GetChild(j).gameObject;
            }
            for (int j = 0; j < MCosts_Wear.GetLength(1); j++)
            {
                MCosts_Wear                 [i, j] = Group_MCost.GetChild(7).GetChild(1).GetChild(i).GetChild(8).GetChild(j).gameObject;
            }
            // With j from 0 to 3 this reads children 2 to 5 of the row's child 8.
            for (int j = 0; j < MCosts_Btn.GetLength(1); j++)
            {
                MCosts_Btn                  [i, j] = Group_MCost.GetChild(7).GetChild(1).GetChild(i).GetChild(8).GetChild(2 + j).gameObject;
                MCosts_BtnTri               [i, j] = Group_MCost.GetChild(7).GetChild(1).GetChild(i).GetChild(8).GetChild(2 + j).GetComponent<UIEventTrigger>();
            }
            // Each row is switched off once cached.
            MCosts                          [i].SetActive(false);
        }

        // 2-3. MAchi
        Group_MAchi                         = Group_Menu.GetChild(5).transform;
        _MAchi                              = Group_MAchi.gameObject;
        // Achievement rows come from MAchi child 4, child 1, which also holds the grid and
        // SpringPanel.
        ChildCount_MAchi                    = Group_MAchi.GetChild(4).GetChild(1).childCount;
        MAchi_Back                          = Group_MAchi.GetChild(0)           .GetComponent<UIEventTrigger>();
        MAchi_Bonus                         = Group_MAchi.GetChild(5)           .GetComponent<UILabel>();
        MAchi_Grid                          = Group_MAchi.GetChild(4).GetChild(1).GetComponent<UIGrid>();
        MAchi_Spring                        = Group_MAchi.GetChild(4).GetChild(1).GetComponent<SpringPanel>().gameObject;
        MAchi_Social                        = new UIEventTrigger[2];
        for (int i = 0; i < MAchi_Social.Length; i++)
        {
            MAchi_Social[i]                 = Group_MAchi.GetChild(1 + i).GetComponent<UIEventTrigger>();
        }

        MAchis                              = new GameObject   [ChildCount_MAchi];
        MAchis_Nam                          = new UILabel      [ChildCount_MAchi];
        MAchis_Sub                          = new UILabel      [ChildCount_MAchi];
        MAchis_Crt                          = new UISprite     [ChildCount_MAchi];
        MAchis_Cnt                          = new UILabel      [ChildCount_MAchi];
        MAchis_Tri                          = new UIEventTrigger[ChildCount_MAchi];
        MAchis_Gxt                          = new UILabel      [ChildCount_MAchi];
        MAchis_Gau                          = new UIProgressBar[ChildCount_MAchi];
        MAchis_Gac                          = new UISprite     [ChildCount_MAchi];

        for (int i = 0; i < ChildCount_MAchi; i++)
        {
            // Per row, child 1 holds name and subtitle, child 2 the character sprite and count,
            // and child 3 the trigger, progress bar, fill sprite and text.
            MAchis                          [i] = Group_MAchi.GetChild(4).GetChild(1).GetChild(i).gameObject;    
            MAchis_Nam                      [i] = Group_MAchi.GetChild(4).GetChild(1).GetChild(i).GetChild(1).GetChild(1).GetComponent<UILabel>();   
            MAchis_Sub                      [i] = Group_MAchi.GetChild(4).GetChild(1).GetChild(i).GetChild(1).GetChild(2).GetComponent<UILabel>();   
            MAchis_Crt                      [i] = Group_MAchi.GetChild(4).GetChild(1).GetChild(i).GetChild(2).GetChild(1).GetChild(1).GetComponent<UISprite>(); 
            MAchis_Cnt                      [i] = Group_MAchi.GetChild(4).GetChild(1).GetChild(i).GetChild(2).GetChild(2).GetComponent<UILabel>();   
            MAchis_Tri                      [i] = Group_MAchi.GetChild(4).GetChild(1).GetChild(i).GetChild(3).GetComponent<UIEventTrigger>();   
            MAchis_Gau                      [i] = Group_MAchi.GetChild(4).GetChild(1).GetChild(i).GetChild(3).GetComponent<UIProgressBar>();   
            MAchis_Gac                      [i] = Group_MAchi.GetChild(4).GetChild(1).GetChild(i).GetChild(3).GetChild(1).GetComponent<UISprite>(); 
            MAchis_Gxt                      [i] = Group_MAchi.GetChild(4).GetChild(1).GetChild(i).GetChild(3).GetChild(2).GetComponent<UILabel>();   
        }

        MAchi_Sorts                         = new UIEventTrigger[3];
        MAchi_Sorts_BG                      = new UISprite      [3];
        // Three sort tabs from MAchi child 3, with the background at each tab's child 0.
        for (int i = 0; i < MAchi_Sorts.Length; i++)
        {
            MAchi_Sorts                     [i] = Group_MAchi.GetChild(3).GetChild(i).GetComponent<UIEventTrigger>();   
            MAchi_Sorts_BG                  [i] = Group_MAchi.GetChild(3).GetChild(i).GetChild(0).GetComponent<UISprite>();
        }

        // 2-4. MShop
        Group_MShop                         = Group_Menu.GetChild(6).transform;
        _MShop                              = Group_MShop.gameObject;
        // The back trigger is MShop child 2.
        MShop_Back                          = Group_MShop.GetChild(2).GetComponent<UIEventTrigger>();
        MShop_Tab_Btn                       = new UIButton     [3];
        MShop_Tab_BG                        = new UISprite     [3];
        MShop_Tab_Name                      = new UILabel      [3];
        MShop_Tab                           = new UIEventTrigger[3];

        for (int i = 0; i < MShop_Tab.Length; i++)
        {
            MShop_Tab_Btn                   [i] = Group_MShop.GetChild(4).GetChild(i)                  .GetComponent<UIButton>();
            MShop_Tab_BG                    [i] = Group_MShop.GetChild(4).GetChild(i).GetChild(0)      .GetComponent<UISprite>();
            MShop_Tab_Name                  [i] = Group_MShop.GetChild(4).GetChild(i).GetChild(1)      .GetComponent<UILabel>();
            MShop_Tab                       [i] = Group_MShop.GetChild(4).GetChild(i)                  .GetComponent<UIEventTrigger>();
        }

        // 2-4-1. MShopI       
        #region
        MShopI                              = Group_MShop.GetChild(5).GetChild(0).gameObject;
        MShopI_Btn                          = new UIEventTrigger[2];
        for (int i = 0; i < MShopI_Btn.Length; i++)
        {
            // Two buttons from MShopI's child 3.
            MShopI_Btn                      [i] = Group_MShop.GetChild(5).GetChild(0).GetChild(3).GetChild(i).GetComponent<UIEventTrigger>();
        }

        // Three labels, children 2 to 4 of MShopI child 1.
        MShopI_Preset                       = new UILabel[3];
        for (int i = 0; i < MShopI_Preset.Length; i++)
        {
            MShopI_Preset                   [i] = Group_MShop.GetChild(5).GetChild(0).GetChild(1).GetChild(2 + i).GetComponent<UILabel>();
        }

        // Slot count comes from MShopI child 2.
        ChildCount_MShop                    = Group_MShop.GetChild(5).GetChild(0).GetChild(2).childCount;
        MShopI_BG                           = new UISprite     [ChildCount_MShop];
        MShopI_IconBG                       = new UISprite     [ChildCount_MShop];
        MShopI_Icon                         = new UISprite     [ChildCount_MShop];
        MShopI_Cnt                          = new UILabel      [ChildCount_MShop];
        MShopI_Close                        = new GameObject   [ChildCount_MShop];
        MShopI_Select                       = new GameObject   [ChildCount_MShop];
        MShopI_Tri                          = new UIEventTrigger[ChildCount_MShop];

        for (int i = 0; i < ChildCount_MShop; i++)
        {
            MShopI_BG                       [i] = Group_MShop.GetChild(5).GetChild(0).GetChild(2).GetChild(i).GetChild(0).GetComponent<UISprite>();
            MShopI_IconBG                   [i] = Group_MShop.GetChild(5).GetChild(0).GetChild(2).GetChild(i).GetChild(2).GetComponent<UISprite>();
            MShopI_Icon                     [i] = Group_MShop.GetChild(5).GetChild(0).GetChild(2).GetChild(i).GetChild(3).GetComponent<UISprite>();
            MShopI_Cnt                      [i] = Group_MShop.GetChild(5).GetChild(0).GetChild(2).GetChild(i).GetChild(4).GetComponent<UILabel>();
            MShopI_Close                    [i] = Group_MShop.GetChild(5).GetChild(0).GetChild(2).GetChild(i).GetChild(5).gameObject;
            MShopI_Select                   [i] = Group_MShop.GetChild(5).GetChild(0).GetChild(2).GetChild(i).GetChild(6).gameObject;
            MShopI_Tri                      [i] = Group_MShop.GetChild(5).GetChild(0).GetChild(2).GetChild(i).GetComponent<UIEventTrigger>();
        }

        // 2-4. MShopP        
        MShopP                              = Group_MShop.GetChild(7).gameObject;
        // MShopP is MShop child 7; its close trigger is child 2, icon child 4, subtitles children
        // 2 and 3 of child 5, and options the children of child 6.
        MShopP_Close                        = Group_MShop.GetChild(7).GetChild(2).GetComponent<UIEventTrigger>();
        MShopP_Icon                         = Group_MShop.GetChild(7).GetChild(4).GetComponent<UISprite>();
        MShopP_Sub                          = new UILabel[2];

        for (int i = 0; i < MShopP_Sub.Length; i++)
        {
            MShopP_Sub                      [i] = Group_MShop.GetChild(7).GetChild(5).GetChild(2 + i).GetComponent<UILabel>();
        }

        // MShopP_Buy[1, 1] reads option 1's child 4, because the second index j maps to child 2 +
        // 2 * j.
        MShopP_Buy                          = new UILabel[3, 2];
        MShopP_Tri                          = new UIEventTrigger[3];
        for (int i = 0; i < MShopP_Tri.Length; i++)
        {
            for (int j = 0; j < MShopP_Buy.GetLength(1); j++)
            {
                MShopP_Buy                  [i, j] = Group_MShop.GetChild(7).GetChild(6).GetChild(i).GetChild(2 + 2 * j).GetComponent<UILabel>();
            }
            MShopP_Tri                      [i] = Group_MShop.GetChild(7).GetChild(6).GetChild(i).GetComponent<UIEventTrigger>();
        }

        // 2-4-2. MShopC
        ChildCount_MShopCD                  = Group_MShop.GetChild(5).GetChild(1).GetChild(0).childCount;
        // MShopC is MShop child 5, child 1, and its entries are the children of its child 0.
        MShopC                              = Group_MShop.GetChild(5).GetChild(1).gameObject;
        MShopCs                             = new GameObject   [ChildCount_MShopCD];
        MShopC_Buy                          = new UILabel      [ChildCount_MShopCD];
        MShopC_Price                        = new UILabel      [ChildCount_MShopCD];
        MShopC_Tri                          = new UIEventTrigger[ChildCount_MShopCD];

        for (int i = 0; i < ChildCount_MShopCD; i++)
        {
            MShopCs                         [i] = Group_MShop.GetChild(5).GetChild(1).GetChild(0).GetChild(i).gameObject;
            MShopC_Buy                      [i] = Group_MShop.GetChild(5).GetChild(1).GetChild(0).GetChild(i).GetChild(3).GetComponent<UILabel>();
            // The price label is child 2 of each entry's child 4, which also carries the entry's
            // trigger.
            MShopC_Price                    [i] = Group_MShop.GetChild(5).GetChild(1).GetChild(0).GetChild(i).GetChild(4).GetChild(2).GetComponent<UILabel>();
            MShopC_Tri                      [i] = Group_MShop.GetChild(5).GetChild(1).GetChild(0).GetChild(i).GetChild(4).GetComponent<UIEventTrigger>();
        }

        // 2-4-3. MShopD        
        MShopD                              = Group_MShop.GetChild(5).GetChild(2).gameObject;
        // Both notices are cached into one array even though they have different parents.
        MShopD_Notice                       = new GameObject[2];
        MShopD_Notice                       [0] = Group_MShop.GetChild(5).GetChild(2).GetChild(1).gameObject;
        MShopD_Notice                       [1] = Group_MShop.GetChild(6).gameObject;

        // Sized by ChildCount_MShopCD from MShopC, not by MShopD's own child count.
        MShopDs                             = new GameObject   [ChildCount_MShopCD];
        MShopD_Buy                          = new UILabel      [ChildCount_MShopCD];
        MShopD_Price                        = new UILabel      [ChildCount_MShopCD];
        MShopD_Tri                          = new UIEventTrigger[ChildCount_MShopCD];

        for (int i = 0; i < ChildCount_MShopCD; i++)
        {
            MShopDs                         [i] = Group_MShop.GetChild(5).GetChild(2).GetChild(0).GetChild(i).gameObject;
            MShopD_Buy                      [i] = Group_MShop.GetChild(5).GetChild(2).GetChild(0).GetChild(i).GetChild(3).GetComponent<UILabel>();
            // MShopD's price label is child 1 of the entry's child 4, while MShopC's is child 2.
            MShopD_Price                    [i] = Group_MShop.GetChild(5).GetChild(2).GetChild(0).GetChild(i).GetChild(4).GetChild(1).GetComponent<UILabel>();
            MShopD_Tri                      [i] = Group_MShop.GetChild(5).GetChild(2).GetChild(0).GetChild(i).GetChild(4).GetComponent<UIEventTrigger>();
        }
        #endregion

        // 2-5. MMail
        #region
        Group_MMail                         = Panel_Menu.GetChild(7).transform;
        // MMail is found through Panel_Menu directly, which is the same transform as Group_Menu.
        _MMail                              = Group_MMail.gameObject;
        MMail_Back                          = Group_MMail.GetChild(2).GetComponent<UIEventTrigger>();
        MMail_Tri                           = Group_MMail.GetChild(4).GetComponent<UIEventTrigger>();
        MMail_Grid                          = Group_MMail.GetChild(5).GetChild(1).GetComponent<UIGrid>();
        MMail_Spring                        = Group_MMail.GetChild(5).GetChild(1).GetComponent<SpringPanel>().gameObject;
        // Mail rows come from MMail child 5, child 1, which also carries the grid and SpringPanel.
        ChildCount_MMail                    = Group_MMail.GetChild(5).GetChild(1).childCount;
        
        MMails                              = new GameObject   [ChildCount_MMail];
        MMails_Tri                          = new UIEventTrigger[ChildCount_MMail];
        MMails_Icon                         = new UISprite     [ChildCount_MMail];
        MMails_Cnt                          = new UILabel      [ChildCount_MMail];

        // The third column is filled separately because it comes from the row's trigger object
        // rather than its child 1.
        MMails_Subs                         = new UILabel[ChildCount_MMail, 3];

        for (int i = 0; i < ChildCount_MMail; i++)
        {
            MMails                          [i] = Group_MMail.GetChild(5).GetChild(1).GetChild(i).gameObject;
            MMails_Tri                      [i] = Group_MMail.GetChild(5).GetChild(1).GetChild(i).GetChild(3).GetComponent<UIEventTrigger>();
            MMails_Icon                     [i] = Group_MMail.GetChild(5).GetChild(1).GetChild(i).GetChild(2).GetChild(2).GetComponent<UISprite>();
            MMails_Cnt                      [i] = Group_MMail.GetChild(5).GetChild(1).GetChild(i).GetChild(2).GetChild(3).GetComponent<UILabel>();

            // Subtitle columns 0 and 1 are children 1 and 2 of the row's child 1.
            for (int j = 0; j < 2; j++)
            {
                MMails_Subs                 [i, j] = Group_MMail.GetChild(5).GetChild(1).GetChild(i).GetChild(1).GetChild(1 + j).GetComponent<UILabel>();
            }
            MMails_Subs                     [i, 2] = Group_MMail.GetChild(5).GetChild(1).GetChild(i).GetChild(3).GetChild(2).GetComponent<UILabel>();
        }
        #endregion
        // 2-6. MSett
        #region
        Group_MSett                         = Panel_Menu.GetChild(8).transform;
        // MSett is Panel_Menu child 8; its back trigger is child 1, game settings child 2, coupon
        // child 3, languages child 4, links child 5 and popup child 6.
        _MSett                              = Group_MSett.gameObject;
        MSett_Back                          = Group_MSett.GetChild(1)                  .GetComponent<UIEventTrigger>();

        // The coupon UIInput is child 1 of MSett child 3, child 2, and the coupon trigger is MSett
        // child 3, child 3.
        MSett_Version                       = Group_MSett.GetChild(2).GetChild(1).GetChild(2).GetComponent<UILabel>();
        MSett_Coupon                        = Group_MSett.GetChild(3).GetChild(2).GetChild(1).GetComponent<UIInput>();
        MSett_Coupon_Tri                    = Group_MSett.GetChild(3).GetChild(3)      .GetComponent<UIEventTrigger>();

        // Language count is read before MSetts_Language_Tri is allocated, which uses it as its
        // length.
        ChildCount_MSett_Language           = Group_MSett.GetChild(4).GetChild(2).childCount;

        // MSetts_Game
        #region
        MSetts_Game_Tri                     = new UIEventTrigger[4];
        MSetts_Game_No                      = new GameObject[3];
        MSetts_Game_Btn                     = new UIButton[3];
        MSetts_Game_Jump                    = new UISprite[2];
        // Triggers are children 2 to 5 of MSett child 2, matching the layout of the pause
        // settings.
        for (int i = 0; i < MSetts_Game_Tri.Length; i++)
        {
            MSetts_Game_Tri                 [i] = Group_MSett.GetChild(2).GetChild(2 + i).GetComponent<UIEventTrigger>();
        }
        for (int i = 0; i < MSetts_Game_No.Length; i++)
        {
            MSetts_Game_No                  [i] = Group_MSett.GetChild(2).GetChild(2 + i).GetChild(2).gameObject;
            MSetts_Game_Btn                 [i] = Group_MSett.GetChild(2).GetChild(2 + i).GetComponent<UIButton>();
        }
        for (int i = 0; i < MSetts_Game_Jump.Length; i++)
        {
            // Jump sprites are children 2 and 3 of MSett child 2, child 5, the fourth trigger's
            // object.
            MSetts_Game_Jump                [i] = Group_MSett.GetChild(2).GetChild(5).GetChild(2 + i).GetComponent<UISprite>();
        }
        #endregion
        // MSetts_Language
        #region
        MSetts_Language_Tri = new UIEventTrigger[ChildCount_MSett_Language];
        // One trigger per language child, in child order.
        for (int i = 0; i < MSetts_Language_Tri.Length; i++)
        {
            MSetts_Language_Tri[i] = Group_MSett.GetChild(4).GetChild(2).GetChild(i).GetComponent<UIEventTrigger>();
        }
        #endregion
        // MSetts_Link
        #region
        MSetts_Link_Tri                     = new UIEventTrigger[6];
        // Six link triggers from MSett child 5, child 0.
        for (int i = 0; i < MSetts_Link_Tri.Length; i++)
        {
            MSetts_Link_Tri                 [i] = Group_MSett.GetChild(5).GetChild(0).GetChild(i).GetComponent<UIEventTrigger>();
        }
        #endregion
        // MSetts_Popup
        MSett_Popup                         = Group_MSett.GetChild(6).gameObject;
        // The popup and its close trigger are the same object, MSett child 6.
        MSett_PopupC                        = Group_MSett.GetChild(6)            .GetComponent<UIEventTrigger>();
        #endregion
        // Group_MNoti
        #region
        Group_MNoti = Panel_Menu.GetChild(9).transform;
        // MNoti is Panel_Menu child 9; its SpringPanel and text label are under child 6, its back
        // trigger child 2 and its other trigger child 3.
        _MNoti = Group_MNoti.gameObject;
        MNoti_Spring = Group_MNoti.GetChild(6).GetComponent<SpringPanel>().gameObject;
        MNoti_Subs = Group_MNoti.GetChild(6).GetChild(0).GetComponent<UILabel>();
        MNoti_Back = Group_MNoti.GetChild(2).GetComponent<UIEventTrigger>();
        MNoti_Tri = Group_MNoti.GetChild(3).GetComponent<UIEventTrigger>();
        // MNoti is switched off before its avatars are cached; GetChild and GetComponent still
        // find objects and components on inactive GameObjects.
        _MNoti.SetActive(false);
        MNoti_Avt = new UISprite[3];
        for (int j = 0; j < MNoti_Avt.Length; j++)
        {
            // Avatar index j is child 1 + j of MNoti child 5, child 0, child 0.
            MNoti_Avt[j] = Group_MNoti.GetChild(5).GetChild(0).GetChild(0).GetChild(1 + j).GetComponent<UISprite>();
        }
        #endregion
        // 3-1. Select
        #region
        Group_Select                        = P_Select.transform;
        // _Select is the Select panel itself, so it is the same object as P_Select.
        _Select                             = Group_Select.gameObject;
        Select_Back                         = Group_Select.GetChild(1)                      .GetComponent<UIEventTrigger>(); // UIEventTrigger.

        // These come from children 4 and 5 of the Select panel, the objects cached below as
        // _Selects[2] and _Selects[3].
        Selects2_Loc                        = Group_Select.GetChild(4).GetChild(3).GetChild(0).GetChild(1).GetComponent<UILocalize>(); // UILocalize.
        Selects3_Price                      = Group_Select.GetChild(5).GetChild(3).GetChild(0).GetChild(2).GetComponent<UILabel>(); // UILabel.

        // Children 0 and 1 are not pages (child 1 is the back trigger), so with six children there
        // are four pages at children 2 to 5.
        ChildCount_Select                   = Group_Select.childCount - 2;
        _Selects                            = new GameObject[ChildCount_Select];
        Selects_Subs                        = new UILabel[ChildCount_Select];
        Selects_Crt                         = new TweenPosition[ChildCount_Select];
        Selects_Eye                         = new UISprite[ChildCount_Select];
        // The static lists are cleared so Selects_Tri ends with one inner list per page and
        // Selects1_Loc with the second page's entries.
        Selects_Tri.Clear();
        Selects1_Loc.Clear();
        for (int i = 0; i < ChildCount_Select; i++)
        {
            _Selects                        [i] = Group_Select.GetChild(2 + i).gameObject;
            Selects_Subs                    [i] = Group_Select.GetChild(2 + i).GetChild(2).GetChild(1).GetComponent<UILabel>();
            Selects_Crt                     [i] = Group_Select.GetChild(2 + i).GetChild(1).GetChild(0).GetComponent<TweenPosition>();
            Selects_Eye                     [i] = Group_Select.GetChild(2 + i).GetChild(1).GetChild(0).GetChild(0).GetChild(2).GetComponent<UISprite>();
            Selects_Tri.Add(new List<UIEventTrigger>());
            // Each page's triggers are all children of its child 3, so inner list lengths can
            // differ from page to page.
            for (int j = 0; j < Group_Select.GetChild(2 + i).GetChild(3).childCount; j++)
            {
                Selects_Tri                 [i].Add(Group_Select.GetChild(2 + i).GetChild(3).GetChild(j).GetComponent<UIEventTrigger>());
            }
            // Child 3 of the Select panel is page 1, so Selects1_Loc[j] sits under the same child
            // as Selects_Tri[1][j].
            if (i.Equals(1))
            {
                for (int j = 0; j < Group_Select.GetChild(3).GetChild(3).childCount; j++)
                {
                    Selects1_Loc.Add(Group_Select.GetChild(3).GetChild(3).GetChild(j).GetChild(1).GetComponent<UILocalize>());
                }
            }
        }

        #endregion
        // 3-2. Guide
        #region
        Group_Guide                         = P_Guide.transform;
        // _Guide is the Guide panel itself, the same object as P_Guide.
        _Guide                              = Group_Guide.gameObject;
        Guide_TweenA                        = Group_Guide.GetChild(0)          .GetComponent<TweenAlpha>();
        Guide_Tri                           = Group_Guide.GetChild(1)          .GetComponent<UIEventTrigger>();

        // Children 0 (alpha tween) and 1 (trigger) are skipped, so guide index k is child 2 + k.
        ChildCount_Guide                    = Group_Guide.childCount - 2;
        Guides                              = new GameObject[ChildCount_Guide];
        // Cleared so the outer list count equals ChildCount_Guide after Start.
        Guides_Page.Clear();
        for (int i = 0; i < ChildCount_Guide; i++)
        {
            Guides                          [i] = Group_Guide.GetChild(2 + i).gameObject;

            Guides_Page.Add(new List<GameObject>());
            for (int j = 0; j < Group_Guide.GetChild(2 + i).childCount; j++)
            {
                Guides_Page                 [i].Add(Group_Guide.GetChild(2 + i).GetChild(j).gameObject);
            }
        }
        #endregion
        // 4-2. Message
        #region
        Group_Message                       = Panel_Message.transform;
        // Group_Message is the Message panel, so _MMess and P_Message are the same object.
        _MMess                              = Group_Message.gameObject;

        // MMess0_Text is child 2 of message 0; MMess1_Text is under message 1's child 0, while its
        // icon and count are children 2 and 3 of its child 1.
        MMess0_Text                         = Group_Message.GetChild(0).GetChild(2).GetComponent<UILabel>();

        MMess1_Text                         = Group_Message.GetChild(1).GetChild(0).GetChild(2).GetComponent<UILabel>();
        MMess1_Icon                         = Group_Message.GetChild(1).GetChild(1).GetChild(2).GetComponent<UISprite>();
        MMess1_Count                        = Group_Message.GetChild(1).GetChild(1).GetChild(3).GetComponent<UILabel>();

        // The count popup is Message child 2, carrying the position tween and the trigger on the
        // same object.
        MMess_Count                         = Group_Message.GetChild(2).gameObject;
        MMess_Count_Text                    = Group_Message.GetChild(2).GetChild(2).GetComponent<UILabel>();
        MMess_Count_TweenP                  = Group_Message.GetChild(2).GetComponent<TweenPosition>();
        MMess_Count_Tri                     = Group_Message.GetChild(2).GetComponent<UIEventTrigger>();

        MMess_Type.Clear();
        MMess0_List.Clear();
        MMess1_List.Clear();
        MMesses                             = new GameObject[2];
        MMess_TweenP                        = new TweenPosition[2];
        MMess_Type                          = new List<int>();
        // Message index 0 and 1 are children 0 and 1 of the Message panel, each with its position
        // tween.
        for (int i = 0; i < MMesses.Length; i++)
        {
            MMesses                         [i] = Group_Message.GetChild(i).gameObject;
            MMess_TweenP                    [i] = Group_Message.GetChild(i).GetComponent<TweenPosition>();
        }
        #endregion
        #endregion

        // 인게임 초기 세팅
        #region 
        // 패널
        P_InGameBG.SetActive(false);
        // P_InGame is also _InMap, so every in-game group starts hidden with it.
        P_InGame.SetActive(false);
        P_InGameUI.SetActive(false);
        // P_Select is the same object as _Select, which is switched off further down, so the
        // Select panel ends Start inactive.
        P_Menu.SetActive(true);
        P_Guide.SetActive(false);
        P_Select.SetActive(true);

        // P_Message is the same object as _MMess, which is switched off a few lines below, so the
        // Message panel ends Start inactive.
        P_Message.SetActive(true);
        // IInfo, IJump and IItem start active but stay hidden while P_InGameUI is inactive; IMenu
        // and IPaus start inactive.
        _IInfo.SetActive(true);
        _IJump.SetActive(true);
        _IItem.SetActive(true);
        _IMenu.SetActive(false);
        _IPaus.SetActive(false);
        _MMess.SetActive(false);

        // Among the menu groups only MMoney, MLogo and MMenu start active; Shop, Cost,
        // Achievement, Mail and Settings start hidden.
        _MMoney.SetActive(true);

        _MLogo.SetActive(true);
        _MMenu.SetActive(true);
        _MShop.SetActive(false);
        _MCost.SetActive(false);
        _MAchi.SetActive(false);
        _MMail.SetActive(false);
        _MSett.SetActive(false);

        // _Guide is the same object as P_Guide, already switched off above.
        _Guide.SetActive(false);
        _MNoti.SetActive(false);
        _Select.SetActive(false);

        // Loaded is raised as the last step, after every reference is cached and every initial
        // active state is set.
        Loaded = true;
        #endregion
    }
    /// <summary>
    /// Popup has 11 slots, so i must be from 0 to 10; a negative i clears the flags and then throws
    /// on indexing, and any call before Start throws because Popup is still null.
    /// </summary>
    public static void _Popup(int i)
    {
        // Values 0 to 3 and 10 reset every flag first. For example, _Popup(2) leaves only Popup[2]
        // true, while _Popup(5) sets Popup[5] and keeps the other flags as they were.
        if (i < 4 || i.Equals(10))
        {
            for (int j = 0; j < Popup.Length; j++)
            {
                Popup[j] = false;
            }
        }

        // Index 0 is never set, so _Popup(0) only clears every flag.
        if (!i.Equals(0))
        {
            Popup[i] = true;
        }
    }
    /// <summary>
    /// Set by Start after caching and cleared by OnDisable; because the cached fields are static,
    /// code elsewhere can check this before reading them.
    /// </summary>
    public static bool Loaded = false;

}
