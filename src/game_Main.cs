/*
 * Runs one match of the block puzzle scene. Start wires the UI components on this object to their
 * callbacks, then three one-second coroutines load the level, build the board and start it, which
 * leaves status at START. The start/end panel's callback moves status to STANDBY and starts the
 * clock. From then on, the static methods clearBlock, processRound and checkGame update score,
 * objectives, skill charge and the remaining moves or time, and checkGame ends the match once.
 * Most state is static, so it outlives the scene, and Start must run before any static method
 * touches the UI references it assigns.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class game_Main : MonoBehaviour{
	public	 GameObject		uiHandler;
	
	/// <summary>
	/// Duration passed to every slide animation started here.
	/// </summary>
	private static float UI_SPEED				= 0.5f;

	/// <summary>
	/// Static so the static game-logic methods can reach them; they are assigned in Start and are
	/// null until then.
	/// </summary>
	[NonSerialized] private static UIActionDirector					uiActionDirector;	[NonSerialized] private static SoundMaster						soundMaster;
	
	private ui_Loading						uiLoading;
	private ui_Game_StartEnd					uiStartEnd;
	/// <summary>
	/// Public static and used by the static methods below, so Start must have run before those
	/// methods are called.
	/// </summary>
	public static ui_Game_Banner					uiBanner;
	public static ui_Game_CatView					uiCatView;
	private static ui_Game_Result					uiResult;
	private static ui_Game_ResultBattle				uiResultBattle;
	private ui_SystemMessage					uiSystemMessage;
	private static ui_Newbie						uiNewbie;
	
	private static GameAdvStageData					currentAdvStageData;
	/// <summary>
	/// Level chosen by initGameData; processGameResult reads its objective list, which holds the
	/// same objects that clearBlock counts down through objectDataList.
	/// </summary>
	private static GameLevelData					currentLevelData;
	
	/// <summary>
	/// Match phase: INIT in Start, START once the board starts, STANDBY once the start panel
	/// reports play, END when checkGame ends the match, LEAVE when the result panel closes; most
	/// handlers check it before acting.
	/// </summary>
	public static int								status;
	
	/// <summary>
	/// Reasons gathered by processGameResult, one tag per unmet objective entry; empty means
	/// success.
	/// </summary>
	private static string							szFail;
	
	//#### Block
	public static Array								blockDropList;
	public static Array								blockIconList		= new string[]{"red","green","orange","purple","yellow"};
	public static int								currentCombo;
	public static float								comboRate			= 0.1f;
	/// <summary>
	/// Cleared basic blocks per color index 0 to 4, reset to five zeros for each level.
	/// </summary>
	public static int[]								blockClearCount;
	
	//#### Type Main
	private static int								gameType;
	
	/// <summary>
	/// Time limit in seconds for time levels; Update recomputes gameTimer from it every frame.
	/// </summary>
	public static int								gameTimerSet;
	public static int								gameTimer;
	
	/// <summary>
	/// Moves left on step levels; processRound decrements it once per round.
	/// </summary>
	public static int								gameStep;
	
	public static int								gameScore;
	/// <summary>
	/// Time.time when play began, set when the start panel reports 2.
	/// </summary>
	private static float							timerGame;
	/// <summary>
	/// Score of the first score objective; it is not reset when a level has no score objective, so
	/// it keeps its earlier value.
	/// </summary>
	private static int								targetScore;
	
	//#### Object List
	private static Array							objectDataList;
	
	//#### Chess Board Control
	public static int								isUseItem;
	/// <summary>
	/// Skill of the player's chosen cat: its id, the block color that charges it and the number of
	/// clears it needs.
	/// </summary>
	private static int								catSkillId;
	private static int								catSkillColor;
	private static int								catSkillNeed;
	/// <summary>
	/// Value of blockClearCount[catSkillColor] when the skill was last used; the charge is the
	/// current count minus this snapshot.
	/// </summary>
	private static int								catUseSkillNumber;
	
	/// <summary>
	/// Set while a cat skill or a banner item is pending; it blocks new requests until processRound
	/// clears it.
	/// </summary>
	private static bool								bIsUseSkill;
	
	//#### Facebook FeedType
	private int fbFeedType;
	
	//###############################
	//# START
	//###############################
	
	public virtual void Start(){
		
		// Static fields survive scene reloads, so the per-match flags are reset here.
		status				= Constants.GAME_STATUS_INIT;
		isUseItem			= 0;
		bIsUseSkill			= false;
		currentCombo		= 0;
		
		uiActionDirector	= gameObject.GetComponent<UIActionDirector>();
		soundMaster			= gameObject.GetComponent<SoundMaster>();
		uiLoading			= gameObject.GetComponent<ui_Loading>();
		uiStartEnd			= gameObject.GetComponent<ui_Game_StartEnd>();
		uiBanner			= gameObject.GetComponent<ui_Game_Banner>();
		uiCatView			= gameObject.GetComponent<ui_Game_CatView>();
		uiResult			= gameObject.GetComponent<ui_Game_Result>();
		uiResultBattle		= gameObject.GetComponent<ui_Game_ResultBattle>();
		uiSystemMessage		= gameObject.GetComponent<ui_SystemMessage>();
		uiNewbie			= gameObject.GetComponent<ui_Newbie>();
		
		// Each component's callback is routed to a handler below; uiStartEnd gets its callback
		// only when it is shown.
		uiLoading.init();			uiLoading.cbFunc		= Callable.From(onLoadingResponse);
		uiStartEnd.init();
		uiBanner.init();			uiBanner.cbFunc			= Callable.From(onBannerResponse);
		uiCatView.init();			uiCatView.cbFunc		= Callable.From(onCatViewResponse);
		uiResult.init();			uiResult.cbFunc			= Callable.From(onResultResponse);
		uiResultBattle.init();		uiResultBattle.cbFunc	= Callable.From(onResultResponse);
		uiSystemMessage.init();		uiSystemMessage.cbFunc	= Callable.From(onSystemMessageResponse);
		uiNewbie.init();			uiNewbie.cbFunc			= Callable.From(onNewbieResponse);
		
		// Panels needed only later start disabled, while loading, banner and cat view stay active.
		uiStartEnd.enabled = uiResult.enabled = uiResultBattle.enabled = uiSystemMessage.enabled = uiNewbie.enabled = false;
		
		uiLoading.setInitShow(true);
		uiBanner.updateItem();
		
		// The steps run one second apart: level data, then the board, then game start and hiding
		// the loading screen.
		StartCoroutine(waitThenInitGameData());
	}
	
	//###############################
	//# INIT
	//###############################
	
	IEnumerator waitThenInitGameData(){
		
		yield return new WaitForSeconds(1);
		
		// This must run before the board is built, because initChessBoard reads
		// currentLevelData.blockData.
		initGameData();
		StartCoroutine(waitThenInitChessBoard());
	}
	
	IEnumerator waitThenInitChessBoard(){
		
		yield return new WaitForSeconds(1);
		
		( transform.GetComponent(typeof(game_ChessBoard)) as game_ChessBoard ).initChessBoard(currentLevelData.blockData);
		StartCoroutine(waitThenHideLoading());
	}
	
	IEnumerator waitThenHideLoading(){
		
		yield return new WaitForSeconds(1);
		
		( transform.GetComponent(typeof(game_ChessBoard)) as game_ChessBoard ).startGame();
		
		uiLoading.enabled	= true;
		uiLoading.actionHide();
		
		// START lets onLoadingResponse show the start panel when the loading UI reports 2.
		status = Constants.GAME_STATUS_START;
	}
	
	private void initGameData(){
		
		//####Index
		int i;
		
		//####OBJECT
		if (DataStore.currentGameMode == Constants.GAME_MODE_NORMAL) {
			// Normal and boss modes take the level at the stored level index from the matching
			// list.
			currentLevelData = (GameLevelData)DataStore.currentAdvStageData.badCatLevelList[DataStore.currentAdvLevelIndex];
		}
		else if (DataStore.currentGameMode == Constants.GAME_MODE_BOSS) {
			currentLevelData = (GameLevelData)DataStore.currentAdvStageData.bossLevelList[DataStore.currentAdvLevelIndex];
		}
		else if (DataStore.currentGameMode == Constants.GAME_MODE_CHALLENGE) {
			
			// Challenge levels depend on the percent value: 0 and 1 take the first two normal
			// levels, and 2 takes the first boss level with an enemy cat id of 80001, 80002 or
			// 80003, because Random.Range with ints excludes its upper bound; any other value
			// leaves currentLevelData as it was.
			int percent = DataStore.currentChallengePercent;
			
			if (percent == 0) {
				currentLevelData	= (GameLevelData)DataStore.currentAdvStageData.badCatLevelList[0];
				DataStore.currentEnemyCat = currentLevelData.catId;
			}
			else if (percent == 1) {
				currentLevelData	= (GameLevelData)DataStore.currentAdvStageData.badCatLevelList[1];
				DataStore.currentEnemyCat = currentLevelData.catId;
			}
			else if (percent == 2) {
				currentLevelData	= (GameLevelData)DataStore.currentAdvStageData.bossLevelList[0];
				DataStore.currentEnemyCat = UnityEngine.Random.Range(0, 3) + 80001;
			}
			
		}
		
		//####DROP
		int	length;
		
		// A fresh list per level, so no entries from a previous level remain.
		blockDropList			= new Array();
		length					= currentLevelData.dropData.length;
		
		BlockDictData			dropUnit;
		
		for (i=0; i<length; i++) {
			dropUnit			= currentLevelData.dropData[i] as BlockDictData;
			
			blockDropList.push(dropUnit);
		}
		
		//####Type 
		gameType				= currentLevelData.levelType;
		
		// levelTypeValue is seconds for time levels and moves for step levels; other types set
		// neither.
		if (gameType == Constants.GAME_MAIN_TYPE_TIME) {
			gameTimerSet		= currentLevelData.levelTypeValue;
			gameTimer			= gameTimerSet;
		}
		else if (gameType == Constants.GAME_MAIN_TYPE_STEP) {
			gameStep			= currentLevelData.levelTypeValue;
		}
		
		//####Object
		length					= currentLevelData.objectList.length;
		// The list holds references to the level's objective objects, so counts lowered in
		// clearBlock are the ones processGameResult checks.
		objectDataList				= new Array();
		
		MissionObjectData		objectUnit;
		
		for (i=0; i<length; i++) {
			objectUnit			= currentLevelData.objectList[i] as MissionObjectData;
			objectDataList.push(objectUnit);
		}
				
		//####Cat Skill
		CatDictData			catData;
		// The skill comes from the cat the user has set; its color and needed count drive the
		// charge shown on the banner.
		catData				= DataStore.getCatDataByID(DataStore.userCollectCatData.setCatId);
		
		catSkillId			= catData.skill;
		
		CatSkillData		skillData;
		
		skillData			= DataStore.getCatSkillDataByID(catSkillId);
		
		catUseSkillNumber	= 0;
		catSkillColor		= skillData.activeColor;
		catSkillNeed		= skillData.activeNumber;
		
		uiBanner.updateUseSkill(0, catSkillNeed);
		
		//####Update UI
		
		
		uiCatView.setData(currentLevelData);
		uiBanner.setData(currentLevelData);
		
		length					= currentLevelData.objectList.length;
		
		// Only the first score objective sets targetScore.
		for (i=0; i<length; i++) {
			MissionObjectData	unit	= currentLevelData.objectList[i] as MissionObjectData;
			if (unit.objectType == Constants.GAME_OBJECT_TYPE_SCORE) {
				targetScore			= unit.objectScore;
				break;
			}
		}
		
		
		gameScore				= 0;
		blockClearCount			= (int[])new Array(5).ToBuiltin(typeof(int));
		//#####################################
		
	}
	
	
	
	
	//####################################################################
	//# GAME LOGIC
	//####################################################################
	
	public static void clearBlock(int code, int color, int score){
		
		//####Score
		gameScore += score;
		
		// Once the total reaches targetScore, the cat view effect fires again on every later
		// clear, since the condition stays true.
		uiBanner.updateProgress(gameScore);
		
		if (gameScore >= targetScore) {
			uiCatView.activeBigCatDown();
		}
		
		
		MissionObjectData	objectUnit;
		
		int		i, j, length;
		int		count;
		
		//Block
		
		if (code < 100 && color <= 4 && color >= 0) {
			// Only codes below 100 with a color from 0 to 4 add to the per-color totals that feed
			// the skill charge and the result screen.
			blockClearCount[color]++;
		}
		
		BlockDictData		blockUnit			= null;
		length				= objectDataList.length;
		
		
		// Each block-clear objective entry that matches the cleared block is counted down by one,
		// never below zero.
		for (i=0; i<length; i++) {
			objectUnit		= objectDataList[i] as MissionObjectData;
			
			if (objectUnit.objectType == Constants.GAME_OBJECT_TYPE_BLOCK_CLEAR) {
			
				count		= objectUnit.objectValue.length;
				
				for (j=0; j<count; j++) {
					blockUnit	= objectUnit.objectValue[j] as BlockDictData;
				
					//Unit
					if (code / 100 == 0) {
						// Codes 0 to 99 are basic blocks and match by color plus one: clearing
						// color 2 counts down an entry with code 3.
						if (blockUnit.code == color + 1 && blockUnit.number > 0) {
							blockUnit.number -- ;
							uiCatView.updateData(blockUnit.code);
						}
					}
					else {
						// Any other code must match the entry's code exactly.
						if (blockUnit.code == code && blockUnit.number > 0) {
							blockUnit.number -- ;
							uiCatView.updateData(blockUnit.code);
						}
					}
				}
			}
			
			
			
		}
		
		//####Can Use Skill
		uiBanner.updateUseSkill(blockClearCount[catSkillColor] - catUseSkillNumber, catSkillNeed);
		
		// Charge is the clears of the skill color minus the snapshot: with need 10, 25 cleared and
		// a snapshot of 18, the charge is 7, so the skill is not offered; it is also not offered
		// while an action is pending.
		if (blockClearCount[catSkillColor] - catUseSkillNumber >= catSkillNeed && !bIsUseSkill) {
			uiCatView.activeSkill();	
		}
		
	}
	
	
	public static void processRound(){
		
		//####Process UI
		gameStep --;
		
		uiBanner.updateMainValue(gameStep);
		
		// The pending action is resolved here, once per round.
		if (bIsUseSkill) {
			bIsUseSkill	= false;
			
			// A pending banner action means an item was used, not the cat skill. The unit was
			// spent when the block was tapped; the skill charge is left alone.
			if (isUseItem != 0) {
				Debug.Log("[Milo] USE ITEM");
				isUseItem	= 0;
				
				uiBanner.updateItem();
			}
			else {
				Debug.Log("[Milo] USE SKILL");
				// Taking a snapshot of the current total drops the charge to 0 and keeps the
				// per-color totals for the result screen.
				catUseSkillNumber	= blockClearCount[catSkillColor];
				
				uiBanner.updateUseSkill(0, catSkillNeed);
			}
		}
		
		//##############################################
		
		
		if (DataStore.userProfileData.newbieStep == 21 || DataStore.userProfileData.newbieStep == 24) {
			DataStore.userProfileData.newbieStep	= DataStore.userProfileData.newbieStep + 1;
		
			ui_Newbie.setData();
		}
		
		
		// Same warning thresholds as checkGame: 10 or fewer seconds or moves left.
		if (gameType == Constants.GAME_MAIN_TYPE_TIME) {
			if (gameTimer <= 10) {
				uiCatView.activeCountDown();
			}
		}
		else if (gameType == Constants.GAME_MAIN_TYPE_STEP) {
			if (gameStep <= 10) {
				uiCatView.activeCountDown();	
			}
		}
		
	}
	
	public static void checkGame(){
		
		// Runs only in STANDBY; setting END below makes later calls return here, so the result is
		// shown once.
		if (status != Constants.GAME_STATUS_STANDBY) {
			return;
		}
		
		bool bGameIsOver	= false;
		
		if (gameType == Constants.GAME_MAIN_TYPE_TIME) {
			if (gameTimer <= 0) {
				bGameIsOver		= true;
			}
			else if (gameTimer <= 10) {
				uiCatView.activeCountDown();
			}
		}
		else if (gameType == Constants.GAME_MAIN_TYPE_STEP) {
			if (gameStep <= 0) {
				bGameIsOver		= true;
			}
			else if (gameStep <= 10) {
				uiCatView.activeCountDown();	
			}
		}
		
		if (bGameIsOver) {
			status		= Constants.GAME_STATUS_END;
			
			if (DataStore.currentGameMode == Constants.GAME_MODE_NORMAL ||
				DataStore.currentGameMode == Constants.GAME_MODE_BOSS) {
				
				soundMaster.playSound(Constants.SOUND_CODE_RESULT);
			
				uiResult.enabled					= true;
				uiCatView.disableCountDown();
				
				uiActionDirector.action_SlideIn(1, uiResult.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
				
				// Success sets bSwitchToAdvantageUI and failure sets bForceStopAdvantage in
				// DataStore, each with its own sound.
				if (processGameResult()) {
					DataStore.bSwitchToAdvantageUI	= true;
					
					soundMaster.playSound(Constants.SOUND_CODE_SUCCESS);
					
					// Each color's clear count divided by 30 is passed along with the success
					// flag.
					uiResult.setData(Mathf.CeilToInt(blockClearCount[0] / 30), 
						Mathf.CeilToInt(blockClearCount[1] / 30), 
						Mathf.CeilToInt(blockClearCount[2] / 30), 
						Mathf.CeilToInt(blockClearCount[3] / 30), 
						Mathf.CeilToInt(blockClearCount[4] / 30), 
						true);
				}
				else {
					DataStore.bForceStopAdvantage	= true;
					
					soundMaster.playSound(Constants.SOUND_CODE_FAILURE);
					
					uiResult.setData(Mathf.CeilToInt(blockClearCount[0] / 30), 
						Mathf.CeilToInt(blockClearCount[1] / 30), 
						Mathf.CeilToInt(blockClearCount[2] / 30), 
						Mathf.CeilToInt(blockClearCount[3] / 30), 
						Mathf.CeilToInt(blockClearCount[4] / 30), 
						false);
				}
			}
			else if (DataStore.currentGameMode == Constants.GAME_MODE_CHALLENGE) {
				
				soundMaster.playSound(Constants.SOUND_CODE_RESULT);
				
				uiResultBattle.enabled				= true;
				uiCatView.disableCountDown();
				
				uiActionDirector.action_SlideIn(1, uiResultBattle.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
				
				if (processGameResult()) {
					
					soundMaster.playSound(Constants.SOUND_CODE_SUCCESS);
					
					// A won challenge adds a fixed 30000: a score of 12000 is shown with the bonus
					// and recorded as 42000 with flag 1, while a loss records the score alone with
					// flag 0.
					uiResultBattle.setData(gameScore, 30000);
					
					DataStore.updateChallengeScore(DataStore.currentChallengePvpId, (gameScore + 30000), 1);
				}
				else {
					soundMaster.playSound(Constants.SOUND_CODE_FAILURE);
					
					uiResultBattle.setData(gameScore, 0);
					
					DataStore.updateChallengeScore(DataStore.currentChallengePvpId, gameScore, 0);
				}
			}
			
		}
	}
	
	/// <summary>
	/// Same end rule as checkGame, without side effects; levels of any other type never end here.
	/// </summary>
	public static bool checkIfGameIsEnd(){
		
		if (gameType == Constants.GAME_MAIN_TYPE_TIME) {
			return gameTimer <= 0;
		}
		else if (gameType == Constants.GAME_MAIN_TYPE_STEP) {
			return gameStep <= 0;
		}
			
		return false;
		
	}
	
	private static bool processGameResult(){
		
		int i, j, count, length;
		
		MissionObjectData		objectUnit;
		BlockDictData			blockUnit		= null;
		
		szFail							= string.Empty;
		
		//####PROCESS
		length							= currentLevelData.objectList.length;
		
		for (i=0; i<length; i++) {
			objectUnit					= currentLevelData.objectList[i] as MissionObjectData;
			
			if (objectUnit.objectType == Constants.GAME_OBJECT_TYPE_SCORE) {
				
				// An equal score passes; only a score below the objective fails.
				if (objectUnit.objectScore > gameScore) {
					szFail				= szFail + "SCORE FAIL, ";	
				}
				
			}
			else if (objectUnit.objectType == Constants.GAME_OBJECT_TYPE_BLOCK_CLEAR) {
				
				count					= objectUnit.objectValue.length;
				
				
				for (j=0; j<count; j++) {
					blockUnit			= objectUnit.objectValue[j] as BlockDictData;
					
					// Every entry with a count left adds its own tag, so one objective can add
					// several.
					if (blockUnit.number > 0) {
						szFail			= szFail + "BLOCK CLEAR FAIL, ";	
					}
				}
				
			}
			else if (objectUnit.objectType == Constants.GAME_OBJECT_TYPE_CREATE_BLOCK) {
				
				count					= objectUnit.objectValue.length;
				
				
				for (j=0; j<count; j++) {
					blockUnit			= objectUnit.objectValue[j] as BlockDictData;
					
					if (blockUnit.number > 0) {
						szFail			= szFail + "CREATE BLOCK FAIL, ";
					}
				}
				
			}
			else if (objectUnit.objectType == Constants.GAME_OBJECT_TYPE_NO_BLOCK) {
				count					= objectUnit.objectValue.length;
				
				for (j=0; j<count; j++) {
					blockUnit			= objectUnit.objectValue[j] as BlockDictData;
					
					// Fails when checkHasBlockCode finds the listed code on the board.
					if (checkHasBlockCode(blockUnit.code)) {
						szFail			= szFail + "NO BLOCK FAIL, ";
					}
				}
			}
		}
		
		// Empty means every objective passed; otherwise the reasons go to the log and the match
		// counts as lost.
		if (szFail == string.Empty) {
			return true;	
		}
		
		Debug.Log("FAIL REASON : " + szFail);
		return false;
		
	}
	
	
	
	//####################################################################
	//# RESPONSE
	//####################################################################
	
	private void onLoadingResponse(int cmd){
		// Command 1 loads the stage map only when status is LEAVE; command 2 shows the start panel
		// for this level type only while status is START.
		switch (cmd) {
		case 1:
			if (status == Constants.GAME_STATUS_LEAVE) {
				Application.LoadLevel(Constants.GAME_SCENE_STAGEMAP);
			}
			break;
		case 2:
			if (status == Constants.GAME_STATUS_START) {
				uiStartEnd.enabled		= true;
				uiStartEnd.cbFunc		= Callable.From(onStartEndResponse);
				uiStartEnd.setData(gameType);
				uiStartEnd.actionShow();
			}
			break;
		}
	}
	
	/// <summary>
	/// Command 1 hides the panel; command 2 starts play by setting STANDBY and the clock's origin,
	/// and shows the newbie UI at tutorial step 19.
	/// </summary>
	private void onStartEndResponse(int cmd){
		switch (cmd) {
		case 1:
			if (status == Constants.GAME_STATUS_START) {
				uiStartEnd.enabled		= true;
				uiStartEnd.cbFunc		= Callable.From(onStartEndResponse);
				uiStartEnd.actionHide();
			}
			break;
		
		case 2:
			
			status = Constants.GAME_STATUS_STANDBY;
			
			timerGame					= Time.time;
			
			if (DataStore.userProfileData.newbieStep == 19) {
				uiNewbie.enabled			= true;
	
				ui_Newbie.setData();
			}
			
			break;
		}
	}
	
	private void onBannerResponse(int cmd){
		
		// Items are taken only during play with no item or skill pending; cmd 0 is ignored.
		if (status != Constants.GAME_STATUS_STANDBY) {
			return;
		}
		
		if (isUseItem != 0) {
			return;	
		}
		
		if (bIsUseSkill) {
			return;	
		}
		
		if (cmd == 0) {
			return;
		}
		
		Debug.Log("onBannerResponse, isUseItem = " + isUseItem);
		
		// Any nonzero cmd marks an item use. The tap on a block spends the unit (game_ChessBoard).
		isUseItem	= cmd;
		
		// The item shares the pending flag with the cat skill, and processRound tells them apart
		// by isUseItem.
		bIsUseSkill	= true;
		
	}
	
	private void onCatViewResponse(int cmd){
		switch (cmd) {
		case 1:
			// A skill request is refused after the end, while another action is pending, or while
			// the board is not in its processing state.
			if (status == Constants.GAME_STATUS_END) {
				return;	
			}
			
			if (bIsUseSkill) {
				return;	
			}
			
			if ((transform.GetComponent(typeof(game_ChessBoard)) as game_ChessBoard).status != Constants.CHESS_STATUS_GAME_PROCESSING) {
				return;
			}
			
			bIsUseSkill					= true;
			uiCatView.useSkillEffect();
			break;
		
		case 2:
				
			soundMaster.playSound(Constants.SOUND_CODE_ITEM_WARNING);
			break;
		
		// Command 3 applies the skill to the board with the skill's color and id.
		case 3:
			(transform.GetComponent(typeof(game_ChessBoard)) as game_ChessBoard).useCatSkill(catSkillColor, catSkillId);
			break;
		}
	}
	
	private void onResultResponse(int cmd, int param){
		switch (cmd) {
		case 0:
			
			// LEAVE makes the next loading command 1 load the stage map.
			status					= Constants.GAME_STATUS_LEAVE;
			uiLoading.actionShow();
			
			break;
		
		case 1:
			
			// Sharing needs a linked Facebook id; an empty or null id shows a message instead.
			if (DataStore.userProfileData.fbId == string.Empty || DataStore.userProfileData.fbId == null) {
				uiSystemMessage.enabled		= true;
				uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
				uiSystemMessage.setText("此功能需與Facebook連結");
			}
			else {
				fbFeedType			= 2;
				// onFacebookResponse hides the loading UI shown below and shows a message for
				// success or error.
				FacebookManager.cbFunc	= onFacebookResponse;
				FacebookManager.fbFeed_BattleFinish(DataStore.currentChallengeTargetName);
				
				uiLoading.enabled	= true;
				uiLoading.actionShow();
			}
			break;
		}
	}
	
	private void onSystemMessageResponse(int cmd, int param){
		switch (cmd) {
		case 0:
			uiSystemMessage.enabled			= false;
			uiActionDirector.action_SlideOut(4, uiSystemMessage.uiHandler,
				string.Empty, UI_SPEED, "easeInOutBack");
			break;
		}
	}
	
	//####################################################################
	//# NEWBIE
	//####################################################################
	private void onNewbieResponse(int cmd){
		// A negative step means the tutorial is finished; step 26 ends it and saves, and any other
		// step advances by one.
		if (DataStore.userProfileData.newbieStep >= 0) {
			
			if (DataStore.userProfileData.newbieStep == 26) {
				
				DataStore.userProfileData.newbieStep	= -1;
				DataStore.userProfileData.SaveData();
				
			}
			else {
				DataStore.userProfileData.newbieStep	= DataStore.userProfileData.newbieStep + 1;
		
				ui_Newbie.setData();
			}
		}
	}
	
	public static void newbieGuildStep(){
		ui_Newbie.guildStep();	
	}
	
	//####################################################################
	//# FACEBOOK
	//####################################################################
	private void onFacebookResponse(int cmd, String param){
		switch (cmd) {
		case 1:
			
			uiSystemMessage.enabled		= true;
			uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
			uiSystemMessage.setText("分享成功");
			
			uiLoading.enabled			= true;
			uiLoading.actionHide();
			
			break;
		
		default:
			
			uiSystemMessage.enabled		= true;
			uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
			uiSystemMessage.setText("異常錯誤");
			
			uiLoading.enabled			= true;
			uiLoading.actionHide();
			
			break;
		
		}
	}
	
	//###############################
	//# UPDATE
	//###############################
	
	public virtual void Update()
	{
		if (status == Constants.GAME_STATUS_STANDBY) {
			if (gameType == Constants.GAME_MAIN_TYPE_TIME) {
				
				// Remaining seconds rounded up: a limit of 60 with 12.3 s elapsed gives 48. This
				// runs only in STANDBY, so the count starts when play starts.
				gameTimer				= Mathf.CeilToInt(gameTimerSet - (Time.time - timerGame));
				
				uiBanner.updateMainValue(gameTimer);
			}
		}
	}
	
	
	//##########################
	//CHECK
	//##########################
	private static bool checkHasBlockCode(int code){
		
		int i, j;
		
		int	blockCode;
		int	blockGroup;
		
		for (i=0; i<Constants.NUM_BLOCK_HORIZON; i++) {
			for (j=0; j<Constants.NUM_BLOCK_VERTICLE; j++) {
				blockCode		= (game_ChessBoard.chessBoardData[i,j].GetComponent(typeof(game_BlockUnit)) as game_BlockUnit).blockCode;
			
				// The group is the hundreds digit of code; for group 4, any cell whose code is
				// also in the 400s counts as a match and ends the scan.
				blockGroup			= code / 100;
				switch (blockGroup) {
				case 4:
					
					if (blockCode / 100 == 4) {
						return true;	
					}
					break;
				}
			}
		}
		
		return false;
	}
	
}
