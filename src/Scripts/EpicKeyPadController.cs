/*
 * Opens one keypad shared through a static field. The first call loads the PopKeyPad prefab from
 * Resources and parents it to the MainCamera-tagged camera. Each CallKeyPad clears the previous
 * delegate and passes in this controller's target text mesh and maximum before opening the keypad.
 */
using UnityEngine;

public class EpicKeyPadController {

	public static EpicKeyPad epicKeyPad;
	public tk2dTextMesh m_editInputData;
	public ulong m_MaxAmount;
	
	private GameObject m_KeyPad;
	private GameObject mainCamera;
	
	public void CallKeyPad()
	{
		this.Initialization_EpicKeyPad();
		
		epicKeyPad.Delegate_UpdatePad = null;
		epicKeyPad.m_TargetTextMesh = m_editInputData;
		epicKeyPad.m_MaxAmount = m_MaxAmount;
		
		epicKeyPad.CallKeyPad();
	}
	
	public void Initialization_EpicKeyPad()
	{
		if( epicKeyPad == null )
		{
			mainCamera = GameObject.FindGameObjectWithTag("MainCamera");

			Object obj = Resources.Load("05_PopPrefab/PopKeyPad");
			
			this.m_KeyPad = Object.Instantiate(obj) as GameObject;
			
			epicKeyPad = this.m_KeyPad.GetComponent<EpicKeyPad>();
			epicKeyPad.transform.parent = mainCamera.transform;
			epicKeyPad.transform.localScale = new Vector3(1.0f , 1.0f , 1.0f);
		}
	}
}
