using UnityEngine;

public class CallAnimation : MonoBehaviour {
	public string callAnimFunctionName;
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Unity calls this on click only if the object has a collider.
	/// </summary>
	void OnMouseDown()
	{
	}
}
