/*
 * Shows one of two low-HP dialogs, chosen by the static flag movenum, and routes button presses to
 * crystal recovery purchases or to other pages. When the flag is true, the third button's label
 * and action lead to the inventory. When it is false, they lead back to the hero lobby, and the
 * first button prices a revive. Update rewrites the texts on every frame, so changing movenum
 * takes effect while the dialog is open.
 */
using UnityEngine;

public class PopHpLack : PopManager
{
    /// <summary>
    /// Public and not assigned here. It is read on every frame by Update and on each press by Move.
    /// </summary>
    public static bool movenum;                                          //開關

    //[0~1]回血鈕 [2]回血鈕文字 [3]無法回去
    tk2dButton[] Button;                                                //按鈕

    //[0~1]回血鈕文字 [2]回血鈕文字 [3]無法回去
    tk2dTextMesh[] Text;                                                //文字

    tk2dTextMesh Txt_Content;

    void Awake()
    {
        //設定陣列
        Button = new tk2dButton[4];
        Text = new tk2dTextMesh[4];

        Txt_Content = this.FindComponent<tk2dTextMesh>("03_Content");

        //找到按鈕
        for (int i = 0; i < 4; i++)
        {
            // The loop over i from 0 to 3 builds the names 04_Button to 07_Button and 04_Text to
            // 07_Text. Every button's release goes to Move.
            Button[i] = this.FindComponent<tk2dButton>("0" + (i + 4) + "_Button");
            Button[i].ButtonUpEvent += Move;

            Text[i] = this.FindComponent<tk2dTextMesh>("0" + (i + 4) + "_Text");
        }
    }

    void Update()
    {
        //選擇對話框
        if (movenum == true)
        {
            //文字內容
            EventManager.Change_TextMesh(Text[2], "打开背包");

            EventManager.Change_TextMesh(Txt_Content, "执行任务所需的 HP 不足.");
        }
        else if (movenum == false)
        {
            //文字內容
            EventManager.Change_TextMesh(Text[2], "返回主界面");

            EventManager.Change_TextMesh(Txt_Content, "体力不支倒地，无法继续任务.");
        }
    }

    //關閉頁面
    void HpClose()
    {
        // Marks the quest state with this popup's name before hiding it.
        PageQuest.state = "PopHpLack";
        gm.HidePopUp(true);
    }

    //移動到個個地方
    void Move(tk2dButton sender)
    {
        //選擇對話框
        if (movenum == true)
        {
            //選擇按鈕1
            if (sender.ToString() == "04_Button (tk2dButton)")
            {
                // Buttons are told apart by Unity's object ToString, which gives the object name
                // followed by the type in parentheses. Renaming a button object stops it from
                // matching.
                ci = "Recovery_Crystal_Quest";
                PopPayTemple pop = (PopPayTemple)GMPop.Get("PopPayTemple");

                pop.title = "确认购买";
                pop.State = "Recovery_Crystal_Quest";

                // The price shown is read from pr row 1001 and grouped with #,##0.
                pop.content =
                    "确定消耗 [FF33FF]"
                    + TableData.select_int("pr", "1001", "value")
                    .ToString("#,##0") +
                    "[-] 个水晶进行恢复吗?";

                gm.ShowPopUp("PopPayTemple");
            }

            //選擇按鈕2
            if (sender.ToString() == "05_Button (tk2dButton)")
            {
                // Quest state is reset to none before moving to another page.
                PageQuest.state = "none";

                gm.MoveToPage("PageTemple", 0.25f);
            }

            //選擇按鈕3
            if (sender.ToString() == "06_Button (tk2dButton)")
            {
                PageQuest.state = "none";

                gm.MoveToPage("PageInventory", 0.25f);
            }
        }
        else if (movenum == false)
        {
            //選擇按鈕1
            if (sender.ToString() == "04_Button (tk2dButton)")
            {
                ci = "Pop_Revive_Recover";
                PopPayTemple pop = (PopPayTemple)GMPop.Get("PopPayTemple");
                pop.title = "确认购买";
                pop.State = "Pop_Revive_Recover";

                // The revive price is pr row 1002, plus pr row 1001 only while revive_time is
                // above zero. For example, values of 50 and 30 with a running timer show 80.
                int aNums = 0;
                aNums += TableData.select_int("pr", "1002", "value");

                if (HeroData.select_time("revive_time", true) > 0)
                {
                    aNums += TableData.select_int("pr", "1001", "value");
                }

                string aContent = " " + aNums.ToString("#,##0");

                pop.content = "确定消耗" +
                    "[FF33FF]" + aContent + "[-]" +
                    " 个水晶进行恢复?";
                gm.ShowPopUp("PopPayTemple");
            }

            //選擇按鈕2
            if (sender.ToString() == "05_Button (tk2dButton)")
            {
                PageQuest.state = "none";

                gm.MoveToPage("PageTemple", 0.25f);
            }

            //選擇按鈕3
            if (sender.ToString() == "06_Button (tk2dButton)")
            {
                PageQuest.state = "none";

                gm.MoveToPage("PageHeroLobby", 0.25f);
            }
        }
    }
}
