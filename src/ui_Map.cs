/*
 * Runs the map screen as one state machine. Start collects every panel component from this
 * GameObject, gives each one a callback into this class, and keeps the map locked behind the
 * loading cover until the server's message-list reply arrives. Panels report clicks back as cmd
 * codes. Each handler acts only when no slide animation is running, no message box is up, and
 * status and subStatus match the panel it serves. Slow steps (scene loads, server requests, redeem
 * codes) are recorded in currentLoadingCmd and run when the loading cover reports back, and yes/no
 * questions record their purpose in currentAskCmd. The tutorial step in newbieStep decides which
 * buttons respond, and processMessage settles queued gifts and battle results.
 */
using UnityEngine;      
using System.Collections;
using System;

[System.Serializable]
public class ui_Map : MonoBehaviour
{
    /// <summary>
    /// Passed as the speed argument of every slide-in and slide-out on this screen, so changing it
    /// retimes all panel animations at once.
    /// </summary>
    float UI_SPEED = 0.5f;
    
    /// <summary>
    /// Values: -1 while locked behind the first loading cover, 0 for the bare map, 1 setup, 2
    /// messages, 3 market, 4 friend battle, 5 adventure, 6 gift. 7 is shared by the collection and
    /// the adventure result panel, and both of their handlers accept it.
    /// </summary>
    int status;                     // The current UI state
    /// <summary>
    /// Level under status for a panel opened on top of another, with 0 meaning none. 1 is the
    /// redeem panel over the market, the friend list over the gift panel, or the low-energy panel
    /// over the adventure. 2 is the FAQ over setup, or the friend list opened from the low-energy
    /// panel.
    /// </summary>
    int subStatus;
    /// <summary>
    /// Stage of the friend battle being started. It is set by battle cmds 3 and 4 and becomes the
    /// first field of the challenge message data.
    /// </summary>
    int currentStageId = -1;
    /// <summary>
    /// Action run when the loading cover reports 1. Values: 1 PVP requests, 2 send challenge, 3
    /// home scene, 4 scene 4, 5 scene 3, 6 redeem code. 0 means nothing is pending, and -1 marks
    /// the first cover, whose hide unlocks the map.
    /// </summary>
    int currentLoadingCmd;
    /// <summary>
    /// Purpose of the open yes/no box, read when the player answers yes. Values: 1 go to the home
    /// scene, 2 end the adventure, 3 buy currentBuyItemId with gold, 4 quit the application.
    /// </summary>
    int currentAskCmd;
    /// <summary>
    /// Id of the friend being challenged. It is looked up with getFriendNameByFBID and used as the
    /// target of the start-challenge message.
    /// </summary>
    string currentChallengeTarget;
    /// <summary>
    /// Market id of the gold pack chosen for a real-money purchase. onInitialised reads it once the
    /// billing layer reports ready.
    /// </summary>
    int currentBuyGoldId;
    /// <summary>
    /// 1 when the friend list opens from the low-energy panel, 2 when it opens from the gift panel.
    /// It is passed to the list's setData.
    /// </summary>
    int currentFriendListType;
    /// <summary>
    /// Gift chosen in the gift panel. It is handed to the friend list together with
    /// currentGiftQuantity; the low-energy path passes zeros instead.
    /// </summary>
    int currentGiftId;
    int currentGiftQuantity;
    /// <summary>
    /// Code typed in the redeem panel. It is kept until the loading cover is up, when pending
    /// action 6 sends it.
    /// </summary>
    string currentRadeonCode;
    /// <summary>
    /// Market id waiting for the yes answer of the gold-purchase question (currentAskCmd 3).
    /// </summary>
    int currentBuyItemId;
    /// <summary>
    /// Sheet the market shows when it asks for data: 2 when opened from the top bar, 0 when opened
    /// from the bottom bar.
    /// </summary>
    int currentMarketSheet;
    /// <summary>
    /// Distance of the adventure that just ended. It is copied before currentDistance is reset to
    /// 0, so the result panel's share can still post it.
    /// </summary>
    int currentAdvDistance;
    /// <summary>
    /// True while a message or yes/no box is shown. Every panel handler and the back key check it,
    /// so only the box's own handler acts. Each path that shows a box sets it and each path that
    /// closes one clears it; otherwise input stays blocked.
    /// </summary>
    bool bIsSystemMessage = false;
    
    // ==============================================================

    web_Main                webAPI;

    /// <summary>
    /// Its bIsAction flag is checked first by most handlers, and clicks are dropped while it is
    /// set.
    /// </summary>
    UIActionDirector        uiActionDirector;
    SoundMaster             soundMaster;

    public GameObject       uiHandler;
    ui_Loading              uiLoading;
    ui_SystemMessage        uiSystemMessage;
    ui_AskMessage           uiAskMessage;
    ui_Map_Upper            uiManagerUpper;
    ui_Map_Botton           uiManagerBotton;
    ui_Map_Center           uiManagerCenter;
    ui_Setup                uiManagerSetup;
    ui_Collection           uiManagerCollection;
    ui_Message              uiManagerMessage;
    ui_Market               uiManagerMarket;
    ui_Gift                 uiManagerGift;
    ui_Battle               uiManagerBattle;
    ui_Advantage            uiManagerAdvantage;
    ui_RadeonCode           uiManagerRadeonCode;
    ui_AdvantageResult      uiManagerAdvantageResult;
    ui_SetupFAQ             uiManagerSetupFAQ;
    ui_Newbie               uiManagerNewbie;
    
    ui_NoEnoughLife         uiManagerNoEnoughLife;
    ui_FriendList           uiManagerFriendList;
    
    // ============== Start ==================
    void Start()
    {
        // Every component is fetched from this same GameObject, so each must be attached next to
        // this script. A missing one leaves the field empty and its init call below fails.
        webAPI                      = gameObject.GetComponent<web_Main>();
        uiActionDirector            = gameObject.GetComponent<UIActionDirector>();
        soundMaster                 = gameObject.GetComponent<SoundMaster>();
        uiLoading                   = gameObject.GetComponent<ui_Loading>();
        uiSystemMessage             = gameObject.GetComponent<ui_SystemMessage>();
        uiAskMessage                = gameObject.GetComponent<ui_AskMessage>();
        uiManagerUpper              = gameObject.GetComponent<ui_Map_Upper>();
        uiManagerBotton             = gameObject.GetComponent<ui_Map_Botton>();
        uiManagerCenter             = gameObject.GetComponent<ui_Map_Center>();
        uiManagerSetup              = gameObject.GetComponent<ui_Setup>();
        uiManagerCollection         = gameObject.GetComponent<ui_Collection>();
        uiManagerMessage            = gameObject.GetComponent<ui_Message>();
        uiManagerMarket             = gameObject.GetComponent<ui_Market>();
        uiManagerGift               = gameObject.GetComponent<ui_Gift>();
        uiManagerBattle             = gameObject.GetComponent<ui_Battle>();
        uiManagerAdvantage          = gameObject.GetComponent<ui_Advantage>();
        uiManagerRadeonCode         = gameObject.GetComponent<ui_RadeonCode>();
        uiManagerAdvantageResult    = gameObject.GetComponent<ui_AdvantageResult>();
        uiManagerSetupFAQ           = gameObject.GetComponent<ui_SetupFAQ>();
        uiManagerNewbie             = gameObject.GetComponent<ui_Newbie>();
        uiManagerNoEnoughLife       = gameObject.GetComponent<ui_NoEnoughLife>();
        uiManagerFriendList         = gameObject.GetComponent<ui_FriendList>();

        // Each panel is initialised before it gets its callback. The web layer's callback is set
        // before requestReadMessageList below, so the reply has a handler.
        uiLoading.init();                   uiLoading.cbFunc                = Callable.From(onLoadingResponse);
        uiSystemMessage.init();             uiSystemMessage.cbFunc          = Callable.From(onSystemMessageResponse);
        uiAskMessage.init();                uiAskMessage.cbFunc             = Callable.From(onAskMessageResponse);
        uiManagerUpper.init();              uiManagerUpper.cbFunc           = Callable.From(onUpperResponse);
        uiManagerBotton.init();             uiManagerBotton.cbFunc          = Callable.From(onBottonResponse);
        uiManagerCenter.init();             uiManagerCenter.cbFunc          = Callable.From(onCenterResponse);
        uiManagerSetup.init();              uiManagerSetup.cbFunc           = Callable.From(onSetupResponse);
        uiManagerCollection.init();         uiManagerCollection.cbFunc      = Callable.From(onCollectionResponse);
        uiManagerMessage.init();            uiManagerMessage.cbFunc         = Callable.From(onMessageResponse);
        uiManagerMarket.init();             uiManagerMarket.cbFunc          = Callable.From(onMarketResponse);
        uiManagerGift.init();               uiManagerGift.cbFunc            = Callable.From(onGiftResponse);
        uiManagerBattle.init();             uiManagerBattle.cbFunc          = Callable.From(onBattleResponse);
        uiManagerAdvantage.init();          uiManagerAdvantage.cbFunc       = Callable.From(onAdvantageResponse);
        uiManagerRadeonCode.init();         uiManagerRadeonCode.cbFunc      = Callable.From(onRadeonCodeResponse);
        uiManagerAdvantageResult.init();    uiManagerAdvantageResult.cbFunc = Callable.From(onAdvantageResultResponse);
        uiManagerSetupFAQ.init();           uiManagerSetupFAQ.cbFunc        = Callable.From(onSetupFAQResponse);
        uiManagerNewbie.init();             uiManagerNewbie.cbFunc          = Callable.From(onNewbieResponse);
        uiManagerNoEnoughLife.init();       uiManagerNoEnoughLife.cbFunc    = Callable.From(onNoEnoughLifeResponse);
        uiManagerFriendList.init();         uiManagerFriendList.cbFunc      = Callable.From(onFriendListResponse);
        webAPI.cbFunc = Callable.From(onWebResponse);

        // Every panel except loading, the top bar, the bottom bar and the centre starts disabled.
        // Handlers enable a panel just before sliding it in and disable it after sliding it out.
        uiSystemMessage.enabled = uiAskMessage.enabled = uiManagerSetup.enabled = uiManagerCollection.enabled = false;
        uiManagerMessage.enabled = uiManagerMarket.enabled = uiManagerGift.enabled = uiManagerBattle.enabled = false;
        uiManagerAdvantage.enabled = uiManagerRadeonCode.enabled = uiManagerAdvantageResult.enabled = false;
        uiManagerSetupFAQ.enabled = uiManagerNewbie.enabled = uiManagerNoEnoughLife.enabled = uiManagerFriendList.enabled = false;

        // The map stays locked behind the loading cover until the message list is read (reply 1).
        this.status = -1;
        uiLoading.setInitShow(true);
        uiLoading.enabled = true;
        uiManagerUpper.setData();
        // The reply comes back as web type 1. That handler sets the message badge and starts
        // hiding the cover with currentLoadingCmd -1.
        webAPI.requestReadMessageList();

        // A tutorial saved in the cat house's part (5-10) or the adventure's (15-26) resumes at the Map's step for that part.
        if (DataStore.userProfileData.newbieStep >= 5 && DataStore.userProfileData.newbieStep <= 10)          DataStore.userProfileData.newbieStep = 4;
        else if (DataStore.userProfileData.newbieStep >= 15 && DataStore.userProfileData.newbieStep <= 26)    DataStore.userProfileData.newbieStep = 14;
        // Any non-negative step means the tutorial is running, so the overlay is shown and the top
        // and bottom bars ignore input. For example, a saved step of 20 is turned into 14 above,
        // so the player resumes at the adventure button.
        if (DataStore.userProfileData.newbieStep >= 0)
        {
            this.uiManagerNewbie.enabled = true;
            ui_Newbie.setData();
        }
        // Runs only while the profile's updateAlbum flag is false.
        if (!DataStore.userProfileData.updateAlbum)     UpdateManager.updateData_NewCatAlbum();

        // Flags left by another scene are acted on only after the map unlocks.
        StartCoroutine(waitLoadingThenResumeAdvantage());
    }

    // A won adventure battle reopens the adventure panel; a lost one ends the adventure.
    IEnumerator waitLoadingThenResumeAdvantage()
    {
        while (this.status != 0)    yield return null;

        // Polls every frame. status first reaches 0 when the first loading cover finishes hiding.
        // Each flag is cleared before it is acted on, so it fires once.
        if (DataStore.bSwitchToAdvantageUI)
        {
            DataStore.bSwitchToAdvantageUI = false;
            // Called as if the adventure button were pressed, so that handler's guards still
            // apply, including its tutorial check.
            onCenterResponse(1, 0);
        }
        if (DataStore.bForceStopAdvantage)
        {
            DataStore.bForceStopAdvantage = false;
            // Fakes a yes to the end-adventure question. currentAskCmd 2 picks the ending branch,
            // and bIsSystemMessage must be true to pass the ask handler's guard.
            this.currentAskCmd = 2;
            this.bIsSystemMessage = true;
            onAskMessageResponse(3, 0);
        }
    }

    // ============== Setup Response ==================
    void onSetupResponse(int cmd, int param)
    {
        // Acts only with setup open (status 1) and no FAQ over it.
        if (uiActionDirector.bIsAction || bIsSystemMessage || status != 1 || subStatus != 0)                return;

        switch (cmd)
        {
            // Close saves the profile so setup changes persist, then returns to the bare map.
            case 0:
                status = 0;
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                DataStore.userProfileData.SaveData();
                uiActionDirector.action_SlideOut(1, uiManagerSetup.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
                this.uiManagerSetup.enabled = false;
                break;
            // Saves without closing the panel.
            case 3:
                DataStore.userProfileData.SaveData();
                break;
            // A yes to this question runs pending action 3, which loads the home scene behind the
            // loading cover.
            case 4:
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                this.currentAskCmd = 1;
                this.uiAskMessage.enabled = true;
                uiAskMessage.setText("您確定要返回主畫面嗎?");
                uiActionDirector.action_SlideIn(4, uiAskMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
                this.bIsSystemMessage = true;
                break;
            // subStatus 2 blocks setup clicks until onSetupFAQResponse closes the FAQ.
            case 5:
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                subStatus = 2;
                this.uiManagerSetupFAQ.enabled = true;
                uiActionDirector.action_SlideIn(2, uiManagerSetupFAQ.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
                break;
        }
    }

    // ============== Load Resources Response ==================
    void onResourcesLoaded(int cmd)
    {
        // Registered as DataStore.cbFunc when the adventure opens. Resource set 5 fills the
        // adventure panel only if the adventure is still open with nothing over it, and only then
        // is the callback cleared.
        switch (cmd)
        {
            case 5:
                if (this.status == 5 && this.subStatus == 0)
                {
                    DataStore.cbFunc = null;
                    uiManagerAdvantage.setData();
                }
                break;
            default:
                break;
        }
    }

    // ============== Loading Response ==================
    void onLoadingResponse(int cmd)
    {       
        // Reply 1 runs the pending action, and reply 2 clears it.
        switch (cmd)
        {            
            case 1:
                switch (this.currentLoadingCmd)
                {
                    case 1:
                        currentLoadingCmd = 0;
                        // The three PVP requests go out together. Web reply type 4 then hides the
                        // cover and fills the battle panel from DataStore.pvpRankList.
                        webAPI.requestReadPvpResult();
                        webAPI.requestPvpMyPoint();
                        webAPI.requestPvpRankList();
                        break;
                    case 2:
                        currentLoadingCmd = 0;
                        // The data is stageId and percent joined by a comma; for stage 12 at 80
                        // percent it is "12,80".
                        webAPI.requestSendMessage(currentChallengeTarget, Constants.WEB_MSG_CMD_START_CHALLENGE,

                        this.currentStageId.ToString() + "," + DataStore.currentChallengePercent.ToString()
                        );
                        break;
                    case 3:
                        // Cases 3 to 5 leave this scene, so they don't reset currentLoadingCmd.
                        Application.LoadLevel(Constants.GAME_SCENE_HOME);
                        break;
                    case 4:
                        Application.LoadLevel(4);
                        break;
                    case 5:
                        Application.LoadLevel(3);
                        break;
                    case 6:
                        currentLoadingCmd = 0;
                        webAPI.requestRadeonCode(currentRadeonCode);
                        break;
                }
                break;
            case 2:
                // Only the first cover, marked -1 by web reply 1, unlocks the map here. For later
                // covers this reply just resets the pending action.
                if (this.currentLoadingCmd == -1)
                {
                    this.status = 0;
                    this.subStatus = 0;

                    this.uiLoading.enabled = false;
                }
                currentLoadingCmd = 0;
                break;
        }
    }

    // ============== System Message Response ==================
    void onSystemMessageResponse(int cmd, int param)
    {
        // Acts only while a box is flagged as shown.
        if (uiActionDirector.bIsAction || (!this.bIsSystemMessage))                      return;        

        switch (cmd)
        {
            case 0:
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                uiActionDirector.action_SlideOut(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
                
                this.uiSystemMessage.enabled = false;
                this.bIsSystemMessage = false;

                // If the loading cover is still up under the box, for instance after an error
                // reply during a request, it starts hiding too.
                if (this.uiLoading.bIsLoadingShow())
                {
                    this.uiLoading.enabled = true;
                    this.uiLoading.actionHide();
                }
                break;
        }
    }

    // ============== Ask Message Response ==================
    void onAskMessageResponse(int cmd, int param)
    {
        if (uiActionDirector.bIsAction || (!this.bIsSystemMessage))                      return;
        // The flag is cleared before the switch. Branches that show a follow-up box, as the gold
        // purchase does, set it again.
        this.bIsSystemMessage = false;
        
        switch (cmd)
        {
            case 0:
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                uiActionDirector.action_SlideOut(4, uiAskMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
                
                this.uiAskMessage.enabled = false;
                // The quit question can come over an open sub panel, which stays open.
                if (this.currentAskCmd != 4)    this.subStatus = 0;
                break;                                
            // Yes: the branch is chosen by the question's purpose in currentAskCmd.
            case 3:
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                uiActionDirector.action_SlideOut(4, uiAskMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");

                this.uiAskMessage.enabled = false;

                switch (this.currentAskCmd)
                {
                    case 1:
                        this.currentLoadingCmd = 3;
                        uiLoading.enabled = true;
                        uiLoading.actionShow();
                        break;
                    case 2:
                        // Ending the adventure hands input to the result panel (status 7) and
                        // keeps the run's distance. It raises the best distance if beaten, and
                        // resets and saves advCount and currentDistance. Example: current 8200 and
                        // best 6000 become best 8200 and current 0.
                        this.status = 7;
                        uiActionDirector.action_SlideOut(2, uiManagerAdvantage.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
                        this.uiManagerAdvantage.enabled = false;

                        uiActionDirector.action_SlideIn(4, uiManagerAdvantageResult.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
                        this.uiManagerAdvantageResult.enabled = true;
                        uiManagerAdvantageResult.resetData();
                        StartCoroutine(uiManagerAdvantageResult.setData());

                        // Read before the reset below, which sets currentDistance to 0.
                        this.currentAdvDistance = DataStore.userCollectCatData.currentDistance;

                        if (DataStore.userCollectCatData.currentDistance > DataStore.userCollectCatData.bestDistance)
                            DataStore.userCollectCatData.bestDistance = DataStore.userCollectCatData.currentDistance;

                        DataStore.userCollectCatData.advCount = 0;
                        DataStore.userCollectCatData.currentDistance = 0;
                        DataStore.userCollectCatData.SaveData();

                        break;

                    case 3:
                        // The market price is read as a float and compared with gold. Too little
                        // gold shows a box and returns, leaving bIsSystemMessage set for that box.
                        MarketDictData data = DataStore.getMarketDataByMarketId(this.currentBuyItemId);
                        float price = Convert.ToSingle(data.price);
                        int   quantity = DataStore.getMarketDataByMarketId(this.currentBuyItemId).quantity;
                        

                        if (DataStore.userProfileData.gold < price)
                        {
                            this.uiSystemMessage.enabled = true;
                            uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
                            this.uiSystemMessage.setText("快去賺些喵幣吧");
                            this.bIsSystemMessage = true;
                            return;
                        }
                        else
                        {
                            // Two market ids add energy instead of an item. 60101 adds 3 and moves
                            // fullTime 900 seconds earlier; 60102 adds 10 and moves it 3000
                            // seconds earlier.
                            if (this.currentBuyItemId != 60101       &&
                                this.currentBuyItemId != 60102)
                            {
                                // Other items go into the backpack with the market entry's
                                // quantity. The new gold is the float result cast to int, so gold
                                // 100 with price 29.5 gives 70.
                                DataStore.updateBackpackItemNumber_Increase(data.itemId, quantity);
                                DataStore.userProfileData.gold = (int)(DataStore.userProfileData.gold - price);
                                DataStore.userProfileData.SaveData();
                                DataStore.userBackpackData.SaveData();

                                uiManagerMarket.setGoldNumber();
                            } else
                            {
                                if (this.currentBuyItemId == 60101)
                                {
                                    DataStore.userProfileData.energy = DataStore.userProfileData.energy + 3;
                                    DataStore.userProfileData.fullTime = DataStore.userProfileData.fullTime - (3 * 300);
                                }
                                if (this.currentBuyItemId == 60102)
                                {
                                    DataStore.userProfileData.energy = DataStore.userProfileData.energy + 10;
                                    DataStore.userProfileData.fullTime = DataStore.userProfileData.fullTime - (10 * 300);
                                }
                                DataStore.userProfileData.gold = (int)(DataStore.userProfileData.gold - price);
                                DataStore.userProfileData.SaveData();                                
                            }

                            // The success box follows; the top bar and market are refreshed so
                            // they show the new gold.
                            this.uiSystemMessage.enabled = true;
                            uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
                            this.uiSystemMessage.setText("購買成功");
                            this.bIsSystemMessage = true;

                            this.uiManagerUpper.setData();
                            this.uiManagerMarket.setGoldNumber();
                            this.uiManagerMarket.updateData();
                        }                        
                        break;

                    case 4:
                        // Application.Quit does nothing in the Unity editor.
                        Application.Quit();
                        break;
                }
                break;
        }

    }

    // ============== Upper Response ==================
    void onUpperResponse(int cmd)
    {
        // The top bar works only on the bare map and never during the tutorial.
        if (uiActionDirector.bIsAction || bIsSystemMessage || status != 0 || subStatus != 0)              return;
        if (DataStore.userProfileData.newbieStep >= 0)                                                                                                            return;

        switch (cmd)
        {
            case 1:
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                this.status = 1;
                uiActionDirector.action_SlideIn(1, uiManagerSetup.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
                this.uiManagerSetup.enabled = true;
                break;
            // Opens the market on sheet 2 and asks the server for the gold balance. The market's
            // own data request (cmd 1) loads the sheet.
            case 2:
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                this.status = 3;
                this.uiManagerMarket.enabled = true;
                uiManagerMarket.actionShow();
                currentMarketSheet = 2;                
                webAPI.requestMyOwnGold();
                break;
        }
    }

    // ============== Botton Response ==================
    void onBottonResponse(int cmd)
    {
        // Same guard as the top bar: bare map only, and no tutorial.
        if (uiActionDirector.bIsAction || bIsSystemMessage || status != 0 || subStatus != 0)              return;
        if (DataStore.userProfileData.newbieStep >= 0)                                                                                                            return;

        switch (cmd)
        {
            // Pending action 4 loads scene 4 once the cover is up.
            case 1:
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);

                this.currentLoadingCmd = 4;
                uiLoading.enabled = true;
                uiLoading.actionShow();
                break;
            case 2:
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                this.status = 7;
                uiActionDirector.action_SlideIn(4, uiManagerCollection.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
                this.uiManagerCollection.enabled = true;
                break;
            // Same market as the top bar, but on sheet 0.
            case 3:
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                this.status = 3;
                this.uiManagerMarket.enabled = true;
                uiManagerMarket.actionShow();
                currentMarketSheet = 0;
                webAPI.requestMyOwnGold();
                break;
            case 4:
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                this.status = 2;
                this.uiManagerMessage.enabled = true;
                uiManagerMessage.actionShow();
                break;
            // The gift panel needs a Facebook id. Without one a box is shown and status stays 0;
            // with one, the panel is only enabled when it asks for data (gift cmd 1).
            case 5:
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);

                if (DataStore.userProfileData.fbId == string.Empty || DataStore.userProfileData.fbId == null)
                {
                    this.uiSystemMessage.enabled = true;
                    uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
                    this.uiSystemMessage.setText("此功能需與Facebook連結");
                    this.bIsSystemMessage = true;
                }
                else
                {
                    this.status = 6;
                    uiManagerGift.actionShow();
                }
                break;
        }
    }

    // ============== Center Response ==================
    void onCenterResponse(int cmd, int param)
    {
        // Also called directly from waitLoadingThenResumeAdvantage, so the same guards hold there.
        if (uiActionDirector.bIsAction || bIsSystemMessage || status != 0 || subStatus != 0)              return;

        switch (cmd)
        {
            case 1:
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);

                // Newbie Process Start!
                if (DataStore.userProfileData.newbieStep >= 0 && DataStore.userProfileData.newbieStep != 14)      return;
                // At step 14 the step moves to 15 and the overlay is hidden for one second while
                // the adventure panel slides in. The step is not saved here.
                if (DataStore.userProfileData.newbieStep == 14)
                {
                    this.uiManagerNewbie.enabled = false;
                    StartCoroutine(waitAndEnabledNewbie(1));
                    DataStore.userProfileData.newbieStep = DataStore.userProfileData.newbieStep + 1;
                    ui_Newbie.setData();
                }
                // Newbie Process End!

                this.status = 5;
                uiActionDirector.action_SlideIn(1, uiManagerAdvantage.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
                this.uiManagerAdvantage.enabled = true;

                // Set before the stage load is started, so onResourcesLoaded can fill the panel.
                DataStore.cbFunc = onResourcesLoaded;

                // Stage index is the distance divided by 500, capped in two bands. Examples: 12345
                // gives index 24 and stage 24, 16000 gives 32 and stage 30, and 20000 or more
                // gives stage 31.
                int index = DataStore.userCollectCatData.currentDistance / 500;
                
                if (index >= 40)    DataStore.loadStageData(31);
                else if (index >= 30)	DataStore.loadStageData(30);
                else                DataStore.loadStageData(index);
                break;
            // A friend battle needs a Facebook id. The panel opens under the loading cover with
            // pending action 1, and bIsDataSet stays false until the rank list reply sets it.
            case 2:
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);

                // Newbie Process Start!
                if (DataStore.userProfileData.newbieStep >= 0)      return;
                // Newbie Process End!
                if (DataStore.userProfileData.fbId == string.Empty || DataStore.userProfileData.fbId == null)
                {
                    this.uiSystemMessage.enabled = true;
                    uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
                    this.uiSystemMessage.setText("此功能需與Facebook連結");
                    this.bIsSystemMessage = true;
                }
                else
                {
                    this.status = 4;
                    this.currentLoadingCmd = 1;
                    uiLoading.enabled = true;
                    uiLoading.actionShow();

                    this.uiManagerBattle.enabled = true;
                    uiActionDirector.action_SlideIn(1, uiManagerBattle.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
                    this.uiManagerBattle.bIsDataSet = false;
                }
                break;
            case 3:
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);

                // During the tutorial this button responds only at step 4, which it moves to 5
                // without saving. Pending action 4 then loads scene 4.
                if (DataStore.userProfileData.newbieStep >= 0 && DataStore.userProfileData.newbieStep != 4)        return;                
                if (DataStore.userProfileData.newbieStep == 4) DataStore.userProfileData.newbieStep = DataStore.userProfileData.newbieStep + 1;

                this.currentLoadingCmd = 4;
                uiLoading.enabled = true;
                uiLoading.actionShow();

                break;
        }
    }

    // ============== Collection Response ==================
    void onCollectionResponse(int cmd, int param)
    {
        // Serves the collection, which shares status 7 with the adventure result panel.
        if (uiActionDirector.bIsAction || bIsSystemMessage || status != 7 || subStatus != 0)       return;

        switch (cmd)
        {
            case 0:
                status = 0;
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                uiActionDirector.action_SlideOut(4, uiManagerCollection.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
                this.uiManagerCollection.enabled = false;
                break;
        }
    }

    // ============== Message Response ==================
    void onMessageResponse(int cmd, UnityScript.Lang.Array param)
    {
        // Acts only with the message panel open.
        if (uiActionDirector.bIsAction || bIsSystemMessage || status != 2 || subStatus != 0)        return;

        switch (cmd)
        {
            // Closing saves the message list. The panel reports cmd 2 when status is to return to
            // 0.
            case 0:
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                uiManagerMessage.actionHide();
                DataStore.userMessageData.SaveData();
                break;
            case 1:

                // itemIndex is the entry's position in the full userMessageList, counting skipped
                // entries. Example: a challenge result at 0 and a gift with check 2 at 1 gives one
                // list item with itemIndex 1.
                int index = 0;
                UnityScript.Lang.Array dataArray = new UnityScript.Lang.Array();
                foreach (UserMessageUnit item in DataStore.userMessageData.userMessageList)
                {
                    if (item.type ==  Constants.WEB_MSG_CMD_SEND_ENERGY ||
                        item.type ==  Constants.WEB_MSG_CMD_ASK_ENERGY  ||
                        item.type ==  Constants.WEB_MSG_CMD_SEND_GIFT)
                    {
                        if (item.check == 2)
                        {
                            UserMessageUnit entryData = item as UserMessageUnit;

                            MessageListItemData data = new MessageListItemData();
                            data.itemIndex = index;
                            data.senderName = DataStore.getFriendNameByFBID(entryData.sender);
                            data.senderImage = entryData.sender;
                            data.iconType = entryData.type;
                            dataArray.push(data);
                        }                        
                    }
                    index++;
                }
                this.uiManagerMessage.setData(dataArray);
                break;
            case 2:
                this.status = 0;
                this.uiManagerMessage.enabled = false;
                break;
            // Settles the queued messages through processMessage.
            case 3:
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                processMessage();
                break;
        }
    }

    // ============== Market Response ==================
    void onMarketResponse(int cmd, int param)
    {
        // Acts only with the market open and no redeem panel over it.
        if (uiActionDirector.bIsAction || bIsSystemMessage || status != 3 || subStatus != 0)          return;

        switch (cmd)
        {
            case 0:
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                uiManagerMarket.actionHide();
                break;
            case 1:
                // Loads the sheet chosen by whichever bar button opened the market.
                uiManagerMarket.setData(DataStore.getMarketListDataByType(this.currentMarketSheet));
                uiManagerMarket.currentSheet = this.currentMarketSheet;
                break;
            case 2:
                this.status = 0;
                this.uiManagerMarket.enabled = false;
                break;
            case 3:

                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                MarketDictData marketData = DataStore.getMarketDataByMarketId(param);                
                float price = Convert.ToSingle(marketData.price);

                // priceType 2 goes to a real-money purchase; every other type is paid with gold.
                if (marketData.priceType == 2)
                {
                    // MakeItem Buy                    
                    currentBuyGoldId = param;

                    // Handlers are removed before being added, so repeated buys keep one
                    // subscription each. Removing a handler that isn't attached does nothing.
                    Unibiller.onBillerReady      -= onInitialised;
                    Unibiller.onPurchaseFailed   -= onBuyFail;
                    Unibiller.onPurchaseComplete -= onBuyComplete;

                    Unibiller.onBillerReady      += onInitialised;
                    Unibiller.onPurchaseFailed   += onBuyFail;
                    Unibiller.onPurchaseComplete += onBuyComplete;

                    // onInitialised then starts the store purchase for currentBuyGoldId.
                    Unibiller.Initialise();

                    break;
                }
                else
                {
                    
                    // An item of type 4 already in the backpack can't be bought twice. Other items
                    // ask for confirmation with currentAskCmd 3, and the gold is taken in
                    // onAskMessageResponse.
                    if (marketData.itemType == 4 &&
                        DataStore.checkBackpackHasItemId(marketData.itemId) == true)
                    {
                        this.uiSystemMessage.enabled = true;
                        uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
                        this.uiSystemMessage.setText("已擁有此背景");
                        this.bIsSystemMessage = true;
                    }
                    else
                    {
                        currentBuyItemId = param;
                        currentAskCmd = 3;
                        this.uiAskMessage.enabled = true;
                        uiAskMessage.setText("是否花費" + price + "喵幣\n購買" + marketData.marketName + "?");
                        uiActionDirector.action_SlideIn(4, uiAskMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
                        this.bIsSystemMessage = true;
                    }
                    break;
                }                
            // The redeem panel opens as subStatus 1 over the market.
            case 4:
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                subStatus = 1;
                this.uiManagerRadeonCode.enabled = true;
                uiActionDirector.action_SlideIn(1, uiManagerRadeonCode.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
                break;
        }
    }

    // ============== Gift Response ==================
    void onGiftResponse(int cmd, int param)
    {
        // Acts only with the gift panel open and no friend list over it.
        if (uiActionDirector.bIsAction || bIsSystemMessage || status != 6 || subStatus != 0)          return;

        switch (cmd)
        {
            case 0:
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                uiManagerGift.actionHide();
                break;
            case 1:
                // The gift panel is enabled when it asks for its data, not when the bottom bar
                // opens it.
                this.uiManagerGift.setData(DataStore.giftDictListData);

                this.uiManagerGift.enabled = true;
                break;
            case 2:
                this.status = 0;
                this.uiManagerGift.enabled = false;
                break;
            case 3:

                soundMaster.playSound(Constants.SOUND_CODE_CLICK);

                // Picks entry param of giftDictListData and opens the friend list as subStatus 1
                // with list type 2.
                this.currentFriendListType = 2;
                subStatus = 1;

                GiftDictData giftData = DataStore.giftDictListData[param] as GiftDictData;
                currentGiftId           = giftData.giftId;
                currentGiftQuantity     = giftData.quantity;
                this.uiManagerFriendList.enabled = true;                
                uiManagerFriendList.actionShow();

                break;
        }
    }

    // ============== Battle Response ==================
    void onBattleResponse(int cmd, string param, int stageId, int stagePercent)
    {
        // Acts only with the battle panel open.
        if (uiActionDirector.bIsAction || bIsSystemMessage || status != 4 || subStatus != 0)          return;

        switch (cmd)
        {
            case 0:
                status = 0;
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                uiActionDirector.action_SlideOut(2, uiManagerBattle.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
                this.uiManagerBattle.enabled = false;
                break;
            // Stores the target, stage and percent and loads the stage. Pending action 2 sends the
            // start message once the cover is up.
            case 3:
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                DataStore.currentGameMode = Constants.GAME_MODE_CHALLENGE;
                currentChallengeTarget = param;
                this.currentStageId = stageId;
                DataStore.currentChallengePercent = stagePercent;
                DataStore.currentChallengeTargetName = DataStore.getFriendNameByFBID(param);                
                DataStore.loadStageData(currentStageId);
                currentLoadingCmd = 2;
                this.uiLoading.enabled = true;
                uiLoading.actionShow();
                break;
            case 4:
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                DataStore.currentGameMode = Constants.GAME_MODE_CHALLENGE;
                currentChallengeTarget = param;
                this.currentStageId = stageId;
                DataStore.currentChallengePercent = stagePercent;
                DataStore.currentChallengeTargetName = DataStore.getFriendNameByFBID(param);
                DataStore.loadStageData(currentStageId);

                // Queues a challenge-result entry with data "0" and check 0 and saves it. Pending
                // action 5 then loads scene 3. processMessage later sends such entries with
                // requestWritePvpResult.
                UserMessageUnit sendMessage = new UserMessageUnit();
                sendMessage.sender  = param;
                sendMessage.type    = Constants.WEB_MSG_CMD_CHALLENGE_RESULT;
                sendMessage.data    = "0";
                sendMessage.pvp     = DataStore.currentChallengePvpId;
                sendMessage.check   = 0;
                DataStore.userMessageData.userMessageList.Add(sendMessage);
                DataStore.userMessageData.SaveData();

                currentLoadingCmd = 5;
                this.uiLoading.enabled = true;
                uiLoading.actionShow();
                break;
            case 5:
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                this.uiSystemMessage.enabled = true;
                uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
                this.uiSystemMessage.setText("一天只能對好友發動一次挑戰");
                this.bIsSystemMessage = true;
                break;
        }
    }

    // ============== No Enough Life Response ==================
    void onNoEnoughLifeResponse(int cmd, int param)
    {
        // Acts only with the low-energy panel (subStatus 1) over the adventure.
        if (uiActionDirector.bIsAction || bIsSystemMessage || status != 5 || subStatus != 1)        return;

        switch (cmd)
        {
            case 0:
                subStatus = 0;
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                uiActionDirector.action_SlideOut(4, uiManagerNoEnoughLife.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
                this.uiManagerNoEnoughLife.enabled = false;
                break;
            case 3:
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);

                // The friend list opens as subStatus 2 with list type 1, and only if a Facebook id
                // is set.
                if (DataStore.userProfileData.fbId != string.Empty && DataStore.userProfileData.fbId != null)
                {
                    this.currentFriendListType = 1;
                    subStatus = 2;
                    this.uiManagerFriendList.enabled = true;
                    uiManagerFriendList.actionShow();
                }
                else
                {
                    this.uiSystemMessage.enabled = true;
                    uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
                    this.uiSystemMessage.setText("此功能需與Facebook連結");
                    this.bIsSystemMessage = true;
                }
                break;
        }
    }

    // ============== Friend Response ==================
    void onFriendListResponse(int cmd, string param)
    {
        // Serves two contexts told apart by status and subStatus. Any other pair ignores the call.
        if (uiActionDirector.bIsAction || bIsSystemMessage)         return;

        if (status == 5 && subStatus == 2)
        {
            switch (cmd)
            {
                case 0:
                    soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                    uiManagerFriendList.actionHide();
                    break;
                case 1:
                    uiManagerFriendList.setData(this.currentFriendListType, 0, 0);
                    break;
                case 2:
                    // Back to the low-energy panel (subStatus 1). processMessage then settles the
                    // message queue.
                    subStatus = 1;
                    this.uiManagerFriendList.enabled = false;
                    processMessage();
                    break;
            }
        }
        else if (status == 6 && subStatus == 1)
        {
            switch (cmd)
            {
                case 0:
                    soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                    uiManagerFriendList.actionHide();
                    break;
                case 1:
                    uiManagerFriendList.setData(this.currentFriendListType, this.currentGiftId, currentGiftQuantity);
                    break;
                case 2:
                    // Back to the gift panel (subStatus 0), then the queue is settled the same
                    // way.
                    subStatus = 0;
                    this.uiManagerFriendList.enabled = false;
                    processMessage();
                    break;
            }
        }
    }

    // ============== Advantage Response ==================
    void onAdvantageResponse(int cmd, int param)
    {
        // Acts only with the adventure open and nothing over it.
        if (uiActionDirector.bIsAction || bIsSystemMessage || status != 5 || subStatus != 0)        return;

        switch (cmd)
        {
            case 0:
                // The adventure can't be closed during the tutorial.
                if (DataStore.userProfileData.newbieStep >= 0)      return;

                status = 0;
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                uiActionDirector.action_SlideOut(2, uiManagerAdvantage.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
                this.uiManagerAdvantage.enabled = false;
                break;
            case 1:
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);

                // During the tutorial only steps 16 and 18 may play.
                if (DataStore.userProfileData.newbieStep >= 0 && DataStore.userProfileData.newbieStep != 16 && DataStore.userProfileData.newbieStep != 18)     return;
                if (DataStore.userProfileData.energy <= 0)
                {
                    this.uiSystemMessage.enabled = true;
                    uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
                    this.uiSystemMessage.setText("能量不足");
                    this.bIsSystemMessage = true;
                }
                else
                {
                    // fullTime is in Unix seconds. At exactly 20 energy the clock starts at now
                    // plus 300. Below 20, each play adds 300 to fullTime; above 20 it is left
                    // alone. Example: energy 20 at time T gives fullTime T+300 and energy 19, and
                    // the next play gives T+600 and 18.
                    if (DataStore.userProfileData.energy == 20)
                    {
                        DateTime epochStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                        double timestamp = (System.DateTime.UtcNow - epochStart).TotalSeconds;

                        DataStore.userProfileData.fullTime = timestamp + 300;
                    }
                    else if (DataStore.userProfileData.energy < 20)
                    {
                        DataStore.userProfileData.fullTime = DataStore.userProfileData.fullTime + 300;
                    }
                    DataStore.userProfileData.energy = DataStore.userProfileData.energy - 1;

                    DataStore.userProfileData.SaveData();

                    this.uiManagerAdvantage.playAdvantage();
                }
                break;
            case 2:
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                if (DataStore.userProfileData.newbieStep >= 0)      return;
                // A yes to this question takes the ending branch (currentAskCmd 2) in
                // onAskMessageResponse.
                this.currentAskCmd = 2;
                this.uiAskMessage.enabled = true;
                uiAskMessage.setText("您確定要中斷探索嗎?");
                uiActionDirector.action_SlideIn(4, uiAskMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
                this.bIsSystemMessage = true;
                break;

            case 3:
                // Cases 3 and 4 both use pending action 5 (scene 3) and differ only in game mode.
                DataStore.currentGameMode = Constants.GAME_MODE_NORMAL;
                currentLoadingCmd = 5;
                this.uiLoading.enabled = true;
                uiLoading.actionShow();
                break;
            case 4:
                DataStore.currentGameMode = Constants.GAME_MODE_BOSS;
                currentLoadingCmd = 5;
                this.uiLoading.enabled = true;
                uiLoading.actionShow();
                // At step 19, stage 99 is loaded after the cover starts showing, in place of the
                // stage already loaded.
                if (DataStore.userProfileData.newbieStep == 19)
                {
                    Debug.Log("Newbie Level");
                    DataStore.loadStageData(99);
                }
                break;

            case 5:
                this.uiManagerUpper.setData();
                // At step 16 the step becomes 17 at once and the overlay redraws two seconds
                // later. At step 18 the step becomes 19 and is saved; case 4 reads it to load
                // stage 99.
                if (DataStore.userProfileData.newbieStep == 16)
                {
                    StartCoroutine(waitAndContinueNewbie(2));
                }
                if (DataStore.userProfileData.newbieStep == 18)
                {
                    DataStore.userProfileData.newbieStep = 19;
                    DataStore.userProfileData.SaveData();
                }
                break;
        }
    }

    // ============== Radeon Code Response ==================
    void onRadeonCodeResponse(int cmd, string param)
    {
        // Acts only with the redeem panel over the market.
        if (uiActionDirector.bIsAction || bIsSystemMessage || status != 3 || subStatus != 1)        return;

        switch (cmd)
        {
            case 0:
                subStatus = 0;
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                uiActionDirector.action_SlideOut(2, uiManagerRadeonCode.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
                this.uiManagerRadeonCode.enabled = false;
                break;
            case 1:
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                // The code goes out through pending action 6 once the cover is up, and a success
                // reply comes back as web type 7.
                currentRadeonCode = param;
                currentLoadingCmd = 6;
                this.uiLoading.enabled = true;
                uiLoading.actionShow();
                break;
        }
    }

    // ============== Advantage Result Response ==================
    void onAdvantageResultResponse(int cmd)
    {
        // Acts only with the result panel up. It shares status 7 with the collection.
        if (uiActionDirector.bIsAction || bIsSystemMessage || status != 7 || subStatus != 0)          return;

        switch (cmd)
        {
            case 0:
                this.status = 0;
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                uiActionDirector.action_SlideOut(4, uiManagerAdvantageResult.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
                this.uiManagerAdvantageResult.enabled = false;
                break;
            case 1:
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                // Sharing needs a Facebook id. The post's outcome arrives in onFacebookResponse,
                // which hides the cover shown here.
                if (DataStore.userProfileData.fbId == string.Empty || DataStore.userProfileData.fbId == null)
                {
                    this.uiSystemMessage.enabled = true;
                    uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
                    this.uiSystemMessage.setText("此功能需與Facebook連結");
                    this.bIsSystemMessage = true;
                }
                else
                {
                    FacebookManager.cbFunc = onFacebookResponse;
                    FacebookManager.fbFeed_AdvFinish(this.currentAdvDistance);

                    this.uiLoading.enabled = true;
                    uiLoading.actionShow();
                }                
                break;
        }
    }

    // ============== Setup FAQ Response ==================
    void onSetupFAQResponse(int cmd)
    {
        // Acts only with the FAQ (subStatus 2) over setup.
        if (uiActionDirector.bIsAction || bIsSystemMessage || status != 1 || subStatus != 2)                return;

        switch (cmd)
        {
            case 0:
                subStatus = 0;
                soundMaster.playSound(Constants.SOUND_CODE_CLICK);
                uiActionDirector.action_SlideOut(2, uiManagerSetupFAQ.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
                this.uiManagerSetupFAQ.enabled = false;
                break;
        }
    }

    // ============== Newbie Response ==================
    void onNewbieResponse(int cmd)
    {
        // Each overlay click moves the step up by one, with no status guard. The step is not saved
        // here.
        soundMaster.playSound(Constants.SOUND_CODE_CLICK);
        if (DataStore.userProfileData.newbieStep >= 0)
        {
            DataStore.userProfileData.newbieStep = DataStore.userProfileData.newbieStep + 1;
            ui_Newbie.setData();
        } 
    }

    /// <summary>
    /// The step is raised before the wait, so handlers checking the old step stop matching at once.
    /// The overlay redraws only after sec seconds.
    /// </summary>
    IEnumerator waitAndContinueNewbie(int sec)
    {
        DataStore.userProfileData.newbieStep = DataStore.userProfileData.newbieStep + 1;
        yield return new WaitForSeconds(sec);
        ui_Newbie.setData();
    }

    IEnumerator waitAndEnabledNewbie(int sec)
    {
        // Used at step 14 so the overlay reappears sec seconds after the adventure panel starts
        // sliding in.
        yield return new WaitForSeconds(sec);
        this.uiManagerNewbie.enabled = true;
    }
    // ============== Web Response ==================

    void onWebResponse(int type, string param)
    {
        // type 0 with non-empty text shows an error box; empty text is ignored. Neither case hides
        // the loading cover.
        switch (type)
        {
            case 0:
                if (param == string.Empty)                      break;
                this.uiSystemMessage.enabled = true;
                uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
                this.uiSystemMessage.setText("異常錯誤");
                this.bIsSystemMessage = true;
                break;
            case 1:
                // Retrieve Button Icon                
                uiManagerBotton.setMessageNumber(DataStore.getBannerMessageNumber());

                // -1 marks this hide as the one that lets onLoadingResponse unlock the map.
                this.currentLoadingCmd = -1;
                this.uiLoading.enabled = true;
                uiLoading.actionHide();
                break;
            case 2:
                this.uiManagerUpper.setData();
                break;
            case 3:
                break;
            case 4:
                // The rank list ends the PVP loading started by pending action 1. The cover hides
                // and bIsDataSet becomes true.
                currentLoadingCmd = 0;
                this.uiLoading.enabled = true;
                uiLoading.actionHide();

                this.uiManagerBattle.setData(DataStore.pvpRankList, 1);
                this.uiManagerBattle.bIsDataSet = true;
                break;
            case 5:                
                this.uiManagerBattle.setMyData();
                break;
            case 6:
                break;
            // Redeem-code success. The cover is left for the system box's close to hide.
            case 7:
                this.uiSystemMessage.enabled = true;
                uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
                this.uiSystemMessage.setText("兌換成功");
                this.bIsSystemMessage = true;
                break;
            case 8:
                // Loads scene 3 directly, without the loading cover.
                Application.LoadLevel(3);
                break;
        }
    }

    // ============== Facebook Response ==================

    void onFacebookResponse(int cmd, string param)
    {
        // Both outcomes hide the cover shown by the share button. Only cmd 1 counts as success.
        switch (cmd)
        {
            case 1:
                this.uiSystemMessage.enabled = true;
                uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
                this.uiSystemMessage.setText("分享成功");
                this.bIsSystemMessage = true;
                this.uiLoading.enabled = true;
                uiLoading.actionHide();
                break;
            default:
                this.uiSystemMessage.enabled = true;
                uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
                this.uiSystemMessage.setText("異常錯誤");
                this.bIsSystemMessage = true;
                this.uiLoading.enabled = true;
                uiLoading.actionHide();
                break;
        }
    }
    // ============== Process All Messages ==================
    void processMessage()
    {
        Debug.Log("START PROCESS MESSAGE");
        // Walks the queue once, removing entries as it goes. Each removal is followed by i--, so
        // the entry that shifts into slot i is not skipped.
        for (int i = 0; i < DataStore.userMessageData.userMessageList.Count; i++)
        { 
            UserMessageUnit item = DataStore.userMessageData.userMessageList[i] as UserMessageUnit;
            if (item.type != Constants.WEB_MSG_CMD_CHALLENGE_RESULT)
            {
                // Received gifts (check 3) are applied. data is "giftId,quantity", so "12,5" gives
                // gift 12 and quantity 5.
                if (item.check == 3)
                {
                    if (item.type == Constants.WEB_MSG_CMD_SEND_GIFT)
                    {
                        string receiveDatas = item.data;

                        if (receiveDatas.IndexOf(",") != -1)
                        {
                            int receiveGiftId = System.Int32.Parse(receiveDatas.Substring(0, receiveDatas.IndexOf(",")));
                            receiveDatas = receiveDatas.Substring(receiveDatas.IndexOf(",") + 1);
                            int receiveQuantity = System.Int32.Parse(receiveDatas);

                            Debug.Log("Received giftId = " + receiveGiftId + ", quantity = " + receiveQuantity);

                            int receiveItemId = DataStore.getItemIdByGiftID(receiveGiftId);

                            Debug.Log("Received itemId = " + receiveItemId);

                            // Gift 70001 adds one energy, capped at 99, and moves fullTime 300
                            // seconds earlier. Other gifts need a known item id and a positive
                            // quantity.
                            if (receiveGiftId == 70001)
                            {
                                DataStore.userProfileData.energy = DataStore.userProfileData.energy + 1;
                                if (DataStore.userProfileData.energy >= 99) DataStore.userProfileData.energy = 99;
                                DataStore.userProfileData.fullTime = DataStore.userProfileData.fullTime - 300;

                                DataStore.userProfileData.SaveData();
                            }
                            else if (receiveItemId != -1 && receiveQuantity > 0)
                            {
                                DataStore.updateBackpackItemNumber_Increase(receiveItemId, receiveQuantity);
                                DataStore.userBackpackData.SaveData();
                            }
                        }

                        // Every check-3 gift is removed, even when data had no comma and nothing
                        // was granted.
                        DataStore.userMessageData.userMessageList.RemoveAt(i);
                        i--;
                    }
                }
            }

            // Still reads item, the entry handled above. A removed check-3 entry can't have check
            // 1, so it is not removed twice.
            if (item.type != Constants.WEB_MSG_CMD_CHALLENGE_RESULT)
            {
                if (item.check == 1)
                {
                    if (item.type == Constants.WEB_MSG_CMD_SEND_GIFT)
                    {
                        // Outgoing gifts (check 1) are sent to the id in their sender field and
                        // then removed.
                        webAPI.requestSendMessage(item.sender, Constants.WEB_MSG_CMD_SEND_GIFT, item.data);
                        DataStore.userMessageData.userMessageList.RemoveAt(i);
                        i--;
                    }
                }
            }
            if (item.type == Constants.WEB_MSG_CMD_CHALLENGE_RESULT)
            {
                // Every challenge result, whatever its check, is written to the server and
                // removed. Its data must parse as an integer.
                webAPI.requestWritePvpResult(item.pvp, System.Int32.Parse(item.data), item.check);
                DataStore.userMessageData.userMessageList.RemoveAt(i);
                i--;
            }
        }
        // Saved once, after the whole queue is processed.
        DataStore.userMessageData.SaveData();
    }

    // ============== IAP Events ==================

    void onInitialised(UnibillState result)
    {
        // A critical error shows the first error. Otherwise the market id is mapped to a store
        // product, and an id outside the five starts no purchase.
        if (result == UnibillState.CRITICAL_ERROR)
        {
            this.uiSystemMessage.enabled = true;
            uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
            this.uiSystemMessage.setText("IAP ERROR:" + Unibiller.Errors[0]);
            this.bIsSystemMessage = true;
        }
        else
        {
            Debug.Log(result);
            switch (currentBuyGoldId)
            {
                case 60001:
                    Unibiller.initiatePurchase("catgold_30");
                    break;
                case 60002:
                    Unibiller.initiatePurchase("catgold_200");
                    break;
                case 60003:
                    Unibiller.initiatePurchase("catgold_450");
                    break;
                case 60004:
                    Unibiller.initiatePurchase("catgold_1300");
                    break;
                case 60005:
                    Unibiller.initiatePurchase("catgold_3000");
                    break;
            }
        }
    }
    void onBuyComplete(PurchasableItem item)
    {
        Debug.Log("Complete : id = " + item.Id);

        // Gold comes from the product id the store returns, not from currentBuyGoldId.
        int purchasedGoldId = getGoldIdByPurchasableId(item.Id);

        switch(purchasedGoldId)
        {
            case 60001:
                DataStore.userProfileData.gold += 30;
                break;
            case 60002:
                DataStore.userProfileData.gold = DataStore.userProfileData.gold + 200;
                break;
            case 60003:
                DataStore.userProfileData.gold = DataStore.userProfileData.gold + 450;
                break;
            case 60004:
                DataStore.userProfileData.gold = DataStore.userProfileData.gold + 1300;
                break;
            case 60005:
                DataStore.userProfileData.gold = DataStore.userProfileData.gold + 3000;
                break;
        }
        DataStore.userProfileData.SaveData();
        uiManagerMarket.setGoldNumber();

        this.uiSystemMessage.enabled = true;
        uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
        this.uiSystemMessage.setText("購買成功");
        this.bIsSystemMessage = true;

        // Sends the market id as text, for example "60003" for catgold_450.
        webAPI.requestPayRecord(purchasedGoldId.ToString());
    }

    /// <summary>
    /// Reverse of the mapping in onInitialised. Unknown ids give -1, which adds no gold in
    /// onBuyComplete.
    /// </summary>
    private static int getGoldIdByPurchasableId(string purchasableId)
    {
        switch (purchasableId)
        {
            case "catgold_30":      return 60001;
            case "catgold_200":     return 60002;
            case "catgold_450":     return 60003;
            case "catgold_1300":    return 60004;
            case "catgold_3000":    return 60005;
            default:                return -1;
        }
    }

    /// <summary>
    /// Only shows a box; no gold or state changes.
    /// </summary>
    void onBuyFail(PurchasableItem item)
    {
        this.uiSystemMessage.enabled = true;
        uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
        this.uiSystemMessage.setText("購買失敗");
        this.bIsSystemMessage = true;
    }

    // ============== Update ==================

    public void Update()
    {
        // For Back Button: not while another message or question is shown
        if (Input.GetKeyDown(KeyCode.Escape) && !this.bIsSystemMessage)
        {
            // currentAskCmd 4 keeps subStatus when the answer is no and calls Application.Quit on
            // yes. No status check is made, so the question can open over any panel.
            this.currentAskCmd = 4;
            this.uiAskMessage.enabled = true;
            uiAskMessage.setText("您確定要離開遊戲嗎?");
            uiActionDirector.action_SlideIn(4, uiAskMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
            this.bIsSystemMessage = true;
        }
    }
}
