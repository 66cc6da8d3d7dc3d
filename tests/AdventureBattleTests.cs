using System;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using UnityEngine;
using Xunit;

// The Map's adventure and battle jobs as a person runs them at the Player. Each job ends
// where level 3 is asked for, or on the Map. Other players are simulated by plain HTTP to the server.
public class AdventureBattleTests : IDisposable
{
	/// <summary>
	/// Tests that need another setup assign a new Play here, so Dispose always releases whichever
	/// instance is current.
	/// </summary>
	private Play p = new Play();

	public void Dispose() { p.Dispose(); }

	/// <summary>
	/// Appends the query unescaped after "?" on the server URL and returns the body; a failing
	/// status makes Result throw, which fails the test.
	/// </summary>
	private string Http(string query)
	{
		using (HttpClient client = new HttpClient())
			return client.GetStringAsync(p.server.Url + "?" + query).Result;
	}

	// Ben logs in from his own device and returns "uid=..&token=..&fbId=1002" for his requests.
	private string Ben()
	{
		// The login answer is JSON with string uid and token; these plus fbId form the credential
		// string that later requests append after "&".
		JsonElement r = JsonDocument.Parse(Http("cmd=" + Constants.WEB_CMD_REQUEST_FB_LOGIN + "&fbId=1002&fbName=Ben")).RootElement;
		return "uid=" + r.GetProperty("uid").GetString() + "&token=" + r.GetProperty("token").GetString() + "&fbId=1002";
	}

	// Amy's device, Facebook already linked (fbId, name and friends saved), starts to the Map.
	private void ToMapAsAmy()
	{
		// The profile and friend list are edited after four seconds of simulated time and written
		// with SaveData before BTN_Start is clicked.
		p.Run("wait 4");
		DataStore.userProfileData.newbieStep = -1;
		DataStore.userProfileData.fbId = "1001";
		DataStore.userProfileData.fbName = "Amy";
		DataStore.userProfileData.SaveData();
		DataStore.userFriendListData.userFriendList.Add(new UserFriendData { id = "1002", name = "Ben" });
		// Cleo (1003) is a friend only on the device; no test here registers her on the server.
		DataStore.userFriendListData.userFriendList.Add(new UserFriendData { id = "1003", name = "Cleo" });
		DataStore.userFriendListData.SaveData();
		p.Run("click BTN_Start", "wait 8");
	}

	/// <summary>
	/// Returns the token after " image=" up to the next space, e.g. "UI/Common/value2"; a control
	/// with no image makes the index throw.
	/// </summary>
	private string Image(string name) { return p.Run("show " + name).Split(" image=")[1].Split(' ')[0]; }

	/// <summary>
	/// Returns what sits between the opening quote after " text=" and the next quote.
	/// </summary>
	private string Text(string name) { return p.Run("show " + name).Split(" text=\"")[1].Split('"')[0]; }

	/// <summary>
	/// Level 3 counts as loaded when the listing has a line starting with game_Main.
	/// </summary>
	private bool OnLevel3() { return p.Run("list game_Main").Contains("\ngame_Main"); }

	// One step: the walk, then the outcome message, read before it goes back to the idle one.
	private string Step() { p.Run("click BTN_StartAdvantage", "wait 1.5"); return Image("ICON_AdvMessageText"); }

	[Fact]
	public void AdventureOpensOnTheStageForTheDistance()
	{
		p.ToMap();
		// A distance of 1234 selects stage 2, and the distance icons show its hundreds digit 2 and
		// units digit 4.
		DataStore.userCollectCatData.currentDistance = 1234;
		p.Run("click BTN_MapAdvantage", "wait 1");
		Assert.Equal(2, DataStore.currentAdvStageData.stageId);
		// Energy is drawn one digit per icon, so a full 20 shows value2 on the tens icon and
		// value0 on the ones.
		Assert.Equal("UI/Common/value2", Image("ICON_AdvantageCurrentEnergy_10"));
		Assert.Equal("UI/Common/value0", Image("ICON_AdvantageCurrentEnergy_1"));
		Assert.Equal("UI/Advantage/" + DataStore.currentAdvStageData.stageWord, Image("ICON_AreaNameText"));
		Assert.Equal("UI/Advantage/" + DataStore.currentAdvStageData.stageImage, Image("ICON_AdvantageImage"));
		Assert.Equal("UI/Common/value2", Image("ICON_AdvantageDistance_100"));
		Assert.Equal("UI/Common/value4", Image("ICON_AdvantageDistance_1"));
		Assert.Equal("UI/Common/iconCatWeather" + DataStore.currentAdvWeather, Image("ICON_AdvantageWeather"));
	}

	[Fact]
	public void StepsSpendEnergyAndRollNothingThenACoinThenABadCatAsksForLevel3()
	{
		p.ToMap();
		UserCollectCatData cats = DataStore.userCollectCatData;
		// The time is taken before the first step so fullTime can be checked to land at least 300
		// seconds later.
		double now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		p.Run("click BTN_MapAdvantage", "wait 1");

		// Outcomes come in a fixed order: first nothing (pro_01/05/09), then a coin (pro_03/07/11,
		// gold +1), then a bad cat (pro_02/06/10).
		Assert.Matches("pro_(01|05|09)$", Step());
		Assert.Equal(19, DataStore.userProfileData.energy);
		Assert.True(DataStore.userProfileData.fullTime >= now + 300);
		Assert.Equal("UI/Common/value9", Image("ICON_MapCurrentEnergy_1"));
		int first = cats.currentDistance;
		// The second step brings the distance to exactly twice the first, so both steps walk the
		// same amount.
		Assert.True(first >= 50);
		Assert.Equal(1, cats.advCount);

		int gold = DataStore.userProfileData.gold;
		// The 3-second waits let the outcome message return to idle before the next click.
		p.Run("wait 3");
		Assert.Matches("pro_(03|07|11)$", Step());
		Assert.Equal(gold + 1, DataStore.userProfileData.gold);
		Assert.Equal(2 * first, cats.currentDistance);

		p.Run("wait 3");
		Assert.Matches("pro_(02|06|10)$", Step());
		// advCount is read back from the saved cat file, showing the third step reached disk and
		// not only DataStore.
		Assert.Equal(3, new UserCollectCatData().LoadData(Application.persistentDataPath + Constants.URL_CATDATA).advCount);
		p.Run("wait 2.5");
		Assert.True(OnLevel3());
		Assert.Equal(Constants.GAME_MODE_NORMAL, DataStore.currentGameMode);
		// The enemy cat must match the catId of the bad-cat level picked by currentAdvLevelIndex.
		GameLevelData level = DataStore.currentAdvStageData.badCatLevelList[DataStore.currentAdvLevelIndex] as GameLevelData;
		Assert.Equal(level.catId, DataStore.currentEnemyCat);
	}

	[Fact]
	public void WithNoEnergyItsMessageShowsAndABossAsksForLevel3()
	{
		p.Dispose();
		// Replaces the default Play with one built with 4; with it, the next step yields a boss
		// message (pro_04/08/12).
		p = new Play(4);
		p.ToMap();
		p.Run("click BTN_MapAdvantage", "wait 1");
		// Energy is zeroed only after the screen opens, so the click is refused with
		// NoEnoughEnergy and advCount stays 0.
		DataStore.userProfileData.energy = 0;
		p.Run("click BTN_StartAdvantage", "wait 1");
		Assert.Equal("UI/SystemMessage/NoEnoughEnergy", Image("ICON_SystemMessage"));
		Assert.Equal(0, DataStore.userCollectCatData.advCount);

		// One unit of energy is enough for a step once the message is dismissed by clicking its
		// background.
		DataStore.userProfileData.energy = 1;
		p.Run("click Background_SystemMessage", "wait 1");
		Assert.Matches("pro_(04|08|12)$", Step());
		p.Run("wait 2.5");
		Assert.True(OnLevel3());
		Assert.Equal(Constants.GAME_MODE_BOSS, DataStore.currentGameMode);
		// Bosses are cats 80001 to 80003, and the chosen index must fall inside bossLevelList.
		Assert.InRange(DataStore.currentEnemyCat, 80001, 80003);
		Assert.InRange(DataStore.currentAdvLevelIndex, 0, DataStore.currentAdvStageData.bossLevelList.length - 1);
	}

	[Fact]
	public void StopCreditsTheDistanceBandRewardAndKeepsTheBestDistance()
	{
		p.ToMap();
		UserCollectCatData cats = DataStore.userCollectCatData;
		// Any step walks at least 50, so a best of 10 is always beaten and replaced by the run's
		// distance.
		cats.bestDistance = 10;
		// First throws if the backpack holds no item 50101.
		int blocks = DataStore.userBackpackData.userItemList.First(i => i.itemId == 50101).number;
		p.Run("click BTN_MapAdvantage", "wait 1");
		Step();
		int distance = cats.currentDistance;
		// Stopping asks for confirmation; accepting ends the run and, after the result screen,
		// credits five of item 50101 for this distance.
		p.Run("wait 3", "click BTN_StopAdvantage", "wait 1", "click BTN_AcceptAskMessage", "wait 3");

		Assert.Equal("Icon/50101", Image("ICON_AdvantageResultRewardImage"));
		Assert.Equal("UI/Common/value5", Image("ICON_AdvantageRewardNumber_1"));
		UserBackpackData backpack = new UserBackpackData().LoadData(Application.persistentDataPath + Constants.URL_ITEMDATA);
		Assert.Equal(blocks + 5, backpack.userItemList.First(i => i.itemId == 50101).number);
		UserCollectCatData saved = new UserCollectCatData().LoadData(Application.persistentDataPath + Constants.URL_CATDATA);
		Assert.Equal(distance, saved.bestDistance);
		// The saved current distance and step count return to 0 while the best distance keeps the
		// run's value.
		Assert.Equal(0, saved.currentDistance);
		Assert.Equal(0, saved.advCount);
	}

	[Fact]
	public void ShareNeedsFacebookThenPostsTheDistanceThroughTheSignInStandIn()
	{
		p.ToMap();
		// With no Facebook link, sharing stops at the NeedFacebook message.
		p.Run("click BTN_MapAdvantage", "wait 1", "click BTN_StopAdvantage", "wait 1", "click BTN_AcceptAskMessage", "wait 3",
			"click BTN_ShareAdvantageResult", "wait 1");
		Assert.Equal("UI/SystemMessage/NeedFacebook", Image("ICON_SystemMessage"));

		p.Dispose();
		p = new Play();
		p.Run("wait 4");
		DataStore.userProfileData.newbieStep = -1;
		p.FacebookLogin("amy@cats.test", "amy-pass");
		p.Run("click BTN_MapAdvantage", "wait 1");
		Step();
		int distance = DataStore.userCollectCatData.currentDistance;
		// feedPosts is static and outlives each Play, so the test compares counts rather than
		// expecting a single post.
		int posts = UnityFB.FB.feedPosts.Count;
		p.Run("wait 3", "click BTN_StopAdvantage", "wait 1", "click BTN_AcceptAskMessage", "wait 3",
			"click BTN_ShareAdvantageResult", "wait 1");
		Assert.Equal(posts + 1, UnityFB.FB.feedPosts.Count);
		// The message holds the distance followed by 公尺 (metres).
		Assert.Contains(distance + "公尺", UnityFB.FB.feedPosts.Last()["message"]);
		Assert.Equal(Constants.FEED_IMAGE_URL_ADV, UnityFB.FB.feedPosts.Last()["picture"]);
		Assert.Equal("UI/SystemMessage/ShareSuccess", Image("ICON_SystemMessage"));
	}

	// A second start on the same save folder keeps the Facebook session, as a device does.
	[Fact]
	public void ShareAfterARestartPostsThroughTheKeptSession()
	{
		p.Run("wait 4");
		DataStore.userProfileData.newbieStep = -1;
		p.FacebookLogin("amy@cats.test", "amy-pass");
		p.Run("quit");
		p.host = new Host(p.dataDir, 1, p.log);
		p.Run("wait 4", "click BTN_Start", "wait 8", "click BTN_MapAdvantage", "wait 1", "click BTN_StopAdvantage", "wait 1",
			"click BTN_AcceptAskMessage", "wait 3");
		int posts = UnityFB.FB.feedPosts.Count;
		p.Run("click BTN_ShareAdvantageResult", "wait 2");
		Assert.Equal("UI/SystemMessage/ShareSuccess", Image("ICON_SystemMessage"));
		Assert.Equal(posts + 1, UnityFB.FB.feedPosts.Count);
	}

	[Fact]
	public void RankListShowsTheServersRanksAndThePlayersPoint()
	{
		Ben();
		ToMapAsAmy();
		// Server data is edited under a lock on the server object, which also serves the game's
		// HTTP requests.
		lock (p.server) {
			p.server.usersByFbId["1002"].pvpPoint = 6;
			p.server.usersByFbId["1001"].pvpPoint = 3;
		}
		p.Run("click BTN_MapBattle", "wait 2");
		Assert.Equal("Amy", Text("TEXT_PlayerName"));
		// The Time field shows pvp points: Amy's 3 ranks her second behind Ben's 6.
		Assert.Equal("3", Text("TEXT_PlayerTime"));
		Assert.Equal("Ben", Text("TEXT_BattleName0"));
		Assert.Equal("6", Text("TEXT_BattleTime0"));
		Assert.Equal("UI/Battle/rank1", Image("ICON_BattleItemRankIcon0"));
		Assert.Equal("Amy", Text("TEXT_BattleName1"));
		Assert.Equal("UI/Battle/rank2", Image("ICON_PlayerItemRankIcon"));
	}

	[Fact]
	public void ChallengeReachesTheFriendsInboxAsksForLevel3AndOnlyOnceADay()
	{
		string ben = Ben();
		ToMapAsAmy();
		p.Run("click BTN_MapBattle", "wait 2");
		Assert.Equal("Ben", Text("TEXT_BattleName0"));
		p.Run("click BTN_BattleItemAction0", "wait 2");

		Assert.True(OnLevel3());
		Assert.Equal(Constants.GAME_MODE_CHALLENGE, DataStore.currentGameMode);
		Assert.Equal("Ben", DataStore.currentChallengeTargetName);
		// Ben reads his inbox over HTTP; the first message is from Amy, carrying "stageId,percent"
		// and the pvp id the device kept.
		JsonElement inbox = JsonDocument.Parse(Http("cmd=" + Constants.WEB_CMD_READ_MESSAGE_LIST + "&" + ben)).RootElement.GetProperty("data")[0];
		Assert.Equal("1001", inbox.GetProperty("sender").GetString());
		Assert.Equal(Constants.WEB_MSG_CMD_START_CHALLENGE, inbox.GetProperty("type").GetInt32());
		Assert.Equal(DataStore.currentAdvStageData.stageId + "," + DataStore.currentChallengePercent, inbox.GetProperty("data").GetString());
		Assert.Equal(DataStore.currentChallengePvpId, inbox.GetProperty("pvp").GetString());

		// back on the Map, as the game returns there, the same friend the same day
		Application.LoadLevel(2);
		// A second challenge to the same friend on the same day is refused and no level loads.
		p.Run("wait 3", "click BTN_MapBattle", "wait 2", "click BTN_BattleItemAction0", "wait 2");
		Assert.Equal("UI/SystemMessage/NeedTimeToBattle", Image("ICON_SystemMessage"));
		Assert.False(OnLevel3());
	}

	[Fact]
	public void AcceptingAChallengeQueuesTheResultMessageAndAsksForLevel3()
	{
		string ben = Ben();
		// Ben sends Amy a type 10 message with data "0,1" before her device starts, and the server
		// returns the pvpId it created.
		string pvp = JsonDocument.Parse(Http("cmd=" + Constants.WEB_CMD_WRITE_MESSAGE + "&" + ben + "&to=1001&type=10&data=0,1"))
			.RootElement.GetProperty("pvpId").GetString();
		ToMapAsAmy();
		p.Run("click BTN_MapBattle", "wait 2", "click BTN_SheetBattleInvitation", "wait 1");
		Assert.Equal("Ben", Text("TEXT_BattleName0"));
		Assert.Equal("向你發出挑戰!", Text("TEXT_BattleDescription0"));
		p.Run("click BTN_BattleItemAction0", "wait 2");

		Assert.True(OnLevel3());
		Assert.Equal(Constants.GAME_MODE_CHALLENGE, DataStore.currentGameMode);
		// The percent 1 is the second field of the message data "0,1".
		Assert.Equal(1, DataStore.currentChallengePercent);
		UserMessageUnit result = Assert.Single(new UserMessageData().LoadData(Application.persistentDataPath + Constants.URL_MESSAGEDATA).userMessageList);
		Assert.Equal(Constants.WEB_MSG_CMD_CHALLENGE_RESULT, result.type);
		Assert.Equal(pvp, result.pvp);
		Assert.Equal("1002", result.sender);
	}

	[Fact]
	public void ResultsFromTheServerAreListedAsWinLoseOrDraw()
	{
		Ben();
		lock (p.server) {
			// For Amy (1001): pvp1 is Ben's 10 against her 5, a loss; pvp2 is her 8 against 2, a
			// win; pvp3 is 7 each, a draw; they are listed in that order.
			p.server.challenges.Add(new GameServer.Challenge { pvpId = "pvp1", from = "1002", to = "1001", data = "0,0", scoreFrom = 10, scoreTo = 5 });
			p.server.challenges.Add(new GameServer.Challenge { pvpId = "pvp2", from = "1001", to = "1002", data = "0,0", scoreFrom = 8, scoreTo = 2 });
			p.server.challenges.Add(new GameServer.Challenge { pvpId = "pvp3", from = "1002", to = "1001", data = "0,0", scoreFrom = 7, scoreTo = 7 });
		}
		ToMapAsAmy();
		p.Run("click BTN_MapBattle", "wait 2", "click BTN_SheetBattleResult", "wait 1");
		Assert.Equal("Ben", Text("TEXT_BattleName0"));
		Assert.Equal("UI/Battle/iconResultLose", Image("BTN_BattleItemAction0"));
		Assert.Equal("UI/Battle/iconResultWin", Image("BTN_BattleItemAction1"));
		Assert.Equal("UI/Battle/iconResultDraw", Image("BTN_BattleItemAction2"));
	}
}
