// Stand-in for the Unity engine's drawing, sound and physics types. Nothing is drawn or played:
// each keeps the values the code sets and gives them back. Physics has no colliders to hit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Always gives a new shader in this stub, even for a name that no shader has; Unity gives
		/// null then.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset = Vector2.zero;
		public Vector2 mainTextureScale = Vector2.one;
		public int renderQueue;
		readonly Dictionary<string, object> mProps = new Dictionary<string, object>();
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		/// <summary>
		/// Copies only shader, colour, main texture and name in this stub; Unity's copy takes all
		/// of the source's properties.
		/// </summary>
		public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; name = source.name; }
		public void SetColor(string p, Color c) { if (p == "_Color") color = c; else mProps[p] = c; }
		public Color GetColor(string p) { object o; return p == "_Color" ? color : mProps.TryGetValue(p, out o) ? (Color)o : Color.white; }
		public void SetTexture(string p, Texture t) { if (p == "_MainTex") mainTexture = t; else mProps[p] = t; }
		public Texture GetTexture(string p) { object o; return p == "_MainTex" ? mainTexture : mProps.TryGetValue(p, out o) ? (Texture)o : null; }
		public void SetFloat(string p, float f) { mProps[p] = f; }
	}

	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public void Apply() { }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];
		public Bounds bounds;
		public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	public class Renderer : Component
	{
		Material mMaterial;
		public bool enabled = true;
		public Material sharedMaterial { get { return mMaterial; } set { mMaterial = value; } }
		public Material material
		{
			get { if (mMaterial == null) mMaterial = new Material(); return mMaterial; }
			set { mMaterial = value; }
		}
		/// <summary>
		/// Holds one material in this stub: the getter gives a one-item array and the setter keeps
		/// only the first, where Unity keeps every slot.
		/// </summary>
		public Material[] materials { get { return new[] { material }; } set { mMaterial = value.Length > 0 ? value[0] : null; } }
		public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
		/// <summary>
		/// A zero-size box at the position in this stub, unlike Unity, whose bounds enclose the
		/// drawn mesh.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}
	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
		public static Camera mainCamera { get { return main; } }
		public float farClipPlane = 1000f;
		public float nearClipPlane = 0.3f;
		public float orthographicSize = 5f;
		public bool orthographic;
		public float depth;
		public int cullingMask = -1;
		public Color backgroundColor = Color.black;
		public Rect rect = new Rect(0, 0, 1, 1);
		/// <summary>
		/// Gives the point back unchanged in this stub; Unity converts between screen and world
		/// space through the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
		public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(new Vector3(p.x, p.y, -1000f), Vector3.forward); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
	}

	public static class Physics
	{
		// Host side: the collider under the finger. Nothing is laid out or drawn here, so the host says
		// what the finger is on, as the screen would show it; a ray hits it where the ray starts.
		public static Collider Pointed { get; set; }

		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			if (Pointed == null || !Pointed.enabled || !Pointed.gameObject.activeInHierarchy) return false;
			hit.collider = Pointed;
			hit.point = new Vector3(ray.origin.x, ray.origin.y, Pointed.transform.position.z);
			return true;
		}
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray, out hit); }
		/// <summary>
		/// Distance and layer mask are ignored in this stub, unlike Unity, which limits the hit by
		/// both.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) { return Raycast(ray, out hit); }
		public static RaycastHit[] RaycastAll(Ray ray) { return new RaycastHit[0]; }
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Always 0 in this stub; Unity gives the clip's length in seconds.
		/// </summary>
		public float length { get { return 0f; } }
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public static class AudioListener
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public AudioRolloffMode rolloffMode;
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop or Pause in this stub; in Unity it turns false when a
		/// clip that does not loop ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Play(ulong delay) { Play(); }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		public AnimationClip clip;
		public bool isPlaying { get; private set; }
		public bool Play() { isPlaying = true; return true; }
		public bool Play(string animation) { isPlaying = true; return true; }
		public void Stop() { isPlaying = false; }
		public void Stop(string name) { isPlaying = false; }
		public bool IsPlaying(string name) { return isPlaying; }
	}
	public class AnimationClip : Object { }

	public class GUIText : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
	}

	public static class GUI
	{
		public static bool Button(Rect position, string text) { return false; }
		public static void Label(Rect position, string text) { }
		public static Color color = Color.white;
	}
}
