/*
 * Shared panel with a city-name button and a combat-report button. Each button forwards its tap to
 * an instance delegate that the owner assigns. The CityName and LetterID setters and the two
 * Enable methods show or hide those buttons, so they can only be used after Awake has found the
 * components.
 */
using System;
using System.Collections.Generic;


using UnityEngine;

/// <summary>
/// 公用組建。顯示城市資訊、戰報
/// </summary>
public class ReaderCityDetail : MonoBehaviour
{
	// 戰報的Delegate
	public delegate void CombatDetailDelegate();
	/// <summary>
	/// The tap handlers fire this and play the touch sound only when it is assigned; a tap with no
	/// subscriber does nothing.
	/// </summary>
	public CombatDetailDelegate Delegate_CombatDetail;

	// 城市名稱的Delegate
	public delegate void CityNameDelegate();
	public CityNameDelegate Delegate_CityName;

	// ============以下是按鈕============
	private tk2dButton Button_CityName;

	private tk2dButton Button_Combat_Detail;
	// ============以上是按鈕============
	
	
	// ============以下是文字============
	private tk2dTextMesh Tex_CityName;
	// ============以上是文字============


	private void Awake()
	{
		// Appends "1" to "4" to the list that the field initializer has already created.
		MapCoordinate.Add("1");
		MapCoordinate.Add("2");
		MapCoordinate.Add("3");
		MapCoordinate.Add("4");
		
		// 說明文字
		Button_CityName = Util.FindComponent<tk2dButton>(gameObject, "01_Button_CityInfo");
		Button_Combat_Detail = Util.FindComponent<tk2dButton>(gameObject, "01_Button_Combat_Detail");

		// 城市名稱
		Tex_CityName = Util.FindComponent<tk2dTextMesh>(gameObject, "Tex_CityName");
	}
	
	// 按下"按鈕1"
	void ButtonUp_CityName()
	{
		if(Delegate_CityName != null)
		{
			Delegate_CityName.Invoke();
			SoundManager.Play("button_Touch");
		}
	}

	// 按下"按鈕2"
	void ButtonUp_CombatDetail()
	{
		if(Delegate_CombatDetail != null)
		{
			Delegate_CombatDetail.Invoke();
			SoundManager.Play("button_Touch");
		}
	}

	public string CityName{
		set{
			// Null or empty hides the whole button hierarchy and leaves the old text in place; any
			// other value shows the button and writes the name.
			if(String.IsNullOrEmpty(value)){
				Button_CityName.gameObject.SetActiveRecursively(false);
			}else{
				Button_CityName.gameObject.SetActiveRecursively(true);
				Util.Text(Tex_CityName, value);
			}
		}
	}

	private string mLetterID;
	
	public List<string> MapCoordinate = new List<string>();
	/// <summary>
	/// 信件編號。
	/// 如果信件編號為"0"，隱藏戰報按鈕
	/// </summary>
	public string LetterID{
		get{
			return mLetterID;
		}
		set{
			mLetterID = value;
			// Only the exact string "0" hides the report button; null or any other value shows it.
			if(value == "0"){
				Button_Combat_Detail.gameObject.SetActiveRecursively(false);
			}else{
				Button_Combat_Detail.gameObject.SetActiveRecursively(true);
			}
		}
	}
	
	
	
	/// <summary>
	/// 開啟或關閉戰報功能按鈕
	/// </summary>
	/// <param name="isEnable">If set to <c>true</c> enable combat detail.</param>
	public void EnableCombatDetail(bool isEnable){
		Button_Combat_Detail.gameObject.SetActiveRecursively(isEnable);
	}
	
	/// <summary>
	/// 開啟或關閉城市名稱按鈕
	/// </summary>
	/// <param name="isEnable">If set to <c>true</c> enable city name.</param>
	public void EnableCityName(bool isEnable){
		Button_CityName.gameObject.SetActiveRecursively(isEnable);
	}
	
	
	private void MovePage(int amount)
	{
		// The paging buttons only play the touch sound; amount is not used.
		SoundManager.Play("button_Touch");
	}
	
	private void ButtonUp_L(tk2dButton sender)
	{ MovePage(-1); }
	
	private void ButtonUp_LL(tk2dButton sender)
	{ MovePage(-10); }
	
	private void ButtonUp_R(tk2dButton sender)
	{ MovePage(+1); }
	
	private void ButtonUp_RR(tk2dButton sender)
	{ MovePage(+10); }
}
