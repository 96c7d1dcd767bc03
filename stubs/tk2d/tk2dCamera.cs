// Stand-in for the tk2d asset package (2D Toolkit): tk2dCamera and tk2dStaticSpriteBatcher.
// Nothing is drawn: the camera keeps its viewport settings.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	public tk2dCamera InheritConfig;
	public bool viewportClippingEnabled;
	public Vector4 viewportRegion = new Vector4(0f, 0f, 100f, 100f);
}

public class tk2dStaticSpriteBatcher : MonoBehaviour { }
