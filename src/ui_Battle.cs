/*
 * Drives a battle ranking screen with three sheets: the normal PvP rank list, plus
 * battle-invitation and battle-result panels that slide in over it. init caches scene sprites and
 * hides both panels; setData fills a reusable pool of list rows; Update handles button clicks,
 * vertical drag scrolling and per-frame row visibility. Sliding is done by iTween, whose
 * completion callbacks onModeShowFinish and onModeHideFinish clear the moving status and load the
 * list for the sheet now on screen. Row taps come back through onBattleListItemResponse, which
 * reports to the owner through cbFunc as an array of command, id, stage and percent.
 */
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityScript.Lang;
using UnityEngine;
using UnityFB;
[System.SerializableAttribute()]
public class ui_Battle : MonoBehaviour {
    /// <summary>
    /// Owner callback, invoked with four values: a command (0 close, 3 send challenge, 4 accept
    /// invitation, 5 challenge refused), a sender id, a stage and a percent. Every call is skipped
    /// while it is null.
    /// </summary>
    public ICallable cbFunc;
    public GameObject uiHandler;
    public GameObject uiBattleInvitation;
    public GameObject uiBattleResult;
    public GameObject objectPrefab;
    public GameObject textPrefab;
    /// <summary>
    /// Row GameObjects created so far. Rows are never destroyed; clearData shrinks them to zero
    /// scale and setData reuses them by index, so pool entry i is always row i.
    /// </summary>
    private Array battleItemPool;
    /// <summary>
    /// The rows currently laid out, in list order. Drag scrolling and the visibility pass in Update
    /// work only on this list.
    /// </summary>
    private Array showItemList;
    /// <summary>
    /// The data shown by the current rows, indexed by the row index that ui_BattleUnit passes back
    /// to onBattleListItemResponse.
    /// </summary>
    private Array dataList;
    private OTSprite background;
    private OTSprite btnCloseBattle;
    private OTSprite btnBattleInvitation;
    private OTSprite btnBattleResult;
    private TextMesh textMyName;
    private TextMesh textMyScore;
    private OTSprite iconMyImage;
    private OTSprite iconMyScoreType;
    private OTSprite iconMyRank;
    private OTSprite iconMyRankBG;
    /// <summary>
    /// X positions for panel sliding: the handler's x at init, and one base screen width to its
    /// left and right. Panels slide in from the left and leave to the right.
    /// </summary>
    private float posShow;
    private float posHideStart;
    private float posHideEnd;
    /// <summary>
    /// Set to UI_STATUS_MOVING while a panel is sliding and back to UI_STATUS_STANDBY by the iTween
    /// completion callbacks. Buttons ignore clicks while it is moving.
    /// </summary>
    private int status;
    /// <summary>
    /// Update treats 1 as the rank list, 2 as the invitation panel and 3 as the result panel.
    /// </summary>
    private int currentSheet;
    /// <summary>
    /// Rows are drawn only while their y lies between HIDE_POS_Y_NEG and HIDE_POS_Y. setData
    /// changes the upper bound to fit the sheet.
    /// </summary>
    private float HIDE_POS_Y = 200f;
    private float HIDE_POS_Y_NEG = -325f;
    /// <summary>
    /// y of the first row at layout time and the downward scroll limit. SHOW_POS_Y_NEG is the
    /// upward limit for the last row.
    /// </summary>
    private float SHOW_POS_Y = 110f;
    private float SHOW_POS_Y_NEG = -235f;
    private string OBJECT_NAME_MAIN = "BattleListItem";
    private string OBJECT_NAME_ICON_BACKGROUND = "ICON_BattleItemBackground";
    private string OBJECT_NAME_ICON_IMAGE = "ICON_BattleItemImage";
    private string OBJECT_NAME_ICON_RANK = "ICON_BattleItemRankIcon";
    private string OBJECT_NAME_ICON_RANK_BG = "ICON_BattleItemRankIconBG";
    private string OBJECT_NAME_ICON_POINT = "ICON_BattleItemPointType";
    private string OBJECT_NAME_BTN_ACTION = "BTN_BattleItemAction";
    private string OBJECT_NAME_TEXT_MESSAGE = "TEXT_BattleDescription";
    private string OBJECT_NAME_TEXT_SENDER = "TEXT_BattleName";
    private string OBJECT_NAME_TEXT_TIME = "TEXT_BattleTime";
    private string RES_BATTLE_DIR = "UI/Battle/";
    /// <summary>
    /// Lists with fewer rows than this cannot be scrolled.
    /// </summary>
    private int NO_DRAG_NUM = 4;
    private bool bCanDrag;
    private bool bIsMouseDown;
    /// <summary>
    /// Mouse y at the previous drag step. Each frame's move is measured from it and it is then
    /// reset, so scrolling is incremental.
    /// </summary>
    private int mouseStartY;
    private int mouseDragSensity = 10;
    /// <summary>
    /// Must be set by the owner before any button or sheet switch responds. Nothing in this class
    /// sets it.
    /// </summary>
    public bool bIsDataSet;
    /// <summary>
    /// Must run before Update or setData, because it creates the three arrays and caches the
    /// sprites they use.
    /// </summary>
    public virtual void  init(){
        background = OT.ObjectByName("Background_BattleRankBack") as OTSprite;
        btnCloseBattle = OT.ObjectByName("BTN_CloseBattleRank") as OTSprite;
        btnBattleInvitation = OT.ObjectByName("BTN_SheetBattleInvitation") as OTSprite;
        btnBattleResult = OT.ObjectByName("BTN_SheetBattleResult") as OTSprite;
        textMyName = GameObject.Find("TEXT_PlayerName").GetComponent(typeof(TextMesh)) as TextMesh;
        textMyName.text = "";
        textMyScore = GameObject.Find("TEXT_PlayerTime").GetComponent(typeof(TextMesh)) as TextMesh;
        textMyScore.text = "";
        iconMyImage = OT.ObjectByName("ICON_PlayerItemImage") as OTSprite;
        iconMyRank = OT.ObjectByName("ICON_PlayerItemRankIcon") as OTSprite;
        iconMyRankBG = OT.ObjectByName("ICON_PlayerItemRankIconBG") as OTSprite;
        iconMyScoreType = OT.ObjectByName("ICON_PlayerItemPointType") as OTSprite;
        // The player's rank badges stay hidden until setData finds the player's own row in the
        // rank list.
        iconMyRank.alpha = 0f;
        iconMyRankBG.alpha = 0f;
        iconMyScoreType.alpha = 0f;
        posShow = uiHandler.transform.position.x;
        posHideStart = uiHandler.transform.position.x - Constants.BASE_SCREEN_WIDTH;
        posHideEnd = uiHandler.transform.position.x + Constants.BASE_SCREEN_WIDTH;
        // Both callbacks act only when status already equals UI_STATUS_MOVING, and then they also
        // load list data.
        onModeShowFinish();
        onModeHideFinish();
        // The handler starts one screen width to the left, off screen.
        Vector3 handlerPos = uiHandler.transform.position;
        handlerPos.x = posHideStart;
        uiHandler.transform.position = handlerPos;
        battleItemPool = new Array();
        showItemList = new Array();
        dataList = new Array();
        currentSheet = 1;
        uiBattleInvitation.SetActive(false);
        uiBattleResult.SetActive(false);
    }
    /// <summary>
    /// Empties showItemList and hides every pooled row by scaling it to zero. It also drops each
    /// row's callback, so a hidden row cannot report taps.
    /// </summary>
    private void  clearData(){
        int showCount = showItemList.length;
        for (int i = 0; i < showCount; i += 1) {
            showItemList.pop();
        }
        int poolCount = battleItemPool.length;
        for (int i = 0; i < poolCount; i += 1) {
            GameObject item = battleItemPool[i] as GameObject;
            Vector3 itemScale = item.transform.localScale;
            itemScale.y = 0;
            itemScale.x = 0;
            item.transform.localScale = itemScale;
            (item.GetComponent(typeof(ui_BattleUnit)) as ui_BattleUnit).cbFunc = null;
        }
    }
    /// <summary>
    /// Fills the player's header with the profile name and PvP points. It uses the cached friend
    /// icon when one exists and otherwise downloads it.
    /// </summary>
    public virtual void  setMyData(){
        textMyName.text = DataStore.userProfileData.fbName;
        textMyScore.text = DataStore.userProfileData.pvpPoint + "";
        iconMyScoreType.alpha = 1f;
        Texture2D myIcon = DataStore.getFriendIconByID(DataStore.userProfileData.fbId);
        if (myIcon != null) {
            iconMyImage.image = myIcon;
            iconMyImage.rotation = 0f;
            Vector2 iconSize = iconMyImage.size;
            // The icon is forced to 60 by 60 whatever the texture's size. The same sizing is used
            // after a download.
            iconSize.y = 60;
            iconMyImage.size = iconSize;
            iconSize = iconMyImage.size;
            iconSize.x = 60;
            iconMyImage.size = iconSize;
        }
        else {
            // The download finishes in a later frame, so the icon stays unchanged until
            // loadFBImage succeeds.
            StartCoroutine(loadFBImage(DataStore.userProfileData.fbId));
        }
    }
    /// <summary>
    /// Rebuilds the visible list from data. Rows are created on demand, scaled back to 1, stacked
    /// 110 units apart, given their data and wired to onBattleListItemResponse. For the rank list
    /// it also shows the player's rank badge.
    /// </summary>
    public virtual void  setData(Array data,int type){
        dataList = data;
        GameObject item = null;
        int count = 0;
        clearData();
        // The normal rank list uses a lower top bound and start position than the two panels. A
        // type matching neither keeps the previous values.
        if (type == Constants.RULE_RANK_NORMAL) {
            HIDE_POS_Y = 200f;
            SHOW_POS_Y = 110f;
        }
        else {
            if (type == Constants.RULE_RANK_BATTLE_INVITATION || type == Constants.RULE_RANK_BATTLE_RESULT) {
                HIDE_POS_Y = 325f;
                SHOW_POS_Y = 215f;
                SHOW_POS_Y_NEG = -235f;
            }
        }
        count = dataList.length;
        for (int i = 0; i < count; i += 1) {
            // Because i rises by one and rows are only ever appended, i equals the pool length
            // here, so the new row lands at index i.
            if (i >= battleItemPool.length) {
                createBattleItem(i);
            }
            BattleListItemData itemData = dataList[i] as BattleListItemData;
            item = battleItemPool[i] as GameObject;
            Vector3 itemScale = item.transform.localScale;
            itemScale.y = 1;
            itemScale.x = 1;
            item.transform.localScale = itemScale;
            Vector3 itemPos = item.transform.position;
            itemPos.x = 0;
            // Rows step downward from SHOW_POS_Y. For example, on the invitation sheet, row 0 sits
            // at 215, row 1 at 105 and row 2 at -5.
            itemPos.y = SHOW_POS_Y - i * 110;
            item.transform.position = itemPos;
            (item.GetComponent(typeof(ui_BattleUnit)) as ui_BattleUnit).setData(i,itemData,type);
            (item.GetComponent(typeof(ui_BattleUnit)) as ui_BattleUnit).cbFunc = Callable.From(new System.Action<int, int>(this.onBattleListItemResponse));
            // Marks the player's own row by comparing its senderImage with the profile fbId. Only
            // the rank list updates the header badges.
            if (type == Constants.RULE_RANK_NORMAL && itemData.senderImage == DataStore.userProfileData.fbId) {
                // Ranks below 10 get a badge texture loaded by name from the battle resource
                // folder, such as rank5. Ranks 1 to 3 also get a background like rank2bg. Ranks of
                // 10 or more hide both badges.
                if (itemData.rank < 10) {
                    iconMyRank.alpha = 1f;
                    iconMyRank.image = Resources.Load(RES_BATTLE_DIR + "rank" + itemData.rank) as Texture;
                    if (itemData.rank <= 3) {
                        iconMyRankBG.image = Resources.Load(RES_BATTLE_DIR + "rank" + itemData.rank + "bg") as Texture;
                        iconMyRankBG.alpha = 1f;
                    }
                    else {
                        iconMyRankBG.alpha = 0f;
                    }
                }
                else {
                    iconMyRank.alpha = 0f;
                    iconMyRankBG.alpha = 0f;
                }
            }
            // showItemList receives rows in data order, so index 0 is the top row and the last
            // entry the bottom row.
            showItemList.push(item);
        }
    }
    /// <summary>
    /// Builds one row under uiHandler: six sprite children from objectPrefab and three text
    /// children from textPrefab, all named with the index as a suffix. A ui_BattleUnit is then
    /// added and the row appended to the pool.
    /// </summary>
    private void  createBattleItem(int index){
        GameObject itemObject = new GameObject(OBJECT_NAME_MAIN + index);
        itemObject.transform.parent = uiHandler.transform;
        // Each sprite child is created at the origin and reparented. Only the OTSprite name is set
        // here, not a position.
        GameObject rankObject = (Instantiate(objectPrefab, Vector3.zero, Quaternion.identity) as GameObject);
        rankObject.transform.parent = itemObject.transform;
        OTSprite rankSprite = (rankObject.GetComponent(typeof(OTSprite)) as OTSprite);
        rankSprite.name = OBJECT_NAME_ICON_RANK + index;
        GameObject rankBGObject = (Instantiate(objectPrefab, Vector3.zero, Quaternion.identity) as GameObject);
        rankBGObject.transform.parent = itemObject.transform;
        OTSprite rankBGSprite = (rankBGObject.GetComponent(typeof(OTSprite)) as OTSprite);
        rankBGSprite.name = OBJECT_NAME_ICON_RANK_BG + index;
        GameObject backgroundObject = (Instantiate(objectPrefab, Vector3.zero, Quaternion.identity) as GameObject);
        backgroundObject.transform.parent = itemObject.transform;
        OTSprite backgroundSprite = (backgroundObject.GetComponent(typeof(OTSprite)) as OTSprite);
        backgroundSprite.name = OBJECT_NAME_ICON_BACKGROUND + index;
        GameObject imageObject = (Instantiate(objectPrefab, Vector3.zero, Quaternion.identity) as GameObject);
        imageObject.transform.parent = itemObject.transform;
        OTSprite imageSprite = (imageObject.GetComponent(typeof(OTSprite)) as OTSprite);
        imageSprite.name = OBJECT_NAME_ICON_IMAGE + index;
        GameObject actionObject = (Instantiate(objectPrefab, Vector3.zero, Quaternion.identity) as GameObject);
        actionObject.transform.parent = itemObject.transform;
        OTSprite actionSprite = (actionObject.GetComponent(typeof(OTSprite)) as OTSprite);
        actionSprite.name = OBJECT_NAME_BTN_ACTION + index;
        GameObject pointObject = (Instantiate(objectPrefab, Vector3.zero, Quaternion.identity) as GameObject);
        pointObject.transform.parent = itemObject.transform;
        OTSprite pointSprite = (pointObject.GetComponent(typeof(OTSprite)) as OTSprite);
        pointSprite.name = OBJECT_NAME_ICON_POINT + index;
        GameObject messageObject = (Instantiate(textPrefab, Vector3.zero, Quaternion.identity) as GameObject);
        messageObject.name = OBJECT_NAME_TEXT_MESSAGE + index;
        messageObject.transform.parent = itemObject.transform;
        TextMesh messageText = (messageObject.GetComponent(typeof(TextMesh)) as TextMesh);
        messageText.text = "Message";
        GameObject senderObject = null;
        GameObject timeObject = null;
        Vector3 messageScale = messageObject.transform.localScale;
        messageScale.y = 2;
        messageScale.x = 2;
        messageObject.transform.localScale = messageScale;
        // Text placement assigns world positions, after parenting and at double scale. The message
        // and name sit at x -70, the time at x -40, with y offsets 0, 24 and -24.
        messageObject.transform.position = new Vector3(-70f, 0f, 5f);
        senderObject = (Instantiate(textPrefab, Vector3.zero, Quaternion.identity) as GameObject);
        senderObject.name = OBJECT_NAME_TEXT_SENDER + index;
        senderObject.transform.parent = itemObject.transform;
        TextMesh senderText = (senderObject.GetComponent(typeof(TextMesh)) as TextMesh);
        senderText.text = "Name";
        Vector3 senderScale = senderObject.transform.localScale;
        senderScale.y = 2;
        senderScale.x = 2;
        senderObject.transform.localScale = senderScale;
        senderObject.transform.position = new Vector3(-70f, 24f, 5f);
        timeObject = (Instantiate(textPrefab, Vector3.zero, Quaternion.identity) as GameObject);
        timeObject.name = OBJECT_NAME_TEXT_TIME + index;
        timeObject.transform.parent = itemObject.transform;
        TextMesh timeText = (timeObject.GetComponent(typeof(TextMesh)) as TextMesh);
        timeText.text = "Time";
        Vector3 timeScale = timeObject.transform.localScale;
        timeScale.y = 2;
        timeScale.x = 2;
        timeObject.transform.localScale = timeScale;
        timeObject.transform.position = new Vector3(-40f, -24f, 5f);
        itemObject.AddComponent(typeof(ui_BattleUnit));
        battleItemPool.push(itemObject);
    }
    /// <summary>
    /// Coroutine that fetches the user's 80 by 80 Facebook profile picture. On success it shows it
    /// as the player icon and adds it to DataStore.friendIconData. On a request error it only logs,
    /// leaving the icon as it was.
    /// </summary>
    private IEnumerator loadFBImage(string uid){
        string url = "https://graph.facebook.com/" + uid + "/picture?width=80&height=80";
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null) {
            Debug.Log("[WEB-ERROR] www return ERROR");
        }
        else {
            iconMyImage.image = www.texture;
            iconMyImage.rotation = 0f;
            Vector2 iconSize = iconMyImage.size;
            iconSize.y = 60;
            iconMyImage.size = iconSize;
            iconSize = iconMyImage.size;
            iconSize.x = 60;
            iconMyImage.size = iconSize;
            // The downloaded texture is stored with its id in the shared icon data.
            FriendIconData tempFriendIconData = new FriendIconData();
            tempFriendIconData.fbId = uid;
            tempFriendIconData.icon = www.texture;
            DataStore.friendIconData.push(tempFriendIconData);
        }
    }
    /// <summary>
    /// iTween completion callback named in the sheet-button handlers. Once a panel has slid in, it
    /// loads the request or result list for that panel.
    /// </summary>
    private void  onModeShowFinish(){
        if (status == Constants.UI_STATUS_MOVING) {
            status = Constants.UI_STATUS_STANDBY;
            if (currentSheet == Constants.SHEET_BATTLE_INVITATION) {
                setData(DataStore.getBattleRequestDataList(),Constants.RULE_RANK_BATTLE_INVITATION);
            }
            else if (currentSheet == Constants.SHEET_BATTLE_RESULT) {
                setData(DataStore.getBattleResultDataList(),Constants.RULE_RANK_BATTLE_RESULT);
            }
        }
    }
    /// <summary>
    /// iTween completion callback for closing a panel. It hides both panels, returns to the rank
    /// sheet and reloads the PvP rank list.
    /// </summary>
    private void  onModeHideFinish(){
        if (status == Constants.UI_STATUS_MOVING) {
            status = Constants.UI_STATUS_STANDBY;
            uiBattleInvitation.SetActive(false);
            uiBattleResult.SetActive(false);
            currentSheet = Constants.SHEET_NORMAL_RANK;
            setData(DataStore.pvpRankList,Constants.RULE_RANK_NORMAL);
        }
    }
    /// <summary>
    /// Processes clicks in a fixed order each frame: close, invitation, result, then background
    /// drag. Any early return in these steps also skips the row visibility pass at the end of the
    /// frame.
    /// </summary>
    public virtual void  Update(){
        if (OT.Clicked(btnCloseBattle)) {
            if (!bIsDataSet) {
                return;
            }
            // On the rank list the close button reports command 0 to the owner. On a panel it
            // clears the rows and slides the panel out, and onModeHideFinish then rebuilds the
            // rank list.
            if (currentSheet == 1) {
                if (status == Constants.UI_STATUS_MOVING) {
                    return;
                }
                if (cbFunc != null) {
                    cbFunc.Call(new object[]{0,null,0,0});
                }
            }
            else if (currentSheet == 2) {
                clearData();
                status = Constants.UI_STATUS_MOVING;
                Hash invitationArgs = new Hash();
                invitationArgs.Add("x",posHideEnd);
                invitationArgs.Add("time",0.5f);
                invitationArgs.Add("easetype","easeOutCubic");
                invitationArgs.Add("oncomplete","onModeHideFinish");
                invitationArgs.Add("oncompletetarget",this.gameObject);
                iTween.MoveTo(uiBattleInvitation,invitationArgs);
                // Click and drag targets switch back to the rank screen's sprites while the panel
                // leaves.
                background = OT.ObjectByName("Background_BattleRankBack") as OTSprite;
                btnCloseBattle = OT.ObjectByName("BTN_CloseBattleRank") as OTSprite;
            }
            else if (currentSheet == 3) {
                clearData();
                status = Constants.UI_STATUS_MOVING;
                Hash resultArgs = new Hash();
                resultArgs.Add("x",posHideEnd);
                resultArgs.Add("time",0.5f);
                resultArgs.Add("easetype","easeOutCubic");
                resultArgs.Add("oncomplete","onModeHideFinish");
                resultArgs.Add("oncompletetarget",this.gameObject);
                iTween.MoveTo(uiBattleResult,resultArgs);
                background = OT.ObjectByName("Background_BattleRankBack") as OTSprite;
                btnCloseBattle = OT.ObjectByName("BTN_CloseBattleRank") as OTSprite;
            }
        }
        // The panel buttons work only from the rank list when nothing is sliding. This keeps at
        // most one panel open.
        if (OT.Clicked(btnBattleInvitation)) {
            if (!bIsDataSet) {
                return;
            }
            if (currentSheet != 1) {
                return;
            }
            if (status == Constants.UI_STATUS_MOVING) {
                return;
            }
            currentSheet = 2;
            status = Constants.UI_STATUS_MOVING;
            uiBattleInvitation.SetActive(true);
            // The panel is placed off screen to the left first, so each opening slides in from the
            // same side.
            Vector3 invitationPos = uiBattleInvitation.transform.position;
            invitationPos.x = posHideStart;
            uiBattleInvitation.transform.position = invitationPos;
            Hash showInvitationArgs = new Hash();
            showInvitationArgs.Add("x",posShow);
            showInvitationArgs.Add("time",0.5f);
            showInvitationArgs.Add("easetype","easeOutCubic");
            showInvitationArgs.Add("oncomplete","onModeShowFinish");
            showInvitationArgs.Add("oncompletetarget",this.gameObject);
            iTween.MoveTo(uiBattleInvitation,showInvitationArgs);
            // From here on, clicks on the close button and drags on the background are read from
            // the invitation panel's own sprites.
            background = OT.ObjectByName("Background_BattleInvitationBack") as OTSprite;
            btnCloseBattle = OT.ObjectByName("BTN_CloseBattleInvitation") as OTSprite;
        }
        if (OT.Clicked(btnBattleResult)) {
            if (!bIsDataSet) {
                return;
            }
            if (currentSheet != 1) {
                return;
            }
            if (status == Constants.UI_STATUS_MOVING) {
                return;
            }
            currentSheet = 3;
            status = Constants.UI_STATUS_MOVING;
            uiBattleResult.SetActive(true);
            Vector3 resultPos = uiBattleResult.transform.position;
            resultPos.x = posHideStart;
            uiBattleResult.transform.position = resultPos;
            Hash showResultArgs = new Hash();
            showResultArgs.Add("x",posShow);
            showResultArgs.Add("time",0.5f);
            showResultArgs.Add("easetype","easeOutCubic");
            showResultArgs.Add("oncomplete","onModeShowFinish");
            showResultArgs.Add("oncompletetarget",this.gameObject);
            iTween.MoveTo(uiBattleResult,showResultArgs);
            background = OT.ObjectByName("Background_BattleResultBack") as OTSprite;
            btnCloseBattle = OT.ObjectByName("BTN_CloseBattleResult") as OTSprite;
        }
        // A drag starts only with a click on the current background. Leaving the background or
        // releasing the button over it ends the drag.
        if (OT.Clicked(background)) {
            bIsMouseDown = true;
            mouseStartY = (int)Input.mousePosition.y;
        }
        if (bIsMouseDown && !OT.Over(background)) {
            bIsMouseDown = false;
        }
        if (Input.GetMouseButtonUp(0) && OT.Over(background)) {
            bIsMouseDown = false;
        }
        // With fewer than NO_DRAG_NUM rows nothing scrolls, and the return also skips the
        // visibility pass for this frame.
        if (bIsMouseDown && showItemList.length > 0) {
            if (showItemList.length < NO_DRAG_NUM) {
                return;
            }
            GameObject dragItem = null;
            int dragIndex = 0;
            // Moving the mouse up moves every row up by the same amount. For example, with a start
            // of 300 and the mouse at 320, a row at 110 goes to 130. Scrolling stops once the last
            // row has reached SHOW_POS_Y_NEG.
            if (Input.mousePosition.y > mouseStartY) {
                dragItem = showItemList[showItemList.length - 1] as GameObject;
                if (dragItem.transform.position.y >= SHOW_POS_Y_NEG) {
                    return;
                }
                for (dragIndex = 0; dragIndex < showItemList.length; dragIndex += 1) {
                    dragItem = showItemList[dragIndex] as GameObject;
                    // The shift is subtracted as start minus current, so a rise of 20 gives an
                    // offset of +20.
                    float newY = dragItem.transform.position.y - (mouseStartY - Input.mousePosition.y);
                    Vector3 dragPos = dragItem.transform.position;
                    dragPos.y = newY;
                    dragItem.transform.position = dragPos;
                }
                mouseStartY = (int)Input.mousePosition.y;
            }
            else if (Input.mousePosition.y < mouseStartY) {
                // Moving down is allowed only while the first row is above SHOW_POS_Y, so the top
                // of the list cannot be dragged below its starting place.
                dragItem = showItemList[0] as GameObject;
                if (dragItem.transform.position.y <= SHOW_POS_Y) {
                    return;
                }
                for (dragIndex = 0; dragIndex < showItemList.length; dragIndex += 1) {
                    dragItem = showItemList[dragIndex] as GameObject;
                    float newY = dragItem.transform.position.y - (mouseStartY - Input.mousePosition.y);
                    Vector3 dragPos = dragItem.transform.position;
                    dragPos.y = newY;
                    dragItem.transform.position = dragPos;
                }
                mouseStartY = (int)Input.mousePosition.y;
            }
        }
        // Rows outside the band from HIDE_POS_Y_NEG to HIDE_POS_Y are scaled to zero, and rows
        // inside it are scaled back to 1. This clips the scrolled list to the visible area.
        for (int i = 0; i < showItemList.length; i += 1) {
            GameObject listItem = showItemList[i] as GameObject;
            if (listItem.transform.position.y <= HIDE_POS_Y && listItem.transform.position.y >= HIDE_POS_Y_NEG) {
                Vector3 shownScale = listItem.transform.localScale;
                shownScale.y = 1;
                shownScale.x = 1;
                listItem.transform.localScale = shownScale;
            }
            else {
                Vector3 hiddenScale = listItem.transform.localScale;
                hiddenScale.y = 0;
                hiddenScale.x = 0;
                listItem.transform.localScale = hiddenScale;
            }
        }
    }
    /// <summary>
    /// Row tap handler passed to each ui_BattleUnit. It looks up the row's data by index and acts
    /// on the current sheet, ignoring cmd. Taps on the result sheet do nothing.
    /// </summary>
    private void  onBattleListItemResponse(int cmd,int index){
        BattleListItemData itemData = dataList[index] as BattleListItemData;
        string senderId = itemData.senderImage;
        if (currentSheet == 1) {
            // On the rank list, a challenge is sent only when
            // DataStore.updateFriendSendChallengeTime accepts the sender. Otherwise the owner gets
            // command 5.
            if (DataStore.updateFriendSendChallengeTime(senderId)) {
                // Picks a random stage index from 0 up to one less than the stage count, and a
                // percent index from 0 to 2, because the integer Random.Range excludes its
                // maximum.
                int stageIndex = UnityEngine.Random.Range(0,DataStore.gameStageDataList.length);
                int stagePercent = UnityEngine.Random.Range(0,3);
                if (cbFunc != null) {
                    cbFunc.Call(new object[]{3,senderId,stageIndex,stagePercent});
                }
            }
            else {
                if (cbFunc != null) {
                    cbFunc.Call(new object[]{5,"",0,0});
                }
            }
        }
        else if (currentSheet == 2) {
            // Invitation data holds the stage id and percent separated by a comma. For example,
            // "12,2" gives stage 12 and percent 2. Without a comma, IndexOf returns -1 and
            // Substring throws.
            string battleData = itemData.data;
            int stageId = UnityBuiltins.parseInt(battleData.Substring(0,battleData.IndexOf(",")));
            battleData = battleData.Substring(battleData.IndexOf(",") + 1);
            int stagePercent = UnityBuiltins.parseInt(battleData);
            DataStore.currentChallengePvpId = itemData.pvpId;
            // Before reporting command 4, the accepted invitation is removed from the user's
            // message list at the item's own stored index. The pvp id is also kept as the current
            // challenge.
            DataStore.userMessageData.userMessageList.RemoveAt(itemData.itemIndex);
            if (cbFunc != null) {
                cbFunc.Call(new object[]{4,senderId,stageId,stagePercent});
            }
        }
    }
    /// <summary>
    /// Empty: nothing runs here.
    /// </summary>
    public virtual void  Main(){
    }
}
