/*
 * Slides a panel into view and back out, and shows a countdown to the time stored in
 * DataStore.userProfileData.fullTime. actionShow and actionHide start iTween moves and are ignored
 * while a move is running. Their completion methods set the status back to standby and notify
 * cbFunc, while Update ticks the timer and reports button clicks. init must run first to find the
 * sprites and fix the show and hide heights.
 */
using UnityEngine;

[System.Serializable]
public class ui_NoEnoughLife : MonoBehaviour {
		
	/// <summary>
	/// Receives an action code followed by 0: 0 when close is clicked, 1 when shown, 2 when hidden,
	/// 3 when ask is clicked.
	/// </summary>
	public Boo.Lang.ICallable cbFunc;
	
	public GameObject uiHandler;
	
	OTSprite btnCloseNoEnoughLife;
	OTSprite btnBuyMoreLife;
	OTSprite btnAskMoreLife;
	OTSprite iconSadCat;
	TextMesh textFullTime;
	
	
	
	int status;
	float posShow_NoLife;
	float posHide_NoLife;
	
	float startTime;
	float countTime;
	bool bIsCounting;

	 
	// Use this for initialization
	public virtual void init () 
	{
		
		btnCloseNoEnoughLife = OT.ObjectByName("BTN_CloseNoEnoughLife") as OTSprite;
		btnBuyMoreLife =  OT.ObjectByName("BTN_BuyMoreLife") as OTSprite;
		btnAskMoreLife = OT.ObjectByName("BTN_AskMoreLife") as OTSprite;
		iconSadCat = OT.ObjectByName("ICON_NoLifeCat") as OTSprite;
		textFullTime = uiHandler.transform.Find("TEXT_LifeFullTime").GetComponent(typeof (TextMesh)) as TextMesh;
		
		// The panel's height at init is its shown position; the hidden one is 1.1 screen heights
		// lower, below the screen.
		posShow_NoLife = uiHandler.transform.position.y;
		posHide_NoLife = uiHandler.transform.position.y - (Constants.BASE_SCREEN_HEIGHT * 1.1f);	
		
		onNoLifeShowFinish();
		onNoLifeHideFinish();
		
		Vector3 cameraPos = uiHandler.transform.position;
	
		cameraPos.y = posHide_NoLife;
		uiHandler.transform.position = cameraPos;
		
		
	}
	
	/// <summary>
	/// fullTime is compared against seconds since the Unix epoch in UTC, so it must be stored on
	/// that scale; countTime holds the seconds remaining as of startTime and is negative if
	/// fullTime is already past.
	/// </summary>
	private void setCountTime(){
		
		System.DateTime UnityStartTime = new System.DateTime(1970,1,1,0,0,0,System.DateTimeKind.Utc);
		double serverTime = (System.DateTime.UtcNow- UnityStartTime).TotalSeconds;
		
		countTime = (float)(DataStore.userProfileData.fullTime - serverTime);
		bIsCounting = true;
		startTime = Time.time;
	}
	
	public virtual void actionShow()
	{
		if( status == Constants.UI_STATUS_MOVING ) return;		
		setCountTime();	
		
		status = Constants.UI_STATUS_MOVING;
		
		// Snaps to the hidden height first, so the tween always starts from off screen, wherever
		// the panel was left.
		Vector3 cameraPos = uiHandler.transform.position;
		cameraPos.y = posHide_NoLife;
		uiHandler.transform.position = cameraPos;
		// oncompletetarget sends the iTween completion message to this component's object, so
		// onNoLifeShowFinish runs when the one-second move ends.
		iTween.MoveTo( uiHandler, iTween.Hash( "y", posShow_NoLife, "time", 1, "easetype", "easeInOutBack", "oncomplete", "onNoLifeShowFinish", "oncompletetarget", this.gameObject) );			
	}
	
	void onNoLifeShowFinish()
	{		
		if( status == Constants.UI_STATUS_MOVING){
			status = Constants.UI_STATUS_STANDBY;			
			if( cbFunc != null)cbFunc.Call( new object[]{ 1, 0 } );
		}
	}
	
	public virtual void actionHide()
	{
		if( status == Constants.UI_STATUS_MOVING ) return;		
		status = Constants.UI_STATUS_MOVING;
		
		iTween.MoveTo( uiHandler, iTween.Hash( "y", posHide_NoLife, "time", 1, "easetype", "easeInOutBack", "oncomplete", "onNoLifeHideFinish", "oncompletetarget", this.gameObject) );	
		 
	}
	
	void onNoLifeHideFinish()
	{		
		if( status == Constants.UI_STATUS_MOVING){
			status = Constants.UI_STATUS_STANDBY;			
			if( cbFunc != null)cbFunc.Call( new object[]{ 2, 0 } );
		}
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{		
		
		if( bIsCounting ){
			
			// Rounds up, so with 90.4 seconds counted and 0.5 elapsed, ceil(89.9) is 90 and the
			// text shows 00:01:30; counting stops after the first frame that shows zero.
			int timeLeft = Mathf.CeilToInt( countTime - (Time.time - startTime) );				
			
			processTimerCounting( timeLeft  );	
			
			if( timeLeft <= 0 ){
				
				bIsCounting = false;
			}
		}
		
		
		if( OT.Clicked( btnCloseNoEnoughLife )){
			
			// While the panel is moving, this return also skips the ask button check for the
			// frame.
			if( status == Constants.UI_STATUS_MOVING ) return;
			
			if( cbFunc != null){			
				cbFunc.Call( new object[]{ 0, 0 } );			
			}
		}
		
		if( OT.Clicked( btnAskMoreLife ))
		{
			if( status == Constants.UI_STATUS_MOVING ) return;
			
			if( cbFunc != null){			
				cbFunc.Call( new object[]{ 3, 0 } );			
			}
		}
		
	}
	
	
	void processTimerCounting( int timeLeft  ){
		
		if( timeLeft < 0 ) timeLeft = 0;
		
		// 3725 seconds gives 5 seconds, 2 minutes and 1 hour, shown as 01:02:05; hours wrap at 24,
		// so 25 hours shows as 01.
		int second = timeLeft % 60;// Rounding off Time in seconds(Sec)
		int minute = (timeLeft / 60) % 60;// Rounding off Time in Minutes(Min)
		int hour = (timeLeft / 60 / 60) % 24;// Rounding off Time in Hours(Hours)
		
		string strSecond = null;
		if( second < 10 ) strSecond = "0" + second.ToString();
		else strSecond = second.ToString();
		
		string strMinute = null;
		if(minute < 10) strMinute = "0" +   minute.ToString();
		else strMinute = minute.ToString();
		
		string strHour = null;
		if(hour < 10 ) strHour = "0" + hour.ToString();
		else strHour = hour.ToString();
		
	
		textFullTime.text = strHour + ":" + strMinute + ":" + strSecond; ; 
		
	}
	
	
	
}
