using System.Linq;
using Xunit;

namespace Tests
{
	// Jobs 2-6: the server address, sign-in with the version and table checks, the terms,
	// the server list and the hero slots, each from the player's start.
	public class WayInTests
	{
		const string SignIn = GameRun.SignIn;
		/// <summary>
		/// The first row's Enter button opens the hero list.
		/// </summary>
		const string ToHeroList = SignIn + "tap 03_Button_Enter_01\nwait 2\n";

		// Job 2
		[Fact]
		public void SavedAddressShowsAndConnectLeadsToTheLoginServer()
		{
			using (var run = new GameRun())
			{
				// The second argument starts the player on PageUrlInput.
				run.Play("show\nsend Connect\n" + SignIn + "show\n", "PageUrlInput");
				// The field holds the test server's own port, so the expected text follows
				// run.Port.
				Assert.Contains("PageUrlInput/Text = 127.0.0.1:" + run.Port, run.Shown(0));
				Assert.Equal("PageServerList", run.Shown(1)[0]);
				Assert.Equal("/login.php", run.Posts("isTerms").Single().Path);
			}
		}

		// Job 3: signed out, Play is hidden and nothing is sent; signed in, the version check
		// finds a newer table, downloads it and moves on to the server list.
		[Fact]
		public void SignInChecksTheVersionAndDownloadsTheTable()
		{
			using (var run = new GameRun())
			{
				// The first Play tap comes before sign-in, so it finds no button. The run goes on
				// and Login then Play succeeds.
				run.Play("wait 5\ntap 01_Button_Play_01\ntap 01_Button_Login_01\ntap 01_Button_Play_01\nshow\nwait 2\nshow\n");
				Assert.Contains("! no button 01_Button_Play_01", run.Output);
				Assert.Contains("PageLoading/02_Text_Loading = 更新确认中\\n\\n请稍等", run.Shown(0));
				Assert.Equal("PageServerList", run.Shown(1)[0]);
				// Single: the early Play tap sent nothing.
				Assert.Single(run.Posts("isTerms"));
				Assert.Equal("/tabledata.php", run.Posts("tablelist").Single().Path);
				Assert.DoesNotContain("Exception", run.Errors);
			}
		}

		// Job 3: a table download that brings no table is tried again, five times in all.
		[Fact]
		public void TableDownloadWithoutATableIsRetriedFiveTimes()
		{
			// The tablelist answer is an empty object, so it holds no table.
			using (var run = new GameRun("do=tablelist.json", "{}"))
			{
				run.Play(SignIn + "wait 2\nshow\n");
				// After five tries the player gives up retrying and still reaches the server list.
				Assert.Equal(5, run.Posts("tablelist").Count);
				Assert.Equal("PageServerList", run.Shown()[0]);
			}
		}

		// Job 3: the terms need the box ticked on both pages before they are sent.
		[Fact]
		public void TermsAreSentOnlyWithTheBoxTicked()
		{
			using (var run = new GameRun())
			{
				// A Summit without the tick stays on the same page. Each page needs its own tick.
				run.Play("send Summit\nshow\nsend CheckBox\nsend Summit\nshow\nsend CheckBox\nsend Summit\nwait 2\nshow\n", "PageTerm");
				Assert.Contains("PageTerm/01_Text_WindowTitle = 이용약관", run.Shown(0));
				Assert.Contains("PageTerm/01_Text_WindowTitle = 개인정보의 수집 및 이용동의", run.Shown(1));
				Assert.Equal("Stand-in device (android)/1", run.Posts("terms").Single().Get("if"));
				Assert.Equal("PageServerList", run.Shown(2)[0]);
			}
		}

		// Job 4: rows show name and top hero, the row without an address is left out, Enter
		// picks the server for the hero list.
		[Fact]
		public void ServerListShowsServersAndEnterOpensTheHeroList()
		{
			using (var run = new GameRun())
			{
				run.Play(SignIn + "show\ntap ServerRow(Clone)/03_Button_Enter_01\nwait 2\nshow\n");
				var list = run.Shown(0);
				Assert.Contains("PageServerList/01_Sever/01_Text_SeverName_01 = Alpha", list);
				Assert.Contains("PageServerList/ServerRow(Clone)/01_Text_SeverName_01 = Beta", list);
				Assert.Contains("PageServerList/ServerRow(Clone)/02_Text_HeroName_01 = [本周排名第一 : Hero2]", list);
				Assert.Contains("PageServerList/04_Text_Total_LordSeverHeroName = 全服本周排名第一 : Hero1", list);
				// Gamma's row has no address, so none of its text may appear.
				Assert.DoesNotContain(list, l => l.Contains("Gamma"));
				Assert.Contains("PageHeroList/02_Text_SeverName = 服务器 : Beta", run.Shown(1));
				Assert.Equal("/heroselect.php", run.Posts("list").Single().Path);
			}
		}

		// Job 4: a list of more servers than the page's sixteen rows shows the first sixteen, and the top hero.
		[Fact]
		public void ServersBeyondTheSixteenRowsAreLeftOut()
		{
			// Seventeen rows with an address and an empty fourth field, one more than the page
			// holds.
			var servers = Enumerable.Range(1, 17).Select(i => "\"" + i + "\",\"S" + i + "\",\"127.0.0.1\",\"\",\"Hero" + i + "/" + i + "\"");
			using (var run = new GameRun("do=sL.json", "{\"server_list\":[" + string.Join(",", servers) + "]}"))
			{
				run.Play(SignIn + "show\n");
				var list = run.Shown(0);
				Assert.Contains(list, l => l.EndsWith("01_Text_SeverName_01 = S16"));
				Assert.DoesNotContain(list, l => l.EndsWith(" = S17"));
				// The overall top hero comes from the sixteen kept rows, so Hero17 is never
				// chosen.
				Assert.Contains("PageServerList/04_Text_Total_LordSeverHeroName = 全服本周排名第一 : Hero16", list);
			}
		}

		// A form the server can't answer is a network failure: the alert says so and the page stays.
		[Fact]
		public void UnansweredRequestShowsTheNetworkAlert()
		{
			using (var run = new GameRun())
			{
				// With the list answer file gone, the server cannot answer that form.
				System.IO.File.Delete(System.IO.Path.Combine(run.Server.DataFolder, "do=list.json"));
				run.Play(SignIn + "tap 03_Button_Enter_01\nwait 2\nshow\nsend ok\nwait 1\nshow\n");
				// One post only: this form is not retried, unlike the table.
				Assert.Single(run.Posts("list"));
				Assert.Equal("PageServerList", run.Shown(0)[0]);
				Assert.Contains("PopAlert/02_Text_Explanation = 网络不给力", run.Shown(0));
				Assert.DoesNotContain(run.Shown(1), l => l.StartsWith("PopAlert"));
			}
		}

		// Job 5: picking the hero starts the game in the lobby.
		[Fact]
		public void PickingAHeroStartsInTheLobby()
		{
			using (var run = new GameRun())
			{
				run.Play(ToHeroList + "show\ntap 01_Button_HeroSelect\nwait 3\nshow\n");
				Assert.Contains("PageHeroList/01_Text_HeroInfo = Lv. 5   Bob", run.Shown(0));
				var start = run.Posts("start").Single();
				Assert.Equal("Bob", start.Get("heroname"));
				// Only the prefix is fixed; the rest of the request is not checked.
				Assert.StartsWith("e1:h1:r1:", start.Get("request"));
				var lobby = run.Shown(1);
				Assert.Equal("PageHeroLobby", lobby[0]);
				Assert.Contains("PageHeroLobby/01_Text_HeroName = Bob", lobby);
				Assert.Contains("PageTopHeroProperityInfo/HeroTotal_Gold = 1,000", lobby);
			}
		}

		// Job 5: a locked slot is bought after the confirmation.
		[Fact]
		public void LockedSlotIsAddedAfterConfirming()
		{
			// A slot limit of 0 with one slot locks it. The addslot answer raises the limit to 1,
			// which unlocks it.
			using (var run = new GameRun("do=list.json", "{\"max_hero_slot_num\":\"0\",\"hero_slot\":[{}]}",
				"do=addslot.json", "{\"max_hero_slot_num\":\"1\"}"))
			{
				run.Play(ToHeroList + "tap 01_Button_HeroSelect\nwait 1\nshow\nsend ok\nwait 2\nshow\n");
				var pop = run.Shown(0);
				Assert.Contains("PageHeroList/01_Text_HeroInfo = 锁定", pop);
				Assert.Contains("PopNormal/03_Text_Title = 栏位扩展", pop);
				Assert.Contains("PopNormal/04_Text_Explanation_Alignment_Left = 是否扩展第 1个角色栏位?\\n\\n[00ff00]消耗 50[-]个水晶.", pop);
				Assert.Single(run.Posts("addslot"));
				Assert.Contains("PageHeroList/01_Text_HeroInfo = 角色创建", run.Shown(1));
			}
		}

		// Job 5: a deleted hero waits out its time and can't be picked meanwhile.
		[Fact]
		public void DeletedHeroWaitsAndCannotBePicked()
		{
			// The deleted hero's delete_time of 3600 counts down. A moment later it reads 59
			// minutes, so only the prefix is checked.
			using (var run = new GameRun("do=delete.json",
				"{\"isDel\":\"1\",\"hero_slot\":[{\"name\":\"Bob\",\"level\":\"5\",\"is_delete\":\"1\",\"delete_time\":\"3600\"}]}"))
			{
				run.Play(ToHeroList + "send Message_Show_Delete_Button\ntap 01_Button_Delete\nwait 1\nshow\nsend ok\nwait 2\nshow\nsend ok\nwait 1\ntap 01_Button_HeroSelect\nwait 2\nshow\n");
				Assert.Contains("PopNormal/03_Text_Title = 删除角色", run.Shown(0));
				Assert.Equal("1", run.Posts("delete").Single().Get("num"));
				var deleted = run.Shown(1);
				Assert.Contains("PopAlert/02_Text_Explanation = 卸甲归田.", deleted);
				Assert.Contains(deleted, l => l.StartsWith("PageHeroList/01_Text_HeroInfo = (删除待机时间 : 59分 "));
				Assert.Equal("PageHeroList", run.Shown(2)[0]);
				Assert.Empty(run.Posts("start"));
			}
		}

		// Job 6: an empty name is refused; a typed name creates the hero in the chosen slot.
		[Fact]
		public void NewHeroNeedsANameAndIsCreated()
		{
			// The "#1" and "#2" files answer the first and second list posts: an empty slot, then
			// the created hero.
			using (var run = new GameRun("do=list#1.json", "{\"max_hero_slot_num\":\"1\",\"hero_slot\":[{}]}",
				"do=list#2.json", "{\"max_hero_slot_num\":\"1\",\"hero_slot\":[{\"name\":\"Ann\",\"level\":\"1\",\"is_delete\":\"0\",\"delete_time\":\"0\"}]}"))
			{
				// The first Ok comes with no name typed and must raise the alert. The second comes
				// after "Ann" is typed.
				run.Play(ToHeroList + "tap 01_Button_HeroSelect\nwait 2\nsend Message_02_MoveTo_InputName\nwait 1\nsend Message_04_Ok\nwait 1\nshow\n" +
					"send ok\nwait 1\ntap 02_Button_Black\nsend Message_04_Name\ntype Ann\nshow\nsend Message_04_Ok\nwait 3\nshow\n");
				Assert.Contains("PopAlert/02_Text_Explanation = 请输入名称", run.Shown(0));
				Assert.Contains("PageNewHero/01_Text_InputHeroName = Ann", run.Shown(1));
				var create = run.Posts("create").Single();
				Assert.Equal("Ann", create.Get("heroname"));
				Assert.Equal("1", create.Get("heroclass"));
				Assert.Equal("1", create.Get("num"));
				Assert.Contains("PageHeroList/01_Text_HeroInfo = Lv. 1   Ann", run.Shown(2));
			}
		}
	}
}
