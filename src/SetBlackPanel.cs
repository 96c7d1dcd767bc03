/*
 * Frames a target object with four panels found as children BlackPanel_1 to BlackPanel_4, leaving
 * a hole over the target. Awake collects the panels and calls ShowTutorial. ShowTutorial turns the
 * target into a rect with its top-left corner at x,y, then sizes and places the panels around it.
 */
using UnityEngine;

public class SetBlackPanel : MonoBehaviour {

	tk2dButton[] mTTButton;
	public GameObject TargerButton;
	
	void Awake ()
	{
		mTTButton = new tk2dButton[4];
		for ( int i = 0; i < 4; i++ )
		{
			mTTButton[i] = Util.FindComponent<tk2dButton>( gameObject , "BlackPanel_" + (i+1) , false );
		}

		ShowTutorial();
	}
	
	public void ShowTutorial()
	{		
		Rect rt = MakeBoundRect( TargerButton );
		SetFourBlackPanelScalePostion( rt );
	}
	
	public void SetFourBlackPanelScalePostion( Rect _rt )
	{
		Vector3 originScale = mTTButton[0].GetComponent<tk2dSprite>().GetBounds().size;
		Vector3 pos ;

		pos = mTTButton[1].gameObject.transform.localPosition;
		// Panels 1 and 3 are stretched so their width matches the rect, using panel 0's bounds as
		// the unit size: a 200-wide rect over a 100-wide sprite gives x scale 2.
		mTTButton[1].gameObject.transform.localScale =new Vector3( _rt.width / originScale.x , 1 , 1 );
		mTTButton[1].gameObject.transform.localPosition = new Vector3( _rt.x + _rt.width/2 , _rt.y + originScale.y/2 , pos.z );
		
		pos = mTTButton[3].gameObject.transform.localPosition;
		mTTButton[3].gameObject.transform.localScale =new Vector3( _rt.width / originScale.x , 1 , 1 );
		// Panel 3 is centred below the bottom edge (y - height), mirroring panel 1 above the top
		// edge.
		mTTButton[3].gameObject.transform.localPosition =new Vector3( _rt.x + _rt.width/2 , (_rt.y - _rt.height) - originScale.y/2 , pos.z );
		
		pos = mTTButton[2].gameObject.transform.localPosition;
		// Panels 2 and 0 keep their y and scale and move only in x, so their inner edges meet the
		// right and left sides of the rect.
		mTTButton[2].gameObject.transform.localPosition = new Vector3( _rt.x + _rt.width  + originScale.x /2 , pos.y, pos.z );
		
		pos = mTTButton[0].gameObject.transform.localPosition;
		mTTButton[0].gameObject.transform.localPosition = new Vector3( _rt.x - originScale.x /2 , pos.y, pos.z );
		
	}
	
	/// <summary>
	/// The target's localScale is used as its size, so this fits only a target one unit across when
	/// unscaled. Scale (100, 40) at (10, 0) gives x = -40, y = 20, width 100, height 40.
	/// </summary>
	Rect MakeBoundRect( GameObject _go )
	{
		float ox = _go.transform.localScale.x;
		float oy = _go.transform.localScale.y;
		Vector3 gp = _go.transform.localPosition;
		
		float sx = - (ox/2.0f);
		float sy = oy/2.0f;
		
		float rectW = ox;
		float rectH = oy;
		
		return new Rect (gp.x + sx, gp.y + sy, rectW, rectH);
	}	
}
