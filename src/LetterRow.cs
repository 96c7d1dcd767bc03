/*
 * Shows one mail entry in a list. SetID loads the summary for a mail id from HeroData and fills
 * the title, sender, date, read marker and check state. The row reports taps through two static
 * delegates shared by every row. Check state is stored per mail under mail_is_check/ID, and rows
 * of category 5 can never be checked. During the tutorial, a pulsing marker highlights a type 42
 * mail whose state is 1.
 */
using UnityEngine;

public class LetterRow : MonoBehaviour {
    
    public delegate void CheckBoxDelegate();
    /// <summary>
    /// Static handlers, so one listener serves every row; the row does not pass itself to
    /// Delegate_CheckBox.
    /// </summary>
    public static CheckBoxDelegate Delegate_CheckBox;

    public delegate void ReadDelegate(string id, int category);
    public static ReadDelegate Delegate_Read;
    
    private UILabel Text_Title;
    private UILabel Text_SendName;
    private UILabel Text_Date;
    private tk2dButton Button_Letter;  
    private tk2dButton Btn_CheckBox;    

    private tk2dSprite Sprite_IsRead;           // 읽지 않음/읽음 표시                       
    private tk2dSprite Sprite_Letter;           // 편지지 (이벤트/NotChekedBullet/ChekedBullet)
    private tk2dSprite Sprite_CheckBox;         // CHECKBOX
    private tk2dSlicedSprite mTutorialHeroReward;   // Tutorial에서만 보임

    private TutorialManager mTManager;      // Tutorial Object for Heroreward letter

    private GameObject Object_CheckMark;        

    /// <summary>
    /// Mirrors the check mark; Check compares against it to decide whether to store a change.
    /// </summary>
    public bool IsCheck = true;
    public int Index;

    public string ID;
    public int Number;
    private int mCategory;

    // Function

    void Awake()
    {
        // Init...
        Button_Letter = this.gameObject.GetComponent<tk2dButton>();
        Sprite_Letter = this.gameObject.GetComponent<tk2dSprite>();
        Text_Title = Util.FindComponent<UILabel>(this.gameObject, "04_Text_MailTitle", false);
        Text_SendName = Util.FindComponent<UILabel>(this.gameObject, "02_Text_SenderName", false);
        Text_Date = Util.FindComponent<UILabel>(this.gameObject, "03_Text_Date", false);
        
        Sprite_CheckBox = Util.FindComponent<tk2dSprite>(this.gameObject, "01_CheckBox", false);
        Object_CheckMark = Util.FindComponent<GameObject>(this.gameObject, "02_CheckMark", false);
        Sprite_IsRead = Util.FindComponent<tk2dSprite>(this.gameObject, "01_Sprite_Is_Read", false);

        mTutorialHeroReward = Util.FindComponent<tk2dSlicedSprite>(this.gameObject, "06_HeroReward", false);
        mTutorialHeroReward.gameObject.SetActive(false);
        // Requires a scene object named TutorialManager; GameObject.Find returns null otherwise,
        // and the GetComponent call then throws.
        mTManager = GameObject.Find("TutorialManager").GetComponent<TutorialManager>();

        Btn_CheckBox = Util.FindComponent<tk2dButton>(this.gameObject, "00_Button_CheckBox", false);

        Btn_CheckBox.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(ButtonUp_CheckBox);
        Button_Letter.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(ButtonUp_Select);
        Button_Letter.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(ButtonDown_Select);

        Text_Title.text = string.Empty;
        Text_SendName.text = string.Empty;
        Text_Date.text = string.Empty;

        // Starts unchecked; mCategory is still 0 here, so the category 5 rule does not apply.
        Check(false);
    }

    // Title = 편지 내용..
    // ID에 의한 title set ...
    // ID = 모든 메일에 대한 identifier -> DB mail_id.. server mail recive key ..
    public void SetID(string mail_id, int category)
    {
        // ID is stored before the checks, so a null id or a missing summary leaves the row with
        // the new ID but its previous texts and category.
        ID = mail_id;

        if (ID == null)
            return;

        // 편지 내용을 읽어옴
        System.Collections.Generic.List<string> list = HeroData.select_list("mail_summary/" + mail_id, true);

        if (list == null)
            return;

        mCategory = category;

        #region iOS 6, iPhone 5 devoted to set letter title ..
        // The summary list is positional: 0 title, 2 or 3 sender name depending on category, 4
        // date, 5 read flag, 8 mail type, 9 state.
        Text_Title.text = list[0];
        
        // 지급품 있는 메일처리
        int type = int.Parse(list[8]);
        // Types 40 to 42 are handled here; int.Parse throws if the field is not numeric.
        if (type > 39 && type < 43)
        {
            // 받았는지 판단
            int state = int.Parse(list[9]);
            // State 1 appends a fixed notice to the title.
            if (state == 1)
            {
                Text_Title.text += " - [对含有物品内容、且未领取的邮件无法进行删除]";                
            }

            // For any other case, the marker is hidden so that a reused row does not keep it.
            if (!mTManager.mIsTutorialEnd)
            {
                if (type == 42 && state == 1)
                {                  
                    mTutorialHeroReward.gameObject.SetActive(true);

                    // The marker ping-pongs between its authored scale and 0.99 by 0.9 every 0.5
                    // s.
                    Vector3 effecttoscale = new Vector3(0.99f, 0.9f, 1f);
                    iTween.ScaleTo(mTutorialHeroReward.gameObject, iTween.Hash(
                                                        "scale", effecttoscale, "time", 0.5f, "delay", 0.0f, "easeType", iTween.EaseType.easeInOutBounce,
                                                        "looptype", "pingPong"));
                }
                else
                    mTutorialHeroReward.gameObject.SetActive(false);
            }
            else
            {
                mTutorialHeroReward.gameObject.SetActive(false);
            }
            
        }
        else
        {
            mTutorialHeroReward.gameObject.SetActive(false);
        }
        

        // Category 5 rows show list[3] as the name and a gray check box, matching Check's refusal
        // to mark them.
        if (category == 5)
        {
            Text_SendName.text = list[3];
            Sprite_CheckBox.color = Color.gray;
        }
        else
        {
            Text_SendName.text = list[2];
            Sprite_CheckBox.color = Color.white;
        }

        Text_Date.text = list[4];
        // Only the exact string 1 counts as read.
        if (list[5].Equals("1"))
        {
            IsRead = true;
        }
        else
        {
            IsRead = false;
        }

        // Restores the stored check after mCategory is set, so Check applies the category 5 rule.
        if (HeroData.select_int("mail_is_check/" + ID, false) == 1)
        {
            Check(true);
        }
        else
        {
            Check(false);
        }
        #endregion
    }

    public void Init()
    {
        // Dims the letter to 40% alpha, the same idle tint that ButtonUp_Select restores.
        Sprite_Letter.color = new Color(1f, 1f, 1f, 0.4f);        
        Check(false);
    }

    public void Check(bool isCheck)
    {
        // 보낸 편지는 체크 안됨
        if(mCategory == 5)
        {
            IsCheck = false;
            Object_CheckMark.SetActiveRecursively(false);
            return;
        }
        // A visible mark forces IsCheck to true first; e.g. with the mark shown, Check(true)
        // writes nothing because the state already matches.
        if (Object_CheckMark.active)
            IsCheck = true;

        if (IsCheck != isCheck)
        {
            // Only an actual change updates the mark and writes 1 or 0 to HeroData.
            IsCheck = isCheck;
            Object_CheckMark.SetActiveRecursively(isCheck);

            // EventCheck...
            if (IsCheck)
            {
                HeroData.update("mail_is_check/" + ID, "1", false);
            }
            else
            {
                HeroData.update("mail_is_check/" + ID, "0", false);
            }
        }
    }



    public bool IsRead
    {
        set
        {
            // Read mails use the second letter sprite tinted gray; unread mails use the first in
            // white.
            if (value)
            {
                // Sceond..
                Sprite_IsRead.spriteId = Sprite_IsRead.GetSpriteIdByName("93_Mail_letter02");
                Sprite_IsRead.color = Color.gray;
            }
            else
            {
                // First..
                Sprite_IsRead.spriteId = Sprite_IsRead.GetSpriteIdByName("93_Mail_letter01");
                Sprite_IsRead.color = Color.white;
            }
            
        }
    }

    // TouchEvent Delegate function

    private void ButtonUp_CheckBox(tk2dButton sender)
    {
        // The handler runs after the change is applied, so a listener that inspects rows sees the
        // new state.
        Check(!IsCheck);
        SoundManager.Play("button_Touch");
        // is All Check???
        if (Delegate_CheckBox != null)
            Delegate_CheckBox();
    }

    private void ButtonUp_Select(tk2dButton sender)
    {
        // 원래 색으로 돌림
        Sprite_Letter.color = new Color(1f, 1f, 1f, 0.4f);
        SoundManager.Play("button_Touch", 0.0f);
        // Sends the ID and category that SetID stored; both keep their defaults until SetID runs.
        if (Delegate_Read != null)
            Delegate_Read(ID, mCategory);
    }

    private void ButtonDown_Select(tk2dButton sender)
    {
        // Full opacity while pressed; release returns to 0.4.
        Sprite_Letter.color = new Color(1f, 1f, 1f, 1f);
    }
}
