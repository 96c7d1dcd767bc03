/*
 * Lets callers read and set the text and colour of either a tk2dTextMesh, which is committed after
 * each set, or a UILabel, through one object.
 */
using UnityEngine;

// 글자를 가진 오브젝트(tk2dTextMesh, UILabel)를 하나로 다룬다.
public class TextClass
{
	public Object obj;

	public TextClass(Object textobj)
	{
		obj = textobj;
	}

	public string text
	{
		get
		{
			if (obj is tk2dTextMesh) return ((tk2dTextMesh)obj).text;
			if (obj is UILabel) return ((UILabel)obj).text;
			// Null or any other object reads as empty text, or white below, and ignores writes.
			return string.Empty;
		}
		set
		{
			if (obj is tk2dTextMesh) { ((tk2dTextMesh)obj).text = value; ((tk2dTextMesh)obj).Commit(); }
			else if (obj is UILabel) ((UILabel)obj).text = value;
		}
	}

	public Color color
	{
		get
		{
			if (obj is tk2dTextMesh) return ((tk2dTextMesh)obj).color;
			if (obj is UILabel) return ((UILabel)obj).color;
			return Color.white;
		}
		set
		{
			if (obj is tk2dTextMesh) { ((tk2dTextMesh)obj).color = value; ((tk2dTextMesh)obj).Commit(); }
			else if (obj is UILabel) ((UILabel)obj).color = value;
		}
	}
}
