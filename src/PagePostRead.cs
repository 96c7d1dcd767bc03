/*
 * Shows one mail message whose key is the static ID. willAppear loads the cached summary list for
 * that ID from HeroData. It reads the type code at summary index 8 and has Parse_Content choose a
 * formatter that builds the body text and turns on the sub-panels the message needs: resources,
 * items, alliance buffs, city link and accept/reject. Button and panel callbacks either move to
 * another page or send a mail command through gm.URL. When a command is sent, ci is set to a tag
 * that success_Recv_Data later matches to update the screen and the cached summary. Callers set ID
 * and Category before the page shows, and willAppear prepares the scroller and camera before
 * appear turns them on.
 */
using UnityEngine;
using System.Net.Json;
using System.Collections.Generic;
using System.Text;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Label")]
public class PagePostRead : PageManager
{
	/// <summary>
	/// Label_Content holds the main body text. Label_Content_2 is a second label whose lines are
	/// padded to line up with it, and only the scouting and support reports fill it.
	/// </summary>
	UILabel Label_Title;
	UILabel Label_Content;
	UILabel Label_Content_2;
	
	UILabel Text_Sender_Name;
	UILabel Text_Date;
	UILabel Text_Sender;
	
	tk2dButton Button_Delete_Mail;
	tk2dButton Button_Ally_Name;
	tk2dButton Button_Enemy_Info;
	tk2dButton Button_Answer;
	
	UILabel Text_Ally_Name;
	UILabel Text_Enemy_Name;	
	tk2dSprite Sprite_UnderLine;

	/// <summary>
	/// Sub-panels are found or attached in Awake. Parse_Content hides every one of them, and each
	/// formatter then shows only the ones it uses.
	/// </summary>
	ReaderCityDetail mGroup_CityDetail = null;
	ReaderResource mGroup_Resource = null;	
	ReaderAllyBuffs mGroup_AllyBuffs = null;
	ReaderIsSummit mGroup_AllySumit = null;
	ReaderItem mGroup_Item = null;

	Scroller mScroller;

	GameObject Dumy_TouchArea;

	public CameraControl Camera_Control;
		
	/// <summary>
	/// Type code parsed from summary index 8 in willAppear; Parse_Content switches on it.
	/// </summary>
	int	mType2;
	
	/// <summary>
	/// Set by the calling page before this one appears. It builds the "mail_summary/" and
	/// "mail_content/" HeroData keys and the mail command strings. When it is null, willAppear
	/// returns right after resetting the camera, scroller and top text.
	/// </summary>
	public static string ID;
	public static string DetailID;
	/// <summary>
	/// A value of 5 gives the sent-mail view: the recipient at index 3 is shown instead of the
	/// sender, the delete button is hidden, and the read flag is not written.
	/// </summary>
	public static int Category;
	
	List<string>	mAlly_List;
	/// <summary>
	/// Cached summary for ID. Indexes used here: 0 title, 2 sender, 3 recipient, 4 date, 5 read
	/// flag, 7 linked letter id, 8 type code, 9 reward marker, where "0" means nothing is left to
	/// claim.
	/// </summary>
	List<string>	mSummary;

	bool 			mIsTestLoad = false;

	GameObject mTopText;

	/// <summary>
	/// Looks up the child objects by name, attaches the reader components they lack, wires the
	/// callbacks back to this page, and hides the scroll camera, scroller and top text until the
	/// page is shown.
	/// </summary>
	void Awake()
	{
		Label_Title	= FindComponent<UILabel>("01_Label_Title");		
		Label_Content = FindComponent<UILabel>("01_Label_Content");
		Label_Content_2 = FindComponent<UILabel>("02_Label_Content");
		// The content label is pinned to a fixed local position; willAppear later sizes the
		// scroller from this label's drawn height.
		Label_Content.transform.localPosition = new Vector3 ( -286.9109f, 237.938f, -1005.5626f );

		Label_Content.color 	= Color.white;
		Label_Content_2.color 	= Color.white;
		Label_Title.color		= new Color(0.06666667f, 0.4f, 0f, 1.0f);
		
		Text_Sender_Name = FindComponent<UILabel>("03_Text_Sender_Name");
		Text_Date = FindComponent<UILabel>("04_Text_Date");
		Text_Sender = FindComponent<UILabel>("02_Text_Sender");
				
		Button_Delete_Mail = FindComponent<tk2dButton>("03_Delete_Mail");
		Button_Ally_Name = FindComponent<tk2dButton>("04_Button_Ally_Name");
		Button_Enemy_Info = FindComponent<tk2dButton>("05_Button_Enemy_Info");
		Button_Answer = FindComponent<tk2dButton>("06_Button_Answer");
	
		Text_Ally_Name 	= FindComponent<UILabel>("Text_Ally_Name");
		Text_Enemy_Name = FindComponent<UILabel>("Text_Enemy_Name");
		Sprite_UnderLine = FindComponent<tk2dSprite>("00_Sprite_UnderLine");
		
		// If the child has no ReaderItem, one is added by name, so the callback assignment below
		// always has an instance to use; the same pattern repeats for each reader group.
		mGroup_Item = FindComponent<ReaderItem>("07_Resource_Item");
		if ( mGroup_Item == null )
			mGroup_Item = (ReaderItem)FindComponent<GameObject>("07_Resource_Item").AddComponent("ReaderItem");
		mGroup_Item.Delegate_GetItem = Delegate_GetItem;
					
		mGroup_Resource = FindComponent<ReaderResource> ( "06_Resource" );
		if ( mGroup_Resource == null )
			mGroup_Resource = (ReaderResource)FindComponent<GameObject>("06_Resource").AddComponent("ReaderResource");
		mGroup_Resource.Delegate_GetItem = Delegate_GetItem;
		
		mGroup_AllyBuffs = FindComponent<ReaderAllyBuffs> ( "08_Ally_Buffs" );
		if ( mGroup_AllyBuffs == null )
			mGroup_AllyBuffs = (ReaderAllyBuffs)FindComponent<GameObject>("08_Ally_Buffs").AddComponent("ReaderAllyBuffs");		
		// This is a static field on ReaderAllyBuffs, so it is shared by every instance of that
		// class rather than set on mGroup_AllyBuffs.
		ReaderAllyBuffs.DelegateBuffInfo = DelegateBuffInfo;
				
		mGroup_CityDetail = FindComponent<ReaderCityDetail> ( "05_City_Detail" );
		if ( mGroup_CityDetail == null )
			mGroup_CityDetail = (ReaderCityDetail)FindComponent<GameObject>("05_City_Detail").AddComponent("ReaderCityDetail");
		mGroup_CityDetail.Delegate_CombatDetail = Delegate_CombatDetail;
		mGroup_CityDetail.Delegate_CityName = Delegate_CityName;
			
		mGroup_AllySumit = FindComponent<ReaderIsSummit>("09_Is_Summit");
		if ( mGroup_AllySumit == null )
			mGroup_AllySumit = (ReaderIsSummit)FindComponent<GameObject>("09_Is_Summit").AddComponent("ReaderIsSummit");
		
		// The scroller is attached to the scene camera object and stays inactive until appear.
		mScroller = AddComponent<Scroller>("02_Camera_Scene");
		Dumy_TouchArea = FindComponent<GameObject>("97_Dumy_Scroll_TouchArea");
		Camera_Control = AddComponent<CameraControl>("07_Camera_Scroll");
		
		// The scroll camera stays off until appear turns it back on.
		Camera_Control.gameObject.SetActiveRecursively(false);
		
		Label_Content.text = string.Empty;
		mScroller.gameObject.SetActive(false);
		
		// The top text is hidden at load; willAppear shows it each time the page appears.
		if ( mTopText == null ) 
		{
			mTopText = FindComponent<GameObject>("01_Text");
			mTopText.gameObject.SetActive(false);
		}
	}		
	
	/// <summary>
	/// Called by the item and resource panels with the item number as a string; int.Parse throws if
	/// it is not numeric. The popup's blue button is pointed at this object's "URL_GetItem"
	/// message, so confirming the popup runs URL_GetItem.
	/// </summary>
	void Delegate_GetItem ( string item )
	{		
		PopItem_WeaponAmor_Default Pop_Up = (PopItem_WeaponAmor_Default)GMPop.Get("PopItem_WeaponAmor_Default");		
		Pop_Up.m_ItemNum = int.Parse(item);
		Pop_Up.State = "isSubdue";
		Pop_Up.Button_Blue.targetObject = gameObject;
		Pop_Up.Button_Blue.messageName = "URL_GetItem";
		gm.ShowPopUp ("PopItem_WeaponAmor_Default", false, null);		
		return;
	}

	void URL_GetItem ( )
	{
		// Sends the "mailG:" command for the current ID. When gm.URL accepts the request, ci
		// becomes "get_item" so that success_Recv_Data marks the reward as claimed.
		if ( gm.URL ( Util.Post ( "do","mail","cmd", Util.SB("mailG:",ID), "request", "inS")))
			ci	=	"get_item";				
	}
	
	/// <summary>
	/// Every navigation handler first disables Camera_Control so the scroll camera stops taking
	/// input during the page transition.
	/// </summary>
	private void MoveToLevelGate()
	{	
		Camera_Control.Enable ( false );		
		SoundManager.Play("button_Touch", 0.0f);
		gm.MoveToPage("PageLevelGate", 0.25f);
	}
	
	private void MoveToPostList()
	{
		Camera_Control.Enable ( false );
		SoundManager.Play("button_Touch", 0.0f);
		gm.MoveToBack();
	}
	
	/// <summary>
	/// Passes the ally name to PageHeroInfo and sets BackPageName, so leaving the hero page returns
	/// here.
	/// </summary>
	private void MoveTo_Ally_Summary ()
	{
		Camera_Control.Enable ( false );
		SoundManager.Play("button_Touch", 0.0f);
		((PageHeroInfo)GMPage.Get("PageHeroInfo", true)).HeroName = Text_Ally_Name.text;
		gm.BackPageName = "PagePostRead";
		gm.MoveToPage("PageHeroInfo", 0.25f);
	}

	private void MoveTo_Enemy_Summary () 
	{
		Camera_Control.Enable ( false );
		SoundManager.Play("button_Touch", 0.0f);
		((PageHeroInfo)GMPage.Get("PageHeroInfo", true)).HeroName = Text_Enemy_Name.text;
		gm.BackPageName = "PagePostRead";
		gm.MoveToPage("PageHeroInfo", 0.25f);
	}

	/// <summary>
	/// Does nothing when no ally name is shown. The reply title is "(Re)" followed by the summary
	/// title, so a title of "Hello" becomes "(Re)Hello".
	/// </summary>
	private void MoveTo_Answer ( )
	{						 		
		if ( !string.IsNullOrEmpty ( Text_Ally_Name.text ) ) 
		{
			Camera_Control.Enable ( false );
			SoundManager.Play("button_Touch", 0.0f);		
			PagePostWrite.ToHeroName = Text_Ally_Name.text;
			PagePostWrite.Title = Util.SB("(Re)", mSummary[0]);
			gm.MoveToPage("PagePostWrite", 0.25f);
		}
	}
			
	private void DeleteMail() 
	{
		PagePostList PList = (PagePostList)GMPage.Get("PagePostList", true);
				
		// The request part asks for the list page the user came from: for example, category 1 and
		// page 2 give "mailP-1-2". ci is set only when gm.URL accepts the request.
		if ( gm.URL(Util.Post ( "do","mail","cmd", Util.SB("mailDel:", ID), "request", Util.SB("mailP-", PList.SelectCatetory, "-", PList.NowPage))))
		{
			ci	=	"Request_Mail_Delete";
		}
		return;
	}
	//---------------------------------------------------------------------------------
	void Deletate_Commit ()
	{
		// A null form from the summit panel means no sound plays, no request is sent and ci is
		// left unchanged.
		WWWForm ret	= mGroup_AllySumit.GetPost("commit");
		if ( ret != null  )				
		{
			SoundManager.Play("button_Touch", 0.0f);
			if ( gm.URL ( ret ) )
	        	ci	=	"alliance_commit";
		}
	}
	//---------------------------------------------------------------------------------
	void Deletate_Reject ()
	{	
		// Same flow as the commit handler, using the "reject" form and the "alliance_reject" tag.
		WWWForm ret	= mGroup_AllySumit.GetPost("reject");
		if ( ret != null )
		{
			SoundManager.Play("button_Touch", 0.0f);
			if ( gm.URL ( ret ) )
	        	ci	=	"alliance_reject";
		}
	}
	//--------------------------------------------------------------------------------------
	void Deletate_Reward ( )
	{	

		// A reward marker of "0" at summary index 9 means the reward was already taken, so only an
		// alert is shown.
		if ( HeroData.select_list ( Util.SB("mail_summary/",ID), true )[9] == "0" ) 
      	{
      		gm.ShowAlert("该奖品已领取", null);
			return;
      	}
      	
		if ( gm.URL ( Util.Post("do","mail","cmd", Util.SB("mailReward:",ID), "request", Util.SB("ps:r2:", "mailT-", ID, ":mailN"))) )
		{
       		ci	=	"Deletate_Reward";
		}        	
		
		// These three calls run whether or not the reward request was sent.
		StatusData.IsTryPostTrue("PagePostRead");
		StatusData.IsTryPostTrue("PageParty");
		StatusData.IsTryPostTrue("PageInventory");        	
	}
	//----------------------------------------------------------------------------------
	void Delegate_CombatDetail ()
	{
		// A LetterID of "0" means the mail has no linked combat detail, so the tap is ignored.
		if ( !mGroup_CityDetail.LetterID.Equals("0") )
		{
			Camera_Control.Enable(false);
			PagePostReadDetail.ID		=	mGroup_CityDetail.LetterID;
			PagePostReadDetail.Date		=	Text_Date.text;	
			gm.MoveToPage("PagePostReadDetail", 0.25f);	
		}
	}

	//----------------------------------------------------------------------------------
	void Delegate_CityName ()
	{
		Camera_Control.Enable ( false );
		// MapCoordinate is filled by Parse_City in the order continent, region, zone_v, zone_h, so
		// zone_v becomes the column and zone_h the row. int.Parse throws if any part is not
		// numeric.
		PageMap.GoContinet  = int.Parse(mGroup_CityDetail.MapCoordinate[0]);
		PageMap.GoArea 		= int.Parse(mGroup_CityDetail.MapCoordinate[1]);
		PageMap.GoCol 		= int.Parse(mGroup_CityDetail.MapCoordinate[2]);
		PageMap.GoRow		= int.Parse(mGroup_CityDetail.MapCoordinate[3]);
		gm.MoveToPage("PageMap", 0.25f);	
	}
	//----------------------------------------------------------------------------------
	void DelegateBuffInfo ( string id )
	{		
		// The static popup fields are set before ShowPopUp so they are already in place when the
		// popup opens.
		PopRewardBuff.ID 		= id;
		PopRewardBuff.Title 	= "BUFF信息";
		PopRewardBuff.Ment		= "购买了以下同盟BUFF.";
		PopRewardBuff.Duration	= -1;
		gm.ShowPopUp ("PopRewardBuff", false, null);	
	}
	
	/// <summary>
	/// Matches ci against the tag of the request that just finished. Every branch except a
	/// confirmed reward ends by resetting ci to "none".
	/// </summary>
	public override void success_Recv_Data ( )
	{		
		if ( ci.Equals ( "Request_Mail_Delete") )
        {
        	// The post list drops the mail only when the server data holds a delete list. The page
        	// goes back in either case.
        	List<string> ret = HeroData.select_list("delete_mail_list", false);
        	if ( ret != null )
        	{
        		((PagePostList)GMPage.Get("PagePostList", true)).Delete_Mail_and_Summary ( );
			}        	
        	Camera_Control.Enable(false);
        	gm.MoveToBack();
        }
        else if ( ci.Equals("alliance_commit") )
        {        	        	        	
        	gm.ShowAlert (Util.SB("接受了[00ff00]",Text_Sender_Name.text,"[-]玩家的同盟请求."), null);        	        	
        	PagePostList.ResetSend();
        }
        else if ( ci.Equals("alliance_reject") )
        {
			// Unlike the accept branch, the rejection text is written straight into PopAlert's
			// content, and ShowAlert is then called with null text.
			PopManager pop = GMPop.Get("PopAlert");
			pop.content = Util.SB("拒绝了[00ff00]",Text_Sender_Name.text,"[-]玩家的同盟请求.");
        	gm.ShowAlert (null, null);
        	PagePostList.ResetSend();        	
        }
        else if ( ci.Equals ( "get_item") )
        {                        		
        	// The summary is changed only if it has a reward slot. Setting index 9 to "0" and
        	// saving it means a later willAppear treats the reward as claimed.
        	if ( mSummary.Count > 9  )
        	{
	        	gm.ShowAlert ( "获得了奖励道具", null );
        		mSummary[9] = "0";
        		mGroup_Resource.ItemID	= "0";
        		HeroData.update_list ( Util.SB("mail_summary/", ID), mSummary, true );
		   	}
        }
        else if ( ci.Equals("Deletate_Reward") )
        {
        	// The summary is re-read from HeroData. When the reward is now marked "0", the get
        	// button is removed, delete is shown, and the method returns early so ci keeps
        	// "Deletate_Reward" instead of being reset.
        	if ( HeroData.select_list ( Util.SB("mail_summary/",ID), true )[9] == "0" )
			{
				gm.ShowAlert("获得奖励", null);
				mGroup_Item.RemoveGetButton(true);
				Button_Delete_Mail.gameObject.SetActiveRecursively(true);
				ci	=	"Deletate_Reward";
				return;
			}
		}        
        ci	=	"none";
	}

	/// <summary>
	/// Resets the camera and scroller, then returns early if ID is null. Otherwise it loads the
	/// summary, fills the header by Category, builds the body, and sizes the scroller from the
	/// finished content label.
	/// </summary>
	public override void willAppear ()
	{			
		Camera_Control.camera.enabled = false;
		mScroller.gameObject.SetActive( false );		
		mTopText.gameObject.SetActive ( true );
	
		if ( ID == null )
		  return;
	
		Camera_Control.Enable ( false );
		Sprite_UnderLine.gameObject.SetActiveRecursively(false);
		
		string key = Util.SB("mail_summary/", ID);		
		// For example, an ID of "3" reads the list stored under "mail_summary/3".
		mSummary = HeroData.select_list ( key, true );		
		
		Label_Title.text = Util.SB("标题 : \n", mSummary[0]);
		Text_Date.color = Color.blue;
		Text_Date.text	= mSummary[4];
		
		string tmp = null;
		Text_Sender_Name.color = Color.blue;

		if ( Category == 5 ) // 보낸 메일에서 들어왔을때
		{
			Text_Sender.text 		= "收件用户 :";
			Text_Sender_Name.text  	= mSummary[3];
			tmp = mSummary[3];
			Button_Delete_Mail.gameObject.SetActiveRecursively(false);
		}
		else
		{
			Text_Sender.text 		= "发件人 :";
			Text_Sender_Name.text	= mSummary[2];				
		
			// A read flag of "0" marks unread mail; it is set to "1" and written back the first
			// time the mail is opened.
			if ( mSummary[5] == "0" )
			{
				mSummary[5] = "1";
				HeroData.update_list(key, mSummary, true);
			}
			
			// A reward is still pending when index 9 exists and is not "0". In that case the get
			// button is shown and delete is hidden; otherwise the reverse.
			if ( mSummary.Count > 9 && mSummary[ 9 ] != "0" )
			{
				mGroup_Item.RemoveGetButton(false);
				Button_Delete_Mail.gameObject.SetActiveRecursively(false);
			} 
			else
			{
				mGroup_Item.RemoveGetButton(true);
				Button_Delete_Mail.gameObject.SetActiveRecursively(true);
			}
		}
		
		// int.Parse on index 8 throws if the type code is not numeric.
		mGroup_CityDetail.LetterID 	= mSummary[ 7 ];
		mType2 = int.Parse ( mSummary [ 8 ] );
					
		// The body must be built before the scroller is sized, because the scroll height comes
		// from the label's drawn text.
		Label_Content.text	= Parse_Content ( );				

		Init_Camera_Scroll ( );
		
		// The drawn height is negated for the scroller, so a y of -800 gives DimensionY 800.
		mScroller.DimensionY = Label_Content.drawingDimensions.y * -1f;
		mScroller.Comit(); 
		mScroller.init();
		
		mAlly_List = HeroData.select_list(Util.SB("ally_list/",HeroData.select("name",false)), false);
		// tmp is set only in the sent-mail view, so the recipient replaces whatever ally name the
		// formatter chose.
		if ( tmp != null )
		{
			SetHeroName ( tmp, "ally" );
		}
	}
	
	/// <summary>
	/// Handles types 12 and 13. Accepting shows the sender in blue under the ally button. Rejecting
	/// shows the sender in red and puts them under the enemy button, unless the sender is the
	/// current hero.
	/// </summary>
	string Parse_Ally_Summit ( bool is_commit = true )
	{
		if ( mSummary[2].Equals("皇家骑士团") )
		{
			SetHeroName ( mSummary[2], "ally" );
		}
		
		if ( is_commit )
		{
			StringBuilder ret = Util.CleanStrBuilder();
			ret.Append ( "接受了");
			ret.Append ( "[0000FF]");
			ret.Append ( mSummary[2] );
			ret.Append("[-]玩家的同盟请求.");
			SetHeroName ( mSummary[2], "ally" );
			return ret.ToString();			
		}
		else
		{
			StringBuilder ret = Util.CleanStrBuilder();
			ret.Append ( "拒绝了");
			ret.Append ( "[FF0000]");
			ret.Append ( mSummary[2] );
			ret.Append("[-]玩家的同盟请求.");
			
			if ( !HeroData.select("name", false).Equals(mSummary[2]) )
				SetHeroName ( mSummary[2], "enemy" );
			
			return ret.ToString();
		}
	}
	
	
	/// <summary>
	/// Handles type 11. The accept/reject panel is shown only when the mail was not opened from
	/// sent mail.
	/// </summary>
	string Parse_Ally_Request ( )
	{
		StringBuilder ret = Util.CleanStrBuilder();
		
		ret.Append ( "[0000FF]");
		ret.Append ( mSummary[2] );
		ret.Append("[-]玩家向你提出了同盟邀请.\n\n是否接受同盟邀请?");
		
		if ( Category == 5 ) {
			mGroup_AllySumit.gameObject.SetActiveRecursively(false);
		}
		else {
			mGroup_AllySumit.gameObject.SetActiveRecursively(true);
		}
		
		mGroup_AllySumit.ID = ID;
		mGroup_AllySumit.Kind = "同盟邀请";
		
		SetHeroName ( mSummary[2], "ally" );
		
		return ret.ToString();
	}
	
	/// <summary>
	/// Content is split on "#": entry 0 is the target player, and entry 1 is the city as "/" parts
	/// with the name at index 4. For shared coordinates, entry 2 is the message text.
	/// </summary>
	string Parse_Request ( string kind, string type )
	{
		List<string> mail_content_list = Util.Explude ( HeroData.select(Util.SB("mail_content/",ID),true), "#" );
				
		if ( mail_content_list != null )
		{
			StringBuilder ret = Util.CleanStrBuilder();
			bool	visible = false;
			
			ret.Append("[116600][0000FF]");
			ret.Append ( mSummary[2] );

			// Only the invitation type sets visible, so the accept/reject panel appears for
			// invitations alone.
			if ( type.Equals ("邀请") )
			{
				ret.Append("[-]玩家持有的城池 ");
				ret.Append ( "邀请");
				ret.Append ( kind + "\n" );
				visible = true;
			}
			else if ( type.Equals ("接受") )
			{
				ret.Append("[-]玩家 ");
				ret.Append ( kind );
				ret.Append ( " 接受了邀请.\n" );
			}
			else if ( type.Equals ("拒绝") )
			{
				ret.Append("[-]玩家 ");
				ret.Append ( kind );
				ret.Append ( " 拒绝了邀请.\n" );							
			}
			else if ( type.Equals ("共享坐标") ) 
			{
				ret.Append("[-]玩家共享了持有的城池坐标.\n");
			}
			
			ret.Append("目标玩家 : [0000FF]");
			ret.Append(mail_content_list[0]);			
			ret.Append("[-]\n");
			
			List<string> detail = Util.Explude(mail_content_list[1], "/");
			
			Parse_City ( ret, detail[4], detail[0], detail[1], detail[2], detail[3], "对象 " );
			
			mGroup_AllySumit.gameObject.SetActiveRecursively(visible);
			mGroup_AllySumit.ID = ID;
			// Kind joins the action word with "邀请", so "攻击" gives "攻击邀请".
			mGroup_AllySumit.Kind = Util.SB(kind, "邀请");

			if ( type.Equals("共享坐标") )
			{
				ret.Append("\n内容 : [000000]");
				ret.Append(mail_content_list[2]);
				ret.Append("[-]");
			}
			SetHeroName ( mSummary[2], "ally" );
						
			// The target also gets the enemy button, but only when it differs from the sender.
			if ( !mail_content_list[0].Equals (mSummary[2]) )
			{
				SetHeroName ( mail_content_list[0], "enemy" );
			}
			
			return ret.ToString(); 
		}
		return string.Empty;
	}

	/// <summary>
	/// Every optional panel and both name buttons are hidden before the switch, so nothing carries
	/// over from a previously shown mail; each formatter turns back on only what it needs.
	/// </summary>
	string Parse_Content ( )
	{	
		string ret = string.Empty;        			
		Button_Answer.gameObject.SetActiveRecursively(false);
		Label_Content_2.gameObject.SetActiveRecursively(false);
		mGroup_AllyBuffs.gameObject.SetActiveRecursively(false);
		mGroup_Resource.gameObject.SetActiveRecursively(false);
		mGroup_Item.gameObject.SetActiveRecursively(false);
		mGroup_CityDetail.EnableCityName ( false );
		mGroup_AllySumit.gameObject.SetActiveRecursively(false);
		mGroup_AllySumit.Kind= null;
		
		SetHeroName ( null, "ally");
		SetHeroName ( null, "enemy");
						
		switch ( mType2  )
		{
			case 5 :
			{
		  		// 연맹공격에 대한 연맹 초대         
		     	ret = Parse_Request ( "攻击", "邀请");     
		    	break;
			}
			
			case 6 :
			{
		  		// 연맹공격에 대한 연맹 수락
		     	ret = Parse_Request ( "攻击", "接受");               	
		    	break;
			}
			
			case 7 :
			{
		  		// 연맹공격에 대한 연맹 거절	
		    	ret = Parse_Request ( "攻击", "拒绝");               	
		    	break;
			}
			
			case 8 :
			{
		  		// 연맹지원에 대한 연맹 초대
		     	ret = Parse_Request ( "支援", "邀请");
		     	break;
			}
			
			case 9 :
			{
		  		// 연맹지원에 대한 연맹 수락
		     	ret = Parse_Request ( "支援", "接受");
		    	break;
			}
			
			case 10 :
			{
		  		// 연맹지원에 대한 연맹 거절
		     	ret = Parse_Request ( "支援", "拒绝");
		    	break;
			}
			
			case 20 :
			{
		     	ret = Parse_Request ( string.Empty, "共享坐标");
		    	break;
			}			
			
			case 11 :
		  	{
		  		ret = Parse_Ally_Request ( );
		    	break;
			}
				
			case 12 :
			{
				ret = Parse_Ally_Summit ( true );
				break;
			}
							
			case 13 :
			{
				ret = Parse_Ally_Summit ( false );				
				break;
			}		
					
			case 2 :
			{
		   		ret = Parse_Content_combat ( 2 );
		    	break;
			}
			
			case 3 :
			{
		    	ret = Parse_Content_combat(3);
		     	break;
			}
			
			case 4 :
			{
		     	ret = Parse_Content_combat(4);
		     	break;
			}
			
			
			// 注 : 侦查
			case 14 :
			{
		     	ret = Parse_Content_14_15(14);
		     	break;
			}
			
			case 15 :
			{
		    	ret = Parse_Content_14_15(15);
		    	break;
			}			
			
			// 注 : 讨伐
			case 17 :
			case 18 :
			case 19 :
			{
		     	ret = Parse_Content_17();
		     	break;
			}
						
			// 注 : 占领城池
			case 21 :
			{
		     	ret = this.Parse_Content_combat(21);
		     	break;
			}
			
			case 22 : 
			{
		     	ret = this.Parse_Content_combat(22);
		     	break;
			}

			case 28 : 
			{
		     	ret = this.Parse_Content_combat(28);
		     	break;
			}
			
   			// 注 : 支援
			case 23 :
			{
		     	ret = this.Parse_Content_23();
		     	break;
			}
			
			case 24 :
			{
		     	ret = this.Parse_Content_24();
		     	break;
			}
			
			case 26 :
			{
		     	ret = this.Parse_Content_26();
		     	break;
			}
						
			case 27 :
			{
		     	ret = this.Parse_Content_27();
		     	break;
			}	  
			
			       	
      		//连盟领地战
			case 30 :
			{				
		     	ret = this.Parse_Content_30_31_32 (30);
		     	break;
			}
			
			case 31 :
			{
		     	ret = this.Parse_Content_30_31_32 (31);
		     	break;
			}
			
			case 32 :
			{
		     	ret = this.Parse_Content_30_31_32 (32);
		     	break;
			}
			
						
			// 아이템 호출
			case 40 :
			{
				ret = Parse_Content_40_41_42 ( 40 ); 
				break;
			}

			case 41 :
			{
				ret = Parse_Content_40_41_42 ( 41 ); 
				break;
			}
			
			case 42 :
			{
				ret = Parse_Content_40_41_42 ( 42 ); 
				break;
			}
			
			default :
			{				
		     	// For unknown types the stored text is shown raw. The reply button and ally name
		     	// appear only for a sender other than "皇家骑士团" and outside the sent-mail view.
		     	ret = HeroData.select ( Util.SB("mail_content/",ID), true );
		     	
				if ( !mSummary[2].Equals("皇家骑士团") && Category != 5 )
		     	{
					SetHeroName ( mSummary[2], "ally" );
		     		Button_Answer.gameObject.SetActiveRecursively(true);
		     	}		     	
		    	break;
			}
		}
		return ret;		
	}

	/// <summary>
	/// A null or empty name hides that side's button and label. The code then counts the active
	/// name buttons and places them: with one, the button being set goes to x 30 if delete is
	/// visible, otherwise x 0; with two, both go to fixed slots.
	/// </summary>
	void SetHeroName ( string name, string enemy_or_ally )
	{
		tk2dButton button;
		UILabel label;
		
		if ( enemy_or_ally.Equals ("ally"))
		{
			button = Button_Ally_Name;
			label = Text_Ally_Name;
			// The name is also copied into PagePostReadDetail's static fields, so the detail page
			// shows the same names.
			PagePostReadDetail.AllyName = name;
		}
		else 
		{
			button = Button_Enemy_Info;
			label = Text_Enemy_Name;
			PagePostReadDetail.EnemyName = name;
		}					
		
		if ( string.IsNullOrEmpty ( name ) || name.Length == 0 )
		{
			button.gameObject.SetActiveRecursively(false);
			label.gameObject.SetActiveRecursively(false);
		}
		else
		{
			button.gameObject.SetActiveRecursively(true);
			label.gameObject.SetActiveRecursively(true);
			label.text = name;
		}
		
		// For example, with the ally name set, the enemy name hidden and delete visible, cnt is 1
		// and the ally button moves to (30, -524).
		int		cnt		=	( ( Button_Enemy_Info.active ) ? 1:0 ) + ( ( Button_Ally_Name.active ) ? 1:0 );
		if ( cnt == 1 ) 
		{
			if ( Button_Delete_Mail.active )
				button.transform.localPosition = new Vector3 ( 30.0f, -524.0f, -50.0f );
			else
				button.transform.localPosition = new Vector3 ( 0.0f, -524.0f, -50.0f );
		}
		else if ( cnt == 2 )
		{
			Button_Enemy_Info.transform.localPosition = new Vector3 ( -64.0f, -524.0f, -50.0f );			
			Button_Ally_Name.transform.localPosition = new Vector3 ( 167.0f, -524.0f, -50.0f );
		}
	}
	
	// 注 : 支援
	string Parse_Content_23 ()
	{
		// Content is split on "/": entry 0 is the buying player and entries 1 to 3 are the buff
		// ids. The run of blank lines leaves room for the buff panel.
		List<string> detail	= Util.Explude ( HeroData.select(Util.SB("mail_content/",ID),true),"/" );
		
		if (  detail != null )
		{
			mGroup_AllyBuffs.gameObject.SetActiveRecursively(true);
			
			StringBuilder ret 	= Util.CleanStrBuilder();			
			ret.Append ( "[0000FF]同盟 [-]" );
			ret.Append ( detail[0] );
			ret.Append( "玩家购买了同盟BUFF.\n\n\n\n\n\n\n\n\n\n\n\n" );
			ret.Append (detail[0] );
			ret.Append( "[0000FF]玩家的同盟成员也将获得BUFF效果.\n同盟BUFF可以重叠.[-]");
			
			mGroup_AllyBuffs.SetBuffIDs ( new string[] { detail[1], detail[2], detail[3] } );
			SetHeroName ( detail[0], "ally");
			return ret.ToString();
		}
		return string.Empty;
	}	
	
	// 注 : 侦查
	string Parse_Content_27 ()
	{
		// Content is split on "/": entries 0 to 4 are the city with the name first, entry 5 is the
		// scouting player, and entry 6 is "1" for success.
		List<string> detail	= Util.Explude ( HeroData.select(Util.SB("mail_content/",ID),true),"/" );
		
		if ( detail != null )
		{
			StringBuilder ret = Util.CleanStrBuilder();
			ret.Append ( detail [5] );
			ret.Append ( "[0000FF]玩家 [-]" );
			
			SetHeroName ( detail[5], "enemy" );
													
			if ( detail[6].Equals("1") )
				ret.Append ( "[0000FF]收集了城池的所有信息..[-]\n\n" );
			else 
				ret.Append ( "[0000FF]试图侦查城池失败.[-]\n\n" );			
				
			Parse_City ( ret, detail[0], detail[1], detail[2], detail[3], detail[4], "[0000FF]侦查[-] " );								
																	
			mGroup_Resource.gameObject.SetActiveRecursively(false);						
						
			return ret.ToString();			
		}
		return string.Empty;
	}

	/// <summary>
	/// Content is split on "#": 0 player, 1 city as "/" parts, 2 and 3 the resource pair, 4
	/// loyalty, 5 to 7 the troop, building and research lists. recon_cnt counts body lines so
	/// Label_Content_2 can be padded to match.
	/// </summary>
	string Parse_Content_14_15 ( int type = 14 )
	{
		List<string> detail	= Util.Explude ( HeroData.select(Util.SB("mail_content/",ID),true),"#" );
		if (  detail != null )
		{
			int			recon_cnt;
			StringBuilder ret = Util.CleanStrBuilder();
			
			ret.Append ( string.Empty );
			ret.Append ( detail [ 0 ] );

			if ( type == 14 )
			{
				Label_Content_2.gameObject.SetActiveRecursively(true);
				ret.Append ( "[0000FF]玩家的城池侦查成功.[-]\n\n" );
				recon_cnt = 2;
			}
			else
			{
				ret.Append ( "[0000FF]玩家的城池侦查失败.[-]\n\n" );
				recon_cnt =	0;
			}
		
			
			SetHeroName ( detail[0], "enemy" );
			
 			List<string>	city_detail	= Util.Explude ( detail[1], "/" );
 			Parse_City ( ret, city_detail[0], city_detail[1], city_detail[2], city_detail[3], city_detail[4], "[0000FF]侦查 [-]" );

 			// Worked count for type 14: 2 after the header, 3 after the city, 4 after loyalty, and
 			// 9 if resources are shown. Label_Content_2 then starts with that many padding lines.
 			recon_cnt ++;
 			
 			// A failed scout (type 15) ends after the city line and never fills the second label.
 			if ( type == 15 )
 			{
 				return ret.ToString();
 			}
 			
			ret.Append("\n[0000FF]城池忠诚度 : [-]");			
			recon_cnt++;
			ret.Append ( detail[4] );
			
			// A loyalty at or below the "pr" table value for row "1703" gets the capturable note;
			// anything higher gets the other note.
			if ( int.Parse ( detail[4] ) <= TableData.select_int ( "pr", "1703", "value" ) )
 				ret.Append(" [0000FF](可以占领)[-]");
 			else 
 				ret.Append(" [0000FF](无法占领)[-]");
 			
 			if ( mGroup_Resource.Set ( detail[2], detail[3], 1 ) )
 			{
 				ret.Append ( "\n\n[0000FF]可掠夺资源上限.\n\n\n\n\n" );
 				recon_cnt += 5;
				mGroup_Resource.transform.localPosition	=	new Vector3 ( 0.0f, -40.0f, -30.0f );
 			}
 			
 			StringBuilder		recon_content = new StringBuilder();
 			
 			for ( int i=0; i<recon_cnt;   i++ )
 				recon_content.Append ( "\n[0000FF]" );
 			
 			Parse_Recon ( ret, recon_content, detail [ 5 ], "兵力信息" );
 			Parse_Recon ( ret, recon_content, detail [ 6 ], "建筑信息", "Lv. " );
 			Parse_Recon ( ret, recon_content, detail [ 7 ], "研究信息", "Lv. " );
 			ret.Append ( "[-]\n");
 			recon_content.Append ( "[-]\n");
 						
 			Label_Content_2.text = recon_content.ToString();
 			return ret.ToString();
		}
		
		
		return string.Empty;
	}
	
	/// <summary>
	/// Items split on "/" alternate between a name and a value. Names go to sb with an indent, and
	/// values go to sb2 after prefix, so each pair makes one row across the two labels. For
	/// example, "A/3/B/5" with "Lv. " gives "   A\n   B" and "Lv. 3\nLv. 5".
	/// </summary>
	void Parse_Recon ( StringBuilder sb, StringBuilder sb2, string info_str, string title, string prefix = "" )
	{
		List<string> recon_detail = Util.Explude (info_str, "/");
		if( recon_detail == null )
			return;
		
		if ( recon_detail.Count > 0 )
		{						
 			// Three line breaks on sb2 match the two before and one after the title line added to
 			// sb, keeping the columns aligned.
 			sb2.Append ( "\n\n\n" );
 			sb2.Append ( "[666600]" );
			
			sb.Append ( "\n\n[ " );
			sb.Append ( title );
			sb.Append ( " ]\n[666600]" );

			int cnt = 0;
			int line=	0;

			foreach ( string item in recon_detail )
			{
				switch ( cnt )
				{
					case 0 :
					if ( line > 0 )
					{	
						sb.Append ( "\n" );
						sb2.Append ( "\n" );
					}
					sb.Append ( "   " );
					sb.Append ( item );
					break;
					
					case 1 :
					sb2.Append ( prefix );
					sb2.Append ( item );
					break;
				}

				if ( ++cnt > 1 )
				{	
					cnt  = 0;
					line ++;
				}
			}
			
			sb.Append ( "[-]" );
			sb2.Append ( "[-]" );
		}
	}
	
	/// <summary>
	/// Handles types 17 to 19. Content is split on "#": 1 target, 2 and 3 own troops before and
	/// after, 4 and 5 the opponent's, 6 and 7 resources. Later entries hold the "[atk]" and "[def]"
	/// reports.
	/// </summary>
	string Parse_Content_17 ( )
	{
		List<string> detail = Util.Explude ( HeroData.select(Util.SB("mail_content/",ID),true),"#" );
		if ( detail  != null )
		{
			StringBuilder ret 	= Util.CleanStrBuilder();
			
			ret.Append ( "[116600][0000FF]讨伐目标 : [-]" );
			ret.Append ( detail[1] );			
			ret.Append ( "\n" );
			
			if ( detail.Count > 7 )
			{	            
	            if ( mGroup_Resource.Set ( detail[6], detail[7], 1) )
	            {
					ret.Append ( "\n\n\n\n\n\n[0000FF]获得以上资源.[-]\n\n\n" ); 					
					mGroup_Resource.transform.localPosition	=	new Vector3 ( 0.0f, 61.0f, -30.0f );
					// The reward marker at summary index 9 is passed to the resource panel so it
					// can offer the item.
					if ( mSummary.Count > 9 ) mGroup_Resource.ItemID = mSummary[9];
				}
				else
					ret.Append ( "\n\n" );
			}
			else
				ret.Append ( "\n\n" );
						
			ret.Append ( "[0000FF]你的兵力是 [-]\n" );
			Parse_CalculateForces ( ret, detail[2], detail[3] );
			Parse_CalculateForcesReport ( ret, detail, "[atk]" );

			ret.Append ( detail[1] );
			ret.Append ( "[0000FF]势力的兵力是[-]\n" );
			Parse_CalculateForces ( ret, detail[4], detail[5] );
			Parse_CalculateForcesReport ( ret, detail, "[def]" );			
			ret.Append ( "\n" );
			
			return 	ret.ToString();
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Handles types 2, 3, 4, 21, 22 and 28. Content is split on "#": 0 the city location as "/"
	/// parts, 1 opponent, 2 to 5 troop counts before and after, 6 and 7 resources, 8 the attacker's
	/// location.
	/// </summary>
	string Parse_Content_combat ( int type=0 )
	{
		List<string> detail	= Util.Explude ( HeroData.select(Util.SB("mail_content/",ID),true),"#" );

		if (  detail != null )
		{
			StringBuilder ret 	= Util.CleanStrBuilder();
			ret.Append ( "[116600]" );
			if ( type != 28 )
			{	
				ret.Append ( "[0000FF]和[-]" );
				ret.Append ( detail[1]);
				ret.Append ( "[0000FF]的[-]" );
				SetHeroName ( detail[1], "enemy" );				
			}
						
			bool isAttackTeam	= true;
            int	isComplet = 1;
            			
            // The reader was the attacker when the battle city equals the attacker location in
            // entry 8.
            isAttackTeam = detail[0].Equals ( detail[8] );
            
       		if ( type == 21 || type == 3 ) // 占領 & 勝利했을때
			{
				ret.Append ( "[0000FF] 战斗中获得了胜利.[-]\n" );			
			}
			else if ( type == 28 )
			{
            	ret.Append ( "[0000FF]创建了新的城池.[-]\n"  );				
			}
			else if ( type == 2 ) // 撤退했을때 
			{				
				if( isAttackTeam ) 
				{
					ret.Append ( " [0000FF]战斗中撤退.[-]\n"  );
					
				}
				else
				{
					ret.Append(" [0000FF]战斗中击退了敌军.[-]\n"  );				
				}
			}
			else // 패했을때
			{	
	            // Types 4 and 22 reach this branch. isComplet -1 is passed to the resource panel
	            // and selects the "plundered from" wording below.
	            isComplet = -1;          
				ret.Append ( "[0000FF] 战斗中被击败.[-]\n" );				
			}
			
			string	lose;
			
            if( isAttackTeam ) 
            {
				if ( type == 21 || type == 28 )
				{
					lose = "[0000FF]占领的[-] ";
				}
				else	
				{
					lose = Util.SB("[0000FF]攻击的 [-]");
				}
            }
            else 
            {
				lose = Util.SB("[0000FF]防御的 [-]");
				
            }
            ret.Append("\n");			
			List<string> location	= Util.Explude ( detail[0], "/" );
			Parse_City ( ret, location[0], location[1], location[2], location[3], location[4], lose );															

			// 자원 출력
			ret.Append ( "\n" );
            // When Set returns true, blank lines leave room for the resource panel, which is moved
            // to y 3.
            if ( mGroup_Resource.Set ( detail[6], detail[7], isComplet ) )
            {
                ret.Append ( "\n\n[FF0000]\n\n\n\n" );
              	ret.Append ( detail [ 1 ] );
              	
             	if ( isComplet == 1 )
               		ret.Append ( "[-][0000FF]玩家开始\n掠夺以上资源.[-]\n\n" );
               	else    
               		ret.Append ( "[-][0000FF]玩家开始\n被掠夺以上资源.[-]\n\n" );
				                
				mGroup_Resource.transform.localPosition	=	new Vector3 ( 0.0f, 3.0f, -30.0f );
            }	
			
			
			if ( type == 28 ) 
			{
				// For type 28 no force report is written. A title containing "但占领失败" stops after
				// the resources; otherwise the remaining support troops from entry 3 are added.
				if ( mSummary[0].Contains ( "但占领失败" ) ) 
					return ret.ToString();
					
				ret.Append ( "[0000FF]剩余的兵力将保留为占领城池的支援部队.\n支援部队兵力 : [-]"  );
				ret.Append ( detail[3] );
				return ret.ToString();
			}

			ret.Append ( "[0000FF]你的兵力是 [-]\n" );
			Parse_CalculateForces ( ret, detail[2], detail[3] );
			Parse_CalculateForcesReport ( ret, detail, "[atk]" );

			ret.Append ( detail[1] );
			ret.Append ( "[0000FF]玩家的兵力是[-]\n" );
			Parse_CalculateForces ( ret, detail[4], detail[5] );
			Parse_CalculateForcesReport ( ret, detail, "[def]" );
			
			if ( type == 21 )
			{
				ret.Append ( "\n[0000FF]剩余的兵力将保留为占领城池的支援部队.\n支援部队兵力 : [-]" );
				ret.Append ( detail[3] );
			}
			
			ret.Append ( "[-]" );			
			return ret.ToString();
		}
		
		return string.Empty;
	}

	//注 : 占领城池	
	string Parse_Content_26 ()
	{
		// Content is split on "/": 0 to 4 the city with the name first, 5 the occupying player, 6
		// the previous owner. An empty entry 6 means a new city.
		List<string> detail = Util.Explude(HeroData.select(key:Util.SB("mail_content/",ID),is_from_file:true), 
										   del:"/");

		if ( detail  != null )
		{
			StringBuilder ret 	= Util.CleanStrBuilder();			
			bool is_ally = PageAlliance.IsAlliance ( detail[5] );

            ret.Append ( "[116600]" );

            // The occupier gets the ally button if they are in the alliance, otherwise the enemy
            // button; the previous owner is put on the opposite side.
            if ( is_ally )
            {				
				ret.Append("[0000FF]同盟 [-]");
				ret.Append(detail[5]);	
				SetHeroName(detail[5], "ally");
			}
			else
			{
				ret.Append(detail[5]);
				SetHeroName(detail[5], "enemy");
			}
			ret.Append("[0000FF]玩家 [-]");

			if ( detail[6] == string.Empty )
			{
				ret.Append("[0000FF]占领了新的城池.[-]");
			}
			else if ( is_ally )
			{
				ret.Append ( "[0000FF]占领了~玩家的城池[-]" );
				ret.Append ( "[FF0000]" );
				ret.Append ( detail[6] );
				ret.Append ( "[-][0000FF]玩家的城池.[-]" );				
				SetHeroName ( detail[6], "enemy" );
			}
			else 
			{
				ret.Append("[0000FF]占领了");
				ret.Append("同盟 [-]");
				ret.Append(detail[6]);
				ret.Append("[0000FF]玩家的城池.[-]");
				SetHeroName(detail[6], "ally");
			}			
			
            ret.Append("\n\n"); 			            
			
			Parse_City ( ret, detail[ 0 ], detail[ 1 ], detail[ 2 ], detail[ 3 ], detail[ 4 ], "占领的 " );								
			
			return ret.ToString();
		}
		
		return string.Empty;
	}
	
	// 注 : 연맹 영지 쟁탈전
	string Parse_Content_30_31_32 ( int type2 )
	{
		// Handles types 30 to 32. Entry 9 is the alliance player, entry 1 the opponent, and entry
		// 0 the city. Attack wording is used only when there are more than 8 entries and entry 0
		// equals entry 8; otherwise defence wording stays.
		List<string> detail	= Util.Explude ( HeroData.select(Util.SB("mail_content/",ID),true),"#" );
		Util.Log ( Util.ListToString<string>(detail) );
		
		if (  detail != null )
		{
			StringBuilder ret 	= Util.CleanStrBuilder();				
			string	attack, lose;		
			
			attack = "[0000FF]防御 [-]";			
			lose = "[0000FF]防御的 [-]";
			
			if ( detail.Count > 8 )
			{
				if ( detail [0].Equals(detail[8]) )
				{	
					attack = "[0000FF]攻击 [-]";
					lose = "[0000FF]攻击的 [-]";
				}
			}			
					
			ret.Append ( "[116600][0000FF]同盟 [-]" );
			ret.Append ( detail[9] );
			ret.Append ( "[0000FF]玩家 " );					
			ret.Append ( "和[-]" );
			ret.Append(string.Empty + detail [ 1 ] );
			ret.Append ( "[0000FF]的\n城池[-]" );
			ret.Append(attack);
			
			SetHeroName ( detail [ 9 ],	"ally" );
			SetHeroName ( detail [ 1 ], "enemy" );
									
			if ( type2 == 30 )
				ret.Append ( "[0000FF]战斗中没有分出胜负.[-]\n\n" );
			else if ( type2 == 31 )
				ret.Append ( "[0000FF]战斗中获得了胜利.[-]\n\n" );
			else if ( type2 == 32 )
				ret.Append ( "[0000FF]战斗中被击败.[-]\n\n" );

			List<string>	location	= Util.Explude ( detail[0],"/" );
			Parse_City ( ret, location[0], location[1], location[2], location[3], location[4], lose );
			
			ret.Append ( "\n\n" );

            if( detail.Count > 7 )
        	{
				// Type 32 passes -1 so the panel shows the resources as lost; 30 and 31 pass 1.
				if ( mGroup_Resource.Set ( detail[6], detail[7], type2 == 32 ? -1 : 1) )
				{
					ret.Append ( "\n\n\n\n\n\n" );
					ret.Append ( detail[9] );
					ret.Append ( "[0000FF]玩家 [-]" );
					ret.Append ( detail[1] );

					if ( type2 == 31 )
					{
						ret.Append ( "[0000FF]玩家开始\n掠夺以上资源.[-]\n\n" );
					}
					else if ( type2 == 32 )
					{
						ret.Append ( "[0000FF]玩家开始\n被掠夺以上资源.[-]\n\n" );
					}
					mGroup_Resource.transform.localPosition	=	new Vector3 ( 0.0f, -26.0f, -30.0f );
				}
			}	
			                        		                                    		
			ret.Append ( detail[9] );
			ret.Append ( "[0000FF]玩家的兵力是 [-]\n" );
			Parse_CalculateForces ( ret, detail[2], detail[3] );
			Parse_CalculateForcesReport ( ret, detail, "[atk]" );

			ret.Append ( detail [ 1 ] );
			ret.Append ( "[0000FF]玩家的兵力是 [-]\n" );
			Parse_CalculateForces ( ret, detail[4], detail[5] );
			Parse_CalculateForcesReport ( ret, detail, "[def]" );
					
			ret.Append ( "[-]" );						
			return ret.ToString();
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Appends one "from … to …" line plus an outcome. For example, "120" and "80" give a loss of
	/// 40, and an after value of "0" prints in red with the wiped-out text. int.Parse throws on
	/// non-numeric values.
	/// </summary>
	void Parse_CalculateForces ( StringBuilder sb, string pre_str, string after_str )
	{
		sb.Append("[000000]从[0000ff]");
		sb.Append(pre_str);			
		sb.Append("[-]至");	
				
		if ( after_str == "0" ) 
		{
			sb.Append("[ff0000]");
			sb.Append(after_str);
			sb.Append("[-]");						
		}
		else
		{
			sb.Append("[0000ff]");
			sb.Append(after_str);
			sb.Append("[-]");									
		}
		
		int pre = int.Parse(pre_str);
		int after = int.Parse(after_str);
		
		if ( pre == after )
		{
			sb.Append("毫发无伤.\n");				
		}
		else if ( after == 0 )
		{
			sb.Append("全军覆没.\n");				
		}
		else 
		{
			sb.Append("损失了[ff0000]");
			sb.Append((pre - after).ToString() );
			sb.Append("[-][0000FF]的兵力.[-]\n");
		}			
		sb.Append("[-]\n");
	}
	
	/// <summary>
	/// Scans from the end for the last entry containing the tag and splits it on "&amp;". The first
	/// part is skipped; each later part is split on "$" into name, before, after and kills. For
	/// example, "Knight$10$6$2" prints "[ Knight ]   :   10 -4  →  6  (杀:2)".
	/// </summary>
	void Parse_CalculateForcesReport ( StringBuilder sb, List<string> list, string atk_or_def )
	{
		string	 atk_or_def_str = null;
		for ( int i=list.Count-1; i>=0; i-- )
		{
			if ( list[i].Contains ( atk_or_def ) )
			{
				atk_or_def_str = list[i];
				break;
			}
		}
		
		if ( !string.IsNullOrEmpty ( atk_or_def_str ) )
		{
			List<string> tmp		= Util.Explude ( atk_or_def_str, "&" );
			if ( tmp != null )
			{
				if ( tmp.Count == 0 ) 
					return;

				sb.Append("[111111]");
				for ( int i=1; i<tmp.Count; i++ )
				{
					List<string> info = Util.Explude ( tmp[i], "$" );
					if ( info.Count >= 4 ) 
					{
						string diff = (int.Parse(info[1]) - int.Parse(info[2])).ToString();
						sb.Append("     [ ");
						sb.Append(info[0]);
						sb.Append(" ]   :   ");
						sb.Append(info[1]);
						if ( !diff.Equals("0") ) 
						{
							sb.Append(" [ff0000]-");
							sb.Append(diff);
							sb.Append("[-]");
						}
						
						sb.Append("  →  ");
						
						if ( info[2] == "0" ) 
						{
							sb.Append("[ff0000]");
							sb.Append(info[2]);
							sb.Append("[-]");						
						}
						else
						{
							sb.Append("[0000ff]");
							sb.Append(info[2]);
							sb.Append("[-]");									
						}
						
						if ( info[3] != "0" ) 
						{
							sb.Append("  (杀:[0000ff]");
							sb.Append(info[3]);
							sb.Append("[-])");
						}
						sb.Append("\n");
					}					
				}
				sb.Append("[-]\n\n");
			}
		}
	}
	
	/// <summary>
	/// An empty name falls back to "无名城池". The text prints zone_v before zone_h and stores them in
	/// that order in MapCoordinate. Each call overwrites the city panel, so the last call made
	/// while building a message decides where the city link goes.
	/// </summary>
	void Parse_City ( StringBuilder sb, string name, string continent, 
					  string region, string zone_h, string zone_v, string prefix = "" )
	{
        if (string.IsNullOrEmpty(name) || name.Length == 0)
        {
			name = "无名城池";
        }
      	sb.Append(string.Empty);
		sb.Append(prefix);
       	sb.Append("[0000FF]城池 :[-] ");


       	sb.Append(name);
		sb.Append(" (");				
		sb.Append(continent);
		sb.Append("大陆 ");
		sb.Append(region);
		sb.Append("地区 ");		
		sb.Append(zone_v);
		sb.Append(",");				
		sb.Append(zone_h);
		sb.Append(")\n");
		
		mGroup_CityDetail.CityName = Util.SB( continent, "大陆", region, " 地区 ", zone_v, ",", zone_h);
		mGroup_CityDetail.MapCoordinate[0] = continent;
		mGroup_CityDetail.MapCoordinate[1] = region; 
		mGroup_CityDetail.MapCoordinate[2] = zone_v;
		mGroup_CityDetail.MapCoordinate[3] = zone_h;
	}
	
	/// <summary>
	/// Content is split on "/": 0 to 4 the city, 5 and 6 resources, 7 a status flag, 8 the sender,
	/// 9 the receiver, and from 10 on pairs of army id and count. ret and ret2 are kept line for
	/// line so the counts sit beside the unit names.
	/// </summary>
	string Parse_Content_24 ()
	{
		List<string> detail = Util.Explude ( HeroData.select(Util.SB("mail_content/",ID),true),"/" );
		if ( detail  != null )
		{
			StringBuilder ret		=	Util.CleanStrBuilder();
			StringBuilder ret2		=	new StringBuilder();
			int	p1	= 0;
			
			ret.Append ( "[116600]" );
			ret2.Append ( "[116600]" );
			if ( !detail[8].Equals ( detail[9]) )
			{
				ret.Append("[0000FF]同盟 [-]");
				ret.Append(detail[8]);
				ret.Append("[0000FF]玩家[-] ");
				ret.Append("[0000FF]给[-]"); 
				ret.Append(detail[9]);
				ret.Append("[0000FF]玩家派遣了支援部队.[-]\n\n");
				ret2.Append("\n\n");
				SetHeroName ( detail[8], "ally");
				SetHeroName ( detail[9], "enemy");
			}
			else
			{
				ret.Append("[0000FF]同盟 [-]");
				ret.Append(detail[8]);				
				ret.Append("[0000FF]玩家 给自己的城池派遣了支援部队.[-]\n\n");
				ret2.Append("\n\n");
				SetHeroName ( detail[8], "ally" );
			}
			
			Parse_City ( ret, detail[0], detail[1], detail[2], detail[3], detail[4], string.Empty );
			
			p1 += 3;
			
			// p1 counts rows to place the underline at y - (p1 + 1) * 31. With resources shown, p1
			// reaches 7 and y stays 240, giving -8; without them, p1 is 4 and y is 246, giving 91.
			float y = 240.0f;
			
			if ( detail.Count > 6 )
			{
				bool isResource = mGroup_Resource.Set ( detail[5], detail[6], 1);
				
				if ( isResource )
				{
					ret.Append ( "\n\n\n\n\n\n\n" );                            				
					ret2.Append( "\n\n\n\n\n\n\n" );
					p1 += 3;
					mGroup_Resource.transform.localPosition	=	new Vector3 ( 0.0f, 0.0f, -30.0f );
				}
				else
				{
					ret.Append ( "\n\n" );
					ret2.Append ( "\n\n");
					y = 246.0f;
				}
			}

			if ( detail.Count > 7 ) 
			{
				if ( detail[7] != "0" )
				{					
					Label_Content_2.gameObject.SetActiveRecursively(true);					
					int count = detail.Count;					
					p1 ++;
					
					ret.Append	( "\n[0000FF]支援部队当前状态[-]\n\n\n" );					
					ret2.Append	( "\n\n\n" );
					ret.Append ( string.Empty );
					ret2.Append( string.Empty );
										
					for ( int i=10; i<count; i+=2 )
					{
						// Each army id is turned into its display name from the "army" table, and
						// the count at the next index goes to the second label.
						string spr		= TableData.select ( "army", detail [ i ], "name" );
						ret.Append ( "   " );
						ret.Append ( spr );
						ret.Append ( "\n" );
						ret2.Append ( detail [ i+1 ] );
						ret2.Append ( "\n" );						
					}
					ret.Append ( string.Empty );
					ret2.Append ( string.Empty );	
					
					// 밑줄					
					Sprite_UnderLine.gameObject.SetActiveRecursively(true);					
					Sprite_UnderLine.transform.localPosition = new Vector3 ( 0.0f, y - ( (p1 + 1) * 31 ) , -10.0f );										
					
					Label_Content_2.text = ret2.ToString();
					p1 += 2;
				}				
			}


			ret2 = null;
			
			return ret.ToString();
		}
		
		return string.Empty;
	}

	string Parse_Content_40_41_42 ( int type2 )
	{
        StringBuilder ret = Util.CleanStrBuilder();
		List<string> detail = Util.Explude ( HeroData.select(Util.SB("mail_content/",ID),true),"/" );		
		// mLv is the title with its first two characters removed, so "AB12" gives "12"; a title
		// shorter than two characters makes Remove throw.
		mGroup_Item.mLv = mSummary[0].Remove ( 0, 2 );
		if ( type2 == 40 )
		{
			if ( mGroup_Item.Set ( detail[0], detail[1], detail[2], 1 ) ) {
				mGroup_Item.transform.localPosition = new Vector3 ( 0.0f, 61.0f, -30.0f );
			}
		}
		else if ( type2 == 41 )
		{
			mGroup_Item.Set_Item ( detail[0] );
			mGroup_Item.transform.localPosition = new Vector3 ( 0.0f, 61.0f, -30.0f );
		}
		else if ( type2 == 42 )
		{
			mGroup_Item.Set_SubHero ( detail[0] );
			mGroup_Item.transform.localPosition = new Vector3 ( 0.0f, 61.0f, -30.0f );
		}
		// The item panel shows the whole message, so the body text returned is empty.
		return ret.ToString();
	}
			
	/// <summary>
	/// Turns the scroll camera and scroller on after willAppear has filled and sized the content.
	/// </summary>
	public override void appear ( )
	{
		Camera_Control.Enable ( true );
		Camera_Control.camera.enabled = true;
		Camera_Control.camera.farClipPlane = 2000.0f;
		mScroller.enable = true;
		mScroller.gameObject.SetActive ( true);
	}
	
	
	/// <summary>
	/// Runs its body only while the dummy touch area still exists. It hands that area to the
	/// scroller and the camera, then destroys it and clears the field, so later calls do nothing.
	/// </summary>
	private void Init_Camera_Scroll ( )
	{		
		if ( Dumy_TouchArea != null )
		{
			mScroller.touchArea = Dumy_TouchArea;
			mScroller.Delegate = this;
			Camera_Control.viewArea  = Dumy_TouchArea;
			
			Destroy ( Dumy_TouchArea );
			Dumy_TouchArea	=	null;
		}
	}
	
	void Update ()
	{
	}
	
	/// <summary>
	/// Loads sample summaries and contents into HeroData, sets ID to "3" (whose type code is 20,
	/// shared coordinates), then runs willAppear and appear in the order the page needs.
	/// </summary>
	void test ()
	{
		HeroData.update ( "mail_content/1", "TestUserB/110001/110002/110003", false );
		HeroData.update ( "mail_content/3", "TestUserA#1/142/6/3/TestCity#여기보내주시면간사해요.. ㅠㅠ ", false );
		HeroData.update ( "mail_content/2", "6$TestUserC$7$1$TestUserD$26$7$6#6#블랙나이트/5/0/5/1/110/30.4#다크엘프 장궁병/1/0/1/2/78/21.5#뱀파이어 듀크/1/1/0/3/174/48.1&6#6#블랙 성벽/4/4/0/1/62/31.6#블랙나이트/22/16/6/5/134/68.4$0#4#뱀파이어 듀크/1/1/0/4/470/100&4#0#블랙 성벽/4/4/0/0/78/24.1#블랙나이트/16/12/4/0/246/75.9$0#0#뱀파이어 듀크/1/1/0/0/534/100&0#0#블랙 성벽/4/4/0/0/94/22.2#블랙나이트/12/12/0/0/330/77.8$0#2#뱀파이어 듀크/1/1/0/2/714/100&2#0#블랙 성벽/4/4/0/0/110/21#블랙나이트/12/10/2/0/414/79$0#6#뱀파이어 듀크/1/1/0/6/1004/100&6#0#블랙 성벽/4/3/1/0/126/20.7#블랙나이트/10/5/5/0/484/79.3$0#1#뱀파이어 듀크/1/1/0/1/1126/100&1#0#블랙 성벽/3/3/0/0/138/21#블랙나이트/5/4/1/0/519/79$", false );

		List<string> summary = new List<string>();
		summary.Add("title : test");
		summary.Add("1");
		summary.Add("TestUserA");
		summary.Add("TestUserE");
		summary.Add("test date");
		summary.Add("1");
		summary.Add("0");
		summary.Add("0");
		summary.Add("20");
		HeroData.update_list ( "mail_summary/3", summary, false );
	
		List<string> summary2 = new List<string>();
		summary2.Add("title : 전투세부정보");
		summary2.Add("1");
		summary2.Add("TestUserE");
		summary2.Add("TestUserE");
		summary2.Add("test date");
		summary2.Add("1");
		summary2.Add("0");
		summary2.Add("0");
		summary2.Add("1");
		HeroData.update_list ( "mail_summary/2", summary2, false );	
		
					
		ID = "3";					
		willAppear ( );
		appear ( );		
	}
	
}
