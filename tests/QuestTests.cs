using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
	// Jobs 31-35: quest zones and lists, running a quest, its loot, quest and monster info, HP recovery,
	// each from the player's start against the replies of tests/data/quest.
	public class QuestTests
	{
		const string ToZones = GameRun.ToLobby + "send MoveToQuestZone\nwait 2\n";
		internal const string ToQuests = ToZones + "tap 03_Illustration_Button_01\nwait 4\n";
		internal const string Attack = "tap 07_AttackButton\nwait 6\n";
		const string Row = "PageQuest/01_Quest_Scroll/QuestRow(Clone)/";
		const string Loot = "PopDropItemList/08_Item_Scroll/QuestDropItemRow(Clone)/";
		/// <summary>
		/// This is the pf reply's file name. It is internal so other test classes can pass it to
		/// Changed.
		/// </summary>
		internal const string Pf = "do=quests&cmd=pf&request=qtemp:htemp:inCH:h7:mailN.json";

		// A reply of tests/data with one piece of its text replaced: (file name, JSON text).
		internal static string[] Changed(string folder, string file, string from, string to)
		{
			// The file is read from the build output's data folder, so tests/data must be copied
			// there with the build.
			string text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", folder, file));
			// Without this check, a from that no longer matches would leave Replace a no-op, and
			// the test would run on the unchanged reply.
			Assert.Contains(from, text);
			// Replace changes every occurrence, so from must be specific enough to hit only the
			// intended field.
			return new[] { file, text.Replace(from, to) };
		}

		// The way in's hero with other start values.
		static string[] Start(string from, string to) { return Changed("wayin", "do=start.json", from, to); }

		// The same with another HP, which the quest list's and the inventory's replies (inEH, inH) hold too.
		static string[] Hp(string from, string to, string hp)
		{
			// Example: Hp(",80,100,", ",3,100,", "3") gives HP 3 in the start and turns
			// "80,100,40,30" into "3,100,40,30" in both replies, so every page agrees on HP 3 of
			// 100.
			return Start(from, to).Concat(Changed("quest", "do=quests&cmd=ls&request=inEH:psH.json", "80,100,40,30", hp + ",100,40,30"))
				.Concat(Changed("quest", "request=inCH:inEH:inH:inS:r2.json", "80,100,40,30", hp + ",100,40,30")).ToArray();
		}

		// Job 31: a zone opens when the zone list holds it and the hero's level reaches it (else its
		// entry level shows); the chosen zone lists its quests, a running one with its mobs' state.
		[Fact]
		public void ZonesOpenByListAndLevelAndAZoneListsItsQuests()
		{
			using (var run = GameRun.On("quest"))
			{
				run.Play(ToZones + "show\ntap 03_Illustration_Button_01\nwait 4\nshow\n");
				var zones = run.Shown(0);
				Assert.Contains("PageQuestZone/04_Text_AreaName_01 = Meadow", zones);
				Assert.Contains("PageQuestZone/04_Text_AreaName_02 = Marsh", zones);
				Assert.Contains("PageQuestZone/05_Text_LimitLevel_03 = 进入等级 9", zones);
				Assert.Contains("PageQuestZone/05_Text_LimitLevel_04 = 进入等级 20", zones);
				var list = run.Shown(1);
				Assert.Equal("PageQuest", list[0]);
				Assert.Contains(Row + "02_Text_QuestName = Wolves", list);
				Assert.Contains(Row + "06_Text_LimitParty = 骑士团 1", list);
				Assert.Contains(Row + "02_Text_QuestName = Ogre", list);
				Assert.Contains(Row + "05_Text_LimitLevel = 等级 2", list);
				Assert.Contains(Row + "QuestNormal(Clone)/03_Text_MobNumber_1 = 0", list);
				Assert.Contains(Row + "QuestNormal(Clone)/03_Text_MobNumber_3 = 3", list);
				Assert.Contains(Row + "QuestNamed(Clone)/01_MobButton [button]", list);
				var posts = run.Posts("quests");
				Assert.Equal(new[] { "zn", "ls" }, posts.Select(p => p.Get("cmd")));
				Assert.Equal("1", posts[1].Get("qzid"));
				Assert.Equal("inEH:psH", posts[1].Get("request"));
			}
		}

		// Job 31: a zone with no running quest (no rqtL in the reply) lists its quests all the same.
		[Fact]
		public void AZoneWithNoRunningQuestListsItsQuests()
		{
			// The leading comma goes out with rqtL so the JSON stays valid.
			using (var run = GameRun.On("quest", Changed("quest", "do=quests&cmd=ls&request=inEH:psH.json", ",\"rqtL\":[101,1,0,20,30]", "")))
			{
				run.Play(ToQuests + "show\n");
				var list = run.Shown(0);
				Assert.Contains(Row + "02_Text_QuestName = Wolves", list);
				Assert.Contains(Row + "02_Text_QuestName = Ogre", list);
			}
		}

		// Job 31: a hero without a city gets the city-recapture quests from the bottom menu; clearing
		// one (cmd=pfc, no zone) moves on to the city, whose request goes out.
		[Fact]
		public void CityQuestsComeFromTheBottomMenuAndLeadToTheCity()
		{
			using (var run = GameRun.On("quest", Start("\"r1\":[\"\",0,1,", "\"r1\":[\"\",0,0,")))
			{
				run.Play(GameRun.ToLobby + "send MoveToCity\nwait 3\nshow\n" + Attack);
				var list = run.Shown(0);
				Assert.Equal("PageQuestCity", list[0]);
				Assert.Contains("PageQuestCity/01_Quest_Scroll/QuestRow(Clone)/02_Text_QuestName = Letters", list);
				Assert.Contains("PageQuestCity/01_Quest_Scroll/QuestRow(Clone)/01_Text_Attack = 执行", list);
				var posts = run.Posts("quests");
				Assert.Equal(new[] { "lsc", "pfc" }, posts.Select(p => p.Get("cmd")));
				Assert.Equal("103", posts[1].Get("qid"));
				Assert.Null(posts[1].Get("qzid"));
				// Last() is the city's request, posted after the clear.
				Assert.StartsWith("crI:", run.Server.Posted.Last().Get("request"));
			}
		}

		// Job 32: the attack posts the quest; its rounds bring the mobs down, then the level up, the
		// loot, the completion with the quest's rewards and the newly opened quest show in turn; an
		// empty mob slot (no bears) holds nothing up.
		[Fact]
		public void AttackRunsTheQuestToItsResult()
		{
			using (var run = GameRun.On("quest", Changed("quest", "do=tablelist.json", "\"501\",\"1\",\"502\"", "\"501\",\"0\",\"502\"")))
			{
				// Each ok or Confirm closes the popup just shown, so the five shows meet in turn:
				// the rounds with the level up, the loot, the completion, the new quest, and the
				// list with no popup.
				run.Play(ToQuests + Attack + "show\nsend ok\nwait 2\nshow\ntap 04_Button_Confirm\nwait 2\nshow\nsend ok\nwait 2\nshow\nsend ok\nwait 2\nshow\n");
				var pf = run.Posts("quests").Single(p => p.Get("cmd") == "pf");
				Assert.Equal("1", pf.Get("qzid"));
				Assert.Equal("101", pf.Get("qid"));
				Assert.Equal("qtemp:htemp:inCH:h7:mailN", pf.Get("request"));
				var hit = run.Shown(0);
				Assert.Contains(Row + "QuestNormal(Clone)/03_Text_MobNumber_1 = 0", hit);
				Assert.Contains(Row + "QuestNormal(Clone)/03_Text_MobNumber_2 = 0", hit);
				Assert.Contains("PopLevelUp/01_Text_Level = Lv. 6", hit);
				Assert.Contains(run.Shown(1), l => l.StartsWith("PopDropItemList/"));
				var clear = run.Shown(2);
				Assert.Contains("PopClearAllStep/01_Text_QuestName = Wolves", clear);
				Assert.Contains("PopClearAllStep/02_Text_Reward_Exp = 经验值   30", clear);
				Assert.Contains("PopClearAllStep/03_Text_Reward_Gold = 100", clear);
				Assert.Contains("PopClearAllStep/04_Text_Reward_Mana = 20", clear);
				Assert.Contains("PopNewQuest/02_Text_Explanation = 任务 : Letters", run.Shown(3));
				var after = run.Shown(4);
				Assert.DoesNotContain(after, l => l.StartsWith("Pop"));
				Assert.Contains(Row + "02_Text_QuestName = Letters", after);
			}
		}

		// Jobs 32 check and 35: a quest needing more HP than the hero has opens PopHpLack; its crystal
		// choice asks for the price (pr 1001) and posts the heal, after which the HP bar is full.
		[Fact]
		public void LackingHpIsHealedWithCrystals()
		{
			using (var run = GameRun.On("quest", Hp(",80,100,", ",3,100,", "3")))
			{
				run.Play(ToQuests + "tap 07_AttackButton\nwait 1\nshow\ntap 04_Button\nwait 1\nshow\nsend Ok\nwait 2\nshow\n");
				var lack = run.Shown(0);
				Assert.Contains("PopHpLack/03_Content = 执行任务所需的 HP 不足.", lack);
				Assert.Contains("PopHpLack/06_Text = 打开背包", lack);
				// The attack is refused before the quest is posted.
				Assert.DoesNotContain(run.Posts("quests"), p => p.Get("cmd") == "pf");
				Assert.Contains("PopPayTemple/02_Text_Explanation = 确定消耗 [FF33FF]5[-] 个水晶进行恢复吗?", run.Shown(1));
				var heal = run.Posts("temple").Single();
				Assert.Equal("heal:crystal", heal.Get("cmd"));
				Assert.Equal("tI:crystal:h6", heal.Get("request"));
				var healed = run.Shown(2);
				Assert.Contains("PageDisplayHeroState/Text_NowHpPara = 100 / 100", healed);
				Assert.DoesNotContain(healed, l => l.StartsWith("Pop"));
			}
		}

		// Job 33: the loot lists each item with its price (sell price x count) and the bag's count;
		// Get and Sell post the item, its row goes, the bag count and the gold follow; the last one
		// closes the list and the quest's completion shows.
		[Fact]
		public void LootIsTakenAndSold()
		{
			using (var run = GameRun.On("quest"))
			{
				run.Play(ToQuests + Attack + "send ok\nwait 2\nshow\ntap QuestDropItemRow(Clone)/04_Button_Get\nwait 1\nshow\n" +
					"tap QuestDropItemRow(Clone)/01_Button_Item\nwait 1\nshow\nsend close\nwait 1\ntap QuestDropItemRow(Clone)/05_Button_Sell\nwait 2\nshow\n");
				var loot = run.Shown(0);
				Assert.Contains(Loot + "02_Text_Item_Name =  \\nFang", loot);
				Assert.Contains(Loot + "03_Text_Item_Price = 30", loot);
				Assert.Contains(Loot + "02_Text_Item_Name = 默默无闻\\nPelt", loot);
				Assert.Contains(Loot + "03_Text_Item_Price = 40", loot);
				// The pf reply's inCH starts [2,30 and the bag shows 28/30. One Get makes it
				// 29/30.
				Assert.Contains("PopDropItemList/05_Text_Slot_Num = 背包 : 28/30", loot);
				var got = run.Shown(1);
				Assert.DoesNotContain(Loot + "02_Text_Item_Name =  \\nFang", got);
				Assert.Contains("PopDropItemList/05_Text_Slot_Num = 背包 : 29/30", got);
				var info = run.Shown(2); // an item's info opens over the loot, which stays
				Assert.Contains("PopItemNormal/Text_Item_Name = Pelt (1个)", info);
				Assert.Contains(Loot + "03_Text_Item_Price = 40", info);
				var sold = run.Shown(3);
				Assert.DoesNotContain(sold, l => l.StartsWith("PopDropItemList/"));
				Assert.Contains("PopClearAllStep/01_Text_QuestName = Wolves", sold);
				// Selling Pelt for its 40 ends at 1,040 gold, so the gold before the sale was
				// 1,000.
				Assert.Contains("PageTopHeroProperityInfo/HeroTotal_Gold = 1,040", sold);
				var posts = run.Posts("inventory");
				// Get and Sell each post at once, in tap order.
				Assert.Equal(new[] { "get,t1", "sale,t2" }, posts.Select(p => p.Get("cmd")));
				Assert.Equal(new[] { "qtemp:inCH", "qtemp:r2" }, posts.Select(p => p.Get("request")));
			}
		}

		// Job 33 check: with no free bag slot, Get does nothing; confirming posts every item left
		// (the server sells what the bag can't take).
		[Fact]
		public void FullBagDisablesGetAndConfirmSellsAll()
		{
			// Setting inCH's 2 to 0 leaves no free slot: the 28/30 of the loot test becomes 30/30.
			using (var run = GameRun.On("quest", Changed("quest", Pf, "\"inCH\":[2,30", "\"inCH\":[0,30")))
			{
				run.Play(ToQuests + Attack + "send ok\nwait 2\ntap QuestDropItemRow(Clone)/04_Button_Get\nwait 1\nshow\ntap 04_Button_Confirm\nwait 2\nshow\n");
				var full = run.Shown(0);
				Assert.Contains("PopDropItemList/05_Text_Slot_Num = 背包 : 30/30", full);
				// Fang's row stays after the Get tap, since nothing was taken.
				Assert.Contains(Loot + "02_Text_Item_Name =  \\nFang", full);
				Assert.Contains(full, l => l.StartsWith("PopDropItemList/") && l.EndsWith("/Text_Confirm = 自动贩卖"));
				var post = run.Posts("inventory").Single();
				Assert.Equal("autook", post.Get("cmd"));
				// Each item left is followed by a colon, hence the trailing one.
				Assert.Equal("t1:t2:", post.Get("temp"));
				Assert.Equal("qtemp:inCH:r2", post.Get("request"));
				Assert.Contains("PopClearAllStep/01_Text_QuestName = Wolves", run.Shown(1));
			}
		}

		// Job 34: the quest info shows the quest's rewards; abandoning the running quest posts it and
		// closes; a mob's button shows the monster's info from the table.
		[Fact]
		public void QuestInfoAbandonAndMonsterInfo()
		{
			using (var run = GameRun.On("quest"))
			{
				// The shows: 0 the quest info, 1 after abandoning, 2 the second mob's info.
				run.Play(ToQuests + "tap 04_QuestInfo_Button\nwait 1\nshow\ntap 05_Button_Cancel\nwait 2\nshow\ntap 01_MobButton_2\nwait 1\nshow\n");
				var info = run.Shown(0);
				Assert.Contains("PopQuestInfo/08_Button_Item [button]", info);
				Assert.Contains("PopQuestInfo/08_Button_hero [button]", info);
				Assert.DoesNotContain("PopQuestInfo/08_Button_buff [button]", info);
				var del = run.Posts("quests").Single(p => p.Get("cmd") == "del");
				Assert.Equal("101", del.Get("qid"));
				Assert.Equal("1", del.Get("qzid"));
				Assert.DoesNotContain(run.Shown(1), l => l.StartsWith("PopQuestInfo/"));
				var mob = run.Shown(2);
				Assert.Contains("PopNPCInfo/01_Text_WindowTitle = 怪物信息", mob);
				Assert.Contains("PopNPCInfo/03_Text_Name_Monster = Bear", mob);
				Assert.Contains("PopNPCInfo/06_Text_Level = 等级 : 2", mob);
				Assert.Contains("PopNPCInfo/04_Label_Explain = 种族 : Beast\\n种类 : Normal\\n\\n狩猎经验值 : 25\\n狩猎 金币 : 40", mob);
				Assert.Contains("PopNPCInfo/00_Text_Ability_List = 攻击力 : 20\\n防御力 : 9\\n体力 : 20", mob);
			}
		}

		// Job 34 check: a level 1 hero can't abandon a quest: "该操作暂无法进行！" and nothing is posted.
		[Fact]
		public void LevelOneHeroCannotAbandonAQuest()
		{
			using (var run = GameRun.On("quest", Start("\"h1\":[\"Bob\",\"1\",\"0\",5,", "\"h1\":[\"Bob\",\"1\",\"0\",1,")))
			{
				run.Play(ToQuests + "tap 04_QuestInfo_Button\nwait 1\ntap 05_Button_Cancel\nwait 1\nshow\n");
				Assert.Contains("PopAlert/02_Text_Explanation = 该操作暂无法进行！", run.Shown());
				Assert.DoesNotContain(run.Posts("quests"), p => p.Get("cmd") == "del");
			}
		}

		// Job 35: a fallen hero (revive time running) gets the revive price (pr 1002 + 1001); closing
		// it returns to PopHpLack, whose temple choice opens the temple.
		[Fact]
		public void FallenHeroIsOfferedTheReviveAndTheTemple()
		{
			using (var run = GameRun.On("quest", Hp(",80,100,3,40,30,[],0,1,0,", ",0,100,3,40,30,[],0,1,600,", "0")))
			{
				// HpClose has no caller: the popup's close message, sent by its buttons in the scene.
				run.Play(ToQuests + "tap 07_AttackButton\nwait 1\nshow\ntap 04_Button\nwait 1\nshow\nsend close\nwait 1\n" +
					"tap 05_Button\nsend HpClose\nwait 3\nshow\n");
				var lack = run.Shown(0);
				Assert.Contains("PopHpLack/03_Content = 体力不支倒地，无法继续任务.", lack);
				Assert.Contains("PopHpLack/06_Text = 返回主界面", lack);
				Assert.Contains("PopPayTemple/02_Text_Explanation = 确定消耗[FF33FF] 8[-] 个水晶进行恢复?", run.Shown(1));
				var temple = run.Shown(2);
				Assert.Equal("PageTemple", temple[0]);
				Assert.Contains("PageTemple/Text_Recovery_Crystal = x 5", temple);
				// Opening the temple is the last post, tI:rvP.
				Assert.Equal("tI:rvP", run.Server.Posted.Last().Get("request"));
			}
		}

		// Job 35: PopHpLack's bag choice opens the inventory, which asks for the bags.
		[Fact]
		public void LackingHpLeadsToTheInventory()
		{
			using (var run = GameRun.On("quest", Hp(",80,100,", ",3,100,", "3")))
			{
				// 06_Button is PopHpLack's bag choice. HpClose closes the popup, as in the test
				// above.
				run.Play(ToQuests + "tap 07_AttackButton\nwait 1\ntap 06_Button\nsend HpClose\nwait 3\nshow\n");
				Assert.Equal("PageInventory", run.Shown()[0]);
				Assert.Equal("inCH:inEH:inH:inS:r2", run.Server.Posted.Last().Get("request"));
			}
		}
	}
}
