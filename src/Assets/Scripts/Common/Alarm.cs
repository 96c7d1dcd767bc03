using UnityEngine;

// 남은 시간(초)을 프레임마다 줄이는 타이머. update() 는 보이는 초(setp)가 바뀌었을 때 true.
public class Alarm
{
	private float mTime;
	private int mLastSetp;

	public string tag;

	public float time
	{
		get { return mTime; }
		set
		{
			mTime = value < 0f ? 0f : value;
			mLastSetp = setp;
		}
	}

	public int setp
	{
		get { return Mathf.CeilToInt(mTime); }
	}

	public bool isRunning
	{
		get { return mTime > 0f; }
	}

	public bool update()
	{
		if (mTime <= 0f) return false;

		mTime -= Time.deltaTime;
		if (mTime <= 0f) mTime = 0f;

		if (setp != mLastSetp)
		{
			mLastSetp = setp;
			return true;
		}
		return false;
	}
}
