/*
 * Shows six party slots for companion heroes, their lock state and the summed stat bonus of the
 * heroes who have joined, and handles unlocking slots with crystals. Post_Before_Appear requests
 * the data, and willAppear calls updatePage. updatePage first rebuilds maInfo and maJoinHeroNum
 * from subhero_list through Parse_Hero, then sets each slot to locked, empty or joined. Slot
 * presses come back through Delegate_HeroInfo and Delegate_Modify. An unlock runs through a popup,
 * a post and success_Recv_Data, which opens slots whose lock flag has become 0.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class PageParty : PageManager {
	
	tk2dTextMesh Text_Ability_Info;
	bool mIsUpdate = false;
	
	/// <summary>
	/// 1-based number of the slot waiting for unlock confirmation.
	/// </summary>
	string mUnLockSlotNum;
	
	PartySlot[] maSlots = new PartySlot[6];	

	bool[] maIsOpen = new bool[6];
	
	/// <summary>
	/// For each slot, 1 plus the maInfo row of the joined hero, or 0 when the slot is empty; filled
	/// by Parse_Hero.
	/// </summary>
	int[] maJoinHeroNum = new int[6];
	
	/// <summary>
	/// Up to 20 hero rows, where [n,0] is the table id and [n,1] the experience.
	/// </summary>
	long[,] maInfo = new long[20, 2]; 

	void Awake () {
		for(int i = 0 ; i < 6 ; i++){
			GameObject _partySlot = this.FindComponent<GameObject>("0" + i.ToString() + "_Slot");	
			_partySlot.AddComponent("PartySlot");
			maSlots[i] = _partySlot.GetComponent<PartySlot>();
			maSlots[i].Index = i;
			maSlots[i].Delegate_HeroInfo = Delegate_HeroInfo;
			maSlots[i].Delegate_Modify = Delegate_Modify;
		}
		
		Text_Ability_Info = this.FindComponent<tk2dTextMesh>("03_Text_Ability_Info");
	}
	
	void Delegate_HeroInfo(int index) {
		// maJoinHeroNum stores row+1, so 1 is subtracted to get the row.
		int _index = maJoinHeroNum[index]-1; // 0 起始 
		PopNPCInfo.SubHeroExp = maInfo[_index, 1];
		PopNPCInfo.SubHeroID = maInfo[_index, 0].ToString();
		gm.ShowPopUp("PopNPCInfo", false, null);
	}
	void Delegate_Modify(int index) {
		
		if(maIsOpen[index]) { 
			PagePartyManage.SelectSlotIndex = index;
			MoveToPartyJoin();
		} else {

			int _level_request = 0;

			// Locked slot n (0-based) needs hero level (n+1)*10; for example, slot 2 needs level
			// 30.
			switch(index) {
			case 0 :
				_level_request = 10;
				break;
			case 1 :
				_level_request = 20;
				break;
			case 2 :
				_level_request = 30;
				break;
			case 3 :
				_level_request = 40;
				break;
			case 4 :
				_level_request = 50;
				break;
			case 5 :
				_level_request = 60;
				break;
			}

			if(_level_request > HeroData.select_int("level", false)) {
				gm.ShowAlert("您目前还不能购买");
				return;
			}

			List<string> _list = HeroData.select_list("subhero_slot_is_lock", false);
			ci = "PopPartyUnlock";
			StringBuilder _sb = Util.CleanStrBuilder();
			_sb.Append("[[FFFF00] 等级限制 ");
			int levIndex = (index+1)*10;
			_sb.Append(levIndex);
			_sb.Append("[-] ] 英雄栏位锁定状态.\n\n");
			_sb.Append("消耗[FF33FF]");
			// Entries 6 to 11 of the lock list hold each slot's crystal cost, after the six lock
			// flags.
			_sb.Append(_list[6+index]);
			_sb.Append("[-]个水晶解除被锁定的英雄栏位?");
			PopPartyUnlock _pop_party_unlock = (PopPartyUnlock)GMPop.Get("PopPartyUnlock");
			_pop_party_unlock.content =_sb.ToString();
			_pop_party_unlock.confirm_delegate = Delegate_Confirm_PartyUnlock;
			// Both the popup and this page keep the 1-based slot number.
			mUnLockSlotNum = (PopPartyUnlock.SlotNum = index+1).ToString();
			gm.ShowPopUp("PopPartyUnlock", false, null);
		}
	}
	
	void Delegate_Confirm_PartyUnlock() {
		// Sends unlock:N for the stored slot and asks for psL and crystal data back.
		gm.URL(Util.Post("do", "party", "cmd", Util.StringBuild("unlock:",mUnLockSlotNum), "request", "psL:crystal"));
		gm.HidePopUp(true, null);
	}
	
	public override void success_Recv_Data() {
		// Handles only the unlock reply. Slots that were closed and now read 0 are opened, and a
		// coin change valued from table pr row 2601 is reported for each.
		if(ci.Equals("PopPartyUnlock")) {
			ci = "none";
			List<string> _list = HeroData.select_list("subhero_slot_is_lock", false);
			for(int i = 0; i < 6 ; i++) {
				if(_list[i].Equals("0")) {
					if(maIsOpen[i] == false) {
						maIsOpen[i] = true;
						maSlots[i].Open();
						iOS_InAppPurchase.GetInstance().td_Coin_Change("解锁佣兵栏位" ,int.Parse(TableData.select("pr", "2601", "value")));
					}
				}
			}
			
		}
	}
	
	void Update () {
	}
	
	void MoveToPartyManage() {
		PagePartyManage.ModifyMode = "永久退出";
		gm.MoveToPage("PagePartyManage", 0.25f);
	}
	void MoveToPartyJoin() {
		PagePartyManage.ModifyMode = "加入";
		gm.MoveToPage("PagePartyManage", 0.25f);
	}

	public override void willAppear() {
		SoundManager.Play("Party_View", 0.0f);
		updatePage();
	}
	public override void appear() {
	}
	public override void disappear() {
	}
	
	
	public override void updatePage() {
		
		Parse_Hero();
		
		//==========Get Table Data
		int _totalHaste = 0;
		int _totalAttack = 0;
		int _totalDefence = 0;
		
		List<string> _list = HeroData.select_list("subhero_slot_is_lock", false);
		for(int i = 0 ; i < 6 ; i++) {
			// The first six entries are lock flags, with 1 meaning locked; a locked slot gets its
			// cost from entry i+6.
			if(_list[i].Equals("1")) {
				maIsOpen[i] = false;
				maSlots[i].Lock(_list[i+6]);
			} else {
				maIsOpen[i] = true;
				if(maJoinHeroNum[i] == 0) {
					maSlots[i].Open();
				} else {
					int si = maJoinHeroNum[i]-1;
					int _tableId = (int)maInfo[si, 0];
					
					maSlots[i].Join(_tableId, maInfo[si, 1],true);
					
					// Bonuses are added only for joined heroes, from columns of the subhero table.
					_totalHaste += TableData.select_int("subhero", _tableId, "haste_per");
					_totalAttack += TableData.select_int("subhero", _tableId, "attack");
					_totalDefence += TableData.select_int("subhero", _tableId, "defence");
				}
			}
		}
		
		StringBuilder _sb = Util.CleanStrBuilder();
		_sb.Append("增加 移动力 : ");
		// A plus sign is added only for positive totals; zero prints as 0 and a negative keeps its
		// own minus sign.
		if(_totalHaste > 0) {
			_sb.Append("+");
		}
		_sb.Append(_totalHaste.ToString());
		_sb.Append("\n");
		_sb.Append("增加 攻击力 : ");
		if(_totalAttack > 0) {
			_sb.Append("+");
		}
		_sb.Append(_totalAttack.ToString());
		_sb.Append("\n");
		_sb.Append("增加 防御力 : ");
		if(_totalDefence > 0) {
			_sb.Append("+");
		}
		_sb.Append(_totalDefence.ToString());
		_sb.Append("\n");
		Text_Ability_Info.text = _sb.ToString();
		Text_Ability_Info.Commit();
		

	}
	//-------------------------
	
	void Parse_Hero() {
		// Clears the rows and slot links before refilling them, so heroes no longer listed don't
		// linger.
		int i = 0;
		
		for(; i < 20; i++) {
			maInfo[i, 0] = 0;
			maInfo[i, 1] = 0;
		}
		
		maJoinHeroNum[0] = 0;
		maJoinHeroNum[1] = 0;
		maJoinHeroNum[2] = 0;
		maJoinHeroNum[3] = 0;
		maJoinHeroNum[4] = 0;
		maJoinHeroNum[5] = 0;
		
		int _switch = 0;
		int _num = 0;
		List<string> _list = HeroData.select_list("subhero_list", false);
		if(_list != null) {
			foreach(string _data in _list)
			{
				// subhero_list is a flat run of groups of four: row index, slot number (1-based, 0
				// for none), table id, experience. For example, 3, 2, 1005, 1200 sets row 3 to id
				// 1005 and experience 1200, and sets maJoinHeroNum[1] to 4.
				switch(_switch) {
				case 0 :
					i = int.Parse(_data);
					break;
				case 1 :
					_num = int.Parse(_data);
					break;
				case 2 :
					maInfo[i, 0] = int.Parse(_data);
					break;
				case 3 :
					maInfo[i, 1] = long.Parse(_data);
					break;
				}
				
				if((++_switch) > 3) {
					_switch = 0;
					// The slot link is written after the fourth value of each group.
					if(_num != 0)
						maJoinHeroNum[_num-1] = i+1;
				}
			}
		}
	}
	
	public override void Post_Before_Appear() {
		// mIsUpdate is raised when StatusData reports a pending post for this page; the request
		// for ps and psL data is sent either way.
		if(StatusData.isTryPost("PageParty")) {
			mIsUpdate = true;
		}
		gm.URL(Util.Post("request" , "ps:psL"));
	}
	
	public override void Start_URL() {
		
	}	
	public override void fail_Recv_Data() {
	}
	public override void err_Recv_Data() {
	}
}
