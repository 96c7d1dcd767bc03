/*
 * The type checks run in order UILabel, tk2dTextMesh, tk2dBaseSprite; any other object, or null,
 * reads as white and ignores writes.
 */
using UnityEngine;

// 색을 가진 글자/스프라이트(UILabel, tk2dTextMesh, tk2dBaseSprite)를 하나로 다룬다.
public class RGBAClass
{
	public Object Obj;

	public RGBAClass(Object obj)
	{
		Obj = obj;
	}

	public Color color
	{
		get
		{
			if (Obj is UILabel) return ((UILabel)Obj).color;
			if (Obj is tk2dTextMesh) return ((tk2dTextMesh)Obj).color;
			if (Obj is tk2dBaseSprite) return ((tk2dBaseSprite)Obj).color;
			return Color.white;
		}
		set
		{
			if (Obj is UILabel) ((UILabel)Obj).color = value;
			else if (Obj is tk2dTextMesh) { ((tk2dTextMesh)Obj).color = value; ((tk2dTextMesh)Obj).Commit(); }
			else if (Obj is tk2dBaseSprite) ((tk2dBaseSprite)Obj).color = value;
		}
	}
}
