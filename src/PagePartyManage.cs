/*
 * Shows up to twenty sub-heroes as a three-column scrolling grid and lets the player remove them
 * for good, dismiss them from the party or add them to it. willAppear counts the unlocked party
 * places, then updatePage parses the flat hero list from HeroData into maInfo, packs the filled
 * rows into the visible PartySlot objects and sizes the scroller. Slot taps come back through
 * Delegate_HeroInfo and Delegate_Modify. Confirming the popup posts a party command and stores a
 * tag in ci, and success_Recv_Data then refreshes the page. ConfigScroll reads and clears that
 * tag, so the scroller is reinitialized only when no action is pending.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
public class PagePartyManage : PageManager
{
	/// <summary>
	/// Height of one grid row. ConfigScroll multiplies it by the number of rows, with three slots
	/// to a row.
	/// </summary>
	private static readonly int SLOT_INTERVAL	= 244;

	public static int SelectSlotIndex;

	/// <summary>
	/// Static, so the value carries across visits to this page. While it holds this label, every
	/// listed hero gets the red removal button whatever its membership.
	/// </summary>
	public static string ModifyMode = "永久退出";

	private PartySlot[] maSlots	= new PartySlot[20];
	/// <summary>
	/// One row per slot number read from HeroData: column 0 is the hero id, 1 the experience and 2
	/// the membership flag. A zero id marks an empty row. maSlots is packed instead, and
	/// PartySlot.SlotNum links the two.
	/// </summary>
	private long[,] maInfo			= new long[20,3];
	
	private PartySlot	mSelectSlot;
	
	private int mJoinCount;
	/// <summary>
	/// Number of unlocked places, counted in willAppear. When mJoinCount reaches it, non-members
	/// get a gray button that cannot be used.
	/// </summary>
	private int mUnLockCount;

	private Scroller	mScroller;
	
	private GameObject	Layer_TouchArea;
	private tk2dTextMesh Text_Ment;

	void Awake()
	{
		for(int i=0 ; i<maSlots.Length ; ++i)
		{
			// Expects children named "00_Slot" through "19_Slot". Each one gets its array index so
			// its callbacks can report which slot was tapped.
			GameObject go = FindComponent<GameObject>( Util.SB(i.ToString("d2"), "_Slot") );
			
			go.AddComponent<PartySlot>();
			maSlots[i] = go.GetComponent<PartySlot>();
			maSlots[i].Index = i;
			maSlots[i].Delegate_HeroInfo	= Delegate_HeroInfo;
			maSlots[i].Delegate_Modify	= Delegate_Modify;
		}
		
		mScroller = AddComponent<Scroller>("03_Slots");
		mScroller.Delegate = this;
		Layer_TouchArea = FindComponent<GameObject>("04_Scroll_TouchArea");
		Text_Ment = FindComponent<tk2dTextMesh>("03_Ment");
	}

	void Start()
	{
		// gameObject 무브 방식에서 TouchArea 꺼질 경우 스크롤바가 꺼진다.
		if(Layer_TouchArea != null)
		{
			mScroller.touchArea = Layer_TouchArea;
			Destroy(Layer_TouchArea);
			Layer_TouchArea = null;
		}
	}

	//====================================================================================================
	// 페이지 정보 업데이트
	//====================================================================================================
	public override void willAppear()
	{
		// Only the first six entries of the lock list are read, so the list must hold at least
		// six. An entry of "0" counts as unlocked.
		mUnLockCount = 0;
		List<string> lockList = HeroData.select_list("subhero_slot_is_lock", false);
		for (int i = 0; i < 6; ++i)
		{
			if (lockList[i].Equals("0"))
				++mUnLockCount;
		}

		updatePage();
	}

	public override void updatePage()
	{
		// Cleared on every refresh. Delegate_Modify sets it again before any popup can confirm a
		// command.
		mSelectSlot	= null;

		Parse_Hero();
		ConfigScroll(CountingSlots());
	}

	//====================================================================================================
	// 길드원 데이터 분할
	//====================================================================================================
	private void Parse_Hero()
	{
		// Declared outside the loop because the parse below reuses it as the current row index.
		int i = 0;
		for(;i<maSlots.Length; ++i)
		{
			maInfo[i,0]	= 0;
			maInfo[i,1]	= 0;
			maInfo[i,2]	= 0;
		}
		
		mJoinCount = 0;
		int phase = 0;
		// Read in groups of four: slot number, membership, hero id, experience. For example
		// "3","1","105","2000" fills maInfo row 3 with id 105, exp 2000 and flag 1, and raises
		// mJoinCount to 1. The slot number must be below 20 to fit maInfo.
		List<string> sub_hero_list = HeroData.select_list("subhero_list", false);
		foreach (string sub_hero in sub_hero_list)
		{
			switch(phase)
			{
			case 0:	// slot_num
				i = int.Parse(sub_hero);
				break;
			case 1:	// in-guild
				maInfo[i,2] = int.Parse(sub_hero);
				if (maInfo[i,2] > 0)
					++mJoinCount;
				break;
			case 2:	// id
				maInfo[i, 0] = int.Parse(sub_hero);
				break;
			case 3:	// exp
				maInfo[i, 1] = long.Parse(sub_hero);
				break;
			}
			// Wraps back to 0 after the fourth field, so the next value is read as a new slot
			// number.
			if (++phase > 3)	phase = 0;
		}
	}

	//====================================================================================================
	// 인벤토리 슬롯 활성화
	//====================================================================================================
	private int CountingSlots()
	{
		int slotCount = 0;
		for(int i=0; i<maSlots.Length; ++i)
		{
			if(maInfo[i,0] !=0)
			{
				bool isMem = (maInfo[i,2] > 0) ? true : false;

				// Filled rows are packed to the front. If rows 0 and 4 are in use, maSlots[0] gets
				// SlotNum 1 and maSlots[1] gets SlotNum 5, and the callbacks subtract one to get
				// back to the maInfo row.
				PartySlot slot = maSlots[slotCount++];
				slot.SlotNum = i+1;
				slot.Join((int)maInfo[i,0], maInfo[i,1], isMem);
			
				if(ModifyMode.Equals("永久退出"))
				{
					slot.Text_Button.color = Color.white;
					slot.Text_Button.text = "永久退出";
					slot.SetRedButton();
				}
				else if(isMem == true)
				{
					slot.Text_Button.color = Color.white;
					slot.Text_Button.text = "驱逐";
					slot.SetBlueButton();
				}
				else
				{
					// With every unlocked place taken, non-members show the gray label, and
					// Delegate_Modify ignores taps on that label.
					if (mJoinCount == mUnLockCount)
					{
						slot.Text_Button.color = Color.gray;
						slot.Text_Button.text = "无法加入";
						slot.SetBlueButton();
					}
					else
					{
						slot.Text_Button.color = Color.white;
						slot.Text_Button.text = "加入";
						slot.SetGreenButton();
					}
				}
				slot.Text_Button.Commit();
			}
		}

		// Slots beyond the packed count are hidden.
		for(int i=slotCount; i<maSlots.Length; ++i)
			maSlots[i].gameObject.SetActiveRecursively(false);

		return slotCount;
	}

	//====================================================================================================
	// 스크롤 초기화
	//====================================================================================================
	private void ConfigScroll(int subCount)
	{
		if(subCount > 0)
		{
			// Example: seven heroes need Mathf.Ceil(7/3.0) = 3 rows, so the scroll height is 3 ×
			// 244 = 732.
			mScroller.DimensionY = Mathf.Ceil(subCount/3.0f) * SLOT_INTERVAL;
			Text_Ment.gameObject.SetActiveRecursively(false);
		}
		else
		{
			Text_Ment.gameObject.SetActiveRecursively(true);
			mScroller.DimensionY = 0;
		}
		// After Comit, init runs only when ci is "none". Otherwise the pending action tag is reset
		// to "none" here without calling init.
		mScroller.Comit();

		//gameObject 무브 방식에서는 다른 방식으로 스크롤바를 초기화 해줘야 한다.
		if(ci.Equals("none"))
		{
			mScroller.init();
		}
		else
			ci ="none";
	}
	
	//====================================================================================================
	// 팝업창의 확인 버튼 Delegate 메소드.
	//====================================================================================================
	private void Delegate_ForeverOut()
	{
		// The tag tells success_Recv_Data that a command was sent. The slot number is the 1-based
		// maInfo row of mSelectSlot, which Delegate_Modify set.
		ci="ForeverOut";
		gm.HidePopUp(true);
		gm.URL(Util.Post(
			"do",		"party",
			"cmd",		"kick:"+mSelectSlot.SlotNum,
			"request",	"ps:psH"));
	}

	//====================================================================================================
	// 팝업창의 확인 버튼 Delegate 메소드.
	//====================================================================================================
	private void Delegate_Leave()
	{
		// Same flow as Delegate_ForeverOut with a different command and request string. The
		// "Leave" tag also makes success_Recv_Data flag two other pages.
		ci="Leave";
		gm.HidePopUp(true);
		gm.URL(Util.Post(
			"do",		"party",
			"cmd",		"leave:"+mSelectSlot.SlotNum,
			"request",	"ps:psH:h1"));
	}

	//====================================================================================================
	// 팝업창의 확인 버튼 Delegate 메소드.
	//====================================================================================================
	private void Delegate_Join()
	{
		ci="Join";
		gm.HidePopUp(true);
		gm.URL(Util.Post(
			"do",		"party",
			"cmd",		"join:"+mSelectSlot.SlotNum,
			"request",	"ps:psH:h1"));
	}
	
	//====================================================================================================
	// HeroInfo가 호출되었는지 확인하기 위함.
	//====================================================================================================
	
	private void Delegate_HeroInfo(int index)
	{
		// Ignores a tap that ends a scroll drag.
		if(mScroller.isMovedScroll())
			return;
		
		int slotNum = maSlots[index].SlotNum - 1;
		SoundManager.Play("button_Touch");
		
		// PopNPCInfo takes the hero from these static fields, so they are set before the popup is
		// shown.
		PopNPCInfo.SubHeroID = maInfo[slotNum, 0].ToString();
		PopNPCInfo.SubHeroExp = maInfo[slotNum, 1];
		gm.ShowPopUp("PopNPCInfo", false, null);
	}

	private void Delegate_Modify(int index)
	{
		if(mScroller.isMovedScroll())
			return;
		
		mSelectSlot = maSlots[index];
		// The label that CountingSlots wrote decides which popup text and which confirm delegate
		// are used below.
		string type = mSelectSlot.Text_Button.text;
		if (type.Equals("无法加入"))
			return;

		SoundManager.Play("button_Touch");
		
		// The popup line reads "Lv.", the level and the name, placed between the grade color
		// string and "[-]".
		string color	= Util.HexColor(mSelectSlot.GradeColor);
		StringBuilder str = Util.CleanStrBuilder();
		str.Append(color);
		str.Append("Lv.");
		str.Append(mSelectSlot.HeroLevel);
		str.Append(" ");
		str.Append(mSelectSlot.HeroName);
		str.Append("[-]");

		PopNormal pop = (PopNormal)GMPop.Get("PopNormal");
		if(type.Equals("永久退出"))
		{
			str.Append(" 将(英雄) 在骑士团中永久驱逐?\n\n被驱逐的英雄在历史中\n永远消失.");
			pop.title = "永久驱逐骑士团";
			pop.confirm = "退出";
			pop.SetBlueButton();
			pop.confirm_delegate = Delegate_ForeverOut;
		}
		else if(type.Equals("驱逐"))
		{
			str.Append(" 将(英雄)\n驱逐骑士团?");
			pop.title = "组队除外";
			pop.confirm = "驱逐";
			pop.SetBlueButton();
			pop.confirm_delegate = Delegate_Leave;
		}
		else if(type.Equals("加入"))
		{
			str.Append(" 将(英雄)\n加入骑士团?");
			pop.title = "组队合并";
			pop.confirm = "加入";
			pop.SetGreenButton();
			pop.confirm_delegate = Delegate_Join;
		}
		
		pop.content = str.ToString();
		gm.ShowPopUp("PopNormal", false, null);
	}
	
	//====================================================================================================
	// 스크롤 이벤트 관련.
	//====================================================================================================
	public override void PopUp_willAppear()	{	mScroller.enable = false;	}
	/// <summary>
	/// Scrolling is disabled while a popup is open and resumes when it closes.
	/// </summary>
	public override void PopUp_disappear()	{	mScroller.enable = true;	}

	public override void success_Recv_Data()
	{
		// "none" means no party command is pending, and then only the scroller is re-enabled.
		if(!ci.Equals("none"))
		{
			if(ci.Equals("Join") || ci.Equals("Leave"))
			{
				// Only Join and Leave flag PageInventory and PageHeroSummary through StatusData;
				// ForeverOut does not.
				StatusData.IsTryPostTrue("PageInventory");
				StatusData.IsTryPostTrue("PageHeroSummary");
			}
			// updatePage ends in ConfigScroll, which resets ci to "none".
			updatePage();
		}
		mScroller.enable = true;
	}
	
	public override void Start_URL()
	{
		// Scrolling stays off while a request runs. success_Recv_Data and appear turn it back on.
		mScroller.enable = false;
	}
	
	private void Update()
	{
		if (Input.GetMouseButtonUp(0) == true)
		{
			for(int i=0; i<6; ++i)
			{

			}
		}
	}

	
	#region Empty Method
	public override void appear(){	mScroller.enable = true;	}
	public override void disappear(){}
	public override void Post_Before_Appear(){}
	public override void fail_Recv_Data(){}
	public override void err_Recv_Data(){}
	#endregion Empty Method
}
