/*
 * Returns the game to the server list after a long gap between time checks. ScreenLock adds up
 * frame time and, once at least 0.2 seconds have built up, compares the current Util.TimeStamp
 * with the previous one. A gap over 180 on any page outside the listed ones clears popups and the
 * tutorial, then moves to PageServerList.
 */
using System;
using UnityEngine;

public class PageTimeCheck : PageManager
{
	public static int lasttime = 0;

	private static float mElapsed;

	public static void ScreenLock(float dt)
	{
		PageTimeCheck.mElapsed += dt;
		if (PageTimeCheck.mElapsed < 0.2f)
		{
			return;
		}
		PageTimeCheck.mElapsed = 0f;
		if (PageTimeCheck.lasttime == 0)
		{
			PageTimeCheck.lasttime = Util.TimeStamp(0);
		}
		int now = Util.TimeStamp(0);
		float ellapsedTime = (float)(now - PageTimeCheck.lasttime);
		// lasttime is refreshed on every check, so only one long gap between two checks triggers
		// the move, not total time spent on a page.
		PageTimeCheck.lasttime = now;
		string nowPageName = GM.SharedManager.NowPageName;
		if (!string.IsNullOrEmpty(nowPageName))
		{
			if (nowPageName.Equals("PageServerList"))
			{
				return;
			}
			if (nowPageName.Equals("PageLoading"))
			{
				return;
			}
			if (nowPageName.Equals("PageHeroList"))
			{
				return;
			}
			if (nowPageName.Equals("PageLogo"))
			{
				return;
			}
			if (nowPageName.Equals("PageNewHero"))
			{
				return;
			}
			if (nowPageName.Equals("PageLevelGate"))
			{
				return;
			}
			if (nowPageName.Equals("PageTerm"))
			{
				return;
			}
			if (ellapsedTime > 180f)
			{
				GM.SharedManager.FlushPopUp();
				if (PageManager.mTutorial != null)
				{
					PageManager.mTutorial.DeleteTutorial();
				}
				GM.SharedManager.MoveToPage("PageServerList", 0.25f);
			}
		}
	}
}
