/*
 * Prepares a bag-slot purchase popup by comparing the hero's gold and crystal with the set prices.
 * For each currency it hides either the active or the inactive button and fills the matching price
 * text. It also records a price kind on the confirm popup, fetched in Awake, which that popup
 * reads in its own willAppear. LakeResource and BuyConfirm open the shortage popup and the confirm
 * popup.
 */
using UnityEngine;

public class PopInventory_BuyBag : PopManager
{
    public GameObject m_ActiveButton_BuyGold;
    public GameObject m_ActiveButton_BuyCrystal;
    public GameObject m_Text_GoldCost_Obj;
    public GameObject m_Text_CrystalCost_Obj;
    public GameObject m_PopInventory_ConFirm_BuyBag;

    public GameObject m_InactiveButton_BuyGold;
    public GameObject m_InactiveButton_BuyCrystal;

    public GameObject m_InactiveText_GoldCost_Obj;
    public GameObject m_InactiveText_CrystalCost_Obj;

    /// <summary>
    /// Prices are kept as strings and parsed in willAppear, so they must hold whole numbers.
    /// </summary>
    public string m_Text_GoldCost;
    public string m_Text_CrystalCost;
    public int m_Number_BagSlot;

    private PopInventory_ConFirm_BuyBag popInventory_ConFirm_BuyBag;

    void Awake()
    {
        // Fetched once and kept, so willAppear can set its price kind before it is shown.
        popInventory_ConFirm_BuyBag = (PopInventory_ConFirm_BuyBag)GMPop.Get("PopInventory_ConFirm_BuyBag");
    }

    void Start()
    {

    }//end function

    void Update()
    {

    }//end function

    public override void willAppear()
    {
        int aGold = int.Parse(HeroData.select("gold", false));
        int aCrystal = int.Parse(HeroData.select("crystal", false));

        // With 1,000 gold and a cost of 800, the inactive gold button is hidden and the active
        // price text is set. With 500 gold, the active button is hidden instead.
        if (aGold >= int.Parse(m_Text_GoldCost))
        {
            m_InactiveButton_BuyGold.SetActiveRecursively(false);
            EventManager.Change_TextMesh(m_Text_GoldCost_Obj, m_Text_GoldCost);
            popInventory_ConFirm_BuyBag.selected_PriceKind = 
                                        PopInventory_ConFirm_BuyBag.Selected_PriceKind.Gold_Enought;
        }
        else
        {
            m_ActiveButton_BuyGold.SetActiveRecursively(false);

            EventManager.Change_TextMesh(m_InactiveText_GoldCost_Obj, m_Text_GoldCost.ToString());
            popInventory_ConFirm_BuyBag.selected_PriceKind = 
                                        PopInventory_ConFirm_BuyBag.Selected_PriceKind.Gold_Lake;
        }

        // Same comparison for crystal, using its own button pair and price text.
        if (aCrystal >= int.Parse(m_Text_CrystalCost))
        {
            m_InactiveButton_BuyCrystal.SetActiveRecursively(false);

            EventManager.Change_TextMesh(m_Text_CrystalCost_Obj, m_Text_CrystalCost);
            popInventory_ConFirm_BuyBag.selected_PriceKind = 
                                        PopInventory_ConFirm_BuyBag.Selected_PriceKind.Crystal_Enought;
        }
        else
        {
            m_ActiveButton_BuyCrystal.SetActiveRecursively(false);

            EventManager.Change_TextMesh(m_InactiveText_CrystalCost_Obj, m_Text_CrystalCost);
            popInventory_ConFirm_BuyBag.selected_PriceKind = 
                                        PopInventory_ConFirm_BuyBag.Selected_PriceKind.Crystal_Lake;
        }
    }//end function

    private void LakeResource()
    {
        gm.ShowPopUp("PopInventory_Lake_Resource");
    }//end function

    private void BuyConfirm()
    {
        gm.ShowPopUp("PopInventory_ConFirm_BuyBag");
    }
}
