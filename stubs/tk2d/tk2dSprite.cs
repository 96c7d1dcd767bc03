// Stand-in for the tk2d asset package (2D Toolkit): sprites, sliced and animated sprites and
// their sprite collections. Nothing is drawn: a sprite keeps its sprite id, colour, scale and
// flips; a collection gives each sprite name a stable id the first time the name is asked for
// (the collections' images are not here) and keeps the name for the id.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
	static tk2dSpriteCollectionData sDefault;
	List<tk2dSpriteDefinition> mDefinitions = new List<tk2dSpriteDefinition>();

	// The collection of sprites that were given none (scene and prefab files are not here).
	internal static tk2dSpriteCollectionData Default
	{
		get
		{
			if (sDefault == null)
				sDefault = new GameObject("tk2dSpriteCollectionData", false) { mIsAsset = true }.AddComponent<tk2dSpriteCollectionData>();
			return sDefault;
		}
	}

	public int GetSpriteIdByName(string name)
	{
		name = name ?? "";
		int id = mDefinitions.FindIndex(d => d.name == name);
		if (id >= 0) return id;
		mDefinitions.Add(new tk2dSpriteDefinition { name = name });
		return mDefinitions.Count - 1;
	}
	internal tk2dSpriteDefinition Definition(int id) { return id >= 0 && id < mDefinitions.Count ? mDefinitions[id] : null; }
}

public class tk2dBaseSprite : MonoBehaviour
{
	// Each sprite's image counts as this many units square (the images are not here).
	const float ImageSize = 64f;

	tk2dSpriteCollectionData mCollection;
	public int spriteId;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	public tk2dSpriteCollectionData Collection
	{
		get { return mCollection == null ? tk2dSpriteCollectionData.Default : mCollection; }
		set { mCollection = value; }
	}
	// Host side as well: the name of the sprite shown.
	public tk2dSpriteDefinition CurrentSprite { get { return Collection.Definition(spriteId); } }

	public int GetSpriteIdByName(string name) { return Collection.GetSpriteIdByName(name); }
	public void SetSprite(int newSpriteId) { spriteId = newSpriteId; }
	public void SetSprite(string spriteName) { spriteId = GetSpriteIdByName(spriteName); }

	public bool FlipX
	{
		get { return scale.x < 0f; }
		set { scale.x = Mathf.Abs(scale.x) * (value ? -1f : 1f); }
	}
	public bool FlipY
	{
		get { return scale.y < 0f; }
		set { scale.y = Mathf.Abs(scale.y) * (value ? -1f : 1f); }
	}

	protected virtual Vector2 Size { get { return new Vector2(ImageSize, ImageSize); } }
	// Local bounds of the sprite's mesh, centred on the object.
	public Bounds GetBounds()
	{
		return new Bounds(Vector3.zero, new Vector3(Mathf.Abs(Size.x * scale.x), Mathf.Abs(Size.y * scale.y), 0f));
	}
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions = new Vector2(50f, 50f);
	protected override Vector2 Size { get { return dimensions; } }
}

public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);

	// Each clip counts as lasting this long (the clips are not here).
	const float ClipTime = 0.5f;
	static readonly List<string> sClips = new List<string>();

	public AnimationCompleteDelegate animationCompleteDelegate;
	string mClip;
	float mClipLeft;

	// Plays the named clip; when it ends, animationCompleteDelegate is called.
	public void Play(string name)
	{
		mClip = name ?? "";
		mClipLeft = ClipTime;
	}

	void Update()
	{
		if (mClip == null) return;
		mClipLeft -= Time.deltaTime;
		if (mClipLeft > 1e-4f) return;
		if (!sClips.Contains(mClip)) sClips.Add(mClip);
		int clipId = sClips.IndexOf(mClip);
		mClip = null;
		if (animationCompleteDelegate != null) animationCompleteDelegate(this, clipId);
	}
}
