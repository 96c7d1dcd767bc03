/*
 * A Unity row for one quest in a list. Awake finds its child texts, buttons and step-lamp sprites
 * by name and hooks up the button events. InitWithQuestID fills the texts from the quest table and
 * attaches a QuestType object that matches the quest's kind. These objects are pooled in static
 * stacks that every row shares, and the cache group must be set through GroupQuestTypeCache before
 * any object is pushed. Check_RemainTime starts a cooldown that Update counts down while
 * IsActivity is true, and attack and info presses pass the quest ID to the delegates.
 */
using UnityEngine;
using System.Collections;

public class QuestRow : MonoBehaviour
{
	/// <summary>
	/// ButtonUpEvent_Attack treats a false result as a failed attack and turns the button white
	/// again; this class never passes isTouchPressed, so it keeps its default.
	/// </summary>
	public delegate bool AttackButtonDelegate(int questid, bool isTouchPressed = false);
	public AttackButtonDelegate Delegate_Attack;
	public AttackButtonDelegate Delegate_Attack_Pressed;
	public IntValue_Delegate Delegate_QuestInfo;
	
	// Text
	tk2dTextMesh Text_Title;
	tk2dTextMesh Text_Level;
	tk2dTextMesh Text_Party_Num;
	
	public tk2dButton Btn_Attack;
	tk2dButton Btn_QuestInfo;
	
	tk2dSprite Sprite_Attack;
	tk2dTextMesh Text_Attack;
	tk2dTextMesh Text_RemainTime;

	GameObject Group_NoneStep_Sprites;

	/// <summary>
	/// Static fields are set up before instance field initializers run, so MAX_STEP_LAMP is already
	/// 5 here even though it is declared below.
	/// </summary>
	tk2dSprite[] Spts_StepLamp = new tk2dSprite[MAX_STEP_LAMP];
	/// <summary>
	/// Records whether each lamp sprite is currently pushed 100 units back, so Step moves a lamp
	/// only when its state changes and the offsets never pile up.
	/// </summary>
	bool[] mIsOn_StepLamp = new bool[MAX_STEP_LAMP];
	public static readonly int MAX_STEP_LAMP = 5;

	// サーバ返答時間からカウントする同作
	Alarm mRemainTime = new Alarm();
	// 非謄写テスト用のカウントダウン設定
	float testTime = 10;
	
	// ロードしたクエストの種類を保存
	QuestType mNowQuestType;

	// クエストが現在何ステップか保存
	int mNowStep;
	
	// オブジェクトプーリングを使用し、クエストタイプ別キャッシュリスト
	static Stack sCacheQuestNormal = new Stack();
	/// <summary>
	/// The three stacks are shared by all rows; PopQuestType and PushQuestType must map each kind
	/// string to the same stack.
	/// </summary>
	static Stack sCacheQuestNamed = new Stack();
	static Stack sCacheQuestNPC = new Stack();
	
	// クエストが表示されたときだけ動作
	public bool IsActivity = false;
	
	// クエスト種類別オブジェクトを保管する場所
	static GameObject sGroup_QuestTypeCache = null;
	
	public QuestType QuestType
	{ get{ return mNowQuestType; } }
	public GameObject m_QuestOutLine;
	public FadeSprite m_QuestOutLineFadeSprite;	
	
	public int NowStep
	{ get{ return mNowStep; } }

	
	public tk2dSprite AttackSprite
	{
		get { return Sprite_Attack; }
	}

    private void Awake()
	{
		Text_Title = Util.FindComponent<tk2dTextMesh>(gameObject, "02_Text_QuestName", false);
		Text_Level = Util.FindComponent<tk2dTextMesh>(gameObject, "05_Text_LimitLevel", false);
		Text_Party_Num = Util.FindComponent<tk2dTextMesh>(gameObject, "06_Text_LimitParty", false);
		Text_Attack = Util.FindComponent<tk2dTextMesh>(gameObject, "01_Text_Attack", false);
		Text_RemainTime = Util.FindComponent<tk2dTextMesh>(gameObject, "09_Text_RemainTime", false);
		Group_NoneStep_Sprites = Util.FindComponent<GameObject>(gameObject, "08_NoneSteps", false);
		
		Btn_Attack = Util.FindComponent<tk2dButton>(gameObject, "07_AttackButton", false);
		Btn_Attack.targetScale = 1.0f;
		Btn_Attack.ButtonUpEvent += ButtonUpEvent_Attack;
		Btn_Attack.ButtonDownEvent += ButtonDownEvent_Attack;
		Btn_Attack.buttonUpSprite = string.Empty;
		Btn_Attack.buttonDownSprite = string.Empty;
		Btn_Attack.buttonPressedSprite = string.Empty;
		Btn_Attack.buttonPressedSound = null;

		// This sprite sits on the attack button object, and its color doubles as the cooldown
		// indicator: gray while blocked, white when ready.
		Sprite_Attack = Util.FindComponent<tk2dSprite>(gameObject, "07_AttackButton", false);
		
		Btn_QuestInfo = Util.FindComponent<tk2dButton>(gameObject, "04_QuestInfo_Button", false);
		Btn_QuestInfo.targetScale = 1.0f;
		Btn_QuestInfo.ButtonUpEvent += ButtonUpEvent_QuestInfo;
		
		for(int i = 0; i < MAX_STEP_LAMP; ++i)
		{
			// Lamp objects are looked up as 03_Step_0 through 03_Step_4.
			Spts_StepLamp[i] = Util.FindComponent<tk2dSprite>(gameObject, $"03_Step_{i}", false);
			mIsOn_StepLamp[i] = true;
		}

		tk2dSprite questSpt = Util.FindComponent<tk2dSprite>(gameObject, "02_QuestOutLine", false);
		m_QuestOutLine = questSpt.gameObject;
		// The fade component is added to the row itself but drives the outline sprite.
		m_QuestOutLineFadeSprite = (FadeSprite)gameObject.AddComponent("FadeSprite");
		m_QuestOutLineFadeSprite.sprite = questSpt;
	}
	public tk2dSprite ButtonSprite
	{
		get { return Sprite_Attack;}
	}
	public static GameObject GroupQuestTypeCache
	{
		set { sGroup_QuestTypeCache = value; }
	}
	
	
	private void Update()
	{
		// 残り時間を表示する
		// サーバの返す残り時間から、カウントダウンを行う
		if(IsActivity && mRemainTime.update())
		{
			// At zero the stored remaining time is deleted and the z depths are swapped back
			// (steps group to -30, timer text to 200), which reverses what Check_RemainTime set;
			// then the button turns white and the unit's HP is refilled.
			if(mRemainTime.time <= 0)
			{
				HeroData.delete($"quest_remain_time/{mNowQuestType.QuestID}", false);
				
				Vector3 pos1 = Group_NoneStep_Sprites.transform.localPosition;
				Vector3 pos2 = Text_RemainTime.transform.localPosition;
				pos1.z =  -30;
				pos2.z = 200;
				Group_NoneStep_Sprites.transform.localPosition = pos1;
				Text_RemainTime.transform.localPosition = pos2;

				Sprite_Attack.color = Color.white;
				mNowQuestType.IsCooltime = false;
			

				mNowQuestType.FullHp(false);
				mNowQuestType.Update_Sprite_Color(true);
			}
			else
			{
				Text_RemainTime.text = Util.Time_hms(mRemainTime.time, false, false, false);
				Text_RemainTime.Commit();
			}
		}
	}
	
	
	/// <summary>
	/// Does nothing for IDs of 0 or below, or when the table has no kind for the ID. A row that
	/// already holds a unit of the same kind reuses it without going through the pool.
	/// </summary>
	public void InitWithQuestID(int questid)
	{
		if(questid > 0)
		{
			string questKind = TableData.select("quest", questid, "kind");
			if(questKind == null){ return; }
			// A change of kind returns the old unit to its pool before a matching one is taken.
			if(mNowQuestType != null && mNowQuestType.QuestKind.Equals(questKind) == false)
			{
				PushQuestType(mNowQuestType);
				mNowQuestType.ParentRow = null;
				mNowQuestType = null;
			}
			
			if(mNowQuestType == null)
			{
				mNowQuestType = PopQuestType(questKind);
				mNowQuestType.ParentRow = this;
			}

			if (mNowQuestType != null)
			{
				Vector3 pos = transform.position;
				// Places the unit 35 units along z from the row's world position.
				pos.z -= 35f;
				mNowQuestType.gameObject.transform.position = pos;
				mNowQuestType.InitWithQuestID(questid);
			}
			
			// 텍스트 정보
			string quest_title = TableData.select("quest", questid, "title");
			string level = TableData.select("quest", questid, "level");
			string party_num = TableData.select("quest", questid, "party_num");

			Util.Text(Text_Title, quest_title);
			Util.Text(Text_Level, $"等级 {level}");
			Util.Text(Text_Party_Num, $"骑士团 {party_num}");

			string spriteName = null;
			// One kind gets its own label and sprite, and every other kind shares the second pair;
			// the sprite changes only when Util.Text returns true.
			if(questKind.Equals("물건배달"))
			{
				if(Util.Text(Text_Attack, "执行") == true)
				{ spriteName = "01_QuestMission_perfrom03"; }
			}
			else
			{
				if(Util.Text(Text_Attack, "攻击") == true)
				{ spriteName = "01_QuestMission_perfrom02"; }
			}
			
			if(spriteName != null)
			{
				Sprite_Attack.spriteId = Sprite_Attack.GetSpriteIdByName(spriteName);
			}


		}
	}
	
	// 개발메뉴에서 사용
	// 남은 쿨타임 체크해서 UI 반영
	public void Check_RemainTime()
	{
		// Requires mNowQuestType to be set. A positive stored time switches the row to cooldown:
		// steps group to z 200, timer to -50, mob HP set to zero and all lamps off.
		float testRemainTime = HeroData.select_time($"quest_remain_time/{mNowQuestType.QuestID}", true, false);
		
		Vector3 posTime1 = Group_NoneStep_Sprites.transform.localPosition;		
		Vector3 posTime2 = Text_RemainTime.transform.localPosition;
		
		if(testRemainTime > 0)
		{
			posTime1.z = 200;
			posTime2.z = -50;
			
			mRemainTime.time = testRemainTime;
			Sprite_Attack.color = Color.gray;
			mNowQuestType.IsCooltime = true;
			
			mNowQuestType.SetMobHp( "0", "0", "0" );
			mNowQuestType.ComitMobHp(false);
			
			mNowQuestType.Update_Sprite_Color(false);
			
			Step("0");
		}
		else
		{
			posTime1.z =  -30;
			posTime2.z = 200;
			
			mRemainTime.time = 0f;
			Sprite_Attack.color = Color.white;
			mNowQuestType.IsCooltime = false;
			
			// mNowStep keeps the value from the last Step call; only at step 0 is the HP refilled,
			// otherwise the sprite color is only refreshed.
			if(mNowStep == 0)
			{
				mNowQuestType.FullHp(false);
				mNowQuestType.Update_Sprite_Color(true);
			}
			else
			{
				mNowQuestType.Update_Sprite_Color(false);
			}

		}
		
		Group_NoneStep_Sprites.transform.localPosition = posTime1;
		Text_RemainTime.transform.localPosition = posTime2;
	}
	
	public void InitButtonSpriteScale () {
		if( mNowQuestType != null ) {
			mNowQuestType.InitButtonSpriteScale();
		}
	}


	// 현재 퀘스트에서 사용할 QuestType 객체를 풀에서 가져옴
	// Pull : 캐시되어 있는 것 중 하나를 꺼낸다.  0이면 새로 만든다.
	QuestType PopQuestType(string newKind)
	{
		string className = null;
		QuestType questType = null;
		GameObject questGameObject = null;
		
		// Two kinds share the QuestNormal pool, one uses QuestNamed, and any other kind, including
		// unknown ones, falls to QuestNPC.
		if(newKind.Equals("보스전") || newKind.Equals("도시탈환"))
		{
			if(sCacheQuestNormal.Count > 0)
			{ questType = (QuestType)sCacheQuestNormal.Pop(); }
			
			className = "QuestNormal";
		}
		else if(newKind.Equals("네임드전"))
		{
			if(sCacheQuestNamed.Count > 0)
			{ questType = (QuestType)sCacheQuestNamed.Pop(); }
			
			className = "QuestNamed";
		}
		else
		{
			if(sCacheQuestNPC.Count > 0)
			{ questType = (QuestType)sCacheQuestNPC.Pop(); }
			
			className = "QuestNPC";
		}
		
		Util.Log(" [ QuestRow ].TryGetQuestType()  ClassName = ", className);
		
		if(questType == null)
		{
			// If the pool is empty, the prefab named after the class is loaded from Resources and
			// the component is added by that same name.
			questGameObject = (GameObject)GameObject.Instantiate( Resources.Load($"04_PagePrefab/00_PmcWork/QuestUnit/{className}") );
			questGameObject.AddComponent(className);
			questType = (QuestType)questGameObject.GetComponent(typeof(QuestType));
		}
		else
		{
			questGameObject = questType.gameObject;
		}
		
		if(questType == null)
		{ return null; }
		
		// Both reused and new objects are activated, parented to this row and reset to unit scale.
		questGameObject.SetActiveRecursively(true);
		questGameObject.transform.parent = transform;
		questGameObject.transform.localScale = new Vector3(1, 1, 1);
		
		return questType;
	}
	
	// 현재 퀘스트에서 사용하지 않는 새로 갱신될 퀘스트의 QuestType 객체를 풀에 넣음
	// Push : 캐시에 넣는다.
	void PushQuestType(QuestType questType)
	{
		string className = questType.QuestKind;
		if(className.Equals("보스전") || className.Equals("도시탈환"))
		{ sCacheQuestNormal.Push(questType); }
		else if(className.Equals("네임드전"))
		{ sCacheQuestNamed.Push(questType); }
		else
		{ sCacheQuestNPC.Push(questType); }
		
		// Parked units are moved away, placed under the shared cache group (which must not be
		// null) and deactivated until they are popped again.
		questType.gameObject.transform.position = new Vector3(1000, 0, 500);
		questType.gameObject.transform.parent = sGroup_QuestTypeCache.transform;
		questType.gameObject.SetActiveRecursively(false);
	}

	// 몇 단계인지 받아서 램프 켜기. 0단계면 모든 램프 끄기.
	public void Step(string stepStr)
	{
		// Throws on text that is not a number. Lamps below the step index are turned on: with "3",
		// lamps 0 to 2 move 100 units back and lamps 3 and 4 move forward. Any value of 5 or more
		// lights all lamps, and 0 or less turns them all off.
		mNowStep = int.Parse(stepStr);

		for(int i = 0; i < MAX_STEP_LAMP; ++i)
		{
			// 필요 단계 미만은 램프 켜기
			if(i < mNowStep)
			{
				if( mIsOn_StepLamp[i] == false )
				{
					mIsOn_StepLamp[i] = true;
					Spts_StepLamp[i].transform.Translate(Vector3.back * 100);
				}
			}
			// 필요 단계 이상은 램프 끄기
			else
			{
				if( mIsOn_StepLamp[i] == true )
				{
					mIsOn_StepLamp[i] = false;
					Spts_StepLamp[i].transform.Translate(Vector3.forward * 100);
				}
			}
		}
	}

	void ButtonDownEvent_Attack(tk2dButton sender)
	{
		// Turns gray at once on press; the pressed delegate is called only when no cooldown is
		// running.
		Sprite_Attack.color = Color.gray;

		if (Delegate_Attack_Pressed != null)
		{
			if (mRemainTime.isRunning == false)
			{ Delegate_Attack_Pressed(mNowQuestType.QuestID); }
		}
	}
	
	void ButtonUpEvent_Attack(tk2dButton sender)
	{
		if (Delegate_Attack != null)
		{
			if (mRemainTime.isRunning == false)
			{ 
				// ( Wait Network Response ) , Fail_returns false...
				if ( !Delegate_Attack(mNowQuestType.QuestID) ) {
					Sprite_Attack.color = Color.white;
				}
			}
			else
			{ 
				Sprite_Attack.color = Color.gray;
			}
		}
	}

	void ButtonUpEvent_QuestInfo(tk2dButton sender)
	{
		if(Delegate_QuestInfo != null)
		{
			Delegate_QuestInfo(mNowQuestType.QuestID);
		}
	}

	public void SetButtonColorWhite()
	{
		// Does nothing during cooldown, so the gray color set by Check_RemainTime stays.
		if(mNowQuestType.IsCooltime == false) {
			Sprite_Attack.color = Color.white;
		}		
	}
	
}
