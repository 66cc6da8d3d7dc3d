/*
 * Runs the Home scene's login paths and buttons the way a player would, and checks the results in
 * three places: the DataStore statics, the server's user records and the profile file written to
 * the save folder. xUnit builds a new instance for each test, so each test gets its own Play with
 * an empty save folder and a fresh server, and Dispose stops that server. The constructor's wait
 * lets the splash finish, so every test starts on Home.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The Home scene's jobs as a person runs them at the Player, with the server stand-in.
public class HomeJobsTests : IDisposable
{
	private readonly Play p = new Play();

	public HomeJobsTests()
	{
		p.Run("wait 4");
	}

	public void Dispose() { p.Dispose(); }

	/// <summary>
	/// "list ui_" prints the names of the loaded ui_ objects, and Contains matches a substring of
	/// that text.
	/// </summary>
	private bool OnMap() { return p.Run("list ui_").Contains("ui_Map"); }

	[Fact]
	public void GuestStartLogsInLoadsTheTablesAndOpensTheMap()
	{
		// The eight seconds cover the login request, the loading of the tables and the change to
		// the Map.
		p.Run("click BTN_Start", "wait 8");
		UserProfileData profile = DataStore.userProfileData;
		// The token the client holds must equal the one the server stored for the same uid, which
		// shows the login made the round trip.
		Assert.Equal(profile.token, p.server.users[profile.uid].token);
		Assert.Equal("", p.server.users[profile.uid].fbId);
		Assert.True(DataStore.catDictDataList.length > 0);
		Assert.True(OnMap());
	}

	[Fact]
	public void FacebookLoginSavesTheAccountAndFriendsThenOpensTheMap()
	{
		p.FacebookLogin("amy@cats.test", "amy-pass");
		// Reading the profile back from disk proves it was saved, not just held in memory.
		UserProfileData saved = new UserProfileData().LoadData(Application.persistentDataPath + Constants.URL_PROFILEDATA);
		Assert.Equal("1001", saved.fbId);
		Assert.Equal("Amy", saved.fbName);
		// Assert.Equal on sequences also checks the order of the friend ids.
		Assert.Equal(new[] { "1002", "1003" }, DataStore.userFriendListData.userFriendList.Select(f => f.id));
		// The server links Facebook id 1001 to the same uid as the saved profile.
		Assert.Equal(saved.uid, p.server.usersByFbId["1001"].uid);
		Assert.True(OnMap());
	}

	[Fact]
	public void WrongPasswordShowsTheErrorAndTheButtonsWorkAgain()
	{
		// The log holds only what the login commands printed.
		string log = p.FacebookLogin("amy@cats.test", "wrong");
		Assert.Contains("LOG LOGIN_ERROR", log);
		Assert.Contains("image=UI/SystemMessage/PurchaseFail", p.Run("show ICON_SystemMessage"));
		// A failed login leaves the profile a guest, with an empty fbId.
		Assert.Equal("", DataStore.userProfileData.fbId);
		// Clicking the message background closes it; the Start button must then work again.
		p.Run("click Background_SystemMessage", "wait 1", "click BTN_Start", "wait 8");
		Assert.True(OnMap());
	}

	// A kept session whose account is gone: the profile request answers with an error.
	[Fact]
	public void FacebookProfileErrorShowsTheErrorAndTheStartGoesOn()
	{
		// The session file is marked authorized with an id the server does not know, so clicking
		// Facebook goes straight to the profile request with nothing typed.
		File.WriteAllText(Path.Combine(p.dataDir, "fb_session.json"), "{\"id\":\"1009\",\"authorized\":true}");
		Assert.Contains("LOG PROFILE ERROR", p.Run("click BTN_Facebook", "wait 4"));
		Assert.Contains("image=UI/SystemMessage/PurchaseFail", p.Run("show ICON_SystemMessage"));
		p.Run("click Background_SystemMessage", "wait 1", "click BTN_Start", "wait 8");
		Assert.True(OnMap());
	}

	// The session ends after the profile is asked for, so the friend list request answers with an error.
	[Fact]
	public void FacebookFriendListErrorShowsTheError()
	{
		p.Run("click BTN_Facebook", "wait 2", "click ICON_FieldAccount", "type amy@cats.test",
			"click ICON_FieldPassword", "type amy-pass");
		// The 3.5 second wait ends after the profile answer is logged and before the friend list
		// is requested.
		Assert.Contains("LOG Connected", p.Run("click BTN_LoginFacebook", "wait 3.5"));
		File.Delete(Path.Combine(p.dataDir, "fb_session.json"));
		Assert.Contains("LOG FRIENDLIST ERROR", p.Run("wait 3"));
		Assert.Contains("image=UI/SystemMessage/PurchaseFail", p.Run("show ICON_SystemMessage"));
	}

	[Fact]
	public void FacebookLogoutClearsMessagesAndFacebookDataButKeepsCatsAndBackpack()
	{
		UserProfileData profile = DataStore.userProfileData;
		profile.fbId = "1001";
		profile.fbName = "Amy";
		DataStore.userMessageData.userMessageList.Add(new UserMessageUnit { sender = "1002", type = 1, data = "50101" });
		DataStore.userFriendListData.userFriendList.Add(new UserFriendData { id = "1002", name = "Ben" });
		int cats = DataStore.userCollectCatData.userHouseCatDataList.Count, items = DataStore.userBackpackData.userItemList.Count;

		// When Facebook is already linked, clicking Facebook asks whether to log out, and the test
		// accepts.
		p.Run("click BTN_Facebook", "wait 2", "click BTN_AcceptAskMessage", "wait 2");
		UserProfileData saved = new UserProfileData().LoadData(Application.persistentDataPath + Constants.URL_PROFILEDATA);
		Assert.Equal("", saved.fbId);
		Assert.Equal("", saved.fbName);
		Assert.Empty(DataStore.userMessageData.userMessageList);
		Assert.Empty(DataStore.userFriendListData.userFriendList);
		Assert.Equal(cats, DataStore.userCollectCatData.userHouseCatDataList.Count);
		Assert.Equal(items, DataStore.userBackpackData.userItemList.Count);
		// The trailing space makes the image name end at btnFacebook, so a longer name would not
		// match.
		Assert.Contains("image=UI/Home/btnFacebook ", p.Run("show BTN_Facebook"));
	}

	[Fact]
	public void EscapeQuits()
	{
		p.Run("key Escape");
		Assert.True(p.host.Quit);
	}

	[Fact]
	public void WithNoServerAnErrorComesBackAndTheStartGoesOn()
	{
		// With the server stopped, the login request fails, and the logged error gives the command
		// constant followed by " : ".
		p.server.Stop();
		string log = p.Run("click BTN_Start", "wait 8");
		Assert.Contains("LOG WEB ERROR " + Constants.WEB_CMD_REQUEST_LOCAL_LOGIN + " : ", log);
		Assert.True(OnMap());
	}

	[Fact]
	public void TheServerRefusesARedeemCode()
	{
		p.Run("click BTN_Start", "wait 8");
		int items = DataStore.userBackpackData.userItemList.Count;
		// This calls the Map's web component directly, without going through the market UI.
		web_Main web = (web_Main)GameObject.Find("ui_Map").GetComponent(typeof(web_Main));
		web.requestRadeonCode("CATS-2024");
		Assert.Contains("LOG WEB ERROR " + Constants.WEB_CMD_RADEON_CODE + " : invalid code", p.Run("wait 1"));
		// A refused code leaves the backpack count unchanged.
		Assert.Equal(items, DataStore.userBackpackData.userItemList.Count);
	}
}
