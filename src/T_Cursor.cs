/*
 * Pulses this sprite with iTween, repeatedly fading it out while it grows. StartEffect caches the
 * sprite, sets alpha to 0 and starts a 0.1 s tween from alpha 0 to alpha 0, which only delays the
 * first pulse. Each tween sends its values to CursorColorChange. When a tween ends,
 * CursorColorChangeEnd starts a new one from full alpha to zero, so the pulse loops.
 */
using UnityEngine;

public class T_Cursor : MonoBehaviour {

	tk2dSprite mSprite ;

	void Start () {
	
	}

	void Update () {
	
	}

	public void StartEffect()
	{
		mSprite = this.gameObject.GetComponent<tk2dSprite>();
		Color color = mSprite.color;
		mSprite.color =new Color( color.r , color.g , color.b ,0f );

		color = mSprite.color;
		Color toColor = new Color( color.r , color.g , color.b ,0f );

		iTween.ValueTo( this.gameObject , iTween.Hash( "from" , color , 
		                                               "to" , toColor , 
		                                               "time" , 0.1f , 
		                                               "delay" , 0f , 
		                                               "onupdate" , "CursorColorChange", 
		                                               "oncomplete" , "CursorColorChangeEnd" ) );
	}

	void CursorColorChange( Color value )
	{
		if( mSprite != null )
			mSprite.color = value;

		float cc = value.a/1f;
		// Scale falls as alpha rises: alpha 1 gives 0.3, alpha 0.5 gives 0.65, alpha 0 gives 1.0.
		float ss = 0.3f+(0.7f-0.7f*cc);
		this.gameObject.transform.localScale =new Vector3( ss, ss, 1);

	}
	void CursorColorChangeEnd()
	{
		Color color = new Color( mSprite.color.r , mSprite.color.g  , mSprite.color.b,1f);

		Color toColor = new Color( color.r , color.g , color.b ,0f );

		iTween.ValueTo( this.gameObject , iTween.Hash( "from" , color , 
		                                               "to" , toColor , 
		                                               "time" , 1.2f , 
		                                               "delay" , 0.25f , 
		                                               "onupdate" , "CursorColorChange", 
		                                               "oncomplete" , "CursorColorChangeEnd" ) );

		// The scale is set to 1 here; once the next tween starts, its first update near alpha 1
		// shrinks it to about 0.3.
		this.gameObject.transform.localScale =new Vector3( 1, 1, 1);

	}
}
