/*
 * Quest entry for an NPC: after InitMember it binds only slot 2 to the NPC button, sprite and
 * progress gauge, then calls InitButton.
 */
using UnityEngine;

public class QuestNPC : QuestType {

	void Awake () {
		
		InitMember();
		
		Buttons_Mob[2] = Util.FindComponent<tk2dButton>(this.gameObject, "01_NPCButton",false);
		Sprites_Mob[2] = Util.FindComponent<tk2dSprite>(this.gameObject, "01_NPCButton",false);
		Sliceds_Gage[2] = Util.FindComponent<tk2dSlicedSprite>(this.gameObject, "04_ProgresGage",false);
		InitButton();

	}
}
