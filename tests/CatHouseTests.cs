/*
 * Drives the cat house through the Player's text commands and checks the in-memory DataStore, what
 * the screen shows and the XML files written to the Player's data folder. Every job starts with
 * enter, which builds a fresh Play from a seed, reaches the Map and runs an optional setup
 * delegate before the house button is clicked. That ordering matters because the house reads
 * DataStore as it opens. The helpers below read on-screen state as text: show returns an object's
 * description, with its image, text and alpha, and inScene checks scene roots by name. Dispose
 * fails the job if the host logged any ERROR.
 */
using System.IO;
using System.Linq;
using Xunit;

// The cat house (level 4), reached from the Map after a guest start, run through the Player's commands.
public class CatHouseTests : System.IDisposable
{
	private Play p;

	// Every job runs without the host printing an ERROR.
	public void Dispose() { if (p == null) return; p.Dispose(); Assert.DoesNotContain("ERROR", p.log.ToString()); }

	// The guest start to the Map; `setup` writes test data into DataStore; then the Map's cat house button.
	private Play enter(System.Action setup = null, int seed = 1)
	{
		p = new Play(seed);
		p.ToMap();
		// Setup runs after ToMap has loaded the guest's data and before the click, so anything it
		// writes is already in place when the house computes its state on opening.
		if (setup != null) setup();
		p.Run("click BTN_MapCatHouse", "wait 4");
		return p;
	}

	/// <summary>
	/// The returned text is searched for substrings such as an image path, a text value or an
	/// alpha.
	/// </summary>
	private string show(string name) { return p.Run("show " + name); }
	/// <summary>
	/// The one-second wait gives the system message time to appear before its image is read.
	/// </summary>
	private string message() { p.Run("wait 1"); return show("ICON_SystemMessage"); }
	/// <summary>
	/// A line counts only if, trimmed, it equals root, so a child whose name merely contains root
	/// is not taken as the root itself.
	/// </summary>
	private bool inScene(string root) { return p.Run("list " + root).Split('\n').Any(l => l.Trim() == root); }

	/// <summary>
	/// Both properties read DataStore on every use, so they always see its current lists.
	/// </summary>
	private static UserCollectCatData cats { get { return DataStore.userCollectCatData; } }
	private static System.Collections.Generic.List<UserItemUnit> items { get { return DataStore.userBackpackData.userItemList; } }
	/// <summary>
	/// Returns null when no house cat has that uid, which is how the selling job checks that a cat
	/// is gone.
	/// </summary>
	private static UserHouseCatDataUnit cat(int uid) { return cats.userHouseCatDataList.FirstOrDefault(c => c.catUid == uid); }

	private static void addCat(int uid, int catId, string name)
	{
		// The cat is added only in memory, so it is meant to be called from setup, before the
		// house draws its cats.
		UserHouseCatDataUnit c = new UserHouseCatDataUnit();
		c.catUid = uid; c.catId = catId; c.catName = name; c.catAdvCount = 120;
		cats.userHouseCatDataList.Add(c);
	}

	private static void addItem(int uid, int itemId, int number, float x = 0, float y = 0)
	{
		UserItemUnit u = new UserItemUnit();
		// An entry with number 0 and a position counts as already placed on the field, as the
		// decorating jobs show.
		u.itemUid = uid; u.itemId = itemId; u.number = number; u.posX = x; u.posY = y;
		items.Add(u);
	}

	[Fact]
	public void LeaveByButtonOrEscapeGoesBackToTheMap()
	{
		enter();
		Assert.True(inScene("ui_CatHouse"));
		p.Run("click BTN_CloseCatHouse", "wait 3");
		Assert.True(inScene("ui_Map"));
		// The second visit reuses the same Play, so the Escape key is checked in a house entered
		// for the second time.
		p.Run("click BTN_MapCatHouse", "wait 4", "key Escape", "wait 3");
		Assert.True(inScene("ui_Map"));
	}

	[Fact]
	public void FoodAndWaterSpendGoldUntilTheStockIsFullOrTheGoldIsGone()
	{
		enter();
		int gold = DataStore.userProfileData.gold;
		// Each purchase costs one gold. The stock tops out at three, so the fourth click is
		// refused without charging: gold - 3.
		p.Run("click BTN_AddCatFood", "click BTN_AddCatFood", "click BTN_AddCatFood");
		Assert.Equal(3, cats.numFood);
		Assert.Contains("iconCatFood3", show("ICON_CatFoodStatus"));
		p.Run("click BTN_AddCatFood");
		Assert.Contains("NoNeedToAddFood", message());
		Assert.Equal(gold - 3, DataStore.userProfileData.gold);
		p.Run("click Background_SystemMessage", "wait 1", "click BTN_AddCatWater");
		Assert.Equal(1, cats.numWater);
		Assert.Equal(gold - 4, DataStore.userProfileData.gold);
		// The water purchase is already in catdata.xml, so it is saved when it is bought, not when
		// the house closes.
		Assert.Contains("<numWater>1<", File.ReadAllText(Path.Combine(p.dataDir, "catdata.xml")));
		// Gold is zeroed only in memory. The next water click is then refused, and the water count
		// stays at 1.
		DataStore.userProfileData.gold = 0;
		p.Run("click BTN_AddCatWater");
		Assert.Contains("NoEnoughGold", message());
		Assert.Equal(1, cats.numWater);
	}

	[Fact]
	public void CleanLitterEmptiesTheField()
	{
		enter(() => cats.numGarbage = 3);
		p.Run("click BTN_CleanCatField", "wait 2");
		Assert.Equal(0, cats.numGarbage);
		Assert.Contains("<numGarbage>0<", File.ReadAllText(Path.Combine(p.dataDir, "catdata.xml")));
		// The field is laid out again after decorating: the cleaned litter is gone for good.
		p.Run("click BTN_DecorateCatField", "wait 1", "click BTN_CloseCatHouseDecorate", "wait 1", "click BTN_CancelAskMessage", "wait 1",
			"click BTN_CleanCatField");
		Assert.Contains("alpha=0", show("ANI_CleanGarbage0"));
	}

	[Fact]
	public void LitterAndBlocksCountFromTheLastLocalBoundary()
	{
		// The TZ variable and the cached zone data are restored in finally, so later jobs see the
		// machine's own zone.
		string tz = System.Environment.GetEnvironmentVariable("TZ");
		try {
			// The house reads the local clock: in a zone where it is now 02:xx, with the last visit
			// at 01:30, the 2-hour boundary (02:00) has passed since, the 4-hour one (00:00) has not.
			enter(() => {
				// (26 - UTC hour) % 24 is the offset that makes the local hour 2. Values above 14
				// are folded negative, keeping it within -9..14. For example, at 10 UTC it is 16,
				// folded to -8, and 10 - 8 = 02 local.
				int offset = (26 - System.DateTime.UtcNow.Hour) % 24;
				if (offset > 14) offset -= 24;
				// Etc zone names carry the opposite sign to the offset, so an offset of +3 is
				// written Etc/GMT-3.
				System.Environment.SetEnvironmentVariable("TZ", "Etc/GMT" + (offset > 0 ? "-" : "+") + System.Math.Abs(offset));
				System.TimeZoneInfo.ClearCachedData();
				System.DateTime now = System.DateTime.Now;
				// Taking off the minutes and seconds moves the stamp back to the top of the local
				// hour, 02:00. The further 1800 seconds put it at 01:30.
				cats.updateTime = DataAPI.getSystemTime() - now.Minute * 60 - now.Second - 1800;
			});
			Assert.Equal(0, cats.numGarbage);
			Assert.Equal(1, (int)cats.numBlock[2]);	// made by the explorer cat 13300
		} finally {
			System.Environment.SetEnvironmentVariable("TZ", tz);
			System.TimeZoneInfo.ClearCachedData();
		}
	}

	[Fact]
	public void FoodLostWhileTheHouseIsOpenIsTakenOnce()
	{
		enter(() => cats.numFood = 3);
		// The food clock is moved back after the house has opened, so only the house's own recount
		// can notice the lost time.
		cats.addFoodTime -= 7 * 3600;	// seven hours pass with the house open
		p.Run("click BTN_AddCatWater", "click BTN_AddCatWater");
		// Two clicks each trigger a recount, yet the food falls only from 3 to 2, so the lapse is
		// charged a single time.
		Assert.Equal(2, cats.numFood);
		Assert.Contains("iconCatFood2", show("ICON_CatFoodStatus"));
	}

	[Fact]
	public void CollectPutsTheCatsBlocksInTheBackpack()
	{
		// The block counts are set before opening, so the collect button has something to move.
		enter(() => { cats.numBlock[0] = 1; cats.numBlock[1] = 2; });
		p.Run("click BTN_CollectCatField", "wait 4");
		// numBlock[0] and numBlock[1] land in the first two backpack entries, which the guest
		// starts with at zero.
		Assert.Equal(1, items[0].number);
		Assert.Equal(2, items[1].number);
		Assert.Equal(0, (int)cats.numBlock[1]);
		Assert.Contains("value2", show("ICON_BlockBanner1_10"));
	}

	[Fact]
	public void ScreenshotWritesTheFileAndSaysSo()
	{
		enter();
		p.Run("click BTN_Camera");
		Assert.Contains("SystemMessage/Camera", message());
		// The screenshot file is written into the Player's data folder under that fixed name.
		Assert.True(File.Exists(Path.Combine(p.dataDir, "fruitCat.png")));
	}

	[Fact]
	public void TappingACatShowsItsInfo()
	{
		enter(() => addCat(2, 10000, "小白"));
		// House cats are drawn in list order. The guest's save already holds the explorer cat at
		// index 0, so the added cat is ICON_CatInHouse1.
		p.Run("click ICON_CatInHouse1", "wait 1");
		Assert.Contains("text=\"小白\"", show("TEXT_CatName"));
		Assert.Contains("CAT/cat100000", show("ICON_CatIcon"));
		Assert.Contains("alpha=1", show("ui_CatHouseInfo.uiRankStar.objectStar1"));
		Assert.Contains("alpha=0", show("ui_CatHouseInfo.uiRankStar.objectStar2"));
		// The evolve button shows as off for a cat that has not been fed.
		Assert.Contains("btnEvoluCat_off", show("BTN_EvoluCat"));
	}

	[Fact]
	public void FeedingSpendsBlocksAndTheFedCountsGrow()
	{
		enter(() => { addCat(2, 10000, "小白"); for (int i = 0; i < 5; i++) items[i].number = 5; items[2].number = 1; });
		// Control 2 is increased twice, but only one block of that colour is in stock, so only one
		// is fed.
		p.Run("click ICON_CatInHouse1", "wait 1", "click ui_CatHouseInfo.uiFeedControl0.objectIncrease", "click ui_CatHouseInfo.uiFeedControl0.objectIncrease",
			"click ui_CatHouseInfo.uiFeedControl2.objectIncrease", "click ui_CatHouseInfo.uiFeedControl2.objectIncrease", "click BTN_FeedCat", "wait 5");
		Assert.Equal(2, cat(2).feedStatus.First(f => f.itemId == 0).itemNum);
		// 5 blocks minus the 2 fed leaves 3.
		Assert.Equal(3, items[0].number);
		Assert.Equal(1, cat(2).feedStatus.First(f => f.itemId == 2).itemNum);	// each setter counts its own colour's stock
		Assert.Equal(0, items[2].number);
		Assert.Contains("value2", show("ICON_FeedBanner0_1"));
		Assert.Contains("value3", show("ICON_BlockBanner0_10"));
	}

	[Fact]
	public void SellingCreditsThePriceButTheExplorerCatIsRefused()
	{
		enter(() => addCat(2, 10000, "小白"));
		int gold = DataStore.userProfileData.gold;
		// ICON_CatInHouse0 is the explorer cat from the default save, so selling it is refused
		// with a message.
		p.Run("click ICON_CatInHouse0", "wait 1", "click BTN_SellCat");
		Assert.Contains("CantSellAdvCat", message());
		p.Run("click Background_SystemMessage", "wait 1", "click BTN_CloseCatHouseInfo", "wait 1",
			"click ICON_CatInHouse1", "wait 1", "click BTN_SellCat", "wait 1");
		// The confirmation names the price before anything is sold. The sale happens only after
		// accepting.
		Assert.Contains("10喵幣", show("TEXT_AskMessage"));
		p.Run("click BTN_AcceptAskMessage", "wait 1");
		Assert.Null(cat(2));
		Assert.Equal(gold + 10, DataStore.userProfileData.gold);
	}

	[Fact]
	public void RenamingKeepsEightCharacters()
	{
		enter(() => addCat(2, 10000, "小白"));
		// The typed text is added after the name already shown, giving 11 characters. The name is
		// then cut to its first eight, which is what the assertion on the next lines expects.
		p.Run("click ICON_CatInHouse1", "wait 1", "click ICON_CatName", "type SnowWhite", "click BTN_NamedCat");
		Assert.Contains("ChangeNameSuccess", message());
		Assert.Equal("小白SnowWh", cat(2).catName);
		Assert.Contains("小白SnowWh", File.ReadAllText(Path.Combine(p.dataDir, "catdata.xml")));
	}

	[Fact]
	public void MakingTheExplorerCatOpensTheAdventureOnTheMap()
	{
		enter(() => addCat(3, 13100, "紅果"));
		// Setting the explorer cat takes the player straight from the house back to the Map, with
		// no further click.
		p.Run("click ICON_CatInHouse1", "wait 1", "click BTN_SetAdvCat", "wait 5");
		Assert.Equal(3, cats.setCatUid);
		Assert.Equal(13100, cats.setCatId);
		Assert.True(inScene("ui_Map"));
		Assert.Contains("iconCatWeather", show("ICON_AdvantageWeather"));
	}

	private void readyToEvolve()
	{
		// The feed status of 10 for colour 0 and one each of backpack entries 5 and 7 are what the
		// evolve jobs spend. ICON_CatEvoluItem0 uses entry 5, and ICON_CatEvoluItem2 uses entry 7.
		addCat(2, 10000, "小白");
		DataStore.updateCatFeedStatus(2, 0, 10);
		items[5].number = 1;
		items[7].number = 1;
	}

	[Fact]
	public void EvolvingSpendsTheItemAndShowsFailureOrSuccess()
	{
		// With seed 3 the first attempt fails and the second succeeds. The chosen item is spent
		// either way, and the cat's id changes only on success.
		enter(readyToEvolve, 3);
		p.Run("click ICON_CatInHouse1", "wait 1", "click BTN_EvoluCat", "wait 1", "click ICON_CatEvoluItem0", "click BTN_AcceptCatEvolu", "wait 4");
		Assert.Contains("EnvoluFail", show("ICON_SystemMessage"));
		Assert.Equal(0, items[5].number);
		Assert.Equal(10000, cat(2).catId);
		string log = p.Run("click Background_SystemMessage", "wait 1", "click ICON_CatEvoluItem2", "click BTN_AcceptCatEvolu", "wait 4");
		Assert.Equal(0, items[7].number);
		Assert.Equal(11100, cat(2).catId);
		// Exactly one evolution is logged, for the successful attempt.
		Assert.Single(log.Split('\n'), l => l.StartsWith("LOG Evolu to catId"));
		Assert.Contains("CAT/cat111000", show("ICON_NewCat"));
	}

	[Fact]
	public void EvolvingAgainWithinTheCooldownShowsItsMessage()
	{
		enter(() => {
			addCat(2, 11100, "紅喵");
			DataStore.updateCatFeedStatus(2, 0, 20);
			// An upgrade time an hour ahead of the system clock puts the cat inside its cooldown.
			cat(2).upgradeTime = DataAPI.getSystemTime() + 3600;
		});
		p.Run("click ICON_CatInHouse1", "wait 1", "click BTN_EvoluCat");
		Assert.Contains("NeedTimeToEvolu", message());
	}

	[Fact]
	public void SharingTheNewCatPostsToTheFeed()
	{
		// Logging in and giving the profile a feed id and name inside setup lets the share button
		// post. The post count is compared before and after.
		enter(() => { UnityFB.FB.Login("amy@cats.test", "amy-pass", r => { }); readyToEvolve(); DataStore.userProfileData.fbId = "1001"; DataStore.userProfileData.fbName = "Amy"; });
		int posts = UnityFB.FB.feedPosts.Count;
		p.Run("click ICON_CatInHouse1", "wait 1", "click BTN_EvoluCat", "wait 1", "click ICON_CatEvoluItem2", "click BTN_AcceptCatEvolu", "wait 4",
			"click BTN_ShareCatGet");
		Assert.Contains("ShareSuccess", message());
		Assert.Equal(posts + 1, UnityFB.FB.feedPosts.Count);
		Assert.Contains("紅喵", UnityFB.FB.feedPosts.Last()["message"]);
	}

	[Fact]
	public void DecoratingChangesTheBackgroundAndPlacesAndMovesAnItemThenSaves()
	{
		enter(() => { addItem(10, 50301, 1); addItem(11, 50401, 2); });
		// The first item is applied as the background. One of the two copies of the second item is
		// dragged onto the field, then picked again from the current sheet and moved.
		p.Run("click BTN_DecorateCatField", "wait 1", "click ICON_DecorateUnitItem0", "click BTN_DecorateSetDone",
			"click BTN_DecorateSheetBackpack", "click ICON_DecorateUnitItem0",
			"drag ICON_TempDecorateItemBlock 50 -100", "release ICON_TempDecorateItemBlock", "click BTN_DecorateSetDone",
			"click BTN_DecorateSheetCurrent", "click ICON_DecorateUnitItem0",
			"drag ICON_TempDecorateItemBlock 30 30", "release ICON_TempDecorateItemBlock", "click BTN_DecorateSetDone");
		Assert.Contains("Decorate/50401", show("ICON_DecorateInHouse0"));
		// Before saving, the background is only previewed and the save data still holds 0.
		Assert.Equal(0, cats.setCatHouseBackground);
		p.Run("click BTN_CatHouseDecorateSave", "wait 1", "click BTN_CloseCatHouseDecorate", "wait 1");
		Assert.Equal(50301, cats.setCatHouseBackground);
		UserItemUnit placed = items.Single(i => i.itemId == 50401 && i.number == 0);
		// The stored position is the one from the last drag, (30, 30).
		Assert.Equal(30f, placed.posX);
		Assert.Equal(30f, placed.posY);
		// The stack of two is split: the placed copy has number 0 and the copy left in the
		// backpack has number 1.
		Assert.Equal(1, items.Single(i => i.itemId == 50401 && i.number > 0).number);
		Assert.Contains("<posX>30</posX>", File.ReadAllText(Path.Combine(p.dataDir, "backpack.xml")));
	}

	[Fact]
	public void AMoveAfterASaveStillAsksBeforeLeavingAndIsReverted()
	{
		enter(() => addItem(10, 50401, 2));
		p.Run("click BTN_DecorateCatField", "wait 1", "click BTN_DecorateSheetBackpack");
		string count = show("ICON_DecorateUnitNumber0_1");
		p.Run("click BTN_DecorateSheetCurrent", "click BTN_DecorateSheetBackpack");
		// Switching sheets back and forth must leave the backpack count where it was drawn.
		Assert.Equal(count, show("ICON_DecorateUnitNumber0_1"));	// the count keeps its place
		p.Run("click ICON_DecorateUnitItem0", "drag ICON_TempDecorateItemBlock 50 -100", "release ICON_TempDecorateItemBlock",
			"click BTN_DecorateSetDone", "click BTN_CatHouseDecorateSave",
			"click BTN_DecorateSheetCurrent", "click ICON_DecorateUnitItem0",
			"drag ICON_TempDecorateItemBlock 30 30", "release ICON_TempDecorateItemBlock", "click BTN_DecorateSetDone",
			"click BTN_CloseCatHouseDecorate", "wait 1");
		Assert.Contains("SaveAndExit", show("ICON_AskMessage"));
		p.Run("click BTN_CancelAskMessage", "wait 1");
		// Cancelling goes back to the last save, which holds the first drag's 50, not to the state
		// on entry.
		Assert.Equal(50f, ((UserItemUnit)DataStore.getDecorateList_Current()[0]).posX);
	}

	[Fact]
	public void TakingOffAndDeletingAreRevertedWhenLeavingWithoutSaving()
	{
		enter(() => { addItem(10, 50401, 0, 30, 30); addItem(11, 50413, 1); });
		p.Run("click BTN_DecorateCatField", "wait 1", "click BTN_DecorateSheetCurrent", "click ICON_DecorateUnitItem0", "click BTN_DecorateSetCancel");
		// Taking the placed item off empties the current list at once, before anything is saved.
		Assert.Equal(0, DataStore.getDecorateList_Current().length);
		p.Run("click BTN_DecorateSheetBackpack", "click ICON_DecorateUnitItem0", "click BTN_DecorateSetDelete", "wait 1", "click BTN_AcceptAskMessage");
		Assert.Contains("DeleteSuccess", message());
		Assert.Equal(1, DataStore.getDecorateList_Backpack().length);
		Assert.Equal(50401, ((UserItemUnit)DataStore.getDecorateList_Backpack()[0]).itemId);
		p.Run("click Background_SystemMessage", "wait 1", "click BTN_CloseCatHouseDecorate", "wait 1", "click BTN_CancelAskMessage", "wait 1");
		// Leaving without saving puts the placed item back and restores the deleted backpack item.
		Assert.Equal(1, DataStore.getDecorateList_Current().length);
		Assert.Contains(items, i => i.itemId == 50413 && i.number == 1);
		Assert.Contains("alpha=1", show("ICON_DecorateInHouse0"));
	}
}
