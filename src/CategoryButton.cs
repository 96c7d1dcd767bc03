/*
 * Wraps a tk2d category button. It finds its label and highlight children, toggles the highlight
 * with On and Off, and reports its Index to an assigned handler when the button is released.
 */
using UnityEngine;

public class CategoryButton : MonoBehaviour
{
    // Delegate parameter
    public delegate void CategorySelectButtonDelegate(int index);
    public CategorySelectButtonDelegate Delegate_CategorySelectButton;

    public tk2dTextMesh Text_Name;
    private GameObject Obj_SelectGuide;
    private GameObject Obj_On;

    private tk2dSprite Sprite_Button;
    private tk2dButton Button_Category;

    public bool IsCheck = false;

    public int Index;
    public int Count;


    void Awake()
    {
        Sprite_Button = gameObject.GetComponent<tk2dSprite>();
        Button_Category = gameObject.GetComponent<tk2dButton>();
        #region iOS 6, iPhone 5 devoted label...
        Text_Name = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Name", false);
        Obj_SelectGuide = Util.FindComponent<GameObject>(this.gameObject, "Sprite_Select", false);
        Obj_On = Util.FindComponent<GameObject>(this.gameObject, "00_Sprite_On", false);
        #endregion

        Button_Category.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(ButtonUp);
    }

    

    public void On()
    {
        // On and Off always switch the on-state sprite and the selection guide together.
        Obj_On.SetActiveRecursively(true);
        Obj_SelectGuide.SetActiveRecursively(true);
    }

    public void Off()
    {
        Obj_On.SetActiveRecursively(false);
        Obj_SelectGuide.SetActiveRecursively(false);
    }

    private void ButtonUp(tk2dButton sender)
    {
        // With no handler assigned, the release is ignored entirely, including the touch sound.
        if (Delegate_CategorySelectButton != null)
        {
            Delegate_CategorySelectButton(Index);
            SoundManager.Play("button_Touch");
        }
    }
}
