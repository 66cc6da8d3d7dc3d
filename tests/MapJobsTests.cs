/*
 * Reaches the Map either as a guest through Play.ToMap or through a Facebook login with ToMapAs,
 * then drives the settings, market, messages, gifts, collection and quit flows with typed
 * commands. The checks read the state lines printed by "show" (image names and alpha values),
 * DataStore values, the profile saved in dataDir, and the server's messages and payRecords. There
 * is no constructor wait, so each test waits out the splash on its own.
 */
using System;
using System.Linq;
using Xunit;

// The Map scene's jobs, run through the Player's commands after a guest or Facebook start.
public class MapJobsTests : IDisposable
{
	/// <summary>
	/// xUnit makes a new instance for each test, so each test has its own Play, save folder and
	/// server.
	/// </summary>
	private readonly Play play = new Play();

	public void Dispose() { play.Dispose(); }

	/// <summary>
	/// "show" prints an object's state, such as image= and alpha=, and the asserts match substrings
	/// of it.
	/// </summary>
	private string Show(string name) { return play.Run("show " + name); }

	/// <summary>
	/// Clicking the system message background dismisses the message.
	/// </summary>
	private void Close() { play.Run("click Background_SystemMessage", "wait 1"); }

	// A Facebook login on Home (UnityFB stand-in account), which ends on the Map.
	private void ToMapAs(string who)
	{
		play.Run("wait 4");
		// Saving newbieStep -1 before the login keeps the tutorial from taking over the Map.
		DataStore.userProfileData.newbieStep = -1;
		DataStore.userProfileData.SaveData();
		play.FacebookLogin(who + "@cats.test", who + "-pass");
	}

	[Fact]
	public void EnergyAndTimerAreShown()
	{
		play.Run("wait 4");
		DataStore.userProfileData.newbieStep = -1;
		// fullTime is set 1000 seconds ahead, so the timer is running when the Map opens.
		DataStore.userProfileData.fullTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 1000;
		DataStore.userProfileData.SaveData();
		play.Run("click BTN_Start", "wait 8");
		Assert.Contains("ui_Map", play.Run("list ui_"));
		Assert.Equal(16, DataStore.userProfileData.energy);
		// An energy of 16 appears as digit images: value1 for the tens and value6 for the ones.
		Assert.Contains("image=UI/Common/value1", Show("ICON_MapCurrentEnergy_10"));
		Assert.Contains("image=UI/Common/value6", Show("ICON_MapCurrentEnergy_1"));
		Assert.Contains("image=UI/Common/value2", Show("ICON_MapLimitEnergy_10"));
		Assert.Contains("image=UI/Common/value1", Show("ICON_MapTimerMinute_1"));
		Assert.Contains("alpha=1", Show("ICON_MapTimeSemi"));
	}

	[Fact]
	public void SetupTogglesAreSavedAndFaqPagesThenClose()
	{
		play.ToMap();
		play.Run("click BTN_Setup", "wait 1", "click BTN_SetMusic", "click BTN_SetSound", "wait 0.2");
		Assert.Contains("btnSetMusicOff", Show("BTN_SetMusic"));
		Assert.Contains("btnSetSoundOff", Show("BTN_SetSound"));
		// setMusic is already 0 on disk right after the toggle, before the panel closes.
		Assert.Equal(0, new UserProfileData().LoadData(play.dataDir + "/profile.xml").setMusic);
		// Next moves the FAQ from page 1 to page 2, and Prev moves it back.
		play.Run("click BTN_SetFAQ", "wait 1", "click BTN_SettingFAQNext", "wait 0.2");
		Assert.Contains("iconFaqText2", Show("ICON_SettingFAQContent"));
		play.Run("click BTN_SettingFAQPrev", "wait 0.2");
		Assert.Contains("iconFaqText1", Show("ICON_SettingFAQContent"));
		play.Run("click BTN_CloseSettingFAQ", "wait 1", "click BTN_CloseSetting", "wait 1");
		UserProfileData saved = new UserProfileData().LoadData(play.dataDir + "/profile.xml");
		Assert.Equal(0, saved.setSound);
		// The Map takes clicks again: the market opens.
		play.Run("click BTN_Market", "wait 2");
		// The Market button opens on the gold sheet, whose first item is 30喵幣.
		Assert.Contains("30喵幣", Show("TEXT_MarketItemName0"));
	}

	// A tutorial saved in the cat house's part resumes at the Map's cat house step, whose button then works.
	[Fact]
	public void TutorialSavedInTheCatHouseResumesAtTheMapsCatHouseStep()
	{
		play.Run("wait 4");
		DataStore.userProfileData.newbieStep = 7;
		play.Run("click BTN_Start", "wait 8");
		// newbieStep is set to 7 only in memory; the start moves it to 4, and the cat house click
		// moves it to 5.
		Assert.Equal(4, DataStore.userProfileData.newbieStep);
		play.Run("click BTN_MapCatHouse", "wait 5");
		Assert.Equal(5, DataStore.userProfileData.newbieStep);
	}

	[Fact]
	public void SetupBackToHomeAfterConfirm()
	{
		play.ToMap();
		play.Run("click BTN_Setup", "wait 1", "click BTN_SetQuit", "wait 1");
		// Quit from the settings asks first, with the ExitToHome image, and accepting loads
		// ui_Home.
		Assert.Contains("image=UI/SystemMessage/ExitToHome", Show("ICON_AskMessage"));
		play.Run("click BTN_AcceptAskMessage", "wait 3");
		Assert.Contains("ui_Home", play.Run("list ui_"));
	}

	[Fact]
	public void MarketSheetsAreBrowsed()
	{
		play.ToMap();
		play.Run("click BTN_Market", "wait 2");
		Assert.Contains("30喵幣", Show("TEXT_MarketItemName0"));
		// sheets and first are parallel arrays: clicking sheets[i] must show first[i] as item 0.
		string[] sheets = { "BTN_SheetUseItem", "BTN_SheetDecorate", "BTN_SheetBackground" };
		string[] first = { "體力x3", "裝飾01", "預設背景" };
		for (int i = 0; i < sheets.Length; i++) {
			play.Run("click " + sheets[i], "wait 1");
			Assert.Contains(first[i], Show("TEXT_MarketItemName0"));
		}
	}

	[Fact]
	public void MarketOpenedFromTheCoinButtonShowsTheGoldSheet()
	{
		play.ToMap();
		play.Run("click BTN_MarketAddCoin", "wait 2");
		// From the coin button, item 0 is 體力x3, the same first item as the use-item sheet; the
		// gold sheet then shows 30喵幣.
		Assert.Contains("體力x3", Show("TEXT_MarketItemName0"));
		play.Run("click BTN_SheetCatGold", "wait 1");
		Assert.Contains("30喵幣", Show("TEXT_MarketItemName0"));
	}

	[Fact]
	public void MarketBuyWithGoldFillsTheBackpackOrShowsTooLittleGold()
	{
		play.ToMap();
		play.Run("click BTN_Market", "wait 2", "click BTN_SheetUseItem", "wait 1", "click BTN_BuyMarketItem2", "wait 1");
		Assert.Contains("購買鏟子", Show("TEXT_AskMessage"));
		play.Run("click BTN_AcceptAskMessage", "wait 1");
		Assert.Contains("PurchaseSuccess", Show("ICON_SystemMessage"));
		// A guest starts with 100 gold (see MarketBuyGoldByPurchaseFailsUnpaid), so buying slot 2
		// for 5 leaves 95 and adds one item 50201.
		Assert.Equal(95, DataStore.userProfileData.gold);
		Assert.Equal(1, DataStore.getOwnedQuantityByItemId(50201));
		Assert.Contains("擁有數量:1", Show("TEXT_MarketItemOwned2"));

		Close();
		// With 2 gold, below the price of 5, the buy is refused, and both the gold and the item
		// count stay as they were.
		DataStore.userProfileData.gold = 2;
		play.Run("click BTN_BuyMarketItem2", "wait 1", "click BTN_AcceptAskMessage", "wait 1");
		Assert.Contains("NoEnoughGold", Show("ICON_SystemMessage"));
		Assert.Equal(2, DataStore.userProfileData.gold);
		Assert.Equal(1, DataStore.getOwnedQuantityByItemId(50201));
	}

	[Fact]
	public void MarketBuyGoldByPurchaseFailsUnpaid()
	{
		play.ToMap();
		play.Run("click BTN_Market", "wait 2", "click BTN_BuyMarketItem0", "wait 1");
		// Item 0 on the gold sheet is bought with a payment; none is made, so the gold stays at
		// 100 and the server records no payment.
		Assert.Contains("PurchaseFail", Show("ICON_SystemMessage"));
		Assert.Equal(100, DataStore.userProfileData.gold);
		Assert.Empty(play.server.payRecords);
	}

	[Fact]
	public void RedeemCodeIsRefused()
	{
		play.ToMap();
		play.Run("click BTN_Market", "wait 2", "click BTN_ReedonCode", "wait 1", "click ICON_RadeonTextField", "type ABC123");
		string log = play.Run("click BTN_AcceptRadeon", "wait 3");
		Assert.Contains("WEB ERROR 33 : invalid code", log);
		Assert.Contains("PurchaseFail", Show("ICON_SystemMessage"));
	}

	[Fact]
	public void MessageBoxAcceptsGiftsFromAFriend()
	{
		// Two type 7 messages from 1001 wait for id 1003, which the cleo login must match for the
		// count of 2 to show.
		play.server.messages.Add(new GameServer.Message { to = "1003", sender = "1001", type = 7, data = "70002,1" });
		play.server.messages.Add(new GameServer.Message { to = "1003", sender = "1001", type = 7, data = "70001,1" });
		ToMapAs("cleo");
		Assert.Contains("value2", Show("ICON_MapMessageNumber_1"));
		play.Run("click BTN_Message", "wait 2");
		Assert.Contains("BTN_MessageItemCheck1", play.Run("list BTN_MessageItemCheck"));
		// The sender's id 1001 is shown by its friend name, Amy.
		Assert.Contains("Amy\n送給了你一個驚喜!", Show("TEXT_MessageItemText0"));
		int energy = DataStore.userProfileData.energy;
		// Check all selects both messages, so one accept handles them together.
		string log = play.Run("click BTN_CheckAllMessage", "wait 0.2", "click BTN_AcceptMessage", "wait 2", "click BTN_CloseMessage", "wait 2");
		Assert.Contains("Received itemId = 50201", log);
		Assert.Equal(1, DataStore.getOwnedQuantityByItemId(50201));
		// Both gifts together give one item 50201 and one energy, and the energy is read from the
		// saved profile to prove it was written.
		Assert.Equal(energy + 1, new UserProfileData().LoadData(play.dataDir + "/profile.xml").energy);
		Assert.Empty(DataStore.userMessageData.userMessageList);
	}

	[Fact]
	public void GiftNeedsFacebook()
	{
		play.ToMap();
		play.Run("click BTN_Gift", "wait 1");
		// A guest has no Facebook link, so the gift button shows NeedFacebook.
		Assert.Contains("NeedFacebook", Show("ICON_SystemMessage"));
	}

	[Fact]
	public void GiftReachesEachFriendsInbox()
	{
		ToMapAs("amy");
		play.Run("click BTN_Gift", "wait 2", "click BTN_SelectGiftItem1", "wait 0.2", "click BTN_ConfirmGift", "wait 2",
			"click BTN_CheckAllFriendList", "wait 0.2", "click BTN_AcceptFriendList", "wait 3");
		// Gift item 1 is sent as data "70002,1", and the array order shows the friends 1002 and
		// 1003 were sent to in that order.
		string[] to = play.server.messages.Where(m => m.sender == "1001" && m.type == 7 && m.data == "70002,1").Select(m => m.to).ToArray();
		Assert.Equal(new[] { "1002", "1003" }, to);
	}

	[Fact]
	public void GiftSelectionIsClearedWhenTheGiftsOpenAgain()
	{
		ToMapAs("amy");
		play.Run("click BTN_Gift", "wait 2", "click BTN_SelectGiftItem1", "wait 0.2");
		// alpha 0.8 marks the selected gift; after the panel reopens, the selection is back at
		// alpha 1.
		Assert.Contains("alpha=0.8", Show("BTN_SelectGiftItem1"));
		play.Run("click BTN_CloseGift", "wait 2", "click BTN_Gift", "wait 2");
		Assert.Contains("alpha=1", Show("BTN_SelectGiftItem1"));
	}

	// The quit question cancelled over the gift's friend list leaves the list working.
	[Fact]
	public void FriendListClosesAfterTheQuitQuestionIsCancelled()
	{
		ToMapAs("amy");
		play.Run("click BTN_Gift", "wait 2", "click BTN_SelectGiftItem1", "wait 0.2", "click BTN_ConfirmGift", "wait 2",
			"key Escape", "wait 1", "click BTN_CancelAskMessage", "wait 1");
		// START PROCESS MESSAGE in the log shows that the list's close handler still ran after the
		// cancel.
		Assert.Contains("START PROCESS MESSAGE", play.Run("click BTN_CloseFriendList", "wait 2"));
	}

	[Fact]
	public void CollectionShowsCollectedCatsThenCloses()
	{
		play.ToMap();
		play.Run("click BTN_Collection", "wait 1");
		// The collected count's ones digit shows value1.
		Assert.Contains("value1", Show("ICON_CollectNumberCurrent_1"));
		for (int i = 0; i < DataStore.collectCatListData.length; i++) {
			bool own = DataStore.getCollectCatByID(((CollectionCatListData)DataStore.collectCatListData[i]).catId) != null;
			// Slot i follows the order of collectCatListData; an owned cat has alpha 0 on its icon
			// and an unowned cat alpha 1.
			Assert.Contains(own ? "alpha=0" : "alpha=1", Show("ICON_CollectionCat" + i));
		}
		// Opening the market after closing shows the Map takes clicks again.
		play.Run("click BTN_CloseCollection", "wait 1", "click BTN_Market", "wait 2");
		Assert.Contains("30喵幣", Show("TEXT_MarketItemName0"));
	}

	[Fact]
	public void CatHouseLoads()
	{
		play.ToMap();
		play.Run("click BTN_CatHouse", "wait 3");
		Assert.Contains("ui_CatHouse", play.Run("list ui_"));
	}

	// Escape over a system message is ignored, so no quit question is left on screen.
	[Fact]
	public void EscapeWhileAMessageIsShownAsksNothing()
	{
		play.ToMap();
		// The ask message's state is recorded first; the gift button then shows NeedFacebook,
		// Escape over it changes nothing, and the state must match afterward.
		string hidden = Show("ui_AskMessage.uiHandler");
		play.Run("click BTN_Gift", "wait 1", "key Escape", "wait 1");
		Close();
		Assert.Equal(hidden, Show("ui_AskMessage.uiHandler"));
	}

	[Fact]
	public void EscapeThenConfirmQuits()
	{
		play.ToMap();
		play.Run("key Escape", "wait 1");
		// Escape only asks the quit question; Quit turns true only after the accept.
		Assert.False(play.host.Quit);
		play.Run("click BTN_AcceptAskMessage", "wait 1");
		Assert.True(play.host.Quit);
	}
}
