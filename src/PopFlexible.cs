/*
 * Base for popups whose background stretches vertically: a subclass sets mExtendSlicedDimensionY,
 * then Set_SlicedDimensionY and the two position properties lay out the frame, title and buttons
 * from it.
 */
using UnityEngine;

public class PopFlexible : PopManager {

	protected tk2dSlicedSprite Sliced_Left;	
	protected tk2dSlicedSprite Sliced_Right;
	
	protected tk2dTextMesh Text_Title;
	protected tk2dButton cx;
	
	protected float mMinSlicedDimensionY;
	protected float mExtendSlicedDimensionY;
	
	protected float mHalf_ExtendSlicedDimensionY;
	

    void Awake()
	{
		Init();
	}

	protected	void Init()
	{
		Sliced_Left				= FindComponent<tk2dSlicedSprite>(	"01_BackGround_L"	);
		Sliced_Right			= FindComponent<tk2dSlicedSprite>(	"02_BackGround_R"	);
		Text_Title				= FindComponent<tk2dTextMesh>(		"03_Text_Title"		);
		cx						= FindComponent<tk2dButton>(		"04_Button_Confirm"	);
		
		// A subclass may raise this after Init, as PopItemInfo does.
		mMinSlicedDimensionY = 230;
	}
	
	protected	void Set_SlicedDimensionY()
	{
		// Height is the base plus the extension, e.g. 230 + 345 = 575; width is kept.
		Vector2 temp			= new Vector2( Sliced_Left.dimensions.x,mMinSlicedDimensionY + mExtendSlicedDimensionY);
		Sliced_Left.dimensions	= temp;
		Sliced_Right.dimensions	= temp;
	}
	
	protected float TextTitle_PositionY
	{
		get
		{
			// With a half extension of 172.5, the title sits at 235.5 and the buttons at -210.5.
			return mHalf_ExtendSlicedDimensionY + 63	;
		}
	}
	
	protected float Buttons_PositionY
	{
		get
		{
			return -(mHalf_ExtendSlicedDimensionY + 38);
		}
	}

	public override string title {
		set {
			Util.Text(Text_Title, value);
		}
		get {
			return Text_Title.text;
		}
	}
}
