/*
 * Turns an invitation letter's Kind and ID into a mail POST form that accepts or rejects the
 * invitation.
 */
using System;

using UnityEngine;



public class ReaderIsSummit
	: MonoBehaviour 
{
	
	public tk2dTextMesh Text_Commit;
	public tk2dTextMesh Text_Reject;
	
	private void Awake()
	{
		Text_Reject = Util.FindComponent<tk2dTextMesh>(gameObject, "Text_Reject");
		Text_Commit = Util.FindComponent<tk2dTextMesh>(gameObject, "Text_Commit");
		
	}

	private String mKind;
	public String Kind{
		get{return mKind;}
		set{mKind = value;}
	}
	
	public String ID;

	// 按下"引用"
	public WWWForm GetPost(string commit_or_rject)
	{
		// A null Kind, or any kind other than the three below, gives null, so callers must handle
		// a null form.
		if(null == mKind){return null;}

		if(mKind.Equals("同盟邀请")){
			// Only "commit" accepts; every other argument sends the reject command. Only this
			// first kind adds an extra request pair.
			if(commit_or_rject.Equals("commit")){
				return Util.Post("do", "mail", "cmd", Util.SB("sumitP:",ID), "request", "mupI");
			}else{
				return Util.Post("do", "mail", "cmd", Util.SB("cancelP:",ID));
			}
		
		}else if(mKind.Equals("攻击邀请")){
			if(commit_or_rject.Equals("commit")){
				return Util.Post("do", "mail", "cmd", Util.SB("partattackOk:",ID));
			}else
				return Util.Post("do", "mail", "cmd", Util.SB("partattackDeny:",ID));
			
		}else if(mKind.Equals("支援邀请")){
			if(commit_or_rject.Equals("commit")){
				return Util.Post("do", "mail", "cmd", Util.SB("partvolunOk:",ID));
			}else{
				return Util.Post("do", "mail", "cmd", Util.SB("partvolunDeny:",ID));
			}
			
		}else{
			return null;
		}
	}
	
	
	
}
