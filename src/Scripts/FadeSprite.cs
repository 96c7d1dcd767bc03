using UnityEngine;

/// <summary>
/// Pulses alpha 0→1→0 with an iTween ping-pong loop. updateColor writes to whichever of tk2dSprite
/// and tk2dSlicedSprite is present.
/// </summary>
public class FadeSprite : MonoBehaviour
{
	public tk2dSlicedSprite slice_sprite;
	public tk2dSprite sprite;
	// 반복될 주기가 완료되는데 걸리는 시간
    public float m_FadeTime;

	// 지연 시간, 기본 값은 1.0
	public float m_DelayTime = 1.0f;
	
	// 어떤 방식이든 잠시 동안 멈출수 있음
	public bool isContinue = true;

	void Awake()
	{
		sprite = GetComponent<tk2dSprite>();
		slice_sprite = GetComponent<tk2dSlicedSprite>();
	}
	
	// 해당 fadeSpriteR 이 반복될지 아닐지에 대한 값을 넘겨도 되고 안해돼 됩니다.
	public bool StartFadeEvent( bool IsContinueFadeInOut, float input_fadeTime = 1.0f)
	{
		isContinue = true;
		// Writes sprite.color directly, so this method needs a tk2dSprite. StartSliceFadeEvent
		// needs a tk2dSlicedSprite.
		sprite.color = new Color(1,1,1,0);
		m_FadeTime = input_fadeTime;
		StartFadeInOut();
		
		// Returns the negation of the argument.
		return IsContinueFadeInOut ? false : true ;
	}
	
	// tk2dSlice_Sprite의 타입 fadeeffect를 역시 위와 동일하게 단 한줄의 명령으로 실행 종료 관리합니다.
	public bool StartSliceFadeEvent( bool IsContinueFadeInOut, float input_fadeTime = 1.0f)
	{
		isContinue = true;
		
		slice_sprite.color = new Color(1,1,1,0);
		m_FadeTime = input_fadeTime;
		StartFadeInOut();
		
		return IsContinueFadeInOut ? false : true ;
	}
	
	
	void StartFadeInOut()
	{
		// 0=>1=>0 으로 알파값을 변경
		Color from = new Color(1,1,1,0);
		Color to   = Color.white;
		
		if(isContinue == false)  return ; // isContinue가 false가 되면 반복되는 것을 중지
		
			// iTween calls "updateColor" by name, so renaming that method stops the fade without a
			// compile error.
			iTween.ValueTo(gameObject, iTween.Hash("from",from,"to",to,"onupdate","updateColor","time",m_FadeTime,"delay",0.0f,"looptype","pingPong"));
	}
	public bool EndFadeInOut( bool IsContinueFadeInOut)
	{
		isContinue = false;
		iTween.Stop(gameObject); // 반복 중지
		// After stopping, the sprite is set to full white so it does not remain at a partial
		// alpha.
		updateColor(Color.white);
		
		return IsContinueFadeInOut ? false : true ;
	}
	
	void updateColor(Color newValue)
	{
		if(sprite != null)
		{
			sprite.color = newValue;
		}
	
		if(slice_sprite != null )
		{
			slice_sprite.color = newValue;
		}
	}

	

}
