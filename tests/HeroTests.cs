using System.Linq;
using Xunit;

namespace Tests
{
	// Jobs 11-13: the hero's stats and buffs, another hero's info, the party and the sub-heroes,
	// each from the lobby against the replies of tests/data/hero (a level 25 hero with buffs,
	// two allies and three sub-heroes).
	public class HeroTests
	{
		const string ToLobby = GameRun.ToLobby;
		const string ToAllyBuffs = ToLobby + "send MoveToSkillBuffAlly\nwait 1\n";
		const string ToParty = ToLobby + "send MoveToParty\nwait 2\n";

		// The requests sent without a do field (the pages' own reads).
		static string[] Requests(GameRun run)
		{
			return run.Server.Posted.Where(p => p.Get("do") == null).Select(p => p.Get("request")).ToArray();
		}

		// Job 11: the stat sheet asks for the summary and shows it; the physical attack is the sum
		// less the elements, the discounts are fractions shown as percents.
		[Fact]
		public void HeroSummaryShowsTheStatsTheServerSends()
		{
			using (var run = GameRun.On("hero"))
			{
				run.Play(ToLobby + "send MoveToHeroSummary\nwait 2\nshow\n");
				var sheet = run.Shown();
				Assert.Equal("PageHeroSummary", sheet[0]);
				Assert.Contains("PageHeroSummary/02_Text_ExpPercent = 25%", sheet);
				Assert.Contains("PageHeroSummary/Text_Parameter_Total_Atack = 120", sheet);
				Assert.Contains("PageHeroSummary/Text_Parameter_Phtsic_Attack = 80", sheet);
				Assert.Contains("PageHeroSummary/Text_Parameter_KingCharm = 24", sheet);
				Assert.Contains("PageHeroSummary/Text_Parameter_Charm_ItemSale = 8%", sheet);
				Assert.Contains("PageHeroSummary/Text_Parameter_Resistance = 11%", sheet);
				Assert.Contains("herosummary", Requests(run));
			}
		}

		// Job 11: the buff page shows the alliance buffs and the hero's own (a potion apart), a buff's
		// popup its remaining time; when an alliance buff runs out the buffs are asked for again; an
		// alliance buff's icon opens its popup.
		[Fact]
		public void BuffPageCountsDownAndAsksAgainWhenABuffEnds()
		{
			using (var run = GameRun.On("hero"))
			{
				run.Play(ToLobby + "send MoveToSkillBuff\nwait 1\nshow\npress 02_HeroBuff/Button_HeroBuff_SkillImage\nrelease\nwait 1\nshow\n"
					+ "send close\nwait 8\nshow\npress 0002_Img_AllanceBuff_Second_Hero\nrelease\nwait 1\nshow\n");
				var page = run.Shown(0);
				Assert.Contains("PageSkillBuff/01_Text_Title_HeroName = Bob", page);
				Assert.Contains("PageSkillBuff/0002_Img_AllanceBuff_Second_Hero_Text = 30分 0秒", page);
				Assert.Contains("PageSkillBuff/0003_Img_AllanceBuff_Third_Hero_Text = 8秒", page);
				Assert.Contains("PageSkillBuff/01_HeroBuff/Button_HeroBuff_PosionImage [button]", page);
				Assert.Contains("PageSkillBuff/01_HeroBuff/Buff_Remain_Time = 120分", page);
				Assert.Contains("PageSkillBuff/02_HeroBuff/Button_HeroBuff_SkillImage [button]", page);
				var pop = run.Shown(1);
				Assert.Contains("PopSkillBuff/02_Text_Buff_Name = 守护祝福", pop);
				Assert.Contains("PopSkillBuff/02_Text_Buff_Time = 剩余时间 : 1分 26秒", pop);
				Assert.Contains("PopSkillBuff/03_Label_Buff_Explanation = 说明 : 防御+5%", pop);
				Assert.Equal(new[] { "mybfI" }, Requests(run));
				var again = run.Shown(2);
				Assert.Contains("PageSkillBuff/0003_Img_AllanceBuff_Third_Hero_Text = 9分 57秒", again);
				Assert.DoesNotContain(again, l => l.StartsWith("PageSkillBuff/02_HeroBuff"));
				var ally = run.Shown(3);
				Assert.Contains("PopSkillBuff/02_Text_Buff_Name = 守护祝福", ally);
				Assert.Contains("PopSkillBuff/02_Text_Buff_Time = 剩余时间 : 29分 46秒", ally);
			}
		}

		// Job 11: the alliance page lists the allies with their ranks and buffs (none for one); a buff
		// of the hero's and one of an ally's show their own remaining times, the page's counting down
		// from the time left now, as the popup's. The hero's own page needs no request: the start
		// brought the allies.
		[Fact]
		public void AllyBuffPageListsAlliesAndTheirBuffs()
		{
			using (var run = GameRun.On("hero"))
			{
				run.Play(ToAllyBuffs + "show\npress 0001_Img_AllanceBuff_First_Hero\nrelease\nwait 1\nshow\nsend close\nwait 1\nshow\n"
					+ "press 01_AllianceHero/0102_Img_AllanceBuff_Second\nrelease\nwait 1\nshow\n");
				var page = run.Shown(0);
				Assert.Contains("PageSkillBuffAlly/02_Text_Alliance_Number = 同盟成员 : 2人", page);
				Assert.Contains("PageSkillBuffAlly/01_AllianceHero/01_Text_AllyHeroName = Carol", page);
				Assert.Contains("PageSkillBuffAlly/01_AllianceHero/02_Text_AllyHeroRanking = 总排行 : 7", page);
				Assert.Contains("PageSkillBuffAlly/02_AllianceHero/01_Text_AllyHeroName = Dave", page);
				Assert.Contains("PageSkillBuffAlly/02_AllianceHero/03_Text_NoAllyBuff = ", page);
				Assert.DoesNotContain(page, l => l.StartsWith("PageSkillBuffAlly/02_AllianceHero/0201"));
				Assert.DoesNotContain(page, l => l.StartsWith("PageSkillBuffAlly/03_AllianceHero"));
				Assert.Contains("PageSkillBuffAlly/0001_Img_AllanceBuff_First_Hero_Text = 1小时 0分 0秒", page);
				Assert.Contains("PopSkillBuff/02_Text_Buff_Time = 剩余时间 : 59分 55秒", run.Shown(1));
				Assert.Contains("PageSkillBuffAlly/0001_Img_AllanceBuff_First_Hero_Text = 59分 55秒", run.Shown(2));
				var ally = run.Shown(3);
				Assert.Contains("PopSkillBuff/02_Text_Buff_Name = 财富祝福", ally);
				Assert.Contains("PopSkillBuff/02_Text_Buff_Time = 剩余时间 : 9分 53秒", ally);
				Assert.Empty(Requests(run));
			}
		}

		// Job 11: an alliance buff in the mail opens the buff popup with the buff's name and duration.
		[Fact]
		public void MailBuffOpensTheRewardBuffPopup()
		{
			using (var run = GameRun.On("mail"))
			{
				run.Play(ToLobby + "send MoveToPost\nwait 2\ntap 05_Button_Ally\nwait 2\ntap 00_Button_Letter(Clone)\nwait 2\nsend Button_Load_Buff_2\nwait 1\nshow\n");
				var pop = run.Shown();
				Assert.Contains("PopRewardBuff/03_Text_Title = BUFF信息", pop);
				Assert.Contains("PopRewardBuff/04_Text_Ment = 购买了以下同盟BUFF.", pop);
				Assert.Contains("PopRewardBuff/02_Text_Buff_Name = 财富祝福", pop);
				Assert.Contains("PopRewardBuff/02_Text_Buff_Time = 持续时间 : 02:00:00", pop);
			}
		}

		// Job 12: an ally's name opens his info, asked for by name: stats, a buff with its time, a
		// piece of gear; the next ally's info is asked for again and shows his own.
		[Fact]
		public void HeroInfoAsksForEachHeroItShows()
		{
			using (var run = GameRun.On("hero"))
			{
				run.Play(ToAllyBuffs + "press 01_AllianceHero/01_Text_AllyHeroName\nsend PopUp_HeroInfo\nrelease\nwait 2\nshow\n"
					+ "press 03_Img_AllanceBuff_Third\nrelease\nwait 1\nshow\nsend close\nwait 1\ntap 04_Item_Weapon_Quest\nwait 1\nshow\nsend cancel\nwait 1\n"
					+ "send MoveToBack\nwait 2\npress 02_AllianceHero/01_Text_AllyHeroName\nsend PopUp_HeroInfo\nrelease\nwait 2\nshow\n");
				var carol = run.Shown(0);
				Assert.Equal("PageHeroInfo", carol[0]);
				Assert.Contains("PageHeroInfo/02_Text_Hero_Name = Carol", carol);
				Assert.Contains("PageHeroInfo/04_Text_Hero_Attack = 攻击力 : 1,200", carol);
				Assert.Contains("PageHeroInfo/05_Text_Hero_DEF = 防御力 : 60", carol);
				Assert.Contains("PopSkillBuff/02_Text_Buff_Name = 力量祝福", run.Shown(1));
				Assert.Contains("PopSkillBuff/02_Text_Buff_Time = 剩余时间 : 11分 33秒", run.Shown(1));
				Assert.Contains(run.Shown(2), l => l.StartsWith("PopItem_WeaponAmor_Default/02_Text_Explanation_Top = [00ff00]Sword[-]"));
				var dave = run.Shown(3);
				Assert.Contains("PageHeroInfo/02_Text_Hero_Name = Dave", dave);
				Assert.Contains("PageHeroInfo/05_Text_Hero_DEF = 防御力 : 900", dave);
				Assert.DoesNotContain(dave, l => l.Contains("AllanceBuff"));
				Assert.Equal(new[] { "inEH:udinfo-Carol", "inEH:udinfo-Dave" }, Requests(run));
			}
		}

		// Jobs 11, 12: two allies with the same buff show each his own time, on the alliance page and in his info.
		[Fact]
		public void AlliesWithTheSameBuffShowTheirOwnTimes()
		{
			using (var run = GameRun.On("hero", QuestTests.Changed("hero", "do=start.json", "[\"Dave\",9,[]", "[\"Dave\",9,[301,900]")
				.Concat(QuestTests.Changed("hero", "request=inEH:udinfo-Dave.json", ",900,0,0,0]", ",900,301,0,0]")).ToArray()))
			{
				run.Play(ToAllyBuffs + "press 02_AllianceHero/0201_Img_AllanceBuff_First\nrelease\nwait 1\nshow\nsend close\nwait 1\n"
					+ "press 02_AllianceHero/01_Text_AllyHeroName\nsend PopUp_HeroInfo\nrelease\nwait 2\npress 01_Img_AllanceBuff_First\nrelease\nwait 1\nshow\n");
				Assert.Contains("PopSkillBuff/02_Text_Buff_Name = 力量祝福", run.Shown(0));
				Assert.Contains("PopSkillBuff/02_Text_Buff_Time = 剩余时间 : 14分 55秒", run.Shown(0));
				Assert.Contains("PopSkillBuff/02_Text_Buff_Time = 剩余时间 : 14分 52秒", run.Shown(1));
			}
		}

		// Job 13: the party shows its slots (a member, an open one, locked ones with their price) and
		// what the members add; a slot above the hero's level can't be bought, the tapped one is
		// unlocked by its own number and opens.
		[Fact]
		public void PartyShowsSlotsAndUnlocksTheTappedSlot()
		{
			using (var run = GameRun.On("hero"))
			{
				run.Play(ToParty + "show\ntap 02_Slot/06_Manage_Button\nwait 1\nshow\nsend ok\nwait 1\n"
					+ "tap 01_Slot/06_Manage_Button\nwait 1\nshow\nsend Ok\nwait 2\nshow\n");
				var party = run.Shown(0);
				Assert.Contains("PageParty/00_Slot/01_Text_Name = Arthur", party);
				Assert.Contains("PageParty/00_Slot/01_Text_Button = 变更", party);
				Assert.Contains("PageParty/01_Slot/01_Text_Button = 解除锁定", party);
				Assert.Contains("PageParty/02_Slot/02_Text_Crystal = X 40", party);
				Assert.Contains("PageParty/03_Text_Ability_Info = 增加 移动力 : +2\\n增加 攻击力 : +10\\n增加 防御力 : +5\\n", party);
				Assert.Contains("PopAlert/02_Text_Explanation = 您目前还不能购买", run.Shown(1));
				Assert.Contains("PopPartyUnlock/02_Text_Explanation = [[FFFF00] 等级限制 20[-] ] 英雄栏位锁定状态.\\n\\n消耗[FF33FF]20[-]个水晶解除被锁定的英雄栏位?", run.Shown(2));
				var unlock = run.Posts("party").Single();
				Assert.Equal("unlock:2", unlock.Get("cmd"));
				Assert.Equal("psL:crystal", unlock.Get("request"));
				Assert.Contains("PageParty/01_Slot/01_Text_Name = 安排", run.Shown(3));
				Assert.Equal(new[] { "ps:psL" }, Requests(run));
			}
		}

		// Job 13: from a member's slot the heroes can leave (none can join while the open slots are
		// full, then all can); from the page's manage button each can be dismissed for good.
		[Fact]
		public void PartyManageJoinsLeavesAndKicks()
		{
			using (var run = GameRun.On("hero"))
			{
				run.Play(ToParty + "tap 00_Slot/06_Manage_Button\nwait 2\ntap 01_Slot/06_Manage_Button\ntap 00_Slot/06_Manage_Button\nwait 1\nshow\n"
					+ "send ok\nwait 2\nshow\nsend MoveToBack\nwait 2\nsend MoveToPartyManage\nwait 2\ntap 01_Slot/06_Manage_Button\nwait 1\nsend ok\nwait 2\nshow\n");
				var manage = run.Shown(0);
				Assert.Contains("PagePartyManage/00_Slot/01_Text_Button = 驱逐", manage);
				Assert.Contains("PagePartyManage/01_Slot/01_Text_Name = Merlin", manage);
				Assert.Contains("PagePartyManage/01_Slot/01_Text_Button = 无法加入", manage);
				Assert.Contains("PopNormal/02_Text_Explanation = [ffffff]Lv.1 Arthur[-] 将(英雄)\\n驱逐骑士团?", manage);
				var left = run.Shown(1);
				Assert.Contains("PagePartyManage/00_Slot/01_Text_Button = 加入", left);
				Assert.Contains("PagePartyManage/02_Slot/01_Text_Button = 加入", left);
				Assert.Contains("PagePartyManage/01_Slot/01_Text_Name = Lancelot", run.Shown(2));
				Assert.Contains("PagePartyManage/01_Slot/01_Text_Button = 永久退出", run.Shown(2));
				var posts = run.Posts("party");
				Assert.Equal(new[] { "leave:1", "kick:2" }, posts.Select(p => p.Get("cmd")));
				Assert.Equal(new[] { "ps:psH:h1", "ps:psH" }, posts.Select(p => p.Get("request")));
			}
		}

		// Job 13: a member who leaves the party and joins again shows in his slot with his level.
		[Fact]
		public void PartyMemberWhoRejoinsShowsAgain()
		{
			using (var run = GameRun.On("hero"))
			{
				run.Play(ToParty + "tap 00_Slot/06_Manage_Button\nwait 2\ntap 01_Slot/06_Manage_Button\ntap 00_Slot/06_Manage_Button\nwait 1\nsend ok\nwait 2\nsend MoveToBack\nwait 2\nshow\n"
					+ "tap 00_Slot/06_Manage_Button\nwait 2\ntap 00_Slot/06_Manage_Button\nwait 1\nsend ok\nwait 2\nsend MoveToBack\nwait 2\nshow\n");
				Assert.Contains("PageParty/00_Slot/01_Text_Name = 安排", run.Shown(0));
				Assert.Equal(new[] { "leave:1", "join:1" }, run.Posts("party").Select(p => p.Get("cmd")));
				Assert.Contains("PageParty/00_Slot/01_Text_Name = Arthur", run.Shown(1));
				Assert.Contains("PageParty/00_Slot/02_Text_Level = Lv. 1", run.Shown(1));
			}
		}

		// Job 13: a quest whose result drops a sub-hero (htemp: its id and the drop's number) offers him
		// with the free party slots; taking him posts the drop's number and the quest goes on to its end.
		[Fact]
		public void QuestDropsASubHeroWhoIsTaken()
		{
			using (var run = GameRun.On("quest", QuestTests.Changed("quest", QuestTests.Pf, "\"qtemp\":[7001,2,\"t1\",7002,1,\"t2\"],\"htemp\":[]", "\"qtemp\":[],\"htemp\":[801,\"55\"]")
				.Concat(new[] { "do=party&cmd=hget:55&request=htemp.json", "{\"htemp\":[]}" }).ToArray()))
			{
				run.Play(QuestTests.ToQuests + QuestTests.Attack + "send ok\nwait 2\nshow\nsend Button_Get\nwait 2\nshow\n");
				var pop = run.Shown(0);
				Assert.Contains("PopRewardHero/02_Label_Hero_Name = [00ff00]Courier[-]英雄希望加入您的骑士团.", pop);
				Assert.Contains("PopRewardHero/03_Text_Slot_Num = 组队栏位 : 0/20", pop);
				Assert.Contains("PopRewardHero/01_Text_Confirm = 加入", pop);
				var get = run.Posts("party").Single();
				Assert.Equal("hget:55", get.Get("cmd"));
				Assert.Equal("htemp", get.Get("request"));
				Assert.DoesNotContain(run.Shown(1), l => l.StartsWith("PopRewardHero/"));
				Assert.Contains("PopClearAllStep/01_Text_QuestName = Wolves", run.Shown(1));
			}
		}

		// Job 13: the hero shop's info button opens the sub-hero catalogue: a page of six from the table.
		[Fact]
		public void SubHeroListShowsTheCatalogue()
		{
			using (var run = GameRun.On("hero"))
			{
				run.Play(ToLobby + "send MoveToShopList\nwait 2\nsend MovePageToShopHero\nwait 2\ntap 03_Info_Button\nwait 2\nshow\n");
				var list = run.Shown();
				Assert.Equal("PageSubHeroList", list[0]);
				Assert.Contains("PageSubHeroList/02_Txt_Area_Number = 1 >> 28 ", list);
				Assert.Contains("PageSubHeroList/01_Text_Name = Arthur", list);
				Assert.Contains("PageSubHeroList/06_Text_Name = Tristan", list);
				Assert.Contains("PageSubHeroList/03_Text_Cost = 5000", list);
			}
		}
	}
}
