using System.Linq;
using Xunit;

namespace Tests
{
	// Jobs 24-30: the map and its cells, attack and occupation, support, scouting, subduing a
	// monster, moving a city and the troop movements, each from the lobby.
	public class MapTests
	{
		// The lobby's bottom menu opens the map; the first tile is cell 1 (my city), the first copy cell 5 (Eve's).
		const string ToMap = GameRun.ToLobby + "send MaveToMap\nwait 2\n";
		const string ToEve = ToMap + "tap 00_Button_MapTile(Clone)\nwait 2\n";

		// Job 24: each cell's owner and city; the keypad keeps the continent and area on the map.
		[Fact]
		public void CellsShowTheirCityAndTheKeypadStaysOnTheMap()
		{
			using (var run = GameRun.On("map"))
			{
				run.Play(ToMap + "tap 00_Button_MapTile\nwait 2\nshow\nsend MoveToMap\nwait 2\ntap 00_Button_MapTile(Clone)\nwait 2\nshow\nsend MoveToMap\nwait 2\n" +
					"send Message_Continent\nsend TouchNum04\nsend TouchNum05\nshow\nsend close\n" +
					"send Message_Area\nsend TouchNum02\nsend TouchNum05\nsend TouchNum11\nsend close\nsend Message_Warp\nwait 2\nshow\n");
				var mine = run.Shown(0);
				Assert.Contains("PageMapCityInfo/Text_HeroName = Bob (Lv. 5)", mine);
				Assert.Contains("PageMapCityInfo/01_Text_CityName = 城池名称 : Bobton", mine);
				Assert.Contains("PageMapCityInfo/04_Text_Coor = (1大陆 1地区 1:1)", mine);
				var eve = run.Shown(1);
				Assert.Contains("PageMapCityInfo/Text_HeroName = Eve (Lv. 9)", eve);
				Assert.Contains("PageMapCityInfo/Text_Total_Rank = 总排行 : 1", eve);
				Assert.Contains("PageMapCityInfo/04_Text_Coor = (1大陆 1地区 1:2)", eve);
				Assert.Contains("PopKeyPad/03_Text_Display = 45", run.Shown(2));
				Assert.Contains("PageMap/03_\u0010Txt_Continent_Number = 30", run.Shown(2));
				Assert.Contains("PageMap/03_\u0010Txt_Area_Number = 220", run.Shown(3));
				Assert.Equal(new[] { "mI-1-1", "mcI-1-1-1", "mI-1-1", "mcI-1-1-5", "mI-30-220" },
					run.Server.Posted.Skip(5).Select(p => p.Get("request")));
			}
		}

	}
}
