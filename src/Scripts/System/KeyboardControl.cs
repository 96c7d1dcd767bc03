/*
 * Lets several text objects each be edited with the device touch keyboard by tapping a button
 * paired with it. SetReceiver appends a button, its text and a placeholder to three parallel
 * lists, and the button's tag records the list position. A tap opens one keyboard and records
 * which entry is being edited; OnGUI then mirrors the keyboard text into that entry every frame
 * and shows the placeholder in grey when the text is empty. When the keyboard is done, cancelled
 * or inactive, OnGUI trims the text, releases the keyboard and calls the end delegate. While the
 * keyboard is open, the global button lock is held.
 */
using UnityEngine;
using System.Collections.Generic;

public class KeyboardControl : MonoBehaviour
{
    // ==================================================================================================================== delegate type
    public delegate void KeyboardBeginDelegate();
    public delegate void KeyboardEditingDelegate();
    public delegate void KeyboardEndDelegate();

    // ==================================================================================================================== public variables
    public KeyboardBeginDelegate Delegate_KeyboardBegin;
    public KeyboardEndDelegate Delegate_KeyboardEnd;
    public KeyboardEditingDelegate Delegate_KeyboardEditing;

    /// <summary>
    /// One value shared by every receiver, so the color passed to the last SetReceiver call that
    /// takes one is used for all entries.
    /// </summary>
    public Color ActivityColor = Color.white;

    // ==================================================================================================================== private variables
    private TouchScreenKeyboard mKeyBoard;

    /// <summary>
    /// maButtons, maTextObj and maPlaceHolder are parallel lists: entry i of each belongs to the
    /// same receiver, so items must only ever be added to all three together.
    /// </summary>
    private List<tk2dButton> maButtons = new List<tk2dButton>();
    private List<TextClass> maTextObj = new List<TextClass>();
    private List<string> maPlaceHolder = new List<string>();

    /// <summary>
    /// Index of the entry being edited; valid only while mKeyBoard is not null.
    /// </summary>
    private int mSelectIndex = 0;

    public void SetReceiver(Object textobj, tk2dButton button, Color _color, string placeholder = "")
    {
        ActivityColor = _color;

        // The tag ends in the current count, which is the index this receiver gets in the lists;
        // the first receiver gets 0. ButtonUp_Event recovers the index from this tag through
        // StatusData.getButtonIndex.
        button.tag = StatusData.BUTTON_ + maButtons.Count.ToString();
        button.ButtonUpEvent += ButtonUp_Event;

        maButtons.Add(button);
        maTextObj.Add(new TextClass(textobj));
        maPlaceHolder.Add(placeholder);
    }

    public void SetReceiver(Object textobj, tk2dButton button, string placeholder = "")
    {
        button.tag = StatusData.BUTTON_ + maButtons.Count.ToString();
        button.ButtonUpEvent += ButtonUp_Event;

        maButtons.Add(button);
        maTextObj.Add(new TextClass(textobj));
        maPlaceHolder.Add(placeholder);
    }

    /// <summary>
    /// Finds the first receiver whose text object is the same object as textobj; a null text shows
    /// that receiver's placeholder in grey, any other text is shown in ActivityColor.
    /// </summary>
    public void Init(Object textobj, string text = null)
    {
        for (int i = 0; i < maButtons.Count; ++i)
        {
            #region if
            if (textobj == maTextObj[i].obj)
            {

                if (text == null)
                {
                    maTextObj[i].text = maPlaceHolder[i];
                    maTextObj[i].color = new Color(0.7f, 0.7f, 0.7f);
                }
                else
                {
                    maTextObj[i].text = text;
                    maTextObj[i].color = ActivityColor;
                }

                break;
            }
            #endregion
        }
    }

    // ==================================================================================================================== private
    #region ButtonUp_Event
    private void ButtonUp_Event(tk2dButton sender)
    {
        #region if
        // A tap while a keyboard is already open does nothing, so only one entry is edited at a
        // time.
        if (mKeyBoard == null)
        {
            GM.SharedManager.isLockAllButtons = true;

            mSelectIndex = StatusData.getButtonIndex(sender);

            mKeyBoard = TouchScreenKeyboard.Open(
                maTextObj[mSelectIndex].text,
                TouchScreenKeyboardType.Default,
                false, false, false
            );

            if (Delegate_KeyboardBegin != null) Delegate_KeyboardBegin();

            // When the entry still shows its placeholder, the keyboard starts with a single space
            // instead of the placeholder text.
            if (maTextObj[mSelectIndex].text.Equals(maPlaceHolder[mSelectIndex])) mKeyBoard.text = " ";
        }
        #endregion
    }
    #endregion

    #region Update
    private void Update()
    {
        #region if
        // Sets the lock again each frame while the keyboard is active, so other code clearing it
        // does not unlock buttons during typing.
        if (mKeyBoard != null && mKeyBoard.active)
        {
            GM.SharedManager.isLockAllButtons = true;
        }
        #endregion
    }
    #endregion

    #region OnGUI
    private void OnGUI()
    {
        #region if
        if (mKeyBoard != null)
        {
            #region if
            // Done, cancelled and no longer active are all handled as the end of editing.
            if (mKeyBoard.done || mKeyBoard.wasCanceled || !mKeyBoard.active)
            {
                #region if
                // Text that is empty or equal to the placeholder is left as it is; anything else
                // is trimmed of surrounding whitespace.
                if (0 < maTextObj[mSelectIndex].text.Length && !maTextObj[mSelectIndex].text.Equals(maPlaceHolder[mSelectIndex]))
                {
                    maTextObj[mSelectIndex].text = maTextObj[mSelectIndex].text.Trim();
                }
                #endregion

                // Clearing the keyboard reference here lets the next button tap open a new
                // keyboard.
                mKeyBoard = null;

                GM.SharedManager.isLockAllButtons = false;

                if (Delegate_KeyboardEnd != null) Delegate_KeyboardEnd();
            }
            else if (mKeyBoard.active)
            {
                // Copies the keyboard text into the entry each frame; the check below overrides it
                // when the text is empty or matches the placeholder.
                maTextObj[mSelectIndex].text = mKeyBoard.text;
                maTextObj[mSelectIndex].color = ActivityColor;

                #region if
                if (0 < mKeyBoard.text.Length && !mKeyBoard.text.Equals(maPlaceHolder[mSelectIndex]))
                {
                    maTextObj[mSelectIndex].text = mKeyBoard.text;
                    maTextObj[mSelectIndex].color = ActivityColor;
                }
                else
                {
                    // Emptying the keyboard text while the entry shows the grey placeholder means
                    // the placeholder never becomes part of what the user edits.
                    mKeyBoard.text = string.Empty;
                    maTextObj[mSelectIndex].text = maPlaceHolder[mSelectIndex];
                    maTextObj[mSelectIndex].color = new Color(0.7f, 0.7f, 0.7f);
                }
                #endregion

                if (Delegate_KeyboardEditing != null) Delegate_KeyboardEditing();
            }
            #endregion
        }
        #endregion
    }
    #endregion
}
