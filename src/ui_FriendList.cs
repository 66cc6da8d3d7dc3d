/*
 * Shows a sliding panel listing friends who can be asked for energy (type 1) or sent a gift (type
 * 2), and lets the player tick rows and submit. init must run first: it caches the scene sprites,
 * works out the slide positions and creates the three arrays. setData filters DataStore's friend
 * list into dataList and binds one pooled row object to each entry. Update handles the buttons,
 * check-all, drag scrolling and row culling. Row clicks come back through
 * onFriendListListItemResponse, and cbFunc reports to the owner with codes 0 (close or accept
 * pressed), 1 (show finished) and 2 (hide finished).
 */
using System;
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class ui_FriendList : MonoBehaviour
{
	/// <summary>
	/// Child and root names get the row index appended, and Update finds each row's check button
	/// again by OBJECT_NAME_BTN_CHECK plus that index, so renaming one side alone breaks the
	/// lookup.
	/// </summary>
	private string OBJECT_NAME_MAIN = "FriendListItem";
	private string OBJECT_NAME_BTN_CHECK = "BTN_FriendListItemCheck";
	private string OBJECT_NAME_ICON_BACKGROUND = "ICON_FriendListItemBackground";
	private string OBJECT_NAME_ICON_IMAGE = "ICON_FriendListItemImage";
	private string OBJECT_NAME_TEXT_SENDER = "TEXT_FriendListSenderName";
	private string RES_DIR = "UI/Message/";
	private string ICON_ITEM_CHECK_TRUE = "iconCheckTrue";
	private string ICON_ITEM_CHECK_FALSE = "iconCheckFalse";
	/// <summary>
	/// Owner callback. It is called with an object array of a command code and null, and it is
	/// skipped whenever it is null.
	/// </summary>
	public Boo.Lang.ICallable cbFunc;
	public GameObject uiHandler;
	public GameObject objectPrefab;
	public GameObject textPrefab;
	/// <summary>
	/// Row GameObjects indexed by creation order, so pool entry i is always the row built by
	/// createFriendListItem(i); rows are hidden and reused, never destroyed here.
	/// </summary>
	private UnityScript.Lang.Array friendListItemPool;
	/// <summary>
	/// Rows bound to the current dataList, in the same order, so entry i is also pool entry i and
	/// shows dataList entry i.
	/// </summary>
	private UnityScript.Lang.Array showItemList;
	private UnityScript.Lang.Array dataList;
	private OTSprite background;
	private OTSprite btnCloseFriendList;
	private OTSprite btnCheckAllFriendList;
	private OTSprite btnAcceptFriendList;
	private OTSprite iconCheckAllStatus;
	private float posShow;
	private float posHideStart;
	private float posHideEnd;
	private int status;
	/// <summary>
	/// Rows whose world y falls outside plus or minus HIDE_POS_Y are scaled to zero in Update;
	/// SHOW_POS_Y is the first row's y and scrolling limit at the top, SHOW_POS_Y_NEG the last
	/// row's lower limit.
	/// </summary>
	private float HIDE_POS_Y = 325f;
	private float SHOW_POS_Y = 215f;
	private float SHOW_POS_Y_NEG = -235f;
	/// <summary>
	/// With fewer rows than this, dragging does nothing.
	/// </summary>
	private int NO_DRAG_NUM = 5;
	private bool bCanDrag;
	private bool bIsMouseDown;
	private int mouseStartY;
	private int mouseDragSensity = 10;
	private bool bIsCheckAll;
	private int currentListType;
	private int currentGiftId;
	private int currentGiftQuantity;
	public virtual void init()
	{
		background = OT.ObjectByName("Background_FriendListBack") as OTSprite;
		btnCloseFriendList = OT.ObjectByName("BTN_CloseFriendList") as OTSprite;
		btnCheckAllFriendList = OT.ObjectByName("BTN_CheckAllFriendList") as OTSprite;
		btnAcceptFriendList = OT.ObjectByName("BTN_AcceptFriendList") as OTSprite;
		iconCheckAllStatus = OT.ObjectByName("ICON_CheckAllStatusFriendList") as OTSprite;
		posShow = uiHandler.transform.position.x;
		// Hidden positions lie 1.1 screen widths to the left and right of the shown x, so the
		// panel enters from the left and leaves to the right.
		posHideStart = uiHandler.transform.position.x - Constants.BASE_SCREEN_WIDTH * (float)1.1;
		posHideEnd = uiHandler.transform.position.x + Constants.BASE_SCREEN_WIDTH * (float)1.1;
		// Both finish handlers only change status and call cbFunc if status already equals
		// UI_STATUS_MOVING.
		onFriendListShowFinish();
		onFriendListHideFinish();
		Vector3 position = uiHandler.transform.position;
		position.x = posHideStart;
		uiHandler.transform.position = position;
		friendListItemPool = new UnityScript.Lang.Array();
		showItemList = new UnityScript.Lang.Array();
		dataList = new UnityScript.Lang.Array();
	}
	/// <summary>
	/// dataId and dataNum are only stored for type 2, as the gift id and quantity sent later; any
	/// other type leaves dataList empty.
	/// </summary>
	public virtual void setData(int type, int dataId, int dataNum)
	{
		currentListType = type;
		// Friend timestamps are compared as Unix seconds, so a friend is listed once its next
		// allowed time is at or before now.
		System.DateTime dateTime = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		double totalSeconds = (DateTime.UtcNow - dateTime).TotalSeconds;
		MessageListItemData messageListItemData = null;
		UserFriendData userFriendData = null;
		int count = DataStore.userFriendListData.userFriendList.Count;
		
		int i = default(int);
		int index = 0;
		dataList = new UnityScript.Lang.Array();
		if (currentListType == 1)
		{
			for (i = 0; i < count; i++)
			{
				userFriendData = DataStore.userFriendListData.userFriendList[i] as UserFriendData;
				if (!(userFriendData.nextAskLifeTime > totalSeconds))
				{
					messageListItemData = new MessageListItemData();
					// itemIndex is the position in dataList, which setAllCheck uses to index the
					// pool and row clicks use to find their data.
					messageListItemData.itemIndex = index;
					messageListItemData.senderName = userFriendData.name;
					messageListItemData.senderImage = userFriendData.id;
					messageListItemData.check = false;
					dataList.push(messageListItemData);
					index++;
				}
			}
		}
		else if (currentListType == 2)
		{
			currentGiftId = dataId;
			currentGiftQuantity = dataNum;
			for (i = 0; i < count; i++)
			{
				userFriendData = DataStore.userFriendListData.userFriendList[i] as UserFriendData;
				if (!(userFriendData.nextSendGiftTime > totalSeconds))
				{
					messageListItemData = new MessageListItemData();
					messageListItemData.itemIndex = index;
					messageListItemData.senderName = userFriendData.name;
					messageListItemData.senderImage = userFriendData.id;
					messageListItemData.check = false;
					dataList.push(messageListItemData);
					index++;
				}
			}
		}
		GameObject gameObject = null;
		// Empties showItemList, then hides every pooled row and detaches its callback, so rows
		// left over from a longer earlier list stay invisible and silent.
		count = showItemList.length;
		
		for (i = 0; i < count; i++)
		{
			showItemList.pop();
		}
		count = friendListItemPool.length;
		
		for (i = 0; i < count; i++)
		{
			gameObject = friendListItemPool[i] as GameObject;
			Vector3 localScale = gameObject.transform.localScale;
			localScale.y = 0f;
			gameObject.transform.localScale = localScale;
			localScale = gameObject.transform.localScale;
			localScale.x = 0f;
			gameObject.transform.localScale = localScale;
			((ui_FriendListUnit)gameObject.GetComponent(typeof(ui_FriendListUnit))).cbFunc = null;
		}
		count = dataList.length;
		
		for (i = 0; i < count; i++)
		{
			// i grows by one per pass, so a new row is appended exactly at pool index i when the
			// pool is too short.
			if (i >= friendListItemPool.length)
			{
				createFriendListItem(i);
			}
			messageListItemData = (dataList[i] as MessageListItemData);
			gameObject = (friendListItemPool[i] as GameObject);
			Vector3 localScale = gameObject.transform.localScale;
			localScale.y = 1f;
			gameObject.transform.localScale = localScale;
			localScale = gameObject.transform.localScale;
			localScale.x = 1f;
			gameObject.transform.localScale = localScale;
			Vector3 position = gameObject.transform.position;
			position.x = 0f;
			gameObject.transform.position = position;
			position = gameObject.transform.position;
			// Rows stack 110 units apart from SHOW_POS_Y: row 0 at 215, row 1 at 105, row 4 at
			// -225.
			position.y = SHOW_POS_Y - i * 110;
			gameObject.transform.position = position;
			((ui_FriendListUnit)gameObject.GetComponent(typeof(ui_FriendListUnit))).setData(i, messageListItemData);
			((ui_FriendListUnit)gameObject.GetComponent(typeof(ui_FriendListUnit))).cbFunc = Callable.From(onFriendListListItemResponse);
			showItemList.push(gameObject);
		}
		// A fresh list always starts with nothing checked.
		bIsCheckAll = false;
	}
	private void createFriendListItem(int index)
	{
		// The root holds a check button, an icon background and an icon image, all from
		// objectPrefab, plus a sender-name text from textPrefab, each named with the index suffix.
		GameObject root = new GameObject(OBJECT_NAME_MAIN + index.ToString());
		root.transform.parent = uiHandler.transform;
		GameObject btnCheck = (GameObject)UnityEngine.Object.Instantiate(objectPrefab, Vector3.zero, Quaternion.identity);
		btnCheck.transform.parent = root.transform;
		OTSprite sprite = (OTSprite)btnCheck.GetComponent(typeof(OTSprite));
		sprite.name = OBJECT_NAME_BTN_CHECK + index.ToString();
		GameObject iconBackground = (GameObject)UnityEngine.Object.Instantiate(objectPrefab, Vector3.zero, Quaternion.identity);
		iconBackground.transform.parent = root.transform;
		sprite = (OTSprite)iconBackground.GetComponent(typeof(OTSprite));
		sprite.name = OBJECT_NAME_ICON_BACKGROUND + index.ToString();
		GameObject iconImage = (GameObject)UnityEngine.Object.Instantiate(objectPrefab, Vector3.zero, Quaternion.identity);
		iconImage.transform.parent = root.transform;
		sprite = (OTSprite)iconImage.GetComponent(typeof(OTSprite));
		sprite.name = OBJECT_NAME_ICON_IMAGE + index.ToString();
		GameObject textSender = (GameObject)UnityEngine.Object.Instantiate(textPrefab, Vector3.zero, Quaternion.identity);
		textSender.name = OBJECT_NAME_TEXT_SENDER + index.ToString();
		textSender.transform.parent = root.transform;
		TextMesh textMesh = (TextMesh)textSender.GetComponent(typeof(TextMesh));
		textMesh.text = "Sender Name";
		textMesh.characterSize = 2f;
		Vector3 position = textSender.transform.position;
		// These assign world position after parenting, so the text lands at world x -60, y 0, z -3
		// regardless of where the root is.
		position.x = -60f;
		textSender.transform.position = position;
		position = textSender.transform.position;
		position.y = 0f;
		textSender.transform.position = position;
		position = textSender.transform.position;
		position.z = -3f;
		textSender.transform.position = position;
		// The unit component added here is what setData configures and what setAllCheck drives.
		root.AddComponent(typeof(ui_FriendListUnit));
		friendListItemPool.push(root);
	}
	/// <summary>
	/// Turns checked rows into queued UserMessageUnits holding comma-separated friend ids, at most
	/// 50 per message, then saves both stores and hides every row.
	/// </summary>
	private void sendRequest()
	{
		int num = 0;
		int length = dataList.length;
		UserMessageUnit userMessageUnit = new UserMessageUnit();
		string text = string.Empty;
		
		for (int i = 0; i < length; i++)
		{
			MessageListItemData messageListItemData = (dataList[i] as MessageListItemData);
			if (messageListItemData.check)
			{
				if (currentListType == 1)
				{
					// A friend is included only when the DataStore update returns true.
					if (DataStore.updateFriendAskLifeTime(messageListItemData.senderImage))
					{
						text += messageListItemData.senderImage;
						num++;
						// At 50 ids the batch is flushed without a trailing comma; below that a
						// comma follows each id. For example, 52 checked friends give one message
						// of 50 ids and a remainder of 2.
						if (num >= 50)
						{
							userMessageUnit.type = Constants.WEB_MSG_CMD_ASK_ENERGY;
							userMessageUnit.check = 1;
							userMessageUnit.sender = text;
							DataStore.userMessageData.userMessageList.Add(userMessageUnit);
							userMessageUnit = new UserMessageUnit();
							text = string.Empty;
							num = 0;
						}
						else
						{
							text += ",";
						}
					}
				}
				else if (currentListType == 2 && DataStore.updateFriendSendGiftTime(messageListItemData.senderImage))
				{
					text += messageListItemData.senderImage;
					num++;
					if (num >= 50)
					{
						userMessageUnit.type = Constants.WEB_MSG_CMD_SEND_GIFT;
						userMessageUnit.check = 1;
						userMessageUnit.sender = text;
						userMessageUnit.data = currentGiftId.ToString() + "," + currentGiftQuantity.ToString();
						DataStore.userMessageData.userMessageList.Add(userMessageUnit);
						userMessageUnit = new UserMessageUnit();
						text = string.Empty;
						num = 0;
					}
					else
					{
						text += ",";
					}
				}
			}
		}
		// Handles the final partial batch. If the count was an exact multiple of 50, text is empty
		// here and no extra message is added.
		if (text != string.Empty)
		{
			if (currentListType == 1)
			{
				userMessageUnit.type = Constants.WEB_MSG_CMD_ASK_ENERGY;
			}
			else if (currentListType == 2)
			{
				userMessageUnit.type = Constants.WEB_MSG_CMD_SEND_GIFT;
				userMessageUnit.data = currentGiftId.ToString() + "," + currentGiftQuantity.ToString();
			}
			userMessageUnit.check = 1;
			// Strips the comma that followed the last id, turning "a,b," into "a,b".
			text = text.Substring(0, text.Length - 1);
			userMessageUnit.sender = text;
			DataStore.userMessageData.userMessageList.Add(userMessageUnit);
		}
		// Both stores are saved even when nothing was checked.
		DataStore.userMessageData.SaveData();
		DataStore.userFriendListData.SaveData();
		GameObject gameObject = null;
		// Same reset as in setData; dataList itself is left as it was.
		length = showItemList.length;
		
		for (int i = 0; i < length; i++)
		{
			showItemList.pop();
		}
		length = friendListItemPool.length;
		
		for (int i = 0; i < length; i++)
		{
			gameObject = (friendListItemPool[i] as GameObject);
			Vector3 localScale = gameObject.transform.localScale;
			localScale.y = 0f;
			gameObject.transform.localScale = localScale;
			localScale = gameObject.transform.localScale;
			localScale.x = 0f;
			gameObject.transform.localScale = localScale;
			((ui_FriendListUnit)gameObject.GetComponent(typeof(ui_FriendListUnit))).cbFunc = null;
		}
	}
	/// <summary>
	/// Ignored while a slide is running. Otherwise the panel snaps to the left hidden position and
	/// tweens to posShow over half a second.
	/// </summary>
	public virtual void actionShow()
	{
		if (status == Constants.UI_STATUS_MOVING)
		{
			return;
		}
		status = Constants.UI_STATUS_MOVING;
		Vector3 position = uiHandler.transform.position;
		position.x = posHideStart;
		uiHandler.transform.position = position;
		Hash hash = new Hash();
		hash.Add("x", posShow);
		hash.Add("time", 0.5f);
		hash.Add("easetype", "easeOutCubic");
		// iTween calls the finish handler by name on this GameObject, so renaming
		// onFriendListShowFinish silently stops completion handling.
		hash.Add("oncomplete", "onFriendListShowFinish");
		hash.Add("oncompletetarget", this.gameObject);
		iTween.MoveTo(uiHandler, hash);
	}
	private void onFriendListShowFinish()
	{
		if (status == Constants.UI_STATUS_MOVING)
		{
			status = Constants.UI_STATUS_STANDBY;
			if (cbFunc != null)
			{
				cbFunc.Call(new object[] { 1, null });
			}
		}
	}
	/// <summary>
	/// Slides out to the right hidden position, so the next actionShow must snap back to the left
	/// before tweening in.
	/// </summary>
	public virtual void actionHide()
	{
		if (status == Constants.UI_STATUS_MOVING)
		{
			return;
		}
		status = Constants.UI_STATUS_MOVING;
		Hash hash = new Hash();
		hash.Add("x", posHideEnd);
		hash.Add("time", 0.5f);
		hash.Add("easetype", "easeOutCubic");
		hash.Add("oncomplete", "onFriendListHideFinish");
		hash.Add("oncompletetarget", this.gameObject);
		iTween.MoveTo(uiHandler, hash);
	}
	private void onFriendListHideFinish()
	{
		if (status == Constants.UI_STATUS_MOVING)
		{
			status = Constants.UI_STATUS_CLOSE;
			if (cbFunc != null)
			{
				cbFunc.Call(new object[] { 2, null });
			}
		}
	}
	public virtual void Update()
	{
		// Close is ignored mid-slide, while accept below is handled in any state; both just send
		// code 0 and leave hiding to the owner.
		if (OT.Clicked(btnCloseFriendList))
		{
			if (status == Constants.UI_STATUS_MOVING)
			{
				return;
			}
			if (cbFunc != null)
			{
				cbFunc.Call(new object[] { 0, null });
			}
		}
		if (OT.Clicked(btnAcceptFriendList))
		{
			sendRequest();
			if (cbFunc != null)
			{
				cbFunc.Call(new object[] { 0, null });
			}
		}
		if (OT.Clicked(btnCheckAllFriendList))
		{
			if (bIsCheckAll)
			{
				bIsCheckAll = false;
				setAllCheck(false);
			}
			else
			{
				bIsCheckAll = true;
				setAllCheck(true);
			}
		}
		// The check-all icon texture is reloaded and sized to 20 by 20 every frame from the
		// current flag.
		if (bIsCheckAll)
		{
			iconCheckAllStatus.image = (Texture)Resources.Load(RES_DIR + ICON_ITEM_CHECK_TRUE);
			Vector2 size = iconCheckAllStatus.size;
			size.y = 20f;
			iconCheckAllStatus.size = size;
			size = iconCheckAllStatus.size;
			size.x = 20f;
			iconCheckAllStatus.size = size;
		}
		else
		{
			iconCheckAllStatus.image = (Texture)Resources.Load(RES_DIR + ICON_ITEM_CHECK_FALSE);
			Vector2 size2 = iconCheckAllStatus.size;
			size2.y = 20f;
			iconCheckAllStatus.size = size2;
			size2 = iconCheckAllStatus.size;
			size2.x = 20f;
			iconCheckAllStatus.size = size2;
		}
		// A drag starts with a click on the background. It ends when the pointer leaves the
		// background or the mouse button is released over it.
		if (OT.Clicked(background))
		{
			bIsMouseDown = true;
			mouseStartY = (int)Input.mousePosition.y;
		}
		if (bIsMouseDown && !OT.Over(background))
		{
			bIsMouseDown = false;
		}
		if (Input.GetMouseButtonUp(0) && OT.Over(background))
		{
			bIsMouseDown = false;
		}
		if (bIsMouseDown && showItemList.length > 0)
		{
			// This return, and the limit returns below, also skip the visibility pass at the end
			// of Update for that frame.
			if (showItemList.length < NO_DRAG_NUM)
			{
				return;
			}
			GameObject gameObject = null;
			int itemIndex = default(int);
			// Pointer moved up: every row shifts by the pointer's y change, but only while the
			// last row is still below SHOW_POS_Y_NEG. The limit is tested before the shift, so one
			// frame can move past it.
			if (!(Input.mousePosition.y <= (float)mouseStartY))
			{
				gameObject = (showItemList[showItemList.length - 1] as GameObject);
				if (!(gameObject.transform.position.y < SHOW_POS_Y_NEG))
				{
					return;
				}
				for (itemIndex = 0; itemIndex < showItemList.length; itemIndex++)
				{
					gameObject = (showItemList[itemIndex] as GameObject);
					// Subtracting (start minus current) adds the pointer's movement: a move from
					// 300 to 310 raises each row by 10.
					float newY = gameObject.transform.position.y - ((float)mouseStartY - Input.mousePosition.y);
					Vector3 position = gameObject.transform.position;
					position.y = newY;
					gameObject.transform.position = position;
				}
				// Resetting the start point makes each frame move the rows only by the change
				// since the previous frame.
				mouseStartY = (int)Input.mousePosition.y;
			}
			else if (!(Input.mousePosition.y >= (float)mouseStartY))
			{
				// Pointer moved down: allowed only while the first row is above SHOW_POS_Y.
				gameObject = (showItemList[0] as GameObject);
				if (!(gameObject.transform.position.y > SHOW_POS_Y))
				{
					return;
				}
				for (itemIndex = 0; itemIndex < showItemList.length; itemIndex++)
				{
					gameObject = (showItemList[itemIndex] as GameObject);
					float newY = gameObject.transform.position.y - ((float)mouseStartY - Input.mousePosition.y);
					Vector3 position = gameObject.transform.position;
					position.y = newY;
					gameObject.transform.position = position;
				}
				mouseStartY = (int)Input.mousePosition.y;
			}
		}
		int i = default(int);
		// Culling pass. Rows beyond plus or minus 325 are scaled to zero; visible rows are
		// restored to scale 1 and have their check button placed at x -177.
		for (i = 0; i < showItemList.length; i++)
		{
			GameObject gameObject = (showItemList[i] as GameObject);
			if (gameObject.transform.position.y > HIDE_POS_Y || !(gameObject.transform.position.y >= HIDE_POS_Y * (float)-1))
			{
				Vector3 hiddenScale = gameObject.transform.localScale;
				hiddenScale.y = 0f;
				gameObject.transform.localScale = hiddenScale;
				hiddenScale = gameObject.transform.localScale;
				hiddenScale.x = 0f;
				gameObject.transform.localScale = hiddenScale;
				continue;
			}
			Vector3 shownScale = gameObject.transform.localScale;
			shownScale.y = 1f;
			gameObject.transform.localScale = shownScale;
			shownScale = gameObject.transform.localScale;
			shownScale.x = 1f;
			gameObject.transform.localScale = shownScale;
			// The index i here matches the name suffix because showItemList is filled in pool
			// order.
			OTSprite btnCheck = (OTSprite)OT.ObjectByName(OBJECT_NAME_BTN_CHECK + i.ToString());
			Vector2 buttonPosition = btnCheck.position;
			buttonPosition.x = -177f;
			btnCheck.position = buttonPosition;
		}
	}
	/// <summary>
	/// Called by a row with cmd 1 when it is checked and cmd 2 when it is unchecked. index is
	/// matched against itemIndex, not used as a position.
	/// </summary>
	private void onFriendListListItemResponse(int cmd, int index)
	{
		MessageListItemData messageListItemData = null;
		int length = dataList.length;
		
		for (int i = 0; i < length; i++)
		{
			messageListItemData = (dataList[i] as MessageListItemData);
			if (messageListItemData.itemIndex == index)
			{
				break;
			}
		}
		if (cmd == 1)
		{
			messageListItemData.check = true;
			// Checking the last unticked row switches the check-all flag on as well.
			bIsCheckAll = checkIsAllChecked();
		}
		else if (cmd == 2)
		{
			messageListItemData.check = false;
			bIsCheckAll = false;
		}
	}
	/// <summary>
	/// Returns true for an empty list.
	/// </summary>
	private bool checkIsAllChecked()
	{
		int length = dataList.length;
		for (int i = 0; i < length; i++)
		{
			if (!(dataList[i] as MessageListItemData).check)
			{
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Relies on itemIndex equalling the row's pool index, which setData guarantees. Each row's
	/// visual check and its data flag are set together.
	/// </summary>
	private void setAllCheck(bool check)
	{
		int length = dataList.length;
		for (int i = 0; i < length; i++)
		{
			MessageListItemData messageListItemData = dataList[i] as MessageListItemData;
			GameObject gameObject = friendListItemPool[messageListItemData.itemIndex] as GameObject;
			((ui_FriendListUnit)gameObject.GetComponent(typeof(ui_FriendListUnit))).setCheck(check);
			messageListItemData.check = check;
		}
	}
	public virtual void Main()
	{
	}
}
