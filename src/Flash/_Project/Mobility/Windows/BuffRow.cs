/*
 * Shows one purchasable buff loaded from the skill_buff table and toggles whether it is selected.
 * Each toggle is reported by row Index through a static delegate shared by all rows.
 */
using UnityEngine;

public class BuffRow : MonoBehaviour {
	
	public delegate void CommitDelegate(int index);
	public static CommitDelegate Delegate_Commit;
	
	tk2dSprite Sprite_Buff;
	tk2dTextMesh Text_Name;
	tk2dTextMesh Text_Crystal;
	tk2dTextMesh Text_Commit;
	UILabel Label_Dec;
	tk2dButton Button_Commit;
	
	public int CrystalCost=0;
	
	string mID;
	bool mIsCommit=false;
	public int Index=0;
	
	void Awake() {
		Sprite_Buff		= Util.FindComponent<tk2dSprite>( gameObject, "01_Sprite_Buff" );
		Text_Name		= Util.FindComponent<tk2dTextMesh>( gameObject, "02_Text_Name");
		Text_Crystal	= Util.FindComponent<tk2dTextMesh>( gameObject, "06_Text_Crystal");
		Text_Commit		= Util.FindComponent<tk2dTextMesh>( gameObject, "Text_Commit");
		Label_Dec		= Util.FindComponent<UILabel>( gameObject, "03_Label_Dec" );
		Button_Commit	= Util.FindComponent<tk2dButton>( gameObject, "05_Button_Commit" );
		Button_Commit.ButtonUpEvent	+= Button_Comit;
	}
	
	public bool IsCommit {
		set  { mIsCommit = value; 
			// Green marks a selected buff; an unselected one has a white label and a yellow name.
			// Both text meshes are committed again so the new colors are drawn.
			if(value){
				Text_Commit.color=Color.green;
				Text_Name.color = Color.green ;
			}
			else{
				Text_Commit.color=Color.white;
				Text_Name.color = Color.yellow ;
			}
			Text_Name.Commit();
			Text_Commit.Commit();
		}
		get { return mIsCommit; }
	}
	
	public string ID {
		set 
		{ 	
			// Only the first assignment loads data, and later ones are ignored. price_c must be
			// integer text for int.Parse, and its value becomes CrystalCost.
			if(mID == null)
			{
				mID = value;
				string filename 	= TableData.select("skill_buff",mID,"filename");			
				string Name 		= TableData.select("skill_buff",mID,"name");
				string dec  		= TableData.select("skill_buff",mID,"desc0");
				string CrystalC_str	= TableData.select("skill_buff",mID,"price_c");
				
				Util.Text(Text_Name,Name);
				Util.Text(Text_Crystal,"x "+CrystalC_str);
				Sprite_Buff.spriteId=Sprite_Buff.GetSpriteIdByName(filename);
				Label_Dec.text = dec;
				CrystalCost = int.Parse(CrystalC_str);
			}
		}
		get { return mID; }	
	}		
	
	
	void Button_Comit( tk2dButton sender ) {
		// The state flips before the delegate runs, so the handler reads the new IsCommit on the
		// row at Index.
		IsCommit = !mIsCommit;
		if( Delegate_Commit != null ) {
			Delegate_Commit( Index );
		}
	}
}
