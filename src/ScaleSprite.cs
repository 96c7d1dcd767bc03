using UnityEngine;
//튜토리얼 팝업등에서 크기변환(Scale)을 이용하여 팝업을 보여주는 스크립트입니다.
public class ScaleSprite : MonoBehaviour {
	
	public tk2dSprite sprite;
	public tk2dSlicedSprite slice_sprite;
	public float m_ScaleTime;
	public float m_DelayTime = 1;
	public bool isContinue = true;
	void Awake()
	{
		sprite = GetComponent<tk2dSprite>();
		slice_sprite = GetComponent<tk2dSlicedSprite>();
	}

	//스프라이트 스케일 인-아웃.
	public bool StartScaleEvent(bool IsContinueScaleInOut, float input_ScaleTime = 1)
	{
		isContinue = true;
		m_ScaleTime = input_ScaleTime;
		StartScaleInOut();
		// Returns the opposite of the argument.
		return (IsContinueScaleInOut == true) ? false:true;//true일경우 스케일-인아웃 연속 실행.
	}
	
	//슬라이스 스프라이트 페이드 인-아웃.
	public bool StartSliceFadeEvent(bool IsContinueScaleInOut, float input_ScaleTime = 1)
	{
		isContinue = true;
		m_ScaleTime = input_ScaleTime;
		
		//슬라이스 스프라이트도 지금은 스케잌효과만 보여주도록 되어 있다.
		StartScaleInOut();
	
		return (IsContinueScaleInOut == true) ? false:true;//true일경우 스케일-인아웃 연속 실행.
	}
	
	//페이드 인-아웃보다는 고급자스럽게 메크로 인-아웃이 맛있다.
	void StartScaleInOut()
	{	
		// ScaleBy multiplies the current scale. pingPong swings between the current scale and x
		// 0.85, y 1.05 until EndScaleInOut stops it.
		float scale_x = 0.85f;
		float scale_y = 1.05f;
		
		if(!isContinue)
			return;
		
		//기준은 x에서 맞추었다 스케일은 카메라 오각도로 맞추자.
		iTween.ScaleBy(this.gameObject,iTween.Hash("x",scale_x,"y",scale_y,"time",m_ScaleTime,"delay",0f,"looptype","pingPong"));
	}
	
	//인-아웃을 종료하기 위해 들어오는 함수.
	public bool EndScaleInOut(bool IsContinueScaleInOut)
	{
		isContinue = false;
		// Stops every iTween on this object and leaves the scale wherever it was at that moment.
		iTween.Stop(this.gameObject);
		return (IsContinueScaleInOut == true) ? false:true;//true일경우 연속 종료.
	}
}
