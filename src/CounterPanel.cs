/*
 * Drives a letter-list footer with paging buttons, a select-all check box and a delete button.
 * Each press goes to an optional delegate and plays a touch sound. mIsCheck mirrors the visible
 * check mark, and the select-all handler can veto a change by returning false.
 */
using UnityEngine;

// prefab Panel_Letter_Counter
public class CounterPanel : MonoBehaviour
{
    /// <summary>
    /// Receives the new check state; returning false makes the panel clear its check box.
    /// </summary>
    public delegate bool CheckAllBoxDelegate(bool isCheck);
    public CheckAllBoxDelegate Delegate_CheckAllBox;
    public delegate void DeleteLetterDelegate();
    public DeleteLetterDelegate Delegate_DeleteLetter;
    public delegate void MovePageDelegate(int pageAmount);
    public MovePageDelegate Delegate_MovePage;

    private tk2dButton Button_LL;
    private tk2dButton Button_L;
    private tk2dButton Button_R;
    private tk2dButton Button_RR;

    private tk2dButton Button_CheckBoxAll;
    private tk2dSprite Sprite_CheckV;                   // is cheked? --> Check Sprite..

    public tk2dTextMesh Text_PagePosition;
    public tk2dSprite Sprite_Check_Box;
    public tk2dButton Button_DeleteLetter;

    private bool mIsCheck = false;

    void Awake()
    {
        // Init..
        Text_PagePosition = Util.FindComponent<tk2dTextMesh>(this.gameObject, "04_\u0010Text_Page_Position", false);
        Sprite_CheckV = Util.FindComponent<tk2dSprite>(this.gameObject, "06_CheckV", false);
        // Sprite_Check_Box and Button_CheckBoxAll below both come from the same child,
        // 05_CheckBox.
        Sprite_Check_Box = Util.FindComponent<tk2dSprite>(this.gameObject, "05_CheckBox", false);

        #region iOS 6, iPhone 5 devoted..
        // Buttons
        Button_LL = Util.FindComponent<tk2dButton>(this.gameObject, "00_Button_<<", false);
        Button_L = Util.FindComponent<tk2dButton>(this.gameObject, "01_Button_<", false);
        Button_R = Util.FindComponent<tk2dButton>(this.gameObject, "02_Button_>", false);
        Button_RR = Util.FindComponent<tk2dButton>(this.gameObject, "03_Button_>>", false);
        Button_DeleteLetter = Util.FindComponent<tk2dButton>(this.gameObject, "06_Delete_Letter", false);
        Button_CheckBoxAll = Util.FindComponent<tk2dButton>(this.gameObject, "05_CheckBox", false);

        Button_LL.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(ButtonUp_LL);
        Button_L.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(ButtonUp_L);
        Button_R.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(ButtonUp_R);
        Button_RR.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(ButtonUp_RR);

        Button_DeleteLetter.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(ButtonUp_Delet_Letter);
        Button_CheckBoxAll.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(ButtonUp_CheckBox);
        #endregion

        // Starts unchecked, so the check mark is hidden before any handler is set.
        Init();
    }



    public void Init()
    {
        Check(false);
    }


    public void Check(bool isCheck)
    {
        mIsCheck = isCheck;
        // Only the check mark child is shown or hidden; the box itself stays visible.
        Sprite_CheckV.gameObject.SetActiveRecursively(isCheck);
    }

    private void ButtonUp_Delet_Letter(tk2dButton sender)
    {
        if (Delegate_DeleteLetter != null)
            Delegate_DeleteLetter();

        // The sound plays even when no delete handler is assigned.
        SoundManager.Play("button_Touch");
    }
    private void ButtonUp_CheckBox(tk2dButton sender)
    {
        // Toggles first so the handler sees the new state; on a veto the box becomes unchecked
        // whatever it was before, and no sound plays.
        Check(!mIsCheck);

        if(Delegate_CheckAllBox != null)
        {
            if(!Delegate_CheckAllBox(mIsCheck))
            {
                Check(false);
                return;
            }
        }
        SoundManager.Play("button_Touch");
    }

    private void MovePage(int amount)
    {
        // The sound plays whether or not a paging handler is assigned.
        if (Delegate_MovePage != null)
            Delegate_MovePage(amount);
        SoundManager.Play("button_Touch");
    }

    private void ButtonUp_L(tk2dButton sender)
    {
        // The four buttons pass steps of -1, -10, +1 and +10; the panel itself applies no bounds.
        MovePage(-1);
    }
    private void ButtonUp_LL(tk2dButton sender)
    {
        MovePage(-10);
    }
    private void ButtonUp_R(tk2dButton sender)
    {
        MovePage(1);
    }
    private void ButtonUp_RR(tk2dButton sender)
    {
        MovePage(10);
    }
}
