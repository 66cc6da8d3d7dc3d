/*
 * Shows a vertically scrolling list of gift rows on a panel that slides in from the left and out
 * to the right. It reports to cbFunc with a command and an index: 0 for close, 1 when shown, 2
 * when hidden, and 3 with the selected row on confirm. setData fills rows from a pool that grows
 * but never shrinks. Each row's ui_GiftUnit reports its select click through GiftItemResponse into
 * onGiftListItemResponse, which records and dims the chosen row. Update handles the buttons, mouse
 * dragging, and hiding rows that leave the visible band.
 */
using UnityEngine;

[System.Serializable]
public class ui_Gift : MonoBehaviour
{
	private string OBJECT_NAME_MAIN	= "GiftListItem";
	private string OBJECT_NAME_BTN_SELETE	= "BTN_SelectGiftItem";
	private string OBJECT_NAME_ICON_BACKGROUND	= "ICON_GiftItemBackground";
	private string OBJECT_NAME_ICON_IMAGE	= "ICON_GiftItemImage";
	private string OBJECT_NAME_TEXT_ITEM_NAME	= "TEXT_GiftItemName";
	public Boo.Lang.ICallable cbFunc;
	public GameObject uiHandler;
	public GameObject objectPrefab;
	public GameObject textPrefab;
	private UnityScript.Lang.Array giftItemPool;
	private UnityScript.Lang.Array showItemList;
	private UnityScript.Lang.Array dataList;
	private OTSprite background;
	private OTSprite btnClose;
	private OTSprite btnConfirm;
	private float posShow;
	private float posHideStart;
	private float posHideEnd;
	private int status;
	/// <summary>
	/// Rows whose y lies within plus or minus this value keep full scale; all others are shrunk to
	/// zero.
	/// </summary>
	private float HIDE_POS_Y	= 325;
	/// <summary>
	/// First row's y; each later row sits 110 lower.
	/// </summary>
	private float SHOW_POS_Y	= 215;
	/// <summary>
	/// Dragging upward stops once the last row has risen to this y.
	/// </summary>
	private float SHOW_POS_Y_NEG	= -235;
	/// <summary>
	/// Lists with fewer rows than this cannot be dragged.
	/// </summary>
	private int NO_DRAG_NUM	= 5;
	private bool bCanDrag;
	private bool bIsMouseDown;
	private int mouseStartY;
	private int mouseDragSensity	= 10;
	/// <summary>
	/// -1 means nothing is selected, and confirm does nothing until a row is chosen.
	/// </summary>
	private int currentSelectIndex;

	/// <summary>
	/// Adapts a two-int delegate to the ICallable that ui_GiftUnit calls, unboxing args[0] and
	/// args[1] as ints.
	/// </summary>
	private class GiftItemResponse : Boo.Lang.ICallable
	{
		private readonly System.Action<int, int> handler;

		public GiftItemResponse(System.Action<int, int> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			handler((int) args[0], (int) args[1]);
			return null;
		}
	}

	public virtual void  init()
	{
		background = OT.ObjectByName("Background_GiftBack") as OTSprite;
		btnClose = OT.ObjectByName("BTN_CloseGift") as OTSprite;
		btnConfirm = OT.ObjectByName("BTN_ConfirmGift") as OTSprite;
		posShow = uiHandler.transform.position.x;
		// The panel hides one screen width to either side; these x values are applied without
		// OT_TWEEN_SCALE_RATE.
		posHideStart = uiHandler.transform.position.x - Constants.BASE_SCREEN_WIDTH;
		posHideEnd = uiHandler.transform.position.x + Constants.BASE_SCREEN_WIDTH;
		onGiftShowFinish();
		onGiftHideFinish();
		Vector3 handlerPos = uiHandler.transform.position;
		handlerPos.x = posHideStart;
		uiHandler.transform.position = handlerPos;
		giftItemPool = new UnityScript.Lang.Array();
		showItemList = new UnityScript.Lang.Array();
		dataList = new UnityScript.Lang.Array();
		currentSelectIndex = -1;
	}
	
	/// <summary>
	/// Pooled rows are never destroyed. They are hidden by zero scale and their callbacks are
	/// dropped so hidden rows stay silent; the selection is cleared and no row stays dimmed.
	/// </summary>
	private void  clearData()
	{
		UnityEngine.GameObject newItem = null;
		int count = showItemList.length;
		int i;
		for (i = 0; i < count; i++)
		{
			showItemList.pop();
		}
		count = giftItemPool.length;
		for (i = 0; i < count; i++)
		{
			// Child names carry the row's pool index, which matches i because createGiftItem names
			// each row after the pool length at creation.
			newItem = giftItemPool[i] as UnityEngine.GameObject;
			newItem.transform.localScale = new Vector3(0, 0, newItem.transform.localScale.z);
			(newItem.GetComponent(typeof(ui_GiftUnit)) as ui_GiftUnit).cbFunc = null;
			(((newItem.transform.Find(OBJECT_NAME_BTN_SELETE + i)).GetComponent(typeof(OTSprite))) as OTSprite).alpha = 1;
			(((newItem.transform.Find(OBJECT_NAME_ICON_BACKGROUND + i)).GetComponent(typeof(OTSprite))) as OTSprite).alpha = 1;
			(((newItem.transform.Find(OBJECT_NAME_ICON_IMAGE + i)).GetComponent(typeof(OTSprite))) as OTSprite).alpha = 1;
		}
		currentSelectIndex = -1;
	}
	
	/// <summary>
	/// Replaces the shown list with one row per entry, growing the pool as needed and rebinding
	/// each row's callback that clearData dropped. Rows go to world y = 215 - i*110, so five
	/// entries sit at 215, 105, -5, -115 and -225.
	/// </summary>
	public virtual void  setData(UnityScript.Lang.Array data)
	{
		dataList = data;
		UnityEngine.GameObject newItem = null;
		int count;
		int i;
		clearData();
		count = dataList.length;
		for (i = 0; i < count; i++)
		{
			// Entries are visited in order, so when the pool is short, i equals its length and the
			// new row lands at index i.
			if (i >= giftItemPool.length)
			{
				createGiftItem(i);
			}
			GiftDictData newData = dataList[i] as GiftDictData;
			newItem = giftItemPool[i] as UnityEngine.GameObject;
			newItem.transform.localScale = new Vector3(1, 1, newItem.transform.localScale.z);
			newItem.transform.position = new Vector3(0, SHOW_POS_Y - i * 110, newItem.transform.position.z);
			(newItem.GetComponent(typeof(ui_GiftUnit)) as ui_GiftUnit).setData(i, newData);
			(newItem.GetComponent(typeof(ui_GiftUnit)) as ui_GiftUnit).cbFunc = new GiftItemResponse(onGiftListItemResponse);
			showItemList.push(newItem);
		}
	}
	
	/// <summary>
	/// Builds an empty row root under uiHandler with three sprite children from objectPrefab
	/// (background, gift icon, select button) and a text child from textPrefab. Each child is named
	/// with index so ui_GiftUnit can find it by name; the text is a placeholder until
	/// ui_GiftUnit.setData fills it.
	/// </summary>
	private void  createGiftItem(int index)
	{
		UnityEngine.GameObject newItem = new UnityEngine.GameObject(OBJECT_NAME_MAIN + index);
		newItem.transform.parent = uiHandler.transform;
		UnityEngine.GameObject newItemBackground = (GameObject) UnityEngine.Object.Instantiate(objectPrefab, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
		newItemBackground.transform.parent = newItem.transform;
		(newItemBackground.GetComponent(typeof(OTSprite)) as OTSprite).name = OBJECT_NAME_ICON_BACKGROUND + index;
		UnityEngine.GameObject newItemIcon = (GameObject) UnityEngine.Object.Instantiate(objectPrefab, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
		newItemIcon.transform.parent = newItem.transform;
		(newItemIcon.GetComponent(typeof(OTSprite)) as OTSprite).name = OBJECT_NAME_ICON_IMAGE + index;
		UnityEngine.GameObject newItemButton = (GameObject) UnityEngine.Object.Instantiate(objectPrefab, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
		newItemButton.transform.parent = newItem.transform;
		(newItemButton.GetComponent(typeof(OTSprite)) as OTSprite).name = OBJECT_NAME_BTN_SELETE + index;
		UnityEngine.GameObject newItemName = (GameObject) UnityEngine.Object.Instantiate(textPrefab, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
		newItemName.name = OBJECT_NAME_TEXT_ITEM_NAME + index;
		newItemName.transform.parent = newItem.transform;
		(newItemName.GetComponent(typeof(UnityEngine.TextMesh)) as UnityEngine.TextMesh).text = "ITEM Name";
		newItemName.transform.localScale = new Vector3(4, 4, newItemName.transform.localScale.z);
		newItemName.transform.position = new Vector3(-90, 0, 5);
		newItem.AddComponent(typeof(ui_GiftUnit));
		giftItemPool.push(newItem);
	}
	
	public virtual void  actionShow()
	{
		if (status == Constants.UI_STATUS_MOVING)
		{
			return ;
		}
		status = Constants.UI_STATUS_MOVING;
		// Snaps to the left hidden position first, so every show slides in from the same side.
		Vector3 handlerPos = uiHandler.transform.position;
		handlerPos.x = posHideStart;
		uiHandler.transform.position = handlerPos;
		iTween.MoveTo(uiHandler, iTween.Hash("x", posShow, "time", 0.5f, "easetype", "easeOutCubic", "oncomplete", "onGiftShowFinish", "oncompletetarget", gameObject));
	}
	
	private void  onGiftShowFinish()
	{
		if (status == Constants.UI_STATUS_MOVING)
		{
			status = Constants.UI_STATUS_STANDBY;
			if (cbFunc != null)
			{
				cbFunc.Call(new object[]{1, 0});
			}
		}
	}
	
	public virtual void  actionHide()
	{
		if (status == Constants.UI_STATUS_MOVING)
		{
			return ;
		}
		status = Constants.UI_STATUS_MOVING;
		// Hiding moves from wherever the panel is to the right side without snapping first.
		iTween.MoveTo(uiHandler, iTween.Hash("x", posHideEnd, "time", 0.5f, "easetype", "easeOutCubic", "oncomplete", "onGiftHideFinish", "oncompletetarget", gameObject));
	}
	
	private void  onGiftHideFinish()
	{
		if (status == Constants.UI_STATUS_MOVING)
		{
			status = Constants.UI_STATUS_CLOSE;
			if (cbFunc != null)
			{
				cbFunc.Call(new object[]{2, 0});
			}
		}
	}
	
	public virtual void  Update()
	{
		if (OT.Clicked(btnClose))
		{
			// This return ends the whole Update for the frame, so dragging and row culling also
			// wait until the slide ends.
			if (status == Constants.UI_STATUS_MOVING)
			{
				return ;
			}
			if (cbFunc != null)
			{
				cbFunc.Call(new object[]{0, 0});
			}
		}
		if (OT.Clicked(btnConfirm))
		{
			if (status == Constants.UI_STATUS_MOVING)
			{
				return ;
			}
			if (currentSelectIndex < 0)
			{
				return ;
			}
			if (cbFunc != null)
			{
				cbFunc.Call(new object[]{3, currentSelectIndex});
			}
		}
		// A press on the background starts a drag and records the mouse y; leaving the background
		// or releasing over it ends the drag.
		if (OT.Clicked(background))
		{
			bIsMouseDown = true;
			mouseStartY = (int) UnityEngine.Input.mousePosition.y;
		}
		if (bIsMouseDown && !OT.Over(background))
		{
			bIsMouseDown = false;
		}
		if (UnityEngine.Input.GetMouseButtonUp(0) && OT.Over(background))
		{
			bIsMouseDown = false;
		}
		UnityEngine.GameObject newItem = null;
		int i;
		Vector3 itemPos;
		if (bIsMouseDown && showItemList.length > 0)
		{
			// This early return also skips the culling loop below for that frame.
			if (showItemList.length < NO_DRAG_NUM)
			{
				return ;
			}
			newItem = null;
			// Moving the mouse up scrolls rows up only while the last row is still below -235, and
			// moving down only while the first row is above 215. The limit is checked before
			// moving, so one large step can carry a row past it.
			if (UnityEngine.Input.mousePosition.y > mouseStartY)
			{
				newItem = showItemList[showItemList.length - 1] as UnityEngine.GameObject;
				if (newItem.transform.position.y >= SHOW_POS_Y_NEG)
				{
					return ;
				}
				for (i = 0; i < showItemList.length; i++)
				{
					newItem = showItemList[i] as UnityEngine.GameObject;
					itemPos = newItem.transform.position;
					// Each row shifts by the mouse movement since the last frame, with screen
					// pixels applied directly to world y; resetting mouseStartY afterward makes
					// the next frame move by its own delta.
					itemPos.y = newItem.transform.position.y - (mouseStartY - UnityEngine.Input.mousePosition.y);
					newItem.transform.position = itemPos;
				}
				mouseStartY = (int) UnityEngine.Input.mousePosition.y;
			}
			else if (UnityEngine.Input.mousePosition.y < mouseStartY)
			{
				newItem = showItemList[0] as UnityEngine.GameObject;
				if (newItem.transform.position.y <= SHOW_POS_Y)
				{
					return ;
				}
				for (i = 0; i < showItemList.length; i++)
				{
					newItem = showItemList[i] as UnityEngine.GameObject;
					itemPos = newItem.transform.position;
					itemPos.y = newItem.transform.position.y - (mouseStartY - UnityEngine.Input.mousePosition.y);
					newItem.transform.position = itemPos;
				}
				mouseStartY = (int) UnityEngine.Input.mousePosition.y;
			}
		}
		// Rows outside y in [-325, 325] are shrunk to zero scale rather than deactivated.
		for (i = 0; i < showItemList.length; i++)
		{
			newItem = showItemList[i] as UnityEngine.GameObject;
			if (newItem.transform.position.y <= HIDE_POS_Y && newItem.transform.position.y >= HIDE_POS_Y * -1)
			{
				newItem.transform.localScale = new Vector3(1, 1, newItem.transform.localScale.z);
			}
			else
			{
				newItem.transform.localScale = new Vector3(0, 0, newItem.transform.localScale.z);
			}
		}
	}

	/// <summary>
	/// Only command 1, a row's select click, is handled: every shown row returns to full alpha, and
	/// the chosen row's three sprites drop to 0.8 to mark the row that confirm will report.
	/// </summary>
	private void  onGiftListItemResponse(int cmd, int index)
	{
		if (cmd == 1)
		{
			UnityEngine.Debug.Log("giftIndex : " + index);
			currentSelectIndex = index;
			UnityEngine.GameObject newItem = null;
			int length = showItemList.length;
			for (int i = 0; i < length; i++)
			{
				// Row i in showItemList is pool row i, so the index suffix in the child names
				// matches i.
				newItem = showItemList[i] as UnityEngine.GameObject;
				(((newItem.transform.Find(OBJECT_NAME_BTN_SELETE + i)).GetComponent(typeof(OTSprite))) as OTSprite).alpha = 1;
				(((newItem.transform.Find(OBJECT_NAME_ICON_BACKGROUND + i)).GetComponent(typeof(OTSprite))) as OTSprite).alpha = 1;
				(((newItem.transform.Find(OBJECT_NAME_ICON_IMAGE + i)).GetComponent(typeof(OTSprite))) as OTSprite).alpha = 1;
			}
			newItem = showItemList[currentSelectIndex] as UnityEngine.GameObject;
			(((newItem.transform.Find(OBJECT_NAME_BTN_SELETE + currentSelectIndex)).GetComponent(typeof(OTSprite))) as OTSprite).alpha = 0.8f;
			(((newItem.transform.Find(OBJECT_NAME_ICON_BACKGROUND + currentSelectIndex)).GetComponent(typeof(OTSprite))) as OTSprite).alpha = 0.8f;
			(((newItem.transform.Find(OBJECT_NAME_ICON_IMAGE + currentSelectIndex)).GetComponent(typeof(OTSprite))) as OTSprite).alpha = 0.8f;
		}
	}
	
	public virtual void  Main()
	{
	}
}
