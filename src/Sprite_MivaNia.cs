using UnityEngine;

public class Sprite_MivaNia : MonoBehaviour {
	public tk2dSprite sprite;
	// Use this for initialization
	void Start () {
		// Overwrites any sprite set in the Inspector with this object's own tk2dSprite.
		sprite = GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () {
		// pressed A
		if(Input.GetKeyDown(KeyCode.A)) {
			// set red
			sprite.color = Color.red;
		}
		// pressed D
		else if(Input.GetKeyDown(KeyCode.D)) {
			    // set blue
				sprite.color = Color.blue;
		}
	}
}
