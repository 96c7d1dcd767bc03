/*
 * Reward popup that shows one reward at a time: an item, a sub-hero, or gold, mana and crystal
 * amounts. Each Set method first calls Init_Resource, which hides every icon and amount text and
 * resets the shared reward widgets. It then turns on only the parts it needs, fills them from
 * TableData, and shows or hides the whole object. Set_Item and Set_SubHero store the ID in
 * mItemID, which the button handlers wired in Awake read to open the matching detail popup. mLv
 * should be set before any Set call, because Init_Resource builds the heading from it.
 */
using System;

using UnityEngine;

/// <summary>
/// 道具獲得視窗
/// </summary>
public class ReaderItem : MonoBehaviour
{
    // Delegate.
    public delegate void GetItemDelegate(string item_id);
    public GetItemDelegate Delegate_GetItem;

	// 金幣(文字) 魔能(文字) 水晶(文字) 物品名稱(文字) 隨從(文字) 隨從Lv(文字) 按鈕物品(文字) 藥水數量(文字)
	private tk2dTextMesh Event_Text_Gold;
	private tk2dTextMesh Event_Text_Mana;
	private tk2dTextMesh Event_Text_Crystal;
	private tk2dTextMesh Event_Text_Item;
	private tk2dTextMesh Event_Text_Subhero;
	private tk2dTextMesh Event_Text_Subhero_ment;
	private tk2dTextMesh Event_Text_Button;
	private tk2dTextMesh Event_Text_Count;
	
	// 物品(圖) 隨從(圖) 金幣(圖) 魔能(圖) 水晶(圖) 按鈕(圖)
	private tk2dSprite Event_Sprite_Item;
	private tk2dSprite Event_Sprite_Gold;
	private tk2dSprite Event_Sprite_Mana;
	private tk2dSprite Event_Sprite_Crystal;
	private tk2dSprite Event_Sprite_Subhero;
	private tk2dSprite Event_Sprite_Button;

    // Event_Sprite_Bg(背景圖True or False)
    // Event_Reward_Bg(玩家獲得人數一背景圖True or False)
    private GameObject Event_Sprite_Bg;
    private GameObject Event_Reward_Bg;
	
	// 物品(按鈕) 隨從(按鈕) 領取(按鈕)
	private tk2dButton Event_Button_Item;
	private tk2dButton Event_Button_Subhero;
	private tk2dButton Event_Button_Reward;

	private tk2dTextMesh Event_Text_Reward;

	/// <summary>
	/// Level text that Init_Resource puts into the heading; if it is null, that part of the heading
	/// is empty.
	/// </summary>
	public string mLv;
	
	void Awake()
	{
		Event_Text_Gold = Util.FindComponent<tk2dTextMesh>(gameObject, "10_Text_Gold");
		Event_Text_Mana = Util.FindComponent<tk2dTextMesh>(gameObject, "11_Text_Mana");
		Event_Text_Crystal = Util.FindComponent<tk2dTextMesh>(gameObject, "12_Text_Crystal");
		Event_Text_Item = Util.FindComponent<tk2dTextMesh>(gameObject, "13_Text_Item");
		Event_Text_Subhero = Util.FindComponent<tk2dTextMesh>(gameObject, "14_Text_Subhero");
		Event_Text_Subhero_ment = Util.FindComponent<tk2dTextMesh>(gameObject, "14_Text_Subhero_ment");
		Event_Text_Button = Util.FindComponent<tk2dTextMesh>(gameObject, "19_Text_Reward");
		Event_Text_Count = Util.FindComponent<tk2dTextMesh>(gameObject, "13_Text_Count");
		
		Event_Sprite_Gold = Util.FindComponent<tk2dSprite>(gameObject, "10_Sprite_Gold");
		Event_Sprite_Mana = Util.FindComponent<tk2dSprite>(gameObject, "11_Sprite_Mana");
		Event_Sprite_Crystal = Util.FindComponent<tk2dSprite>(gameObject, "12_Sprite_Crystal");
		Event_Sprite_Item = Util.FindComponent<tk2dSprite>(gameObject, "13_Sprite_Item");
		Event_Sprite_Subhero = Util.FindComponent<tk2dSprite>(gameObject, "14_Sprite_Subhero");
		Event_Sprite_Button = Util.FindComponent<tk2dSprite>(gameObject, "13_Button_Item_bg");
		Event_Sprite_Bg = Util.FindComponent<GameObject>(gameObject, "16_Bg_Reward");
		
		Event_Button_Item = Util.FindComponent<tk2dButton>(gameObject, "13_Button_Item_bg");
		// Only the item and sub-hero buttons are wired here; the reward button gets no handler in
		// this class.
		Event_Button_Item.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(ButtonUp_EventItem);
		Event_Button_Subhero = Util.FindComponent<tk2dButton>(gameObject, "14_Button_Subhero_bg");
		Event_Button_Subhero.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(ButtonUp_EventSubhero);
		Event_Button_Reward = Util.FindComponent<tk2dButton>(gameObject, "19_Button_Reward");

		Event_Text_Reward = Util.FindComponent<tk2dTextMesh>(gameObject, "15_Text_Reward");
		Event_Reward_Bg = Util.FindComponent<GameObject>(gameObject, "17_Reward_bg");
	}
	
	/// <summary>
	/// true moves the reward button to x = -1E9, far off-screen, and false puts it back at x =
	/// -10.55867. y and z do not change, and the object stays active either way.
	/// </summary>
	public void RemoveGetButton(bool _isShow)
	{
		if(_isShow)
		{
			// 移出畫面
			Event_Button_Reward.gameObject.transform.localPosition = new Vector3(-1E9f, -338.9225f, -40.00006f);
		}
		else{
			// 放回原位
			Event_Button_Reward.gameObject.transform.localPosition = new Vector3(-10.55867f, -338.9225f, -40.00006f);
		}
	}
	
	// 道具物品按鈕觸控方法
	void ButtonUp_EventItem(tk2dButton sender)
	{
		PopItem_WeaponAmor_Default _PopItem_WeaponAmor_Default = (PopItem_WeaponAmor_Default)GMPop.Get("PopItem_WeaponAmor_Default");
		// mItemID comes from the last Set_Item or Set_SubHero call; a null or non-numeric ID makes
		// int.Parse throw here.
		_PopItem_WeaponAmor_Default.m_ItemNum = int.Parse(mItemID);
		GM.SharedManager.ShowPopUp("PopItem_WeaponAmor_Default", false, null);
	}
	
	void ButtonUp_EventSubhero(tk2dButton sender)
	{
		PopNPCInfo _PopNPCInfo = (PopNPCInfo)GMPop.Get("PopNPCInfo");

		// SubHeroID is set on the PopNPCInfo type itself, not on the fetched instance.
		PopNPCInfo.SubHeroID = mItemID;
		GM.SharedManager.ShowPopUp("PopNPCInfo", false, null);
	}
	
	// 初始化
	public void Init_Resource()
	{
		// 隱藏全部的圖
		Event_Sprite_Gold.gameObject.SetActive(false);
		Event_Sprite_Mana.gameObject.SetActive(false);
		Event_Sprite_Crystal.gameObject.SetActive(false);
		Event_Sprite_Item.gameObject.SetActive(false);
		Event_Sprite_Subhero.gameObject.SetActive(false);
		
		// 隱藏全部的文字
		Event_Text_Count.gameObject.SetActive(false);
		Event_Text_Gold.gameObject.SetActive(false);
		Event_Text_Mana.gameObject.SetActive(false);
		Event_Text_Crystal.gameObject.SetActive(false);
		Event_Text_Item.gameObject.SetActive(false);
		Event_Text_Subhero.gameObject.SetActive(false);
		
		// 顯示默認的圖
		Event_Text_Button.gameObject.SetActive(true);
		Event_Button_Reward.gameObject.SetActive(true);
		Event_Text_Reward.gameObject.SetActive(true);
		Event_Sprite_Bg.gameObject.SetActive(true);
		// The reward background stays hidden for resource rewards; Set_Item and Set_SubHero turn
		// it back on.
		Event_Reward_Bg.gameObject.SetActive(false);
		
		Event_Text_Reward.text = Util.SB("恭喜达成 " + mLv + "\n并获得以下奖励");
	}
	
	string mItemID;
	
	/// <summary>
	/// 顯示道具
	/// </summary>
	/// <returns><c>true</c>, if item was seted, <c>false</c> otherwise.</returns>
	/// <param name="str_Item">物品ID</param>
	public bool Set_Item(string str_Item)
	{
		// Resets everything first, so widgets left over from an earlier reward do not show
		// through.
		Init_Resource();
		
		Event_Button_Item.gameObject.SetActive(true);
		Event_Sprite_Item.gameObject.SetActive(true);
		Event_Text_Item.gameObject.SetActive(true);

		Event_Reward_Bg.gameObject.SetActive(true);

		Event_Sprite_Button.renderer.enabled = true;

		bool _bla;
		bool is_portion = false;
		mItemID = str_Item;
		// A null or empty ID hides the whole popup and returns false, skipping every table lookup.
		if(str_Item == null || str_Item.Length == 0)
		{
			_bla =false;
		}
		else
		{
			_bla = true;
		
			// The kind lookup uses the base ID that Item_NumberCountDelete returns. Only potions
			// switch str_Item to that base ID below, so other items look up file, grade and name
			// with the ID as passed in.
			string item_onlyID = EventManager.Item_NumberCountDelete(int.Parse(str_Item)).ToString();
			string list = TableData.select("item", item_onlyID, "kind");
			if(list.Equals("药水"))
			{
				is_portion = true;
				
				// 設定藥水顯示個數
				int _count = EventManager.Item_Amount(int.Parse(str_Item));
				Event_Text_Count.text = _count.ToString();
				str_Item = item_onlyID;
			}
			
			// 設定顯示圖示及文字
			string _file = TableData.select("item", str_Item, "filename");
			int _grade = TableData.select_int("item", str_Item, "grade");
			Color _color = EventManager.Color_Grade(_grade);
			string _name = TableData.select("item", str_Item, "name");

			// An empty filename leaves the icon and text untouched but still shows the popup and
			// returns true.
			if(!string.IsNullOrEmpty(_file))
			{
				Event_Button_Item.gameObject.SetActive(true);
				Event_Sprite_Item.spriteId = Event_Sprite_Item.GetSpriteIdByName(_file);
				// Grades 0 and 1 hide the frame sprite; higher grades let EventManager change the
				// frame to match the grade.
				if(_grade <= 1){
					Event_Sprite_Button.renderer.enabled = false;
				}else{
					EventManager.Change_Item_Level(Event_Sprite_Button, _grade.ToString(), _file);
				}
				
				// The text is the grade label from the grade table, a line break, then the item
				// name, drawn in the grade colour.
				Event_Text_Item.text = TableData.select("grade", _grade.ToString(), "grade") + "\n"
						+ _name;
				Event_Text_Item.color = _color;
				
			}
		}
		
		gameObject.SetActive(_bla);
		// Init_Resource hid the count text; it comes back only for potions.
		Event_Text_Count.gameObject.SetActive(is_portion);
		
		return _bla;
	}

	/// <summary>
	/// 顯示隨從
	/// </summary>
	/// <returns><c>true</c>, if sub hero was set, <c>false</c> otherwise.</returns>
	/// <param name="str_Subhero">隨從ID</param>
	public bool Set_SubHero(string str_Subhero)
	{
		Init_Resource();

		// 開啟隨從相關GameObject
		Event_Button_Subhero.gameObject.SetActive(true);
		Event_Sprite_Subhero.gameObject.SetActive(true);
		Event_Text_Subhero.gameObject.SetActive(true);
		Event_Text_Subhero_ment.gameObject.SetActive(true);
		Event_Reward_Bg.gameObject.SetActive(true);
		
		mItemID = str_Subhero;

		// 隨機挑出隨從台詞
		int rn = UnityEngine.Random.Range(1,6);
		string randomMent = null;
		
		switch(rn){
		case 1:
			randomMent = "\"让我们并肩作战吧\"";
			break;
		case 2:
			randomMent = "\"初次见面\"";
			break;
		case 3:
			randomMent = "\"让我成为您的左膀右臂吧\"";
			break;
		case 4:
			randomMent = "\"您很特别哦~\"";
			break;
		case 5:
			randomMent = "\"很荣幸与您一同作战\"";
			break;
		default:
			randomMent = "\"愿意为您效劳\"";
			break;
		}
		// 隨從台詞設定
		Event_Text_Subhero_ment.text = randomMent;

		bool _bla;
		// The chosen line is written even when the ID is empty and the popup is then hidden.
		if(str_Subhero == null || str_Subhero.Length == 0)
		{
			_bla = false;
		}
		else
		{
			_bla = true;
			
			// 設定顯示圖示及文字
			string _file = TableData.select("subhero", str_Subhero, "filename");	// 圖片檔名
			int _grade = TableData.select_int("subhero", str_Subhero, "grade");
			Color _color = EventManager.Color_Grade(_grade);
			
			if(!string.IsNullOrEmpty(_file))
			{
				Event_Button_Subhero.gameObject.SetActive(true);
				Event_Sprite_Subhero.spriteId = Event_Sprite_Subhero.GetSpriteIdByName(_file);
				// Three lines: the level from the subhero table, the grade label, then the name.
				Event_Text_Subhero.text = "等级 : "
					+ TableData.select("subhero", str_Subhero, "level")
						+ "\n"
						+ TableData.select("grade", _grade.ToString(), "grade")
						+ "\n" + TableData.select("subhero", str_Subhero, "name");
				Event_Text_Subhero.color = _color;
			}
		}
		
		gameObject.SetActive(_bla);
		
		return _bla;
	}
	
	/// <summary>
	/// 顯示資源(傳4個參數進來)
	/// </summary>
	/// <returns><c>true</c>, if was set, <c>false</c> otherwise.</returns>
	/// <param name="str_gold">金幣</param>
	/// <param name="str_mana">魔能</param>
	/// <param name="str_crystal">水晶</param>
	/// <param name="flag">玩家獲得的數量</param>
	public bool Set(string str_gold, string str_mana, string str_crystal, int flag = 1)
	{
		Init_Resource();
		
		// Each amount is multiplied by flag; for example "100" with flag 3 gives 300. A
		// non-numeric string makes int.Parse throw.
		int _gold = int.Parse(str_gold) * flag;
		int _mana = int.Parse(str_mana) * flag;
		int _crystal = int.Parse(str_crystal) * flag;
		
		// Row heights for the icons. Each non-zero amount takes the next free row, so gold 0, mana
		// 50, crystal 10 puts mana on the first row and crystal on the second.
		float[] _y = new float[]{-8.743196f, -82.36506f, -166.9798f};
		int _flagId = 0;
		
		// This stays true, so the popup is shown and true returned even when all three amounts are
		// zero.
		bool _bla = true;
		if(_gold != 0)
		{
			TextResource(Event_Text_Gold, _gold, "金币");
			Event_Text_Gold.gameObject.SetActive(true);
			Event_Text_Gold.color = new Color32(216,182,44,255);
			Event_Sprite_Gold.gameObject.SetActive(true);
			Event_Sprite_Gold.gameObject.transform.localPosition = new Vector3(-101.08f, _y[_flagId], 26f);
			_flagId++;
		}
		if(_mana != 0)
		{
			TextResource(Event_Text_Mana, _mana, "魔能");
			Event_Text_Mana.gameObject.SetActive(true);
			Event_Text_Mana.color = new Color32(74,250,254,255);
			Event_Sprite_Mana.gameObject.SetActive(true);
			Event_Sprite_Mana.gameObject.transform.localPosition = new Vector3(-101.08f, _y[_flagId], 25.6f);
			_flagId++;
		}
		if(_crystal != 0)
		{
			TextResource(Event_Text_Crystal, _crystal, "水晶");
			Event_Text_Crystal.gameObject.SetActive(true);
			Event_Text_Crystal.color = new Color32(183,65,227,255);
			Event_Sprite_Crystal.gameObject.SetActive(true);
			Event_Sprite_Crystal.gameObject.transform.localPosition = new Vector3(-101.08f, _y[_flagId], 25.6f);
			_flagId++;
		}
		

		gameObject.SetActive(_bla);
		
		return _bla;
	}
	
	void TextResource(tk2dTextMesh Text, int resurce, string type)
	{
		Color _color;
		string _plus;
		// Zero is gray with no sign, negative is red with the minus from ToString, and positive is
		// blue with a leading "+".
		if(resurce == 0)
		{
			_color = Color.gray;
			_plus = string.Empty;
		}
		else if(resurce < 0)
		{
			_color = Color.red;
			_plus = string.Empty;
		}
		else{
			_color = Color.blue;
			_plus = "+";
		}
		Text.text = Util.SB(_plus," ", resurce.ToString()," ",type);
		Text.color = _color;
		// Commit rebuilds the tk2d mesh so the new text and colour appear.
		Text.Commit();
	}
}
