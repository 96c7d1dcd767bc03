using UnityEngine;
using System.Collections.Generic;

// 이름으로 팝업을 찾는다 : 처음 쓸 때 프리팹("05_PopPrefab/이름")을 만들고 같은 이름의 클래스를 붙여 둔다.
public class GMPop
{
	public const string PREFAB_PATH = "05_PopPrefab/";

	private static Dictionary<string, PopManager> sPops = new Dictionary<string, PopManager>();
	private static PopManager sHiddenByAlert;

	public static PopManager Get(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;

		PopManager pm = null;
		if (sPops.TryGetValue(name, out pm) && pm != null) return pm;

		pm = GMPage.Load(PREFAB_PATH + name, name) as PopManager;
		if (pm != null) sPops[name] = pm;
		return pm;
	}

	// 경고창이 뜨는 동안 지금 팝업을 감춘다.
	public static void HideCurPopUpFromAler()
	{
		PopManager pm = Get(GM.SharedManager.NowPopName);
		if (pm != null && pm.gameObject.activeSelf)
		{
			pm.gameObject.SetActive(false);
			sHiddenByAlert = pm;
		}
	}

	public static void ShowCurPopUpFromAler()
	{
		if (sHiddenByAlert != null)
		{
			sHiddenByAlert.gameObject.SetActive(true);
			sHiddenByAlert = null;
		}
	}
}
