/*
 * Drives an advance screen in which the player's chosen cat steps forward and a random event
 * follows. init must run first: it caches the number widgets, the named sprites and the two cat
 * actors, and it shifts the handler one screen width to the left. setData then refreshes the
 * counters, the texts, the hour-based weather and the stage data. playAdvantage sets a lock and
 * slides the cat. When the cat actor invokes its callback, playAdvantageResult adds distance,
 * saves, and picks one of four outcomes. Each outcome either unlocks the screen after a delay or
 * reports a mini-game code to cbFunc.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;

[System.Serializable]
public class ui_Advantage  : MonoBehaviour  {
	
	/// <summary>
	/// Resources paths. Texture names are appended to these prefixes, so a prefix keeps its
	/// trailing slash or ends where a suffix begins.
	/// </summary>
	string CAT_DIR = "CAT/";
	string RES_ADV_DIR = "UI/Advantage/";
	string ICON_CAT_WEATHER = "UI/Common/iconCatWeather";
	string ICON_BTN_ADV = "UI/Advantage/btnStartAdvantage";
	
	/// <summary>
	/// The player's cat starts at x -200 and slides to -120, while the target stands at x 120. Both
	/// use y -100.
	/// </summary>
	float CAT_MOVE_START_X = -200;
	float CAT_MOVE_END_X = -120;
	float CAT_MOVE_TARGET_X = 120;
	float CAT_MOVE_BASE_Y = -100;
	
	
	/// <summary>
	/// The owner's callback. It receives { code, 0 }: 0 close, 1 start and 2 stop from the buttons,
	/// 3 bad-cat game, 4 boss game, and 5 from every result. Every call here is skipped while it is
	/// null.
	/// </summary>
	public ICallable cbFunc;
	
	// set in the editor
	public GameObject uiHandler;	
	public GameObject uiCat;
	public GameObject uiTarget;	
	
	public GameObject uiAdvantageDistance;	
	private uiItem_NumIcon6 actorAdvantageDistance;
	
	public GameObject uiAdvantageCurrentEnergy;	
	private uiItem_NumIcon2 actorAdvantageCurrentEnergy;
	public GameObject uiAdvantageLimitEnergy;	
	private uiItem_NumIcon2 actorAdvantageLimitEnergy;

	// found in code
	private	OTSprite btnClose;
	private	OTSprite btnStartAdvantage;
	private	OTSprite btnStopAdvantage;
	
	private	OTSprite iconWeather;
	
	private	OTSprite iconArea;
    private OTSprite iconCat;
    private OTSprite iconTarget;
	
	private	OTSprite iconTextArea;
	private	OTSprite iconTextMessage;
	
	private	OTAnimatingSprite aniCatShock;
	private	OTAnimatingSprite aniAdvNothing;

	
	private uiItem_CatMove actorCat;
	private uiItem_CatMove actorTarget;
	
	/// <summary>
	/// Set by playAdvantage. Within this class, only waitSecondThenContinue and
	/// waitSecondThenContinueANI reset it, so after a bad-cat or boss result it stays set.
	/// </summary>
	private bool bIsAdvantaging = false;
	
	//---------------------------------------------
	public virtual void init( ) {		
			
		// init 
		actorAdvantageDistance = uiAdvantageDistance.GetComponent<uiItem_NumIcon6>();
		// The number widgets and sprites are fetched here, so setData, playAdvantage and Update
		// dereference null if init has not run.
		actorAdvantageDistance.init( "ICON_AdvantageDistance");
		
		actorAdvantageCurrentEnergy = uiAdvantageCurrentEnergy.GetComponent<uiItem_NumIcon2>();
		actorAdvantageCurrentEnergy.init( "ICON_AdvantageCurrentEnergy");	
		
		actorAdvantageLimitEnergy = uiAdvantageLimitEnergy.GetComponent<uiItem_NumIcon2>();
		actorAdvantageLimitEnergy.init( "ICON_AdvantageLimitEnergy");
		
		btnClose = OT.ObjectByName("BTN_CloseAdvantage") as OTSprite;
		btnStartAdvantage = OT.ObjectByName("BTN_StartAdvantage") as OTSprite;
		btnStopAdvantage = OT.ObjectByName("BTN_StopAdvantage") as OTSprite;	
		
	
		iconWeather = OT.ObjectByName("ICON_AdvantageWeather") as OTSprite;
		
		iconArea = OT.ObjectByName("ICON_AdvantageImage") as OTSprite;
		iconCat = OT.ObjectByName("ICON_AdvantageCat") as OTSprite;
		iconTarget = OT.ObjectByName("ICON_AdvantageTarget") as OTSprite;
		
		iconTextArea = OT.ObjectByName("ICON_AreaNameText") as OTSprite;		
		iconTextMessage = OT.ObjectByName("ICON_AdvMessageText") as OTSprite;
		
		aniCatShock = OT.ObjectByName("ANI_CatShock") as OTAnimatingSprite;
		// The shock and nothing animations start hidden. The result branches raise alpha to 1
		// before playing them.
		aniCatShock.alpha = 0;
		
		aniAdvNothing = OT.ObjectByName("ANI_AdvNothing") as OTAnimatingSprite;	
		aniAdvNothing.alpha = 0;
		
		// init cat
		actorCat  = uiCat.GetComponent<uiItem_CatMove>();	
		// The player's cat and the target both start as the selected cat. The result branches
		// later re-init the target with another id.
		actorCat.init(DataStore.userCollectCatData.setCatId, CAT_MOVE_START_X , CAT_MOVE_BASE_Y);
		
		
		actorTarget  = uiTarget.GetComponent<uiItem_CatMove>();	
		actorTarget.init(DataStore.userCollectCatData.setCatId, CAT_MOVE_TARGET_X , CAT_MOVE_BASE_Y);
		
		
		
		// MOVE HANDLER outside
		Vector3 handlerPos = uiHandler.transform.position;
		// Shifts the handler object one full screen width left of its editor position.
		handlerPos.x = handlerPos.x - Constants.BASE_SCREEN_WIDTH;
		uiHandler.transform.position = handlerPos;
		
	}
	
	/// <summary>
	/// Refreshes every displayed value from DataStore. The result branches call it again after
	/// saving, so the counters show the updated distance and gold.
	/// </summary>
	public virtual void setData()
	{
		// item 
		actorAdvantageLimitEnergy.setNumber( 20 , true );
		// The limit counter is a fixed 20. The current counter comes from the profile's energy.
		actorAdvantageCurrentEnergy.setNumber( DataStore.userProfileData.energy  , true );
	
		// area name
		iconTextArea.image = Resources.Load( RES_ADV_DIR + DataStore.currentAdvStageData.stageWord ) as Texture;
	
		actorAdvantageDistance.setNumber( DataStore.userCollectCatData.currentDistance , true );
	
		iconTextMessage.alpha = 0;
		
		
		// weather by hour of day
		int hour = System.DateTime.Now.Hour;				
		// Weather by local hour. For example, at 14:00 the hour is 14, which matches the 12–17
		// range, so the weather is rain. Hours 0–5 give shadow, 6–11 sunny and 18–23 snow.
		if(hour < 6)
		    DataStore.currentAdvWeather = Constants.CAT_WEATHER_SHADOW;
		else if(hour >= 6 && hour < 12)
		    DataStore.currentAdvWeather = Constants.CAT_WEATHER_SUNNY;
		else if(hour >= 12 && hour < 18)
			DataStore.currentAdvWeather = Constants.CAT_WEATHER_RAIN;
		else 
			DataStore.currentAdvWeather = Constants.CAT_WEATHER_SNOW;
		

		// The weather constant's ToString is appended to the icon path, so each weather value
		// needs a matching texture.
		iconWeather.image = Resources.Load( ICON_CAT_WEATHER + DataStore.currentAdvWeather.ToString()) as Texture;
	
		// area image
		iconArea.image = Resources.Load(RES_ADV_DIR + DataStore.currentAdvStageData.stageImage) as Texture;
		
		// One stage per 500 distance. For 7,300, 7300/500 = 14, so loadStageData(14) runs. For
		// 16,000 the index is 32, which loads 30. At 20,000 or more it loads 31. The area image
		// and word above were read before this load, so they come from the stage data that was
		// current on entry.
		int stageIndex =  DataStore.userCollectCatData.currentDistance  /  500;
		if(stageIndex >= 40)
			DataStore.loadStageData(31);
		else if(stageIndex >= 30)
			DataStore.loadStageData(30);
		else 
			DataStore.loadStageData(stageIndex);
		
		
		// Type 5 shows the single start message.
		getMessageByType( 5 );	// start	
		
	}
	
	
	/// <summary>
	/// Ignores repeat calls while an advance is running. The lock also makes Update ignore all
	/// buttons.
	/// </summary>
	public virtual void playAdvantage()
	{		

		// bIsAdvantaging lock
		if(bIsAdvantaging)
			return; 
		
		// Set before any animation begins, so a second press during the fade cannot start a second
		// slide.
		bIsAdvantaging = true;	
		
		
		// cat fade in
		actorCat.actionCatFadeIn(0, 1, 0.05f, Constants.CAT_FACE_NORMAL);		

		
 		// play handler 
		actorCat.cbFunc = new CallbackInvoker(playAdvantageResult);
		// playAdvantageResult is private and is reached only through this callback to actorCat, so
		// the result runs when the cat actor invokes it.
		actorCat.slideToPosThenStop( CAT_MOVE_START_X , CAT_MOVE_END_X );
		
		// play btn
		btnStartAdvantage.image = Resources.Load( ICON_BTN_ADV + "Press") as Texture;
		
	}
	
	
	
	/// <summary>
	/// Applies the distance gain and saves the cat data before rolling the event. Then it branches
	/// on the roll into animation, message and coroutine choices.
	/// </summary>
	private void playAdvantageResult()
	{		

		// calculate distance 
		GameLevelData tGameLevelData = null;
		CatDictData tCatDictData = DataStore.getCatDataByID( DataStore.userCollectCatData.setCatId ); 
		// Base gain is 50, plus 10 when the selected cat's weather matches the current weather,
		// plus half the collected cat count, rounded down. For example, a matching weather and 7
		// cats give 50 + 10 + 3 = 63.
		int advDistance = 50;
		
		if(tCatDictData.weather == DataStore.currentAdvWeather )
			advDistance += 10;
		
		advDistance += DataStore.userCollectCatData.userCollectCatDataList.Count / 2;	
		
		
		DataStore.userCollectCatData.currentDistance = DataStore.userCollectCatData.currentDistance + advDistance; 
		DataStore.userCollectCatData.advCount = DataStore.userCollectCatData.advCount + 1; 	
		
		// The counters are persisted before the random event, so the distance and advance count
		// are kept whatever the outcome.
		DataStore.updateCatAdvCount();
		
		DataStore.userCollectCatData.SaveData();
		
		// random event :	
		int randomEvent = Random.Range(0,101);			
		// Newbie steps force the roll. Step 16 gives 30, which takes the pass branch, and step 18
		// gives 90, which takes the boss branch.
		if( DataStore.userProfileData.newbieStep == 16 ) 		
			randomEvent = 30;	
		else if( DataStore.userProfileData.newbieStep == 18 ) 
			randomEvent = 90;	
					
		
		// play action flow by 4 stage
		if(cbFunc != null)
			cbFunc.Call(new object[] { 5, 0 });
		
		// nothing
		if( randomEvent <= 25 )
		{		
			// sad face then back
			actorCat.setCatFace(Constants.CAT_FACE_SAD);  

			// play 1 sec ani
			aniAdvNothing.alpha = 1;
			// The nothing animation is hidden and stopped again in waitSecondThenContinueANI.
			aniAdvNothing.Play();
			
			// set data
			setData();
			
			// set message
			getMessageByType(1);
			
			// 1 sec later then back
			StartCoroutine( waitSecondThenContinueANI() );
			
		}
		// pass
		else if( randomEvent > 25 && randomEvent <= 50 )
		{
			// happy jump then back
			actorCat.actionHappyJump();
			
			// set item 
			actorTarget.init(88888, CAT_MOVE_TARGET_X , CAT_MOVE_BASE_Y);
			// The target here is re-inited with id 88888 at a 75×75 size, unlike the 300×360 used
			// for enemy cats.
			actorTarget.setSize(75,75);
			actorTarget.actionCatFadeIn(0, 1, 0.05f, Constants.CAT_FACE_NORMAL);
			
			
			// give gold
			DataStore.userProfileData.gold = DataStore.userProfileData.gold + 1; 
			DataStore.userProfileData.SaveData();
			
			// set data
			setData();
			
			
			// set message
			getMessageByType(2);

			if(cbFunc != null)
				cbFunc.Call(new object[] { 5, 0 });	
			
			// 1 sec later then back
			StartCoroutine( waitSecondThenContinue() );
			
		}
		// bad cat
		else if( randomEvent > 50 && randomEvent <= 85 )
		{
			// random enemy level
			DataStore.currentAdvLevelIndex = Random.Range(0,DataStore.currentAdvStageData.badCatLevelList.length);
			// Picks a random index in [0, length) of the stage's bad-cat levels and stores it in
			// DataStore for the game that follows. An empty list gives index 0 and fails on
			// lookup.
			tGameLevelData = DataStore.currentAdvStageData.badCatLevelList[DataStore.currentAdvLevelIndex] as GameLevelData;
			DataStore.currentEnemyCat = tGameLevelData.catId;
			
			// set cat and play
			actorTarget.init(DataStore.currentEnemyCat ,  CAT_MOVE_TARGET_X , CAT_MOVE_BASE_Y);
			actorTarget.setSize(300,360);
			actorTarget.actionCatFadeIn(0, 1, 0.05f, Constants.CAT_FACE_NORMAL);			
			actorTarget.actionHappyJump();
			
			// set data
			setData();
			
			// play shock ani
			aniCatShock.alpha = 1;
			aniCatShock.Play();
			
			// set message
			getMessageByType(3);
			
			// 2 sec later play game handle
			StartCoroutine( waitSecondThenPlayBadCatGame() );
			
		}	
		// boss cat level
		else 
		{
			// random enemy level
			DataStore.currentAdvLevelIndex = Random.Range(0 , DataStore.currentAdvStageData.bossLevelList.length);
			tGameLevelData = DataStore.currentAdvStageData.bossLevelList[DataStore.currentAdvLevelIndex] as GameLevelData;	

			// Random.Range(0, 3) is 0–2, so the enemy id is 80001, 80002 or 80003. The boss level
			// index is chosen separately, just above.
			DataStore.currentEnemyCat  = Random.Range(0 , 3) + 80001;			
			
			// set cat and play
			actorTarget.init(DataStore.currentEnemyCat ,  CAT_MOVE_TARGET_X , CAT_MOVE_BASE_Y);
			actorTarget.setSize(300,360);
			actorTarget.actionCatFadeIn(0, 1, 0.05f, Constants.CAT_FACE_NORMAL);			
			actorTarget.actionHappyJump();
			
			// set data
			setData();
			
			// play shock ani
			aniCatShock.alpha = 1;
			aniCatShock.Play();
			
			// set message
			getMessageByType(4);
			
			// 2 sec later then boss
			StartCoroutine( waitSecondThenPlayBossCatGame() );
		}					

	}
	
	/// <summary>
	/// After one second, fades out both the cat and the target with a negative step. After one more
	/// second, it unlocks, shows the start message and restores the unpressed button texture.
	/// </summary>
	private IEnumerator waitSecondThenContinue()
	{
		yield return new WaitForSeconds(1);
		
		// cat fade out
		actorCat.actionCatFadeIn(1, 0, -0.05f, Constants.CAT_FACE_NORMAL);
		actorTarget.actionCatFadeIn(1, 0, -0.05f, Constants.CAT_FACE_NORMAL);				
	
		// wait a sec for nothing
		yield return new WaitForSeconds(1);
		
		// unlock
		bIsAdvantaging = false;
	 
		// set message
		getMessageByType(5);
		
		// btn back
		btnStartAdvantage.image = Resources.Load(ICON_BTN_ADV) as Texture;
		
	}
	
	/// <summary>
	/// Same timing as waitSecondThenContinue, but it fades out only the player's cat, because the
	/// nothing branch never showed a target. It also hides and stops the nothing animation.
	/// </summary>
	private IEnumerator waitSecondThenContinueANI()
	{
		yield return new WaitForSeconds(1);
		
		// cat fade out
		actorCat.actionCatFadeIn(1, 0, -0.05f, Constants.CAT_FACE_NORMAL );
		
		// wait a sec for nothing
		aniAdvNothing.alpha = 0;
		aniAdvNothing.Stop();
		
		yield return new WaitForSeconds(1);
		
		// unlock
		bIsAdvantaging = false;
	 
		// set message
		getMessageByType(5);
		
		// btn back
		btnStartAdvantage.image = Resources.Load(ICON_BTN_ADV) as Texture;
		
	}	
	
	
	/// <summary>
	/// Waits two seconds so the shock animation and message can show, then asks the owner for the
	/// bad-cat game. The lock is not released here.
	/// </summary>
	private IEnumerator waitSecondThenPlayBadCatGame()
	{
		yield return new WaitForSeconds(2);
		
		// bad cat game 
		if(cbFunc != null)
				cbFunc.Call(new object[] { 3, 0 });	
		
	}
	
	private IEnumerator waitSecondThenPlayBossCatGame()
	{
		yield return new WaitForSeconds(2);
		
		// boss game level
		if(cbFunc != null)
				cbFunc.Call(new object[] { 4, 0 });	
		
	}
	
	
	/// <summary>
	/// Shows one of three textures for types 1–4, chosen by a 0–2 roll, or the single start texture
	/// for type 5. Each texture gets its own width and a height of 70 or 25. Any other type keeps
	/// the previous image but still makes it visible.
	/// </summary>
	private void getMessageByType( int type )
	{
		
		// Rolled even for type 5, where it is unused.
		int nTextMessage = Random.Range(0,3);
		
		// hard coded layout
		iconTextMessage.position = new Vector2(-173, iconTextMessage.position.y);	 
		
		// Taller two-line messages sit at y -205 with a height of 70. Type 2's shorter messages
		// sit at y -180 with a height of 25.
		if(type == 1)
		{
			if(nTextMessage == 0)
			{
				iconTextMessage.image = Resources.Load(RES_ADV_DIR + "pro_01") as Texture;
				iconTextMessage.position = new Vector2(iconTextMessage.position.x, -205);	 
				iconTextMessage.size = new Vector2(230, iconTextMessage.size.y);	 
				iconTextMessage.size = new Vector2(iconTextMessage.size.x, 70);	 
			}	
			
			if(nTextMessage == 1)
			{
				iconTextMessage.image = Resources.Load(RES_ADV_DIR + "pro_05") as Texture;
				iconTextMessage.position = new Vector2(iconTextMessage.position.x, -205);	 
				iconTextMessage.size = new Vector2(310, iconTextMessage.size.y);	 
				iconTextMessage.size = new Vector2(iconTextMessage.size.x, 70);	 
			}							
			
			if(nTextMessage == 2)
			{
				iconTextMessage.image = Resources.Load(RES_ADV_DIR + "pro_09") as Texture;
				iconTextMessage.position = new Vector2(iconTextMessage.position.x, -205);	 
				iconTextMessage.size = new Vector2(362, iconTextMessage.size.y);	 
				iconTextMessage.size = new Vector2(iconTextMessage.size.x, 70);	 
			}				
		}
		
		if(type == 2)
		{			
			if(nTextMessage == 0)
			{
				iconTextMessage.image = Resources.Load(RES_ADV_DIR + "pro_03") as Texture;
				iconTextMessage.position = new Vector2(iconTextMessage.position.x, -180);	 
				iconTextMessage.size = new Vector2(204, iconTextMessage.size.y);	 
				iconTextMessage.size = new Vector2(iconTextMessage.size.x, 25);	 
			}	
			
			if(nTextMessage == 1)
			{
				iconTextMessage.image = Resources.Load(RES_ADV_DIR + "pro_07") as Texture;
				iconTextMessage.position = new Vector2(iconTextMessage.position.x, -180);	 
				iconTextMessage.size = new Vector2(337, iconTextMessage.size.y);	 
				iconTextMessage.size = new Vector2(iconTextMessage.size.x, 25);	 
			}							
			
			if(nTextMessage == 2)
			{
				iconTextMessage.image = Resources.Load(RES_ADV_DIR + "pro_11") as Texture;
				iconTextMessage.position = new Vector2(iconTextMessage.position.x, -180);	 
				iconTextMessage.size = new Vector2(220, iconTextMessage.size.y);	 
				iconTextMessage.size = new Vector2(iconTextMessage.size.x, 25);	 
			}				
		}	

		if(type == 3)
		{					
			if(nTextMessage == 0)
			{
				iconTextMessage.image = Resources.Load(RES_ADV_DIR + "pro_02") as Texture;
				iconTextMessage.position = new Vector2(iconTextMessage.position.x, -205);	 
				iconTextMessage.size = new Vector2(204, iconTextMessage.size.y);	 
				iconTextMessage.size = new Vector2(iconTextMessage.size.x, 70);	 
			}	
			
			if(nTextMessage == 1)
			{
				iconTextMessage.image = Resources.Load(RES_ADV_DIR + "pro_06") as Texture;
				iconTextMessage.position = new Vector2(iconTextMessage.position.x, -205);	 
				iconTextMessage.size = new Vector2(316, iconTextMessage.size.y);	 
				iconTextMessage.size = new Vector2(iconTextMessage.size.x, 70);	 
			}							
			
			if(nTextMessage == 2)
			{
				iconTextMessage.image = Resources.Load(RES_ADV_DIR + "pro_10") as Texture;
				iconTextMessage.position = new Vector2(iconTextMessage.position.x, -205);	 
				iconTextMessage.size = new Vector2(293, iconTextMessage.size.y);	 
				iconTextMessage.size = new Vector2(iconTextMessage.size.x, 70);	 
			}				
		}	

		if(type == 4)
		{					
			if(nTextMessage == 0)
			{
				iconTextMessage.image = Resources.Load(RES_ADV_DIR + "pro_04") as Texture;
				iconTextMessage.position = new Vector2(iconTextMessage.position.x, -205);	 
				iconTextMessage.size = new Vector2(317, iconTextMessage.size.y);	 
				iconTextMessage.size = new Vector2(iconTextMessage.size.x, 70);	 
			}	
			
			if(nTextMessage == 1)
			{
				iconTextMessage.image = Resources.Load(RES_ADV_DIR + "pro_08") as Texture;
				iconTextMessage.position = new Vector2(iconTextMessage.position.x, -205);	 
				iconTextMessage.size = new Vector2(284, iconTextMessage.size.y);	 
				iconTextMessage.size = new Vector2(iconTextMessage.size.x, 70);	 
			}							
			
			if(nTextMessage == 2)
			{
				iconTextMessage.image = Resources.Load(RES_ADV_DIR + "pro_12") as Texture;
				iconTextMessage.position = new Vector2(iconTextMessage.position.x, -205);	 
				iconTextMessage.size = new Vector2(361, iconTextMessage.size.y);	 
				iconTextMessage.size = new Vector2(iconTextMessage.size.x, 70);	 
			}				
		}											

		// The start message sits lowest, at y -225.
		if(type == 5)
		{
			iconTextMessage.image = Resources.Load(RES_ADV_DIR + "pro_00") as Texture;
			iconTextMessage.position = new Vector2(iconTextMessage.position.x, -225);	 
			iconTextMessage.size = new Vector2(219, iconTextMessage.size.y);	 
			iconTextMessage.size = new Vector2(iconTextMessage.size.x, 25);	 
		}			
		
		// setData sets alpha to 0 first. This call makes the new message visible again.
		iconTextMessage.alpha = 1;
		
	}
	
	/// <summary>
	/// Polls the three buttons each frame and only forwards codes to cbFunc. Starting an advance is
	/// left to the owner's handling of code 1.
	/// </summary>
	public virtual void Update()
	{
		// locker
		if(bIsAdvantaging)
			return;			
			
		// close BTN
		if(OT.Clicked(btnClose))
		{
			// The buttons are checked in sequence with no else, so each clicked button in a frame
			// sends its own code.
			if(cbFunc != null)
				cbFunc.Call(new object[] { 0, 0 });	
		}
		
		// start btn
		if(OT.Clicked(btnStartAdvantage))
		{
			if(cbFunc != null)
				cbFunc.Call(new object[] { 1, 0 });	
		}		
		
		// stop btn
		if(OT.Clicked(btnStopAdvantage))
		{
			if(cbFunc != null)
				cbFunc.Call(new object[] { 2, 0 });	
		}		
		
	}	
	
	/// <summary>
	/// Adapts a parameterless method to ICallable so a private method can be handed to a
	/// uiItem_CatMove as its callback.
	/// </summary>
	private class CallbackInvoker : ICallable
	{
		private System.Action action;
		
		public CallbackInvoker(System.Action action)
		{
			this.action = action;
		}
		
		public object Call(object[] args)
		{
			// Any arguments are ignored and null is always returned.
			action();
			return null;
		}
	}
	
}
