/*
 * Generic alert with confirm and cancel buttons whose layout is set just before it shows. The
 * static flags IsAlignementLeft and IsRemoveCancelButton are read and cleared in willAppear. Each
 * flag therefore applies to one showing only and must be set right before the alert opens. The
 * background height follows whichever explanation label is shown, and disappear restores
 * delegates, confirm text and button colours.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Label")]
public class PopNormal : PopAlert
{
	private tk2dButton Button_Cancel;
	private tk2dButton Button_Close;
	private tk2dTextMesh Text_Confirm;
	private tk2dSprite Sprite_Button_Confirm;
	private tk2dSprite Sprite_Button_Cancel;
	private tk2dButton Button_Confirm;

	public static bool IsAlignementLeft = false;
	public static bool IsRemoveCancelButton = false;

	private UILabel Text_Explanation;
	private UILabel Label_Explanation_Alignment_Left;
	

	/// <summary>
	/// Runs the base Init before finding the child components by name.
	/// </summary>
	private void Awake()
	{
		Init();
		
		Button_Cancel 					= this.FindComponent<tk2dButton>("05_Button_Cancel");
		Button_Close  					= this.FindComponent<tk2dButton>("06_Button_Close");
		Text_Confirm 					= this.FindComponent<tk2dTextMesh>("Text_Confirm");
		Text_Explanation 				= this.FindComponent<UILabel>("02_Text_Explanation");
		Label_Explanation_Alignment_Left= this.FindComponent<UILabel>("04_Text_Explanation_Alignment_Left");
		Sprite_Button_Confirm			= this.FindComponent<tk2dSprite>("04_Button_Confirm");
		Sprite_Button_Cancel			= this.FindComponent<tk2dSprite>("05_Button_Cancel");
		Button_Confirm					= this.FindComponent<tk2dButton>("04_Button_Confirm");
	}

	public override void willAppear ()
	{
		UILabel label = null;
		// Left alignment copies the base label's text into the left-aligned label and hides the
		// base label; otherwise the base label shows and the left one hides. Either way the shown
		// label sits at y 15.
		if(IsAlignementLeft)
		{
			IsAlignementLeft = false;
			Label_Explanation_Alignment_Left.gameObject.SetActiveRecursively(true);
			Label_Explanation_Alignment_Left.text = Label_Explain.text;
			Util.LocalPosY (Label_Explanation_Alignment_Left.transform,15f);
			Label_Explain.gameObject.SetActiveRecursively(false);
			label = Label_Explanation_Alignment_Left;
		}
		else
		{
			Label_Explain.gameObject.SetActiveRecursively(true);
			Label_Explanation_Alignment_Left.gameObject.SetActiveRecursively(false);
			Util.LocalPosY (Label_Explain.transform,15f);
			label = Label_Explain;
		}

		// The extension is the label height plus 60, together with its half: a label 100 high
		// gives 160 and 80, which Set_SlicedDimensionY then uses.
		mExtendSlicedDimensionY = Util.LabelH (label) + 60f;
		mHalf_ExtendSlicedDimensionY = mExtendSlicedDimensionY/2f;
		Set_SlicedDimensionY();
		
		Util.LocalPosY(Text_Title.transform, TextTitle_PositionY);
		Util.LocalPosY(Button_Close.transform,TextTitle_PositionY+14f);
		Util.LocalPosY(Button_Confirm.transform,Buttons_PositionY);
		Util.LocalPosY(Button_Cancel.transform,Buttons_PositionY);
		// Without cancel, confirm moves to x 0; with both buttons, confirm sits at x 115.
		if(IsRemoveCancelButton)
		{
			IsRemoveCancelButton = false;
			Button_Cancel.gameObject.SetActiveRecursively(false);
			Util.LocalPosX(Button_Confirm.transform,0f);
		}
		else
		{
			Button_Cancel.gameObject.SetActiveRecursively(true);
			Util.LocalPosX(Button_Confirm.transform,115f);
		}
	}

	/// <summary>
	/// Changes only the label found as "02_Text_Explanation", not the labels willAppear lays out.
	/// </summary>
	public void SetFontSize(int fontsize)
	{
		Text_Explanation.fontSize = fontsize;
	}

	override public string confirm
	{
		get
		{
			return Text_Confirm.text;	
		}
		
		set
		{
			Util.Text(Text_Confirm, value);
		}
	}
	
	/// <summary>
	/// Clears both delegates, so the next showing has none until the caller assigns new ones.
	/// </summary>
	public override void disappear ()
	{
		cancel_delegate  = null;
		confirm_delegate = null;
		confirm = "确认";
		SetBlueButton();
		SetRedButtonCancel();
	}


	/// <summary>
	/// ci holds the colour last applied, so a repeat call for the same colour skips the sprite
	/// lookup; blue and green use a target scale of 1.03 and gray uses 1.0.
	/// </summary>
	public void SetBlueButton()
	{
		if(ci==null || ci!= "blue")
		{
			ci = "blue";
			Sprite_Button_Confirm.spriteId = Sprite_Button_Confirm.GetSpriteIdByName("01_Inven_perfrom02");
			Button_Confirm.targetScale = 1.03f;
		}
	}
	public void SetGreenButton()
	{
		if(ci==null || ci!= "green")
		{
			ci = "red";
			Sprite_Button_Confirm.spriteId = Sprite_Button_Confirm.GetSpriteIdByName("01_Inven_perfrom04"); 
			Button_Confirm.targetScale = 1.03f;
		}
	}
	
	public void SetGrayButton()
	{
		if(ci==null || ci!= "gray")
		{
			ci = "gray";
			Sprite_Button_Confirm.spriteId = Sprite_Button_Confirm.GetSpriteIdByName("01_Inven_perfrom05"); 
			Button_Confirm.targetScale = 1.0f;
		}
	}
	public void SetRedButtonCancel()
	{
		Sprite_Button_Cancel.spriteId = Sprite_Button_Cancel.GetSpriteIdByName("01_Inven_perfrom03");
	}

	public void SetBlueButtonCancel()
	{
		Sprite_Button_Cancel.spriteId = Sprite_Button_Cancel.GetSpriteIdByName("01_Inven_perfrom02");
	}
}
