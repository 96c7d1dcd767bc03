/*
 * Drives one row of a quantity picker for a unit type (set through ID) or a resource (set through
 * Resource), with an available Count. The player picks an amount with a slider, the MAX button or
 * a numeric keypad. Every input path writes mSlideCount and calls Commit, which clamps it, copies
 * it into mSelectCount and redraws the chosen number and the remaining amount. Set ID or Resource
 * before SelectCount, because InitSlider creates the slider there and Commit does nothing while
 * mID is null. Portrait taps go out through a static delegate shared by all rows.
 */
using UnityEngine;

public class ArmyRow : MonoBehaviour {
	public 	delegate 	void PortraitClickDelegate( string id );
	public 	static 		PortraitClickDelegate 		Delegate_PortraitClick;

	private tk2dSprite 	Sprite_Portrait;
	private tk2dSprite 	Sprite_Slider;
	private tk2dSprite  Sprite_Portrait_Deco;
	
	private GameObject 	Img_InputBox_L;
	private GameObject 	Img_InputBox_R;
	
	private UILabel 	Label_Name;
	private tk2dTextMesh 	Text_Start_Number;
	private tk2dTextMesh 	Text_Max;
	
	private tk2dButton 	Button_Max;
	private tk2dButton 	Button_Portrait;	
	private tk2dButton 	Button_Slider;
	
	private tk2dButton 	mInputNum;
				
	private string 		mID;
	private string		mName;
	
	private long 		mCount;
	private long 		mSelectCount;
	private long		mSlideCount;
	
	public 	int 		Index		= 0;
	private Slider 		mSlider;
	
	public 	delegate void PadEndCall();
	public 	static PadEndCall Delegate_PadEnd;
	
	private EpicKeyPadController epicKeyPadController = new EpicKeyPadController();
	
	static readonly float LIMIT_WIDTH = 255.0f;	
	static readonly Vector3 sButtonInitPos = new Vector3( -5.0f, -5.0f, -10.0f );
	
	void Awake() {		
		Sprite_Portrait			= Util.FindComponent<tk2dSprite>( gameObject, "00_Sprite_Portrait" );
		Sprite_Slider			= Util.FindComponent<tk2dSprite>( gameObject, "Sprite_Slider" );
		Sprite_Portrait_Deco	= Util.FindComponent<tk2dSprite>( gameObject, "01_Button_Portrait" );
		Img_InputBox_L			= Util.FindComponent<GameObject>( gameObject, "01_Img_InputBox_L" );
		Img_InputBox_R			= Util.FindComponent<GameObject>( gameObject, "02_Img_InputBox_R" );
		
		Destroy( Img_InputBox_L );
		Destroy( Img_InputBox_R );
		
		Label_Name				= Util.FindComponent<UILabel>( gameObject, "02_Label_Name" );
		Text_Start_Number		= Util.FindComponent<tk2dTextMesh>( gameObject, "00_Text_Start_Number" );
		Text_Max				= Util.FindComponent<tk2dTextMesh>( gameObject, "Text_Max" );
		
		Button_Max				= Util.FindComponent<tk2dButton>( gameObject, "03_Button_Max" );
		Button_Portrait			= Util.FindComponent<tk2dButton>( gameObject, "01_Button_Portrait" );		
		Button_Slider			= Util.FindComponent<tk2dButton>( gameObject, "05_Button_Slider" );
		
		
		Button_Max.ButtonUpEvent		+= Button_Max_Up;	
		Button_Portrait.ButtonUpEvent	+= Button_Portrait_Up;
		
		mInputNum	= Util.FindComponent<tk2dButton>( gameObject, "05_Button_Start_Number" );			
		mInputNum.ButtonUpEvent		+= InputNumber;
	}
				
	void Update() {		
	}
	
	/// <summary>
	/// The numeric unit id becomes a string key into the army table, which supplies the portrait
	/// sprite name and the display name that Commit shows for unit rows.
	/// </summary>
	public int ID {
		set {
			mID 			= value.ToString();
			string filename = TableData.select("army",mID,"filename");	
			mName			= TableData.select("army",mID,"name");		
			
			Sprite_Portrait.spriteId	= Sprite_Portrait.GetSpriteIdByName( filename );
			
			
			InitSlider();
		}
	}
		
	public 	long SelectCount {
		get { 		
			return mSelectCount; 
		}
		set {
			// Converts the requested amount to a slider ratio, capped at 1, or 0 when nothing is
			// available. It then passes the ratio through Delegate_TouchMoved, so the count is
			// derived again from the ratio and committed. With mCount 200 and value 50 the ratio
			// is 0.25 and 50 is committed; any value above 200 commits 200.
			float ratio = 0.0f;
			if( mCount > 0 ) {
				if( value > mCount ) {
					ratio = 1.0f;
				} else {
					ratio = (float)( (double)value / (double)mCount );
				}
			} else {
				ratio = 0.0f;
			}
			Delegate_TouchMoved( ratio );
			mSlider.SetRatio( ratio );
		}
	}
	
	public string Resource {
		set {
			// The slider is reset even when an id is already set; only the first assignment picks
			// the icon and name. Any id other than gold gets the mana stone icon, but Commit
			// treats only the exact ids gold and mana as resources.
			InitSlider();
			
			// resource init.
			
			if( mID != null ) {
				return;
			}
			
			mID = value;
			string icon = null;
			if( mID.Equals("gold") ) {
				icon = "01_Menuicon_Gold";
				mName = "金币";
			} else {
				icon = "01_Menuicon_Manastone";
				mName = "魔能";
			}
			
			// Resource rows drop the unit portrait and show their icon on the portrait button's
			// own sprite.
			Destroy( Sprite_Portrait );
			Sprite_Portrait_Deco.spriteId 	= Sprite_Portrait_Deco.GetSpriteIdByName( icon );
					
		}
	}
	
	public long Count {
		set	{
			mCount			= value;
			// -1 differs from the slide count of 0, so the next Commit always redraws the number
			// and the remaining amount, even when 0 is chosen.
			mSelectCount 	= -1;
			mSlideCount		= 0;			
					
			if( mCount == 0 ) {
				Sprite_Slider.color = Color.gray;
				Text_Max.color = Color.gray;
				Button_Max.enabled = false;
				Button_Slider.enabled = false;
			} else {
				Sprite_Slider.color = Color.white;
				Text_Max.color = Color.white;
				Button_Max.enabled = true;
				Button_Slider.enabled = true;
			}
			
			Text_Max.text = "MAX";
		}
	}
	
	public void Commit() {
		
		if( mID == null ) {
			return;	
		}
		
		// Commit works only when the slid amount differs from the committed one, so repeated calls
		// with the same value leave the labels alone.
		if( mSelectCount != mSlideCount ) {
			
			// -1 appears only as the reset marker from Count and is turned into 0; amounts above
			// mCount are capped at mCount.
			if( mSlideCount == -1 ) {
				mSlideCount = 0;	
			} else if ( mSlideCount > mCount ) {
				mSlideCount = mCount;
			}
			
			mSelectCount			= mSlideCount;
						
			long remain				= mCount - mSelectCount;			
			
							
			// Empty rows show the number in gray. With stock, resources keep a white number and
			// units get a red one, and the remaining amount is colored by id.
			if( mCount == 0 ) {		
				Text_Start_Number.color	= Color.gray;			
				if( mID.Equals("gold") ) {
					Label_Name.text			= Util.SB("[ffff00]", remain.ToString() );
				} else if( mID.Equals("mana") ) {
					Label_Name.text			= Util.SB("[00ffFF]", remain.ToString() );
				} else {
					Label_Name.text			= Util.SB("[aaaaaa]", mName, " : ", remain.ToString() );
				}
			} else {
				if( mID.Equals("gold") ) {		
					Text_Start_Number.color	= Color.white;			
					Label_Name.text			= Util.SB("[ffff00]", remain.ToString() );
				} else if( mID.Equals("mana") ) {		
					Text_Start_Number.color	= Color.white;			
					Label_Name.text			= Util.SB("[00ffFF]", remain.ToString() );
				} else {
					Text_Start_Number.color	= Color.red;
					Label_Name.text			= Util.SB( mName, " : [00ff00]", remain.ToString() );
				}
			}
			
			Util.Text( Text_Start_Number, mSelectCount.ToString() );
			
		}	
	}
			
	void InitSlider() {		
		// The Slider component is found or added once and wired to this row; later calls only run
		// Init again to reset it.
		if( mSlider == null ) {
			mSlider		= gameObject.GetComponent<Slider>();
			if( mSlider == null ) {
				mSlider		= ((Slider)gameObject.AddComponent("Slider") );	
			}
			mSlider.Button				= Button_Slider;
			mSlider.ButtonInitLocalPos	= sButtonInitPos;
			mSlider.Limit				= PageManager.WIDTH( LIMIT_WIDTH );
			mSlider.Delegate_TouchMoved	= Delegate_TouchMoved;
		}
		
		mSlider.Init();
	}	
	
	void Button_Max_Up( tk2dButton sender ) {
		
		mSlideCount 	= mCount;
		mSlider.Max();
		Commit();
	}
	
	public void Delegate_TouchMoved(float ratio){
		
		// Rounds to the nearest amount: mCount 7 at ratio 0.5 gives 3.5 + 0.5 = 4.
		mSlideCount	= (int)( mCount * ratio + 0.5f );
		Commit();
	}
	
	void Button_Portrait_Up( tk2dButton sender ) {
		if( Delegate_PortraitClick != null ) {
			Delegate_PortraitClick( mID );	
		}
	}
	
	void InputNumber(tk2dButton _sender)
	{
		// Rows with nothing available ignore keypad taps, like their disabled slider and MAX
		// button.
		if(mCount == 0)
			return;
		// The slider is zeroed before typing starts; the keypad then writes into Text_Start_Number
		// and caps input at mCount.
		mSlideCount = 0;
		mSlider.SetRatio(0f);
		epicKeyPadController.m_editInputData = Text_Start_Number;		
		epicKeyPadController.m_MaxAmount = (ulong)mCount;
		epicKeyPadController.CallKeyPad();
		
		// The update callback is attached to the shared keypad instance after it opens, so each
		// opening binds it to this row.
		EpicKeyPadController.epicKeyPad.IsInit = true;
		EpicKeyPadController.epicKeyPad.Delegate_UpdatePad = Delegate_UpdateKeyPad;
	}
		
	public void Delegate_UpdateKeyPad(ulong _value)
	{
		mSlideCount = (long)_value;
		if(mSlideCount == 0)
		{
			mSlider.SetRatio(0f);
		}
		else
		{
			// Keeps the slider in step with a typed value, for example 30 of 120 sets it to 0.25;
			// Commit still caps values above mCount.
			float ratio = (float)mSlideCount / (float)mCount;
		    mSlider.SetRatio( ratio );
		}
		Commit();
	}

}
