/*
 * Lays out one battle round: a round title above an attacker report and a defender report. Awake
 * finds both reports on named children and adds the component wherever it is missing.
 */
using UnityEngine;


[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Label")]
public class ReaderRound : MonoBehaviour
{
	public tk2dTextMesh Text_Round;
	
	public ReaderRoundReport ReportAttacker;
	public ReaderRoundReport ReportDefender;
	
	// ==============================================================================
	// Override.
	// ==============================================================================
	
	private void Awake()
	{
		Text_Round = Util.FindComponent<tk2dTextMesh>(gameObject, "00_Text_Round");
		
		ReportAttacker = Util.FindComponent<ReaderRoundReport>(gameObject, "02_Attack");
		if( ReportAttacker == null){
			ReportAttacker = 
				Util.FindComponent<GameObject>(gameObject, "02_Attack")
					.AddComponent("ReaderRoundReport") as ReaderRoundReport;
		}

		ReportDefender = Util.FindComponent<ReaderRoundReport>(gameObject, "03_Defence");
		
		if( ReportDefender == null){
			ReportDefender = 
				Util.FindComponent<GameObject>(gameObject, "03_Defence")
					.AddComponent("ReaderRoundReport") as ReaderRoundReport;
		}
	}
	
	// ==============================================================================
	// Property.
	// ==============================================================================
	
	public float Height{
		// Reading Height also moves the defender report below the attacker's height plus 10, so
		// read it only after both reports have parsed.
		get{
			ReportDefender.transform.localPosition =
				new Vector3(0, -ReportAttacker.Height - 10, 0); 

			float h_report =
				ReportAttacker.Height + ReportDefender.Height;

			// For example, attacker 100, defender 80 and a 20-unit title put the defender at y =
			// -110 and return 220.
			float h_line =
				Mathf.Abs(Text_Round.GetMeshDimensionsForString(Text_Round.text).y) * 2;


			return h_report + h_line;
		}
	}
}
