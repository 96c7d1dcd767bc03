/*
 * Runs one tutorial prefab through its steps. On Awake it drops the last seven characters of its
 * object name (for example "T_PageArmy(Clone)" becomes "T_PageArmy"), fetches that tutorial's text
 * rows from TutorialManager, and collects one child object per row. It then resumes at the first
 * step that has no saved PlayerPrefs record. Each step shows its child and pages through that
 * row's strings when the TouchPanel button is released, or when TutorialManager.OffTutorial calls
 * CheckTime and then CheckNextText. Update advances a touch timer and a per-step timer that
 * reveals the step's "cursor" and "finger" children. When the steps run out, the tutorial is
 * marked passed and the object is destroyed.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

public class T_TutorialRow : MonoBehaviour
{

    /// <summary>
    /// Step objects indexed by step number, each found as a child named "0", "1", and so on; each
    /// stays hidden until its step starts.
    /// </summary>
    UnityEngine.GameObject[] Tutorial;
    /// <summary>
    /// Step count, equal to the number of text rows returned by TutorialManager.GetString.
    /// </summary>
    int T_Number;
    public tk2dButton TouchPanel;
    /// <summary>
    /// Num is the current step (-1 when LoadStep finds every step saved). textNum indexes the
    /// string shown within that step's row. searchNum is the row's length, or 0 when the row is
    /// null.
    /// </summary>
    int Num, textNum, searchNum;
    tk2dTextMesh T_Text;
    tk2dTextMesh T_Click;
    TutorialManager mTM;
    string[][] mTextArray;
    /// <summary>
    /// True when the current step has a "button" child; such a step keeps TouchPanel hidden and
    /// starts no touch timer.
    /// </summary>
    bool mIsEnd;
    /// <summary>
    /// Seconds parsed from the step's "time" child; once mTimeTick exceeds it, the cursor and
    /// finger appear.
    /// </summary>
    float mDelayTime;
    float mTimeTick;
    /// <summary>
    /// True while the cursor/finger timer is running; it is cleared after they are shown, so they
    /// are revealed only once per step.
    /// </summary>
    bool mIsOnCur;
    float mTouchDelay;
    float mTouchTick;
    /// <summary>
    /// While true, Update accumulates mTouchTick, and taps only count once the tick exceeds
    /// mTouchDelay.
    /// </summary>
    bool mIsTouchOn;
    /// <summary>
    /// Assigned by TutorialManager.SetPrefab and passed to SetEndTutorialList when this tutorial
    /// finishes.
    /// </summary>
    public int m_TutorialIndex = -1;
    string _nPage = string.Empty;

    void Awake()
    {
        // Needs a scene object named "TutorialManager" that carries a TutorialManager component.
        mTM = GameObject.Find("TutorialManager").GetComponent<TutorialManager>();
        if(TouchPanel == null)
        {
            UnityEngine.GameObject panel = Util.FindComponent<UnityEngine.GameObject>(gameObject, "TouchPanel", false);
            TouchPanel = Util.FindComponent<tk2dButton>(panel);
        }
        TouchPanel.ButtonUpEvent += TouchButtonUp;
        // Text rows and pass flags are keyed by the name without its last seven characters, which
        // is the length of "(Clone)".
        string _name = gameObject.name.Remove(gameObject.name.Length - 7, 7);
        mTextArray = mTM.GetString(_name);
        T_Number = mTextArray.Length;
        this.Tutorial = new UnityEngine.GameObject[T_Number];
        for (int i = 0; i < T_Number; i++)
        {
            this.Tutorial[i] = Util.FindComponent<UnityEngine.GameObject>(gameObject, i.ToString(), false);
            this.Tutorial[i].gameObject.SetActive(false);
        }
        // Step records are keyed by the full object name, suffix included, unlike the pass flags.
        Num = mTM.LoadStep(gameObject.name, T_Number);
        StartTutorial();
    }

    void Update()
    {
        if (mIsTouchOn)
        {
            // Counts only while a touch is pending, which makes tap acceptance relative to the
            // moment the step or text appeared.
            mTouchTick += Time.deltaTime;
        }
        TimeDelayCurAndFinger();
    }
    
    /// <summary>
    /// Returns true when no touch is pending, or when one is pending and its tick has passed the
    /// delay; OffTutorial swallows the click otherwise.
    /// </summary>
    public bool CheckTime()
    {
        bool flag = false;
        if (mIsTouchOn)
        {
            if (mTouchTick > mTouchDelay)
            {
                flag = true;
            }
        }
        else
        {
            flag = true;
        }
        return flag;
    }

    private void StartTutorial()
    {
        SearchText();
    }

    private bool SearchText()
    {
        // -1 means every step was already saved, so the tutorial is recorded as passed and removed
        // without showing anything.
        if (Num == -1)
        {
            string _name = gameObject.name.Remove(gameObject.name.Length - 7, 7);
            mTM.setPassTutorial(_name);
            mTM.SetEndTutorialList(m_TutorialIndex);
            GameObject.Destroy(gameObject);
            return false;
        }

        // Runs before the checks below because it sets T_Text, mIsEnd and mIsOnCur for this step;
        // if Num is past the last step, it destroys the object instead.
        FindTextMesh(Num);
        searchNum = 0;
        TouchPanel.gameObject.SetActive(false);
        if (Num < T_Number)
        {
            string _text = string.Empty;
            // A null row leaves searchNum at 0 and the text empty; CheckNextText then moves
            // straight to the next step.
            if (mTextArray[Num] != null)
            {
                searchNum = mTextArray[Num].Length;
                _text = mTextArray[Num][textNum];
            }
            
            if (mIsEnd)
            {
                mIsTouchOn = false;
                mTouchTick = 0;
                TouchPanel.gameObject.SetActive(false);
            }
            else
            {
                mIsTouchOn = true;
                mTouchTick = 0;
                TouchPanel.gameObject.SetActive(true);
            }

            // Returns true while a step is on screen and false once the steps are exhausted;
            // CheckNextText passes this result on to OffTutorial.
            this.Tutorial[Num].gameObject.SetActive(true);
            if (T_Text != null)
            {
                T_Text.text = _text;
                T_Text.Commit();
            }
        }
        else
        {
            if (T_Text != null)
            {
                T_Text.text = string.Empty;
                T_Text.Commit();
            }
            return false;
        }
        return true;
    }

    private void TouchButtonUp(tk2dButton _sender)
    {
        // The comparison is strict, so a tap arriving before any time has passed the delay is
        // ignored.
        if (mTouchTick > mTouchDelay)
        {
            mIsTouchOn = false;
            mTouchTick = 0;
            CheckNextText();
        }
    }

    /// <summary>
    /// Example with a row of 3 strings: taps move textNum 0→1→2, showing each string, and the next
    /// tap makes textNum 3 == searchNum, which saves the step and moves on. Returning true tells
    /// OffTutorial that the tutorial is still showing.
    /// </summary>
    public bool CheckNextText()
    {
        if (textNum < searchNum && searchNum != 0)
        {
            mIsTouchOn = true;
            TouchPanel.gameObject.SetActive(true);
            textNum++;
        }

        if (textNum == searchNum || searchNum == 0)
        {
            this.Tutorial[Num].gameObject.SetActive(false);
            // The saved key is built from the step's digits, which matches the integer that
            // LoadStep appends when it reads the record back.
            mTM.SaveStep(gameObject.name, Num.ToString());
            Num++;
            TouchPanel.gameObject.SetActive(false);
            textNum = 0;
            mTimeTick = 0;
            mIsOnCur = false;
            return SearchText();
        }

        // Only reached when textNum < searchNum, so the index is within the row.
        T_Text.text = mTextArray[Num][textNum];
        T_Text.Commit();
        
        return true;
    }

    private void FindTextMesh(int _index)
    {
        if (_index < T_Number)
        {
            // Looks up the step's "text", "button", "click" and "time" children; "click" is hidden
            // here until TimeDelayCurAndFinger shows it.
            T_Text = Util.FindComponent<tk2dTextMesh>(this.Tutorial[_index].gameObject, "text", false);
            UnityEngine.GameObject button = Util.FindComponent<UnityEngine.GameObject>(this.Tutorial[_index].gameObject, "button", false);
            T_Click = Util.FindComponent<tk2dTextMesh>(this.Tutorial[_index].gameObject, "click", false);
            if (T_Click != null)
                T_Click.gameObject.SetActive(false);
            CurSorEffect(this.Tutorial[_index].gameObject);
            UnityEngine.GameObject time = Util.FindComponent<UnityEngine.GameObject>(this.Tutorial[_index].gameObject, "time", false);
            if (time != null)
            {
                string m_Time = time.GetComponent<tk2dTextMesh>().text;
                // The "time" child's label must be numeric text such as "1.5", which gives a
                // 1.5-second delay before the cursor and finger appear.
                mDelayTime = float.Parse(m_Time);
                mIsOnCur = true;
            }
            else
            {
                mIsOnCur = false;
            }
            if (button != null)
            {
                mIsEnd = true;
            }
            else
            {
                mIsEnd = false;
            }
            if (T_Text != null)
                this.T_Text.gameObject.SetActive(true);
        }
        else
        {
            string _name = gameObject.name.Remove(gameObject.name.Length - 7, 7);
            // Past the last step. The four map sub-tutorials record nothing here,
            // T_PageMapAttackBuff marks itself and all four of them passed, and every other
            // tutorial marks only itself.
            if (_name.Equals("T_PageMap") || _name.Equals("T_PageMapCityList") || _name.Equals("T_PageMapSuppress") || _name.Equals("T_PageMapAttack"))
            {
            }
            else if (_name.Equals("T_PageMapAttackBuff"))
            {
                mTM.setPassTutorial("T_PageMap");
                mTM.setPassTutorial("T_PageMapCityList");
                mTM.setPassTutorial("T_PageMapSuppress");
                mTM.setPassTutorial("T_PageMapAttack");
                mTM.setPassTutorial(_name);
                mTM.SetEndTutorialList(m_TutorialIndex);
            }
            else
            {
                mTM.setPassTutorial(_name);
                mTM.SetEndTutorialList(m_TutorialIndex);
            }
            // Unity defers Destroy to the end of the frame, so the name check that follows still
            // reads this object.
            GameObject.Destroy(gameObject);
            // After the army tutorial, the player is sent to PageMap if that page's tutorial is
            // not yet done.
            if (gameObject.name.Equals("T_PageArmy(Clone)") && !mTM.AllCheck("PageMap"))
            {
                GM.SharedManager.MoveToPage("PageMap", 0.25f);
            }
        }
    }

    private void TimeDelayCurAndFinger()
    {
        // Shows the "> Next" hint in yellow once taps are being accepted.
        if(mTouchTick > mTouchDelay && T_Click != null)
        {
            T_Click.text = "> Next";
            T_Click.color = Color.yellow;
            T_Click.gameObject.SetActive(true);
        }

        if (!mIsOnCur)
        {
            return;
        }
        mTimeTick += Time.deltaTime;

        // Example: with mDelayTime 1.5, the cursor and finger are activated on the first frame on
        // which more than 1.5 seconds have accumulated.
        if(mDelayTime < mTimeTick)
        {
            UnityEngine.GameObject cur = Util.FindComponent<UnityEngine.GameObject>(this.Tutorial[Num].gameObject, "cursor", false);
            cur.SetActive(true);
            UnityEngine.GameObject finger = Util.FindComponent<UnityEngine.GameObject>(this.Tutorial[Num].gameObject, "finger", false);
            finger.SetActive(true);
            mIsOnCur = false;    
        }
    }

    /// <summary>
    /// Scans only direct children, adding a fresh T_Cursor or T_Finger component to each one named
    /// "cursor" or "finger" every time a step is set up.
    /// </summary>
    private void CurSorEffect(UnityEngine.GameObject _go)
    {
        foreach (Transform t in _go.transform)
        {
            if (t.name.Equals("cursor"))
            {
                T_Cursor curSc = t.gameObject.AddComponent<T_Cursor>();
                curSc.StartEffect();
            }

            if (t.name.Equals("finger"))
            {
                T_Finger curFi = t.gameObject.AddComponent<T_Finger>();
                curFi.StartEffect();
            }
        }
    }
}
