/*
 * Lists the items dropped after a quest in a scrollable popup and lets the player take each into
 * the inventory, sell it, inspect it, or settle all remaining rows at once. Parse_qtemp turns the
 * hero's drop list into a queue of id/count/temp-id groups, and Load_QuestItemRow turns that queue
 * into pooled rows. The sizing methods then grow the frame, clipping camera and scroller to the
 * row count, in a fixed order called from willAppear. Each button sends a server request, records
 * the action in ci and the gold before it, and disables scrolling. success_Recv_Data re-reads the
 * drop list, hides rows that are gone and closes the popup when nothing is left.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class PopDropItemList : PopFlexible
{
	/// <summary>
	/// 보유할수 있는 아이템 최대 갯수
	/// </summary>
	static readonly int MAX_DROP_ITEM_ROW = 20;
	
	/// <summary>
	/// 최대 보여 줄수 있는 아이템 갯수
	/// </summary>
	static readonly int MAX_VISABLE_ITEM_ROW = 6;

	tk2dTextMesh Text_SlotNum;
	tk2dTextMesh Text_Confirm;
	
	tk2dButton  Button_IntoInventory;
	tk2dButton	Button_Close;

	GameObject Layer_Scroll;
	
	tk2dCamera	Camera_Scroll;
	
	GameObject Layer_ButtonLock_Top;
	GameObject Layer_ButtonLock_Bottom;
	GameObject Layer_Visible_AllObject;
	
	/// <summary>
	/// Set by willAppear so the scroll camera is wired to the main camera only on the first
	/// showing.
	/// </summary>
	bool mIsCameraSetting=false;
	
	/// <summary>
	/// Half the lock layer's scale height, set in Awake; Set_Camera_Clipping_Resion pushes each
	/// lock layer this far past the clipped area so its edge meets the visible region.
	/// </summary>
	public float mAddHeight_LockPos_y;
	
	Scroller mScroller;
	
    /// <summary>
    /// Flat queue holding item id, count and temp id strings in groups of three; whatever fills it
    /// and whatever drains it must keep that order.
    /// </summary>
    Queue mQueueItemData			= new Queue();
	
	/// <summary>
	/// Rows are created on demand and reused across showings; the row in slot i sits at y = -110*i
	/// under the scroll layer.
	/// </summary>
	QuestDropItemRow[]	maQuestItemRow = new QuestDropItemRow[MAX_DROP_ITEM_ROW];
	/// <summary>
	/// Per-row flag; false marks a row removed after a server reply, so the Visible setter keeps it
	/// hidden.
	/// </summary>
	bool[]				maVisiableRow  = new bool[MAX_DROP_ITEM_ROW];
	bool mIsVisible	= true;
	/// <summary>
	/// Gold sampled just before each request; success_Recv_Data compares against it to show the
	/// amount gained.
	/// </summary>
	long mPreGold = 0;

	/// <summary>
	/// Guards Parse_qtemp so repeated calls reuse the parsed data; cleared by isExist_DropItem,
	/// willDisappear, Reset_DropItemList and before re-parsing on success.
	/// </summary>
	bool mIsParse = false;
	public int mNowItemNum = 0;
	int mRemoveItemCount = 0;
	List<string>	mQuestReward_TempIDs = new List<string>();
	/// <summary>
	/// Temp id to item id for drops still pending; after a reply, a row whose temp id is missing
	/// here has been taken or sold.
	/// </summary>
	public Dictionary<string, string> mTempID_and_itemID = new Dictionary<string, string>();

	/// <summary>
	/// Row whose button started the current request, used to place the gold effect; null for the
	/// settle-all action.
	/// </summary>
	QuestDropItemRow mClickItemRow = null;
	
	void Awake()
	{	
		// Base Init must run first because the confirm button cx and Text_Title it finds are used
		// below.
		Init();
		
		Text_SlotNum				= FindComponent<tk2dTextMesh>(	"05_Text_Slot_Num"			);
		Button_IntoInventory		= FindComponent<tk2dButton>(	"06_Button_Into_Inven"		);
		Button_Close				= FindComponent<tk2dButton>(	"07_Button_CloseWindow_Area");
		Text_Confirm				= FindComponent<tk2dTextMesh>(	"Text_Confirm"				);

		Camera_Scroll				= FindComponent<tk2dCamera>(	"09_Camera_Scroll"			);	
		Layer_ButtonLock_Top		= FindComponent<GameObject>(	"00_ButtonLock_Top"			);	
		Layer_ButtonLock_Bottom		= FindComponent<GameObject>(	"01_ButtonLock_Bottom"		);	
		Layer_Visible_AllObject		= FindComponent<GameObject>(	"01_VisibleGroup"			);	
		
        mScroller = AddComponent<Scroller>(     "08_Item_Scroll"            );
        mScroller.Delegate = this;
        Layer_Scroll = mScroller.gameObject;
		
		
		
		// Clearing the message targets leaves the delegates below as the only handlers, so both
		// the confirm and close buttons run the settle-all path.
		cx.targetObject				= null;
		cx.messageName				= null;
		
		Button_Close.targetObject	= null;
		Button_Close.messageName	= null;
		
		cx.ButtonUpEvent			+= new tk2dButton.ButtonHandlerDelegate(ButtonUpEvent_AutoOk);
		Button_Close.ButtonUpEvent  += new tk2dButton.ButtonHandlerDelegate(ButtonUpEvent_AutoOk);
		
		Button_IntoInventory.ButtonUpEvent  += new tk2dButton.ButtonHandlerDelegate(ButtonUpEvent_Into_Inventory);
		
		// These delegates are static, so every row reports to whichever popup instance ran Awake
		// last.
		QuestDropItemRow.GetDelegate		= new IntValue_Delegate(Delegate_ItemRow_Get);
		QuestDropItemRow.SellDelegate		= new IntValue_Delegate(Delegate_ItemRow_Sell);
		QuestDropItemRow.ItemInfoDelegate	= new StrValue_Delegate(Delegate_ItemRow_ItemInfo);
		
		mAddHeight_LockPos_y= Layer_ButtonLock_Top.transform.localScale.y/2;
		
		// Kept off until appear turns scrolling on, so the clipped view is not drawn during setup.
		Camera_Scroll.gameObject.SetActiveRecursively(false);
	}
	
	public bool Visible
	{
		set
		{
			// When shown, everything is re-enabled and then rows flagged as removed are switched
			// off again, since the recursive activation turned them back on.
			if (mIsVisible == value)
				return;
			
			mIsVisible = value;
			
			if( value )
			{
				Layer_Visible_AllObject.SetActiveRecursively(true);
				
				for(int i=0 ; i<mNowItemNum ; i++)
				{
					if(maVisiableRow[i] != true)
						maQuestItemRow[i].gameObject.SetActiveRecursively(maVisiableRow[i]);
				}
			}
			else
				Layer_Visible_AllObject.SetActiveRecursively(false);
		}
	}
	
	void ButtonUpEvent_Into_Inventory(tk2dButton sender)
	{		
		SoundManager.Play("button_Touch");

		NowPage.State = "MoveTo_Inventory";
		gm.HidePopUp();
	}
	
	void ButtonUpEvent_AutoOk(tk2dButton sender)
	{
		SoundManager.Play("button_Touch");
		
		// Joins the temp id of each row still active, each followed by a colon; with rows t1 and
		// t2 the value sent is "t1:t2:".
		StringBuilder temp_strBuild = Util.CleanStrBuilder();
		
		int AutoOkItemCount = 0;
		for ( int i=0 ; i<mNowItemNum ; i++ )
		{
			QuestDropItemRow lQuestItemRow = maQuestItemRow[i];
			if( lQuestItemRow.gameObject.active == true)
			{
				temp_strBuild.Append( lQuestItemRow.TempID );
				temp_strBuild.Append( ":" );
				AutoOkItemCount++;
			}
		}
		
		// With no rows left there is nothing to send, so the popup just closes.
		if(AutoOkItemCount > 0)
		{
			gm.URL(Util.Post(
				"do"		, "inventory",
				"cmd"		, "autook",
				"temp"		, temp_strBuild.ToString(),
				"request"	, "qtemp" + ":" + "inCH" + ":" + "r2"
				));
			mPreGold = HeroData.select_long("gold");
			ci = "AutoOk";
			mScroller.enable = false;
		}
		else
		{
			gm.HidePopUp();
			ci = "none";
		}
		
	}
	
	/// <summary>
	/// The index comes from the row, which Get_QuestItemRow_WithIndex set to its array slot.
	/// </summary>
	void Delegate_ItemRow_Get( int row_index )
	{
		SoundManager.Play("button_Touch");

		mClickItemRow	= maQuestItemRow[row_index];
		
		gm.URL(Util.Post(
			"do"		, "inventory",
			"cmd"		, "get" + "," + mClickItemRow.TempID,
			"request"	, "qtemp" + ":" + "inCH"	
			));
		mPreGold = HeroData.select_long("gold");
		ci = "get";
		mScroller.enable = false;
	}
	
	void Delegate_ItemRow_Sell( int row_index )
	{
		SoundManager.Play("button_Touch");

		mClickItemRow	= maQuestItemRow[row_index];
		
		gm.URL(Util.Post(
			"do"		, "inventory",
			"cmd"		, "sale" + "," + mClickItemRow.TempID,
			"request"	, "qtemp" + ":" + "r2"
			));
		mPreGold = HeroData.select_long("gold");
		ci = "sale";
		mScroller.enable = false;
	}
	
	void Delegate_ItemRow_ItemInfo( string item_id )
	{
		SoundManager.Play("button_Touch");

		// The table kind is mapped to an inventory category; only the two categories below open a
		// detail popup, and any other category does nothing.
		string sKind = EventManager.Item_InventoryKind(TableData.select( "item", item_id, "kind" ));

		if (sKind.Equals("종류없음"))
		{
			return;
		}

		//바로 팝업을 띄워줌.
		if (sKind.Equals("일반아이템"))
		{
			PopItemNormal lPopItemNormal = (PopItemNormal)GMPop.Get("PopItemNormal");
			if (lPopItemNormal != null)
			{
				// int.Parse throws if the item id is not numeric.
				lPopItemNormal.m_ItemNum = int.Parse(item_id) ;
				lPopItemNormal.m_Button_Confirm.SetActiveRecursively(true);

				gm.ShowPopUp("PopItemNormal", true);
			}
		}
		else if (sKind.Equals("무기및방어구아이템"))
		{
			PopItem_WeaponAmor_Default pop = (PopItem_WeaponAmor_Default)GMPop.Get("PopItem_WeaponAmor_Default");
			pop.m_ItemNum = int.Parse(item_id);

			gm.ShowPopUp("PopItem_WeaponAmor_Default", true);
		}
	}

	
	/// <summary>
	/// Height grows 110 per row up to six rows, with a floor of 320, plus 25; for example 2 rows
	/// give 220, raised to 320, so 345, while 9 rows count as 6, giving 660 + 25 = 685.
	/// </summary>
	void Update_ExtendSlicedDimensionY()
	{
		int lVisableItemRow = mNowItemNum;
		
		if(lVisableItemRow > MAX_VISABLE_ITEM_ROW)
			lVisableItemRow = MAX_VISABLE_ITEM_ROW;

		float lExtendHeight = lVisableItemRow * 110;
		if(lExtendHeight < 320)
			lExtendHeight = 320;
		
		mExtendSlicedDimensionY = lExtendHeight + 25;
		mHalf_ExtendSlicedDimensionY = mExtendSlicedDimensionY/2;
	}
	
	/// <summary>
	/// With D the extended height, the clip covers 0.95D and starts at y = 480 - 0.45D; for D = 345
	/// that is a region from 324.75 with height 327.75. The lock layers are centred on 480 + 0.025D
	/// and pushed half the clip height plus mAddHeight_LockPos_y up and down, so they border the
	/// clip.
	/// </summary>
	void Set_Camera_Clipping_Resion()
	{
		float lVisible_Whole_halfHegiht = (mExtendSlicedDimensionY * 0.95f);
		float lVible_HalfHegiht_DownPos	= (mExtendSlicedDimensionY - lVisible_Whole_halfHegiht);
		float lVisible_halfHegiht		= lVisible_Whole_halfHegiht/2;
		
		float lPositionY  				= (480-lVisible_halfHegiht)+lVible_HalfHegiht_DownPos/2;
		float lClippingHegiht 			= lVisible_Whole_halfHegiht;
		Camera_Scroll.viewportRegion	= new Vector4(
			0, 
			PageManager.HEIGHT(lPositionY) , 
			PageManager.WIDTH(640f) , 
			PageManager.HEIGHT(lClippingHegiht)
		);
		
		float LockPosY = lPositionY + lVisible_halfHegiht;
		
		Layer_ButtonLock_Top.transform.localPosition = new Vector3
		(
			320,
			LockPosY + lVisible_halfHegiht + mAddHeight_LockPos_y,
			221.4282f
		);
		Layer_ButtonLock_Bottom.transform.localPosition = new Vector3
		(
			320,
			LockPosY - lVisible_halfHegiht - mAddHeight_LockPos_y,
			221.4282f
		);
	}
	
	/// <summary>
	/// Needs mHalf_ExtendSlicedDimensionY from Update_ExtendSlicedDimensionY; the close button sits
	/// 10 above the title line.
	/// </summary>
	void Set_GameObj_Position()
	{
		float y1 = TextTitle_PositionY;
		float y2 = Buttons_PositionY;
		
		Util.LocalPosY(Text_Title.transform,y1);
		Util.LocalPosY(Text_SlotNum.transform,y1);
		Util.LocalPosY(Button_Close.transform,(y1+10));
		Util.LocalPosY(cx.transform,y2);
		Util.LocalPosY(Button_IntoInventory.transform,y2);
	}
	
	void Parse_qtemp()
	{
		if(mIsParse )
			return ;
		
		mIsParse = true;
		mQuestReward_TempIDs.Clear();
		mTempID_and_itemID.Clear(); 
		mQueueItemData.Clear();
		
		int index = 0;
		// Reward temp ids are collected only when a quest completion is flagged, and those items
		// are then kept out of this list.
		int lIs_quest = HeroData.select_int("is_complete_quest");
		
		if(lIs_quest>0)
		{
		 	List<string> tmpList = HeroData.select_list("quest_reward_item");
			
			if( tmpList != null ) {
				// index is not reset in this loop, so only the third entry of the reward list, at
				// index 2, is recorded.
				foreach( string values in tmpList ) {
					switch( index ) {
						case 2: mQuestReward_TempIDs.Add(values);	break;					
					}
					index++;
				}
			}
		}
		

		List<string> lDrop_item_list = HeroData.select_list("drop_item_list");
		if (lDrop_item_list != null )
		{
		 	if (lDrop_item_list.Count < 0)
				return ;
			
			index = 0;
			
			string lItemID		= null;
			string lNum			= null;
			string lTempID		= null;
			
			// Entries are read in groups of three: item id, count, temp id; a trailing incomplete
			// group is dropped.
			foreach( string values in lDrop_item_list ) {
				switch( index ) {
					case 0: lItemID  = values;	break;
					case 1: lNum 	 = values;	break;
					case 2: lTempID  = values;	break;					
				}
				index++;
				
				if(index >= 3 ) 
				{
					index=0;
					if(mQuestReward_TempIDs.Contains(lTempID) == false)
					{
						// Dictionary.Add throws if the same temp id appears twice.
						mTempID_and_itemID.Add(lTempID,lItemID);
						
						mQueueItemData.Enqueue(lItemID);
						mQueueItemData.Enqueue(lNum);
						mQueueItemData.Enqueue(lTempID);
					}
				}
			}
		}	
	}
	/// <summary>
	/// Deleting the cached list means the next parse reads whatever the server sent last.
	/// </summary>
	public void Reset_DropItemList()
	{
		mIsParse = false;
		HeroData.delete("drop_item_list");
	}
	
	
	/// <summary>
	/// Parses only to count pending drops, then clears the guard so the next showing parses again.
	/// </summary>
	public bool isExist_DropItem()
	{
		Parse_qtemp();
		mIsParse = false;
		
		bool lisExist = false;
		
		int mQueueCnt = mQueueItemData.Count;

		if(mQueueCnt > 0)
		{
			lisExist = true;
		}
		return lisExist; 
	}
	
	void Load_QuestItemRow()
	{
		// The counter restarts so rows are refilled from slot 0 on each showing.
		mNowItemNum = 0;
		
		Parse_qtemp();
		
        while( mQueueItemData.Count > 0 ) {
            string lItemID  = (string) mQueueItemData.Dequeue();
			string lNum		= (string) mQueueItemData.Dequeue();
			string lTempID	= (string) mQueueItemData.Dequeue();
        
			QuestDropItemRow row 	= Get_QuestItemRow_WithIndex(mNowItemNum);
			row.ItemID				= lItemID;
			row.Num					= lNum;
			row.TempID				= lTempID;
			
			row.Comit();
			
			maVisiableRow[mNowItemNum] = true;
			mNowItemNum++;
			
			// Stops at the pool size; leftover groups stay queued until the next parse clears the
			// queue.
			if(mNowItemNum >= MAX_DROP_ITEM_ROW)
				break;
        }

		//숨겨 줄껀 숨김
		for(int i=mNowItemNum ; i<MAX_DROP_ITEM_ROW ; i++)
		{
			if(maQuestItemRow[i] != null)
			{
				maQuestItemRow[i].gameObject.SetActiveRecursively(false);
				maVisiableRow[mNowItemNum] = false;
			}
		}
	}
	
	/// <summary>
	/// On first use of a slot, creates the row from the prefab, parents it under the scroll layer
	/// on that layer's render layer, and records its slot index; every call re-sets its position.
	/// </summary>
	QuestDropItemRow Get_QuestItemRow_WithIndex(int i)
	{
		if(maQuestItemRow[i] == null)
		{
			GameObject obj = Instantiate(
				Resources.Load("05_PopPrefab/00_PmcWork/QuestDropItemRow")
				) as GameObject;
			
			obj.AddComponent("QuestDropItemRow");
			obj.transform.parent		= Layer_Scroll.transform;
			obj.transform.localScale	= new Vector3(1, 1, 1);
			
			maQuestItemRow[i]			= obj.GetComponent<QuestDropItemRow>();
			maQuestItemRow[i].Index		= i;
			Util.SetLayerRecursively(obj,Layer_Scroll.layer);
		}
		
		maQuestItemRow[i].transform.localPosition = new Vector3(0,-110 * i);
		
		return maQuestItemRow[i];
	}
	
	
	/// <summary>
	/// Toggles the scroller input, the clipping camera and every loaded row together.
	/// </summary>
	void ScrollVisible( bool isVisible )
	{
        mScroller.enable = isVisible;
		
		Camera_Scroll.gameObject.SetActiveRecursively(isVisible);
		
		for(int i=0 ; i<mNowItemNum ; i++)
				maQuestItemRow[i].gameObject.SetActiveRecursively(isVisible);
	}
	
	/// <summary>
	/// Scrolling is blocked while a request is running.
	/// </summary>
	public override void Start_URL()
	{
		mScroller.enable = false;
	}
	
	public override void success_Recv_Data()
	{
		// Only replies to this popup's own actions are handled here.
		if(ci.Equals("get") || ci.Equals("sale") || ci.Equals("AutoOk") )
		{
			StatusData.IsTryPostTrue("PageInventory");
			
			// Clearing the guard forces a fresh read of the server-updated drop list, and
			// Reset_DropItemList then deletes that cached list so it is not parsed again later.
			mIsParse = false;
			Parse_qtemp();
			Reset_DropItemList();

			for(int i=0 ; i < mNowItemNum ; i++)
			{
				QuestDropItemRow row = maQuestItemRow[i];
				
				if( mTempID_and_itemID.ContainsKey(row.TempID) == false)
				{
					row.gameObject.SetActiveRecursively(false);
					maVisiableRow[i] = false;
					mRemoveItemCount++;
				}
			}
			
			Set_Slot_Num();
			
			//퀘 아이템을 얻다가 골드가 변했다는 것은 판매한 아이템이 있는것.
			//이말은 아래의 comparison이 붙어있는 판매&환급 하는부분이 true 가 될수 있다는 상황.
			//상황발생시 좌표값이 null이 떠서 밑의 else if의 아이템 획득 사운드가 소리가 안나는 버그 발생가능
			//그래서 ClickItemRow가 null시 mPreGold에 변화를 줄수 없도록 조건을 걸어둠
			long lHeroGold = HeroData.select_long("gold");
			// Gold rising since the request means something was sold; the gain floats above the
			// clicked row, so 1200 before and 1500 after shows 300.
			if ( lHeroGold > mPreGold && mClickItemRow != null )
			{
				SoundManager.Play("sell_Item");
				Vector3 toPos = mClickItemRow.transform.position;
				toPos.y += PageManager.HEIGHT (60);
				
				ActionManager.playPlusNumber((int)(lHeroGold - mPreGold), toPos,UnityEngine.Color.yellow);
			}
			else if(ci.Equals("get"))
			{
				SoundManager.Play("item_TransferInventory");	//내 아이템으로 옮기는 사운드
			}

			
			// Settle-all always closes the popup, and so does any action that leaves no pending
			// drops.
			if(ci.Equals("AutoOk") || mTempID_and_itemID.Count == 0)
			{
				gm.HidePopUp();
				ci="none";
				return;
			}
			
			mScroller.enable = true;
			ci = "none";
			mClickItemRow = null;
		}
	}
	
	/// <summary>
	/// A failed request only restores scrolling; ci keeps its value.
	/// </summary>
	public override void fail_Recv_Data() 
	{
		mScroller.enable = true;
	}

	public override void err_Recv_Data()
	{
		// The error is remembered so PopUp_disappear can restore scrolling once the error popup
		// closes.
		ci = "err_Recv_Data";
	}

	public override void PopUp_disappear()
	{
		if (ci.Equals("err_Recv_Data"))
		{
			ci = "none";
			mScroller.enable = true;
		}
	}

	/// <summary>
	/// The touch area follows the clip viewport, shifted by OffsetY; travel covers the rows past
	/// six, so 10 rows give PageManager.HEIGHT(440).
	/// </summary>
	void Set_Scroll_Values()
	{
		Vector4 v = Camera_Scroll.viewportRegion;
		
		mScroller.touchAreaLocalRect = new Rect(
			v.x, 
			v.y+OffsetY, 
			v.z, 
			v.w
			);
		
		mScroller.init();

		
		if(mNowItemNum > MAX_VISABLE_ITEM_ROW)
		{
			mScroller.limitY = PageManager.HEIGHT((mNowItemNum - MAX_VISABLE_ITEM_ROW) * 110);
		}
		else
		{
			mScroller.limitY = 0;
		}
		
		Layer_Scroll.transform.localPosition = new Vector3(0,mHalf_ExtendSlicedDimensionY-90, -15);
	}
	
	private void Set_Slot_Num()
	{
		// Held slots are total minus blank, e.g. 30 total and 4 blank show 26/30.
		int inven_blank_num = HeroData.select_int("inven/blank_num");
		int inven_total_num	= HeroData.select_int("inven/total_num");
		
		int inven_held_num = inven_total_num - inven_blank_num;
		
		Util.Text(Text_SlotNum, "背包 : ", inven_held_num.ToString(), "/", inven_total_num.ToString());
		
		bool bBlankExist = (inven_blank_num>0) ? true : false;
		int iExistCount = 0;
		for(int i=0 ; i < mNowItemNum; i++ )
		{
			QuestDropItemRow row = maQuestItemRow[i];			
			if((row != null)&&( row.gameObject.active))
			{
				// Rows of the two listed kinds always keep the get button and lose the sell
				// button; other rows can be taken only while a blank slot exists.
				string strKind = TableData.select("item", row.ItemID, "kind");
				if (strKind.Equals("魔能") || strKind.Equals("金币") ) 
				{
					row.RemoveSellButton();
					row.IsEnableGetButton = true;
				}
				else
				{
					row.IsEnableGetButton = bBlankExist;
					
					if(!row.IsEnableGetButton)
						iExistCount ++;
				}

			}
		}
		
		// The confirm text switches to the other label only when the inventory is full and at
		// least one row cannot be taken.
		if( bBlankExist || iExistCount == 0)
		{
			Util.Text(Text_Confirm, "确认");
		}
		else
		{
			Util.Text(Text_Confirm, "自动贩卖");
		}
	}
	
	public override void willAppear()
	{
		if(!mIsCameraSetting) // 뎁스 문제로 willAppear 에서 붙여줌
		{
			mIsCameraSetting = true;
			
			Camera_Scroll.viewportClippingEnabled = true;
			
			GameObject obj = GameObject.FindGameObjectWithTag("MainCamera");
			Camera_Scroll.InheritConfig = obj.GetComponent<tk2dCamera>();
			
			Camera_Scroll.gameObject.SetActiveRecursively(false);
		}
		
		// Order matters: rows load before the height is computed, the height before the frame,
		// positions and clip, and the clip before Set_Scroll_Values reads its viewport.
		Load_QuestItemRow();
		
		Update_ExtendSlicedDimensionY();
		Set_SlicedDimensionY();
		Set_GameObj_Position();
		Set_Camera_Clipping_Resion();
		Set_Scroll_Values();

		Set_Slot_Num();

		// Rows and scrolling stay hidden until appear; mRemoveItemCount restarts for this showing.
		ScrollVisible(false);
		mRemoveItemCount = 0;
		
		SoundManager.Play("itemDrop_popUp");
	}
	
	public override void appear()
	{	
		Debug.Log ("Pop Drop Item !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
		
		ScrollVisible(true);
		Util.Log(" [ PopDropItemList ] appear()");
	}
	
	public override void willDisappear()
	{
		Util.Log(" [ PopDropItemList ] willDisappear()");
		
		ScrollVisible(false);
		
		// Clearing the guard makes the next showing read the drop list again.
		mIsParse = false;
	}

	public override void cancel()
	{
		SoundManager.Play("button_Touch");

		// A supplied cancel delegate replaces the default close.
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

		// A supplied ok delegate replaces the default close.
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
