// The start: does the Unity host's part for the game. It makes the scene's root objects that
// the code finds but never makes, with the inspector values the code reads and never sets,
// stores the --url setting, runs the frame loop and reads commands, one a line, from stdin:
//   wait S          run S seconds of frames
//   show            the current page's name, then every active text under the current page, the
//                   panels over it, its bars, the open popups and the views under 00_PanelObj (MiniChat), one
//                   "path = text" a line, and its buttons ("path [button]")
//   tap PATH        press the tk2dButton at PATH (a name or a/b path) under the open popup, the panels
//                   over the page, the page or a view under 00_PanelObj; a part "name#N" is the N-th
//                   (N > 1) of like-named siblings, in the order show prints them
//   send METHOD [A] send METHOD (with A) to the open popup, else the current page; a method the page
//                   lacks goes to the first object below it or in its bars that has it
//   type TEXT       type TEXT into the open keyboard and close it
//   press PATH [DX] put a finger down on the object at PATH (DX to the right of its middle) and hold it
//   move PATH [DX]  move the held finger onto the object at PATH
//   release         lift the finger
//   key KEY         press KEY (a KeyCode name, such as Escape) for one frame
//   away S          the program spends S seconds in the background: real time passes, no frame runs
// The program ends when the game quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Player
{
	public static class Program
	{
		// Inspector values of the prefabs that the code compares and never sets.
		static readonly Dictionary<string, string[]> sPrefabTags = new Dictionary<string, string[]>
		{
			{ "PageLoading", new[] { "PageLogin/01_Button_Login_01", "BUTTON_100", "PageLogin/01_Button_Change_01", "BUTTON_101", "PageLogin/01_Button_Play_01", "BUTTON_102" } },
			{ "PageLevelGate", new[] { "01_Button_BuffTime", "BUTTON_1", "02_Button_BuffTime", "BUTTON_2", "03_Button_BuffTime", "BUTTON_3", "04_Button_BuffTime", "BUTTON_4",
				"01_Button_City", "BUTTON_13", "02_Button_City", "BUTTON_14", "03_Button_City", "BUTTON_15", "04_Button_City", "BUTTON_16", "05_Button_City", "BUTTON_17", "06_Button_City", "BUTTON_18",
				"01_IF_Seleted_Crystal/01_Button_Price", "BUTTON_28", "01_IF_Seleted_Crystal/02_Button_Price", "BUTTON_29", "01_IF_Seleted_Crystal/03_Button_Price", "BUTTON_30",
				"01_IF_Seleted_Crystal/04_Button_Price", "BUTTON_31", "01_IF_Seleted_Crystal/05_Button_Price", "BUTTON_32",
				"01_Button_FirstBuffIcon", "BUTTON_19", "01_Button_SecondBuffIcon", "BUTTON_20", "01_Button_ThirdBuffIcon", "BUTTON_21", "02_Button_FirstBuffIcon", "BUTTON_22", "02_Button_SecondBuffIcon", "BUTTON_23", "02_Button_ThirdBuffIcon", "BUTTON_24",
				"03_Button_FirstBuffIcon", "BUTTON_25", "03_Button_SecondBuffIcon", "BUTTON_26", "03_Button_ThirdBuffIcon", "BUTTON_27", "04_Button_FirstBuffIcon", "BUTTON_28", "04_Button_SecondBuffIcon", "BUTTON_29", "04_Button_ThirdBuffIcon", "BUTTON_30" } },
		};

		// The city bar of PageCity and PageArmy: its number list, each city's images and numbers under its button.
		static readonly string[] CityBar = { "CitySelectBar:CitySelectBar.m_CityNumberList", "", "", "CitySelectBar/{6}_CityButton/{6}_Image_City CitySelectBar/{6}_CityButton/{6}_Image_City_Select CitySelectBar/{6}_CityButton/{6}_Text_City_Number CitySelectBar/{6}_CityButton/{6}_Text_City_Number_Back" };

		// Inspector fields that the code reads and never sets, per prefab: "[child:][Class.]field", value.
		// The field is of the prefab's own class, or of Class; on the prefab, or on its child. The value of
		// a string field is the string; of an object field, a child path ("{N}", each time, stands for 01..N; paths
		// apart by spaces: an array; "" the prefab itself); of a position (Transform.localPosition), "x y z".
		// An empty field: the children sit at those paths.
		static readonly Dictionary<string, string[]> sPrefabFields = new Dictionary<string, string[]>
		{
			{ "PageInventory", new[] {
				"m_Control_QuestSlot", "Quest", "m_Text_QustSlot", "Text_QuestSlot", "m_QusetSlot", "Quest/{9}_QuestSlot",
				"m_Control_LordSlot", "Lord", "m_Text_LordSlot", "Text_LordSlot", "m_LordSlot", "Lord/{9}_LordSlot",
				"m_Control_BagSlot_01", "Bag1", "m_Control_BagSlot_02", "Bag2", "m_Control_BagSlot_03", "Bag3",
				"m_BagSlot_01", "Bag1/{18}_Bag1Slot", "m_BagSlot_02", "Bag2/{18}_Bag2Slot", "m_BagSlot_03", "Bag3/{18}_Bag3Slot",
				"m_Select_Image", "Bag1/{18}_Bag1Slot/Select {3}_Bag/BagIcon_Selected Bag2/{18}_Bag2Slot/Select Bag3/{18}_Bag3Slot/Select Quest/{9}_QuestSlot/Select Lord/{9}_LordSlot/Select",
				"m_GoldCoin_Image", "Bag1/{18}_Bag1Slot/Item_Coin Bag2/{18}_Bag2Slot/Item_Coin Bag3/{18}_Bag3Slot/Item_Coin Quest/{9}_QuestSlot/Item_Coin Lord/{9}_LordSlot/Item_Coin",
				"m_Image_Bag", "{3}_Bag", "m_Text_BagCount", "{3}_Bag/Text_Count", "m_BagPlusImage", "{3}_Bag/Plus",
				"m_Control_SideBagButton_BlockWindow", "BlockWindow_{2}", "m_Related_SellButton", "{4}_SellMode_Button",
				"m_Enchant_Associate_Object", "{2}_Enchant_Object", "m_Item_CopyObject", "Item_Copy", "m_HeroState_Viewer_TextList", "Info/{11}_Text_Info" } },
			{ "PageShop", new[] {
				"m_Control_BagSlot_01", "Bag1", "m_Control_BagSlot_02", "Bag2", "m_Control_BagSlot_03", "Bag3",
				"m_BagSlot_01", "Bag1/{18}_Bag1Slot", "m_BagSlot_02", "Bag2/{18}_Bag2Slot", "m_BagSlot_03", "Bag3/{18}_Bag3Slot",
				"m_Select_Image", "Bag1/{18}_Bag1Slot/Select {3}_Bag/BagIcon_Selected Bag2/{18}_Bag2Slot/Select Bag3/{18}_Bag3Slot/Select",
				"m_GoldCoin_Image", "Bag1/{18}_Bag1Slot/Item_Coin Bag2/{18}_Bag2Slot/Item_Coin Bag3/{18}_Bag3Slot/Item_Coin",
				"m_Image_Bag", "{3}_Bag", "m_Text_BagCount", "{3}_Bag/Text_Count", "m_Control_SideBagButton_BlockWindow", "BlockWindow_{2}",
				"m_Related_SellButton", "{4}_SellMode_Button", "m_Item_CopyObject", "Item_Copy" } },
			{ "PopItemNormal", new[] {
				"m_Img_Item", "Img_Item", "m_Text_Item_Name", "Text_Item_Name", "m_Text_Item_Grade", "Text_Item_Grade", "m_Text_Item_BuyPrice", "Text_Item_BuyPrice",
				"m_Text_Item_SellPrice", "Text_Item_SellPrice", "m_Text_Item_Kind", "Text_Item_Kind", "m_Text_Item_Desc", "Text_Item_Desc", "istate", "",
				"m_Button_UseItem", "04_Button_UseItem", "m_Button_Use_Possible", "04_Button_UseItem",
				"m_Button_Division_Posible", "05_Button_Division", "m_Button_Block_Division", "06_Button_BlockDivision" } },
			{ "PopItemDivision", new[] {
				"m_Img_Item", "Img_Item", "m_Text_Item_Name", "Text_Item_Name", "m_Text_Item_Grade", "Text_Item_Grade", "m_Text_Item_BuyPrice", "Text_Item_BuyPrice",
				"m_Text_Item_SellPrice", "Text_Item_SellPrice", "m_Text_Item_Kind", "Text_Item_Kind", "m_InputDate", "Text_InputData" } },
			{ "PopItem_Normal_Sell", new[] {
				"m_Img_Item", "Img_Item", "m_Text_Item_Name", "Text_Item_Name", "m_Text_Item_Grade", "Text_Item_Grade", "m_Text_Item_BuyPrice", "Text_Item_BuyPrice",
				"m_Text_Item_SellPrice", "Text_Item_SellPrice", "m_Text_Item_Kind", "Text_Item_Kind", "m_Text_Item_Total_SellPrice", "Text_Item_Total_SellPrice" } },
			{ "PopItemBuy_ItemPotion", new[] {
				"m_Img_Item", "Img_Item", "m_Text_Item_Name", "Text_Item_Name", "m_Text_Item_Grade", "Text_Item_Grade", "m_Text_Item_BuyPrice", "Text_Item_BuyPrice",
				"m_Text_Item_SellPrice", "Text_Item_SellPrice", "m_Text_Item_Kind", "Text_Item_Kind", "m_InputDate", "Text_InputData" } },
			{ "PopItemBuy_RandomItem", new[] { "m_Img_Item", "Img_Item", "m_Text_Item_BuyPrice", "Text_Item_BuyPrice" } },
			{ "PopKeyPad", new[] { "EpicKeyPad.m_Display_Text", "Display_Text" } },
			{ "PopConscript", new[] { "11_Scroll_MaxLeftPosition:Transform.localPosition", "-100 0 0", "12_Scroll_Max_RightPosition:Transform.localPosition", "100 0 0" } },
			{ "PageAuction", new[] { "02_Text_AuctonSelectedItemSell_Gold:tk2dTextMesh.text", "0" } },
			{ "Registered_AuctionItem", new[] { ":tk2dButton.targetObject", "", ":tk2dButton.messageName", "Touch_AuctionItem" } },
			{ "PopItemNormal_Auction_Registered", new[] { ":PopItemNormal_Auction_Registered.m_Img_Item", "02_Img_Item",
				":PopItemNormal_Auction_Registered.m_Text_Item_Name", "03_Text_Item_Name", ":PopItemNormal_Auction_Registered.m_Text_Item_Grade", "04_Text_Item_Grade",
				":PopItemNormal_Auction_Registered.m_Text_Item_BuyPrice", "05_Text_Item_BuyPrice", ":PopItemNormal_Auction_Registered.m_Text_Item_SellPrice", "06_Text_Item_SellPrice",
				":PopItemNormal_Auction_Registered.m_Text_Item_Kind", "07_Text_Item_Kind", ":PopItemNormal_Auction_Registered.m_Text_Item_Desc", "08_Text_Item_Desc" } },
			{ "PageAchievement", new[] { "06_AwardPaging_Button:tk2dButton.targetObject", "", "06_AwardPaging_Button:tk2dButton.messageName", "award" } },
			{ "AchievementRow", new[] { "05_Button_Detailed:tk2dButton.targetObject", "", "05_Button_Detailed:tk2dButton.messageName", "showDetailed" } },
			{ "AchAward", new[] { "03_Button_Receive:tk2dButton.targetObject", "", "03_Button_Receive:tk2dButton.messageName", "clickButton" } },
			{ "DailyQuestRow", new[] { "04_Button_Receive:tk2dButton.targetObject", "", "04_Button_Receive:tk2dButton.messageName", "clickButton",
				"04_Button_Receive/Text:tk2dTextMesh.text", "" } },
			{ "DailyAwardRow", new[] { "03_Button_Receive:tk2dButton.targetObject", "", "03_Button_Receive:tk2dButton.messageName", "clickButton",
				"03_Button_Receive/Text:tk2dTextMesh.text", "" } },
			{ "PageMap", new[] { "03_\u0010Txt_Continent_Number:tk2dTextMesh.text", "1", "03_\u0010Txt_Area_Number:tk2dTextMesh.text", "1" } },
			{ "PageCity", CityBar },
			{ "CityBuilding", new[] { "09_Img_Building:tk2dButton.targetObject", "", "09_Img_Building:tk2dButton.messageName", "Pop_BuildingInformation",
				"10_Button_ExecutionBuild:tk2dButton.targetObject", "", "10_Button_ExecutionBuild:tk2dButton.messageName", "Command_BuildStart",
				"10_Button_ExecutionBuild_LackGold:tk2dButton.targetObject", "", "10_Button_ExecutionBuild_LackGold:tk2dButton.messageName", "Build_LackGold",
				"10_Button_ExecutionBuild_Immadiatly:tk2dButton.targetObject", "", "10_Button_ExecutionBuild_Immadiatly:tk2dButton.messageName", "Command_ImmadiatlyBuild" } },
			{ "ResearchTower", new[] { "09_Img_Building:tk2dButton.targetObject", "", "09_Img_Building:tk2dButton.messageName", "Pop_ResearchTowerInformation",
				"10_Button_ExecutionBuild:tk2dButton.targetObject", "", "10_Button_ExecutionBuild:tk2dButton.messageName", "Command_ResearchdStart",
				"10_Button_ExecutionBuild_LackGold:tk2dButton.targetObject", "", "10_Button_ExecutionBuild_LackGold:tk2dButton.messageName", "Research_LackMana" } },
			{ "CollectAlly_Information", new[] { "01_Button_HeroName_TouchArea:tk2dButton.targetObject", "", "01_Button_HeroName_TouchArea:tk2dButton.messageName", "Move_TargetHeroInformation" } },
			{ "PageRank", new[] { "", "{10}_Button_AllanceHero/{10}_Text_HeroName" } },
			{ "PageSkillBuff", new[] { "", "00_AllianceHero/0001_Img_AllanceBuff_First_Hero 00_AllianceHero/0002_Img_AllanceBuff_Second_Hero 00_AllianceHero/0003_Img_AllanceBuff_Third_Hero" } },
			{ "PageSkillBuffAlly", new[] { "m_AllyLsit", "{19}_AllianceHero", "m_Ally_HeroRanking", "{19}_AllianceHero/02_Text_AllyHeroRanking",
				"m_First_AllyBuff_Button", "{19}_AllianceHero/{19}01_Img_AllanceBuff_First", "m_First_AllyBuff_Sprite", "{19}_AllianceHero/{19}01_Img_AllanceBuff_First",
				"m_Second_AllyBuff_Button", "{19}_AllianceHero/{19}02_Img_AllanceBuff_Second", "m_Second_AllyBuff_Sprite", "{19}_AllianceHero/{19}02_Img_AllanceBuff_Second",
				"m_Third_AllyBuff_Button", "{19}_AllianceHero/{19}03_Img_AllanceBuff_Third", "m_Third_AllyBuff_Sprite", "{19}_AllianceHero/{19}03_Img_AllanceBuff_Third",
				"m_Text_NoAllyBuff", "{19}_AllianceHero/03_Text_NoAllyBuff" } },
			{ "PageArmy", CityBar },
		};

		public static int Main(string[] args)
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

			string url = null, data = Path.Combine(Directory.GetCurrentDirectory(), "player-data"), start = PageName.PageLogo;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				switch (args[i])
				{
					case "--url": url = args[i + 1]; break;
					case "--data": data = args[i + 1]; break;
					case "--start": start = args[i + 1]; break;
					default: Console.Error.WriteLine("usage: Player [--url HOST:PORT] [--data FOLDER] [--start PAGE] < commands"); return 2;
				}
			}

			Application.SetDataPath(data);
			Application.platform = RuntimePlatform.Android; // the game is the Android build (its SDK is Android's)
			Resources.PrefabMade = GivePrefabValues;
			MakeScene(start);
			if (url != null) PlayerPrefs.SetString("url", url);
			EngineLoop.Frame();

			string line;
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				Console.Out.Flush();
				try { Run(line); }
				catch (Exception e) { Console.WriteLine("! " + line + ": " + e.Message); EngineLoop.Log(e); }
				if (Application.QuitRequested) break;
			}
			return 0;
		}

		static void GivePrefabValues(string path, GameObject prefab)
		{
			if (path.StartsWith("08_Tutorial/Page/") || path.StartsWith("08_Tutorial/Pop/")) { GiveTutorial(prefab); return; }
			string[] tags, fields;
			if (sPrefabFields.TryGetValue(Path.GetFileName(path), out fields))
				for (int i = 0; i + 1 < fields.Length; i += 2) GiveField(prefab, fields[i], fields[i + 1]);
			if (!sPrefabTags.TryGetValue(Path.GetFileName(path), out tags)) return;
			for (int i = 0; i + 1 < tags.Length; i += 2) prefab.transform.Find(tags[i]).gameObject.tag = tags[i + 1];
		}

		// A tutorial prefab: its touch panel and one step, with the step's text, its "next" hint, and
		// its cursor and finger, shown after the delay its hidden "time" text holds.
		static void GiveTutorial(GameObject prefab)
		{
			prefab.transform.Find("TouchPanel").GetComponent<tk2dButton>();
			Transform step = prefab.transform.Find("0");
			foreach (string name in new[] { "text", "click", "time" }) step.Find(name).GetComponent<tk2dTextMesh>();
			step.Find("time").GetComponent<tk2dTextMesh>().text = "1";
			foreach (string name in new[] { "time", "cursor", "finger" }) step.Find(name).gameObject.SetActive(false);
			step.Find("cursor").GetComponent<tk2dSprite>();
			step.Find("finger").GetComponent<tk2dSprite>();
			EngineLoop.Given(prefab);
		}

		static void GiveField(GameObject prefab, string name, string value)
		{
			if (name.Length == 0) { foreach (string path in Paths(value)) prefab.transform.Find(path); return; }
			int colon = name.IndexOf(':');
			GameObject holder = colon <= 0 ? prefab : prefab.transform.Find(name.Substring(0, colon)).gameObject;
			name = name.Substring(colon + 1);
			int dot = name.IndexOf('.');
			Component c = holder.GetComponent(dot < 0 ? prefab.name : name.Substring(0, dot));
			FieldInfo f = c.GetType().GetField(name.Substring(dot + 1));
			if (f == null) { float[] v = Array.ConvertAll(value.Split(' '), float.Parse); c.GetType().GetProperty(name.Substring(dot + 1)).SetValue(c, new Vector3(v[0], v[1], v[2])); return; } // a position: "x y z"
			if (f.FieldType == typeof(string)) { f.SetValue(c, value); return; }
			if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) { f.SetValue(c, Activator.CreateInstance(f.FieldType)); return; } // a list: empty
			Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			var objects = new List<object>();
			foreach (string path in Paths(value))
			{
				GameObject go = path.Length == 0 ? prefab : prefab.transform.Find(path).gameObject;
				objects.Add(type == typeof(GameObject) ? go : (object)go.GetComponent(type));
			}
			if (!f.FieldType.IsArray) { f.SetValue(c, objects[0]); return; }
			Array a = Array.CreateInstance(type, objects.Count);
			for (int k = 0; k < objects.Count; k++) a.SetValue(objects[k], k);
			f.SetValue(c, a);
		}

		// The child paths of a value, each "{N}" written out as 01..N.
		static List<string> Paths(string value)
		{
			var paths = new List<string>();
			foreach (string part in value.Split(' '))
			{
				int open = part.IndexOf('{'), close = part.IndexOf('}');
				int n = open < 0 ? 1 : int.Parse(part.Substring(open + 1, close - open - 1));
				for (int k = 1; k <= n; k++) paths.Add(open < 0 ? part : part.Replace(part.Substring(open, close - open + 1), k.ToString("00")));
			}
			return paths;
		}

		// The scene: what GM and the pages find by name or tag.
		static void MakeScene(string startPage)
		{
			// The tutorials' texts (TutorialText's inspector values): one step a tutorial, its line
			// naming its page. The server list's shows before any hero's tutorial flags are known: it
			// keeps none and ends at once.
			TutorialText texts = EngineLoop.SceneObject("TutorialManager").GetComponent<TutorialText>();
			foreach (FieldInfo f in typeof(TutorialText).GetFields())
				if (f.Name != "mPageServerList") f.SetValue(texts, new[] { new[] { f.Name.Substring(1) } });
			EngineLoop.SceneObject("GamePlayViewWindow", "GamePlayViewWindow");
			EngineLoop.SceneObject("LockAll", "LockAll");
			EngineLoop.SceneObject("LockUnderPopup", "LockUnderPopup");
			EngineLoop.SceneObject("00_PanelObj");
			GameObject blackGuide = EngineLoop.SceneObject("BlackGuide");

			GameObject go = EngineLoop.SceneObject("GM", "MainCamera");
			GM gm = go.AddComponent<GM>();
			gm.mStartPage = startPage;
			gm.mBlackGuide = blackGuide;
			go.AddComponent<ActionManager>();
		}

		static void Run(string line)
		{
			int sp = line.IndexOf(' ');
			string cmd = sp < 0 ? line : line.Substring(0, sp);
			string arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
			switch (cmd)
			{
				case "wait": EngineLoop.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
				case "show": Show(); break;
				case "tap": Tap(arg); break;
				case "send": Send(arg); break;
				case "type": Type(arg); break;
				case "press": Point(arg, true); break;
				case "move": Point(arg, false); break;
				case "release": Release(); break;
				case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg)); EngineLoop.Frame(); break;
				case "away": Time.Away(float.Parse(arg, CultureInfo.InvariantCulture)); break;
				default: Console.WriteLine("! unknown command: " + line); break;
			}
		}

		// GM keeps the pages and popups it doesn't show far to the right of the screen.
		static bool OnScreen(GameObject go)
		{
			return go.activeInHierarchy && go.transform.position.x < GM.mPosFar.x - 500f;
		}

		// The popups on screen (and the number keypad), the topmost (nearest) first.
		static List<GameObject> OpenPopups()
		{
			var l = new List<GameObject>();
			foreach (Transform t in GM.SharedManager.transform)
				if (OnScreen(t.gameObject) && (t.GetComponents<PopManager>().Length > 0 || t.GetComponents<EpicKeyPad>().Length > 0)) l.Add(t.gameObject);
			l.Sort((a, b) => a.transform.position.z.CompareTo(b.transform.position.z));
			return l;
		}

		static GameObject NowPage()
		{
			PageManager pm = GMPage.Get(GM.SharedManager.NowPageName, false);
			return pm == null ? null : pm.gameObject;
		}

		static List<GameObject> Bars()
		{
			var l = new List<GameObject>();
			foreach (string bar in new[] { PageName.PageTopHeroProperityInfo, PageName.PageDisplayHeroState, PageName.PageBottomHeroMenu })
			{
				PageManager pm = GMPage.Get(bar, false);
				if (pm != null && OnScreen(pm.gameObject)) l.Add(pm.gameObject);
			}
			return l;
		}

		static List<GameObject> Screen()
		{
			var l = new List<GameObject>();
			GameObject page = NowPage();
			if (page != null && page.activeInHierarchy) l.Add(page);
			l.AddRange(Panels());
			l.AddRange(Bars());
			l.AddRange(OpenPopups());
			l.AddRange(PanelViews());
			GameObject tutorial = GameObject.Find("TutorialManager");
			foreach (Transform t in tutorial.transform) if (t.gameObject.activeInHierarchy) l.Add(t.gameObject);
			return l;
		}

		// The panels a page opens over itself (PageManagers under the camera, neither pages, bars nor popups), while on screen.
		static List<GameObject> Panels()
		{
			var l = new List<GameObject>();
			foreach (Transform t in GM.SharedManager.transform)
				if (OnScreen(t.gameObject) && t.GetComponents<PageManager>().Length > 0 && t.GetComponents<PopManager>().Length == 0
					&& GMPage.Get(t.tag, false) != t.GetComponent<PageManager>()) l.Add(t.gameObject);
			return l;
		}

		// Views the code keeps under the scene's 00_PanelObj (MiniChat), while on screen.
		static List<GameObject> PanelViews()
		{
			var l = new List<GameObject>();
			foreach (Transform t in GameObject.Find("00_PanelObj").transform) if (OnScreen(t.gameObject)) l.Add(t.gameObject);
			return l;
		}

		static void Show()
		{
			Console.WriteLine(GM.SharedManager.NowPageName);
			foreach (GameObject root in Screen()) ShowTexts(root.transform, root.tag);
		}

		static void ShowTexts(Transform t, string path)
		{
			if (!t.gameObject.activeInHierarchy) return;
			foreach (tk2dTextMesh m in t.GetComponents<tk2dTextMesh>()) Print(path, m.text);
			foreach (UILabel l in t.GetComponents<UILabel>()) Print(path, l.text);
			if (t.GetComponents<tk2dButton>().Length > 0) Console.WriteLine(path + " [button]");
			foreach (Transform c in t) ShowTexts(c, path + "/" + c.name);
		}

		// A child's name in a path; the N-th (N > 1) of its active like-named siblings, in the order show prints them, is "name#N".
		static string Name(Transform c)
		{
			int n = 0;
			foreach (Transform s in c.parent)
			{
				if (s.name == c.name && s.gameObject.activeInHierarchy) n++;
				if (s == c) break;
			}
			return n > 1 ? c.name + "#" + n : c.name;
		}

		static void Print(string path, string text)
		{
			Console.WriteLine(path + " = " + (text ?? "").Replace("\r", "").Replace("\n", "\\n"));
		}

		static Transform Find(Transform t, string[] path, int i)
		{
			if (!t.gameObject.activeInHierarchy) return null;
			foreach (Transform c in t)
			{
				if ((c.name == path[i] || Name(c) == path[i]) && c.gameObject.activeInHierarchy)
				{
					if (i == path.Length - 1) return c;
					Transform deeper = Find(c, path, i + 1);
					if (deeper != null) return deeper;
				}
				if (i == 0)
				{
					Transform below = Find(c, path, 0);
					if (below != null) return below;
				}
			}
			return null;
		}

		// The object at PATH in the open popups, then the panels over the page, the page; with a button when one is asked for.
		static Transform OnScreenAt(string path, bool button)
		{
			var roots = new List<GameObject>();
			foreach (Transform t in GameObject.Find("TutorialManager").transform) roots.Add(t.gameObject);
			roots.AddRange(OpenPopups());
			roots.AddRange(Panels());
			if (NowPage() != null) roots.Add(NowPage());
			roots.AddRange(PanelViews());
			foreach (GameObject root in roots)
			{
				Transform t = Find(root.transform, path.Split('/'), 0);
				if (t != null && (!button || t.GetComponents<tk2dButton>().Length > 0)) return t;
			}
			return null;
		}

		static void Tap(string path)
		{
			Transform t = OnScreenAt(path, true);
			if (t == null) Console.WriteLine("! no button " + path);
			else t.GetComponents<tk2dButton>()[0].Press();
		}

		static tk2dButton sHeld;

		// The finger on the object at PATH: where the mouse is and what a ray from it hits.
		static void Point(string arg, bool down)
		{
			string[] a = arg.Split(' ');
			Transform t = OnScreenAt(a[0], false);
			if (t == null) { Console.WriteLine("! nothing at " + a[0]); return; }
			float dx = a.Length > 1 ? float.Parse(a[1], CultureInfo.InvariantCulture) : 0f;
			Input.mousePosition = t.position + new Vector3(dx, 0f, 0f);
			Physics.Pointed = t.GetComponent<Collider>();
			if (down)
			{
				Input.SetMouseButton(0, true);
				tk2dButton[] buttons = t.GetComponents<tk2dButton>();
				sHeld = buttons.Length > 0 ? buttons[0] : null;
				if (sHeld != null) sHeld.Down();
			}
			EngineLoop.Frame();
		}

		static void Release()
		{
			Input.SetMouseButton(0, false);
			if (sHeld != null) sHeld.Up();
			sHeld = null;
			EngineLoop.Frame();
		}

		static void Send(string arg)
		{
			int sp = arg.IndexOf(' ');
			string method = sp < 0 ? arg : arg.Substring(0, sp);
			string value = sp < 0 ? null : arg.Substring(sp + 1);
			List<GameObject> popups = OpenPopups();
			GameObject target = popups.Count > 0 ? popups[0] : NowPage();
			// A method the page lacks is that of a button's target below it or in its bars (the bottom menu's MoveToPost, ...).
			if (popups.Count == 0 && !Has(target, method))
				foreach (GameObject root in Screen())
				{
					GameObject below = Below(root.transform, method);
					if (below != null) { target = below; break; }
				}
			foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour>())
				for (Type type = b.GetType(); type != null; type = type.BaseType)
				{
					MethodInfo m = null;
					foreach (MethodInfo x in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (x.Name == method && x.GetParameters().Length == (value == null ? 0 : 1)) { m = x; break; }
					if (m == null) continue;
					object[] args = value == null ? null : new[] { Convert.ChangeType(value, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
					try { m.Invoke(b, args); }
					catch (TargetInvocationException e) { EngineLoop.Log(e.InnerException); }
					return;
				}
			Console.WriteLine("! no method " + method + " on " + target.tag);
		}

		static GameObject Below(Transform t, string method)
		{
			if (!t.gameObject.activeInHierarchy) return null;
			if (Has(t.gameObject, method)) return t.gameObject;
			foreach (Transform c in t)
			{
				GameObject found = Below(c, method);
				if (found != null) return found;
			}
			return null;
		}

		static bool Has(GameObject go, string method)
		{
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
				for (Type type = b.GetType(); type != null; type = type.BaseType)
					if (Array.Exists(type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), m => m.Name == method)) return true;
			return false;
		}

		static void Type(string text)
		{
			TouchScreenKeyboard k = TouchScreenKeyboard.Opened;
			if (k == null || !k.active) { Console.WriteLine("! no keyboard"); return; }
			k.text = text;
			EngineLoop.Frame();
			k.done = true;
			k.active = false;
			TouchScreenKeyboard.Opened = null;
			EngineLoop.Frame();
		}
	}
}
