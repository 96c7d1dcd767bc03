using UnityEngine;

// 버프(스킬 버프) 정보 창 : TableData "skill_buff" 의 이름, 아이콘, 설명, 지속 시간을 보여 준다.
// 부르는 쪽은 m_SkillID 를 넣고, 버프 아이콘을 누를 때 whatKindSkillBuffTimer 로 어느 버프의 남은 시간인지 알려 준다 :
//   "MyHeroBuffTime"    : 내 영웅의 동맹 버프 (ally_buff/.../내 이름/...)
//   "OtherHeroBuffTIme" : 다른(동맹) 영웅의 동맹 버프 (whoseSkillBuffTimer : 그 영웅의 이름)
//   "Normal"            : 내 영웅에 걸린 버프 목록 (buff/...)
//   그 밖(상점, 보상)    : 남은 시간 없이 버프의 지속 시간만.
public class PopSkillBuff : PopManager
{
	/// <summary>
	/// Each hero has three ally buff slots, 0 to 2, under ally_buff/id/&lt;hero
	/// name&gt;/&lt;slot&gt;.
	/// </summary>
	const int MAX_ALLYBUFFCOUNT = 3;
	const int MAX_BUFFCOUNT = 20;

	public static string whatKindSkillBuffTimer;
	public static string whoseSkillBuffTimer;

	public int m_SkillID;

	tk2dTextMesh m_Text_Title;
	tk2dSprite m_Sprite_Buff;
	tk2dTextMesh m_Text_BuffName;
	tk2dTextMesh m_Text_BuffTime;
	UILabel m_Label_BuffExplanation;

	Alarm m_RemainTime = new Alarm();

	void Awake()
	{
		m_Text_Title			= FindComponent<tk2dTextMesh>("03_Text_Title");
		m_Sprite_Buff			= FindComponent<tk2dSprite>("01_Sprite_Buff");
		m_Text_BuffName			= FindComponent<tk2dTextMesh>("02_Text_Buff_Name");
		m_Text_BuffTime			= FindComponent<tk2dTextMesh>("02_Text_Buff_Time");
		m_Label_BuffExplanation	= FindComponent<UILabel>("03_Label_Buff_Explanation");
	}

	void Update()
	{
		// The time text is redrawn only on frames where update() returns true.
		if(m_RemainTime.update())
		{
			Display_RemainTime();
		}//if
	}

	public override void willAppear()
	{
		string id = m_SkillID.ToString();

		string name		= TableData.select("skill_buff", id, "name");
		string desc		= TableData.select("skill_buff", id, "desc0");
		string fileName	= TableData.select("skill_buff", id, "filename");

		EventManager.Change_TextMesh(m_Text_Title, "BUFF信息");
		EventManager.Change_TextMesh(m_Text_BuffName, name);

		if(m_Sprite_Buff != null && !string.IsNullOrEmpty(fileName))
		{
			m_Sprite_Buff.spriteId = m_Sprite_Buff.GetSpriteIdByName(fileName);
		}//if

		if(m_Label_BuffExplanation != null)
		{
			m_Label_BuffExplanation.text = Util.SB("说明 : ", desc);
		}//if

		// A zero remaining time comes back for an unknown kind or when the buff id is not found.
		// Remaining time is shown only while the alarm runs; otherwise the table duration is
		// shown.
		m_RemainTime.time = Find_RemainTime();
		if(m_RemainTime.isRunning)
		{
			Display_RemainTime();
		}//if
		else
		{
			Display_Duration();
		}//else
	}

	public override void disappear()
	{
		// Clearing the time makes the next opening start again from Find_RemainTime.
		m_RemainTime.time = 0f;

		// 아이콘을 누를 때마다 다시 정해진다 : 상점, 보상처럼 정하지 않는 쪽에 남지 않도록.
		whatKindSkillBuffTimer = null;
		whoseSkillBuffTimer = null;
	}

	// 버프의 남은 시간(초). 찾지 못하면 0.
	float Find_RemainTime()
	{
		if(string.IsNullOrEmpty(whatKindSkillBuffTimer))
		{
			return 0f;
		}//if

		string id = m_SkillID.ToString();
		string myName = HeroData.select("name");

		switch(whatKindSkillBuffTimer)
		{
		case "MyHeroBuffTime":
			return Find_AllyBuffRemainTime(myName, id);
		// The key is matched exactly, capital letters included, so callers must set the same
		// spelling.
		case "OtherHeroBuffTIme":
			return Find_AllyBuffRemainTime(whoseSkillBuffTimer, id);
		case "Normal":
			// Scans at most 20 slots of the hero's own buff list. The first slot holding this id
			// wins.
			for(int i = 0; i < MAX_BUFFCOUNT; i++)
			{
				if(id.Equals(HeroData.select(Util.SB("buff/id/", i.ToString()))))
				{
					return HeroData.select_time(Util.SB("buff/remain_time/", i.ToString()));
				}//if
			}//for
			return 0f;
		}//switch

		// Other kinds, such as shop or reward, have no remaining time.
		return 0f;
	}

	float Find_AllyBuffRemainTime(string heroName, string id)
	{
		// Without a hero name no ally_buff path can be built.
		if(string.IsNullOrEmpty(heroName))
		{
			return 0f;
		}//if

		for(int i = 0; i < MAX_ALLYBUFFCOUNT; i++)
		{
			// For hero "A" in slot 1, this reads ally_buff/id/A/1 and then
			// ally_buff/remain_time/A/1.
			if(id.Equals(HeroData.select(Util.SB("ally_buff/id/", heroName, "/", i.ToString()))))
			{
				return HeroData.select_time(Util.SB("ally_buff/remain_time/", heroName, "/", i.ToString()));
			}//if
		}//for

		return 0f;
	}

	void Display_RemainTime()
	{
		EventManager.Change_TextMesh(m_Text_BuffTime, Util.SB("剩余时间 : ", Util.Time_hms(m_RemainTime.setp, true, true, false)));
	}

	void Display_Duration()
	{
		string duration = TableData.select("skill_buff", m_SkillID.ToString(), "duration");

		float seconds = 0f;
		// A missing or non-numeric duration leaves the time text empty.
		if(string.IsNullOrEmpty(duration) || !float.TryParse(duration, out seconds))
		{
			EventManager.Change_TextMesh(m_Text_BuffTime, string.Empty);
			return;
		}//if

		// A zero or negative duration is shown as instant.
		if(seconds <= 0f)
		{
			EventManager.Change_TextMesh(m_Text_BuffTime, "持续时间 : 立即");
			return;
		}//if

		EventManager.Change_TextMesh(m_Text_BuffTime, Util.SB("持续时间 : ", Util.Time_hms(seconds, true, true, false)));
	}

	public override void ok()
	{
		close();
	}

	public override void cancel()
	{
		close();
	}

	public override void close()
	{
		SoundManager.SoundPlay_ByName("button_Touch");
		gm.HidePopUp(true);
	}
}//class PopSkillBuff
