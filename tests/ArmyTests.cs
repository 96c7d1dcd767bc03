using System.Linq;
using Xunit;

namespace Tests
{
	// Jobs 21-23: the army of each city and its summary, conscription (dragged, typed or finished
	// at once for crystals) and the reinforcements other heroes keep in a city, each from the lobby.
	public class ArmyTests
	{
		// The lobby's bottom menu opens the city (Bobton, and Ashford of the dark race), the city its army.
		const string ToArmy = GameRun.ToLobby + "send MoveToCity\nwait 2\nsend MoveToCityArmy\nwait 2\n";

		// Job 21: each city's troops, the race's unit names and the summary's bonuses and total.
		[Fact]
		public void ArmyShowsEachCityAndItsSummary()
		{
			using (var run = GameRun.On("army"))
			{
				run.Play(ToArmy + "show\nsend MoveToArmySummary\nwait 2\nshow\nsend MoveToArmy\nwait 2\ntap 02_CityButton\nwait 1\nshow\n");
				var army = run.Shown(0);
				Assert.Equal("PageArmy", army[0]);
				Assert.Contains("PageArmy/011_Text_Population_Now = 300", army);
				Assert.Contains("PageArmy/012_Text_Population_Max = 1000", army);
				Assert.Contains("PageArmy/021_Text_ReinForcements_Now = 2", army);
				Assert.Contains("PageArmy/02_Army_Name = Archer", army);
				Assert.Contains("PageArmy/02_Text_Figure_Now = 5", army);
				Assert.Contains("PageArmy/02_Text_Figure_Production = 2", army);
				Assert.Contains("PageArmy/06_Text_Figure_Now = 3", army);
				var summary = run.Shown(1);
				Assert.Contains("PageArmySummary/02_Text_CityName = Bobton", summary);
				Assert.Contains("PageArmySummary/Text_Decrease_ArmyCost = 20%", summary);
				Assert.Contains("PageArmySummary/Text_Increase_ShortRange_ArmyATK = 10%", summary);
				Assert.Contains("PageArmySummary/Text_Army_Count02 = 5", summary);
				Assert.Contains("PageArmySummary/Text_TotalCount_Army = 18", summary);
				var dark = run.Shown(2);
				Assert.Contains("PageArmy/01_Text_CityName = Ashford", dark);
				Assert.Contains("PageArmy/01_Army_Name = Ghoul", dark);
				Assert.Contains("PageArmy/06_Text_Figure_Now = 6", dark);
				Assert.Equal(new[] { "r1:caI", "armysummary1-1" }, run.Server.Posted.Skip(6).Select(p => p.Get("request")));
			}
		}

		// Job 22: a unit dearer than the hero's gold is refused; the drag picks a share of what the
		// gold, mana and room allow (the right end all of it), the keypad a number, which is drafted.
		[Fact]
		public void ConscriptsTheDraggedOrTypedCount()
		{
			using (var run = GameRun.On("army"))
			{
				run.Play(ToArmy + "send MoveToDraft06\nwait 2\nsend PopUpConscript\nwait 1\nshow\nsend ok\nwait 1\nsend MoveToBack\nwait 2\n" +
					"send MoveToDraft01\nwait 2\nshow\nsend PopUpConscript\nwait 1\npress 06_Button_Scroll_Area -50\nshow\nmove 06_Button_Scroll_Area 150\nrelease\nshow\n" +
					"send SummonKeyPad\nsend TouchNum04\nsend TouchNum11\nsend close\nwait 1\nshow\nsend Touch_DraftButton\nwait 2\nshow\n");
				var refused = run.Shown(0);
				Assert.Contains("PageDraft/10_Text_Need_Gold = 4,000", refused);
				Assert.Contains("PopAlert/02_Text_Explanation = 资源不足，无法征兵", refused);
				Assert.DoesNotContain(refused, l => l.StartsWith("PopConscript"));
				var draft = run.Shown(1);
				Assert.Contains("PageDraft/10_Text_Need_Gold = 8", draft);
				Assert.Contains("PageDraft/00_Text_ArmyOption = 体力 : 100\\n", draft);
				var quarter = run.Shown(2);
				Assert.Contains("PopConscript/16_Text_Max_Posible_Now_Count = 最多可征召兵力 : 125", quarter);
				Assert.Contains("PopConscript/03_Text_Count = 31", quarter);
				Assert.Contains("PopConscript/19_Text_Need_Gold = 248", quarter);
				Assert.Contains("PopConscript/03_Text_Count = 125", run.Shown(3));
				Assert.Contains("PopConscript/21_Text_Need_Mana = 500", run.Shown(3));
				var typed = run.Shown(4);
				Assert.Contains("PopConscript/03_Text_Count = 40", typed);
				Assert.Contains("PopConscript/19_Text_Need_Gold = 320", typed);
				var sent = run.Posts("town").Single();
				Assert.Equal("draft:1:1:40", sent.Get("cmd"));
				Assert.Equal("r1:caI-1", sent.Get("request"));
				var drafting = run.Shown(5);
				Assert.Equal("PageDraft", drafting[0]);
				Assert.Contains("PageDraft/02_Text_ArmyDrafting = 剩余征召倒计时 : 40", drafting);
				Assert.DoesNotContain(drafting, l => l.StartsWith("PopConscript"));
			}
		}

		// Job 22: the archers being drafted are finished at once at the price the server asks.
		[Fact]
		public void CrystalsFinishTheDraftingAtOnce()
		{
			using (var run = GameRun.On("army"))
			{
				run.Play(ToArmy + "send MoveToDraft02\nwait 2\nshow\nsend TouchButton_ImmediatelyConscripted\nwait 2\nshow\nsend TouchButton_ImmedatelyCoscript\nwait 3\nshow\n");
				Assert.Contains("PageDraft/02_Text_ArmyDrafting = 剩余征召倒计时 : 2", run.Shown(0));
				Assert.Contains("PopArmy_Immediately_Conscripted/04_Text_PriceCrystal = x12", run.Shown(1));
				var sent = run.Posts("town").Single();
				Assert.Equal("pdraft:1:2:2", sent.Get("cmd"));
				Assert.Equal("r2:caI-1:armysummary1-1", sent.Get("request"));
				var army = run.Shown(2);
				Assert.Equal("PageArmy", army[0]);
				Assert.Contains("PageArmy/02_Text_Figure_Now = 7", army);
				Assert.Contains("PageArmy/02_Text_Figure_Production = 0", army);
				Assert.Contains("PageTopHeroProperityInfo/Text_Cristal = 8", army);
			}
		}

		// Job 22: when the last unit's time runs out the page asks the city once and shows none drafting.
		[Fact]
		public void DraftingThatRunsOutIsFetchedOnce()
		{
			using (var run = GameRun.On("army",
				"request=caI-1:armysummary1-1.json", "{\"armysummary1\":[1,\"Bobton\",0,0,0,0,0,0,2,0,3,0,4,0,5,0,6,0,7,0,0,0],\"caI\":[[1,1,300,1000,2,5,40,60,30,45,[10,5,0,0,0,3],[0,2,0,0,0,0],[60,90,60,60,60,60],[0,1,0,0,0,0]]]}",
				"request=caI-1.json", "{\"caI\":[[1,1,300,1000,2,5,40,60,30,45,[10,6,0,0,0,3],[0,0,0,0,0,0],[60,90,60,60,60,60],[0,0,0,0,0,0]]]}"))
			{
				run.Play(ToArmy + "send MoveToDraft02\nwait 1\nshow\nwait 3\nshow\n");
				Assert.Contains("PageDraft/02_Text_ArmyDrafting = 剩余征召倒计时 : 1", run.Shown(0));
				Assert.Single(run.Server.Posted, p => p.Get("request") == "caI-1");
				var done = run.Shown(1);
				Assert.Contains("PageDraft/02_Text_ArmyDrafting = ", done);
				Assert.Contains(done, l => l.StartsWith("PageDraft/03_Text_RemainDraftTime = 当前没有征召中的兵力."));
			}
		}

		// Job 23: each troop's hero, race and size and their total; a troop's detail; one sent home.
		[Fact]
		public void ReinforcementsAreListedDetailedAndSentHome()
		{
			using (var run = GameRun.On("army"))
			{
				run.Play(ToArmy + "send MoveToVolunteerSummary\nwait 2\nshow\ntap 02_Button_CountArmy_TouchArea\nwait 2\nshow\n" +
					"send MoveToPageVolunteerSummary\nwait 2\ntap 04_Button_ReturnArmy\nwait 2\nshow\n");
				var list = run.Shown(0);
				Assert.Contains("PageVolunteerSummary/02_Text_Cout_VolunteerArmy = (最大容纳部队: 2/5部队)", list);
				Assert.Contains("PageVolunteerSummary/04_TextInfo_Area/ReinforcementTab(Clone)/Text_HeroName_TouchArea = Carl", list);
				Assert.Contains("PageVolunteerSummary/04_TextInfo_Area/ReinforcementTab(Clone)/Text_CountArmy_TouchArea = 1,100", list);
				Assert.Contains("PageVolunteerSummary/04_TextInfo_Area/ReinforcementTab(Clone)/Text_HeroName_TouchArea = Dana", list);
				Assert.Contains("PageVolunteerSummary/04_TextInfo_Area/ReinforcementTab(Clone)/03_Text_Race = 블랙", list);
				Assert.Contains("PageVolunteerSummary/03_Text_Total_Soldial = 1,150兵力", list);
				var troop = run.Shown(1);
				Assert.Contains("PageVolunteer/02_Text_CityName = Carlton", troop);
				Assert.Contains("PageVolunteer/04_Text_Count_EliteCrossbow = Archer", troop);
				Assert.Contains("PageVolunteer/Text_Count_HollyKnight = 1,000", troop);
				Assert.Contains("PageVolunteer/Text_TotalCount_Army = 1,100", troop);
				var home = run.Posts("town").Single();
				Assert.Equal("backhome:1:7", home.Get("cmd"));
				Assert.Equal("bbI:caI-1:aidinfo-1", home.Get("request"));
				var left = run.Shown(2);
				Assert.Contains("PageVolunteerSummary/02_Text_Cout_VolunteerArmy = (最大容纳部队: 1/5部队)", left);
				Assert.DoesNotContain(left, l => l.EndsWith("= Carl"));
				Assert.Contains("PageVolunteerSummary/03_Text_Total_Soldial = 50兵力", left);
			}
		}
	}
}
