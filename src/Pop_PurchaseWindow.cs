/*
 * Two-button buy window. The caller fills the public strings and m_TargetObject. willAppear then
 * copies each string into its text mesh, points both buttons at the target, and enables each
 * button according to its cost. disappear clears the optional strings and resets the colors, so
 * the next caller starts from defaults.
 */
using UnityEngine;

// 금화/수정 중 하나로 사는 창. 부른 쪽이 문구와 가격, 두 버튼의 messageName 과 받을 오브젝트(m_TargetObject)를 정한다.
public class Pop_PurchaseWindow : PopManager
{
	public GameObject m_TargetObject;
	public tk2dButton m_Button_Gold;
	public tk2dButton m_Button_Crystal;

	public string m_Text_WindowTitle = string.Empty;
	public string m_Text_Explan = string.Empty;
	public string m_Text_GoldCost = "0";
	public string m_Text_CrystalCost = "0";
	public string m_Paycheck_Explanation_Gold = string.Empty;
	public string m_Paycheck_Explanation_Cryatal = string.Empty;
	public string m_Paycheck_Title_Cryatal;
	public string m_BuyGold_Message;
	public string GoldChangeText;

	private tk2dTextMesh Text_WindowTitle;
	private tk2dTextMesh Text_Explan;
	private tk2dTextMesh Text_GoldCost;
	private tk2dTextMesh Text_CrystalCost;
	private tk2dTextMesh Text_Explanation_Gold;
	private tk2dTextMesh Text_Explanation_Crystal;
	private tk2dTextMesh Text_Title_Crystal;
	private tk2dTextMesh Text_Title_Gold;

	void Awake()
	{
		Text_WindowTitle = FindComponent<tk2dTextMesh>("01_Text_WindowTitle");
		Text_Explan = FindComponent<tk2dTextMesh>("02_Text_Explan");
		m_Button_Gold = FindComponent<tk2dButton>("03_Button_Gold");
		Text_Title_Gold = FindComponent<tk2dTextMesh>("03_Button_Gold/Text_Title");
		Text_GoldCost = FindComponent<tk2dTextMesh>("03_Button_Gold/Text_Cost");
		Text_Explanation_Gold = FindComponent<tk2dTextMesh>("03_Button_Gold/Text_Explanation");
		m_Button_Crystal = FindComponent<tk2dButton>("04_Button_Crystal");
		Text_Title_Crystal = FindComponent<tk2dTextMesh>("04_Button_Crystal/Text_Title");
		Text_CrystalCost = FindComponent<tk2dTextMesh>("04_Button_Crystal/Text_Cost");
		Text_Explanation_Crystal = FindComponent<tk2dTextMesh>("04_Button_Crystal/Text_Explanation");
	}

	public override void willAppear()
	{
		Util.Text(Text_WindowTitle, m_Text_WindowTitle);
		Util.Text(Text_Explan, m_Text_Explan);
		Util.Text(Text_GoldCost, m_Text_GoldCost);
		Util.Text(Text_CrystalCost, m_Text_CrystalCost);
		Util.Text(Text_Explanation_Gold, m_Paycheck_Explanation_Gold);
		Util.Text(Text_Explanation_Crystal, m_Paycheck_Explanation_Cryatal);
		Util.Text(Text_Title_Crystal, string.IsNullOrEmpty(m_Paycheck_Title_Cryatal) ? "水晶" : m_Paycheck_Title_Cryatal);
		Util.Text(Text_Title_Gold, "金币");

		m_Button_Gold.targetObject = m_TargetObject;
		m_Button_Crystal.targetObject = m_TargetObject;
		// With no message set, the gold button keeps whatever messageName it already has.
		if (!string.IsNullOrEmpty(m_BuyGold_Message)) m_Button_Gold.messageName = m_BuyGold_Message;

		// 돈이 모자라면 누를 수 없다.
		m_Button_Gold.enabled = isEnoughGold(int.Parse(m_Text_GoldCost));
		// Both cost strings go through int.Parse, so each must hold a whole number; the default is
		// "0".
		m_Button_Crystal.enabled = isEnoughCrystal(int.Parse(m_Text_CrystalCost));
	}

	public override void disappear()
	{
		// Cleared here so that a later opening without them gets the 水晶 title and an unchanged
		// gold message.
		m_Paycheck_Title_Cryatal = null;
		m_BuyGold_Message = null;
		GoldChangeText = null;
		Text_WindowTitle.color = Color.white;
		Text_Explan.color = Color.white;
	}

	// 금화 버튼 제목을 GoldChangeText 로.
	public void Set_ChangeGoldText()
	{
		// willAppear writes 金币 into this title, so this call only takes effect after the window
		// appears; an empty GoldChangeText leaves the title as it is.
		if (!string.IsNullOrEmpty(GoldChangeText)) Util.Text(Text_Title_Gold, GoldChangeText);
	}

	public void WindowTextChangeAndExplanColorChange(Color color)
	{
		Text_Explan.color = color;
		// Setting the color alone does not rebuild a tk2d text mesh, so Commit applies it;
		// disappear sets the color back to white.
		Text_Explan.Commit();
	}
}
