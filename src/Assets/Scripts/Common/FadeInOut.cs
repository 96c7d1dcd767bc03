using UnityEngine;

// GM 의 검은 화면 : 페이지를 바꿀 때 fadeTime 동안 나타나 GM.completeBlackLayerAppear,
// 다시 fadeTime 동안 사라져 GM.completeBlackLayerDisappear 를 부른다.
public class FadeInOut : MonoBehaviour
{
	public float fadeTime = 0.125f;

	private tk2dSprite mSprite;
	private float mElapsed;
	private int mStep;	// 0 : 멈춤, 1 : 나타나는 중, 2 : 사라지는 중

	void Awake()
	{
		mSprite = GetComponent<tk2dSprite>();
	}

	public void StartFadeInOut()
	{
		mElapsed = 0f;
		mStep = 1;
		SetAlpha(0f);
	}

	void Update()
	{
		if (mStep == 0) return;

		mElapsed += Time.deltaTime;
		float ratio = fadeTime > 0f ? Mathf.Clamp01(mElapsed / fadeTime) : 1f;

		if (mStep == 1)
		{
			SetAlpha(ratio);
			if (ratio >= 1f)
			{
				mStep = 2;
				mElapsed = 0f;
				GM.SharedManager.completeBlackLayerAppear();
			}
		}
		else
		{
			SetAlpha(1f - ratio);
			if (ratio >= 1f)
			{
				mStep = 0;
				GM.SharedManager.completeBlackLayerDisappear();
			}
		}
	}

	private void SetAlpha(float a)
	{
		if (mSprite == null) return;
		Color c = mSprite.color;
		c.a = a;
		mSprite.color = c;
	}
}
