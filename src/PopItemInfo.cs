/*
 * Item info popup on the flexible frame with a taller 450 base. Setting ItemID or CompareItemID to
 * a new value raises mIsUpdage, which willDisappear clears; ok and cancel run a supplied delegate
 * or else close the popup.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Label")]
public class PopItemInfo : PopFlexible {
	
	public string ItemID {
		set {
			// A null stored id or a different value stores it and flags an update; the same value
			// leaves the flag as it was.
			if ( mItemID==null || !mItemID.Equals(value) ) {
				mIsUpdage = true;
				mItemID = value;
			} else {
				mIsUpdage = mIsUpdage ? true: false;
			}
		}
	}
	
	public string CompareItemID {
		set {
			if ( mItemID_Compare==null || !mItemID_Compare.Equals(value) ) {
				mIsUpdage = true;
				mItemID_Compare = value;
			} else {
				mIsUpdage = mIsUpdage ? true: false;
			}
		}
	}
	
	tk2dSprite Sprite_Item;
	tk2dTextMesh Text_Item_Name;
	UILabel Label_Grade_Price;
	
	string	mItemID;
	string	mItemID_Compare;
	
	bool	mIsUpdage;
	
	
	string mSelect_inven_slot;
	
	float mRelativeRatio = 20.625f;
	
	void Awake() {
		Init();
		
		// Set after Init, which resets the base height to 230.
		mMinSlicedDimensionY = 450;

		Sprite_Item				= FindComponent<tk2dSprite>(	"00_Sprite_Item"	   );
		Text_Item_Name			= FindComponent<tk2dTextMesh>(	"01_Text_Item_Name"	   );
		Label_Grade_Price		= FindComponent<UILabel>(		"02_Label_Grade_Price" );
	}
	
	public override void willDisappear()
	{
		mIsUpdage = false;
	}
	
	void Update()
	{
		
	}

	public override void cancel()
	{
		SoundManager.Play("button_Touch");

		if (m_Cancel_Delegate != null)
		{
			m_Cancel_Delegate();
		}
		else
		{
			gm.HidePopUp();
		}
	}

	public override void ok()
	{
		SoundManager.Play("button_Touch");

		if (m_Ok_Delegate != null)
		{
			m_Ok_Delegate();
		}
		else
		{
			gm.HidePopUp();
		}
	}
}
