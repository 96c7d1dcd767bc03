/*
 * Quest entry for a named mob: after InitMember it binds only slot 2 to the mob button, sprite and
 * HP gauge, then calls InitButton.
 */
using UnityEngine;

public class QuestNamed : QuestType {

	void Awake () {
		
		InitMember();
		
		Buttons_Mob[2] = Util.FindComponent<tk2dButton>(this.gameObject, "01_MobButton",false);
		Sprites_Mob[2] = Util.FindComponent<tk2dSprite>(this.gameObject, "01_MobButton",false);
		Sliceds_Gage[2] = Util.FindComponent<tk2dSlicedSprite>(this.gameObject, "04_HpGage",false);
		InitButton();

	}
}
