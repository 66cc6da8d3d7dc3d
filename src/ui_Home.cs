/*
 * Drives the home screen. Each of the two sprite buttons fades in the loading cover, and when the
 * fade-in completes, currentCmd decides the next step. Start hooks every sub-UI and the web
 * component to a callback in this class, so control comes back here through the on…Response
 * methods. currentCmd works as a busy flag: clicks are ignored until a callback sets it back to
 * CMD_NONE_OPTION. A web response starts DataStore.initData, and success there loads the stage map
 * scene.
 */
using UnityEngine;

[System.SerializableAttribute()]
public class ui_Home : MonoBehaviour
{
	 private string VERSION = "Ver.1.0.5";
	 public GameObject uiHandler;
	 public GameObject uiHome;
	 private float UI_SPEED = 0.50f;
	[System.NonSerializedAttribute()]
	 private static UIActionDirector uiActionDirector;
	 private ui_Loading uiLoading;
	 private ui_FacebookLogin uiFacebook;
	 private ui_SystemMessage uiSystemMessage;
	 private ui_AskMessage uiAskMessage;
	 private OTSprite btnStart;
	 private OTSprite btnFacebook;
	 /// <summary>
	 /// Records which button flow is running; CMD_NONE_OPTION means idle and is the only state in
	 /// which Update accepts a click.
	 /// </summary>
	 private int  currentCmd;
	 /// <summary>
	 /// Tells onLoadingResponse why the cover was shown, because the cover itself only reports that
	 /// its fade finished.
	 /// </summary>
	 private int  loadingCmd;
	 private web_Main webAPI;
	
	/// <summary>
	/// The sub-UIs sit on this object. The loading cover starts hidden and disabled; the login
	/// panel and both dialogs start disabled until a button opens them.
	/// </summary>
	public virtual void  Start () {
		// All of these lookups read this same GameObject, and the code below uses the results
		// without a null check.
		uiActionDirector = GetComponent( typeof( UIActionDirector ) ) as UIActionDirector;
		uiLoading = GetComponent( typeof( ui_Loading ) ) as ui_Loading;
		uiFacebook = GetComponent( typeof( ui_FacebookLogin ) ) as ui_FacebookLogin;
		uiSystemMessage = GetComponent( typeof( ui_SystemMessage ) ) as ui_SystemMessage;
		uiAskMessage = GetComponent( typeof( ui_AskMessage ) ) as ui_AskMessage;
		webAPI = GetComponent( typeof( web_Main ) ) as web_Main;
		btnStart = OT.ObjectByName( "BTN_Start" ) as OTSprite;
		btnFacebook = OT.ObjectByName( "BTN_Facebook" ) as OTSprite;
		
		// The sub-UIs and the web component report their events by calling the cbFunc assigned
		// here.
		uiLoading.cbFunc = Callable.From( onLoadingResponse );
		uiFacebook.cbFunc = Callable.From( onFacebookResponse );
		uiSystemMessage.cbFunc = Callable.From( onSystemMessageResponse );
		uiAskMessage.cbFunc = Callable.From( onAskMessageResponse );
		webAPI.cbFunc = Callable.From( onWebAPIResponse );
		
		uiLoading.init();
		// setInitShow(false) sets the cover's alpha to zero, and disabling the component stops its
		// Update, so it stays invisible until a click enables it.
		uiLoading.setInitShow( false );
		uiLoading.enabled = false;
		uiFacebook.init();
		uiFacebook.enabled = false;
		uiSystemMessage.init();
		uiSystemMessage.enabled = false;
		uiAskMessage.init();
		uiAskMessage.enabled = false;
		
		// A non-empty stored Facebook id switches the button to its logout image; onDataLoaded
		// applies the same test to choose between connecting and asking to log out.
		if ( DataStore.userProfileData.fbId != null && DataStore.userProfileData.fbId != "" )
		{
			btnFacebook.image = (Texture)Resources.Load( "UI/Home/btnFacebookLogout" );
		}
		currentCmd = Constants.CMD_NONE_OPTION;
	}
	
	public virtual void  OnGUI () {
				GUI.Label( new Rect( 0, 0, 100, 30 ), VERSION );
		}
	
	/// <summary>
	/// Only fade-in completion is handled. For LOADING_CMD_GAMESTART, which both buttons set,
	/// control passes on to onDataLoaded; the LOADING_CMD_LOGIN case does nothing.
	/// </summary>
	private void  onLoadingResponse ( int  cmd  ){
		if ( cmd == Constants.CMD_LOADING_INFINISH )
		{
			if ( loadingCmd == Constants.LOADING_CMD_GAMESTART )
			{
				// onDataLoaded branches on currentCmd, not on this argument.
				onDataLoaded( Constants.CMD_FB_LOGIN );
			}
			else if ( loadingCmd == Constants.LOADING_CMD_LOGIN )
			{
			}
		}
	}
	
	private void  onFacebookResponse ( int  cmd , System.String  param  ){
		if ( cmd == Constants.CMD_LOGIN_HIDE )
		{
			uiFacebook.actionHide();
		}
		else if ( cmd == Constants.CMD_LOGIN_OUTFINISH )
		{
			uiFacebook.enabled = false;
			currentCmd = Constants.CMD_NONE_OPTION;
		}
		else if ( cmd == Constants.CMD_LOGIN_SHOEHIDE )
		{
			uiFacebook.actionHide();
			loadingCmd = Constants.LOADING_CMD_LOGIN;
			uiLoading.enabled = true;
			uiLoading.setLoadingSize( 169 , 263 );
			uiLoading.actionShow();
		}
		else if ( cmd == Constants.CMD_LOGIN_LOCAL_CONNECT )
		{
			webAPI.requestLocalLogin();
		}
		else if ( cmd == Constants.CMD_LOGIN_SHOW )
		{
			uiFacebook.enabled = true;
			uiLoading.setLoadingSize( 169 , 263 );
			uiFacebook.actionShow();
			uiLoading.actionHide();
		}
		else if ( cmd == Constants.CMD_ERROR_MESSAGE_SHOW )
		{
			// currentCmd stays set until OK is pressed, so the home buttons remain locked behind
			// the message.
			uiSystemMessage.enabled = true;
			uiActionDirector.action_SlideIn( Constants.ANIMATION_TYPE_TOPTOBUTTOM , uiSystemMessage.uiHandler , "" , UI_SPEED , "easeInOutBack" );
			uiSystemMessage.setText( "異常錯誤" );
		}
	}
	
	private void  onSystemMessageResponse ( int  cmd , int  param  ){
		if ( cmd == Constants.CMD_ERROR_MESSAGE_OK )
		{
			// Clearing currentCmd lets Update accept button clicks again.
			this .currentCmd = Constants.CMD_NONE_OPTION;
			uiSystemMessage.enabled = false;
			uiActionDirector.action_SlideOut( Constants.ANIMATION_TYPE_TOPTOBUTTOM , uiSystemMessage.uiHandler , "" , UI_SPEED , "easeInOutBack" );
			uiLoading.actionHide();
		}
	}
	
	private void  onAskMessageResponse ( int  cmd , int  param  ){
		if ( cmd == Constants.CMD_LOGOUT_DISMISS )
		{
			this .currentCmd = Constants.CMD_NONE_OPTION;
			uiAskMessage.enabled = false;
			uiActionDirector.action_SlideOut( Constants.ANIMATION_TYPE_TOPTOBUTTOM , uiAskMessage.uiHandler , "" , UI_SPEED , "easeInOutBack" );
			uiLoading.actionHide();
		}
		else if ( cmd == Constants.CMD_LOGOUT_CONFIRM )
		{
			this .currentCmd = Constants.CMD_NONE_OPTION;
			DataStore.resetData();
			uiFacebook.fbLogout();
			uiAskMessage.enabled = false;
			uiActionDirector.action_SlideOut( Constants.ANIMATION_TYPE_TOPTOBUTTOM , uiAskMessage.uiHandler , "" , UI_SPEED , "easeInOutBack" );
			uiLoading.actionHide();
			btnFacebook.image = (Texture)Resources.Load("UI/Home/btnFacebook");
		}
	}
	
	/// <summary>
	/// With no stored Facebook id, Start leads to a local login request and Facebook leads to
	/// onInitFBConnect. With an id, Start requests a Facebook login and Facebook opens the logout
	/// question.
	/// </summary>
	private void  onDataLoaded ( int  cmd  ){
		if ( currentCmd == Constants.CMD_HOME_START_SELECTED )
		{
			if ( DataStore.userProfileData.fbId == null || DataStore.userProfileData.fbId == "" )
			{
				webAPI.requestLocalLogin();
			}
			else
			{
				webAPI.requestFBLogin();
			}
		}
		else if ( currentCmd == Constants.CMD_HOME_FACEBOOK_SELECTED )
		{
			if ( DataStore.userProfileData.fbId == null || DataStore.userProfileData.fbId == "" )
			{
				uiFacebook.onInitFBConnect();
			}
			else
			{
				uiAskMessage.enabled = true;
				uiActionDirector.action_SlideIn( Constants.ANIMATION_TYPE_TOPTOBUTTOM , uiAskMessage.uiHandler , "" , UI_SPEED , "easeInOutBack" );
				uiAskMessage.setText( "登出將會清除訊息和對戰紀錄\n請問確定嗎?" );
			}
		}
	}
	
	/// <summary>
	/// The cmd value is not checked, so any web response starts the data load; only
	/// CMD_LOADLEVEL_SUCCESS in onResourcesLoaded leaves the scene.
	/// </summary>
	private void  onWebAPIResponse ( int  cmd  ){
		DataStore.cbFunc = this.onResourcesLoaded;
		DataStore.initData();
	}
	
	private void  onResourcesLoaded ( int  cmd  ){
		if ( cmd == DataStore.CMD_LOADLEVEL_SUCCESS )
		{
			Application.LoadLevel( Constants.GAME_SCENE_STAGEMAP );
		}
	}
		
	public virtual void  Update () {
		if ( OT.Clicked( btnStart ) )
		{
			// The return also skips the rest of this Update for that frame, including the Escape
			// check.
			if ( currentCmd != Constants.CMD_NONE_OPTION ) return;
			currentCmd = Constants.CMD_HOME_START_SELECTED;
			loadingCmd = Constants.LOADING_CMD_GAMESTART;
			uiLoading.enabled = true;
			uiLoading.setLoadingSize( 169 , 263 );
			uiLoading.actionShow();
		}
		if ( OT.Clicked( btnFacebook ) )
		{
			if ( currentCmd != Constants.CMD_NONE_OPTION ) return;
			currentCmd = Constants.CMD_HOME_FACEBOOK_SELECTED;
			loadingCmd = Constants.LOADING_CMD_GAMESTART;
			// Both buttons use LOADING_CMD_GAMESTART, so either one reaches onDataLoaded once the
			// cover has faded in.
			uiLoading.enabled = true;
			uiLoading.setLoadingSize( 169 , 263 );
			uiLoading.actionShow();
		}
		if ( Input.GetKeyDown(KeyCode.Escape) ) {
			Application.Quit();
		}
		if ( Input.GetMouseButtonDown(1) )
		{
		}
	}
}
