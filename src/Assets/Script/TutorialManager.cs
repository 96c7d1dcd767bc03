/*
 * Chooses and shows the tutorial prefab for the current page or popup, keeping progress in
 * PlayerPrefs under a prefix built from user id and server number. CheckCurPageTutorial resolves a
 * prefab name ("T_" plus the page name) through GetTutorialStringByID and GetOtherTutorial,
 * applies level and quest gates, then SetPrefab loads the prefab from Resources as a child of this
 * object and gives it a T_TutorialRow. OffTutorial, called on page clicks, first lets that row
 * page through its text, then destroys all children, moves this object off-screen and advances the
 * main sequence. Pass flags, step records and HeroData's "tutorial" character string decide which
 * tutorials still show. mIsScrollOn is false while a tutorial is up.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    /// <summary>
    /// Source of the text rows returned by GetString, found on the same "TutorialManager" scene
    /// object.
    /// </summary>
    TutorialText mTX;
    private GM m_gm;
    private string Ppref = string.Empty;
    public string debugstr;
    public bool mIsTutorialEnd;
    /// <summary>
    /// Finished tutorial ids joined by ":", built by SetEndTutorialList.
    /// </summary>
    public string mTutorialEndList;

    int mSubTT = 0;
    int mClick = 0;
    bool debugSet = true;

    string mButtonName;
    
    T_RowBasic mTutorialPrefab;

    Rect mButtonRect;

    Camera mMain;

    bool mIsMainTutorialOn = false;
    int mCurTutorialIndex = 0;
    int mMainTTLength;
    /// <summary>
    /// Main sequences: each entry lists step names that carry a two-character suffix.
    /// mTutorialIndex selects the sequence and mCurTutorialIndex the step within it.
    /// </summary>
    string[][] mTutorialString = new string[0][];

    /// <summary>
    /// Order matters. For any index i above 0, the page's completion state is character i-1 of
    /// HeroData "tutorial", and SetPrefab reports that page as id i. Index 0 relies on its pass
    /// flag alone.
    /// </summary>
    public string[] mTutorialOtherString = new string[] 
    { 
        //고정
        "PageServerList", "PageCity", "PageArmy", "PageParty", "PageAuction", 
        "PageAlliance", "PageRank", "PageLevelGate", "PageShopList", "PageTemple", 
        "PageQuestCity", "PageHeroLobby", "PageQuestZone",  "PageQuest", "PagePostList", 
        "PagePostRead", "PageInventory", "PageMap", "PageMapCityList", "PageMapSuppress", 
        "PageMapAttack", "PageMapAttackBuff", "PageCombatReport", "PopClearAllStep", "PopLevelUp", 
        "PopHpLack", "PopClearStep", "PopQuestInfo" 
    };

    /// <summary>
    /// -1 means no main sequence is active. mCurIndex holds the character position found by
    /// GetOtherTutorial until SetPrefab consumes it.
    /// </summary>
    int mTutorialIndex = -1;
    int mCurIndex = -1;

    // default Y
    public static bool mIsScrollOn = true;

    /// <summary>
    /// Row of the most recently shown prefab, consulted by OffTutorial before it tears anything
    /// down.
    /// </summary>
    T_TutorialRow mCurTT;

    #region 메인 처리

    public static bool mIsLevelScrollBlock = false;

    public void SetEndTutorialList(int _id)
    {
        // The first id is stored without a separator. Example: "3" plus id 21 becomes
        // "3:21:17:18:19:20".
        if (mTutorialEndList == null)
        {
            mTutorialEndList = _id.ToString();
        }
        else
        {
            string _msg = ":" + _id.ToString();
            mTutorialEndList += _msg;
        }

        // Id 21 is PageMapAttackBuff's position in mTutorialOtherString, and 17 to 20 are the four
        // map sub-tutorials it completes along with itself.
        if(_id == 21)
        {
            mTutorialEndList += ":17:18:19:20";
        }
    }

    public string[][] GetString(string _pname)
    {
        // Maps a suffix-free prefab name to its rows in TutorialText; any unlisted name returns
        // null.
        if (_pname.Equals("T_PageServerList"))
        {
            return mTX.mPageServerList;
        }
        else if (_pname.Equals("T_PageNewHero"))
        {
            return mTX.mPageNewHero;
        }
        else if (_pname.Equals("T_PageAuction"))
        {
            return mTX.mPageAuction;
        }
        else if (_pname.Equals("T_PageAlliance"))
        {
            return mTX.mPageAlliance;
        }
        else if (_pname.Equals("T_PageRank"))
        {
            return mTX.mPageRank;
        }
        else if (_pname.Equals("T_PageHelp"))
        {
            return mTX.mPageHelp;
        }
        else if (_pname.Equals("T_PageLevelGate"))
        {
            return mTX.mPageLevelGate;
        }
        else if (_pname.Equals("T_PageShopList"))
        {
            return mTX.mPageShopList;
        }
        else if (_pname.Equals("T_PageTemple"))
        {
            return mTX.mPageTemple;
        }
        else if (_pname.Equals("T_PageQuestCity"))
        {
            return mTX.mPageQuestCity;
        }
        else if (_pname.Equals("T_PageMap"))
        {
            return mTX.mPageMap;
        }
        else if (_pname.Equals("T_PageInventory"))
        {
            return mTX.mPageInventory;
        }
        else if (_pname.Equals("T_PageParty"))
        {
            return mTX.mPageParty;
        }
        else if (_pname.Equals("T_PageMapCityList"))
        {
            return mTX.mPageMapCityList;
        }
        else if (_pname.Equals("T_PageMapSuppress"))
        {
            return mTX.mPageMapSuppress;
        }
        else if (_pname.Equals("T_PageMapAttack"))
        {
            return mTX.mPageMapAttack;
        }
        else if (_pname.Equals("T_PageMapAttackBuff"))
        {
            return mTX.mPageMapAttackBuff;
        }
        else if (_pname.Equals("T_PageCombatReport"))
        {
            return mTX.mPageCombatReport;
        }
        else if (_pname.Equals("T_PageCity"))
        {
            return mTX.mPageCity;
        }
        else if (_pname.Equals("T_PageArmy"))
        {
            return mTX.mPageArmy;
        }
        else if (_pname.Equals("T_PageHeroLobby"))
        {
            return mTX.mPageHeroLobby;
        }
        else if (_pname.Equals("T_PageQuestZone"))
        {
            return mTX.mPageQuestZone;
        }
        else if (_pname.Equals("T_PageQuest"))
        {
            return mTX.mPageQuest;
        }
        else if (_pname.Equals("T_PagePostList"))
        {
            return mTX.mPagePostList;
        }
        else if (_pname.Equals("T_PagePostRead"))
        {
            return mTX.mPagePostRead;
        }
        else if (_pname.Equals("T_PopLevelUp"))
        {
            return mTX.mPopLevelUp;
        }
        else if (_pname.Equals("T_PopHpLack"))
        {
            return mTX.mPopHpLack;
        }
        else if (_pname.Equals("T_PopClearAllStep"))
        {
            return mTX.mPopClearAllStep;
        }
        else if (_pname.Equals("T_PopClearStep"))
        {
            return mTX.mPopClearStep;
        }
        else if (_pname.Equals("T_PopQuestInfo"))
        {
            return mTX.mPopQuestInfo;
        }
        return null;
    }

    void Awake()
    {
        mMainTTLength = mTutorialString.Length;
        // Needs a scene object named "TutorialManager" that also carries a TutorialText component.
        mTX = GameObject.Find("TutorialManager").GetComponent<TutorialText>();
        mMain = Camera.main;
    }
    
    private string debugStr()
    {
        // Every PlayerPrefs key in this class starts with this user-and-server prefix, so progress
        // is kept separately for each account and server.
        debugstr = UnionSDKCallBackClz.GetInstance().userId + StatusData.select("select_server_number");
        return debugstr;
    }

    private void CheckTutorialEnd()
    {
    }

    //page이름 확인 변수
    public void CheckCurPageTutorial(string type = "Page")
    {
        // Once mIsTutorialEnd is set, no tutorial prefab is shown.
        if (mIsTutorialEnd)
            return;

        string _pName = string.Empty;

        // "Page" reads the current page name; any other type reads the current popup name.
        if (type == "Page")
        {
            _pName = GM.SharedManager.NowPageName;
        }
        else
        {
            _pName = GM.SharedManager.NowPopName;
        }

        // 메인 튜토리얼에서 찾기
        string _pk = GetTutorialStringByID(mTutorialIndex, mCurTutorialIndex, _pName);

        // Map pages are held back while city_quest_state is 0, the auction page while
        // auction_max_num is "0", and the level-up popup at level 1.
        if (_pk == null || ((_pName.Equals("PageMap") || _pName.Equals("PageMapCityList")) && HeroData.select_int("city_quest_state", false) == 0))
        {
            return;
        }

        if (_pName.Equals("PageAuction") && HeroData.select("auction_max_num", false).Equals("0"))
        {
            return;
        }

        if (_pName.Equals("PopLevelUp") && HeroData.select("level", false).Equals("1"))
        {
            return;
        }

        SetPrefab(_pk, type);
    }

    public void NetWorkErrTutorial(bool isNetworkerr)
    {
        // Clears every shown tutorial without moving this object or resetting scroll and sequence
        // state, unlike OffTutorial.
        if (isNetworkerr == true)
        {
            Transform Tutorial = gameObject.transform;
            foreach (Transform t in Tutorial)
            {
                GameObject.Destroy(t.gameObject);
            }
        }
    }
    
    // mTID : 몇 번째 튜토리얼 -> 이 튜토리얼의
    // sTID : 어디까지 보여줄 것인지


    private string GetTutorialStringByID(int _mTID, int _sTID, string _Pname)
    {
        // With no main sequence selected, or with one selected but not switched on, lookup falls
        // through to the per-page tutorials.
        if (_mTID == -1)
        {
            mIsMainTutorialOn = false;
            return GetOtherTutorial(_Pname);
        }
        
        if (_mTID != -1 && !mIsMainTutorialOn)
        {
            return GetOtherTutorial(_Pname);
        }

        if (mTutorialString.Length <= _mTID)
        {
            return null;
        }

        if (mTutorialString[_mTID].Length <= _sTID)
        {
            return null;
        }

        string pageName = null;
        int length = 0;
        pageName = mTutorialString[_mTID][_sTID];
        length = pageName.Length;
        // Strips the two-character suffix before comparing with the page. Example: step
        // "PageCity01" matches page "PageCity" and yields prefab "T_PageCity01".
        pageName = pageName.Remove(length - 2, 2);

        if (_Pname.Equals(pageName))
        {
            string _tmp = "T_" + mTutorialString[_mTID][_sTID];
            return _tmp;
        }

        return null;
    }

    private string GetOtherTutorial(string _pName)
    {
        if (_pName == null)
        {
            return null;
        }

        for (int i = 0; i < mTutorialOtherString.Length; i++)
        {
            // 페이지 이름으로 이 페이지에 튜토리얼이 있는지 확인한다
            if (_pName.Equals(mTutorialOtherString[i]))
            {
                // 그 페이지에 튜토리얼이 있다면 => 이 페이지에 튜토리얼이 있다는 문자열에 + "T_"를 붙여서 반환한다
                string _tTmp = "T_" + _pName;

                // PageServerList has no HeroData character, so only its pass flag decides.
                if (i == 0)
                {
                    if (checkPassTutorial(_tTmp))
                    {
                        return null;
                    }
                    else
                    {
                        return _tTmp;
                    }
                }

                bool b_tIsPass = false;
                if (checkPassTutorial(_tTmp))
                {
                    b_tIsPass = true;
                }

                int _tPreIndex = i - 1;

                char[] _tArray = HeroData.select("tutorial", false).ToCharArray();
                // Character i-1 of HeroData "tutorial"; for example, PageArmy at index 2 reads
                // character 1.
                char _tmpC = _tArray[_tPreIndex];

                // '0' with no pass flag shows the tutorial and remembers the position. '0' with a
                // pass flag, or any other character, yields null, and the latter also records a
                // pass flag locally.
                if (_tmpC == '0')
                {
                    if (!b_tIsPass)
                    {
                        mCurIndex = _tPreIndex;
                        return _tTmp;
                    }
                }
                else
                {
                    b_tIsPass = true;
                    setPassTutorial(_tTmp);
                }
            }
        }
        return null;
    }

    private bool CheckTTPacket(int _index)
    {
        return true;
    }

    //페이지 클릭시 사용
    public void OffTutorial(string _msg)
    {
        if (_msg != null)
        {
            // Clicks named "close" or "alertPanel" leave the tutorial untouched; a null message is
            // treated like any other click.
            if (_msg.Equals("close") || _msg.Equals("alertPanel"))
            {
                return;
            }
        }

        if (mCurTT != null)
        {
            // The row gets the click first: before its touch delay elapses the click is swallowed,
            // and while CheckNextText still has text or steps to show, nothing is torn down.
            if (!mCurTT.CheckTime())
            {
                return;
            }

            if (mCurTT.CheckNextText())
            {
                return;
            }
        }
        
        // Parks this object far off-screen; SetPrefab moves it back to a visible local position.
        gameObject.transform.position = new Vector3(0, 30000, 0);

        if (mTutorialPrefab != null)
        {
            mTutorialPrefab.gameObject.SetActive(false);
        }

        // 안에 튜토리얼 오브젝트만 파괴 시키기
        // 만약 튜토리얼 매니저 안에 다른 오브젝트가 박혀 있다면 이건 잘못된꺼
        Transform tutorial = gameObject.transform;
        // Destroys every child, so this object should hold nothing but tutorial prefabs.
        foreach (Transform t in tutorial)
        {
            GameObject.Destroy(t.gameObject);
        }

        if (mIsMainTutorialOn)
        {
            // Example: in a 3-step sequence, step 2 is the last (length 2 is not greater than 2),
            // so the next sequence starts at step 0. Passing the final sequence resets to -1 and
            // switches the main tutorial off.
            int length = mTutorialString[mTutorialIndex].Length - 1;
            if (length > mCurTutorialIndex)
            {
                mCurTutorialIndex++;
            }
            else
            {
                mTutorialIndex++;
                mCurTutorialIndex = 0;
            }

            if (mTutorialIndex >= mTutorialString.Length)
            {
                mTutorialIndex = -1;
                mIsMainTutorialOn = false;
                mIsScrollOn = true;
            }
        }
        else
        {
            mIsScrollOn = true;
        }
    }
                
    // 튜토리얼 프리팹 셋팅
    private void SetPrefab(string _fName, string type)
    {
        // Undoes the off-screen parking done by OffTutorial.
        gameObject.transform.localPosition = new Vector3(320, 480, 480);

        Object _tutorialPrefab;
        if (type.Equals("Page"))
        {
            // Pages and popups are loaded from separate Resources folders using the prefab name.
            _tutorialPrefab = Resources.Load("08_Tutorial/Page/" + _fName);
        }
        else
        {
            _tutorialPrefab = Resources.Load("08_Tutorial/Pop/" + _fName);
        }
        GameObject G_Tutor = (GameObject)Instantiate(_tutorialPrefab);
        G_Tutor.transform.parent = gameObject.transform;
        G_Tutor.transform.localScale = new Vector3(1, 1, 1);
        GameObject _p = Util.FindComponent<GameObject>(G_Tutor, "TouchPanel", false);
        tk2dButton b_p = Util.FindComponent<tk2dButton>(_p);       
        if (type.Equals("Page"))
        {
            // The server-list prefab sits at its own offset and keeps its button's camera; every
            // other prefab uses the main camera for touch.
            if (_fName.Equals("T_PageServerList"))
            {
                G_Tutor.transform.localPosition = new Vector3(320, 480, 0.5f);
            }
            else
            {
                G_Tutor.transform.localPosition = Vector3.zero;
                b_p.viewCamera = mMain;
            }
        }
        else
        {
            G_Tutor.transform.localPosition = new Vector3(0, 0, -200);
            b_p.viewCamera = mMain;
        }
        mCurTT = G_Tutor.GetComponent<T_TutorialRow>();
        if (mCurTT == null)
        {
            // Prefabs without a row component get one added here.
            mCurTT = G_Tutor.AddComponent<T_TutorialRow>();
        }                
        // Adds one to turn the character position back into the mTutorialOtherString index. When
        // no gated page was matched, mCurIndex is -1 and the id becomes 0. It is then reset so a
        // stale value cannot carry over to the next prefab.
        mCurTT.m_TutorialIndex = mCurIndex + 1;
        mIsScrollOn = false;
        mCurIndex = -1;
    }

    #endregion

    #region 추가 처리

    public void SaveStep(string tutoname, string _step)
    {
        // Stores 1 under prefix + tutorial name + step number; LoadStep reads these same keys.
        PlayerPrefs.SetInt(debugStr() + tutoname + _step, 1);
    }

    // 이 튜토리얼이 몇 단계인지 확인
    // _sTepCount : 튜토리얼 개수
    public int LoadStep(string tutoname, int _sTepCount)
    {
        for (int i = 0; i < _sTepCount; i++)
        {
            // An unset key reads as 0, so this returns the first unsaved step. Example: with steps
            // 0 and 1 saved out of 3, it returns 2. With all saved, or a count of 0, it returns
            // -1.
            int _schk = PlayerPrefs.GetInt(debugStr() + tutoname + i);
            if (_schk == 0)
            {
                return i;
            }
        }

        // -1을 반환해서 이 튜토리얼이 끝났음을 알림
        return -1;
    }

    public void setPassTutorial(string tutoname)
    {
        // Same key scheme without a step number, so pass flags never collide with step records.
        PlayerPrefs.SetInt(debugStr() + tutoname, 1);
    }

    public bool checkPassTutorial(string tutoname)
    {
        int i = PlayerPrefs.GetInt(debugStr() + tutoname);
        
        if (i == 1)
            return true;

        return false;
    }

    public void DeleteTutorial()
    {
        // Unconditional form of the clean-up in NetWorkErrTutorial.
        Transform Tutorial = gameObject.transform;
        foreach (Transform t in Tutorial)
        {
            GameObject.Destroy(t.gameObject);
        }
    }

    public bool AllCheck(string _pName)
    {
        bool b_tIsPass = false;
        for (int i = 0; i < mTutorialOtherString.Length; ++i)
        {
            // PageServerList has no HeroData character, so it is never checked here.
            if (i == 0)
            {
                continue;
            }

            // 페이지 이름으로 이 페이지에 튜토리얼이 있는지 확인한다
            if (_pName.Equals(mTutorialOtherString[i]))
            {
                // 그 페이지에 튜토리얼이 있다면 => 이 페이지에서 체크할 문자열에 + "T_"를 붙여서 반환한다
                string _tTmp = "T_" + _pName;                

                if (checkPassTutorial(_tTmp))
                {
                    b_tIsPass = true;
                }

                int _tPreIndex = i - 1;

                char[] _tArray = HeroData.select("tutorial", false).ToCharArray();
                char _tmpC = _tArray[_tPreIndex];

                // Only '1' counts as done here, whereas GetOtherTutorial treats any character
                // other than '0' as done; without a '1' the result falls back to the page's pass
                // flag, and an unknown name gives false.
                if (_tmpC == '1')
                {
                    b_tIsPass = true;
                    return true;
                }
            }
        }
        return b_tIsPass;
    }
    #endregion
}
