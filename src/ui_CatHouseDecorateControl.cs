/*
 * Runs a slide-in decoration panel with three sheets (background, current decorations, backpack),
 * each showing a horizontally draggable row of list units. setList fills the row from a reusable
 * pool of unit objects; a tap on a unit comes back through onDecorateListItemResponse, which
 * records the selection and may show a draggable preview sprite. Update polls the buttons every
 * frame and reports each action to the owner through cbFunc as (code, sheet, id, position). The
 * selection index gates input: while it is -1 the close button and sheet tabs work, and otherwise
 * only Delete, Done and Cancel do. Call init before anything else, because every method uses the
 * sprites and lists it sets up.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class ui_CatHouseDecorateControl : MonoBehaviour
{
	/// <summary>
	/// Name prefixes for pooled units; createDecorateItem appends the pool index, so unit 3 becomes
	/// "UI_DecorateUnitItem3".
	/// </summary>
	private string OBJECT_NAME;

	private string OBJECT_NAME_ICON_IMAGE;

	private string OBJECT_NAME_ICON_NUMBER;

	private string OBJECT_NAME_ICON_NUMBER_UNIT;

	/// <summary>
	/// Resources folder for preview textures; the item id is appended, so id 50401 loads
	/// "Decorate/50401".
	/// </summary>
	private string RES_DECORATE_DIR;

	/// <summary>
	/// Owner callback, always called with four arguments: an int code, the current sheet, an item
	/// id or uid (0 when none), and a Vector2 position.
	/// </summary>
	public ICallable cbFunc;

	/// <summary>
	/// Root of the panel; it is tweened vertically, and it parents every pooled unit, so units move
	/// with it.
	/// </summary>
	public GameObject uiHandler;

	/// <summary>
	/// Holder of the preview sprite; its world position is what Done and Cancel report.
	/// </summary>
	public GameObject uiTempDecorate;

	public GameObject objectPrefab;

	/// <summary>
	/// Every unit built so far, indexed by creation order; it only grows, so it stays as large as
	/// the biggest list ever shown.
	/// </summary>
	private UnityScript.Lang.Array decorateItemPool;

	/// <summary>
	/// Units shown for the current list, in the same order as dataList, so an index valid in one is
	/// valid in the other.
	/// </summary>
	private UnityScript.Lang.Array showItemList;

	private UnityScript.Lang.Array dataList;

	private OTSprite background;

	private OTSprite btnClose;

	private OTSprite btnSheetBackground;

	private OTSprite btnSheetCurrentDecorate;

	private OTSprite btnSheetBackpackDecorate;

	private OTSprite btnSetDelete;

	private OTSprite btnSetDone;

	private OTSprite btnSetCancel;

	private OTSprite iconTempDecorate;

	private OTSprite iconTempDecorateBlock;

	/// <summary>
	/// Panel y when shown, plus off-screen y values one screen height below (entry start) and above
	/// (exit end).
	/// </summary>
	private float posShow;

	private float posHideStart;

	private float posHideEnd;

	/// <summary>
	/// Holds the UI_STATUS_* constants; MOVING blocks new tweens, tab switches and close clicks.
	/// </summary>
	private int status;

	/// <summary>
	/// Half-width of the list strip: item 0 starts at x = -200, and the bounds checks in Update
	/// clamp drags to ±200.
	/// </summary>
	private int SHOW_BASE_X;

	/// <summary>
	/// True while a press that began on the list background is held over it; it drives list
	/// scrolling.
	/// </summary>
	private bool bIsMouseDown;

	private int mouseStartX;

	private int mouseDragSensity;

	/// <summary>
	/// True while a press that began on the preview block is held; the preview then follows the
	/// mouse.
	/// </summary>
	private bool bIsMouseDrag;

	private int currentSheet;

	/// <summary>
	/// Index into dataList and showItemList of the selected unit, or -1 when nothing is selected.
	/// </summary>
	private int currentSelectObjIndex;

	private int currentSelectObjUid;

	private Vector2 currentSelectObjPos;

	/// <summary>
	/// Fixes object names, the resource folder and layout constants; scene references are resolved
	/// later in init.
	/// </summary>
	public ui_CatHouseDecorateControl()
	{
		this.OBJECT_NAME = "UI_DecorateUnitItem";
		this.OBJECT_NAME_ICON_IMAGE = "ICON_DecorateUnitItem";
		this.OBJECT_NAME_ICON_NUMBER = "UI_DecorateUnitNumber";
		this.OBJECT_NAME_ICON_NUMBER_UNIT = "ICON_DecorateUnitNumber";
		this.RES_DECORATE_DIR = "Decorate/";
		this.SHOW_BASE_X = 200;
		this.mouseDragSensity = 10;
	}

	/// <summary>
	/// Looks up the scene sprites by name, hides both preview sprites and records the show and hide
	/// y positions from uiHandler's current position. Any missing sprite makes later alpha or input
	/// writes throw.
	/// </summary>
	public virtual void init()
	{
		this.background = ((OT.ObjectByName("Background_CatHouseDecorateControlDrag") as OTSprite));
		this.btnClose = (OT.ObjectByName("BTN_CloseCatHouseDecorate") as OTSprite);
		this.btnSheetBackground = (OT.ObjectByName("BTN_DecorateSheetBackground") as OTSprite);
		this.btnSheetCurrentDecorate = (OT.ObjectByName("BTN_DecorateSheetCurrent") as OTSprite);
		this.btnSheetBackpackDecorate = (OT.ObjectByName("BTN_DecorateSheetBackpack") as OTSprite);
		this.btnSetDelete = (OT.ObjectByName("BTN_DecorateSetDelete") as OTSprite);
		this.btnSetDone = (OT.ObjectByName("BTN_DecorateSetDone") as OTSprite);
		this.btnSetCancel = (OT.ObjectByName("BTN_DecorateSetCancel") as OTSprite);
		this.iconTempDecorate = (OT.ObjectByName("ICON_TempDecorateItem") as OTSprite);
		this.iconTempDecorate.alpha = 0f;
		this.iconTempDecorateBlock = (OT.ObjectByName("ICON_TempDecorateItemBlock") as OTSprite);
		this.iconTempDecorateBlock.alpha = 0f;
		this.posShow = this.uiHandler.transform.position.y;
		this.posHideStart = this.uiHandler.transform.position.y - Constants.BASE_SCREEN_HEIGHT;
		this.posHideEnd = this.uiHandler.transform.position.y + Constants.BASE_SCREEN_HEIGHT;
		// The two finish handlers only act when status equals UI_STATUS_MOVING, so on a freshly
		// built object they normally change nothing.
		this.onDecorateControlShowFinish();
		this.onDecorateControlHideFinish();
		// Parks the panel below the screen so that actionShow can slide it up from there.
		Vector3 position = this.uiHandler.transform.position;
		position.y = this.posHideStart;
		this.uiHandler.transform.position = position;
		this.decorateItemPool = new UnityScript.Lang.Array();
		this.showItemList = new UnityScript.Lang.Array();
		this.dataList = new UnityScript.Lang.Array();
		this.currentSelectObjIndex = -1;
	}

	/// <summary>
	/// Empties the shown list and hides every pooled unit by scaling it to zero instead of
	/// destroying it, so setList can reuse them. Clearing each unit's cbFunc stops a hidden unit
	/// from still reporting taps.
	/// </summary>
	private void clearData()
	{
		GameObject gameObject = null;
		int count = 0;
		int i = 0;
		count = this.showItemList.length;
		// The count is read once before popping, so exactly the original number of entries is
		// removed.
		while (i < count)
		{
			this.showItemList.pop();
			i++;
		}
		count = this.decorateItemPool.length;
		int j = 0;
		while (j < count)
		{
			gameObject = (this.decorateItemPool[j] as GameObject);
			Vector3 localScale = gameObject.transform.localScale;
			localScale.y = 0f;
			gameObject.transform.localScale = localScale;
			Vector3 localScale2 = gameObject.transform.localScale;
			localScale2.x = 0f;
			gameObject.transform.localScale = localScale2;
			((ui_DecorateListUnit)gameObject.GetComponent(typeof(ui_DecorateListUnit))).cbFunc = null;
			j++;
		}
	}

	/// <summary>
	/// Rebuilds the row for sheet type from data: it clears the old row and takes one pooled unit
	/// per entry, creating units on demand. It then lays the units out 90 apart, fills and wires
	/// each one, and marks the background now in use. An empty data array leaves the row empty.
	/// </summary>
	public virtual void setList(int type, UnityScript.Lang.Array data)
	{
		this.currentSheet = type;
		this.dataList = data;
		GameObject gameObject = null;
		UserItemUnit userItemUnit = null;
		int count = 0;
		int i = 0;
		this.clearData();
		count = this.dataList.length;
		while (i < count)
		{
			// Indices grow one at a time, so a unit is created only when the pool is exactly one
			// short, and its pool index equals i.
			if (i >= this.decorateItemPool.length)
			{
				this.createDecorateItem(i);
			}
			gameObject = (this.decorateItemPool[i] as GameObject);
			Vector3 localScale = gameObject.transform.localScale;
			localScale.y = 1;
			gameObject.transform.localScale = localScale;
			Vector3 localScale2 = gameObject.transform.localScale;
			localScale2.x = 1;
			gameObject.transform.localScale = localScale2;
			Vector3 position = gameObject.transform.position;
			// Lays units left to right from -200: i = 0 gives -200 and i = 3 gives -200 + 270 =
			// 70, all on the row at y = -355.
			position.x = this.SHOW_BASE_X * -1 + i * 90;
			gameObject.transform.position = position;
			Vector3 position2 = gameObject.transform.position;
			position2.y = -355;
			gameObject.transform.position = position2;
			userItemUnit = this.dataList[i] as UserItemUnit;
			((ui_DecorateListUnit)gameObject.GetComponent(typeof(ui_DecorateListUnit))).setData(i, this.currentSheet, userItemUnit);
			((ui_DecorateListUnit)gameObject.GetComponent(typeof(ui_DecorateListUnit))).cbFunc = Callable.From(onDecorateListItemResponse);
			((ui_DecorateListUnit)gameObject.GetComponent(typeof(ui_DecorateListUnit))).markSelected(false);
			this.showItemList.push(gameObject);
			i++;
		}
		// Only the background sheet highlights the entry whose itemId matches the stored house
		// background; the loop stops at the first match.
		if (this.currentSheet == Constants.CAT_DECORATE_SHEET_BACKGROUND)
		{
			count = this.dataList.length;
			int j = 0;
			while (j < count)
			{
				userItemUnit = (this.dataList[j] as UserItemUnit);
				if (userItemUnit.itemId == DataStore.userCollectCatData.setCatHouseBackground)
				{
					GameObject gameObject2 = this.showItemList[j] as GameObject;
					((ui_DecorateListUnit)gameObject2.GetComponent(typeof(ui_DecorateListUnit))).markSelected(true);
					break;
				}
				j++;
			}
		}
		// A new list starts with no selection controls showing, so the tabs and close button are
		// active again.
		this.setControlVisible(false);
	}

	/// <summary>
	/// Builds one list unit: a root object holding an icon sprite and a number holder with two
	/// small digit sprites. It then adds the list-unit and number components and appends the root
	/// to the pool. Each sprite is a fresh instance of objectPrefab parented under the root.
	/// </summary>
	private void createDecorateItem(int index)
	{
		GameObject gameObject = new GameObject(this.OBJECT_NAME + index.ToString());
		gameObject.transform.parent = this.uiHandler.transform;
		GameObject gameObject2 = UnityEngine.Object.Instantiate(this.objectPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		gameObject2.transform.parent = gameObject.transform;
		OTSprite component = gameObject2.GetComponent(typeof(OTSprite)) as OTSprite;
		component.name = this.OBJECT_NAME_ICON_IMAGE + index.ToString();
		GameObject gameObject3 = new GameObject(this.OBJECT_NAME_ICON_NUMBER + index.ToString());
		gameObject3.transform.parent = gameObject.transform;
		GameObject gameObject4 = UnityEngine.Object.Instantiate(this.objectPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		gameObject4.transform.parent = gameObject3.transform;
		OTSprite component2 = gameObject4.GetComponent(typeof(OTSprite)) as OTSprite;
		// The first number sprite sits at (5, -25) and the second at (25, -25), both 20×20, so
		// they sit side by side below the icon.
		component2.name = this.OBJECT_NAME_ICON_NUMBER_UNIT + index.ToString() + "_10";
		Vector2 position = ((OTSprite)gameObject4.GetComponent(typeof(OTSprite))).position;
		position.x = 5;
		((OTSprite)gameObject4.GetComponent(typeof(OTSprite))).position = position;
		Vector2 position2 = ((OTSprite)gameObject4.GetComponent(typeof(OTSprite))).position;
		position2.y = -25;
		((OTSprite)gameObject4.GetComponent(typeof(OTSprite))).position = position2;
		Vector2 size = ((OTSprite)gameObject4.GetComponent(typeof(OTSprite))).size;
		size.y = 20;
		((OTSprite)gameObject4.GetComponent(typeof(OTSprite))).size = size;
		Vector2 size2 = ((OTSprite)gameObject4.GetComponent(typeof(OTSprite))).size;
		size2.x = 20;
		((OTSprite)gameObject4.GetComponent(typeof(OTSprite))).size = size2;
		GameObject gameObject5 = UnityEngine.Object.Instantiate(this.objectPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		gameObject5.transform.parent = gameObject3.transform;
		OTSprite component3 = gameObject5.GetComponent(typeof(OTSprite)) as OTSprite;
		component3.name = this.OBJECT_NAME_ICON_NUMBER_UNIT + index.ToString() + "_1";
		Vector2 position3 = ((OTSprite)gameObject5.GetComponent(typeof(OTSprite))).position;
		position3.x = 25;
		((OTSprite)gameObject5.GetComponent(typeof(OTSprite))).position = position3;
		Vector2 position4 = ((OTSprite)gameObject5.GetComponent(typeof(OTSprite))).position;
		position4.y = -25;
		((OTSprite)gameObject5.GetComponent(typeof(OTSprite))).position = position4;
		Vector2 size3 = ((OTSprite)gameObject5.GetComponent(typeof(OTSprite))).size;
		size3.y = 20;
		((OTSprite)gameObject5.GetComponent(typeof(OTSprite))).size = size3;
		Vector2 size4 = ((OTSprite)gameObject5.GetComponent(typeof(OTSprite))).size;
		size4.x = 20;
		((OTSprite)gameObject5.GetComponent(typeof(OTSprite))).size = size4;
		// The components go on last, after the child sprites and their names exist.
		gameObject3.AddComponent(typeof(uiItem_NumIcon2));
		gameObject.AddComponent(typeof(ui_DecorateListUnit));
		this.decorateItemPool.push(gameObject);
	}

	/// <summary>
	/// Swaps between the two control sets. true shows Delete, Done and Cancel and disables the
	/// close button and sheet tabs; false does the reverse. Setting registerInput as well as alpha
	/// stops a hidden button from still taking clicks.
	/// </summary>
	private void setControlVisible(bool show)
	{
		if (show)
		{
			this.btnClose.alpha = 0f;
			((OTObject)this.btnClose).registerInput = false;
			this.btnSheetBackground.alpha = 0f;
			((OTObject)this.btnSheetBackground).registerInput = false;
			this.btnSheetCurrentDecorate.alpha = 0f;
			((OTObject)this.btnSheetCurrentDecorate).registerInput = false;
			this.btnSheetBackpackDecorate.alpha = 0f;
			((OTObject)this.btnSheetBackpackDecorate).registerInput = false;
			this.btnSetDelete.alpha = 1f;
			((OTObject)this.btnSetDelete).registerInput = true;
			this.btnSetDone.alpha = 1f;
			((OTObject)this.btnSetDone).registerInput = true;
			this.btnSetCancel.alpha = 1f;
			((OTObject)this.btnSetCancel).registerInput = true;
		}
		else
		{
			this.btnClose.alpha = 1f;
			((OTObject)this.btnClose).registerInput = true;
			this.btnSheetBackground.alpha = 1f;
			((OTObject)this.btnSheetBackground).registerInput = true;
			this.btnSheetCurrentDecorate.alpha = 1f;
			((OTObject)this.btnSheetCurrentDecorate).registerInput = true;
			this.btnSheetBackpackDecorate.alpha = 1f;
			((OTObject)this.btnSheetBackpackDecorate).registerInput = true;
			this.btnSetDelete.alpha = 0f;
			((OTObject)this.btnSetDelete).registerInput = false;
			this.btnSetDone.alpha = 0f;
			((OTObject)this.btnSetDone).registerInput = false;
			this.btnSetCancel.alpha = 0f;
			((OTObject)this.btnSetCancel).registerInput = false;
		}
	}

	/// <summary>
	/// Shows or hides the preview. When shown, it loads the item texture, sizes it from the id
	/// table in setSize and places its holder at pos in world coordinates. The block sprite takes
	/// input only while shown, and Update uses it to start dragging.
	/// </summary>
	private void setTempDecorateObject(bool show, int id, Vector2 pos)
	{
		if (show)
		{
			this.iconTempDecorateBlock.alpha = 1f;
			((OTObject)this.iconTempDecorateBlock).registerInput = true;
			this.iconTempDecorate.alpha = 1f;
			this.iconTempDecorate.image = (Resources.Load(this.RES_DECORATE_DIR + id.ToString()) as Texture);
			this.setSize(id);
			Vector3 position = this.uiTempDecorate.transform.position;
			position.x = pos.x;
			this.uiTempDecorate.transform.position = position;
			Vector3 position2 = this.uiTempDecorate.transform.position;
			position2.y = pos.y;
			this.uiTempDecorate.transform.position = position2;
		}
		else
		{
			this.iconTempDecorateBlock.alpha = 0f;
			((OTObject)this.iconTempDecorateBlock).registerInput = false;
			this.iconTempDecorate.alpha = 0f;
		}
	}

	/// <summary>
	/// Slides the panel up from below the screen into place over 0.5 s. Calls made while a tween
	/// runs are ignored, and onDecorateControlShowFinish reports code 1 when the tween ends.
	/// </summary>
	public virtual void actionShow()
	{
		if (this.status == Constants.UI_STATUS_MOVING)
		{
			return;
		}
		this.status = Constants.UI_STATUS_MOVING;
		// Snapping to the start position first makes every show begin from the same place,
		// whatever the last hide left.
		Vector3 position = this.uiHandler.transform.position;
		position.y = this.posHideStart;
		this.uiHandler.transform.position = position;
		iTween.MoveTo(this.uiHandler, new Hash
		{
			{
				"y",
				this.posShow
			},
			{
				"time",
				0.5f
			},
			{
				"easetype",
				"easeOutCubic"
			},
			{
				"oncomplete",
				"onDecorateControlShowFinish"
			},
			{
				"oncompletetarget",
				base.gameObject
			}
		});
	}

	/// <summary>
	/// Runs when the show tween completes; the status check keeps a stray call from reporting code
	/// 1 when no tween is active.
	/// </summary>
	private void onDecorateControlShowFinish()
	{
		if (this.status == Constants.UI_STATUS_MOVING)
		{
			this.status = Constants.UI_STATUS_STANDBY;
			if (this.cbFunc != null)
			{
				this.cbFunc.Call(new object[]
				{
					(object)1,
					(object)0,
					(object)0,
					(object)Vector2.zero
				});
			}
		}
	}

	/// <summary>
	/// Slides the panel from its current y up to one screen height above its shown position; unlike
	/// actionShow it does not snap first. Completion reports code 2.
	/// </summary>
	public virtual void actionHide()
	{
		if (this.status == Constants.UI_STATUS_MOVING)
		{
			return;
		}
		this.status = Constants.UI_STATUS_MOVING;
		iTween.MoveTo(this.uiHandler, new Hash
		{
			{
				"y",
				this.posHideEnd
			},
			{
				"time",
				0.5f
			},
			{
				"easetype",
				"easeOutCubic"
			},
			{
				"oncomplete",
				"onDecorateControlHideFinish"
			},
			{
				"oncompletetarget",
				base.gameObject
			}
		});
	}

	/// <summary>
	/// Marks the panel closed and reports code 2, only if a tween was in progress.
	/// </summary>
	private void onDecorateControlHideFinish()
	{
		if (this.status == Constants.UI_STATUS_MOVING)
		{
			this.status = Constants.UI_STATUS_CLOSE;
			if (this.cbFunc != null)
			{
				this.cbFunc.Call(new object[]
				{
					(object)2,
					(object)0,
					(object)0,
					(object)Vector2.zero
				});
			}
		}
	}

	/// <summary>
	/// Polls all input once per frame in a fixed order: the close button, list scrolling, preview
	/// dragging, then Delete, Done and Cancel, then the sheet tabs. Several branches return early,
	/// which skips all the checks after them for that frame.
	/// </summary>
	public virtual void Update()
	{
		// Close works only with nothing selected and no tween running. It only reports code 0 and
		// does not hide the panel itself.
		if (OT.Clicked(this.btnClose) && this.currentSelectObjIndex == -1)
		{
			if (this.status == Constants.UI_STATUS_MOVING)
			{
				return;
			}
			if (this.cbFunc != null)
			{
				this.cbFunc.Call(new object[]
				{
					(object)0,
					(object)0,
					(object)0,
					(object)Vector2.zero
				});
			}
		}
		if (OT.Clicked(this.background))
		{
			this.bIsMouseDown = true;
			this.mouseStartX = (int)Input.mousePosition.x;
		}
		// Moving off the background or releasing over it ends the scroll; a release elsewhere is
		// caught by the leave check.
		if (this.bIsMouseDown && !OT.Over(this.background))
		{
			this.bIsMouseDown = false;
		}
		if (Input.GetMouseButtonUp(0) && OT.Over(this.background))
		{
			this.bIsMouseDown = false;
		}
		if (this.bIsMouseDown && this.showItemList.length > 0)
		{
			GameObject gameObject = null;
			int num = 0;
			// Mouse moved right of the start point: the row may follow only while its first unit
			// is left of -200, meaning scrolled content is waiting on the left.
			if (!(Input.mousePosition.x <= (float)this.mouseStartX))
			{
				gameObject = (this.showItemList[0] as GameObject);
				if (!(gameObject.transform.position.x < (float)(this.SHOW_BASE_X * -1)))
				{
					// Returning ends Update for this frame, so the preview drag and all button
					// checks below are skipped while the row sits at this limit.
					return;
				}
				num = 0;
				while (num < this.showItemList.length)
				{
					gameObject = (this.showItemList[num] as GameObject);
					Vector3 position4 = gameObject.transform.position;
					// Subtracting (start - current) adds the mouse delta: start 300 and mouse 310
					// move every unit +10, and the start then resets so the next frame adds only
					// new movement.
					position4.x -= (float)this.mouseStartX - Input.mousePosition.x;
					gameObject.transform.position = position4;
					num++;
				}
				this.mouseStartX = (int)Input.mousePosition.x;
			}
			else if (!(Input.mousePosition.x >= (float)this.mouseStartX))
			{
				// Mouse moved left: the row may follow only while its last unit is right of +200.
				// With six units the last sits at -200 + 450 = 250, so a leftward drag is allowed.
				gameObject = (this.showItemList[this.showItemList.length - 1] as GameObject);
				if (!(gameObject.transform.position.x > (float)this.SHOW_BASE_X))
				{
					return;
				}
				num = 0;
				while (num < this.showItemList.length)
				{
					gameObject = (this.showItemList[num] as GameObject);
					Vector3 position3 = gameObject.transform.position;
					position3.x -= (float)this.mouseStartX - Input.mousePosition.x;
					gameObject.transform.position = position3;
					num++;
				}
				this.mouseStartX = (int)Input.mousePosition.x;
			}
		}
		if (OT.Clicked(this.iconTempDecorateBlock) && this.currentSelectObjIndex != -1)
		{
			this.bIsMouseDrag = true;
		}
		if (Input.GetMouseButtonUp(0) && OT.Over(this.iconTempDecorateBlock))
		{
			this.bIsMouseDrag = false;
		}
		// Converts screen pixels to coordinates centred on the screen by subtracting half the
		// screen size (integer division): width 1024 and mouse x 600 give x = 88.
		if (this.bIsMouseDrag && this.currentSelectObjIndex != -1)
		{
			Vector3 position5 = this.uiTempDecorate.transform.position;
			position5.x = Input.mousePosition.x - (float)(Screen.width / 2);
			this.uiTempDecorate.transform.position = position5;
			Vector3 position6 = this.uiTempDecorate.transform.position;
			position6.y = Input.mousePosition.y - (float)(Screen.height / 2);
			this.uiTempDecorate.transform.position = position6;
		}
		UserItemUnit userItemUnit = null;
		// Delete reports code 6. The background and backpack sheets pass the itemId, the current
		// sheet passes the itemUid, and the position is always zero.
		if (OT.Clicked(this.btnSetDelete) && this.currentSelectObjIndex != -1)
		{
			Debug.Log("btnSetDelete");
			userItemUnit = (this.dataList[this.currentSelectObjIndex] as UserItemUnit);
			if (this.currentSheet == Constants.CAT_DECORATE_SHEET_BACKGROUND)
			{
				if (this.cbFunc != null)
				{
					this.cbFunc.Call(new object[]
					{
						(object)6,
						(object)this.currentSheet,
						(object)userItemUnit.itemId,
						(object)Vector2.zero
					});
				}
			}
			else if (this.currentSheet == Constants.CAT_DECORATE_SHEET_BACKPACK)
			{
				if (this.cbFunc != null)
				{
					this.cbFunc.Call(new object[]
					{
						(object)6,
						(object)this.currentSheet,
						(object)userItemUnit.itemId,
						(object)Vector2.zero
					});
				}
			}
			else if (this.currentSheet == Constants.CAT_DECORATE_SHEET_CURRENT && this.cbFunc != null)
			{
				this.cbFunc.Call(new object[]
				{
					(object)6,
					(object)this.currentSheet,
					(object)userItemUnit.itemUid,
					(object)Vector2.zero
				});
			}
			// Every selection action ends the same way: clear the selection, hide the preview and
			// bring back the tabs and close button.
			this.currentSelectObjIndex = -1;
			this.setTempDecorateObject(false, 0, Vector2.zero);
			this.setControlVisible(false);
		}
		// Done reports code 4. The background sheet sends a zero position; the backpack and
		// current sheets send the preview's world position so it can be placed.
		if (OT.Clicked(this.btnSetDone) && this.currentSelectObjIndex != -1)
		{
			Debug.Log("btnSetDone");
			userItemUnit = (this.dataList[this.currentSelectObjIndex] as UserItemUnit);
			if (this.currentSheet == Constants.CAT_DECORATE_SHEET_BACKGROUND)
			{
				if (this.cbFunc != null)
				{
					this.cbFunc.Call(new object[]
					{
						(object)4,
						(object)this.currentSheet,
						(object)userItemUnit.itemId,
						(object)Vector2.zero
					});
				}
			}
			else if (this.currentSheet == Constants.CAT_DECORATE_SHEET_BACKPACK)
			{
				if (this.cbFunc != null)
				{
					this.cbFunc.Call(new object[]
					{
						(object)4,
						(object)this.currentSheet,
						(object)userItemUnit.itemId,
						(object)new Vector2(this.uiTempDecorate.transform.position.x, this.uiTempDecorate.transform.position.y)
					});
				}
			}
			else if (this.currentSheet == Constants.CAT_DECORATE_SHEET_CURRENT && this.cbFunc != null)
			{
				this.cbFunc.Call(new object[]
				{
					(object)4,
					(object)this.currentSheet,
					(object)userItemUnit.itemUid,
					(object)new Vector2(this.uiTempDecorate.transform.position.x, this.uiTempDecorate.transform.position.y)
				});
			}
			this.currentSelectObjIndex = -1;
			this.setTempDecorateObject(false, 0, Vector2.zero);
			this.setControlVisible(false);
		}
		// Cancel reports code 5 with id 0 for the background sheet and with the itemUid and
		// preview position for the current sheet. On the backpack sheet it sends nothing and only
		// resets the local state.
		if (OT.Clicked(this.btnSetCancel) && this.currentSelectObjIndex != -1)
		{
			Debug.Log("btnSetCancel");
			userItemUnit = (this.dataList[this.currentSelectObjIndex] as UserItemUnit);
			if (this.currentSheet == Constants.CAT_DECORATE_SHEET_BACKGROUND)
			{
				if (this.cbFunc != null)
				{
					this.cbFunc.Call(new object[]
					{
						(object)5,
						(object)this.currentSheet,
						(object)0,
						(object)Vector2.zero
					});
				}
			}
			else if (this.currentSheet != Constants.CAT_DECORATE_SHEET_BACKPACK)
			{
				if (this.currentSheet == Constants.CAT_DECORATE_SHEET_CURRENT && this.cbFunc != null)
				{
					this.cbFunc.Call(new object[]
					{
						(object)5,
						(object)this.currentSheet,
						(object)userItemUnit.itemUid,
						(object)new Vector2(this.uiTempDecorate.transform.position.x, this.uiTempDecorate.transform.position.y)
					});
				}
			}
			this.currentSelectObjIndex = -1;
			this.setTempDecorateObject(false, 0, Vector2.zero);
			this.setControlVisible(false);
		}
		// Sheet tabs are ignored while tweening, when already on that sheet, or while a selection
		// is open; otherwise the list reloads from DataStore.
		if (OT.Clicked(this.btnSheetBackground))
		{
			if (this.status == Constants.UI_STATUS_MOVING)
			{
				return;
			}
			if (this.currentSheet == Constants.CAT_DECORATE_SHEET_BACKGROUND)
			{
				return;
			}
			if (this.currentSelectObjIndex == -1)
			{
				this.setList(Constants.CAT_DECORATE_SHEET_BACKGROUND, DataStore.getDecorateList_Background());
			}
		}
		if (OT.Clicked(this.btnSheetBackpackDecorate))
		{
			if (this.status == Constants.UI_STATUS_MOVING)
			{
				return;
			}
			if (this.currentSheet == Constants.CAT_DECORATE_SHEET_BACKPACK)
			{
				return;
			}
			if (this.currentSelectObjIndex == -1)
			{
				this.setList(Constants.CAT_DECORATE_SHEET_BACKPACK, DataStore.getDecorateList_Backpack());
			}
		}
		if (OT.Clicked(this.btnSheetCurrentDecorate))
		{
			if (this.status == Constants.UI_STATUS_MOVING)
			{
				return;
			}
			if (this.currentSheet == Constants.CAT_DECORATE_SHEET_CURRENT)
			{
				return;
			}
			if (this.currentSelectObjIndex == -1)
			{
				this.setList(Constants.CAT_DECORATE_SHEET_CURRENT, DataStore.getDecorateList_Current());
			}
		}
	}

	/// <summary>
	/// Handles a tap on a list unit; cmd is not read, and param must be a valid index into both
	/// showItemList and dataList. It moves the highlight to the tapped unit, records it as
	/// selected, then acts by sheet. Background sends code 3 with the itemId and shows no preview;
	/// backpack shows the preview at (1, 1) with no callback; current shows the preview at the
	/// item's saved posX, posY and sends code 7 with its itemUid.
	/// </summary>
	private void onDecorateListItemResponse(int cmd, int param)
	{
		GameObject gameObject = null;
		UserItemUnit userItemUnit = null;
		int num = this.showItemList.length;
		// Clearing every highlight first keeps exactly one unit marked.
		for (int i = 0; i < num; i++)
		{
			gameObject = (this.showItemList[i] as GameObject);
			((ui_DecorateListUnit)gameObject.GetComponent(typeof(ui_DecorateListUnit))).markSelected(false);
		}
		gameObject = (this.showItemList[param] as GameObject);
		((ui_DecorateListUnit)gameObject.GetComponent(typeof(ui_DecorateListUnit))).markSelected(true);
		this.currentSelectObjIndex = param;
		userItemUnit = (this.dataList[param] as UserItemUnit);
		if (this.currentSheet != Constants.CAT_DECORATE_SHEET_BACKGROUND)
		{
			if (this.currentSheet != Constants.CAT_DECORATE_SHEET_BACKPACK)
			{
				if (this.currentSheet == Constants.CAT_DECORATE_SHEET_CURRENT)
				{
					this.setTempDecorateObject(true, userItemUnit.itemId, new Vector2(userItemUnit.posX, userItemUnit.posY));
					if (this.cbFunc != null)
					{
						this.cbFunc.Call(new object[]
						{
							(object)7,
							(object)this.currentSheet,
							(object)userItemUnit.itemUid,
							(object)Vector2.zero
						});
					}
				}
			}
			else
			{
				this.setTempDecorateObject(true, userItemUnit.itemId, new Vector2(1f, 1f));
			}
		}
		else if (this.cbFunc != null)
		{
			this.cbFunc.Call(new object[]
			{
				(object)3,
				(object)this.currentSheet,
				(object)userItemUnit.itemId,
				(object)Vector2.zero
			});
		}
		// The selection controls appear for every sheet, so the tabs stay locked until Delete,
		// Done or Cancel resets the index to -1.
		this.setControlVisible(true);
	}

	/// <summary>
	/// Sets the preview sprite size for each listed item id, width first and then height; an id not
	/// listed keeps the size it had before.
	/// </summary>
	private void setSize(int id)
	{
		switch (id)
		{
		// Each case writes the width while keeping the old height, then the height while keeping
		// the new width.
		case 50401:
		{
			this.iconTempDecorate.size = new Vector2(65.5f, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 66);
		}
			break;
		case 50402:
		{
			this.iconTempDecorate.size = new Vector2(84.5f, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 68);
		}
			break;
		case 50403:
		{
			this.iconTempDecorate.size = new Vector2(219.5f, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 254);
		}
			break;
		case 50404:
		{
			this.iconTempDecorate.size = new Vector2(251.5f, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 269.5f);
		}
			break;
		case 50405:
		{
			this.iconTempDecorate.size = new Vector2(211.5f, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 195);
		}
			break;
		case 50406:
		{
			this.iconTempDecorate.size = new Vector2(99.5f, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 69.5f);
		}
			break;
		case 50407:
		{
			this.iconTempDecorate.size = new Vector2(44, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 64.5f);
		}
			break;
		case 50408:
		{
			this.iconTempDecorate.size = new Vector2(89.5f, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 71.5f);
		}
			break;
		case 50409:
		{
			this.iconTempDecorate.size = new Vector2(89.5f, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 71.5f);
		}
			break;
		case 50410:
		{
			this.iconTempDecorate.size = new Vector2(89.5f, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 71.5f);
		}
			break;
		case 50411:
		{
			this.iconTempDecorate.size = new Vector2(89.5f, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 71.5f);
		}
			break;
		case 50412:
		{
			this.iconTempDecorate.size = new Vector2(95.5f, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 111.5f);
		}
			break;
		case 50413:
		{
			this.iconTempDecorate.size = new Vector2(186, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 97.5f);
		}
			break;
		case 50414:
		{
			this.iconTempDecorate.size = new Vector2(69.5f, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 66.5f);
		}
			break;
		case 50415:
		{
			this.iconTempDecorate.size = new Vector2(339, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 189);
		}
			break;
		case 50416:
		{
			this.iconTempDecorate.size = new Vector2(349, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 173);
		}
			break;
		case 50417:
		{
			this.iconTempDecorate.size = new Vector2(66, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 63.5f);
		}
			break;
		case 50418:
		{
			this.iconTempDecorate.size = new Vector2(62, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 63);
		}
			break;
		case 50419:
		{
			this.iconTempDecorate.size = new Vector2(275, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 260.5f);
		}
			break;
		case 50420:
		{
			this.iconTempDecorate.size = new Vector2(62, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 60.5f);
		}
			break;
		case 50421:
		{
			this.iconTempDecorate.size = new Vector2(62, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 60.5f);
		}
			break;
		case 50422:
		{
			this.iconTempDecorate.size = new Vector2(92.5f, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 163.5f);
		}
			break;
		case 50423:
		{
			this.iconTempDecorate.size = new Vector2(96, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 82);
		}
			break;
		case 50424:
		{
			this.iconTempDecorate.size = new Vector2(96, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 82);
		}
			break;
		case 50425:
		{
			this.iconTempDecorate.size = new Vector2(82.5f, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 175);
		}
			break;
		case 50426:
		{
			this.iconTempDecorate.size = new Vector2(82.5f, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 175);
		}
			break;
		case 50427:
		{
			this.iconTempDecorate.size = new Vector2(287.5f, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 219);
		}
			break;
		case 50428:
		{
			this.iconTempDecorate.size = new Vector2(287.5f, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 219);
		}
			break;
		case 50701:
		{
			this.iconTempDecorate.size = new Vector2(89.5f, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 71.5f);
		}
			break;
		case 50702:
		{
			this.iconTempDecorate.size = new Vector2(96, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 82);
		}
			break;
		case 50703:
		{
			this.iconTempDecorate.size = new Vector2(42, this.iconTempDecorate.size.y);
			this.iconTempDecorate.size = new Vector2(this.iconTempDecorate.size.x, 34.5f);
		}
			break;
		}
	}

	/// <summary>
	/// Runs no code.
	/// </summary>
	public virtual void Main()
	{
	}
}
