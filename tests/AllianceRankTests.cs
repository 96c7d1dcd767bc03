using System.Linq;
using Xunit;

namespace Tests
{
	// Jobs 52-55: the ally, enemy and block lists, the rankings, the achievements and the daily
	// missions, each opened from the lobby's bottom menu.
	public class AllianceRankTests
	{
		const string ToLobby = GameRun.ToLobby;
		const string Row = "PageDailyQuest/01_Quest_Scroll/DailyQuestRow(Clone)/";

		// Job 52: the ally list (asked anew once the start's is 45 s old) shows ranks and the join cool-down; an empty name is refused;
		// checked allies are removed, a typed name is invited, a row opens the hero's info.
		[Fact]
		public void AllyListRemovesInvitesAndOpensAHero()
		{
			using (var run = GameRun.On("alliance"))
			{
				run.Play(ToLobby + "wait 45\nsend MoveToAlliance\nwait 2\nshow\nsend AddUser\nwait 1\nshow\nsend ok\nwait 1\n"
					+ "tap 00_UserRow(Clone)/01_Button_CheckBox\nsend RemoveUser\nwait 1\nshow\n"
					+ "tap 05_Button_Name\ntype Dan\nsend AddUser\nwait 1\nshow\nsend ok\nwait 1\ntap 00_UserRow/02_Button_User\nwait 1\n");
				var list = run.Shown(0);
				Assert.Contains("PageAlliance/00_Button_Ally/Text_Name = 同盟(2)", list);
				Assert.Contains("PageAlliance/00_UserRow/01_Text_Name = Ann", list);
				Assert.Contains("PageAlliance/00_UserRow/02_Text_Rank = 总排行 : 12", list);
				Assert.Contains("PageAlliance/00_UserRow(Clone)/02_Text_Rank = 总排行 : 40", list);
				Assert.Contains(list, l => l.StartsWith("PageAlliance/02_Text_Cooltime = 加入同盟冷却时间还未结束 :\\n00:01:"));
				Assert.Contains("PopAlert/02_Text_Explanation = 请输入玩家名称", run.Shown(1));
				Assert.Contains("PageAlliance/00_Button_Ally/Text_Name = 同盟(1)", run.Shown(2));
				Assert.DoesNotContain(run.Shown(2), l => l.Contains("Cid"));
				Assert.Contains("PopAlert/02_Text_Explanation = 您已邀请[00ff00]Dan[-]勇士加入同盟.", run.Shown(3));
				var mail = run.Posts("mail");
				Assert.Equal("delmupI:Cid", mail[0].Get("cmd"));
				Assert.Equal("mupI:mybfI:h1:at", mail[0].Get("request"));
				Assert.Equal("addmupI:Dan", mail[1].Get("cmd"));
				Assert.Equal("inEH:udinfo-Ann", run.Server.Posted.Last().Get("request"));
			}
		}

		// Job 52: naming an ally as an enemy asks first; confirmed, the ally moves to the enemies.
		[Fact]
		public void AnAllyNamedAsEnemyIsAskedAboutFirst()
		{
			using (var run = GameRun.On("alliance"))
			{
				run.Play(ToLobby + "wait 45\nsend MoveToAlliance\nwait 2\ntap 01_Button_Enemy\nwait 1\nshow\n"
					+ "tap 05_Button_Name\ntype Ann\nsend AddUser\nwait 1\nshow\nsend ok\nwait 1\nshow\n");
				Assert.Contains("PageAlliance/00_UserRow/01_Text_Name = Eve", run.Shown(0));
				Assert.Contains("PageAlliance/01_Button_Enemy/Text_Name = 敌对(1)", run.Shown(0));
				Assert.Contains(run.Shown(1), l => l.StartsWith("PopNormal/02_Text_Explanation = [[00ff00]Ann[-]]勇士与您已是同盟关系."));
				var enemy = run.Posts("map").Single();
				Assert.Equal("rgenemy:Ann", enemy.Get("cmd"));
				Assert.Equal("mueI", enemy.Get("request"));
				var after = run.Shown(2);
				Assert.Contains("PageAlliance/00_Button_Ally/Text_Name = 同盟(1)", after);
				Assert.Contains("PageAlliance/01_Button_Enemy/Text_Name = 敌对(2)", after);
				Assert.Contains("PageAlliance/00_UserRow(Clone)/01_Text_Name = Ann", after);
			}
		}

		// Job 53: the weekly reward page, taking the reward, the total ranking and a search that
		// moves to the page of the hero found (an empty search sends nothing); a row asks for its hero's info.
		[Fact]
		public void RankingShowsWeekRewardListsAndFindsAHero()
		{
			using (var run = GameRun.On("alliance"))
			{
				run.Play(ToLobby + "send MoveToRank\nwait 2\nshow\nsend Touch_RewardReceive\nwait 1\nshow\nsend ok\nwait 1\n"
					+ "send Touch_TotalRankButton\nwait 1\nshow\nsend Touch_HeroRankingButton\n"
					+ "tap 03_Button_SearchHeroName_Imput\ntype Ann\nsend Touch_HeroRankingButton\nwait 2\nshow\ntap 01_Button_AllanceHero\nwait 1\n");
				var week = run.Shown(0);
				Assert.Contains("PageRank/01_Text_MyWeekRanking = 我的周排名:5", week);
				Assert.Contains("PageRank/01_Text_UserCount = 80人", week);
				Assert.Contains("PageRank/02_Text_RCrystal = 3", week);
				Assert.Contains("PageRank/02_Text_BCrystal = 3个", week);
				Assert.Contains("PageRank/00_Target = 第1  :\\n第2 ~ 第10  :\\n", week);
				Assert.Contains("PageRank/01_Reward = x 5\\nx 3\\n", week);
				Assert.Contains("PopAlert/02_Text_Explanation = 获得3个Gem", run.Shown(1));
				var total = run.Shown(2);
				Assert.Contains("PageRank/01_Button_AllanceHero/01_Text_HeroName = Zed", total);
				Assert.Contains("PageRank/02_Text_Race = 暗夜", total);
				Assert.Contains("PageRank/02_Text_RankingPoint = 180,000", total);
				Assert.Contains("PageRank/02_Txt_Area_Number = 1 >> 2", total);
				Assert.Contains("PageRank/03_Text_MyRanking_Point = 12", total);
				var found = run.Shown(3);
				Assert.Contains("PageRank/01_Button_AllanceHero/01_Text_HeroName = Ann", found);
				Assert.Contains("PageRank/02_Txt_Area_Number = 2 >> 2", found);
				var ranks = run.Server.Posted.Where(p => p.Get("t") != null).Select(p => p.Get("request") + " " + p.Get("t") + " " + p.Get("p")).ToList();
				Assert.Equal(new[] { "wr:rank:hR-Bob r 1", "rank t 1", "rank:hR-Ann t 1", "rank t 2" }, ranks);
				Assert.Equal("wr:r2", run.Posts("ranking").Single().Get("request"));
				Assert.Equal("inEH:udinfo-Ann", run.Server.Posted.Last().Get("request"));
			}
		}

		// Job 54: the achievement replies reach AchievementManager; the page shows the points, the
		// awards, the rows of one kind with their progress, and the steps of a row.
		[Fact]
		public void AchievementsShowPointsAwardsRowsAndSteps()
		{
			using (var run = GameRun.On("alliance"))
			{
				run.Play(ToLobby + "send MoveToAchievement\nwait 2\nsend showIndividual\nwait 1\nshow\n"
					+ "tap AchievementRow(Clone)/05_Button_Detailed\nwait 1\nshow\n");
				Assert.Equal("/achievement.php", run.Posts("achievement").Single().Path);
				var page = run.Shown(0);
				Assert.Contains("PageAchievement/01_Text_Achievement_Sum = 当前成就点数：120", page);
				Assert.Contains("PageAchievement/01_Exchange_Sum = 成就总积分：300", page);
				Assert.Contains("PageAchievement/AwardPaging/AchAward(Clone)/01_Text_QuestName = Reach 20 points", page);
				Assert.Contains("PageAchievement/AwardPaging/AchAward(Clone)/02_Text_QuestAward = 100 gold", page);
				Assert.Contains("PageAchievement/AchievementPaging/AchievementRow(Clone)/01_Title = 等级", page);
				Assert.Contains("PageAchievement/AchievementPaging/AchievementRow(Clone)/03_Finish = 75%", page);
				Assert.Contains("PageAchievement/AchievementPaging/AchievementRow(Clone)/02_Content = Buyer:buy items", page);
				Assert.Contains("PageAchievement/AchievementPaging/AchievementRow(Clone)/03_Finish = 25%", page);
				var steps = run.Shown(1).Where(l => l.StartsWith("PopAchievementDetail")).ToList();
				Assert.Contains("PopAchievementDetail/03_Text_Title = 等级", steps);
				Assert.Equal(new[] { "100%", "75%" }, steps.Where(l => l.Contains("02_Item_Finish")).Select(l => l.Split(" = ")[1]));
				Assert.Contains("PopAchievementDetail/07_AchievementList/AchievementListItem(Clone)/03_Item_Point = 10点", steps);
			}
		}

		// Job 54: a finished award is claimed, the list is asked for again and the award goes last;
		// with nothing left finished, claim-all is disabled and sends nothing.
		[Fact]
		public void ClaimingAnAwardReloadsAndDisablesClaimAll()
		{
			string reload = System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppContext.BaseDirectory, "data", "alliance", "do=achievement.json")).Replace("\"a1_isfinsh\":1", "\"a1_isfinsh\":2");
			using (var run = GameRun.On("alliance", "do=achievement#2.json", reload))
			{
				run.Play(ToLobby + "send MoveToAchievement\nwait 2\nsend showAward\ntap AchAward(Clone)/03_Button_Receive\nwait 2\nshow\n"
					+ "tap 06_AwardPaging_Button\nwait 1\n");
				var claim = run.Posts("achievement_reward").Single();
				Assert.Equal("1", claim.Get("achievement_type"));
				Assert.Equal("1", claim.Get("achievement_id"));
				Assert.Equal("inS", claim.Get("request"));
				Assert.Equal("/index.php", claim.Path);
				Assert.Equal(2, run.Posts("achievement").Count);
				var names = run.Shown(0).Where(l => l.Contains("01_Text_QuestName = Reach")).ToList();
				Assert.Equal("PageAchievement/AwardPaging/AchAward(Clone)/01_Text_QuestName = Reach 20 points", names[0]);
				Assert.Equal("PageAchievement/AwardPaging/AchAward(Clone)/01_Text_QuestName = Reach 10 points", names.Last());
			}
		}

		// Job 55: the missions show progress and rewards; a finished one is claimed and the list
		// reloaded; an unfinished one sends nothing; the daily award is claimed.
		[Fact]
		public void DailyMissionsClaimFinishedOnesOnly()
		{
			string reload = System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppContext.BaseDirectory, "data", "alliance", "do=mission.json")).Replace("\"mission_isfinsh\":1", "\"mission_isfinsh\":2");
			using (var run = GameRun.On("alliance", "do=mission#2.json", reload))
			{
				run.Play(ToLobby + "send MoveToMission\nwait 2\nshow\ntap DailyQuestRow(Clone)/04_Button_Receive\nwait 2\nshow\n"
					+ "tap DailyQuestRow(Clone)/04_Button_Receive\nwait 1\ntap DailyAwardRow(Clone)/03_Button_Receive\nwait 1\n");
				Assert.Equal("/mission_day.php", run.Posts("mission")[0].Path);
				var rows = run.Shown(0).Where(l => l.Contains(" = ") && l.Contains("DailyQuestRow")).Select(l => l.Replace(Row, "")).ToList();
				Assert.Equal(new[] { "04_Button_Receive/Text = 领取", "01_Text_QuestName = Donate 5W gold", "02_Text_QuestFinish = 5W/5W", "03_Text_QuestAward = 5水晶",
					"04_Button_Receive/Text = 未完成", "01_Text_QuestName = Win 5 quests", "02_Text_QuestFinish = 3/5", "03_Text_QuestAward = 2W金币" }, rows);
				Assert.Contains("PageDailyQuest/01_Award_Scroll/DailyAwardRow(Clone)/01_Text_QuestName = Daily chest", run.Shown(0));
				var claims = run.Posts("mission_day_reward").Select(p => p.Get("mission_type") + " " + p.Get("mission_id") + " " + p.Get("request")).ToList();
				Assert.Equal(new[] { "1 2 crystal", "2 7 inS" }, claims);
				Assert.Equal(3, run.Posts("mission").Count);
				var after = run.Shown(1).Where(l => l.Contains(" = ") && l.Contains("DailyQuestRow")).Select(l => l.Replace(Row, "")).ToList();
				Assert.Equal(new[] { "04_Button_Receive/Text = 未完成", "04_Button_Receive/Text = 已领取" }, after.Where(l => l.StartsWith("04_")));
			}
		}
	}
}
