/*
 * Each test plays a script of send, tap, press, move, wait and show steps through GameRun against
 * the replies in the map data, then checks what the screens showed and what was posted. The script
 * always starts from the lobby, and ToMap and ToEve chain onto GameRun.ToLobby so that each test
 * begins on the map or on Eve's cell. Run.Shown(n) is read by the order of the show steps in the
 * script. Extra arguments to GameRun.On come in file-and-JSON pairs that replace the stored reply
 * for that request.
 */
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
		/// <summary>
		/// Tapping the first copy tile opens Eve's cell, so every test built on ToEve starts from
		/// her city info.
		/// </summary>
		const string ToEve = ToMap + "tap 00_Button_MapTile(Clone)\nwait 2\n";

		// Job 24: the map opens at continent 1, area 1 (a warp there stays); each cell's owner and city; the keypad keeps the continent and area on the map.
		[Fact]
		public void CellsShowTheirCityAndTheKeypadStaysOnTheMap()
		{
			using (var run = GameRun.On("map"))
			{
				// Five show steps are taken: after the warp, on my cell, on Eve's cell, on the
				// continent keypad, and after the area warp. Shown(0) to Shown(4) follow that
				// order.
				run.Play(ToMap + "send Message_Warp\nwait 1\nshow\ntap 00_Button_MapTile\nwait 2\nshow\nsend MoveToMap\nwait 2\ntap 00_Button_MapTile(Clone)\nwait 2\nshow\nsend MoveToMap\nwait 2\n" +
					"send Message_Continent\nsend TouchNum04\nsend TouchNum05\nshow\nsend close\n" +
					"send Message_Area\nsend TouchNum02\nsend TouchNum05\nsend TouchNum11\nsend close\nsend Message_Warp\nwait 2\nshow\n");
				Assert.Contains("PageMap/03_\u0010Txt_Continent_Number = 1", run.Shown(0));
				Assert.Contains("PageMap/03_\u0010Txt_Area_Number = 1", run.Shown(0));
				var mine = run.Shown(1);
				Assert.Contains("PageMapCityInfo/Text_HeroName = Bob (Lv. 5)", mine);
				Assert.Contains("PageMapCityInfo/01_Text_CityName = 城池名称 : Bobton", mine);
				Assert.Contains("PageMapCityInfo/04_Text_Coor = (1大陆 1地区 1:1)", mine);
				var eve = run.Shown(2);
				Assert.Contains("PageMapCityInfo/Text_HeroName = Eve (Lv. 9)", eve);
				Assert.Contains("PageMapCityInfo/Text_Total_Rank = 总排行 : 1", eve);
				Assert.Contains("PageMapCityInfo/04_Text_Coor = (1大陆 1地区 1:2)", eve);
				// The keypad displays the typed 45, while the map's continent label already reads
				// 30. Both are checked in the same snapshot.
				Assert.Contains("PopKeyPad/Display_Text = 45", run.Shown(3));
				Assert.Contains("PageMap/03_\u0010Txt_Continent_Number = 30", run.Shown(3));
				Assert.Contains("PageMap/03_\u0010Txt_Area_Number = 220", run.Shown(4));
				// The last five map requests follow the script: the opening area, my cell 1, the
				// area again on returning, Eve's cell 5, and continent 30 area 220 after the
				// keypad warp.
				Assert.Equal(new[] { "mI-1-1", "mcI-1-1-1", "mI-1-1", "mcI-1-1-5", "mI-30-220" },
					run.Server.Posted.Skip(5).Select(p => p.Get("request")));
			}
		}

		// Job 25: a city without troops can't be chosen, no troops chosen is refused, then the
		// chosen troops and buffs are sent to Eve's city.
		[Fact]
		public void AttackSendsTheChosenTroopsAndBuffs()
		{
			using (var run = GameRun.On("map"))
			{
				// The first ok closes the no-troops alert for the copy city row. The second ok
				// closes the refusal that appears when no troops are chosen. Only then are both
				// army rows set to Max and both buff rows committed.
				run.Play(ToEve + "send MoveToCityList_Attack\nwait 2\nshow\nsend ok\nwait 1\ntap 00_CityRow(Clone)/05_Button_SelectCity\nshow\n" +
					"send ok\nwait 1\ntap 00_CityRow/05_Button_SelectCity\nwait 2\nsend MoveToMapAttack\nshow\nsend ok\nwait 1\n" +
					"tap 00_ArmyRow/03_Button_Max\ntap 00_ArmyRow(Clone)/03_Button_Max\nshow\nsend MoveToMapAttack\nwait 2\n" +
					"tap 00_BuffRow/05_Button_Commit\ntap 00_BuffRow(Clone)/05_Button_Commit\nshow\nsend MoveToTargetCityMap\nwait 3\nshow\n");
				var list = run.Shown(0);
				Assert.Contains("PageMapCityList/02_Text_HeroBuff_Situation_Top = 共持有 2个城池.", list);
				Assert.Contains("PageMapCityList/00_CityRow/02_Text_Coor = (1,1,1:1)", list);
				Assert.Contains("PageMapCityList/00_CityRow(Clone)/01_Text_CityName = 无名城池", list);
				Assert.Contains("PopAlert/02_Text_Explanation = 没有可以出征的士兵", run.Shown(1));
				Assert.Contains("PopAlert/02_Text_Explanation = 请输入征战兵数", run.Shown(2));
				var troops = run.Shown(3);
				Assert.Contains("PageMapAttack/02_Text_Target = 对象 : Eve\\n城池 : Evehold (1,1,1:2)", troops);
				Assert.Contains("PageMapAttack/03_Text_Start_City = 出征城池 : Bobton (1,1,1:1)\\n", troops);
				Assert.Contains("PageMapAttack/00_ArmyRow/00_Text_Start_Number = 10", troops);
				Assert.Contains("PageMapAttack/00_ArmyRow(Clone)/02_Label_Name = Archer : [00ff00]0", troops);
				Assert.Contains("PageMapAttackBuff/03_Text_Crystal_Sum = 水晶总计 : 7", run.Shown(4));
				// Single proves that the two refused attempts posted nothing to map. Only the
				// final send reaches the server.
				var attack = run.Posts("map").Single();
				// The tail 10:5:0:0:0:0 comes from the two Max taps: 10 from the first army row,
				// whose start number is 10, and 5 from the second.
				Assert.Equal("attack:1:1:1:5:10:5:0:0:0:0", attack.Get("cmd"));
				Assert.Equal("1:2", attack.Get("buff"));
				Assert.Equal("bbI:r2:aL", attack.Get("request"));
				// After the send the map page is back on top, and the departure alert shows over
				// it.
				var map = run.Shown(5);
				Assert.Equal("PageMap", map[0]);
				Assert.Contains("PopAlert/02_Text_Explanation = 攻击部队已出发.\\n战斗结束之后可通过邮件查看战斗结果.", map);
				Assert.Contains("PageTopHeroProperityInfo/Text_Cristal = 13", map);
			}
		}

		// Job 25: from a city in peace time the occupation first asks; cancel sends nothing, ok occupies.
		[Fact]
		public void OccupyingFromACityInPeaceAsksFirst()
		{
			// The replaced aL reply lists one city, Bobton, with troops 10/5/0/0/0/0.
			using (var run = GameRun.On("map", "request=aL.json", "{\"aL\":[1,\"Bobton\",1,3600,\"1/1/1\",\"10/5/0/0/0/0\"]}"))
			{
				run.Play(ToEve + "send MoveToCityList_Occupation\nwait 2\ntap 00_CityRow/05_Button_SelectCity\nwait 2\n" +
					"tap 00_ArmyRow(Clone)/03_Button_Max\nsend MoveToMapAttack\nwait 2\nsend MoveToTargetCityMap\nwait 1\nsend cancel\nwait 1\nshow\n" +
					"send MoveToTargetCityMap\nwait 1\nsend ok\nwait 3\nshow\n");
				// No sent message in this script may leave a "! no method" line in the run's
				// output.
				Assert.DoesNotContain("! no method", run.Output);
				// After cancel the buff page is still showing, and no occupy was posted, since
				// exactly one map post exists.
				Assert.Equal("PageMapAttackBuff", run.Shown(0)[0]);
				// Only the second army row was set to Max, so the troop tail reads 0:5:0:0:0:0
				// instead of the attack's 10:5.
				Assert.Equal("occupy:1:1:1:5:0:5:0:0:0:0", run.Posts("map").Single().Get("cmd"));
				Assert.Contains("PopAlert/02_Text_Explanation = 占领部队已出发.\\n战斗结束之后可通过邮件查看战斗结果.", run.Shown(1));
			}
		}

		// Job 26: supporting my own city leaves it out of the departure list and sends gold, mana and troops from the third city.
		[Fact]
		public void SupportSendsGoldAndManaFromAnotherCity()
		{
			// Three cities are listed here, and the support target is my own first cell.
			using (var run = GameRun.On("map", "request=aL.json", "{\"aL\":[1,\"Bobton\",1,0,\"1/1/1\",\"10/5/0/0/0/0\", 2,\"\",1,0,\"1/2/6\",\"0/0/3/0/0/0\", 3,\"\",1,0,\"1/3/7\",\"0/0/3/0/0/0\"]}"))
			{
				// The tap on 00_CityRow(Clone)#2 picks the second copy row, which is the third
				// city. Max is then tapped on the gold row, the mana row and the fourth army copy
				// row.
				run.Play(ToMap + "tap 00_Button_MapTile\nwait 2\nsend MoveToCityList_ForSupport\nwait 2\nshow\ntap 00_CityRow(Clone)#2/05_Button_SelectCity\nwait 2\n" +
					"tap 00_ArmyRow/03_Button_Max\ntap 00_ArmyRow(Clone)/03_Button_Max\ntap 00_ArmyRow(Clone)#4/03_Button_Max\nshow\nsend MoveToMapAttack\nwait 2\nsend MoveToTargetCityMap\nwait 3\nshow\n");
				// The target city itself has no select button in the departure list.
				Assert.DoesNotContain("PageMapCityList/00_CityRow/05_Button_SelectCity [button]", run.Shown(0));
				var amounts = run.Shown(1);
				Assert.Contains("PageMapVolunteer/03_Text_Start_City = 出征城池 : [默默无闻城池] (1,3,3:2)\\n", amounts);
				Assert.Contains("PageMapVolunteer/00_ArmyRow/00_Text_Start_Number = 1000", amounts);
				Assert.Contains("PageMapVolunteer/00_ArmyRow(Clone)/02_Label_Name = [00ffFF]0", amounts);
				Assert.Contains("PageMapVolunteer/00_ArmyRow(Clone)/02_Label_Name = Knight : [00ff00]0", amounts);
				var support = run.Posts("map").Single();
				// The leading 3 and the troop tail 0:0:3:0:0:0 match the third city in the aL
				// reply, whose troops are 0/0/3/0/0/0.
				Assert.Equal("volun:3:1:1:1:0:0:3:0:0:0", support.Get("cmd"));
				// Gold 1000 is the first row's start number taken at Max.
				Assert.Equal("1000", support.Get("g"));
				Assert.Equal("500", support.Get("m"));
				Assert.Contains("PopAlert/02_Text_Explanation = 支援部队已出发.", run.Shown(2));
			}
		}

		// Job 27: no scouts is refused; the slider hires them at the table's price; reopened, the page starts again at 0.
		[Fact]
		public void ScoutsAreHiredWithTheSlider()
		{
			using (var run = GameRun.On("map"))
			{
				// MoveToRun is sent first with no scouts, which brings up the refusal. The slider
				// is then dragged 50 before sending again. After that the page is reopened from
				// Eve's tile to check that it was reset.
				run.Play(ToEve + "send MoveToCityList_Reconnaissance\nwait 2\ntap 00_CityRow(Clone)/05_Button_SelectCity\nwait 2\n" +
					"send MoveToRun\nshow\nsend ok\nwait 1\npress 06_Button_Scroll_Area\nmove 06_Button_Scroll_Area 50\nrelease\nshow\nsend MoveToRun\nwait 3\nshow\n" +
					"send ok\nwait 1\ntap 00_Button_MapTile(Clone)\nwait 2\nsend MoveToCityList_Reconnaissance\nwait 2\ntap 00_CityRow(Clone)/05_Button_SelectCity\nwait 2\nshow\n");
				Assert.Contains("PopAlert/02_Text_Explanation = 缺少侦察兵", run.Shown(0));
				var hired = run.Shown(1);
				// A count of 10 costs 100, which is 10 gold per scout, and leaves 1000 − 100 = 900
				// gold.
				Assert.Contains("PageMapReconnaissance/03_Text_Select_Count = 10", hired);
				Assert.Contains("PageMapReconnaissance/08_Text_Emplyment_Cost = 费用 : 100", hired);
				Assert.Contains("PageMapReconnaissance/09_Text_Remain_Gold = 900", hired);
				var scout = run.Posts("map").Single();
				Assert.Equal("recon:2:1:1:5:10", scout.Get("cmd"));
				Assert.Equal("bbI:r2:mailN", scout.Get("request"));
				Assert.Contains("PopAlert/02_Text_Explanation = 侦察兵已出发", run.Shown(2));
				// On reopening, the count is back at 0 and the remaining gold shows the full 1000
				// again.
				Assert.Contains("PageMapReconnaissance/03_Text_Select_Count = 0", run.Shown(3));
				Assert.Contains("PageMapReconnaissance/09_Text_Remain_Gold = 1000", run.Shown(3));
			}
		}

		// Job 28: a monster in its cool-down can't be chosen; the next one is subdued.
		[Fact]
		public void MonsterIsSubduedOutsideItsCoolDown()
		{
			using (var run = GameRun.On("map"))
			{
				// The first monster row is in its cool-down, so the tap goes to the copy row,
				// Troll.
				run.Play(ToMap + "send MoveToMapSupress\nwait 2\ntap 00_CityRow/05_Button_SelectCity\nwait 2\nshow\n" +
					"tap 00_MonsterRow(Clone)/03_Button_Attack\nwait 2\ntap 00_ArmyRow/03_Button_Max\nshow\nsend MoveToMapAttack\nwait 2\nsend MoveToTargetCityMap\nwait 3\nshow\n");
				var monsters = run.Shown(0);
				Assert.Contains("PageMapSuppress/00_MonsterRow/06_Text_SupressName = Goblin", monsters);
				Assert.Contains("PageMapSuppress/00_MonsterRow(Clone)/04_Text_Duration = 剩余时间 : 59分 59秒", monsters);
				// Four rows still have an attack button. The cool-down row is the one checked for
				// its remaining time.
				Assert.Equal(4, monsters.Count(l => l.EndsWith("03_Button_Attack [button]")));
				Assert.Contains("PageMapAttack/02_Text_Target = 讨伐目标 : Troll", run.Shown(1));
				// Opening the suppress page requests msI-1, and the subdue post asks for it again
				// along with bbI, r2 and aL.
				Assert.Contains(run.Server.Posted, p => p.Get("request") == "msI-1");
				var subdue = run.Posts("map").Single();
				Assert.Equal("subdue:1:3:10:0:0:0:0:0", subdue.Get("cmd"));
				Assert.Equal("bbI:r2:msI-1:aL", subdue.Get("request"));
				Assert.Contains("PopAlert/02_Text_Explanation = 讨伐部队已出发.\\n战斗结束之后可通过邮件查看战斗结果.", run.Shown(2));
			}
		}

		// Job 29: a city moves to an ownerless cell at the table's costs; in its cool-down only the time shows.
		[Fact]
		public void CityMovesToAnOwnerlessCell()
		{
			// This replaced mcI reply for cell 5 carries no owner, so the cell reads as an
			// ownerless city and can be a move target.
			const string Ownerless = "{\"mcI\":[1,1,5, 0,0,0, 0,\"\",0,\"\",\"\",0,0,0]}";
			using (var run = GameRun.On("map", "request=mcI-1-1-5.json", Ownerless, "request=warppay-1#2.json", "{\"warppay\":[1,1,3600]}"))
			{
				string move = "send MoveToCityList_Move\nwait 2\ntap 00_CityRow/05_Button_SelectCity\nwait 3\nshow\n";
				// The same move steps run twice: once before MoveCity to read the costs, and once
				// after returning to the tile to read the cool-down.
				run.Play(ToEve + "show\n" + move + "send MoveCity\nwait 3\nshow\ntap 00_Button_MapTile(Clone)\nwait 2\n" + move);
				Assert.Contains("PageMapCityInfo/Text_HeroName = 无主之城", run.Shown(0));
				var pop = run.Shown(1);
				Assert.Contains("PopMoveCity/01_Text_Move_Name = Bobton\\n1大陆 1地区 1,1", pop);
				Assert.Contains("PopMoveCity/04_Text_Move_Name = (默默无闻)\\n1大陆 1地区 1,2", pop);
				Assert.Contains("PopMoveCity/01_Text_Crystal_Cost = 30", pop);
				Assert.Contains("PopMoveCity/01_Text_Cost_Gold = 500", pop);
				var warp = run.Posts("map").Single();
				Assert.Equal("warp:1:1:1:5", warp.Get("cmd"));
				Assert.Equal("mI-1-1:aL:r2:warppay-1", warp.Get("request"));
				// After the move the popup is closed, so that snapshot holds no PopMoveCity line.
				Assert.DoesNotContain(run.Shown(2), l => l.StartsWith("PopMoveCity"));
				// Only the prefix "59分 5" is matched, so the seconds may tick while the script
				// waits.
				Assert.Contains(run.Shown(3), l => l.StartsWith("PopMoveCity/01_Text_Cool_Time = 剩余时间 : 59分 5"));
			}
		}

		// Job 30: my and other troop movements (asked anew once the start's are 30 s old); a marching troop is withdrawn, another's can't be.
		// The battle info page opens from the top bar.
		[Fact]
		public void CombatReportListsMovementsAndWithdraws()
		{
			// The replaced bbI reply holds two movements: the first from Bobton to Eve, with 77 as
			// its twelfth field, and the second from Evehold to Bobton. It is served for do=map,
			// so it is what the list shows after the withdrawal.
			const string Withdrawn = "{\"bbI\":[[1,6,100,\"Bobton\",1,1,1,\"Evehold\",1,1,5,77,2,\"Eve\",\"Bob\"],[2,1,300,\"Evehold\",1,1,5,\"Bobton\",1,1,1,79,4,\"Bob\",\"Eve\"]],\"r2\":[1000,500,20,0,5]}";
			using (var run = GameRun.On("map", "do=map.json", Withdrawn))
			{
				// The wait of 30 between leaving and reopening lets the start's movements age
				// enough to be asked for anew, per the test's note.
				run.Play(GameRun.ToLobby + "send MoveToBattleInfo\nwait 2\nshow\nsend MoveToHeroLobby\nwait 30\nsend MoveToCombatReport\nwait 3\nshow\n" +
					"tap 00_CombatRow/04_Button_Back\nwait 1\nshow\nsend ok\nwait 3\nshow\ntap 06_Button_Other\nshow\n");
				Assert.Equal("PageBattleInfo", run.Shown(0)[0]);
				var mine = run.Shown(1);
				Assert.Contains("PageCombatReport/05_Button_My/Text_Name = 我方部队(2)", mine);
				Assert.Contains("PageCombatReport/06_Button_Other/Text_Name = 他方部队(1)", mine);
				Assert.Contains("PageCombatReport/00_CombatRow/03_Label_Right = [ff0000]Eve\\n(Evehold)\\n[-](1,1,1:2)", mine);
				Assert.Contains("PageCombatReport/00_CombatRow/07_Text_Duration = (2分)", mine);
				Assert.Contains("PageCombatReport/CombatRow(Clone)/02_Label_Left = [0000ff](无名城池)\\n[-][ff0000]攻击部队[-]\\n(1,2,2:2)", mine);
				Assert.Contains("PageCombatReport/CombatRow(Clone)/Text_Back = 鸣金收兵", mine);
				Assert.Contains("PopNormal/04_Text_Explanation_Alignment_Left = 出征城池 : [00ff00]Bobton[-]\\n兵种 : 攻击部队\\n\\n目标 : [ff0000]Eve (Evehold)[-]\\n\\n是否要撤退?", run.Shown(2));
				var ret = run.Posts("map").Single();
				// The 77 at the end is the twelfth field of the first bbI row, the movement being
				// withdrawn.
				Assert.Equal("ret:1:1:1:77", ret.Get("cmd"));
				Assert.Equal("bbI:r2", ret.Get("request"));
				// After the withdrawal, my count drops from 2 to 1, and the remaining row still
				// offers the withdraw text.
				Assert.Contains("PageCombatReport/05_Button_My/Text_Name = 我方部队(1)", run.Shown(3));
				Assert.Contains("PageCombatReport/00_CombatRow/Text_Back = 鸣金收兵", run.Shown(3));
				var other = run.Shown(4);
				Assert.Contains("PageCombatReport/00_CombatRow/02_Label_Left = [0000ff](Bobton)\\n[-](1,1,1:1)", other);
				// Another player's movement row has no withdraw button.
				Assert.DoesNotContain("PageCombatReport/00_CombatRow/04_Button_Back [button]", other);
			}
		}
	}
}
