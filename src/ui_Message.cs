/*
 * Shows a panel of message rows built from prefabs that slides in and out horizontally, and lets
 * the player tick rows, tick all rows, delete ticked rows and drag the list vertically. init must
 * run first: it caches the panel sprites, works out the on- and off-screen x positions for
 * uiHandler, and empties the lists. setData rebuilds the visible rows from dataList, reusing
 * pooled row objects and creating new ones when needed. Update polls the buttons, drag input and
 * row visibility every frame. Deleting tweens the surviving rows upward, and each finished tween
 * runs setData again; the show and hide tweens report their end through cbFunc.
 */
using System;

[Serializable]
public class ui_Message : UnityEngine.MonoBehaviour
{
	
	private string OBJECT_NAME_MAIN = "MessageListItem";
	
	private string OBJECT_NAME_BTN_CHECK = "BTN_MessageItemCheck";
	
	private string OBJECT_NAME_ICON_BACKGROUND = "ICON_MessageItemBackground";
	
	private string OBJECT_NAME_ICON_IMAGE = "ICON_MessageItemImage";
	
	private string OBJECT_NAME_ICON_TYPE = "ICON_MessageItemType";
	
	private string OBJECT_NAME_TEXT_MESSAGE = "TEXT_MessageItemText";
	
	private string OBJECT_NAME_TEXT_SENDER = "TEXT_SenderName";
	
	private string RES_DIR = "UI/Message/";
	
	private string ICON_ITEM_CHECK_TRUE = "iconCheckTrue";
	
	private string ICON_ITEM_CHECK_FALSE = "iconCheckFalse";
	
	/// <summary>
	/// The int code in args[0] is 1 when the show tween ends, 2 when the hide tween ends, and 3
	/// followed by 0 when the close button is clicked; args[1] is always null here.
	/// </summary>
	public Boo.Lang.ICallable cbFunc;
	
	/// <summary>
	/// This object is tweened in and out and is the parent of every row root, so the rows travel
	/// with it.
	/// </summary>
	public UnityEngine.GameObject uiHandler;
	
	/// <summary>
	/// objectPrefab must carry an OTSprite and textPrefab a TextMesh, because createMessageItem
	/// casts those components without checking.
	/// </summary>
	public UnityEngine.GameObject objectPrefab;
	
	public UnityEngine.GameObject textPrefab;
	
	/// <summary>
	/// Every row ever created is kept here, and a row's index equals the numeric suffix of its
	/// child names, because createMessageItem is always called with the current pool length.
	/// </summary>
	private UnityScript.Lang.Array messageItemPool;
	
	/// <summary>
	/// Holds the rows currently laid out, in the order of the unchecked entries of dataList.
	/// </summary>
	private UnityScript.Lang.Array showItemList;
	
	private UnityScript.Lang.Array dataList;
	
	private OTSprite background;
	
	private OTSprite btnCloseMessage;
	
	private OTSprite btnCheckAllMessage;
	
	private OTSprite btnAcceptMessage;
	
	private OTSprite iconCheckAllStatus;
	
	private float posShow;
	
	private float posHideStart;
	
	private float posHideEnd;
	
	private int status;
	
	/// <summary>
	/// Update scales to zero any shown row whose y lies outside -325..325.
	/// </summary>
	private float HIDE_POS_Y = 325f;
	
	/// <summary>
	/// This is the top row's y; row i is placed at 215 - i*110.
	/// </summary>
	private float SHOW_POS_Y = 215f;
	
	/// <summary>
	/// Dragging the list upward is allowed only while the last row is below this y.
	/// </summary>
	private float SHOW_POS_Y_NEG = -235f;
	
	/// <summary>
	/// Dragging is disabled while fewer than 5 rows are shown.
	/// </summary>
	private int NO_DRAG_NUM = 5;
	
	private bool bCanDrag;
	
	private bool bIsMouseDown;
	
	private int mouseStartY;
	
	private int mouseDragSensity = 10;
	
	private bool bIsDeleting;
	
	private bool bIsCheckAll;
	
	/// <summary>
	/// Adapts an Action&lt;int,int&gt; to ICallable so a row's cbFunc can reach
	/// onMessageListItemResponse; Call converts the first two arguments with Convert.ToInt32 and
	/// returns null.
	/// </summary>
	private class MessageItemCallback : Boo.Lang.ICallable
	{
		private System.Action<int, int> handler;
		
		public MessageItemCallback(System.Action<int, int> handler)
		{
			this.handler = handler;
		}
		
		public object Call(object[] args)
		{
			handler(System.Convert.ToInt32(args[0]), System.Convert.ToInt32(args[1]));
			return null;
		}
	}
	
	public virtual void init()
	{
		background = OT.ObjectByName("Background_MessageBack") as OTSprite;
		btnCloseMessage = OT.ObjectByName("BTN_CloseMessage") as OTSprite;
		btnCheckAllMessage = OT.ObjectByName("BTN_CheckAllMessage") as OTSprite;
		btnAcceptMessage = OT.ObjectByName("BTN_AcceptMessage") as OTSprite;
		iconCheckAllStatus = OT.ObjectByName("ICON_CheckAllStatus") as OTSprite;
		posShow = uiHandler.transform.position.x;
		// The hidden positions lie one base screen width to the left (start) and right (end), so
		// the panel enters from the left and leaves to the right.
		posHideStart = uiHandler.transform.position.x - Constants.BASE_SCREEN_WIDTH;
		posHideEnd = uiHandler.transform.position.x + Constants.BASE_SCREEN_WIDTH;
		messageItemPool = new UnityScript.Lang.Array();
		showItemList = new UnityScript.Lang.Array();
		dataList = new UnityScript.Lang.Array();
		// The two finish handlers change state only if status already equals UI_STATUS_MOVING; the
		// delete handler clears bIsDeleting and lays out the new empty list.
		onMessageShowFinish();
		onMessageHideFinish();
		onMessageListItemDeleteFinish();
		// The panel is parked off-screen left, where actionShow also starts its tween.
		UnityEngine.Vector3 handlerPos = uiHandler.transform.position;
		handlerPos.x = posHideStart;
		uiHandler.transform.position = handlerPos;
	}
	
	public virtual void setData(UnityScript.Lang.Array data)
	{
		dataList = data;
		UnityEngine.GameObject item = null;
		// Only the list is emptied; the row objects stay in the pool.
		int count = showItemList.length;
		for (int i = 0; i < count; i++)
		{
			showItemList.pop();
		}
		// Every pooled row is hidden and loses its callback, so rows the new data does not use
		// stay invisible and cannot report clicks.
		count = messageItemPool.length;
		for (int i = 0; i < count; i++)
		{
			item = messageItemPool[i] as UnityEngine.GameObject;
			UnityEngine.Vector3 scale = item.transform.localScale;
			scale.y = 0;
			scale.x = 0;
			item.transform.localScale = scale;
			((ui_MessageUnit)item.GetComponent(typeof(ui_MessageUnit))).cbFunc = null;
		}
		count = dataList.length;
		for (int i = 0; i < count; i++)
		{
			MessageListItemData itemData = dataList[i] as MessageListItemData;
			// A checked entry gets no row, but i still advances, so a shown row's pool slot and y
			// follow its index in dataList. For example, if entry 1 of three is checked, rows
			// appear at y 215 and -5, leaving a gap at 95.
			if (!itemData.check)
			{
				// Rows are created until the pool reaches index i; extra rows made along the way
				// start hidden.
				while (i >= messageItemPool.length)
				{
					createMessageItem(messageItemPool.length);
					// A row made for a checked entry before i stays hidden like the other unused rows.
					item = messageItemPool[messageItemPool.length - 1] as UnityEngine.GameObject;
					item.transform.localScale = new UnityEngine.Vector3(0, 0, item.transform.localScale.z);
				}
				item = messageItemPool[i] as UnityEngine.GameObject;
				UnityEngine.Vector3 scale = item.transform.localScale;
				scale.y = 1;
				scale.x = 1;
				item.transform.localScale = scale;
				UnityEngine.Vector3 pos = item.transform.position;
				pos.x = 0;
				// Example: i = 3 gives 215 - 330 = -115.
				pos.y = SHOW_POS_Y - i * 110;
				item.transform.position = pos;
				((ui_MessageUnit)item.GetComponent(typeof(ui_MessageUnit))).setData(i, itemData);
				((ui_MessageUnit)item.GetComponent(typeof(ui_MessageUnit))).cbFunc = new MessageItemCallback(onMessageListItemResponse);
				showItemList.push(item);
			}
		}
		// Check-all is reset even if every incoming entry is already checked.
		bIsCheckAll = false;
	}
	
	/// <summary>
	/// Builds a row root under uiHandler with four sprite children and two text children, each
	/// named with its base name plus index so OT.ObjectByName can find them; it then attaches
	/// ui_MessageUnit to the root and appends the root to the pool.
	/// </summary>
	private void createMessageItem(int index)
	{
		UnityEngine.GameObject root = new UnityEngine.GameObject(OBJECT_NAME_MAIN + index.ToString());
		root.transform.parent = uiHandler.transform;
		UnityEngine.GameObject btnCheck = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(objectPrefab, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
		btnCheck.transform.parent = root.transform;
		((OTSprite)btnCheck.GetComponent(typeof(OTSprite))).name = OBJECT_NAME_BTN_CHECK + index.ToString();
		UnityEngine.GameObject iconBackground = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(objectPrefab, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
		iconBackground.transform.parent = root.transform;
		((OTSprite)iconBackground.GetComponent(typeof(OTSprite))).name = OBJECT_NAME_ICON_BACKGROUND + index.ToString();
		UnityEngine.GameObject iconImage = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(objectPrefab, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
		iconImage.transform.parent = root.transform;
		((OTSprite)iconImage.GetComponent(typeof(OTSprite))).name = OBJECT_NAME_ICON_IMAGE + index.ToString();
		UnityEngine.GameObject iconType = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(objectPrefab, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
		iconType.transform.parent = root.transform;
		((OTSprite)iconType.GetComponent(typeof(OTSprite))).name = OBJECT_NAME_ICON_TYPE + index.ToString();
		UnityEngine.GameObject textMessage = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(textPrefab, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
		textMessage.name = OBJECT_NAME_TEXT_MESSAGE + index.ToString();
		textMessage.transform.parent = root.transform;
		((UnityEngine.TextMesh)textMessage.GetComponent(typeof(UnityEngine.TextMesh))).text = "Message";
		((UnityEngine.TextMesh)textMessage.GetComponent(typeof(UnityEngine.TextMesh))).anchor = UnityEngine.TextAnchor.UpperLeft;
		UnityEngine.Vector3 scale = textMessage.transform.localScale;
		scale.y = 2;
		scale.x = 2;
		textMessage.transform.localScale = scale;
		// These are world positions; the root was created at the origin, so they act as offsets
		// inside the row until setData moves the root.
		UnityEngine.Vector3 pos = textMessage.transform.position;
		pos.x = -60;
		pos.y = -5;
		pos.z = 5;
		textMessage.transform.position = pos;
		UnityEngine.GameObject textSender = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(textPrefab, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
		textSender.name = OBJECT_NAME_TEXT_SENDER + index.ToString();
		textSender.transform.parent = root.transform;
		((UnityEngine.TextMesh)textSender.GetComponent(typeof(UnityEngine.TextMesh))).text = "Sender Name";
		scale = textSender.transform.localScale;
		scale.y = 3;
		scale.x = 3;
		textSender.transform.localScale = scale;
		pos = textSender.transform.position;
		pos.x = -60;
		pos.y = 20;
		pos.z = 5;
		textSender.transform.position = pos;
		root.AddComponent(typeof(ui_MessageUnit));
		messageItemPool.push(root);
	}
	
	/// <summary>
	/// Slides the surviving rows up into the slots of checked rows, marks the checked messages in
	/// DataStore, hides their rows, and then removes the checked entries from both lists.
	/// </summary>
	private void removeListItem()
	{
		UnityEngine.GameObject item = null;
		UnityEngine.GameObject nextItem = null;
		MessageListItemData itemData = null;
		MessageListItemData nextData = null;
		int count = showItemList.length;
		// The replace flags mark rows that have already been claimed by a tween during this pass.
		for (int i = 0; i < count; i++)
		{
			itemData = dataList[i] as MessageListItemData;
			itemData.replace = false;
		}
		// Each slot that is checked or has been vacated pulls in the first later row that is
		// neither. Example with rows 0..3 and row 1 checked: row 2 moves to slot 1, then row 3
		// moves to slot 2, and slot 3 finds no row to pull.
		for (int i = 0; i < count; i++)
		{
			item = showItemList[i] as UnityEngine.GameObject;
			itemData = dataList[i] as MessageListItemData;
			if (itemData.check || itemData.replace)
			{
				for (int j = i + 1; j < count; j++)
				{
					nextData = dataList[j] as MessageListItemData;
					nextItem = showItemList[j] as UnityEngine.GameObject;
					if (!nextData.check && !nextData.replace)
					{
						nextData.replace = true;
						// While this flag is set, dragging and row callbacks are ignored; every
						// tween clears it through onMessageListItemDeleteFinish when it completes.
						bIsDeleting = true;
						Boo.Lang.Hash args = new Boo.Lang.Hash();
						args.Add("y", item.transform.position.y);
						args.Add("time", 0.5f);
						args.Add("easetype", "linear");
						args.Add("oncomplete", "onMessageListItemDeleteFinish");
						args.Add("oncompletetarget", gameObject);
						iTween.MoveTo(nextItem, args);
						break;
					}
				}
			}
		}
		// A checked message is stored with check = 3, and the pooled row at the same index is
		// scaled to zero.
		for (int i = 0; i < dataList.length; i++)
		{
			itemData = dataList[i] as MessageListItemData;
			if (itemData.check)
			{
				DataStore.userMessageData.userMessageList[itemData.itemIndex].check = 3;
				item = (UnityEngine.GameObject)messageItemPool[i];
				UnityEngine.Vector3 scale = item.transform.localScale;
				scale.y = 0;
				scale.x = 0;
				item.transform.localScale = scale;
			}
		}
		// Removing entry i shifts the later entries down, so i-- re-examines the same index.
		// Example: with entries 1 and 2 checked, both are removed in turn at i = 1.
		for (int i = 0; i < dataList.length; i++)
		{
			itemData = dataList[i] as MessageListItemData;
			if (itemData.check)
			{
				showItemList.splice(i, 1, new object[0]);
				dataList.splice(i, 1, new object[0]);
				i--;
			}
		}
	}
	
	/// <summary>
	/// Each completed tween, possibly several per deletion, runs a full relayout from the trimmed
	/// dataList.
	/// </summary>
	private void onMessageListItemDeleteFinish()
	{
		bIsDeleting = false;
		setData(dataList);
	}
	
	public virtual void actionShow()
	{
		// A request made while a tween is running is dropped, so a show and a hide cannot overlap.
		if (status == Constants.UI_STATUS_MOVING)
		{
			return;
		}
		status = Constants.UI_STATUS_MOVING;
		// The panel snaps to the left before moving, so showing always slides in from the same
		// side over 0.5 s.
		UnityEngine.Vector3 handlerPos = uiHandler.transform.position;
		handlerPos.x = posHideStart;
		uiHandler.transform.position = handlerPos;
		Boo.Lang.Hash args = new Boo.Lang.Hash();
		args.Add("x", posShow);
		args.Add("time", 0.5f);
		args.Add("easetype", "easeOutCubic");
		args.Add("oncomplete", "onMessageShowFinish");
		args.Add("oncompletetarget", gameObject);
		iTween.MoveTo(uiHandler, args);
	}
	
	/// <summary>
	/// Reached through iTween's oncomplete; the status check keeps init's direct call from firing
	/// the callback.
	/// </summary>
	private void onMessageShowFinish()
	{
		if (status == Constants.UI_STATUS_MOVING)
		{
			status = Constants.UI_STATUS_STANDBY;
			if (cbFunc != null)
			{
				cbFunc.Call(new object[]{1, null});
			}
		}
	}
	
	/// <summary>
	/// The panel slides from its current x to one screen width right and then reports code 2.
	/// </summary>
	public virtual void actionHide()
	{
		if (status == Constants.UI_STATUS_MOVING)
		{
			return;
		}
		status = Constants.UI_STATUS_MOVING;
		Boo.Lang.Hash args = new Boo.Lang.Hash();
		args.Add("x", posHideEnd);
		args.Add("time", 0.5f);
		args.Add("easetype", "easeOutCubic");
		args.Add("oncomplete", "onMessageHideFinish");
		args.Add("oncompletetarget", gameObject);
		iTween.MoveTo(uiHandler, args);
	}
	
	private void onMessageHideFinish()
	{
		if (status == Constants.UI_STATUS_MOVING)
		{
			status = Constants.UI_STATUS_CLOSE;
			if (cbFunc != null)
			{
				cbFunc.Call(new object[]{2, null});
			}
		}
	}
	
	public virtual void Update()
	{
		// A close click is ignored during a tween; otherwise the callback receives 3 and then 0.
		if (OT.Clicked(btnCloseMessage))
		{
			if (status == Constants.UI_STATUS_MOVING)
			{
				return;
			}
			if (cbFunc != null)
			{
				cbFunc.Call(new object[]{3, null});
				cbFunc.Call(new object[]{0, null});
			}
		}
		if (OT.Clicked(btnAcceptMessage))
		{
			removeListItem();
		}
		if (OT.Clicked(btnCheckAllMessage))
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
		UnityEngine.GameObject item;
		OTSprite btnCheck;
		UnityEngine.Vector2 iconSize;
		// The check-all icon texture is reloaded and resized to 27.5 every frame, whatever the
		// state.
		if (bIsCheckAll)
		{
			iconCheckAllStatus.image = (UnityEngine.Texture)UnityEngine.Resources.Load(RES_DIR + ICON_ITEM_CHECK_TRUE);
			iconSize = iconCheckAllStatus.size;
			iconSize.y = 27.5f;
			iconSize.x = 27.5f;
			iconCheckAllStatus.size = iconSize;
		}
		else
		{
			iconCheckAllStatus.image = (UnityEngine.Texture)UnityEngine.Resources.Load(RES_DIR + ICON_ITEM_CHECK_FALSE);
			iconSize = iconCheckAllStatus.size;
			iconSize.y = 27.5f;
			iconSize.x = 27.5f;
			iconCheckAllStatus.size = iconSize;
		}
		// Clicking the background starts a drag from the current mouse y; leaving the background
		// or releasing the button over it ends the drag.
		if (OT.Clicked(background))
		{
			bIsMouseDown = true;
			mouseStartY = (int)UnityEngine.Input.mousePosition.y;
		}
		if (bIsMouseDown && !OT.Over(background))
		{
			bIsMouseDown = false;
		}
		if (UnityEngine.Input.GetMouseButtonUp(0) && OT.Over(background))
		{
			bIsMouseDown = false;
		}
		// No drag happens during a deletion or with fewer than NO_DRAG_NUM rows shown.
		if (bIsMouseDown && showItemList.length > 0)
		{
			if (bIsDeleting)
			{
				return;
			}
			if (showItemList.length < NO_DRAG_NUM)
			{
				return;
			}
			// Every row moves by the mouse delta. Example: last row at -300, mouse y rising from
			// 100 to 120 gives -300 - (100 - 120) = -280. The limit is tested before the move, so
			// one frame can overshoot it.
			if (UnityEngine.Input.mousePosition.y > mouseStartY)
			{
				item = showItemList[showItemList.length - 1] as UnityEngine.GameObject;
				if (!(item.transform.position.y < SHOW_POS_Y_NEG))
				{
					return;
				}
				for (int i = 0; i < showItemList.length; i++)
				{
					item = showItemList[i] as UnityEngine.GameObject;
					UnityEngine.Vector3 pos = item.transform.position;
					pos.y = item.transform.position.y - (mouseStartY - UnityEngine.Input.mousePosition.y);
					item.transform.position = pos;
				}
				mouseStartY = (int)UnityEngine.Input.mousePosition.y;
			}
			else if (UnityEngine.Input.mousePosition.y < mouseStartY)
			{
				// Dragging down is allowed only while the first row sits above SHOW_POS_Y, which
				// again is tested before the move.
				item = showItemList[0] as UnityEngine.GameObject;
				if (!(item.transform.position.y > SHOW_POS_Y))
				{
					return;
				}
				for (int i = 0; i < showItemList.length; i++)
				{
					item = showItemList[i] as UnityEngine.GameObject;
					UnityEngine.Vector3 pos = item.transform.position;
					pos.y = item.transform.position.y - (mouseStartY - UnityEngine.Input.mousePosition.y);
					item.transform.position = pos;
				}
				mouseStartY = (int)UnityEngine.Input.mousePosition.y;
			}
		}
		// Shown rows outside the ±325 band are hidden and the others restored; the check button is
		// looked up by name with the shown-row index i and pinned at x = -177.
		for (int i = 0; i < showItemList.length; i++)
		{
			item = showItemList[i] as UnityEngine.GameObject;
			if (item.transform.position.y > HIDE_POS_Y || item.transform.position.y < HIDE_POS_Y * -1)
			{
				UnityEngine.Vector3 scale = item.transform.localScale;
				scale.y = 0;
				scale.x = 0;
				item.transform.localScale = scale;
			}
			else
			{
				UnityEngine.Vector3 scale = item.transform.localScale;
				scale.y = 1;
				scale.x = 1;
				item.transform.localScale = scale;
				btnCheck = (OTSprite)OT.ObjectByName(OBJECT_NAME_BTN_CHECK + i.ToString());
				UnityEngine.Vector2 btnPos = btnCheck.position;
				btnPos.x = -177f;
				btnCheck.position = btnPos;
			}
		}
	}
	
	/// <summary>
	/// Ignored during a deletion. Command 1 checks entry index and recomputes check-all; command 2
	/// unchecks it and clears check-all; any other command is ignored.
	/// </summary>
	private void onMessageListItemResponse(int cmd, int index)
	{
		if (bIsDeleting)
		{
			return;
		}
		MessageListItemData itemData = dataList[index] as MessageListItemData;
		if (cmd == 1)
		{
			itemData.check = true;
			bIsCheckAll = checkIsAllChecked();
		}
		else if (cmd == 2)
		{
			itemData.check = false;
			bIsCheckAll = false;
		}
	}
	
	/// <summary>
	/// Returns true for an empty dataList.
	/// </summary>
	private bool checkIsAllChecked()
	{
		int count = dataList.length;
		for (int i = 0; i < count; i++)
		{
			MessageListItemData itemData = dataList[i] as MessageListItemData;
			if (!itemData.check)
			{
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Applies the state to both the row's ui_MessageUnit and the data entry, using the pooled row
	/// at the same index as the entry; entries whose pooled row is null are skipped.
	/// </summary>
	private void setAllCheck(bool check)
	{
		int count = dataList.length;
		for (int i = 0; i < count; i++)
		{
			MessageListItemData itemData = dataList[i] as MessageListItemData;
			UnityEngine.GameObject item = (UnityEngine.GameObject)messageItemPool[i];
			if (item != null)
			{
				((ui_MessageUnit)item.GetComponent(typeof(ui_MessageUnit))).setCheck(check);
				itemData.check = check;
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
