using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
	// Jobs 7-10: the lobby and its bars, options/help/notice/credits, the quit, idle and server
	// answer popups, and the tutorial, each from the player's start.
	public class LobbyTests
	{
		const string ToLobby = GameRun.ToLobby;

		// The way-in start reply with these tutorial flags and level.
		static string Start(string tt, int level)
		{
			return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "wayin", "do=start.json"))
				.Replace("1111111111111111111111111111", tt).Replace("\"0\",5,", "\"0\"," + level + ",");
		}

		// Job 7: the lobby, its three bars and the chat ticker show the start reply; the level-up and
		// revive popups open from the lobby; shown again after 45 s, the lobby asks for the hero anew;
		// HP regenerates tick after tick under the bottom menu.
		// A hero whose tutorial flags are all passed sees no tutorial.
		[Fact]
		public void LobbyAndBarsShowTheHero()
		{
			using (var run = GameRun.On("lobby"))
			{
				run.Play(ToLobby + "show\nwait 12\nshow\nsend PopLevelUp\nwait 1\nshow\nsend ok\nwait 1\nsend Touch_ReviveButton\nwait 1\nshow\n" +
					"send ok\nwait 1\naway 46\nsend MoveToHelp\nwait 2\nsend MoveToBack\nwait 3\nshow\nwait 120\nshow\n");
				var lobby = run.Shown(0);
				Assert.Equal("PageHeroLobby", lobby[0]);
				Assert.Contains("PageHeroLobby/02_Text_HeroRank = 排行 3", lobby);
				Assert.Contains("PageHeroLobby/03_Text_AttackDef = 攻 40 / 防 30", lobby);
				Assert.Contains(lobby, l => l.StartsWith("PageHeroLobby/Text_Revive_Time =   9分 5"));
				Assert.Contains("PageTopHeroProperityInfo/Text_Collect_Gold = 征收 : 40", lobby);
				Assert.Contains("PageTopHeroProperityInfo/03_Text_Ally = 2", lobby);
				Assert.Contains("PageTopHeroProperityInfo/04_Text_Enemy = 1", lobby);
				Assert.Contains("PageDisplayHeroState/Text_NowHpPara = 82 / 100", lobby);
				Assert.Contains("PageDisplayHeroState/Text_NowExpPara = 120 / 200", lobby);
				Assert.Contains(lobby, l => l.StartsWith("PageDisplayHeroState/Text_Recovery_Time = 恢复:5"));
				Assert.Contains("PageBottomHeroMenu/Text_Mail_Num = 2", lobby);
				Assert.DoesNotContain(run.Output.Split('\n'), l => l.StartsWith("T_"));
				Assert.Contains("MiniChat/Text_ChatText_2 = Ann : Hello", run.Shown(1));
				Assert.Contains("MiniChat/Text_ChatText_1 = Cid : Hi all", run.Shown(1));
				Assert.Contains("PopLevelUp/01_Text_Level = Lv. 5", run.Shown(2));
				Assert.Contains(run.Shown(3), l => l.StartsWith("Pop_Revive/Text_Revive_Time =   9分 "));
				Assert.Single(run.Server.Posted, p => p.Get("request") == "mupI:mybfI:h1:stPR:r2:e1");
				Assert.Contains("PageHeroLobby/02_Text_HeroRank = 排行 2", run.Shown(4));
				Assert.Contains("PageHeroLobby/03_Text_AttackDef = 攻 50 / 防 35", run.Shown(4));
				Assert.Contains("PageDisplayHeroState/HeroLevel = 6", run.Shown(4));
				Assert.Contains("PageDisplayHeroState/Text_NowHpPara = 92 / 120", run.Shown(4));
				Assert.Contains("PageDisplayHeroState/Text_NowHpPara = 96 / 120", run.Shown(5));
				Assert.Contains("PageBottomHeroMenu/Text_Mail_Num = 2", run.Shown(5));
			}
		}

		// Job 7: the warrior blessing sends getC, shows the crystals won and, its time now running,
		// the countdown in place of the blessing (it is given only when crystal_reward_time is 0).
		[Fact]
		public void WarriorBlessingGivesCrystalsThenCountsDown()
		{
			using (var run = GameRun.On("lobby"))
			{
				run.Play(ToLobby + "show\nsend Touch_WarriorBlass\nwait 2\nshow\nsend ok\nwait 2\nshow\n");
				Assert.Contains("PageHeroLobby/05_Text_CrystalRemainTime = ", run.Shown(0));
				Assert.Equal("r2", run.Server.Posted.Single(p => p.Get("cmd") == "getC").Get("request"));
				var pop = run.Shown(1);
				Assert.Contains("PopNormal/03_Text_Title = 战士的祝福", pop);
				Assert.Contains(pop, l => l.StartsWith("PopNormal/04_Text_Explanation_Alignment_Left = 您已获得战士祝福赠送的水晶 7 个") && l.Contains("1 小时降至30 分"));
				Assert.Contains("PageTopHeroProperityInfo/Text_Cristal = 30", pop);
				Assert.Contains(run.Shown(2), l => l.StartsWith("PageHeroLobby/05_Text_CrystalRemainTime =   59分 5"));
				Assert.Contains("PageHeroLobby/02_CrystalCount = X 7", run.Shown(2));
			}
		}

		// Job 8: the notice, the help tabs, the options (kept when the page shows again) and the credits.
		[Fact]
		public void NoticeHelpOptionsAndCredits()
		{
			using (var run = GameRun.On("lobby"))
			{
				run.Play(ToLobby + "send MoveToActivity\nwait 2\nshow\nsend MoveToBack\nwait 2\nsend MoveToHelp\nwait 2\nshow\ntap 02_Button_City\nshow\n" +
					"send MoveToOption\nwait 2\nshow\nsend Touch_Enviroment_SoundButton\nsend Touch_Graphic_EffectButton\nsend MoveToCredits\nwait 2\nshow\nsend MoveToBack\nwait 2\nshow\n");
				Assert.Contains("PageNotice/01_Lable = [ffaa00]标题 : Update[-]\\n\\nNew server opens\\n\\n[999999] - 2026-12-01[-]\\n", run.Shown(0));
				Assert.Contains("PageHelp/03_Help_Text = [等级]\\n打怪升级\\n\\n[体力]\\n体力会恢复\\n\\n", run.Shown(1));
				Assert.Contains("PageHelp/03_Help_Text = [建设]\\n建造建筑\\n\\n", run.Shown(2));
				Assert.Contains("PageOption/Text_Enviroment_Button_Option = On", run.Shown(3));
				Assert.Equal("PageCredits", run.Shown(4)[0]);
				var options = run.Shown(5);
				Assert.Contains("PageOption/Text_Enviroment_Button_Option = Off", options);
				Assert.Contains("PageOption/Text_Effect_Button_Option = On", options);
				Assert.Contains("PageOption/Text_Graphic_Effect_Button_Option = Off", options);
			}
		}

		// Job 9: the server's err comes up in an alert with its text and the lobby stays; errflag
		// brings up the client update popup, which then takes the touches.
		[Fact]
		public void ServerErrorShowsItsTextAndErrflagAsksForTheUpdate()
		{
			using (var run = GameRun.On("lobby", "do=hero&cmd=getC#1.json", "{\"err\":\"今日已领取\"}", "do=hero&cmd=getC#2.json", "{\"errflag\":\"1\"}"))
			{
				run.Play(ToLobby + "send Touch_WarriorBlass\nwait 1\nshow\nsend ok\nwait 1\nsend Touch_WarriorBlass\nwait 1\nsend Touch_WarriorBlass\n");
				var alert = run.Shown(0);
				Assert.Equal("PageHeroLobby", alert[0]);
				Assert.Contains("PopAlert/02_Text_Explanation = 今日已领取", alert);
				Assert.DoesNotContain(alert, l => l.StartsWith("PopNormal"));
				Assert.Contains("! no method Touch_WarriorBlass on PopUpdateClient", run.Output);
				Assert.Equal(2, run.Server.Posted.Count(p => p.Get("cmd") == "getC"));
			}
		}

		// Job 9: a changed table (isDiffTable) brings up the update popup, whose OK goes back to the
		// loading page for the version check.
		[Fact]
		public void ChangedTableLeadsBackToTheVersionCheck()
		{
			using (var run = GameRun.On("lobby", "do=hero&cmd=getC.json", "{\"isDiffTable\":\"1\"}"))
			{
				run.Play(ToLobby + "send Touch_WarriorBlass\nwait 1\nsend ok\nwait 2\nshow\ntap 01_Button_Play_01\nwait 2\nshow\n");
				Assert.Equal("PageLoading", run.Shown(0)[0]);
				Assert.Equal(2, run.Posts("isTerms").Count);
				Assert.Equal("PageServerList", run.Shown(1)[0]);
			}
		}

		// Job 9: Escape asks before quitting and Cancel goes back; three idle minutes in the
		// background, a popup open, lead back to the server list, and the popup opens again; OK quits the game.
		[Fact]
		public void QuitAsksAndIdleTimeOutLeadsToTheServerList()
		{
			using (var run = GameRun.On("lobby"))
			{
				run.Play(ToLobby + "key Escape\nwait 1\nshow\nsend cancel\nwait 1\nsend PopLevelUp\nwait 1\naway 200\nwait 2\nshow\n" +
					"tap 03_Button_Enter_01\nwait 2\ntap 01_Button_HeroSelect\nwait 3\nsend PopLevelUp\nwait 1\nshow\nsend ok\nwait 1\nkey Escape\nwait 1\nsend ok\nwait 1\nshow\n");
				Assert.Contains("PopQuit/02_Text_Explanation = 结束游戏?", run.Shown(0));
				var list = run.Shown(1);
				Assert.Equal("PageServerList", list[0]);
				Assert.DoesNotContain(list, l => l.StartsWith("PopQuit"));
				Assert.Equal(2, run.Posts("sL").Count);
				Assert.DoesNotContain(list, l => l.StartsWith("PopLevelUp"));
				Assert.Contains("PopLevelUp/01_Text_Level = Lv. 5", run.Shown(2));
				Assert.Equal(run.Shown(2), run.Shown(-1));
			}
		}

		// Job 10: a tutorial whose flag is not passed shows over its page and over its popup; a touch
		// ends it and records it as passed, so it does not show again.
		[Fact]
		public void TutorialShowsOverItsPageAndPopupUntilTouched()
		{
			using (var run = GameRun.On("lobby", "do=start.json", Start("1111111111011111111111101111", 5)))
			{
				run.Play(ToLobby + "show\ntap TouchPanel\nwait 1\nsend PopLevelUp\nwait 1\nshow\ntap TouchPanel\nsend ok\nwait 1\n" +
					"send MoveToHelp\nwait 2\nsend MoveToBack\nwait 2\nsend PopLevelUp\nwait 1\nshow\n");
				Assert.Contains("T_PageHeroLobby/0/text = PageHeroLobby", run.Shown(0));
				Assert.Contains("T_PageHeroLobby/0/click = > Next", run.Shown(0));
				var pop = run.Shown(1);
				Assert.Contains("PopLevelUp/01_Text_Level = Lv. 5", pop);
				Assert.Contains("T_PopLevelUp/0/text = PopLevelUp", pop);
				Assert.DoesNotContain(pop, l => l.StartsWith("T_PageHeroLobby"));
				var again = run.Shown(2);
				Assert.Equal("PageHeroLobby", again[0]);
				Assert.Contains("PopLevelUp/01_Text_Level = Lv. 5", again);
				Assert.DoesNotContain(again, l => l.StartsWith("T_"));
			}
		}

		// Jobs 10 and 8: during the tutorial a level-1 hero finds the temple locked ("N级开放。") and
		// the options closed ("尚未达到进入等级.").
		[Fact]
		public void TutorialLevelLocks()
		{
			using (var run = GameRun.On("lobby", "do=start.json", Start("0111111111111111111111111111", 1)))
			{
				run.Play(ToLobby + "send MoveToTemple\nwait 1\nshow\nsend ok\nwait 1\nsend MoveToOption\nwait 1\nshow\n");
				Assert.Contains("PopAlert/02_Text_Explanation = 2级开放。", run.Shown(0));
				Assert.Equal("PageHeroLobby", run.Shown(1)[0]);
				Assert.Contains("PopAlert/02_Text_Explanation = 尚未达到进入等级.", run.Shown(1));
				Assert.DoesNotContain(run.Output.Split('\n'), l => l.StartsWith("T_"));
			}
		}
	}
}
