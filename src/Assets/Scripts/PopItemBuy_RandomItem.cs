/*
 * Buy popup that shows only an item image and a price: willAppear loads the image name from the
 * item table, shows the grouped price, and shows the deactive overlay over the buy button when
 * hero gold is below m_ItemBuyPrice. The properties expose the item number, price string and
 * button.
 */
using UnityEngine;

public class PopItemBuy_RandomItem : PopManager {

    public GameObject m_Img_Item;	
 	public GameObject m_Text_Item_BuyPrice;
	public int m_ItemNum; //테이블 number
	public string m_ItemBuyPrice;
	public tk2dButton m_Button_ItemBuy;

    private ulong m_HeroMoney;
	private GameObject m_Button_ItemBuy_Deactive;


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


    void Awake()
    {
	
        m_Button_ItemBuy_Deactive = FindComponent<GameObject>("06_Button_ItemBuy_Deactive");
        m_Button_ItemBuy = FindComponent<tk2dButton>("05_Button_ItemBuy");

    }
	
	void Start()
	{
    }

	void Update(){
	}

	//타이틀을 보여주는 초기화
	public override void willAppear()
    {
		string itemFileName = TableData.select("item",m_ItemNum.ToString(), "filename");
		string itemBuyPrice = "价格 : " + string.Format("{0:###,###,###,###,###}",ulong.Parse(m_ItemBuyPrice)) + " 金币";

		EventManager.Change_2DTKIMG_ByName(m_Img_Item,itemFileName);						//아이템 썸네일 변경
		EventManager.Change_TextMesh(m_Text_Item_BuyPrice,itemBuyPrice);				//아이템 구매 가격 변경
		Set_BuyButton();
    }

	//구입버튼 처리
	void Set_BuyButton()
	{	
		// m_ItemBuyPrice is a string parsed as ulong on each call; the overlay is shown only when
		// gold is short, e.g. 99 gold against a price of 100.
		m_HeroMoney = ulong.Parse(HeroData.select("gold",false));

		if(m_HeroMoney >= ulong.Parse(m_ItemBuyPrice))
			m_Button_ItemBuy_Deactive.SetActiveRecursively(false);
		else
			m_Button_ItemBuy_Deactive.SetActiveRecursively(true);
	}
}
