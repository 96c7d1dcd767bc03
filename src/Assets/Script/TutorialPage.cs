/*
 * Gates menu pages by hero level and swaps bottom-bar icons between a lock sprite collection
 * loaded from Resources and their original collections. LockPage maps page names to required
 * levels. CheckMovePage enforces them, plus a hero-list condition for PageParty, and writes a
 * PopAlert message when it refuses. Checklevel calls ChangeSp for individual pages, which reads
 * icons from mBottomIcons, so each checked page needs an entry there first.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;
public class TutorialPage : MonoBehaviour
{
    tk2dSpriteCollectionData mCollection;
    tk2dSpriteCollectionData mOriginalCollection;
    public bool mBottomLoaded;
    public tk2dSpriteCollectionData mOriginalBottomCollection;
    TutorialManager mTmanager;

    /// <summary>
    /// Example: PageParty needs level 10, so a level 9 hero is refused. Pages missing from this
    /// table have no level gate.
    /// </summary>
    public Dictionary<string, int> LockPage = new Dictionary<string, int>();
    public Dictionary<string, tk2dSprite> mBottomIcons = new Dictionary<string, tk2dSprite>();

    void Awake()
    {
        LockPage.Add("PagePostList", 2);
        LockPage.Add("PageTemple", 2);
        LockPage.Add("PageInventory", 2);
        LockPage.Add("PageParty", 10);
        LockPage.Add("PageLevelGate", 2);
        LockPage.Add("PageCity", 11);
        LockPage.Add("PageQuestCity", 11);
        LockPage.Add("PageMap", 11);
        LockPage.Add("PageShopList", 13);
        LockPage.Add("PageAuction", 15);
        mCollection = Resources.Load("08_Tutorial/9999_Tutorial", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
    }

    public void ChangeLockSprite(tk2dSprite _sp, string _fName)
    {
        // Only the first original collection is kept; ReturnImage restores to it and does nothing
        // if no sprite was ever swapped.
        if (mOriginalCollection == null)
        {
            mOriginalCollection = _sp.Collection;
        }

        _sp.Collection = mCollection;
        _sp.spriteId = _sp.GetSpriteIdByName(_fName);
    }

    public void ReturnImage(tk2dSprite _sp, string _fName)
    {
        if (mOriginalCollection == null)
        {
            return;
        }
        _sp.Collection = mOriginalCollection;
        _sp.spriteId = _sp.GetSpriteIdByName(_fName);
    }

    public void Checklevel(int _Lv)
    {
        ChangeSp("PageQuestCity", _Lv, "01_Menuicon_Town");
        ChangeSp("PageMap", _Lv, "01_Menuicon_Map");
        ChangeSp("PageAuction", _Lv, "01_Menuicon_Auction");
        ChangeSp("PageLevelGate", _Lv, "01_Meunicon_Magictower");
        ChangeSp("PageQuestCity", _Lv, "01_Menuicon_Town");
    }

    private void ChangeSp(string _pname, int _Lv, string _fname)
    {
        int _lv = 0;
        // A page missing from LockPage leaves the required level at 0, so its icon is always
        // treated as unlocked.
        LockPage.TryGetValue(_pname, out _lv);
        tk2dSprite _sp = null;
        mBottomIcons.TryGetValue(_pname, out _sp);

        // Below the required level the icon takes the lock collection and is shown; otherwise it
        // gets the original bottom collection and is hidden.
        if (_Lv < _lv)
        {
            _sp.Collection = mCollection;
            _sp.gameObject.SetActiveRecursively(true);
        }
        else
        {
            _sp.Collection = mOriginalBottomCollection;
            _sp.gameObject.SetActiveRecursively(false);
        }
    }

    //이름을 넘기면 잠금 상태인지 확인한다.
    public bool CheckMovePage(string _pName)
    {
        if (mTmanager == null)
        {
            mTmanager = GameObject.Find("TutorialManager").GetComponent<TutorialManager>();
        }

        int _myLv = HeroData.select_int("level", false);
        int _regLv = 0;

        if(LockPage.ContainsKey(_pName))
        {
            LockPage.TryGetValue(_pName, out _regLv);
            if (_myLv < _regLv)
            {
                // The alert text includes the required level.
                GMPop.Get("PopAlert").content = _regLv + "级开放。";
                return false;
            }
        }

        if (_pName.Equals("PageParty"))
        {
            // The PageParty pass flag is checked under the bare page name, with no "T_" prefix;
            // when it is set, the hero-list check is skipped.
            if (mTmanager.checkPassTutorial(_pName))
            {
                return true;
            }
            List<string> _list = HeroData.select_list("subhero_list", false);
            // Both a missing and an empty subhero_list refuse entry and set the same alert text.
            if (_list == null)
            {
                GMPop.Get("PopAlert").content = "进入邮箱获取英雄奖励吧";
                return false; ;
            }

            int _listC = _list.Count;
            if (_listC <= 0)
            {
                GMPop.Get("PopAlert").content = "进入邮箱获取英雄奖励吧";
                return false;
            }
        }
        return true;
    }
}
