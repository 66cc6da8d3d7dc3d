/*
 * A Unity behaviour for a Facebook login panel, which it slides in and out with iTween while
 * fading a background mask. It collects an account and password, then drives a chain of FB
 * callbacks: connect, then login or authorize, then fetch the profile and the friend list into
 * DataStore. It reports progress through cbFunc as an integer code from 0 to 6 plus a message, and
 * code 6 carries error text. init must run first because it looks up the sprites and the panel
 * positions. onInitFBConnect starts the chain, and a frame-counting timer reports TIMEOUT if the
 * connect or login callback is late.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityFB;
using UnityScript.Lang;

[Serializable]
public class ui_FacebookLogin : MonoBehaviour
{
	/// <summary>
	/// Called with (int code, string message); every call site checks for null, so leaving this
	/// unset silences all notifications.
	/// </summary>
	public Boo.Lang.ICallable cbFunc;

	public GameObject uiHandler;

	private OTSprite iconMask;

	private OTSprite btnCloseFacebook;

	private OTSprite btnLoginFacebook;

	private OTSprite btnCancelFacebook;

	private OTSprite iconAccountField;

	private OTSprite iconPasswordField;

	private TextMesh textAccount;

	private TextMesh textPassword;

	/// <summary>
	/// World y positions the panel tweens between; posHide is 1.1 screen heights below posShow,
	/// which keeps the panel fully off screen.
	/// </summary>
	private float posShow;

	private float posHide;

	/// <summary>
	/// Update moves currentAlpha toward targetAlpha by 0.02 each frame and writes it to the mask.
	/// </summary>
	private float currentAlpha;

	private float targetAlpha;

	/// <summary>
	/// Holds UI_STATUS_MOVING while a tween runs, which blocks further show and hide requests.
	/// </summary>
	private int status;

	/// <summary>
	/// Selects which field receives typed text: 0 none, 1 account, 2 password.
	/// </summary>
	private int currentInput;

	private string szAccount;

	private string szPassword;

	private TouchScreenKeyboard keyboard;

	/// <summary>
	/// Set by the FB callbacks: 1 waits for a manual login, 2 is authorizing, 3 is connected; the
	/// login button only works at 1.
	/// </summary>
	private int fbStatus;

	private bool bIsCounting;

	/// <summary>
	/// Counted in Update frames, not seconds; 500 frames is about 8.3 seconds at 60 fps.
	/// </summary>
	private int timeout;

	private int timeoutCount;

	public ui_FacebookLogin()
	{
		timeout = 500;
	}

	public virtual void init()
	{
		iconMask = OT.ObjectByName("Background_Mask") as OTSprite;
		btnCloseFacebook = OT.ObjectByName("BTN_CloseFacebookLogin") as OTSprite;
		btnLoginFacebook = OT.ObjectByName("BTN_LoginFacebook") as OTSprite;
		btnCancelFacebook = OT.ObjectByName("BTN_CancelFacebook") as OTSprite;
		iconAccountField = OT.ObjectByName("ICON_FieldAccount") as OTSprite;
		iconPasswordField = OT.ObjectByName("ICON_FieldPassword") as OTSprite;
		textAccount = (TextMesh)uiHandler.transform.Find("TEXT_Account").GetComponent(typeof(TextMesh));
		textPassword = (TextMesh)uiHandler.transform.Find("TEXT_Password").GetComponent(typeof(TextMesh));
		posShow = uiHandler.transform.position.y;
		posHide = uiHandler.transform.position.y - Constants.BASE_SCREEN_HEIGHT * 1.1f;
		// Each finish handler only acts while status equals UI_STATUS_MOVING, in which case it
		// resets status to standby and fires its callback.
		onFacebookLoginShowFinish();
		onFacebookLoginHideFinish();
		// Snaps the panel off screen at once, without a tween.
		Vector3 position = uiHandler.transform.position;
		position.y = posHide;
		uiHandler.transform.position = position;
		currentInput = 0;
		currentAlpha = 0f;
		targetAlpha = 0f;
		iconMask.alpha = 0f;
		// Update compares taps against these exact placeholder strings to clear them, so a change
		// here needs the matching change there.
		szAccount = "Enter Facebook Account";
		szPassword = "Enter Facebook Password";
		fbStatus = 0;
		bIsCounting = false;
	}

	private void startTimer()
	{
		// Resetting the count gives each request a full timeout window.
		bIsCounting = true;
		timeoutCount = 0;
	}

	private void stopTimer()
	{
		bIsCounting = false;
	}

	public virtual void actionShow()
	{
		// Requests made during a tween are dropped, not queued.
		if (status == Constants.UI_STATUS_MOVING)
		{
			return;
		}
		status = Constants.UI_STATUS_MOVING;
		// Starts the tween from the hidden position, so the show animation always comes in from
		// off screen.
		Vector3 position = uiHandler.transform.position;
		position.y = posHide;
		uiHandler.transform.position = position;
		Hashtable hashtable = new Hashtable();
		hashtable.Add("y", posShow);
		hashtable.Add("time", 0.5f);
		hashtable.Add("easetype", "easeInOutBack");
		// iTween calls this handler by name on oncompletetarget, so renaming the private method
		// silently stops completion.
		hashtable.Add("oncomplete", "onFacebookLoginShowFinish");
		hashtable.Add("oncompletetarget", this.gameObject);
		iTween.MoveTo(uiHandler, hashtable);
		currentAlpha = 0f;
		targetAlpha = 0.5f;
	}

	private void onFacebookLoginShowFinish()
	{
		if (status == Constants.UI_STATUS_MOVING)
		{
			status = Constants.UI_STATUS_STANDBY;
			if (cbFunc != null)
			{
				cbFunc.Call(new object[] { 1, string.Empty });
			}
		}
	}

	public virtual void actionHide()
	{
		if (status == Constants.UI_STATUS_MOVING)
		{
			return;
		}
		status = Constants.UI_STATUS_MOVING;
		Hashtable hashtable = new Hashtable();
		hashtable.Add("y", posHide);
		hashtable.Add("time", 0.5f);
		hashtable.Add("easetype", "easeInOutBack");
		hashtable.Add("oncomplete", "onFacebookLoginHideFinish");
		hashtable.Add("oncompletetarget", this.gameObject);
		iTween.MoveTo(uiHandler, hashtable);
		currentAlpha = 0.5f;
		targetAlpha = 0f;
	}

	private void onFacebookLoginHideFinish()
	{
		if (status == Constants.UI_STATUS_MOVING)
		{
			status = Constants.UI_STATUS_STANDBY;
			if (cbFunc != null)
			{
				cbFunc.Call(new object[] { 2, string.Empty });
			}
		}
	}

	public virtual void Update()
	{
		// The timeout fires once, then stopTimer prevents repeats until the next startTimer.
		if (bIsCounting)
		{
			timeoutCount++;
			if (timeoutCount >= timeout)
			{
				stopTimer();
				if (cbFunc != null)
				{
					cbFunc.Call(new object[] { 6, "TIMEOUT" });
				}
			}
		}
		// With current 0 and target 0.5, the 24th step brings current to about 0.48, and the
		// look-ahead check snaps it to 0.5. When the two values are equal, the else branch
		// subtracts and then snaps straight back.
		if (currentAlpha < targetAlpha)
		{
			currentAlpha += 0.02f;
			if (currentAlpha + 0.02f >= targetAlpha)
			{
				currentAlpha = targetAlpha;
			}
		}
		else
		{
			currentAlpha -= 0.02f;
			if (currentAlpha - 0.02f <= targetAlpha)
			{
				currentAlpha = targetAlpha;
			}
		}
		iconMask.alpha = currentAlpha;
		// Close and cancel only notify with code 0; hiding the panel is left to the callback
		// owner.
		if (OT.Clicked(this.btnCloseFacebook) || OT.Clicked(this.btnCancelFacebook))
		{
			if (cbFunc != null)
			{
				cbFunc.Call(new object[] { 0, string.Empty });
			}
		}
		// Clears the placeholder so the on-screen keyboard opens empty, or with the text already
		// entered.
		if (OT.Clicked(iconAccountField))
		{
			if (szAccount == "Enter Facebook Account")
			{
				szAccount = string.Empty;
			}
			keyboard = TouchScreenKeyboard.Open(szAccount);
			currentInput = 1;
		}
		if (OT.Clicked(iconPasswordField))
		{
			if (szPassword == "Enter Facebook Password")
			{
				szPassword = string.Empty;
			}
			// The final true is the secure flag, so the on-screen keyboard masks the password.
			keyboard = TouchScreenKeyboard.Open(szPassword, TouchScreenKeyboardType.Default, false, false, true);
			currentInput = 2;
		}
		// Code 3 is sent before FB.Login, and the timer then waits for onFBLogin.
		if (OT.Clicked(this.btnLoginFacebook) && fbStatus == 1)
		{
			if (cbFunc != null)
			{
				cbFunc.Call(new object[] { 3, string.Empty });
			}
			FB.Login(szAccount, szPassword, onFBLogin);
			startTimer();
		}
		// On desktop, typed characters arrive each frame in Input.inputString; a backspace removes
		// the last character and does nothing on empty text.
		if (SystemInfo.deviceType == DeviceType.Desktop)
		{
			char ch = '\0';
			if (currentInput == 1)
			{
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(Input.inputString);
				while (enumerator.MoveNext())
				{
					ch = RuntimeServices.UnboxChar(enumerator.Current);
					if (ch != '\b')
					{
						szAccount = szAccount + ch;
						UnityRuntimeServices.Update(enumerator, ch);
					}
					else if (szAccount.Length > 0)
					{
						szAccount = szAccount.Substring(0, szAccount.Length - 1);
					}
				}
			}
			else if (currentInput == 2)
			{
				IEnumerator passwordEnumerator = UnityRuntimeServices.GetEnumerator(Input.inputString);
				while (passwordEnumerator.MoveNext())
				{
					ch = RuntimeServices.UnboxChar(passwordEnumerator.Current);
					if (ch != '\b')
					{
						szPassword = szPassword + ch;
						UnityRuntimeServices.Update(passwordEnumerator, ch);
					}
					else if (szPassword.Length > 0)
					{
						szPassword = szPassword.Substring(0, szPassword.Length - 1);
					}
				}
			}
		}
		else if (keyboard != null && keyboard.done)
		{
			// On devices, text is copied only once the keyboard reports done, and currentInput
			// then returns to 0.
			if (currentInput == 1)
			{
				currentInput = 0;
				szAccount = keyboard.text;
			}
			else if (currentInput == 2)
			{
				currentInput = 0;
				szPassword = keyboard.text;
			}
		}
		textAccount.text = szAccount;
		// The password is rebuilt every frame as one asterisk per character, so the real text
		// never reaches the TextMesh.
		textPassword.text = string.Empty;
		for (int i = 0; i < szPassword.Length; i++)
		{
			textPassword.text = textPassword.text + "*";
		}
	}

	public virtual void onInitFBConnect()
	{
		// The timer covers the wait for onFBConnect.
		FB.Connect(Constants.FACEBOOK_APP_ID, "publish_actions", onFBConnect);
		startTimer();
	}

	public virtual void fbLogout()
	{
		FB.Logout(onFBLogout);
	}

	private void onFBConnect(FBResponse response)
	{
		stopTimer();
		// An error triggers a logout, but the status check below still runs.
		if (!string.IsNullOrEmpty(response.error))
		{
			FB.Logout(onFBLogout);
		}
		FBLoginStatus loginStatus = FB.GetLoginStatus();
		Debug.Log("CONNECT SUCCESS, LoginStatus = " + loginStatus);
		// Unknown status means a manual login is needed, so fbStatus becomes 1 and the caller gets
		// code 5.
		if (loginStatus == FBLoginStatus.Unknown)
		{
			Debug.Log("--Waiting for Login--");
			fbStatus = 1;
			if (cbFunc != null)
			{
				cbFunc.Call(new object[] { 5, string.Empty });
			}
		}
		else if (loginStatus == FBLoginStatus.Logout)
		{
			Debug.Log("Auto Authorizing");
			fbStatus = 2;
			FB.Authorize(onFBAuthorize);
		}
		else if (loginStatus == FBLoginStatus.Connected)
		{
			Debug.Log("Connected");
			fbStatus = 3;
			FB.API("/me", onFBProfile);
		}
	}

	private void onFBLogin(FBResponse response)
	{
		stopTimer();
		// An error returns fbStatus to 1, so the login button can be pressed again.
		if (!string.IsNullOrEmpty(response.error))
		{
			Debug.Log("LOGIN_ERROR");
			fbStatus = 1;
			FB.Logout(onFBLogout);
			if (cbFunc != null)
			{
				cbFunc.Call(new object[] { 6, "LOGIN_ERROR" });
			}
		}
		else
		{
			Debug.Log("LOGIN_SUCCESS");
			FBLoginStatus loginStatus = FB.GetLoginStatus();
			// Any status other than Logout or Connected ends the chain here with no callback.
			if (loginStatus == FBLoginStatus.Logout)
			{
				Debug.Log("Auto Authorizing");
				fbStatus = 2;
				FB.Authorize(onFBAuthorize);
			}
			else if (loginStatus == FBLoginStatus.Connected)
			{
				Debug.Log("Connected");
				fbStatus = 3;
				FB.API("/me", onFBProfile);
			}
		}
	}

	private void onFBAuthorize(FBResponse response)
	{
		if (!string.IsNullOrEmpty(response.error))
		{
			Debug.Log("AUTHORIZE ERROR");
			fbStatus = 1;
			if (cbFunc != null)
			{
				cbFunc.Call(new object[] { 6, "AUTHORIZE ERROR" });
			}
		}
		else
		{
			Debug.Log("AUTHORIZE_SUCCESS");
			// Login is repeated with the stored account and password only while fbStatus is 2,
			// which feeds back into onFBLogin.
			if (fbStatus == 2)
			{
				FB.Login(szAccount, szPassword, onFBLogin);
			}
		}
	}

	private void onFBLogout(FBResponse response)
	{
		Debug.Log("LOGOUT " + Constants.FACEBOOK_APP_ID);
	}

	private void onFBProfile(FBResponse response)
	{
		// An error or an empty result ends the chain with code 6, so the friend list is not
		// requested.
		if (!string.IsNullOrEmpty(response.error) || string.IsNullOrEmpty(response.result))
		{
			Debug.Log("PROFILE ERROR");
			if (cbFunc != null)
			{
				cbFunc.Call(new object[] { 6, "PROFILE ERROR" });
			}
			return;
		}
		SimpleJSON.JSONNode json = SimpleJSON.JSON.Parse(response.result);
		// Each field is copied only when present, so a missing id or name keeps the stored value.
		if (json["id"] != null)
		{
			DataStore.userProfileData.fbId = (string)json["id"];
			Debug.Log("SET FB ID = " + DataStore.userProfileData.fbId);
		}
		if (json["name"] != null)
		{
			DataStore.userProfileData.fbName = (string)json["name"];
			Debug.Log("SET FB NAME = " + DataStore.userProfileData.fbName);
		}
		DataStore.userProfileData.SaveData();
		FB.API("/me/friends", onFBFriendList);
	}

	private void onFBFriendList(FBResponse response)
	{
		if (!string.IsNullOrEmpty(response.error) || string.IsNullOrEmpty(response.result))
		{
			Debug.Log("FRIENDLIST ERROR");
			if (cbFunc != null)
			{
				cbFunc.Call(new object[] { 6, "FRIENDLIST ERROR" });
			}
			return;
		}
		SimpleJSON.JSONNode json = SimpleJSON.JSON.Parse(response.result);
		int count = json["data"].Count;
		for (int i = 0; i < count; i++)
		{
			// Only ids not already stored are appended, so fetching again adds no duplicates and
			// leaves stored names unchanged.
			if (!checkFriendExist((string)json["data"][i]["id"]))
			{
				UserFriendData friendData = new UserFriendData()
				{
					id = (string)json["data"][i]["id"],
					name = (string)json["data"][i]["name"]
				};
				DataStore.userFriendListData.userFriendList.Add(friendData);
			}
		}
		// The timestamp is seconds since the Unix epoch in UTC, including fractions.
		DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		DateTime utcNow = DateTime.UtcNow;
		double totalSeconds = (utcNow - dateTime).TotalSeconds;
		DataStore.userFriendListData.updateFriendListTime = totalSeconds;
		DataStore.userFriendListData.SaveData();
		if (cbFunc != null)
		{
			// Code 4 marks the end of the whole chain, after the profile and friend list are both
			// saved.
			cbFunc.Call(new object[] { 4, string.Empty });
		}
	}

	private bool checkFriendExist(string fbId)
	{
		// Scans the stored list linearly, so checking m fetched friends against n stored ones
		// costs about n times m comparisons.
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(DataStore.userFriendListData.userFriendList);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			// Items of another type are coerced to UserFriendData before their id is compared.
			if (!(current is UserFriendData))
			{
				current = RuntimeServices.Coerce(current, typeof(UserFriendData));
			}
			UserFriendData friendData = (UserFriendData)current;
			UnityRuntimeServices.Update(enumerator, friendData);
			if (friendData.id == fbId)
			{
				return true;
			}
		}
		return false;
	}

	public virtual void Main()
	{
	}
}
