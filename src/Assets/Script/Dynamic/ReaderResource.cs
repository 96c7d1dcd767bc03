/*
 * Compact reward line showing gold and mana amounts with an optional item icon. ItemID decides
 * whether the item button shows. Set writes the amounts and shows or hides the whole object, and a
 * tap on the item passes the stored ID to Delegate_GetItem.
 */
using System;
using System.Linq;

using UnityEngine;


public class ReaderResource
	: MonoBehaviour 
{
	public delegate void GetItemDelegate(string item_id);
	public GetItemDelegate Delegate_GetItem;
	
	private tk2dTextMesh Text_Gold;
	private tk2dTextMesh Text_Mana;
	
	private tk2dSprite Sprite_Item;
	
	private tk2dButton Button_Item_bg;
	
	void Awake()
	{
		Text_Gold = Util.FindComponent<tk2dTextMesh>(gameObject, "02_Text_Gold");
		Text_Mana = Util.FindComponent<tk2dTextMesh>(gameObject, "03_Text_Mana");
		
		Sprite_Item = Util.FindComponent<tk2dSprite>(gameObject, "04_Sprite_Item");
		
		Button_Item_bg = Util.FindComponent<tk2dButton>(gameObject, "05_Button_Item_bg");
		Button_Item_bg.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(ButtonUp_Item);
		
	}
	
	void ButtonUp_Item(tk2dButton sender)
	{
		// Nothing happens unless a subscriber exists and an item ID has been set.
		if(Delegate_GetItem != null && mItemID != null)
		{
			Delegate_GetItem(mItemID);
		}
		
	}
	
	private string mItemID;
	public string ItemID{
		set{
			mItemID = value;
			// The button shows only for a non-empty ID other than "0" whose table row has a
			// filename; every other case falls through and hides it.
			if(!string.IsNullOrEmpty(value) && !value.Equals("0"))
			{
				string _file = TableData.select("item", mItemID, "filename");
				
				if(!string.IsNullOrEmpty(_file))
				{
					Button_Item_bg.gameObject.SetActiveRecursively(true);
					Sprite_Item.spriteId = Sprite_Item.GetSpriteIdByName(_file);
					return;
				}
			}
			Button_Item_bg.gameObject.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// 設定金幣、魔能(字串)
	/// </summary>
	/// <returns><c>true</c>, if was set, <c>false</c> otherwise.</returns>
	/// <param name="str_gold">金幣</param>
	/// <param name="str_mana">魔能</param>
	/// <param name="flag">倍數</param>
	public bool Set(string str_gold, string str_mana, int flag = 1)
	{
		// Strings containing "atk" or "def" are refused before int.Parse, which would throw on
		// them; the display then stays unchanged.
		if(str_gold.Contains("atk") || str_gold.Contains("def")
			|| str_mana.Contains("atk") || str_mana.Contains("def"))
			return false;
		
		int gold = int.Parse(str_gold) * flag;
		int mana = int.Parse(str_mana) * flag;
		
		bool _bla;
		if(gold != 0 || mana != 0)
		{	
			_bla =true;
			TextResource(Text_Gold, gold);
			TextResource(Text_Mana, mana);
		}else{
			_bla = false;
		}
		
		// Recursive activation also re-shows the item button, so the check below hides it again
		// when there is no item.
		gameObject.SetActiveRecursively(_bla);
		
		if(mItemID == null || mItemID.Equals("0")){
			Button_Item_bg.gameObject.SetActiveRecursively(false);
		}
		
		return _bla;
	}
	
	void TextResource(tk2dTextMesh Text, int resurce)
	{
		Color _color;
		string _plus;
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
		// For example 10 gives a blue "+10", -5 a red "-5", and 0 a gray "0".
		Text.text = Util.SB(_plus,resurce.ToString());
		Text.color = _color;
		Text.Commit();
	}
}
