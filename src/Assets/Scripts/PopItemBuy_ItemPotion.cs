/*
 * Buy popup for an item bought in a chosen quantity. willAppear fills the item texts from the
 * table, adds a duration text for one item kind, and computes the largest count the hero's gold
 * covers, then puts it in the input field with its total price. While running, Update watches the
 * input text and, on each change, refreshes the button overlay, the shown count and the total.
 * SummonKeyPad opens a keypad bound to that same text mesh, capped at m_Item_Amount.
 */
using UnityEngine;
using System;

public class PopItemBuy_ItemPotion : PopManager {
	
    public GameObject m_Img_Item;	
 	public GameObject m_Text_Item_Name;
 	public GameObject m_Text_Item_Grade;
 	public GameObject m_Text_Item_BuyPrice;
 	public GameObject m_Text_Item_SellPrice;
 	public GameObject m_Text_Item_Kind;
	public tk2dTextMesh m_InputDate;
	public int m_ItemNum; //테이블 number
	public int m_Item_Amount;
	public string m_ItemBuyPrice;
	public tk2dButton m_Button_ItemBuy;
	public tk2dSprite m_Item_Level;
	
	/// <summary>
	/// Quantity to preselect, set by Caculate_PosibleItemBuyCount.
	/// </summary>
	public int m_Posible_BuyItemCount;

	private ulong m_ItemBuyTotalPrice;
	/// <summary>
	/// Last seen input text; Update compares against it so it reacts only when the text changes.
	/// </summary>
	private string m_Posible_BuyItemCount_Before;
	
	private EpicKeyPadController epicKeyPadController;
	
	private PageInventory pageInventory;
	private PageShop pageShop;
	private tk2dTextMesh m_Text_Item_Dec;
	private GameObject m_Button_ItemBuy_Deactive;
	private tk2dTextMesh m_Text_Total_Price;
    private ulong m_HeroMoney;

    public int ItemNum
    {
        get
        {
            return m_ItemNum;
        }
        set
        {
            m_ItemNum = value;
        }
    }

    public int Item_Amount
    {
        get
        {
            return m_Item_Amount;
        }
        set
        {
            m_Item_Amount = value;
        }
    }

    public string ItemBuyPrice
    {
        get
        {
            return m_ItemBuyPrice;
        }
        set
        {
            m_ItemBuyPrice = value;
        }
    }

    public tk2dButton Button_ItemBuy
    {
        get
        {
            return m_Button_ItemBuy;
        }
        set
        {
            m_Button_ItemBuy = value;
        }
    }

    public int Posible_BuyItemCount
    {
        get
        {
            return m_Posible_BuyItemCount;
        }
    }

	void Awake()
	{	
		epicKeyPadController = new EpicKeyPadController();

		m_Text_Item_Dec = FindComponent<tk2dTextMesh>("00_Text_Item_Dec");
		m_Button_ItemBuy_Deactive = FindComponent<GameObject>("06_Button_ItemBuy_Deactive");
		m_Text_Total_Price = FindComponent<tk2dTextMesh>("12_Text_Total_Price");
		m_Button_ItemBuy = FindComponent<tk2dButton>("05_Button_ItemBuy");
		m_Item_Level = Util.FindComponent<tk2dSprite>(gameObject,"13_Item_Level"); 

		
	}
	
	void Start()
	{
    }

	void Update()
	{	
		if(mIsRunning)
		{
			// Polls the text each frame; any new text must parse as int, which holds for the
			// counts written by Display_InputDate.
			if(!m_Posible_BuyItemCount_Before.Equals(m_InputDate.text))
			{
				//비교값 업데이트
				m_Posible_BuyItemCount_Before = m_InputDate.text;
				
				//버튼 상태 알려주기
				Set_BuyButton();
				
				//입력값 출력
				Display_InputDate(int.Parse(m_InputDate.text));

				//아이템 총 금액  출력
				Set_ItemTotalPrice(int.Parse(m_InputDate.text));
			}
		}				
	}

	//타이틀을 보여주는 초기화
	public override void willAppear()
    {
		int grade = int.Parse(TableData.select("item",m_ItemNum.ToString(),"grade")); //아이템의 Grade
		string itemFileName = TableData.select("item",m_ItemNum.ToString(), "filename");
		string itemName = TableData.select("item",m_ItemNum.ToString(), "name") + " (" + m_Item_Amount + "个)" ;
		string itemDesc = TableData.select("item",m_ItemNum.ToString(), "desc0") ;
		string itemGrade = "等级 : " + TableData.select("grade",grade.ToString(), "grade");
		string itemBuyPrice = "价格 : " + string.Format("{0:###,###,###,###,###}",ulong.Parse(m_ItemBuyPrice)) + " 金币";
		string itemSellPrice = "出售价格 : " + string.Format("{0:###,###,###,###,###}",ulong.Parse(TableData.select("item",m_ItemNum.ToString(), "sell_price"))) + " 金币";
		string itemKind = "种类 : " + TableData.select("item",m_ItemNum.ToString(),"kind");
		
		string item_Skill_Buff = TableData.select("item",m_ItemNum.ToString(), "skill_buff");
		string item_Duration = TableData.select("skill_buff",item_Skill_Buff.ToString(), "duration");
		string item_TimeMessege=string.Empty;
		if(TableData.select("item",m_ItemNum.ToString(),"kind").Equals("药水"))
		{
			// A duration of "0" shows the immediate text; otherwise it is divided by 60 with
			// integer division, e.g. 150 gives "2" followed by the unit text.
			if(item_Duration.Equals("0"))
			{
				item_TimeMessege = "   持续时间 : 立即";
			}else{
				item_Duration = ((int.Parse(item_Duration))/60).ToString() + " 分";
				item_TimeMessege = "   持续时间 : "+item_Duration;
			}		
		}else{
			item_TimeMessege=string.Empty;
		}
		
		//값 변경
		EventManager.Change_2DTKIMG_ByName(m_Img_Item,itemFileName);						//아이템 썸네일 변경
		EventManager.Change_TextMesh_Grade(m_Text_Item_Name, itemName, grade);			//아이템 이름 변경
		EventManager.Change_TextMesh_Grade(m_Text_Item_Grade,itemGrade,grade);				//아이템 그레이드 변경
		EventManager.Change_TextMesh(m_Text_Item_BuyPrice,itemBuyPrice);					//아이템 구매 가격 변경
		EventManager.Change_TextMesh(m_Text_Item_SellPrice,itemSellPrice);					//아이템 판매 가격 변경
		EventManager.Change_TextMesh(m_Text_Item_Kind,itemKind);							//아이템 종류 변경
		EventManager.Change_TextMesh(m_Text_Item_Kind,itemKind+item_TimeMessege);							//아이템 종류 변경
		EventManager.Change_TextMesh(m_InputDate,"输入个数");								//아이템 수량 변경
		EventManager.Change_TextMesh(m_Text_Item_Dec,itemDesc,27);							//아이템 중앙부분 변경
		EventManager.Change_Item_Level(m_Item_Level, TableData.select("item",m_ItemNum.ToString(),"grade"), itemFileName);

		//초기화
		IsRun = true;

		// Order matters here: Set_BuyButton loads m_HeroMoney, which Caculate_PosibleItemBuyCount
		// reads next.
		m_Posible_BuyItemCount_Before = m_InputDate.text;
		Set_BuyButton();
		Caculate_PosibleItemBuyCount();
		Display_InputDate(m_Posible_BuyItemCount);
		Set_ItemTotalPrice(m_Posible_BuyItemCount);
    }

	//입력 방지
	public override void disappear()
    {
		IsRun = false;
    }

		
	//구입버튼 처리
	void Set_BuyButton()
	{	
		m_HeroMoney = ulong.Parse(HeroData.select("gold",false));

		if(m_HeroMoney >= ulong.Parse(m_ItemBuyPrice))
			m_Button_ItemBuy_Deactive.SetActiveRecursively(false);
		else
			m_Button_ItemBuy_Deactive.SetActiveRecursively(true);
	}
	
	//구입가능 최대 개수 계산
	void Caculate_PosibleItemBuyCount()
	{
		// Gives the full amount if gold covers it, else floor(gold / price). Example: price 300,
		// amount 10 and gold 2000 give a total of 3000 > 2000, so the count is 6. The product is
		// computed in int before the cast.
		m_ItemBuyTotalPrice =(ulong)( int.Parse(m_ItemBuyPrice) *Item_Amount );

		if(m_HeroMoney >= m_ItemBuyTotalPrice)
		{
			m_Posible_BuyItemCount = Item_Amount;
		}else{
			m_Posible_BuyItemCount =(int) Math.Floor(m_HeroMoney / double.Parse(m_ItemBuyPrice));
		}
	}

	void Display_InputDate(int itemCount)
	{
		EventManager.Change_TextMesh(m_InputDate,itemCount.ToString());	
	}
	
	void Set_ItemTotalPrice(int itemCount)
	{
		ulong itemTotalPrice =(ulong)( int.Parse(m_ItemBuyPrice) * itemCount );
		// A total of 0 is written as "0", because the all-optional-digit format would print
		// nothing for 0.
		if(itemTotalPrice!=0)
		{
			EventManager.Change_TextMesh(m_Text_Total_Price,string.Format("{0:###,###,###,###,###,###}",itemTotalPrice));
		}else{
			EventManager.Change_TextMesh(m_Text_Total_Price,"0");
		}
		
	}
	
	void SummonKeyPad()
	{
		// The keypad writes into m_InputDate with m_Item_Amount as its maximum; Update picks up
		// the edited text.
		epicKeyPadController.m_editInputData = m_InputDate;
		epicKeyPadController.m_MaxAmount = (ulong)m_Item_Amount;
		epicKeyPadController.CallKeyPad();	
	}
}
