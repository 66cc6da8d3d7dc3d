/*
 * Drives a Facebook login through UnityFB's callback API and shows the account and password
 * fields, buttons and a growing status log in immediate-mode GUI. Start wires a web_Main
 * component's callback, loads local data and connects. Each FB callback advances the integer
 * status and issues the next request. Once authorized, the profile is fetched into DataStore and
 * saved, then the friend list is fetched and unseen friends are appended. Logout hands off to
 * web_Main.requestFBLogin, whose reply reaches onWebAPIResponse and loads scene 0 or 1.
 */
using UnityEngine;
using System;
using UnityFB;

[System.Serializable]


public class fb_Main : MonoBehaviour {
	private string szAppId;
	private string szAccount ;
	private string szPassword ;
	private string szMsg;
	/// <summary>
	/// 0 until connect answers, 1 when a login may be attempted, 2 while authorizing, 3 once
	/// authorized; the Login button acts only in state 1.
	/// </summary>
	private int status;
	private web_Main webAPI;

	public fb_Main ()
	{
		szAccount = "sample@mail.example";
		szPassword = "password";
		szMsg = "Message";
	}
	
	public virtual void Start ()
	{
		// A web_Main must be on the same GameObject, because the next lines use the result
		// directly.
		webAPI = (web_Main) gameObject.GetComponent(typeof(web_Main));
		webAPI.cbFunc = Callable.From(this.onWebAPIResponse);
		webAPI.enabled = false;

		// init(load) local data
		DataStore.initLocalData();

		// init fb login stats
		status = 0;
		
		szAppId = "YOUR_FB_APP_ID";
		
		FB.Connect(szAppId,string.Empty, onFBConnect);
		szMsg = "CONNECTING to " + szAppId;
	}

	public virtual void OnGUI ()
	{
	    GUI.Box(new Rect(20, 20, Screen.width - 40, Screen.height / 2), "Facebook Login");
	    GUI.Label(new Rect(40, 80, Screen.width - 80, 30), "Account");
	    szAccount = GUI.TextField(new Rect(40, 100, Screen.width - 80, 30), szAccount);

	    GUI.Label(new Rect(40, 160, Screen.width - 80, 30), "Password");
	    szPassword = GUI.PasswordField(new Rect(40, 180, Screen.width - 80, 30), szPassword, '*');		
		
		if ( GUI.Button(new Rect(40, 240, Screen.width - 80, 50), "Login") ) {
			// Pressing Login while status is 0, 2 or 3 does nothing.
			if(status == 1) {
				FB.Login(szAccount, szPassword, onFBLogin);
			}
		}

		if ( GUI.Button(new Rect(40, 320, Screen.width - 80, 50), "Debug : Clear (Logout)") ) {
			FB.Logout(onFBLogout);
		}
		
	    GUI.Label(new Rect(40, 450, Screen.width - 80, Screen.height), szMsg);
	}

	/// <summary>
	/// cmd 0 loads scene index 0 and cmd 1 loads index 1; any other value is ignored.
	/// </summary>
	private void onWebAPIResponse (int cmd)
	{
		if(cmd == 0) {
			Application.LoadLevel(0);
		} else if(cmd == 1) {
			Application.LoadLevel(1);
		}	
	}

	private void onFBConnect (FBResponse response)
	{
		szMsg += "\nonFBConnect";
		// A non-empty error means the connect failed; the logout callback then starts the web_Main
		// request.
		if (!string.IsNullOrEmpty(response.error))
		{
			/*
			----------------------------------------------------------
			---------- ERROR : No Connect from FB ------------
			----------------------------------------------------------
			*/
			szMsg += "\n[ ERROR ] CONNECT ERROR";
			FB.Logout(onFBLogout);
			return;
		}
		
		FBLoginStatus fbLoginStatus = FB.GetLoginStatus();
		szMsg += "\nCONNECT SUCCESS";
		szMsg += "\nLOGIN STATUS = " + fbLoginStatus;
		
		// A login status matching none of the three branches leaves status at 0, so Login stays
		// inactive.
		if (FBLoginStatus.NotLoggedIn == fbLoginStatus)
		{
			szMsg += "\n--Waiting for Login--";
			status = 1;
		}
		else if (FBLoginStatus.NotAuthorized == fbLoginStatus)
		{
			szMsg += "\nAuto Authorizing";
			status = 2;
			FB.Authorize(onFBAuthorize);
		}
		else if (FBLoginStatus.Authorized == fbLoginStatus)
		{
			szMsg += "\nConnected";
			status = 3;
			FB.API("/me", onFBProfile);
		}
	}

	private void onFBLogin (FBResponse response)
	{
		szMsg += "\nonFBLogin";
		if (!string.IsNullOrEmpty(response.error))
		{
			/*
			--------------------------------------------------
			---------- ERROR : Wrong ID/PW ------------
			--------------------------------------------------
			*/
			szMsg += "\nLOGIN_ERROR";
			status = 1;
			FB.Logout(onFBLogout);
		}
		else
		{
			/*
			------------------------------------------------------
			---------- SUCCESS : FB Login charged! ------------
			------------------------------------------------------
			*/
			
			szMsg += "\nLOGIN_SUCCESS";
			// Successful authorization calls Login again while status is 2, so these two callbacks
			// can alternate until the status reads Authorized or an error arrives.
			FBLoginStatus fbLoginStatus = FB.GetLoginStatus();
			if (FBLoginStatus.NotAuthorized == fbLoginStatus)
			{
				szMsg += "\nAuto Authorizing";
				status = 2;
				FB.Authorize(onFBAuthorize);
			}
			else if (FBLoginStatus.Authorized == fbLoginStatus)
			{
				szMsg += "\nConnected";
				status = 3;
				FB.API("/me", onFBProfile);
			}
		}
	}

	private void onFBAuthorize (FBResponse response)
	{
		szMsg += "\nonFBAuthorize";
		if (!string.IsNullOrEmpty(response.error))
		{
			/*
			----------------------------------------------------------
			---------- ERROR : Authorization Fail ------------
			----------------------------------------------------------
			*/
			szMsg += "\nAUTHORIZE ERROR";
			status = 1;
			FB.Logout(onFBLogout);
		}
		else
		{
			/*
			-------------------------------------------------------
			---------- SUCCESS : Authorization done! ------------
			-------------------------------------------------------
			*/
			
			szMsg += "\nAUTHORIZE_SUCCESS";
			// A successful authorization retries the login with the current field values only in
			// state 2.
			if (status == 2) {
				FB.Login(szAccount, szPassword, onFBLogin);
			}
		}
	}

	/*	
	------------------------------------
	---------- ERROR : Logout ------------
	------------------------------------
	*/	
	private void onFBLogout (FBResponse response)
	{
		// Replaces the whole log instead of appending to it.
		szMsg = "LOGOUT AND RECONNECT to " + szAppId;
		webAPI.requestFBLogin();
	}

	private void onFBProfile (FBResponse response)
	{
		// An error or an empty result stops the chain here, so the friend list is never requested.
		if (!string.IsNullOrEmpty(response.error) || string.IsNullOrEmpty(response.result))
		{
			szMsg += "\n[ ERROR ] PROFILE ERROR";
			return;
		}
		var data = SimpleJSON.JSON.Parse(response.result);
		// Each field is written only when present, so a reply without a name keeps the previously
		// stored name.
		if(data["id"] != null) {
			DataStore.userProfileData.fbId = (string)data["id"];
			szMsg += "\nSET FB ID = " + DataStore.userProfileData.fbId;
		}
		if(data["name"] != null) {
			DataStore.userProfileData.fbName = (string)data["name"];
			szMsg += "\nSET FB NAME = " + DataStore.userProfileData.fbName;
		}		
		DataStore.userProfileData.SaveData();

		FB.API("/me/friends",onFBFriendList);
	}

	private void onFBFriendList (FBResponse response)
	{
		var rootData = SimpleJSON.JSON.Parse(response.result);
		int len = rootData["data"].Count;
		for(int i=0; i<len; i++) {
			// Ids already stored are skipped, so repeated fetches add only new friends, and
			// existing entries keep their old names.
			if(!checkFriendExist( (string)rootData["data"][i]["id"] )) {
				UserFriendData tempFriendData = new UserFriendData();
				tempFriendData.id = (string)rootData["data"][i]["id"];
				tempFriendData.name = (string)rootData["data"][i]["name"];
				DataStore.userFriendListData.userFriendList.Add(tempFriendData);
			}
		}

		DataStore.userFriendListData.SaveData();
	}

	/// <summary>
	/// Linear scan of the stored list, so the fetch loop costs stored count times fetched count
	/// comparisons.
	/// </summary>
	bool checkFriendExist (string fbId)
	{
		foreach(UserFriendData friend in DataStore.userFriendListData.userFriendList) {
			if(friend.id == fbId) {
				return true;
			}
		}
		return false;
	}

}
