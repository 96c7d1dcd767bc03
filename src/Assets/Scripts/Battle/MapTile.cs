/*
 * One clickable tile of a map grid. Type picks the terrain or castle sprite, and Relation picks an
 * alliance flag. A click reports IndexCol and IndexRow through a static delegate shared by all
 * tiles. Castle types 21 and 22 also start a looping bobbing animation on the peace mark.
 */
using UnityEngine;

public class MapTile : MonoBehaviour {
	
	public tk2dSprite Sprite_Map;
	tk2dSprite Sprite_Flag;
	tk2dSprite Sprite_Peace;
	public string SpriteName;
	
	public tk2dTextMesh	Text_Tag;
	public int Continent;
	public int Area;

	public int IndexCol = 0;
	public int IndexRow = 0;
	
	public string HeroID;
	
	int mRelation;
	int mType;
	
	public delegate void MapClickDelegate(int index_c,int index_r);
	public static MapClickDelegate Delegate_MapClick;
	
	/// <summary>
	/// Static, so each tile's Awake overwrites it; it ends up holding the last awakened tile's
	/// object.
	/// </summary>
	public static GameObject MapAni;
	
	bool mIsAction = false;
	iTween.LoopType looptype = iTween.LoopType.pingPong;
	iTween.EaseType easetype = iTween.EaseType.easeInSine;
	
	void Awake()
	{
		Sprite_Map = Util.FindComponent<tk2dSprite>(gameObject, "03_Sprite_MapTile");
		tk2dButton button = gameObject.GetComponent<tk2dButton>();
		button.ButtonUpEvent += ButtonUp;
		
		Sprite_Flag = Util.FindComponent<tk2dSprite>(gameObject, "00_Flag");
		MapAni = Util.FindComponent<GameObject>(gameObject, "01_PeaceMark");
		Sprite_Peace = Util.FindComponent<tk2dSprite>(gameObject, "01_PeaceMark");
		Text_Tag = Util.FindComponent<tk2dTextMesh>(gameObject, "02_\u0010Text_Tag");
	}
	
	void ButtonUp(tk2dButton sender)
	{
		if(Delegate_MapClick != null) Delegate_MapClick(IndexCol,IndexRow);
	}
	
	/// <summary>
	/// Values 23 to 27 show a flag, with 25 and 26 sharing one sprite. Any other value hides the
	/// flag. The value is stored either way.
	/// </summary>
	public int Relation
	{
		get { return mRelation; }
		set
		{
			string spriteName = null;
			switch(value)
			{
			case 23 : spriteName = "05_Map_Alliancemark_blue";  break;
			case 24 : spriteName = "05_Map_Alliancemark_red";   break;
			case 25 : spriteName = "05_Map_Alliancemark_violet";break;
			case 26 : spriteName = "05_Map_Alliancemark_violet";break;
			case 27 : spriteName = "05_Map_Alliancemark_gold";  break;
			}
			
			if (spriteName == null)
			{
				Sprite_Flag.gameObject.SetActiveRecursively(false);
			}
			else
			{
				Sprite_Flag.gameObject.SetActiveRecursively(true);
				Sprite_Flag.spriteId = Sprite_Flag.GetSpriteIdByName(spriteName);
			}
			
			mRelation = value;
		}
	}
	
	/// <summary>
	/// Unlisted types keep the current map sprite but still hide the peace mark. Types 21 and 22
	/// schedule the animation after a random delay of up to 0.4 seconds. mIsAction is only set
	/// here, so the animation is scheduled at most once per tile.
	/// </summary>
	public int Type
	{
		get { return mType; }
		set 
		{ 
			SpriteName = null;
			bool isSpritePeace = false;
			
			mType = value;
			switch(mType)
			{
			case   1 : SpriteName = "05_Map_Field";		  break;
			case   2 : SpriteName = "05_Map_Field";		  break;
			case   3 : SpriteName = "05_Map_Lake";		  break;
			
			case   4 : SpriteName = "05_Map_Lake";		  break;
			case   5 : SpriteName = "05_Map_Lake";		  break;
			case   6 : SpriteName = "05_Map_Lake";		  break;
			
			case   7 : SpriteName = "05_Map_Mountain";	  break;
			case   8 : SpriteName = "05_Map_Mountain";	  break;
			
			case  11 : SpriteName = "05_Map_Whitecastle"; break;
			case  12 : SpriteName = "05_Map_Blackcastle"; break;
			
			case  21 : isSpritePeace = true; SpriteName = "05_Map_Whitecastle"; break;
			
			case  22 : isSpritePeace = true; SpriteName = "05_Map_Blackcastle"; break;
			}
			
			if (SpriteName != null)
			{
				Sprite_Map.spriteId = Sprite_Map.GetSpriteIdByName(SpriteName);
			}
			Sprite_Peace.gameObject.SetActiveRecursively(isSpritePeace);
			if(isSpritePeace && mIsAction == false)
			{	
				mIsAction = true;
				Invoke("ActionSpritePeace",Util.RandRange( 0f, 0.4f ) );
			}
		}
	}
	
	void ActionSpritePeace()
	{
		// Ping-pongs the mark down by about 27 to 32 units over about 0.8 to 1.05 seconds, so
		// tiles move out of step with each other.
		iTween.MoveBy(Sprite_Peace.gameObject, iTween.Hash("time", 0.8f + Util.RandRange(0f,0.25f), "looptype", looptype, "easetype", easetype, "y", -32f + Util.RandRange(0f,5f) ));
	}
}
