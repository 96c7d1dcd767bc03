/*
 * Only one request runs at a time: POST refuses while isConnecting is set, and the Recv coroutine
 * clears it once the reply arrives. SelectServer picks the login server with "login" and the game
 * server with any other value. A reply counts as success only if WWW reports no error and the text
 * parses as a JSON object; its top-level keys are then routed to the data classes, and a failure
 * shows an alert before GM_Recv_Fail runs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Json;

// GM 에 붙는 통신 컴포넌트 : 폼을 로그인/게임 서버의 php 로 보내고, 응답(JSON)의 각 키를
// HeroData, StatusData, TableData, AchievementManager 에 넘긴 뒤 GM 의 성공/실패 델리게이트를 부른다.
public class URLRequest : MonoBehaviour
{
	public delegate void RecvDelegate(object sender);

	public const string PHP_DEFAULT_LOGIN = "login.php";
	public const string PHP_DEFAULT_GAME = "game.php";
	public const string PHP_TABLEDATA = "tabledata.php";
	public const string PHP_HEROSELECT = "heroselect.php";
	public const string PHP_ACHIEVEMENT = "achievement.php";
	public const string PHP_MISSION_DAY = "mission_day.php";

	private static URLRequest sShared;
	public static URLRequest SharedRequest
	{
		get { return sShared; }
	}

	public RecvDelegate GM_Recv_Success;
	public RecvDelegate GM_Recv_Fail;

	public bool IsRunning;
	public bool isConnecting;
	public bool IsAlarm;

	public float AlarmRequestTime = -1f;
	public bool IsRunAlarmRequest;

	public string SelectGameServerIp;
	private string mServer = "login";

	void Awake()
	{
		// Set in Awake, so SharedRequest is null before that, and the last instance to wake
		// replaces any earlier one.
		sShared = this;
	}

	public void SelectServer(string server)
	{
		mServer = server;
	}

	private string ServerURL(string phpFileName)
	{
		string url;
		if (mServer.Equals("login"))
		{
			url = StatusData.LOGIN_URL;
			if (phpFileName == null) phpFileName = PHP_DEFAULT_LOGIN;
		}
		else
		{
			// A selected game server address overrides StatusData.GAME_URL; a null php file name
			// picks the default for the current server.
			url = string.IsNullOrEmpty(SelectGameServerIp) ? StatusData.GAME_URL : SelectGameServerIp;
			if (phpFileName == null) phpFileName = PHP_DEFAULT_GAME;
		}
		// Slashes are trimmed on both sides of the join: base "host/api/" with "/heroselect.php"
		// gives "host/api/heroselect.php".
		return Util.SB(url.TrimEnd('/'), "/", phpFileName.TrimStart('/'));
	}

	// 보낸 요청(WWW). 보낼 수 없으면 null.
	public WWW POST(WWWForm form, string phpFileName)
	{
		// Returns null without sending when the form is null or another request is in flight, so
		// callers must check for null.
		if (form == null || isConnecting) return null;

		StatusData.SetLastPost(form);
		isConnecting = true;

		ActivityIndicator.IsOnceHide = false;

		string url = ServerURL(phpFileName);
		Util.Log("[ URLRequest ] POST ", url);
		WWW www = new WWW(url, form);
		StartCoroutine(Recv(www, phpFileName));
		return www;
	}

	private IEnumerator Recv(WWW www, string phpFileName)
	{
		yield return www;

		// Cleared before parsing and callbacks, so a success or fail callback can start the next
		// POST.
		isConnecting = false;

		// Parse runs only when there is no network error, so the data classes stay untouched on a
		// failed connection.
		if (!string.IsNullOrEmpty(www.error) || !Parse(www.text, phpFileName))
		{
			Util.Log("[ URLRequest ] fail : ", www.error);
			GM.SharedManager.ShowAlert("网络不给力");
			if (GM_Recv_Fail != null) GM_Recv_Fail(this);
			yield break;
		}

		if (GM_Recv_Success != null) GM_Recv_Success(this);
	}

	private bool Parse(string text, string phpFileName)
	{
		JsonObjectCollection collection;
		try
		{
			collection = new JsonTextParser().Parse(text) as JsonObjectCollection;
		}
		catch (Exception e)
		{
			Util.Log("[ URLRequest ] reply is not JSON : ", e.Message);
			return false;
		}
		// Valid JSON whose top level is not an object, such as an array, fails here and takes the
		// fail path.
		if (collection == null) return false;

		foreach (JsonObject pairs in collection)
		{
			// The order matters: a "tabledata" key stores the whole reply text, not just that
			// pair. Every other key of an achievement or mission reply goes to AchievementManager.
			// Otherwise keys listed in StatusData.KEYS go to StatusData, and all the rest go to
			// HeroData.
			if (pairs.Name.Equals("tabledata"))
			{
				TableData.Shared.JsonString = text;
			}
			else if (phpFileName == PHP_ACHIEVEMENT)
			{
				AchievementManager.parse_achievement(pairs);
			}
			else if (phpFileName == PHP_MISSION_DAY)
			{
				AchievementManager.parse_mission(pairs);
			}
			else if (StatusData.KEYS.Contains(pairs.Name))
			{
				StatusData.parse(pairs);
			}
			else
			{
				HeroData.parse(pairs);
			}
		}
		return true;
	}
}
