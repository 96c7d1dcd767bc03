// Stand-in for the NGUI asset package: UIWidget, UILabel and UIPanel. Nothing is drawn: a
// widget keeps its colour and size, a label its text and font settings.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	protected int mWidth = 100, mHeight = 100;
	protected bool mSized;
	public Color color = Color.white;

	public virtual int width { get { return mWidth; } set { SetDimensions(value, mHeight); } }
	public virtual int height { get { return mHeight; } set { SetDimensions(mWidth, value); } }
	public void SetDimensions(int w, int h) { mWidth = w; mHeight = h; mSized = true; }

	// Left, bottom, right and top edges in local space; the widget hangs from its top left corner.
	public Vector4 drawingDimensions { get { return new Vector4(0f, -height, width, 0f); } }
}

public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 16;
	public int spacingY;

	public void Commit() { }

	// Until the code gives it a size, a label is as big as its text: the font is not here, so a
	// character counts as half the font size wide (the whole size outside ASCII) and a line as
	// the font size high.
	public override int width
	{
		get
		{
			if (mSized) return mWidth;
			int w = 0;
			foreach (string line in (text ?? "").Split('\n'))
			{
				int lw = 0;
				foreach (char ch in line) lw += ch < 128 ? fontSize / 2 : fontSize;
				w = Mathf.Max(w, lw);
			}
			return w;
		}
	}
	public override int height
	{
		get
		{
			if (mSized) return mHeight;
			int lines = (text ?? "").Split('\n').Length;
			return lines * fontSize + (lines - 1) * spacingY;
		}
	}
}

public class UIPanel : MonoBehaviour { }
