using UnityEngine;

// 남은 시간(초)의 타이머 : 게임 시간(Time.time)으로 줄어든다. update() 는 보이는 초(setp)가 바뀌었을 때 true
// (매 프레임 부르든 1 초마다 부르든). time 은 밀리초까지 : 프레임 합의 float 오차 없이 ("50", "50.000004" 가 아니라).
public class Alarm
{
	private float mEnd;
	private int mLastSetp;

	public string tag;

	public float time
	{
		get { return Mathf.Round(Remain * 1000f) / 1000f; }
		set
		{
			mEnd = Time.time + Mathf.Max(value, 0f);
			mLastSetp = setp;
		}
	}

	public int setp
	{
		get { return Mathf.CeilToInt(Remain); }
	}

	public bool isRunning
	{
		get { return Remain > 0f; }
	}

	private float Remain
	{
		get { return Mathf.Max(mEnd - Time.time, 0f); }
	}

	public bool update()
	{
		if (mLastSetp <= 0) return false;

		if (setp != mLastSetp)
		{
			mLastSetp = setp;
			return true;
		}
		return false;
	}
}
