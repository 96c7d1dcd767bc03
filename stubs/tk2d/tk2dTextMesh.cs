// Stand-in for the tk2d asset package (2D Toolkit): tk2dTextMesh. Nothing is drawn: the text
// mesh keeps its text, colour and scale; Commit() has nothing to build.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	// The font is not here: a character counts as HalfWidth units wide (twice that outside
	// ASCII, as for the game's Chinese text) and a line as LineHeight units high.
	const float HalfWidth = 12f, LineHeight = 24f;

	public string text = "";
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	public void Commit() { }

	// Size of the mesh the string would make: width, and height downwards (negative).
	public Vector2 GetMeshDimensionsForString(string str)
	{
		string[] lines = (str ?? "").Split('\n');
		float width = 0f;
		foreach (string line in lines)
		{
			float w = 0f;
			foreach (char ch in line) w += ch < 128 ? HalfWidth : 2f * HalfWidth;
			width = Mathf.Max(width, w);
		}
		return new Vector2(width * scale.x, -lines.Length * LineHeight * scale.y);
	}
}
