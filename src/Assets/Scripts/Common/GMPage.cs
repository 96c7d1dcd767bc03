using UnityEngine;
using System.Collections.Generic;

// 이름으로 페이지를 찾는다 : 처음 쓸 때 프리팹("04_PagePrefab/이름")을 만들고 같은 이름의 클래스를 붙여 둔다.
public class GMPage
{
	public const string PREFAB_PATH = "04_PagePrefab/";

	private static Dictionary<string, PageManager> sPages = new Dictionary<string, PageManager>();

	public static PageManager Get(string name, bool isCreate = true)
	{
		if (string.IsNullOrEmpty(name)) return null;

		PageManager pm = null;
		if (sPages.TryGetValue(name, out pm) && pm != null) return pm;
		if (!isCreate) return null;

		pm = Load(PREFAB_PATH + name, name) as PageManager;
		if (pm != null) sPages[name] = pm;
		return pm;
	}

	public static T Get<T>(string name) where T : PageManager
	{
		return Get(name) as T;
	}

	// 프리팹을 만들어 GM 아래 화면 밖에 두고, 클래스를 붙인다(Awake, 다음 프레임에 Start).
	public static Component Load(string path, string className)
	{
		Object prefab = Resources.Load(path);
		if (prefab == null) return null;

		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.transform.parent = GM.SharedManager.transform;
		go.transform.localScale = Vector3.one;

		Component c = go.GetComponent(className);
		if (c == null)
		{
			Object.Destroy(go);
			return null;
		}
		go.transform.position = GM.mPosFar;
		return c;
	}

	// 영웅을 새로 고를 때 : 페이지들의 명령 상태를 처음으로.
	public static void Init()
	{
		foreach (PageManager pm in sPages.Values)
		{
			if (pm == null) continue;
			pm.ci = "none";
			pm.PrePageName = null;
			pm.NextPageName = null;
		}
	}

	// 바가 없는 페이지는 화면 전체를 가린다.
	public static bool IsBlockAllScreen(PageManager pm)
	{
		return !pm.isShow_TopHeroProperity || !pm.isShow_BottomMenu;
	}

	// 뒤로 가기 스택에 넣을 페이지 : 게임 안(바가 있는) 페이지.
	public static bool IsPushPrePage(string name)
	{
		PageManager pm = Get(name, false);
		return pm != null && pm.isShow_BottomMenu;
	}
}
