using UnityEngine;

// 스크롤 영역을 비추는 카메라. viewArea 는 카메라가 보여 주는 영역.
public class CameraControl : MonoBehaviour
{
	public GameObject viewArea;

	public void Enable(bool isEnable)
	{
		if (camera != null) camera.enabled = isEnable;
	}
}
