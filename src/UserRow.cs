/*
 * Fills one member row with a name, a rank and up to three buff icons. The row's checked state is
 * saved in HeroData under a key built from Category and the name. Set Category before SetUserData,
 * because the key is built there and used to restore the saved check. Checkbox, buff and name taps
 * only forward to static delegates shared by all rows; a tap does not change the row's own check.
 */
using UnityEngine;

public class UserRow : MonoBehaviour {
	public delegate bool CheckBoxDelegate( int index );
	public static CheckBoxDelegate		Delegate_CheckBox;
	
	public delegate void BuffDelegate( string id );
	public static BuffDelegate			Delegate_Buff;
	
	public delegate void UserDelegate( string name );
	public static UserDelegate			Delegate_User;
	
	private GameObject			Text_Name	;
	private UILabel				Text_Name_Label;
	private tk2dTextMesh		Text_Rank;
	private GameObject			Obj_NoneBuff;
	private tk2dButton[]		Button_Buff = new tk2dButton[3];
	private tk2dSprite[]		Sprite_Buff = new tk2dSprite[3];
	
	private tk2dButton 			Button_CheckBox;
	private tk2dButton 			Button_User;
	
	private GameObject			Object_CheckMark;
	
	private string[] 			maBuff_ID = new string[3];
	
	
	public	int					Index		= 0;
	public  int					Category	= 0;
	public  bool				IsCheck		= true;
	
	private string				mCheckKey;
		
	void Awake() {
		Object_CheckMark	= Util.FindComponent<GameObject>( gameObject, "02_Sprite_CheckMark" );		
		Text_Name			= Util.FindComponent<GameObject>( gameObject, "01_Text_Name" );
		Text_Rank			= Util.FindComponent<tk2dTextMesh>( gameObject, "02_Text_Rank" );
		Obj_NoneBuff		= Util.FindComponent<GameObject>( gameObject, "04_Text_NoneBuff" );
		Button_CheckBox		= Util.FindComponent<tk2dButton>( gameObject, "01_Button_CheckBox" );
		Button_User			= Util.FindComponent<tk2dButton>( gameObject, "02_Button_User" );
		
		Button_Buff[0]		= Util.FindComponent<tk2dButton>( gameObject, "01_Button_AllanceBuff" );
		Button_Buff[1]		= Util.FindComponent<tk2dButton>( gameObject, "02_Button_AllanceBuff" );
		Button_Buff[2]		= Util.FindComponent<tk2dButton>( gameObject, "03_Button_AllanceBuff" );
		
		Sprite_Buff[0]	= Util.FindComponent<tk2dSprite>( gameObject, "01_Button_AllanceBuff" );
		Sprite_Buff[1]	= Util.FindComponent<tk2dSprite>( gameObject, "02_Button_AllanceBuff" );
		Sprite_Buff[2]	= Util.FindComponent<tk2dSprite>( gameObject, "03_Button_AllanceBuff" );
		
		Button_CheckBox.ButtonUpEvent	+= ButtonUp_CheckBox;
		Button_User.ButtonUpEvent 		+= ButtonUp_User;
		
		// Each buff button is tagged with its slot, so ButtonUp_Buff can map the sender back to
		// the matching maBuff_ID entry through StatusData.getButtonIndex.
		Button_Buff[0].tag=StatusData.BUTTON_+"0";
		Button_Buff[1].tag=StatusData.BUTTON_+"1";
		Button_Buff[2].tag=StatusData.BUTTON_+"2";
		
		// These handlers fire on press rather than on release.
		Button_Buff[0].ButtonDownEvent += ButtonUp_Buff;
		Button_Buff[1].ButtonDownEvent += ButtonUp_Buff;
		Button_Buff[2].ButtonDownEvent += ButtonUp_Buff;
				
		// mCheckKey is still null here, so this call only hides the mark and writes nothing to
		// HeroData.
		Check(false);
	}
	
	public  string Name {
		get { 
			return Text_Name_Label.text;
			}
	}
	
	// 랭킹, 유저 버프..
	public void SetUserData( params string[] arr ) {
		
		// arr holds the name, the rank and three buff ids in that order, so it needs at least five
		// entries. The label is looked up here, so Name and the saving branch of Check rely on
		// this call having run.
		Text_Name_Label	= Text_Name.GetComponent<UILabel>();
		
		Text_Name_Label.text = arr[0];
		Text_Name_Label.Commit();
		
		Util.Text( Text_Rank			, Util.SB("总排行 : ",arr[1]) );
		
		maBuff_ID[0] = arr[2];
		maBuff_ID[1] = arr[3];
		maBuff_ID[2] = arr[4];
		
		int count=0;
		
		for (int i=0; i<3; ++i)
		{
			// "0" marks an empty buff slot: its icon is hidden and counted, and when all three
			// slots are empty the no-buff text is shown.
			if (maBuff_ID[i].Equals("0"))
			{
				Sprite_Buff[i].gameObject.SetActiveRecursively(false);
				++count;
			}
			else
			{
				Sprite_Buff[i].gameObject.SetActiveRecursively(true);
			
				Sprite_Buff[i].spriteId = Sprite_Buff[i].GetSpriteIdByName( TableData.select( "skill_buff", maBuff_ID[i], "filename") );
			}
					
		}
		
		if (count==3)
		{
			Obj_NoneBuff.SetActiveRecursively(true);
		}
		else
		{
			Obj_NoneBuff.SetActiveRecursively(false);
		}
		
		// For example, Category 2 and name Alpha give the key user_is_check/2/Alpha. A stored 1
		// restores the check, and any other value clears it.
		mCheckKey = Util.SB( new string[] { "user_is_check/", Category.ToString(), "/", Text_Name_Label.text } );
		if( HeroData.select_int( mCheckKey ) == 1 ) {
			Check( true );	
		} else {
			Check( false );	
		}
	}	
	
	public  void Check() {
		Check( !IsCheck );
	}
	
	public void	Check( bool isCheck ) {
		IsCheck	= isCheck;
		Object_CheckMark.SetActiveRecursively(isCheck);
		
		// Only rows with a key and a non-empty name save the state, as "1" or "0". The restore in
		// SetUserData therefore writes the same value back.
		if( mCheckKey != null && Text_Name_Label.text != null && Text_Name_Label.text.Length > 0 ){
			if( IsCheck ) {
				HeroData.update( mCheckKey, "1" );
			}
			else {
				HeroData.update( mCheckKey, "0" );
			}
		}
	}
	
	void ButtonUp_CheckBox( tk2dButton sender ) {
		if( Delegate_CheckBox != null ) {
			// The handler's bool result is discarded here.
			Delegate_CheckBox( (int)Index );			
		}
	}
	
	void ButtonUp_Buff( tk2dButton sender ) {
		if( Delegate_Buff != null ) {
			Delegate_Buff( maBuff_ID[StatusData.getButtonIndex(sender)] );	
		}
	}
	void ButtonUp_User( tk2dButton sender ) {
		if( Delegate_User != null ) {
			Delegate_User( Text_Name_Label.text );	
		}
	}
	
}
