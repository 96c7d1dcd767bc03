/*
 * Quest entry with several monsters. It sets MAX_GAGE_SIZE to 108 before InitMember, then binds
 * each slot to children suffixed _1 through _MAX_MONSTER (count text, HP gauge, sprite and button)
 * before calling InitButton.
 */
using UnityEngine;

public class QuestNormal : QuestType {

	void Awake () {
		
		MAX_GAGE_SIZE = 108;
		InitMember();
		
		for (int i=0; i<MAX_MONSTER; ++i) {
			string label = (i+1).ToString();
			Textes_MobNum[i] = Util.FindComponent<tk2dTextMesh>(this.gameObject, "03_Text_MobNumber_"+label,false);
			Sliceds_Gage[i] =  Util.FindComponent<tk2dSlicedSprite>(this.gameObject, "05_HpGage_"+label,false);
			Sprites_Mob[i] = Util.FindComponent<tk2dSprite>(this.gameObject, "01_MobButton_"+label,false);
			Buttons_Mob[i] = Util.FindComponent<tk2dButton>(this.gameObject, "01_MobButton_"+label,false);
		}
		
		InitButton();

	}

}
