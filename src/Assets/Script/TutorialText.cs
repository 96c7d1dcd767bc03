/*
 * Tutorial text kept as public jagged string arrays, one field per page or popup, named m plus
 * that page or popup class name (mPageCity for PageCity, mPopLevelUp for PopLevelUp). The class
 * has no methods; it only stores the text set on the scene object.
 */
using UnityEngine;

// 튜토리얼 프리팹마다 단계별 안내 문구(씬의 TutorialManager 오브젝트가 준다). 단계가 없는 튜토리얼은 바로 끝난다.
public class TutorialText : MonoBehaviour
{
	/// <summary>
	/// Every field starts as an empty outer array rather than null, so a page whose text is never
	/// assigned reads Length 0 and takes the no-step path described above instead of throwing.
	/// </summary>
	public string[][] mPageServerList = new string[0][];
	public string[][] mPageNewHero = new string[0][];
	public string[][] mPageAuction = new string[0][];
	public string[][] mPageAlliance = new string[0][];
	public string[][] mPageRank = new string[0][];
	public string[][] mPageHelp = new string[0][];
	public string[][] mPageLevelGate = new string[0][];
	public string[][] mPageShopList = new string[0][];
	public string[][] mPageTemple = new string[0][];
	public string[][] mPageQuestCity = new string[0][];
	public string[][] mPageMap = new string[0][];
	public string[][] mPageInventory = new string[0][];
	public string[][] mPageParty = new string[0][];
	public string[][] mPageMapCityList = new string[0][];
	public string[][] mPageMapSuppress = new string[0][];
	public string[][] mPageMapAttack = new string[0][];
	public string[][] mPageMapAttackBuff = new string[0][];
	public string[][] mPageCombatReport = new string[0][];
	public string[][] mPageCity = new string[0][];
	public string[][] mPageArmy = new string[0][];
	public string[][] mPageHeroLobby = new string[0][];
	public string[][] mPageQuestZone = new string[0][];
	public string[][] mPageQuest = new string[0][];
	public string[][] mPagePostList = new string[0][];
	public string[][] mPagePostRead = new string[0][];
	public string[][] mPopLevelUp = new string[0][];
	public string[][] mPopHpLack = new string[0][];
	public string[][] mPopClearAllStep = new string[0][];
	public string[][] mPopClearStep = new string[0][];
	public string[][] mPopQuestInfo = new string[0][];
}
