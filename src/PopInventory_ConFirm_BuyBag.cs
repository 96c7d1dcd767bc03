/*
 * Confirms a bag-slot purchase. On appearing it reads selected_PriceKind, set by
 * PopInventory_BuyBag, to choose the confirm button's message and the explanation text.
 * Payment_Gold and Payment_Crystal post the inventory command with b,1 or b,2 and request inS.
 * success_Recv_Data then closes the popup and updates the current page.
 */
using UnityEngine;

public class PopInventory_ConFirm_BuyBag : PopManager
{
    public tk2dTextMesh text_Explanation_Obj;
    public tk2dButton button_Confirm;
    private string m_paycheck_Explanation;

    public enum Selected_PriceKind
    {
        Gold_Enought,
        Crystal_Enought,
        Gold_Lake,
        Crystal_Lake
    };

    public string Paycheck_Explanation;

    public Selected_PriceKind selected_PriceKind;
    private void Start()
    {

    }//end function

    private void Update()
    {

    }//end function

    public override void willAppear()
    {
        m_paycheck_Explanation = string.Empty;
        // Only the two Enought kinds set a message. For Gold_Lake or Crystal_Lake the explanation
        // stays empty and messageName keeps its previous value.
        if (selected_PriceKind == Selected_PriceKind.Gold_Enought)
        {
            // Names Payment_Gold, the method below, as the button's message.
            button_Confirm.messageName = "Payment_Gold";
            m_paycheck_Explanation = "消耗金币,\n开启道具栏位.";
        }

        if (selected_PriceKind == Selected_PriceKind.Crystal_Enought)
        {
            button_Confirm.messageName = "Payment_Crystal";
            m_paycheck_Explanation = "消耗水晶,\n开启道具栏位.";
        }

        EventManager.Change_TextMesh(text_Explanation_Obj, m_paycheck_Explanation);
    }//end function

    private void Payment_Gold()
    {
        WWWForm p = Util.Post(
                                "do", "inventory",
                                "cmd", "b,1",
                                "request", "inS"
                              );

        gm.URL(p);
    }//end function

    private void Payment_Crystal()
    {
        WWWForm p = Util.Post(
                                "do", "inventory",
                                "cmd", "b,2",
                                "request", "inS"
                              );

        gm.URL(p);
    }//end function

    public override void success_Recv_Data()
    {
        close();
        gm.updateNowPage();
    }
}
