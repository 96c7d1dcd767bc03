/*
 * Runs the city's research page: a panel with six ResearchTower rows inside a vertical Scroller.
 * StartClass slides the panel up from 640 units below while all buttons are locked, unless
 * PageCity.PageState is already set. It then rebuilds the parallel name, level and file lists,
 * creates the rows on the first call or refreshes them on later calls, and hooks the back button
 * to close. close refreshes PageCity, slides the panel back down and calls ClosePage, which hides
 * it and clears PageState. The scroller is static so each ResearchTower can check
 * WizardTower.scroller for drags.
 */
using System.Collections.Generic;
using UnityEngine;

public class WizardTower : PageManager
{
	private const int MAX_TOWER = 6;
	private int m_Current_CityNumber;
	private List<ResearchTower> m_CityWizardTowerList;
	private List<string> m_WizardTowerNameList_Kor;
	private List<string> m_WizardTowerNameList_Eng;
	private List<int> m_WizardTowerMaxLevelList;
	private List<string> m_WizardTowerFileNameList;
	private Vector3 m_StartPosition;
	private Vector3 m_EndPosition;
	private PageCity pageCity;
	private GameObject m_CityWizardTowers;
	/// <summary>
	/// Static and replaced on every Awake, so the most recently awoken page's scroller is the one
	/// rows consult.
	/// </summary>
	private static Scroller mScroller;
	private GameObject mTouchArea;
	private float mScrollHeight = 0f;
	private PageCity mCityObj;

	public int Current_CityNumber
	{
		get
		{
			return m_Current_CityNumber;
		}
		set
		{
			m_Current_CityNumber = value;
		}
	}

	public static Scroller scroller
	{
		get
		{
			return mScroller;
		}
	}

	private void Awake()
	{
		m_StartPosition = new Vector3(320f, 480f, 1170f);
		m_EndPosition = new Vector3(5000f, 480f, 450f);
		m_CityWizardTowers = Util.FindComponent<GameObject>(base.gameObject, "01_CityWizardTowers");
		mScroller = Util.AddComponent<Scroller>(base.gameObject, "01_CityWizardTowers");
		mTouchArea = Util.FindComponent<GameObject>(base.gameObject, "03_Scroll_TouchArea");
		if (mCityObj == null)
		{
			GameObject gameObject = GameObject.Find("PageCity(Clone)");
			mCityObj = Util.FindComponent<PageCity>(gameObject);
		}
	}

	public void InitScrollTouchArea()
	{
		// Hands the touch area to the scroller, then destroys and clears the field, so only the
		// first call has any effect.
		if (mTouchArea != null)
		{
			mScroller.touchArea = mTouchArea;
			Object.Destroy(mTouchArea);
			mTouchArea = null;
		}
	}

	public void InitScrollHeight()
	{
		// The height is summed in CreateWizardTowers (six rows of 219 give 1314), so calling this
		// before any rows exist sets it to 0; Comit runs before init.
		mScroller.DimensionY = mScrollHeight;
		mScroller.Comit();
		mScroller.init();
	}

	public void StartClass()
	{
		// A null PageState means no page is open, so the slide-in plays; buttons stay locked until
		// Oncomplete_iTweenMoveBy runs.
		if (PageCity.PageState == null)
		{
			base.gameObject.SetActiveRecursively(true);
			PageCity.PageState = "WizardTower";
			base.gameObject.transform.position = m_StartPosition;
			base.gameObject.transform.localPosition = new Vector3(m_StartPosition.x, m_StartPosition.y - 640f, m_StartPosition.z);
			GM.SharedManager.isLockAllButtons = true;
			PageCity.m_bCheckClosingPage = false;
			// HEIGHT is given 640 to match the 640-unit drop applied to the local position just
			// above.
			iTween.MoveBy(base.gameObject, iTween.Hash("y", HEIGHT(640f), "easeType", "easeOutSine", "oncomplete", "Oncomplete_iTweenMoveBy", "time", 0.5f));
		}
		// The four lists are parallel: index i in each describes the same tower, and each holds
		// six entries for the loops below.
		Create_WizardTowerName_Kor();
		Create_WizardTowerName_Eng();
		Create_WizardTowerMaxLevelList();
		Create_WizardTowerFileNameList();
		Set_WizardTowers();
		InitScrollTouchArea();
		mScroller.enable = true;
		// Hooks the back button to close(), which also refreshes PageCity page data.
		GM.SharedManager.Delegate_BackButton = close;
		mCityObj.CityNameShow(false);
	}

	private void Oncomplete_iTweenMoveBy()
	{
		GM.SharedManager.isLockAllButtons = false;
	}

	private void Create_WizardTowerName_Kor()
	{
		m_WizardTowerNameList_Kor = new List<string>();
		m_WizardTowerNameList_Kor.Add("提升农场效率");
		m_WizardTowerNameList_Kor.Add("提升神圣之塔研究力");
		m_WizardTowerNameList_Kor.Add("增强军队战斗力");
		m_WizardTowerNameList_Kor.Add("增强军队防御力");
		m_WizardTowerNameList_Kor.Add("改良兵营");
		m_WizardTowerNameList_Kor.Add("改善拍卖制度");
	}

	private void Create_WizardTowerName_Eng()
	{
		m_WizardTowerNameList_Eng = new List<string>();
		m_WizardTowerNameList_Eng.Add("farm");
		m_WizardTowerNameList_Eng.Add("holy_tower");
		m_WizardTowerNameList_Eng.Add("army_attack");
		m_WizardTowerNameList_Eng.Add("army_defence");
		m_WizardTowerNameList_Eng.Add("barrack");
		m_WizardTowerNameList_Eng.Add("auction");
	}

	private void Create_WizardTowerMaxLevelList()
	{
		m_WizardTowerMaxLevelList = new List<int>();
		m_WizardTowerMaxLevelList.Add(51);
		m_WizardTowerMaxLevelList.Add(51);
		m_WizardTowerMaxLevelList.Add(51);
		m_WizardTowerMaxLevelList.Add(51);
		m_WizardTowerMaxLevelList.Add(51);
		m_WizardTowerMaxLevelList.Add(51);
	}

	private void Create_WizardTowerFileNameList()
	{
		m_WizardTowerFileNameList = new List<string>();
		m_WizardTowerFileNameList.Add("03_Town_research01");
		m_WizardTowerFileNameList.Add("03_Town_research02");
		m_WizardTowerFileNameList.Add("03_Town_research03");
		m_WizardTowerFileNameList.Add("03_Town_research04");
		m_WizardTowerFileNameList.Add("03_Town_research05");
		m_WizardTowerFileNameList.Add("03_Town_research06");
	}

	private void Set_WizardTowers()
	{
		if (m_CityWizardTowerList == null)
		{
			CreateWizardTowers();
		}
		else
		{
			UpdateWizardTowers();
		}
	}

	private void CreateWizardTowers()
	{
		Object original = Resources.Load("04_PagePrefab/City/ResearchTower");
		m_CityWizardTowerList = new List<ResearchTower>();
		mScrollHeight = 0f;
		for (int i = 0; i < 6; i++)
		{
			// A row whose prefab lacks ResearchTower gets the component added, so every list entry
			// is usable.
			GameObject instance = Object.Instantiate(original) as GameObject;
			ResearchTower researchTower = instance.GetComponent<ResearchTower>();
			if (researchTower == null)
			{
				researchTower = instance.AddComponent("ResearchTower") as ResearchTower;
			}
			researchTower.wiazrdTower = this;
			m_CityWizardTowerList.Add(researchTower);
			m_CityWizardTowerList[i].transform.parent = m_CityWizardTowers.transform;
			m_CityWizardTowerList[i].transform.localScale = new Vector3(1f, 1f, 1f);
			// Rows step down by 219 from y 249: row 0 at 249, row 5 at -846.
			m_CityWizardTowerList[i].transform.localPosition = new Vector3(3f, (float)(249 + i * -219), -30f);
			mScrollHeight += 219f;
			m_CityWizardTowerList[i].ResearchTowerNumber = i + 1;
			m_CityWizardTowerList[i].ResearchTowerName_Kor = m_WizardTowerNameList_Kor[i];
			m_CityWizardTowerList[i].ResearchTowerName_Eng = m_WizardTowerNameList_Eng[i];
			m_CityWizardTowerList[i].Current_CityNumber = m_Current_CityNumber;
			m_CityWizardTowerList[i].Current_ResearchTowerMaxLevel = m_WizardTowerMaxLevelList[i];
			m_CityWizardTowerList[i].ResearchTowerNameList_Eng = m_WizardTowerNameList_Eng;
			m_CityWizardTowerList[i].ResearchTowerFileName = m_WizardTowerFileNameList[i];
			// StartClass runs last, after every property it reads has been set.
			m_CityWizardTowerList[i].StartClass();
		}
	}

	private void UpdateWizardTowers()
	{
		// Refresh only resets names, city and the list; number, max level and file name keep the
		// values set at creation.
		for (int i = 0; i < 6; i++)
		{
			m_CityWizardTowerList[i].ResearchTowerName_Kor = m_WizardTowerNameList_Kor[i];
			m_CityWizardTowerList[i].ResearchTowerName_Eng = m_WizardTowerNameList_Eng[i];
			m_CityWizardTowerList[i].Current_CityNumber = m_Current_CityNumber;
			m_CityWizardTowerList[i].ResearchTowerNameList_Eng = m_WizardTowerNameList_Eng;
			m_CityWizardTowerList[i].StartClass();
		}
	}

	private void ClosePage()
	{
		// Hides the page and clears PageState only when closing was requested; buttons are
		// unlocked and the city name shown either way.
		if (PageCity.m_bCheckClosingPage)
		{
			base.gameObject.transform.position = m_EndPosition;
			base.gameObject.SetActiveRecursively(false);
			PageCity.PageState = null;
		}
		GM.SharedManager.isLockAllButtons = false;
		mCityObj.CityNameShow(true);
	}

	public void close()
	{
		close(true, true);
	}

	public void close(bool bCheck_UpdateNecessity, bool bCheckToGoPageCity)
	{
		if (bCheck_UpdateNecessity)
		{
			Update_PageData();
		}
		PageCity.m_bCheckClosingPage = true;
		GM.SharedManager.isLockAllButtons = true;
		if (bCheckToGoPageCity)
		{
			// Subtracts the scroller's elapsedY so the slide also undoes the current scroll
			// offset, then calls ClosePage on completion.
			iTween.MoveBy(base.gameObject, iTween.Hash("delay", 0, "y", HEIGHT(-640f) - mScroller.elapsedY, "easeType", "easeOutSine", "oncomplete", "ClosePage", "time", 0.4f));
		}
		else
		{
			ClosePage();
		}
	}

	public void Update_PageData()
	{
		PageCity pageCity = (PageCity)GMPage.Get("PageCity");
		pageCity.Update_CityPage();
	}
}
