/*
 * Handles the paging, select-all and delete controls of a letter list and forwards them through
 * instance delegates set by the owner. The four arrow buttons move by -10, -1, +1 and +10 pages.
 * The checkbox keeps its own state and reports the new value. Each forwarded tap plays the touch
 * sound after the delegate call, even when no delegate is set.
 */
using UnityEngine;

public class ReaderUserPanel : MonoBehaviour {
	public delegate void CheckAllBoxDelegate( bool isCheck );
	public CheckAllBoxDelegate			Delegate_CheckAllBox;
	public delegate void DeleteLetterDelegate();
	public DeleteLetterDelegate			Delegate_DeleteLetter;
	public delegate void MovePageDelegate( int pageAmount );
	public MovePageDelegate				Delegate_MovePage;
	
	private tk2dButton		Button_LL;
	private tk2dButton		Button_L;
	private tk2dButton		Button_R;
	private tk2dButton		Button_RR;
	private tk2dButton		Button_CheckBoxAll;
	private tk2dButton		Button_DeleteLetter;
	private tk2dSprite		Sprite_CheckV;
	public tk2dTextMesh		Text_PagePosition;
	
	private bool mIsCheck;
	
	void Awake() {
		Text_PagePosition	= Util.FindComponent< tk2dTextMesh >( gameObject , "04_\u0010Text_Page_Position" );
		Sprite_CheckV		= Util.FindComponent< tk2dSprite >( gameObject , "06_CheckV" );
		
		Button_LL			= Util.FindComponent< tk2dButton >( gameObject , "00_Button_<<" );
		Button_L			= Util.FindComponent< tk2dButton >( gameObject , "01_Button_<" );
		Button_R			= Util.FindComponent< tk2dButton >( gameObject , "02_Button_>" );		
		Button_RR			= Util.FindComponent< tk2dButton >( gameObject , "03_Button_>>" );
		Button_DeleteLetter	= Util.FindComponent< tk2dButton>( gameObject , "06_Delete_Letter");
		Button_CheckBoxAll	= Util.FindComponent< tk2dButton >( gameObject , "05_CheckBox" );
		
		Button_LL.ButtonUpEvent			+= ButtonUp_LL;
		Button_L.ButtonUpEvent			+= ButtonUp_L;	
		Button_R.ButtonUpEvent			+= ButtonUp_R;
		Button_RR.ButtonUpEvent			+= ButtonUp_RR;
		Button_DeleteLetter.ButtonUpEvent += ButtonUp_Delet_Letter;
		Button_CheckBoxAll.ButtonUpEvent+= ButtonUp_CheckBox;
				
		// The panel starts unchecked, with the check mark hidden.
		Init();
	}
	
	public void Init() {
		Check(false);		
	}
	
	
	/// <summary>
	/// Sets the checkbox state and its mark without calling Delegate_CheckAllBox, so the owner can
	/// reset or sync it without triggering its own handler.
	/// </summary>
	public void Check( bool isCheck ) {
		mIsCheck	= isCheck;
		Sprite_CheckV.gameObject.SetActiveRecursively(isCheck);
	}
	
	void ButtonUp_Delet_Letter(tk2dButton sender)
	{
		if( Delegate_DeleteLetter != null ) {
			Delegate_DeleteLetter();
		}
		SoundManager.Play("button_Touch", 0.0f);
	}
	void ButtonUp_CheckBox( tk2dButton sender ) {
		// The state is toggled before notifying, so the delegate receives the new state.
		Check( !mIsCheck );
		if( Delegate_CheckAllBox != null ) {
			Delegate_CheckAllBox( mIsCheck );
		}
		SoundManager.Play("button_Touch", 0.0f);
	}
	
	void MovePage( int amount ) {
		if( Delegate_MovePage != null ) {
			Delegate_MovePage( amount );
		}
		SoundManager.Play("button_Touch", 0.0f);
	}
	
	void ButtonUp_L( tk2dButton sender ) {
		MovePage( -1 );	
	}
	
	void ButtonUp_LL( tk2dButton sender ) {
		MovePage( -10 );	
	}
	
	void ButtonUp_R( tk2dButton sender ) {
		MovePage( 1 );	
	}
	
	void ButtonUp_RR( tk2dButton sender ) {
		MovePage( 10 );	
	}	
}
