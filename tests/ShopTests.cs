using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	// Jobs 39-44: buying in the shops, hiring a hero, the level gate's packs, crystals from the
	// store, the crystal shop and the point exchange, each from the lobby.
	public class ShopTests
	{
		const string ToShopList = GameRun.ToLobby + "send MoveToShopList\nwait 2\n";
		const string ToLevelGate = GameRun.ToLobby + "send MoveToLevelGate\nwait 4\n";

		// Job 39: the daily-goods shop lists its stacks at the discounted price; a potion opens the
		// count popup, the keypad's count is bought and the shop shows what is left; so is an enhancement scroll's.
		[Fact]
		public void EtcShopSellsTheTypedCountOfAPotion()
		{
			using (var run = GameRun.On("shop", QuestTests.Changed("shop", "do=shop&cmd=buy:etc:1:5000110:3&request=inS:sG:gold.json", "6000100", "6000103")))
			{
				run.Play(ToShopList + "send MoveToPageShopEtc\nwait 3\nshow\ntap 001_Button_ItemIcon\nwait 1\n" +
					"send SummonKeyPad\nsend TouchNum03\nsend close\nwait 1\nshow\ntap 05_Button_ItemBuy\nwait 2\nshow\n" +
					"tap 002_Button_ItemIcon\nwait 1\nsend SummonKeyPad\nsend TouchNum02\nsend close\nwait 1\ntap 05_Button_ItemBuy\nwait 2\n");
				var shop = run.Shown(0);
				Assert.Contains("PageShop/001_Text_ItemName = 红药水", shop);
				Assert.Contains("PageShop/001_Text_ItemCost = 45", shop);
				Assert.Contains("PageShop/001_Text_ItemAmount = 11", shop);
				Assert.Contains("PageShop/002_Text_ItemName = 武器强化咒书", shop);
				Assert.Contains("PageShop/002_Text_ItemCost = 90", shop);
				var pop = run.Shown(1);
				Assert.Contains("PopItemBuy_ItemPotion/Text_Item_Name = 红药水 (11个)", pop);
				Assert.Contains("PopItemBuy_ItemPotion/Text_Item_BuyPrice = 价格 : 45 金币", pop);
				Assert.Contains("PopItemBuy_ItemPotion/12_Text_Total_Price = 135", pop);
				var buy = run.Posts("shop")[0];
				Assert.Equal("buy:etc:1:5000110:3", buy.Get("cmd"));
				Assert.Equal("inS:sG:gold", buy.Get("request"));
				Assert.Contains("PageShop/001_Text_ItemAmount = 8", run.Shown(2));
				Assert.Contains("PageShop/01_Bag/Text_Count = 2", run.Shown(2));
				Assert.Equal("buy:etc:2:6000103:2", run.Posts("shop")[1].Get("cmd"));
			}
		}

		// Job 39: a potion in the daily-goods catalogue opens the potion's info, not the equipment's.
		[Fact]
		public void EtcCatalogueItemOpensThePotionInfo()
		{
			using (var run = GameRun.On("shop"))
			{
				run.Play(ToShopList + "send MoveToPageShopEtc\nwait 3\nsend Touch_ItemListButton\nwait 2\ntap 01_Img_ItemIcon\nwait 1\nshow\n");
				Assert.Contains("PopItemNormal/Text_Item_BuyPrice = 价格 : 32 金币", run.Shown(0));
				Assert.DoesNotContain(run.Shown(0), l => l.StartsWith("PopItem_WeaponAmor_Default"));
			}
		}

		// Job 39: a sword dearer than the hero's gold shows only the grey button; the other is
		// bought; the catalogue page lists the shop's goods by page.
		[Fact]
		public void WeaponDearerThanTheGoldShowsTheGreyButtonAndTheOtherIsBought()
		{
			using (var run = GameRun.On("shop"))
			{
				run.Play(ToShopList + "send MoveToPageShopWeapon\nwait 3\ntap 002_Button_ItemIcon\nwait 1\nshow\nsend close\nwait 1\n" +
					"tap 001_Button_ItemIcon\nwait 1\nshow\ntap 09_Button_ItemBuy\nwait 2\nshow\nsend Touch_ItemListButton\nwait 2\nshow\n");
				var dear = run.Shown(0);
				Assert.Contains("PageShop/002_Text_ItemCost = 1,350", dear);
				Assert.Contains("PopItem_WeaponAmor_Default/97_Button_BlockDivision [button]", dear);
				Assert.DoesNotContain("PopItem_WeaponAmor_Default/09_Button_ItemBuy [button]", dear);
				var cheap = run.Shown(1);
				Assert.Contains("PopItem_WeaponAmor_Default/09_Button_ItemBuy [button]", cheap);
				Assert.Contains("PopItem_WeaponAmor_Default/01_Button_Text = 购买", cheap);
				var buy = run.Posts("shop").Single();
				Assert.Equal("buy:weapon:1:1010100", buy.Get("cmd"));
				Assert.Equal("inS:sA:gold", buy.Get("request"));
				Assert.Contains("PageShop/001_Text_ItemName = ", run.Shown(2));
				var list = run.Shown(3);
				Assert.Contains("PageItemList/02_Text_PageNumber = 1 >> 3", list);
				Assert.Contains("PageItemList/00_Text_ItemName = 短剑", list);
				Assert.Contains("PageItemList/09_Text_ItemCost = 4,000", list);
			}
		}

		// Job 39: the exchange asks the price the shop shows for its random goods; the bag takes
		// nothing into a locked bag.
		[Fact]
		public void RandomShopAsksItsOwnPriceAndALockedBagTakesNothing()
		{
			using (var run = GameRun.On("shop"))
			{
				run.Play(ToShopList + "send MoveToPageShopRamud\nwait 3\nshow\ntap 001_Button_ItemIcon\nwait 1\nshow\ntap 05_Button_ItemBuy\nwait 2\n" +
					"press 01_Bag1Slot/Select\nmove 02_Bag/BagIcon_Selected\nwait 0.1\nrelease\nwait 1\nshow\n");
				var shop = run.Shown(0);
				Assert.Contains("PageShop/001_Text_ItemName = 锋利长剑", shop);
				Assert.Contains("PageShop/001_Text_ItemCost = 800", shop);
				Assert.Contains("PageShop/002_Text_ItemCost = 1200", shop);
				Assert.Contains("PopItemBuy_RandomItem/Text_Item_BuyPrice = 价格 : 800 金币", run.Shown(1));
				Assert.Equal("buy:gWeapon:1:1010105", run.Posts("shop").Single().Get("cmd"));
				Assert.Contains("PopAnnouncement_Small/02_Text_Explanation = 背包已满", run.Shown(2));
				Assert.Empty(run.Posts("inventory"));
			}
		}

		// Job 40: the tavern lists its heroes; the affordable one is hired; the dear one says
		// "费用不足" and its button opens the lack-of-payment window, which closes.
		[Fact]
		public void AffordableHeroIsHiredAndTheDearOneCannotBe()
		{
			using (var run = GameRun.On("shop"))
			{
				run.Play(ToShopList + "send MovePageToShopHero\nwait 3\nshow\ntap 01_Manage_Button\nwait 1\nshow\ntap 98_Button_ConFirm\nwait 2\nshow\n" +
					"tap 02_Manage_Button\nwait 1\nshow\ntap 98_Button_ConFirm\nwait 1\nshow\ntap 05_Button_Cancle\nwait 1\nshow\n");
				var tavern = run.Shown(0);
				Assert.Contains("PageShopHero/01_Text_Name = 艾琳", tavern);
				Assert.Contains("PageShopHero/01_Text_Cost = 800", tavern);
				Assert.Contains("PageShopHero/02_Text_Name = 巴德", tavern);
				Assert.Contains("PageShopHero/02_Text_Cost = 1,500", tavern);
				var hire = run.Shown(1);
				Assert.Contains("PopNPCInfo/Text_Title = 可雇佣", hire);
				Assert.Contains("PopNPCInfo/04_Label_Explain = 雇佣费用 : [FFFF00]800[-] 金币\\n\\n所需经验值 : 0\\n\\n属性 : 光\\n职业 : 骑士\\n种族 : 人类\\n", hire);
				Assert.Contains("PopNPCInfo/00_Text_Ability_List = 攻击力 : 25\\n防御力 : 18", hire);
				var buy = run.Posts("shop").Single();
				Assert.Equal("buy:hero:1", buy.Get("cmd"));
				Assert.Equal("sH:gold:ps:sf", buy.Get("request"));
				Assert.Contains("PageShopHero/01_Text_Name = ", run.Shown(2));
				Assert.Contains("PopNPCInfo/Text_Title = 费用不足", run.Shown(3));
				Assert.Contains("Pop_Lake_Payment/05_Button_Cancle [button]", run.Shown(4));
				Assert.DoesNotContain(run.Shown(5), l => l.StartsWith("Pop_Lake_Payment"));
				Assert.Single(run.Posts("shop"));
			}
		}

		// Job 40: the tavern is renewed for gold through the payment window, which then closes.
		[Fact]
		public void TavernIsRenewedForGold()
		{
			using (var run = GameRun.On("shop"))
			{
				run.Play(ToShopList + "send MovePageToShopHero\nwait 3\nsend Touch_RenewalItem\nwait 1\nshow\ntap 03_Button_Gold\nwait 2\nshow\n");
				var window = run.Shown(0);
				Assert.Contains("Pop_PurchaseWindow/01_Text_WindowTitle = 更新酒馆", window);
				Assert.Contains("Pop_PurchaseWindow/03_Button_Gold/Text_Cost = 100", window);
				Assert.Equal("sH:gold", run.Posts("shop").Single(p => p.Get("cmd") == "renew:hero:1").Get("request"));
				var renewed = run.Shown(1);
				Assert.Contains("PageShopHero/01_Text_Name = 巴德", renewed);
				Assert.Contains("PageShopHero/02_Text_Name = 艾琳", renewed);
				Assert.DoesNotContain(renewed, l => l.StartsWith("Pop_PurchaseWindow"));
			}
		}

		// Job 41: the support tab lists the gold and mana packs (a discounted one with its old
		// price); a gold pack is bought with crystals.
		[Fact]
		public void ResourcePacksAreListedAndBought()
		{
			using (var run = GameRun.On("shop"))
			{
				run.Play(ToLevelGate + "send Touched_ResourceButton\nwait 1\nshow\ntap 01_Button_Resource\nwait 1\nshow\nsend ok\nwait 2\nshow\n");
				var tab = run.Shown(0);
				Assert.Contains("PageLevelGate/01_Button_Resource/01_Label_Resource_Amount = x  [ffff00]10,000[-]", tab);
				Assert.Contains("PageLevelGate/01_Button_Resource/01_Label_Crystal_Amount = x  [ffffff]5[-]", tab);
				Assert.Contains("PageLevelGate/01_Button_Resource(Clone)/01_Label_Resource_Amount = x  [ffff00]50,000[-][00FF00] + 5,000[-]", tab);
				Assert.Contains("PageLevelGate/01_Button_Resource(Clone)/01_Label_Crystal_Amount_Origin = 20[FF0000] (X)", tab);
				Assert.Contains("PageLevelGate/01_Button_Resource(Clone)/01_Label_Resource_Amount = x  [00ffff]8,000[-]", tab);
				Assert.Contains("PopNormal/04_Text_Explanation_Alignment_Left = 购买金币 : [ffff00]10,000[-]\\n\\n消耗水晶\\n正在购买金币.", run.Shown(1));
				Assert.Equal("r2:se", run.Posts("inapp").Single(p => p.Get("cmd") == "res:1").Get("request"));
				var bought = run.Shown(2);
				Assert.Contains("PopAlert/02_Text_Explanation =  购买了[ffff00]10,000[-]金币.", bought);
				Assert.Contains("PageTopHeroProperityInfo/HeroTotal_Gold = 11,000", bought);
			}
		}

		// Job 41: with the support tab closed by the server it says so; an ally-buff pack with its
		// bonus days is bought; a pack's buff icon shows its own buff.
		[Fact]
		public void ClosedSupportTabSaysSoAndAnAllyBuffPackIsBought()
		{
			string ppl = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "shop", "request=ppl:isRB:se.json")).Replace("\"isRB\":1", "\"isRB\":0");
			using (var run = GameRun.On("shop", "request=ppl:isRB:se.json", ppl))
			{
				run.Play(ToLevelGate + "send Touched_ResourceButton\nwait 1\nshow\nsend ok\nwait 1\nsend Touched_AllianceBuff\nwait 1\nshow\n" +
					"tap 02_Button_BuffTime\nwait 1\nshow\nsend ok\nwait 2\nshow\ntap 02_Button_SecondBuffIcon\nwait 1\nshow\n");
				Assert.Contains("PopAlert/02_Text_Explanation = 此功能暂未开放", run.Shown(0));
				var buffs = run.Shown(1);
				Assert.Contains("PageLevelGate/01_Text_BuffTime = 30 天", buffs);
				Assert.Contains("PageLevelGate/01_Text_CrystalCount = X 30", buffs);
				Assert.Contains("PageLevelGate/02_Text_BuffTime = 15 + 2 天", buffs);
				Assert.Contains("PageLevelGate/02_Text_CrystalCount = X 12", buffs);
				Assert.Contains("PopNormal/04_Text_Explanation_Alignment_Left = 15天 同盟BUFF套餐\\n\\n消耗水晶\\n正在购买商品.", run.Shown(2));
				Assert.Equal("buff:2", run.Posts("inapp").Single().Get("cmd"));
				var bought = run.Shown(3);
				Assert.Contains("PopAlert/02_Text_Explanation =  购买了15天同盟BUFF套餐.", bought);
				Assert.Contains("PageTopHeroProperityInfo/Text_Cristal = 8", bought);
				Assert.Contains("PopSkillBuff/02_Text_Buff_Name = 坚盾祝福", run.Shown(4));
			}
		}

		// Job 42: the crystal tab lists the packs; cancelling the confirmation, or the store
		// refusing the payment, ends with "取消购买" and nothing reaches the server.
		[Fact]
		public void CrystalPackCancelledOrRefusedByTheStoreIsNotBought()
		{
			using (var run = GameRun.On("shop"))
			{
				run.Play(ToLevelGate + "show\ntap 02_Button_Price\nwait 1\nshow\nsend cancel\nwait 1\nshow\nsend ok\nwait 1\n" +
					"tap 01_Button_Price\nwait 1\nsend ok\nwait 2\nshow\n");
				var tab = run.Shown(0);
				Assert.Contains("PageLevelGate/01_Text_Explanation =  X  60 个", tab);
				Assert.Contains("PageLevelGate/01_Text_Price = 6元", tab);
				Assert.Contains("PageLevelGate/02_Text_BonusExplanation = +  30 个", tab);
				Assert.Contains("PageLevelGate/02_Text_BonusPrice = 25元", tab);
				Assert.Contains("PopNormal/02_Text_Explanation = 购买 [00ff00]330[-]个水晶需支付[00ff00]25[-],\\n\\n确认是否购买", run.Shown(1));
				Assert.Contains("PopAlert/02_Text_Explanation = 取消购买", run.Shown(2));
				Assert.Contains("PopAlert/02_Text_Explanation = 取消购买", run.Shown(3));
				Assert.Empty(run.Posts("iap"));
			}
		}

		// Job 42: when the test makes the store pay, the store is asked for the pack's product and
		// price, the receipt goes to the server and its message is shown. The player runs in this
		// process: the store stand-in's PayNext is a call only code in the process can make.
		[Fact]
		public void CrystalPackPaidInTheStoreIsSentToTheServer()
		{
			using (var run = GameRun.On("shop"))
			{
				UnionSDK.PayNext("order-7");
				run.PlayHere(ToLevelGate + "tap 02_Button_Price\nwait 1\nsend ok\nwait 2\nshow\n");
				AndroidJavaObject pay = UnionSDK.unionSDKClass.GetStatic<AndroidJavaObject>("payInfo");
				Assert.Equal("epic002", pay.Call<string>("getItemId"));
				Assert.Equal(25, pay.Call<int>("getItemPrice"));
				Assert.Equal("330水晶", pay.Call<string>("getItemName"));
				var iap = run.Posts("iap").Single();
				Assert.Equal("pay", iap.Get("cmd"));
				Assert.Equal("epic002", iap.Get("pid"));
				Assert.Equal("order-7", iap.Get("receipt"));
				Assert.Equal("android", iap.Get("store"));
				var paid = run.Shown();
				Assert.Contains("PopAlert/02_Text_Explanation = 成功购买330个水晶", paid);
				Assert.Contains("PageTopHeroProperityInfo/Text_Cristal = 350", paid);
			}
		}

		// Job 43: the crystal shop lists its buffs, item and hero with their prices; an empty place
		// is not on sale; a double buff is bought.
		[Fact]
		public void CrystalShopListsItsGoodsAndSellsADoubleBuff()
		{
			using (var run = GameRun.On("shop"))
			{
				run.Play(ToLevelGate + "send Touched_CrystalShopButton\nwait 1\nshow\ntap 05_ShopImage\nwait 1\nshow\nsend ok\nwait 1\n" +
					"tap 01_Crystal_Price\nwait 1\nshow\nsend ok\nwait 2\nshow\n");
				var shop = run.Shown(0);
				Assert.Contains("PageLevelGate/05_IF_Seleted_CrystalShop/01_Shop_Text_Price = x 8", shop);
				Assert.Contains("PageLevelGate/05_IF_Seleted_CrystalShop/02_Shop_Text_Price = x 10", shop);
				Assert.Contains("PageLevelGate/05_IF_Seleted_CrystalShop/04_Crystal_Text = 精良\\n长剑", shop);
				Assert.Contains("PageLevelGate/05_IF_Seleted_CrystalShop/05_Shop_Text_Price =  x 0", shop);
				Assert.Contains("PageLevelGate/05_IF_Seleted_CrystalShop/06_Level_Text = 艾琳", shop);
				Assert.Contains("PageLevelGate/05_IF_Seleted_CrystalShop/06_Shop_Text_Price = x 50", shop);
				Assert.Contains("PopAlert/02_Text_Explanation = 抱歉，这不是出售中的商品", run.Shown(1));
				Assert.Contains("PopNormal/02_Text_Explanation = 购买道具 : [00ff00]双倍经验[-]\\n\\n[-]确定购买?", run.Shown(2));
				var buy = run.Posts("inapp").Single();
				Assert.Equal("double:1", buy.Get("cmd"));
				Assert.Equal("r2:mybfI", buy.Get("request"));
				var bought = run.Shown(3);
				Assert.Contains("PopAlert/02_Text_Explanation = 完成购买 : [00ff00]双倍经验[-]", bought);
				Assert.Contains("PageTopHeroProperityInfo/Text_Cristal = 12", bought);
			}
		}

		// Job 44: the exchange lists its goods and the hero's points; a potion dearer than the
		// points shows only the grey button; the ally buff is exchanged and the points asked again.
		[Fact]
		public void PointsExchangeTheBuffAndTooFewGreyThePotion()
		{
			string achievements = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "alliance", "do=achievement.json")).Replace("\"sum_cpoint\":300", "\"sum_cpoint\":12");
			using (var run = GameRun.On("shop", "do=achievement.json", achievements))
			{
				run.Play(GameRun.ToLobby + "send MoveToAchievement\nwait 2\nsend MoveToExchange\nwait 2\nshow\ntap 07_Img_ItemIcon\nwait 1\nshow\n" +
					"send close\nwait 1\ntap 09_Img_ItemIcon\nwait 1\nsend ok\nwait 2\nshow\n");
				var list = run.Shown(0);
				Assert.Contains("PageExchangeItemList/07_Text_Score = 成就积分:12", list);
				Assert.Contains("PageExchangeItemList/00_Text_ItemName = 荣誉之剑", list);
				Assert.Contains("PageExchangeItemList/00_Text_ItemCost = 1,000", list);
				Assert.Contains("PageExchangeItemList/09_Text_ItemName = 1日同盟BUFF", list);
				var potion = run.Shown(1);
				Assert.Contains("PopItem_WeaponAmor_Default/03_Text_Explanation_Top_2 = [FFFF00]价格 : 15积分[FFFFaa](出售时 : 0 金币)[-]\\n[00FF00]所需力量 : 0 (可穿戴)[-]", potion);
				Assert.Contains("PopItem_WeaponAmor_Default/97_Button_BlockDivision [button]", potion);
				Assert.DoesNotContain("PopItem_WeaponAmor_Default/09_Button_ItemBuy [button]", potion);
				var reward = run.Posts("achievement_reward").Single();
				Assert.Equal("2", reward.Get("achievement_type"));
				Assert.Equal("10", reward.Get("achievement_id"));
				Assert.Equal("inS", reward.Get("request"));
				Assert.Contains("PopAlert/02_Text_Explanation = 兑换成功", run.Shown(2));
				Assert.Equal(2, run.Posts("achievement").Count);
			}
		}
	}
}
