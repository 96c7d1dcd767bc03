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
	}
}
