using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Only holds references to a row's sprites, box and texts, set in the Inspector.
/// </summary>
public class T_RowBasic : MonoBehaviour {

	public tk2dSprite mBackBoard;
	public tk2dSprite mChar;
	public GameObject mButtonBox;
	public List<tk2dTextMesh> mTexts;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
