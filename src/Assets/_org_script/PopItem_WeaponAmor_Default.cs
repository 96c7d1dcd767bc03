/*
 * Shows a detail popup for one equippable item. willAppear reads the item's table row into the
 * header, price, stat and description labels, then sizes and positions the window from the filled
 * labels, then picks which buttons to show. Stats are compared with the item the hero already
 * wears in the same kind of slot, chosen by the selected inventory slot. This gives gain and loss
 * figures plus a separate list of stats that would be lost. Callers set m_ItemNum, and optionally
 * price, ci, AuctionSituation and isExchange, before the popup appears; disappear resets price,
 * ci, isExchange and Button_Blue's target.
 */
using UnityEngine;

public class PopItem_WeaponAmor_Default : PopFlexible
{
	
	/// <summary>
	/// 각종 문구가 적혀있음
	/// </summary>
	UILabel Text_Explanation_Top;				// (한번만 셋팅되고 모든 조건에서 고정된 값) 이름, 등급, 종류 - 일치
	UILabel Text_Explanation_Top_2;				// 가격
	UILabel Text_Explanation_Ability;			
	UILabel Text_Explanation_Ability_Remove;	// 상승 능력치 문구
	UILabel Text_Explanation_Desc;
	
	
	/// <summary>
	/// 버튼
	/// </summary>
	tk2dButton Button_CloseWindow_Area;
	/// <summary>
	/// Public; disappear clears its targetObject and messageName, and Awake makes every press of it
	/// also close the popup.
	/// </summary>
	public tk2dButton Button_Blue;
	
	public tk2dButton Button_Gold;
	
	tk2dButton Button_Red;
	tk2dButton Button_Gray;
	tk2dSprite Sprite_Gray;
	
	tk2dButton Button_Blue_Confirm;
	
	/// <summary>
	/// The one caption mesh that Set_Buttons relabels for each mode; the exchange branch at the end
	/// of Set_Buttons writes it last.
	/// </summary>
	tk2dTextMesh Button_Text;
	
	
	tk2dSprite m_Sprite_Item;
	tk2dSprite m_Item_Level;

	GameObject m_Group_Top;
	
	/// <summary>
	/// Header block height (both top labels plus 20), set by Update_ExtendSlicedDimensionY and read
	/// by Location_GameObject to place the labels below it.
	/// </summary>
	float m_Group_Top_Height;
	/// <summary>
	/// Taller of the two ability labels plus 18, used the same way to place the description below
	/// the abilities.
	/// </summary>
	float m_Ability_Height;

	/// <summary>
	/// Item table key; willAppear first passes it through EventManager.Item_NumberCountDelete and
	/// stops if that yields 0.
	/// </summary>
	public int m_ItemNum;
	/// <summary>
	/// Filled in willAppear before Get_Ability_String runs, because ItemNumber_EquipSlot compares
	/// it against the kind names.
	/// </summary>
	string itemKind;
	/// <summary>
	/// -1 means no price was supplied, so willAppear takes the table price; Awake and disappear
	/// restore -1 so each opening starts from the table again.
	/// </summary>
	public int price = -1;

	/// <summary>
	/// Auction state code read by Set_Buttons in the isAuctionRegistered mode; only "1", "3", "4"
	/// and "5" show any button.
	/// </summary>
	public string AuctionSituation;

	/// <summary>
	/// Switches the price suffix and the button captions to exchange wording, and makes Set_Buttons
	/// check the achievement point total instead of gold; cleared on disappear and on a close
	/// press.
	/// </summary>
	public bool isExchange;
	
	void Awake()
	{
		Init ();
		Text_Explanation_Top = FindComponent<UILabel> ("02_Text_Explanation_Top");
		Text_Explanation_Top_2 = FindComponent<UILabel> ("03_Text_Explanation_Top_2");
		Text_Explanation_Desc = FindComponent<UILabel> ("06_Text_Explanation_Desc");
		
		Text_Explanation_Ability = FindComponent<UILabel> ("05_Text_Explanation_Ability");
		Text_Explanation_Ability_Remove = FindComponent<UILabel> ("07_Text_Explanation_Ability_Remove");
		Button_CloseWindow_Area = FindComponent<tk2dButton> ("99_Button_CloseWindow_Area");
		
		m_Sprite_Item = FindComponent<tk2dSprite> ("00_Img_Item");
		m_Item_Level = FindComponent<tk2dSprite> ("01_Item_Level");
		
		m_Group_Top = FindComponent<GameObject> ("02_Top");
		
		Button_Red = FindComponent<tk2dButton> ("08_Button_Cancel");
		
		Button_Blue = FindComponent<tk2dButton> ("09_Button_ItemBuy");
		Button_Gray = FindComponent<tk2dButton> ("97_Button_BlockDivision");
		// Same object as Button_Gray, kept as a sprite so Set_Buttons can reach its child caption.
		Sprite_Gray = FindComponent<tk2dSprite> ("97_Button_BlockDivision");

		
		Button_Blue_Confirm = FindComponent<tk2dButton> ("04_Button_Confirm");
		

		
		Button_Gold = FindComponent<tk2dButton> ("10_Button_Gold");
		
		Button_Text = FindComponent<tk2dTextMesh> ("01_Button_Text");

		// Any press of either button closes the popup through closePopup.
		Button_Blue.ButtonPressedEvent += closePopup;
		Button_Gold.ButtonPressedEvent += closePopup;

		// With ci empty and price at -1, a popup opened without setup shows only the confirm
		// button and uses the table price.
		ci = string.Empty;
		price = -1;
	}
	
	/// <summary>
	/// Reads strength/0 only when select_inven_slot is 0; any other value reads strength/1.
	/// </summary>
	private int Extraction_HeroStr()
	{	//장착 슬롯에 맞는 히어로에 탑재되어 있는 히어로 힘 확인
		if (HeroData.select_int ("select_inven_slot", false) == 0) {
			return HeroData.select_int ("strength/0", false);
		}
		return HeroData.select_int ("strength/1", false);
	}

	/// <summary>
	/// A strength of 0 or less gives a plain white line with no verdict; otherwise green when the
	/// hero meets the need and red when not, e.g. 30 against 25 is green, 20 against 25 is red.
	/// </summary>
	private string NeedStrText (int heroStr, int itemNeedStr)
	{
		if (heroStr > 0) {
			if (heroStr >= itemNeedStr) {
				return ("[00FF00]" + "所需力量 : " + itemNeedStr + " (可穿戴)[-]");
			} 
			return ("[FF0000]" + "所需力量 : " + itemNeedStr + " (无法穿戴)[-]");
		} else {
			return ("[FFFFFF]" + "所需力量 : " + itemNeedStr + "[-]");
		}
	}
	

	override public void willAppear()
	{
		// A result of 0 returns at once and leaves every label and button as the previous display
		// set them.
		m_ItemNum = EventManager.Item_NumberCountDelete (m_ItemNum);
		if(m_ItemNum == 0)
			return;
		string Item_Number = m_ItemNum.ToString ();

		string ref_itemName = TableData.select("item", Item_Number, "name");
		itemKind = TableData.select("item", Item_Number, "kind");	// 아이템의 종류
		int ref_itemGrade = TableData.select_int("item", Item_Number, "grade");
		// The same grade colour wraps both the name and the grade text.
		string hexColor = Util.GradeHexColor (ref_itemGrade);
		string refGrade = TableData.select ("grade", ref_itemGrade.ToString (), "grade");
		
		System.Text.StringBuilder mSb = Util.CleanSB ();
		mSb.Append (hexColor);
		mSb.Append (ref_itemName);
		mSb.Append ("[-]");
		mSb.Append ("\n" + "品质 : ");
		mSb.Append (hexColor);
		mSb.Append (refGrade);
		mSb.Append ("[-]");
		mSb.Append ("\n" + "种类 : ");
		mSb.Append (itemKind);
		Text_Explanation_Top.text = mSb.ToString ();

		int sellPrice = TableData.select_int ("item", Item_Number, "sell_price");
		int item_need_str = TableData.select_int("item", Item_Number, "req_str");
		int heroStr = Extraction_HeroStr ();
		// Only a missing price is filled from the table; a caller-supplied price is the one shown
		// and the one Set_Buttons checks funds against.
		if (price == -1) {
			price = TableData.select_int("item", Item_Number, "price");
		}
		System.Text.StringBuilder mSb2 = Util.CleanSB ();
		// "#,##0" groups thousands, so 12500 prints as 12,500.
		mSb2.Append ("[FFFF00]" + "价格 : " + price.ToString("#,##0"));
		mSb2.Append (isExchange ? "积分" : "金币 [-] ");
		mSb2.Append ("[FFFFaa](出售时 : " + sellPrice.ToString("#,##0") + " 金币)[-]" + "\n");
		mSb2.Append (NeedStrText (heroStr, item_need_str));
		Text_Explanation_Top_2.text = mSb2.ToString ();
		
		string ability_tmp;
		string remove_ability;
		// Relies on itemKind having been set above, since it looks up the equipped item by kind.
		Get_Ability_String (out ability_tmp, out remove_ability);
		Text_Explanation_Ability.text = ability_tmp;
		Text_Explanation_Ability_Remove.text = remove_ability;
		
		Text_Explanation_Desc.text = TableData.select ("item", Item_Number, "desc0");
		
		string filename = TableData.select("item", Item_Number, "filename");
		m_Sprite_Item.spriteId = m_Sprite_Item.GetSpriteIdByName (filename);
		EventManager.Change_Item_Level (m_Item_Level, TableData.select ("item", Item_Number, "grade"), filename);
		
		// Measures the filled labels, so it must run after every text above is set; 5 is the extra
		// margin added to the total height.
		Update_ExtendSlicedDimensionY (5);
		
		//sliced에 텍스트가 삽입된 후 작동(GetSlicedDimensionY)
		Set_SlicedDimensionY ();
		
		//Set_SlicedDimensionY에 대응
		Location_GameObject ();
		
		// Every button is hidden first so Set_Buttons only enables the ones for the current mode.
		Init_Buttons ();
		Set_Buttons ();
	}
	
	

	/// <summary>
	/// Uses the heights from Update_ExtendSlicedDimensionY, so it must run after it. Example: half
	/// height 146.5, header 120, ability 118 puts the ability labels at 26.5 and the description at
	/// -91.5; buttons sit 5 below Buttons_PositionY and the close area 10 above the title.
	/// </summary>
	void Location_GameObject()
	{
		Util.LocalPosY (Text_Title.transform, TextTitle_PositionY);
		Util.LocalPosY (Button_CloseWindow_Area.transform, TextTitle_PositionY + 10);
		
		Util.LocalPosY (Button_Red.transform, Buttons_PositionY-5);
		Util.LocalPosY (Button_Blue.transform, Buttons_PositionY-5);		
		Util.LocalPosY (Button_Gray.transform, Buttons_PositionY-5);
		Util.LocalPosY (Button_Gold.transform, Buttons_PositionY-5);
		Util.LocalPosY (Button_Blue_Confirm.transform, Buttons_PositionY-5);
		

		// Group_Top에서의 상대좌표
		Util.LocalPosY (m_Group_Top.transform, mHalf_ExtendSlicedDimensionY);

		Util.LocalPosY (Text_Explanation_Ability.transform, (mHalf_ExtendSlicedDimensionY - m_Group_Top_Height));
		Util.LocalPosY (Text_Explanation_Ability_Remove.transform, (mHalf_ExtendSlicedDimensionY - m_Group_Top_Height));
		Util.LocalPosY (Text_Explanation_Desc.transform, (mHalf_ExtendSlicedDimensionY - (m_Group_Top_Height + m_Ability_Height)));

	}

	
	/// <summary>
	/// One pass over the 28 stat indices builds two texts: ability lists each nonzero stat of the
	/// shown item with its change against the equipped item, remove_ability lists stats that only
	/// the equipped item has, negated as losses. Each list stops at 19 entries.
	/// </summary>
	void Get_Ability_String(out string ability, out string remove_ability)
	{
		System.Text.StringBuilder mSb = Util.CleanSB ();
		System.Text.StringBuilder mSk = Util.CleanSB2 ();
	
		// 문구 변화
		int validCount = 0;
		int validCount_Remove = 0;	// 착용 시 변화되거나 추가되는 문구

		bool isFirstSpecialCharator = false;

		string Item_Number_plus = m_ItemNum.ToString ();

		string Equip_Item_Number = ItemNumber_EquipSlot ();
		
		// The grey header naming the equipped item appears only when a different, real item is
		// worn in that slot.
		if (Equip_Item_Number != null && !Equip_Item_Number.Equals("0") && !Equip_Item_Number.Equals(Item_Number_plus)) {
			mSk.Append ("[aaaaaa]");
			mSk.Append ("(" + TableData.select ("item", Equip_Item_Number, "name") + ")[-]");
			mSk.Append ("\n\n");
		}
		
		// 28 matches the cases 0 to 27 in Get_Property_N_Key.
		for (int i = 0; i < 28; i++)
		{
			int Rate_of_EqpItem = 0;
			int Rate_of_ItemPlus = 0;
			string perpopertyName = null;
			string tableKey = null;
			Get_Property_N_Key(i, out perpopertyName, out tableKey);
			
			if (tableKey == null) {
				continue;
			}
			
			

			// With no item found for the slot the equipped value stays 0, so every stat counts as
			// new and the removal list stays empty.
			if (Equip_Item_Number != null) {
				Rate_of_EqpItem = TableData.select_int ("item", Equip_Item_Number, tableKey);
			}
			
			Rate_of_ItemPlus = TableData.select_int ("item", Item_Number_plus, tableKey);
			
			if (Rate_of_ItemPlus == 0) {
				// A stat the shown item lacks is listed as lost: equipped defence 12 becomes
				// "(-12)" in red, while an equipped -3 flips to "(+3)" in green.
				if (Rate_of_EqpItem != 0 && validCount_Remove < 19) {
					Rate_of_EqpItem *= -1;
					
					if(validCount_Remove > 0) {
						mSk.Append ("\n");
					}						

					// From index 20 on, names in the removal list are tinted darker green.
					if(i >= 20) {
						mSk.Append ("[005500]");
						mSk.Append (perpopertyName);
						mSk.Append ("[-]");
					}
					else {
						mSk.Append (perpopertyName);
					}
					
					if (Rate_of_EqpItem > 0) {
						mSk.Append ("[00FF00]" + " (+" + Rate_of_EqpItem + ")" + "[-]");
					} else if (Rate_of_EqpItem < 0) {
						mSk.Append ("[FF0000]" + " (" + Rate_of_EqpItem + ")" + "[-]");
					}
					//EA 단위는 안넣기로 함

					validCount_Remove++;
				}
			} else {
				// Past 19 entries further stats are skipped rather than appended.
				if (validCount >= 19) {
					continue;
				}

				if(validCount > 0) {
					mSb.Append ("\n");
				}

				// The green tint opens once at the first index of 20 or more and stays open over
				// every later line until the single close after the loop.
				if(i >= 20 && isFirstSpecialCharator == false) {
					isFirstSpecialCharator = true;
					mSb.Append ("[00ff00]");
				}
				mSb.Append (perpopertyName);
				mSb.Append ("" + Rate_of_ItemPlus);
				validCount++;
				
				if (Equip_Item_Number != null) {
					if (Equip_Item_Number.Equals ("0")) {	//제거할 때는 착용된 아이템이 없으니까 할 필요가 없다.
						continue; // 기본 벙커일 경우
					}
			
					// Example: new attack 50 against equipped 30 gives "(+20)" in green; against
					// 60 it gives "(-10)" in red; equal values add no figure.
					int result_Plus = Rate_of_ItemPlus - Rate_of_EqpItem;
					
					if (result_Plus > 0) {
						// An equal difference means the equipped item had 0 of this stat, so the
						// whole value is a new gain shown in yellow, e.g. "(+50)".
						if(result_Plus == Rate_of_ItemPlus) {
							mSb.Append("[FFFF00]" + " (+");
						} else {
							mSb.Append ("[00FF00]" + " (+");
						}
						mSb.Append (result_Plus);
						mSb.Append (")[-]");
					} else if (result_Plus < 0) {
						mSb.Append ("[FF0000]" + " (");
						mSb.Append (result_Plus);
						mSb.Append (")[-]");
					}
					//EA 단위는 안넣기로 함
				}
			}
		}
		
		if(isFirstSpecialCharator) {
			mSb.Append ("[-]");
		}

		ability = mSb.ToString ();
		remove_ability = mSk.ToString ();
	}
	/// <summary>
	/// Maps a stat index to its display label and item table column; any index outside 0 to 27
	/// yields null for both, which the caller skips.
	/// </summary>
	private void Get_Property_N_Key(int i, out string perpopertyName, out string tableKey)
	{
		switch (i) {		////{ attack, defence, strength, intellect, command, charm, health, hp }
		case 0:
			perpopertyName = "攻击力 : ";
			tableKey = "attack";
			break;
		case 1:
			perpopertyName = "防御力 : ";	
			tableKey = "defence";
			break;
		// 영웅 스텐터스
		case 2:
			perpopertyName = "力量 : ";
			tableKey = "strength";
			break;
		case 3:
			perpopertyName = "智力 : ";
			tableKey = "intellect";
			break;
		case 4:
			perpopertyName = "统率 : ";
			tableKey = "command";
			break;
		case 5:
			perpopertyName = "魅力 : ";
			tableKey = "charm";
			break;
		case 6:
			perpopertyName = "体魄 : ";
			tableKey = "health";
			break;
		case 7:
			perpopertyName = "体力 : ";
			tableKey = "hp";
			break;
		case 8:
			perpopertyName = "冰属性伤害 : ";
			tableKey = "ice_attack";
			break;//어는 손상
		case 9:
			perpopertyName = "冰属性抗性 : ";
			tableKey = "ice_defence";
			break;//어는 방어
		case 10:
			perpopertyName = "火属性伤害 : ";
			tableKey = "fire_attack";
			break;//화염 손상 
		case 11:
			perpopertyName = "火属性抗性 : ";
			tableKey = "fire_defence";
			break;//화염 방어
		case 12:
			perpopertyName = "毒属性伤害 : ";
			tableKey = "poison_attack";
			break;//독 손상 
		case 13:
			perpopertyName = "毒属性抗性 : ";
			tableKey = "poison_defence";
			break;//독 방어
		case 14:
			perpopertyName = "光属性伤害 : ";
			tableKey = "light_attack";
			break;//빛 손상
		case 15:
			perpopertyName = "光属性抗性 : ";
			tableKey = "light_defence";
			break;//빛 방어
		case 16:
			perpopertyName = "暗属性伤害 : ";
			tableKey = "dark_attack";
			break;//어둠 손상
		case 17:
			perpopertyName = "暗属性抗性 : ";
			tableKey = "dark_defence";
			break;//어둠 방어
		case 18:
			perpopertyName = "额外亡灵伤害 : ";
			tableKey = "undead_attack";
			break;//언데드 손상
			
		case 19:
			perpopertyName = "治愈能力 : ";
			tableKey = "heal";
			break;//힐능력
		case 20:
			perpopertyName = "治疗发生 : ";
			tableKey = "heal_chance";
			break;//힐발생			
		case 21:
			perpopertyName = "沉睡 : ";
			tableKey = "sleep_per";
			break;//잠
		case 22:
			perpopertyName = "冻结 : ";
			tableKey = "freeze_per";
			break;//빙결
		case 23:
			perpopertyName = "恐惧 : ";
			tableKey = "fear_per";	
			break;//공포
		case 24:
			perpopertyName = "诅咒 : ";
			tableKey = "curse_per";	
			break;//저주
		case 25:
			perpopertyName = "暴击 : ";
			tableKey = "critical_per";	
			break;//크리티컬
		case 26:
			perpopertyName = "全体攻击 : ";
			tableKey = "splash_chance";	
			break;//광역공격
		case 27:
			perpopertyName = "状态异常抗性 : ";
			tableKey = "resist_per";
			break;//이상상태 내성
				
		default:
			perpopertyName = null;
			tableKey = null;
			break;
		}
	}
	
	/// <summary>
	/// Example: top labels 60 and 40 give 120; ability labels 100 and 80 give 118; description 50
	/// and margin 5 give a total of 293 and a half of 146.5.
	/// </summary>
	protected void Update_ExtendSlicedDimensionY(float margin = 5)
	{
		m_Group_Top_Height = Util.LabelH (Text_Explanation_Top) + 
			Util.LabelH (Text_Explanation_Top_2) + 20;
		
		m_Ability_Height = Util.LabelH (Text_Explanation_Ability);
		
		float remove_Ability = Util.LabelH (Text_Explanation_Ability_Remove);
		// 가장 높은 Height만큼
		if(remove_Ability > m_Ability_Height)
			m_Ability_Height = remove_Ability;
		
		m_Ability_Height += 18;	// 윈도우 Cell 간 별간격
		
		mExtendSlicedDimensionY = m_Group_Top_Height + 
			m_Ability_Height + Util.LabelH (Text_Explanation_Desc) + margin;
		
		mHalf_ExtendSlicedDimensionY = mExtendSlicedDimensionY / 2;
	}

	/// <summary>
	/// The three weapon kinds share the weapon keys; an unknown kind, or a slot other than "0" or
	/// "1", returns null. A returned "0" is treated by Get_Ability_String as an empty slot.
	/// </summary>
	private string ItemNumber_EquipSlot ()
	{	// 장착 슬롯에 맞는 히어로에 탑재되어 있는 아이템 번호 반환
		string ret = null;

		string slot = HeroData.select ("select_inven_slot", false);
		if (itemKind.Equals ("匕首") || itemKind.Equals ("长剑") || itemKind.Equals ("双手剑")) {
			if (slot.Equals ("0")) {
				ret = HeroData.select ("weapon/0", false);
			} else if (slot.Equals ("1")) {
				ret = HeroData.select ("weapon/1", false);
			}
		} else if (itemKind.Equals ("头盔")) {
			if (slot.Equals ("0")) {
				ret = HeroData.select ("helmet/0", false);
			} else if (slot.Equals ("1")) {
				ret = HeroData.select ("helmet/1", false);
			}
		} else if (itemKind.Equals ("手套")) {
			if (slot.Equals ("0")) {
				ret = HeroData.select ("gloves/0", false);
			} else if (slot.Equals ("1")) {
				ret = HeroData.select ("gloves/1", false);
			}
		} else if (itemKind.Equals ("铠甲")) {
			if (slot.Equals ("0")) {
				ret = HeroData.select ("armor/0", false);
			} else if (slot.Equals ("1")) {
				ret = HeroData.select ("armor/1", false);
			}
		} else if (itemKind.Equals ("靴子")) {
			if (slot.Equals ("0")) {
				ret = HeroData.select ("boots/0", false);
			} else if (slot.Equals ("1")) {
				ret = HeroData.select ("boots/1", false);
			}
		} else if (itemKind.Equals ("披风")) {
			if (slot.Equals ("0")) {
				ret = HeroData.select ("cloak/0", false);
			} else if (slot.Equals ("1")) {
				ret = HeroData.select ("cloak/1", false);
			}
		} else if (itemKind.Equals ("盾牌")) {
			if (slot.Equals ("0")) {
				ret = HeroData.select ("shield/0", false);
			} else if (slot.Equals ("1")) {
				ret = HeroData.select ("shield/1", false);
			}
		} else if (itemKind.Equals ("项链")) {
			if (slot.Equals ("0")) {
				ret = HeroData.select ("necklace/0", false);
			} else if (slot.Equals ("1")) {
				ret = HeroData.select ("necklace/1", false);
			}
		} else if (itemKind.Equals ("戒指")) {
			if (slot.Equals ("0")) {
				ret = HeroData.select ("ring/0", false);
			} else if (slot.Equals ("1")) {
				ret = HeroData.select ("ring/1", false);
			}
		}
		
		return ret;
	}

	
	private void Init_Buttons()
	{
		Button_Red.gameObject.SetActiveRecursively(false);
		Button_Blue.gameObject.SetActiveRecursively(false);
		Button_Gray.gameObject.SetActiveRecursively(false);
		Button_Gold.gameObject.SetActiveRecursively(false);
		Button_Blue_Confirm.gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Clearing Button_Blue's target and message keeps a later opening from sending the previous
	/// caller's message.
	/// </summary>
	override public void disappear ()
	{
		ci = string.Empty;
		price = -1;
		Button_Blue.targetObject = null;
		Button_Blue.messageName = string.Empty;
		isExchange = false;
	}


	/// <summary>
	/// ci picks the mode: buy, registered auction item, subdue reward, or anything else, which
	/// shows only the confirm button.
	/// </summary>
	void Set_Buttons()
	{
		if (ci.Equals ("isItemBuy")) {
			string Item_Number = m_ItemNum.ToString ();
			// Gold is parsed from the hero data; in exchange mode the achievement point total
			// replaces it.
			ulong heroCoin = ulong.Parse(HeroData.select("gold", false));

			if(isExchange) {
				heroCoin = ulong.Parse( AchievementManager.select("sum_cpoint") );
			}

			Button_Red.gameObject.SetActiveRecursively (true);
			// Cancel always shows; short funds show the gray button instead of the buy button,
			// e.g. 900 gold against a price of 1000.
			if (heroCoin < (ulong) price) {
				Button_Gray.gameObject.SetActiveRecursively (true);
			} else {
				EventManager.Change_TextMesh (Button_Text, "购买");
				Button_Blue.gameObject.SetActiveRecursively (true);
			}
		} else if (ci.Equals ("isAuctionRegistered")) {
			if (AuctionSituation.Equals ("1")) { 	// 판매중일 때
				EventManager.Change_TextMesh (Button_Text, "停止出售");		// 판매 중지
				Button_Blue.gameObject.SetActiveRecursively (true);
				Button_Red.gameObject.SetActiveRecursively (true);
			} else if (AuctionSituation.Equals ("3")) {		// 판매완료 시
				Button_Gold.gameObject.SetActiveRecursively (true);
			} else if (AuctionSituation.Equals ("4") || AuctionSituation.Equals ("5")) { 	// 구매한 아이템, 유찰된 아이템
				EventManager.Change_TextMesh (Button_Text, "回收道具");		// 아이템 회수
				Button_Blue.gameObject.SetActiveRecursively (true);
				Button_Red.gameObject.SetActiveRecursively (true);
			}
		} else if (ci.Equals ("isSubdue")) {
			EventManager.Change_TextMesh (Button_Text, "道具获得");		// 아이템 획득
			Button_Blue.gameObject.SetActiveRecursively (true);
			Button_Red.gameObject.SetActiveRecursively (true);
		} else {
			Button_Blue_Confirm.gameObject.SetActiveRecursively (true);	// 확인
		}

		// Runs after the mode branch, so exchange wording replaces any caption set above,
		// including the gray button's child caption.
		if (isExchange) {
			EventManager.Change_TextMesh (Button_Text, "兑换");

			if (Sprite_Gray.GetComponentInChildren<tk2dTextMesh>() != null) {
				Sprite_Gray.GetComponentInChildren<tk2dTextMesh>().text = "兑换";
			}
		}
	}

	/// <summary>
	/// Clears isExchange before closing, since a press reaches here without disappear having run
	/// yet.
	/// </summary>
	private void closePopup(tk2dButton sender)
	{
		isExchange = false;
		close ();
	}
}
