/*
 * Drives one row of a quest drop-item list. Awake finds the row's child sprites, text meshes and
 * buttons by name and hooks their release events. Each button calls the row's own delegate if one
 * is set, otherwise a static delegate shared by all rows. The get and sell buttons pass the row's
 * Index, and the item button passes its ItemID. Callers set ItemID and Num and then call Comit,
 * which fills in the name, grade color, icon and total sell price from the item table.
 */
using UnityEngine;



public class QuestDropItemRow : MonoBehaviour {
	
	// 팔기 버튼을 눌렀을 때.
	private static IntValue_Delegate sGet_Delegate;
	/// <summary>
	/// Static fallbacks shared by every row. Replacing one changes the behaviour of all rows that
	/// have no instance delegate set.
	/// </summary>
	private static IntValue_Delegate sSell_Delegate;
	private static StrValue_Delegate sInfo_Delegate;
	private IntValue_Delegate mGet_Delegate;
	private IntValue_Delegate mSell_Delegate;
	private StrValue_Delegate mInfo_Delegate;
	private tk2dTextMesh Text_Name;
	private tk2dTextMesh Text_Price;
	private tk2dSprite Sprite_Item;
	private tk2dSprite Sprite_Get;
	private tk2dButton Button_Item;
	private tk2dButton Button_Get;
	private tk2dButton Button_Sell;
	private int mIndex;
	private string mTempID;
	private string mItemID;
	private string mNum;
	/// <summary>
	/// The get button's authored position, captured in Awake so that EnableSaleButton can restore
	/// it.
	/// </summary>
	private Vector3 mPos_ButtonGet;
	private bool mIsGet = true;
	
	void Awake () {
		Sprite_Item = Util.FindComponent<tk2dSprite>(this.gameObject, "01_Button_Item", false);
		Sprite_Get  = Util.FindComponent<tk2dSprite>(this.gameObject, "04_Button_Get", false);
		Text_Name   = Util.FindComponent<tk2dTextMesh>(this.gameObject, "02_Text_Item_Name", false);
		Text_Price  = Util.FindComponent<tk2dTextMesh>(this.gameObject, "03_Text_Item_Price", false);
		// 01_Button_Item is looked up twice: once as the sprite that shows the icon and once as
		// the button that opens item info.
		Button_Item = Util.FindComponent<tk2dButton>(this.gameObject, "01_Button_Item", false);
		Button_Get  = Util.FindComponent<tk2dButton>(this.gameObject, "04_Button_Get", false);
		Button_Sell = Util.FindComponent<tk2dButton>(this.gameObject, "05_Button_Sell", false);
		Button_Item.ButtonUpEvent += ButtonUpEvent_Info;
		Button_Get.ButtonUpEvent  += ButtonUpEvent_Get;
		Button_Sell.ButtonUpEvent += ButtonUpEvent_Sell;
		mPos_ButtonGet = Button_Get.transform.localPosition;
	}
	
	public static IntValue_Delegate GetDelegate {
		set {
			sGet_Delegate = value;
		}
	}
	
	public static IntValue_Delegate SellDelegate {
		set {
			sSell_Delegate = value;
		}
	}
	
	public static StrValue_Delegate ItemInfoDelegate {
		set {
			sInfo_Delegate = value;
		}
	}
	
	public IntValue_Delegate GetDelegate2 {
		set {
			mGet_Delegate = value;
		}
	}
	
	public IntValue_Delegate SellDelegate2 {
		set {
			mSell_Delegate = value;
		}
	}
	
	public StrValue_Delegate ItemInfoDelegate2 {
		set {
			mInfo_Delegate = value;
		}
	}
	
	public tk2dButton SellButton {
		get {
			return Button_Sell;
		}
	}
	
	public int Index {
		get {
			return mIndex;
		}
		set {
			mIndex = value;
		}
	}
	
	public string TempID {
		get {
			return mTempID;
		}
		
		set {
			mTempID = value;
		}
	}
	
	public string ItemID {
		get {
			return mItemID;
		}
		
		set {
			mItemID = value;
		}
	}
	
	public string Num {
		set {
			mNum = value;
		}
	}
	
	/// <summary>
	/// Disabling only grays the sprite and makes ButtonUpEvent_Get ignore presses. The button
	/// itself keeps receiving events.
	/// </summary>
	public bool IsEnableGetButton {
		get {
			return mIsGet;
		}
		set {
			if (value) {
				mIsGet = true;
				Sprite_Get.color = Color.white;
			}
			else {
				Sprite_Get.color = Color.gray;
				mIsGet = false;
			}
		}
	}
	
	public void RemoveSellButton()
	{
		Button_Sell.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// The instance delegate takes priority over the static one. If neither is set, the press does
	/// nothing.
	/// </summary>
	private void ButtonUpEvent_Get(tk2dButton sender) {
		if (mIsGet)
		{
			if(null!=mGet_Delegate)
			{
				mGet_Delegate(mIndex);
			}
			else if (null!=sGet_Delegate)
			{
				sGet_Delegate(mIndex);
			}
		}
	}
	
	private void ButtonUpEvent_Sell(tk2dButton sender) {
		if (null!=mSell_Delegate)
		{
			mSell_Delegate(mIndex);
		}
		else if (null!=sSell_Delegate)
		{
			sSell_Delegate(mIndex);
		}
	}
	
	private void ButtonUpEvent_Info(tk2dButton sender) {
		if (null!=mInfo_Delegate)
		{
			mInfo_Delegate(mItemID);
		}
		else if (null!=sInfo_Delegate)
		{
			sInfo_Delegate(mItemID);
		}
	}

	public bool EnableSaleButton {
		set {
			if (value) {
				Button_Sell.gameObject.SetActiveRecursively(true);
				Button_Get.transform.localPosition = mPos_ButtonGet;
			}
			else {
				Button_Sell.gameObject.SetActiveRecursively(false);
				// With the sell button hidden, the get button sits 60 units right of its stored
				// position, e.g. x = 100 becomes 160. Both branches work from the stored value, so
				// repeated calls do not drift.
				Button_Get.transform.localPosition = new Vector3(mPos_ButtonGet.x+60F, mPos_ButtonGet.y, mPos_ButtonGet.z);
			}
		}
	}
	
	/// <summary>
	/// Builds a two-line label. The first line is the grade name, or a single space when the grade
	/// is 0 or less. The second line is the item name cut by CutTextAndAddDot with a limit of 9.
	/// </summary>
	public void Comit () {
		
		string str = " ";
		int grade = TableData.select_int("item", mItemID, "grade");
		
		if ( grade > 0 )
		{
			str = HeroData.ItemGradeName(grade);
		}
		
		str += "\n";
		
		string name = TableData.select("item",mItemID,"name");
		name = EventManager.CutTextAndAddDot(name ,9);
		
		if ( name != null )
		{
			str += name;
		}
		
		// The grade color, Commit and icon change run only when Util.Text returns true.
		if ( Util.Text(Text_Name, str) )
		{
			Text_Name.color = EventManager.Color_Grade(grade);
			Text_Name.Commit();
			
			string file = TableData.select("item", mItemID, "filename");
			
			if ( file != null )
			{
				Sprite_Item.spriteId = Sprite_Item.GetSpriteIdByName(file);
			}
		}
		
		int price = TableData.select_int("item", mItemID, "sell_price");
		// Total price is the unit sell_price times Num, formatted with thousands separators; for
		// example 1500 × 3 gives "4,500". Num must hold an integer string before Comit is called,
		// or int.Parse throws.
		Util.Text(Text_Price, (price * int.Parse(mNum)).ToString("#,##0"));
	}
}
