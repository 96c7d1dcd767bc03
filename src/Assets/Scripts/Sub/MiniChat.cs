/*
 * Shows incoming chat messages as a small ticker overlay, one at a time, using two label slots
 * that take turns. A lazily created singleton (Instance) is placed by ShowReady, started by
 * ShowStart and parked off screen by ShowEnd. While showing, Update polls HeroData every six
 * seconds for the newest chat id, picks the next stored message after the last shown id, saves
 * that id and calls Show, which formats the message and slides and fades it in. Per-slot timers
 * then slide and fade each message out, and the fade-out callback clears its text. Tapping the
 * icon opens the chat page unless the tutorial level gate blocks it.
 */
using System.Text;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 채팅 미니 알림 
/// </summary>
public class MiniChat : MonoBehaviour
{
	/// <summary>
	/// Seconds between polls in Update; each message also stays up for 1.8 times this (10.8 s)
	/// before fading out.
	/// </summary>
	readonly float SHOW_INTERVAL = 6f;
	private static MiniChat sMiniChat = null;
	public static MiniChat Instance
	{
		get
		{
			if( sMiniChat == null )
			{
				GameObject obj = ( Instantiate( Resources.Load( "04_PagePrefab/00_PmcWork/01_Chat/MiniChat" ) ) ) as GameObject;

				sMiniChat = ( MiniChat )obj.AddComponent( "MiniChat" );

				if( sMiniChat != null )
				{
					if( mPanelObj == null )
					{
						// The panel is found by name once and kept in a static field, so later
						// instances reuse it.
						mPanelObj = GameObject.Find( "00_PanelObj" );
					}

					Transform t = mPanelObj.transform;
					sMiniChat.transform.parent = t;
					sMiniChat.transform.localScale = new Vector3( 1f, 1f, 1f );
					sMiniChat.transform.localPosition = new Vector3( 320f, 480f, 1200f );
				}
			}

			return sMiniChat;
		}
	}

	float mElapsedTime;
	public bool mIsShow;
	/// <summary>
	/// Id of the last chat shown; -1 means it has not been read from HeroData yet, and 0 makes
	/// Update jump to the recent backlog.
	/// </summary>
	public int ShowLastId = -1;
	/// <summary>
	/// Highest chat id reported by HeroData; it only moves forward.
	/// </summary>
	public int LastId = -1;
	/// <summary>
	/// Slot (0 or 1) used by the latest Show; starting at 0, the first message goes to slot 1.
	/// </summary>
	public int mShowIndex;
	/// <summary>
	/// Number of slots whose timer is still running, so Update can skip the countdown loop when it
	/// is zero.
	/// </summary>
	int mRunTimerCount;

	/// <summary>
	/// 채팅과 페이드 컴포넌트
	/// </summary>
	UILabel[] maTextChat = new UILabel[ 2 ];
	ActionFade[] maFade = new ActionFade[ 2 ];
	float[] maTimer = new float[ 2 ];

	tk2dButton ChatIcon_ButtonArea;

	bool mIsTop;

	GM gm;
	static GameObject mPanelObj;

	/// <summary>
	/// 튜토리얼 매니져
	/// </summary>
	TutorialManager mTManager;

	void Awake()
	{
		ChatIcon_ButtonArea = Util.FindComponent<tk2dButton>( gameObject, "ChatIcon_ButtonArea" );
		ChatIcon_ButtonArea.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate( MoveToChat );

		maTextChat[ 0 ] = Util.FindComponent<UILabel>( gameObject, "Text_ChatText_1" );
		maTextChat[ 1 ] = Util.FindComponent<UILabel>( gameObject, "Text_ChatText_2" );

		maFade[ 0 ] = ( ActionFade )maTextChat[ 0 ].gameObject.AddComponent( "ActionFade" );
		maFade[ 1 ] = ( ActionFade )maTextChat[ 1 ].gameObject.AddComponent( "ActionFade" );

		maFade[ 0 ].Delegate_On = new ActionFade.CompleteDelegate( Delegate_On );
		maFade[ 0 ].Delegate_Out = new ActionFade.CompleteDelegate( Delegate_Off );
		maFade[ 1 ].Delegate_On = new ActionFade.CompleteDelegate( Delegate_On );
		maFade[ 1 ].Delegate_Out = new ActionFade.CompleteDelegate( Delegate_Off );

		for( int i = 0; i < 1; ++i )
		{
			maTextChat[ i ].transform.localPosition = new Vector3( 0, -2000, -40 );
			maTextChat[ i ].text = string.Empty;
			maTextChat[ i ].color = Color.white;
		}

		mTManager = GameObject.Find( "TutorialManager" ).GetComponent<TutorialManager>();
	}

	/// <summary>
	/// 채팅 표시 준비
	/// </summary>
	public void ShowReady( bool isTop = false )
	{
		// The top placement also makes Show slide messages down from above instead of up from
		// below.
		if( isTop )
		{
			transform.localPosition = new Vector3( 320f, 776f, 810f );
		}
		else
		{
			transform.localPosition = new Vector3( 320f, 475f, 1200f );
		}

		mIsTop = isTop;
	}

	/// <summary>
	/// 채팅 표시 시작
	/// </summary>
	public void ShowStart()
	{
		mIsShow = true;

		// The saved id is loaded only on the first start; a negative saved value becomes 0.
		if( ShowLastId == -1 )
		{
			ShowLastId = HeroData.select_int( "show_last_id" );

			if( ShowLastId < 0 )
				ShowLastId = 0;
		}
	}

	/// <summary>
	/// 채팅 표시 끝
	/// </summary>
	public void ShowEnd()
	{
		for( int i = 0; i < 2; ++i )
		{
			// Only slots with a running timer are stopped and snapped back to their rest position;
			// their timers are not cleared, so Update still fades them out later.
			if( maTimer[ i ] > 0 )
			{
				iTween itween = maTextChat[ i ].gameObject.GetComponent<iTween>();
				if( itween != null )
				{
					Destroy( itween );
				}

				// A second lookup removes one more iTween if two were attached.
				itween = maTextChat[ i ].gameObject.GetComponent<iTween>();
				if( itween != null )
				{
					Destroy( itween );
				}

				maTextChat[ i ].transform.localPosition = new Vector3( -265, -42, -60 );
			}
		}

		mIsShow = false;

		// Moves the whole widget off screen instead of disabling it.
		transform.localPosition = new Vector3( 3200, 4800, 1200 );
	}

	/// <summary>
	/// 표시
	/// </summary>
	void Show()
	{
		List<string> rows_msg = HeroData.select_list( "chat_list/" + ShowLastId.ToString() );
		if( rows_msg == null )
			return;

		// Switches between the two labels so a new message can enter while the previous one is
		// still fading out.
		if( ++mShowIndex > 1 )
		{
			mShowIndex = 0;
		}

		// Sign of the entry offset: with top placement the label starts 70 units above its rest y,
		// otherwise 70 below.
		int message_type_index = mIsTop ? -1 : 1;
		Color color = Color.white;

		string message = rows_msg[ 0 ];
		List<string> message_token = Util.Explude( message, "/" );
		// A first field containing '/' marks a game event: token 0 is shown as the sender and
		// token 1 picks the table and the suffix text; an unrecognized tag leaves both empty.
		if( message_token.Count > 1 )
		{
			StringBuilder sb = Util.CleanStrBuilder();

			message = message_token[ 0 ];
			string table_name = message_token[ 1 ];
			string kind = string.Empty;
			string kind_desc = string.Empty;

			//  구입 / 강화 / 뽑기 / 획득
			switch( table_name )
			{
				case "구입":	kind = "item"; kind_desc = "购买"; break;
				case "강화":	kind = "item"; kind_desc = "强化成功"; break;
				case "겜블":	kind = "item"; kind_desc = "进行淘金"; break;
				case "획득":	kind = "item"; kind_desc = "从怪物身上获得"; break;
				case "영웅":	kind = "subhero"; kind_desc = "雇佣"; break;
			}

			// The first '/' token of the second field is the row id looked up in that table for
			// the name and the grade color.
			List<string> row = Util.Explude( rows_msg[ 1 ], "/" );
			string id = row[ 0 ];
			string name = TableData.select( kind, row[ 0 ], "name" );
			string grade = Util.GradeHexColor( TableData.select_int( kind, row[ 0 ], "grade" ) );

			// Builds, for example, a green bracketed sender, ' : ', the grade color tag, the
			// bracketed item name and the suffix.
			sb.Append( "[00ff00][" );
			sb.Append( message );
			sb.Append( "][-] : " );
			sb.Append( grade );
			sb.Append( "[" );
			sb.Append( name );
			sb.Append( "][-] " );
			sb.Append( kind_desc );

			maTextChat[ mShowIndex ].text = sb.ToString();

			color = Color.green;
		}
		else
		{
			maTextChat[ mShowIndex ].text = rows_msg[ 0 ] + " : " + rows_msg[ 1 ];
		}

		maTextChat[ mShowIndex ].color = new Color( 1f, 1f, 1f, 0f );
		// Places the label at rest first to read its world y, then offsets it so iTween can slide
		// it back to exactly that height over 2.8 s while it fades in.
		maTextChat[ mShowIndex ].transform.localPosition = new Vector3( -265, -42, -60 );

		float ypos = maTextChat[ mShowIndex ].transform.position.y;
		maTextChat[ mShowIndex ].transform.localPosition = new Vector3( -265, -70 * message_type_index, -60 );

		iTween.MoveTo( maTextChat[ mShowIndex ].gameObject, iTween.Hash(
			"y", ypos, "time", 2.8f
		));

		maFade[ mShowIndex ].In( 0.9f, 0.0f, color );

		// Starts the 10.8 s display timer that Update counts down.
		maTimer[ mShowIndex ] = SHOW_INTERVAL * 1.8f;
		++mRunTimerCount;
	}

	/// <summary>
	/// 업데이트
	/// </summary>
	void Update()
	{
		if( mIsShow )
		{
			mElapsedTime += Time.deltaTime;
			if( mElapsedTime >= SHOW_INTERVAL )
			{
				mElapsedTime = 0;

				int chat_last_id = HeroData.select_int( "last_chat_id" );
				if( chat_last_id > 0 )
				{
					// A zero or negative reply keeps the previous LastId.
					if( LastId == -1 || chat_last_id > LastId )
						LastId = chat_last_id;
				}

				// On the first run, or if the stored id is ahead of the newest one, only the last
				// 30 ids are replayed: LastId 100 sets ShowLastId to 70, so id 71 is next.
				if( ShowLastId > LastId || ShowLastId == 0 )
				{
					ShowLastId = LastId - 30;

					if( ShowLastId < 0 )
						ShowLastId = 0;
				}

				if( LastId > ShowLastId )
				{
					// Scans forward for the first id that has a stored message, skipping gaps; one
					// message at most is shown per poll.
					for( int i = ShowLastId + 1; i <= LastId; ++i )
					{
						string id = i.ToString();
						string rows_chat_path = "chat_list/" + id;		// 채팅 메세지
						string rows_time_path = "chat_time/" + id;		// 채팅 시간

						List<string> rows_chat = HeroData.select_list( rows_chat_path );
						if( rows_chat != null )
						{
							ShowLastId = i;							// 마지막으로 출력한 채팅의 ID
							HeroData.update( "show_last_id", ShowLastId.ToString() );

							Show();
							// Returning here also skips the timer countdown for this frame.
							return;
						}
					}

					// No stored message in the range, so everything up to LastId counts as shown.
					ShowLastId = LastId;
				}
			}
		}

		if( mRunTimerCount > 0 )
		{
			for( int i = 0; i < 2; ++i )
			{
				if( maTimer[ i ] > 0.0f )
				{
					maTimer[ i ] -= Time.deltaTime;

					if( maTimer[ i ] <= 0.0f )
					{
						maTimer[ i ] = 0.0f;

						--mRunTimerCount;

						// When a slot's timer runs out, its label drifts right and fades out over
						// one second; the fade-out callback then clears the text.
						if( !string.IsNullOrEmpty( maTextChat[ i ].text ) )
						{
							iTween.MoveBy( maTextChat[ i ].gameObject, iTween.Hash(
								"x", PageManager.WIDTH( 50 ), "time", 2f
							));

							maFade[ i ].Out( 1.0f, 0 );
						}
					}
				}
			}
		}
	}

	void Delegate_On( RGBAClass rgba )
	{

	}

	void Delegate_Off( RGBAClass rgba )
	{
		// Clears the faded-out label so the slot's empty text is skipped by the countdown's check.
		UILabel label = rgba.Obj as UILabel;

		label.text = string.Empty;
	}

	#region Events
	/// <summary>
	/// 채팅 페이지로 이동하기
	/// </summary>
	/// <param name="sender"></param>
	void MoveToChat( tk2dButton sender )
	{
		// Before the tutorial ends, characters below level 2 get an alert instead of the chat
		// page.
		if( !mTManager.mIsTutorialEnd )
		{
			if( HeroData.select_int( "level" ) < 2 )
			{
				GMPop.Get( "PopAlert" ).content = "尚未达到进入等级.";

				if( gm == null )
				{
					// GM is looked up once through the MainCamera tag and then cached.
					gm = GameObject.FindGameObjectWithTag( "MainCamera" ).GetComponent<GM>();
				}

				gm.ShowAlert( null, null );
				return;
			}
		}

		SoundManager.Play( "button_Touch", 0 );
		GM.SharedManager.MoveToPage( "PageChat", 0.25f );
	}
	#endregion

}
