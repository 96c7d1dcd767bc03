/*
 * Runs the crystal shop page: it wires five price buttons to a purchase flow, confirms the choice
 * in a popup, then starts the store purchase and later posts the store receipt to the server.
 * Call_BuyCrystal first calls Select_Product_ID to fill the static P_ID, then Phone_State to fill
 * Cry_num and Cost from the "pd_crystal" list, and only then shows the popup that uses them.
 * Crystal_Popup hands P_ID and Cost to the purchase objects, and Summit_Server sends the receipt
 * with the same P_ID. IapState is a static string that Summit_Server and success_Recv_Data move
 * between "request_tid", "success_android" and "Sell_Message" when server replies arrive.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PageCrystal : PageManager
{
    /// <summary>
    /// Written only by App_ID, whose switch has no "android" case, so with the current STORE_NAME
    /// it keeps its previous value, which starts as null.
    /// </summary>
    public static string aid;

    /// <summary>
    /// Also read by TableData, where "apple" selects a different table load and save path from
    /// every other store name.
    /// </summary>
    public static readonly string STORE_NAME = "android";
    /// <summary>
    /// Static so the product chosen on the button press is still set when Summit_Server posts the
    /// receipt and when success_Recv_Data runs.
    /// </summary>
    public static string P_ID = string.Empty;
    public static string IapState = string.Empty;

    private int BP_PORT;
    private string BP_IP = "null";
    private string Epic_Tid;
    /// <summary>
    /// Cost and Cry_num hold the price and total crystal count as strings, both written by
    /// Phone_State before the confirm popup reads them.
    /// </summary>
    private string Cost;
    private string Cry_num;
    /// <summary>
    /// Assigned only in the "naver" branch of Product_ID.
    /// </summary>
    private int price;

    public static bool Tid_Check;
    public static bool Buy_Crystal;

    private static Dictionary<string, int> cz;
    private static Dictionary<string, int> da;
    /// <summary>
    /// Filled in Awake at indices 0 to 4 from five child buttons found by name.
    /// </summary>
    public tk2dButton[] mButtons = new tk2dButton[5];
    public static PageCrystal _instance = null;

    private void Awake()
    {
        // The first instance to wake becomes _instance; later instances keep working but do not
        // replace it.
        if (_instance == null)
        {
            _instance = this;
        }

        // i runs 1 to 5 and "d2" pads it to two digits, so i = 3 looks up "03_Button_Price" and
        // stores it at mButtons[2].
        for (int i = 1; i < 6; ++i)
        {
            mButtons[i - 1] = this.FindComponent<tk2dButton>(Util.StringBuild(i.ToString("d2"), "_Button_Price"));
            mButtons[i - 1].ButtonUpEvent += Call_BuyCrystal;
        }
    }

    /// <summary>
    /// A "request_tid" reply clears the state and runs Init and popPurchaseDlg; a "success_android"
    /// reply, which Summit_Server set before posting, advances the state to "Sell_Message".
    /// </summary>
    public override void success_Recv_Data()
    {
        if (IapState == "request_tid")
        {
            IapState = string.Empty;
            Init();
            popPurchaseDlg();
        }
        else if (IapState == "success_android")
        {
            IapState = "Sell_Message";
        }

        if (P_ID.Equals("com.torsavia.80crystal"))
        {
        }
        else if (P_ID.Equals("com.torsavia.200crystal"))
        {
        }
        else if (P_ID.Equals("com.torsavia.600crystal"))
        {
        }
        else if (P_ID.Equals("com.torsavia.1000crystal"))
        {
        }
        else if (P_ID.Equals("com.torsavia.2000crystal"))
        {
        }
    }

    public void Init()
    {
    }

    private void popPurchaseDlg()
    {
    }

    /// <summary>
    /// Reads four consecutive "pd_crystal" entries per product, in the order base count, cost,
    /// bonus count and event cost; the button tag picks the start offset in steps of 4, and an
    /// unmatched tag falls back to offset 0.
    /// </summary>
    private void Phone_State(tk2dButton Crystal)
    {
        List<string> pd_crystal = HeroData.select_list("pd_crystal", false);
        // With no list loaded, Cry_num and Cost keep whatever the previous purchase set.
        if (pd_crystal == null) return;

        int loop = 0;

        if (Crystal.tag == "BUTTON_28") loop = 0;
        else if (Crystal.tag == "BUTTON_29") loop = 4;
        else if (Crystal.tag == "BUTTON_30") loop = 8;
        else if (Crystal.tag == "BUTTON_31") loop = 12;
        else if (Crystal.tag == "BUTTON_32") loop = 16;

        // The total crystal count is the base plus the bonus: entries "200", "6", "20", "5" at
        // offsets 4 to 7 give num = 220.
        int num = int.Parse(pd_crystal[loop]) + int.Parse(pd_crystal[loop + 2]);
        int cost = int.Parse(pd_crystal[loop + 1]);

        int event_cost = int.Parse(pd_crystal[loop + 3]);

        // A positive event cost replaces the normal cost, so the example above ends with Cost =
        // "5"; an event cost of 0 keeps the cost of 6.
        if (event_cost > 0)
        {
            cost = event_cost;
        }

        Cry_num = num.ToString();
        Cost = cost.ToString();
    }

    private void Select_Product_ID(tk2dButton Crystal)
    {
        // Tags BUTTON_28 to BUTTON_32 map to product numbers 1 to 5; any other tag leaves P_ID
        // unchanged.
        if (Crystal.tag == "BUTTON_28") P_ID = Product_ID(1);
        else if (Crystal.tag == "BUTTON_29") P_ID = Product_ID(2);
        else if (Crystal.tag == "BUTTON_30") P_ID = Product_ID(3);
        else if (Crystal.tag == "BUTTON_31") P_ID = Product_ID(4);
        else if (Crystal.tag == "BUTTON_32") P_ID = Product_ID(5);
    }

    private void Call_BuyCrystal(tk2dButton Crystal)
    {
        // Must run before the popup text is built, because the popup shows the Cry_num and Cost
        // fields these two calls set.
        Select_Product_ID(Crystal);
        Phone_State(Crystal);

        PopNormal pop = (PopNormal)GMPop.Get("PopNormal");
        pop.title = "确认支付";
        pop.content = Util.StringBuild("购买 [00ff00]", Cry_num, "[-]个水晶需支付[00ff00]", Cost, "[-],\n\n确认是否购买");
        pop.confirm = "购买";
        // The confirm and cancel delegates are set on the shared "PopNormal" instance, so they
        // stay on it until replaced or, for confirm, cleared in Crystal_Popup.
        pop.confirm_delegate = Crystal_Popup;
        pop.cancel_delegate = Crystal_Cancel;
        pop.SetGreenButton();

        gm.ShowPopUp("PopNormal");
    }

    private void Crystal_Popup()
    {
        PopNormal pop = (PopNormal)GMPop.Get("PopNormal");
        // Clears the confirm delegate on the shared popup so a later use of "PopNormal" does not
        // start this purchase again.
        pop.confirm_delegate = null;
        gm.HidePopUp();

        iOS_InAppPurchase.GetInstance().pay_Request();
        iOS_InAppPurchase.GetInstance().purchase(P_ID, Cost);
        // int.Parse(Cost) throws if Cost is empty or not numeric, which can happen when
        // Phone_State returned before filling it.
        UnionSDKCallBackClz.GetInstance().payment(Cost, Cry_num, int.Parse(Cost), P_ID);
    }

    private void Crystal_Cancel()
    {
        // Undoes the global button lock and the activity indicator before showing the cancel
        // alert.
        GM.SharedManager.isLockAllButtons = false;
        ActivityIndicator.end();
        gm.HidePopUp();

        GMPop.Get("PopAlert").content = "取消购买";
        gm.ShowAlert();
    }

    /// <summary>
    /// Static entry point that receives the store receipt; it sets IapState to "success_android"
    /// before the request, so success_Recv_Data can recognise the reply.
    /// </summary>
    public static void Summit_Server(string receipt)
    {
        Buy_Crystal = true;
        IapState = "success_android";

        URLRequest.SharedRequest.SelectServer("iap");

        // Posts the receipt together with the store name, product id and app id to the server
        // chosen by SelectServer("iap"), with "0" as the tid.
        GM.SharedManager.URL(Util.Post("do", "iap", "cmd", "pay", "request", "r2", "store", STORE_NAME,
                                                "receipt", receipt, "pid", P_ID, "aid", App_ID(), "tid", "0"));

        // Once the receipt is sent, the stored "tid" is deleted and Tid_Check is reset.
        HeroData.delete("tid");
        Tid_Check = false;
    }

    private static string App_ID()
    {
        // Only "apple" reads an id from the purchase object; every other listed store sets an
        // empty string.
        switch (STORE_NAME)
        {
            case "google": aid = string.Empty; break;
            case "t": aid = string.Empty; break;
            case "olleh": aid = string.Empty; break;
            case "naver": aid = string.Empty; break;
            case "Uplus": aid = string.Empty; break;
            case "apple": aid = iOS_InAppPurchase.GetInstance().AID; break;
            case "test": aid = string.Empty; break;
        }
        return aid;
    }

    /// <summary>
    /// Maps product number 1 to 5 to the store's product id; a number outside 1 to 5 leaves the
    /// result null.
    /// </summary>
    private string Product_ID(int num)
    {
        string Product_ID = null;

        switch (STORE_NAME)
        {
            // STORE_NAME is the constant "android", so this branch is the one taken and returns
            // "epic001" to "epic005".
            case "android":
                switch (num)
                {
                    case 1: Product_ID = "epic001"; break;
                    case 4: Product_ID = "epic004"; break;
                    case 2: Product_ID = "epic002"; break;
                    case 5: Product_ID = "epic005"; break;
                    case 3: Product_ID = "epic003"; break;
                }
                break;
            case "google":
                switch (num)
                {
                    case 1: Product_ID = string.Empty; break;
                    case 4: Product_ID = string.Empty; break;
                    case 2: Product_ID = string.Empty; break;
                    case 5: Product_ID = string.Empty; break;
                    case 3: Product_ID = string.Empty; break;
                }
                break;
            case "t":
                switch (num)
                {

                    case 1: Product_ID = string.Empty; break;
                    case 4: Product_ID = string.Empty; break;
                    case 2: Product_ID = string.Empty; break;
                    case 5: Product_ID = string.Empty; break;
                    case 3: Product_ID = string.Empty; break;
                }
                break;
            case "olleh":
                switch (num)
                {
                    case 1: Product_ID = string.Empty; break;
                    case 4: Product_ID = string.Empty; break;
                    case 2: Product_ID = string.Empty; break;
                    case 5: Product_ID = string.Empty; break;
                    case 3: Product_ID = string.Empty; break;
                }
                break;
            case "Uplus":
                switch (num)
                {
                    case 1: Product_ID = string.Empty; break;
                    case 4: Product_ID = string.Empty; break;
                    case 2: Product_ID = string.Empty; break;
                    case 5: Product_ID = string.Empty; break;
                    case 3: Product_ID = string.Empty; break;
                }
                break;
            case "naver":
                switch (num)
                {
                    case 1: Product_ID = string.Empty; price = 5500; break;
                    case 2: Product_ID = string.Empty; price = 11000; break;
                    case 3: Product_ID = string.Empty; price = 33000; break;
                    case 4: Product_ID = string.Empty; price = 55000; break;
                    case 5: Product_ID = string.Empty; price = 110000; break;
                }
                break;

            // A store name with no case of its own asks the purchase object for the id of num,
            // passed as a string.
            default:
                Product_ID = iOS_InAppPurchase.GetInstance().pid(num.ToString());
                break;
            case "test":
                switch (num)
                {
                    case 1: Product_ID = string.Empty; break;
                    case 4: Product_ID = string.Empty; break;
                    case 2: Product_ID = string.Empty; break;
                    case 5: Product_ID = string.Empty; break;
                    case 3: Product_ID = string.Empty; break;
                }
                break;
        }
        return Product_ID;
    }
}
