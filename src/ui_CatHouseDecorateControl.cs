using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ui_CatHouseDecorateControl : MonoBehaviour
{
	private string OBJECT_NAME;

	private string OBJECT_NAME_ICON_IMAGE;

	private string OBJECT_NAME_ICON_NUMBER;

	private string OBJECT_NAME_ICON_NUMBER_UNIT;

	private string RES_DECORATE_DIR;

	public ICallable cbFunc;

	public GameObject uiHandler;

	public GameObject uiTempDecorate;

	public GameObject objectPrefab;

	private UnityScript.Lang.Array decorateItemPool;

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

	private float posShow;

	private float posHideStart;

	private float posHideEnd;

	private int status;

	private int SHOW_BASE_X;

	private bool bIsMouseDown;

	private int mouseStartX;

	private int mouseDragSensity;

	private bool bIsMouseDrag;

	private int currentSheet;

	private int currentSelectObjIndex;

	private int currentSelectObjUid;

	private Vector2 currentSelectObjPos;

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
	/// Must run before Update or setList. It looks up the fixed sprite names and records the shown
	/// and hidden y positions from uiHandler.
	/// </summary>
	public virtual void init()
	{
		ui_CatHouseDecorateControl uiCatHouseDecorateControl = this;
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
		// The hidden positions lie one full base screen height on either side of the authored
		// position. The panel's position in the scene at init is taken as the shown position.
		this.posHideStart = this.uiHandler.transform.position.y - Constants.BASE_SCREEN_HEIGHT;
		this.posHideEnd = this.uiHandler.transform.position.y + Constants.BASE_SCREEN_HEIGHT;
		uiCatHouseDecorateControl.onDecorateControlShowFinish();
		uiCatHouseDecorateControl.onDecorateControlHideFinish();
		// The panel starts parked at the entry position, off screen.
		float y = this.posHideStart;
		Vector3 position = this.uiHandler.transform.position;
		float num = position.y = y;
		Vector3 vector = this.uiHandler.transform.position = position;
		this.decorateItemPool = new UnityScript.Lang.Array();
		this.showItemList = new UnityScript.Lang.Array();
		this.dataList = new UnityScript.Lang.Array();
		// -1 means no list item is selected. Most of Update keys off this value.
		this.currentSelectObjIndex = -1;
	}

	private void clearData()
	{
		GameObject gameObject = null;
		int num = 0;
		int i = 0;
		// The count is read once before popping. Popping shrinks length, so testing length in the
		// loop would empty only about half the list.
		num = this.showItemList.length;
		while (i < num)
		{
			this.showItemList.pop();
			i++;
		}
		// The pool is never shrunk or destroyed. Each pooled item is hidden by scaling it to zero,
		// and its callback is cleared so a hidden item cannot report a pick. setList later reuses
		// these objects by index.
		num = this.decorateItemPool.length;
		int j = 0;
		while (j < num)
		{
			gameObject = (this.decorateItemPool[j] as GameObject);
			float num2 = 0f;
			Vector3 localScale = gameObject.transform.localScale;
			float num3 = localScale.y = num2;
			Vector3 vector = gameObject.transform.localScale = localScale;
			float num4 = num2;
			Vector3 localScale2 = gameObject.transform.localScale;
			float num5 = localScale2.x = num4;
			Vector3 vector2 = gameObject.transform.localScale = localScale2;
			((ui_DecorateListUnit)gameObject.GetComponent(typeof(ui_DecorateListUnit))).cbFunc = null;
			j++;
		}
	}

	/// <summary>
	/// Rebuilds the strip for one sheet from data. Entries are read as UserItemUnit, and pooled
	/// objects are reused before new ones are created.
	/// </summary>
	public virtual void setList(int type, UnityScript.Lang.Array data)
	{
		ui_CatHouseDecorateControl uiCatHouseDecorateControl = this;
		this.currentSheet = type;
		this.dataList = data;
		GameObject gameObject = null;
		UserItemUnit userItemUnit = null;
		int num = 0;
		int i = 0;
		uiCatHouseDecorateControl.clearData();
		num = this.dataList.length;
		int num2 = 0;
		while (num2 < num)
		{
			// The pool grows only by one at this exact index, so pool slot i always belongs to
			// createDecorateItem(i). That keeps the object names and indices in step.
			if (num2 >= this.decorateItemPool.length)
			{
				uiCatHouseDecorateControl.createDecorateItem(num2);
			}
			gameObject = (this.decorateItemPool[num2] as GameObject);
			int num3 = 1;
			Vector3 localScale = gameObject.transform.localScale;
			float num4 = localScale.y = num3;
			Vector3 vector = gameObject.transform.localScale = localScale;
			int num5 = num3;
			Vector3 localScale2 = gameObject.transform.localScale;
			float num6 = localScale2.x = num5;
			Vector3 vector2 = gameObject.transform.localScale = localScale2;
			// Items are laid out 90 units apart from x = -200 at a fixed y of -355. For example,
			// item 0 sits at -200 and item 3 at -200 + 270 = 70. The scroll limits in Update use
			// the same -200/200 bounds.
			int num7 = this.SHOW_BASE_X * -1 + num2 * 90;
			Vector3 position = gameObject.transform.position;
			float num8 = position.x = num7;
			Vector3 vector3 = gameObject.transform.position = position;
			int num9 = -355;
			Vector3 position2 = gameObject.transform.position;
			float num10 = position2.y = num9;
			Vector3 vector4 = gameObject.transform.position = position2;
			userItemUnit = this.dataList[num2] as UserItemUnit;
			((ui_DecorateListUnit)gameObject.GetComponent(typeof(ui_DecorateListUnit))).setData(num2, this.currentSheet, userItemUnit);
			((ui_DecorateListUnit)gameObject.GetComponent(typeof(ui_DecorateListUnit))).cbFunc = Callable.From(onDecorateListItemResponse);
			((ui_DecorateListUnit)gameObject.GetComponent(typeof(ui_DecorateListUnit))).markSelected(false);
			// showItemList index i always matches dataList index i. onDecorateListItemResponse and
			// the background highlight below both index one list with a position taken from the
			// other.
			this.showItemList.push(gameObject);
			num2++;
		}
		int num11 = this.currentSheet;
		// Only the background sheet pre-marks an entry: the one matching the house's current
		// background. The loop stops at the first match, so a repeated itemId marks only its first
		// occurrence.
		if (num11 == Constants.CAT_DECORATE_SHEET_BACKGROUND)
		{
			num = this.dataList.length;
			int j = 0;
			while (j < num)
			{
				userItemUnit = (this.dataList[j] as UserItemUnit);
				if (userItemUnit.itemId == DataStore.userCollectCatData.setCatHouseBackground)
				{
					GameObject gameObject2 = RuntimeServices.Coerce(this.showItemList[j], typeof(GameObject)) as GameObject;
					((ui_DecorateListUnit)gameObject2.GetComponent(typeof(ui_DecorateListUnit))).markSelected(true);
					break;
				}
				j++;
			}
		}
		// Switching sheets always drops back to the sheet and close buttons. The selection index
		// itself is not reset here; the sheet buttons refuse to switch while a selection exists.
		uiCatHouseDecorateControl.setControlVisible(false);
	}

	/// <summary>
	/// Builds one list entry under uiHandler: an icon sprite, plus a two-digit number made of tens
	/// ("_10", at x 5) and units ("_1", at x 25) sprites, each 20 by 20, driven by uiItem_NumIcon2.
	/// </summary>
	private void createDecorateItem(int index)
	{
		GameObject gameObject = new GameObject(RuntimeServices.op_Addition(this.OBJECT_NAME, index.ToString()));
		gameObject.transform.parent = this.uiHandler.transform;
		GameObject gameObject2 = UnityEngine.Object.Instantiate(this.objectPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		gameObject2.transform.parent = gameObject.transform;
		OTSprite component = gameObject2.GetComponent(typeof(OTSprite)) as OTSprite;
		((OTObject)component).name = RuntimeServices.op_Addition(this.OBJECT_NAME_ICON_IMAGE, index.ToString());
		GameObject gameObject3 = new GameObject(RuntimeServices.op_Addition(this.OBJECT_NAME_ICON_NUMBER, index.ToString()));
		gameObject3.transform.parent = gameObject.transform;
		GameObject gameObject4 = UnityEngine.Object.Instantiate(this.objectPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		gameObject4.transform.parent = gameObject3.transform;
		OTSprite component2 = gameObject4.GetComponent(typeof(OTSprite)) as OTSprite;
		((OTObject)component2).name = RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.OBJECT_NAME_ICON_NUMBER_UNIT, index.ToString()), "_10");
		int num = 5;
		Vector2 position = ((OTSprite)gameObject4.GetComponent(typeof(OTSprite))).position;
		float num2 = position.x = num;
		Vector2 vector = ((OTSprite)gameObject4.GetComponent(typeof(OTSprite))).position = position;
		int num3 = -25;
		Vector2 position2 = ((OTSprite)gameObject4.GetComponent(typeof(OTSprite))).position;
		float num4 = position2.y = num3;
		Vector2 vector2 = ((OTSprite)gameObject4.GetComponent(typeof(OTSprite))).position = position2;
		int num5 = 20;
		Vector2 size = ((OTSprite)gameObject4.GetComponent(typeof(OTSprite))).size;
		float num6 = size.y = num5;
		Vector2 vector3 = ((OTSprite)gameObject4.GetComponent(typeof(OTSprite))).size = size;
		int num7 = num5;
		Vector2 size2 = ((OTSprite)gameObject4.GetComponent(typeof(OTSprite))).size;
		float num8 = size2.x = num7;
		Vector2 vector4 = ((OTSprite)gameObject4.GetComponent(typeof(OTSprite))).size = size2;
		GameObject gameObject5 = UnityEngine.Object.Instantiate(this.objectPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		gameObject5.transform.parent = gameObject3.transform;
		OTSprite component3 = gameObject5.GetComponent(typeof(OTSprite)) as OTSprite;
		((OTObject)component3).name = RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.OBJECT_NAME_ICON_NUMBER_UNIT, index.ToString()), "_1");
		int num9 = 25;
		Vector2 position3 = ((OTSprite)gameObject5.GetComponent(typeof(OTSprite))).position;
		float num10 = position3.x = num9;
		Vector2 vector5 = ((OTSprite)gameObject5.GetComponent(typeof(OTSprite))).position = position3;
		int num11 = -25;
		Vector2 position4 = ((OTSprite)gameObject5.GetComponent(typeof(OTSprite))).position;
		float num12 = position4.y = num11;
		Vector2 vector6 = ((OTSprite)gameObject5.GetComponent(typeof(OTSprite))).position = position4;
		int num13 = 20;
		Vector2 size3 = ((OTSprite)gameObject5.GetComponent(typeof(OTSprite))).size;
		float num14 = size3.y = num13;
		Vector2 vector7 = ((OTSprite)gameObject5.GetComponent(typeof(OTSprite))).size = size3;
		int num15 = num13;
		Vector2 size4 = ((OTSprite)gameObject5.GetComponent(typeof(OTSprite))).size;
		float num16 = size4.x = num15;
		Vector2 vector8 = ((OTSprite)gameObject5.GetComponent(typeof(OTSprite))).size = size4;
		gameObject3.AddComponent(typeof(uiItem_NumIcon2));
		gameObject.AddComponent(typeof(ui_DecorateListUnit));
		this.decorateItemPool.push(gameObject);
	}

	/// <summary>
	/// The sheet and close buttons and the Delete, Done and Cancel buttons are never active
	/// together. Each button is hidden by alpha and has its input disabled along with it.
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
	/// The block sprite takes input only while the preview is shown. The preview texture is loaded
	/// from the Decorate folder by item id.
	/// </summary>
	private void setTempDecorateObject(bool show, int id, Vector2 pos)
	{
		ui_CatHouseDecorateControl uiCatHouseDecorateControl = this;
		if (show)
		{
			this.iconTempDecorateBlock.alpha = 1f;
			((OTObject)this.iconTempDecorateBlock).registerInput = true;
			this.iconTempDecorate.alpha = 1f;
			this.iconTempDecorate.image = (Resources.Load(RuntimeServices.op_Addition(this.RES_DECORATE_DIR, id.ToString())) as Texture);
			// The size comes from setSize. An id it does not list keeps whatever size the previous
			// preview had.
			uiCatHouseDecorateControl.setSize(id);
			float x = pos.x;
			Vector3 position = this.uiTempDecorate.transform.position;
			float num = position.x = x;
			Vector3 vector = this.uiTempDecorate.transform.position = position;
			float y = pos.y;
			Vector3 position2 = this.uiTempDecorate.transform.position;
			float num2 = position2.y = y;
			Vector3 vector2 = this.uiTempDecorate.transform.position = position2;
		}
		else
		{
			this.iconTempDecorateBlock.alpha = 0f;
			((OTObject)this.iconTempDecorateBlock).registerInput = false;
			this.iconTempDecorate.alpha = 0f;
		}
	}

	public virtual void actionShow()
	{
		// A new slide is ignored while one is running, so repeated show or hide requests cannot
		// stack tweens.
		if (this.status == Constants.UI_STATUS_MOVING)
		{
			return;
		}
		this.status = Constants.UI_STATUS_MOVING;
		// The panel is snapped to the start position before every show, so it always enters from
		// the same side. It hides by continuing to the opposite side, posHideEnd.
		float y = this.posHideStart;
		Vector3 position = this.uiHandler.transform.position;
		float num = position.y = y;
		Vector3 vector = this.uiHandler.transform.position = position;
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

	private void onDecorateControlShowFinish()
	{
		// The status check makes this a no-op unless a slide is in progress. The direct calls from
		// init therefore only fire the callback if status already equals UI_STATUS_MOVING.
		if (this.status == Constants.UI_STATUS_MOVING)
		{
			this.status = Constants.UI_STATUS_STANDBY;
			if (this.cbFunc != null)
			{
				// Callback arguments are always (code, sheet, id or uid, position). Codes used in
				// this class: 0 close pressed, 1 shown, 2 hidden, 3 background picked, 4 done, 5
				// cancel, 6 delete, 7 placed item picked.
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
	/// Hide ends at posHideEnd. The next actionShow resets the panel to posHideStart before sliding
	/// in.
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

	private void onDecorateControlHideFinish()
	{
		if (this.status == Constants.UI_STATUS_MOVING)
		{
			// After hiding, the status becomes UI_STATUS_CLOSE, so a later show is not blocked by
			// the moving guard.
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

	public virtual void Update()
	{
		ui_CatHouseDecorateControl uiCatHouseDecorateControl = this;
		// Close is refused while an item is selected. It is also ignored during a slide.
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
		// The drag also ends as soon as the pointer leaves the strip, not just when the button is
		// released over it.
		if (this.bIsMouseDown && !OT.Over(this.background))
		{
			this.bIsMouseDown = false;
		}
		if (Input.GetMouseButtonUp(0) && OT.Over(this.background))
		{
			this.bIsMouseDown = false;
		}
		// Drag scrolling moves every shown item by the mouse movement since the last frame.
		// mouseStartX is then reset, so each frame adds only its own delta. For example, start 300
		// and now 320 moves every item +20, and the next frame measures from 320.
		if (this.bIsMouseDown && this.showItemList.length > 0)
		{
			GameObject gameObject = null;
			int num = 0;
			// Dragging right is allowed only while the first item is still left of x = -200, the
			// starting slot. The return ends the whole Update for this frame, so clicks on the
			// buttons below are not handled in that frame.
			if (!(Input.mousePosition.x <= (float)this.mouseStartX))
			{
				gameObject = (this.showItemList[0] as GameObject);
				if (!(gameObject.transform.position.x < (float)(this.SHOW_BASE_X * -1)))
				{
					return;
				}
				num = 0;
				while (num < this.showItemList.length)
				{
					gameObject = (this.showItemList[num] as GameObject);
					float num4 = gameObject.transform.position.x - ((float)this.mouseStartX - Input.mousePosition.x);
					Vector3 position4 = gameObject.transform.position;
					float num5 = position4.x = num4;
					Vector3 vector2 = gameObject.transform.position = position4;
					num++;
				}
				this.mouseStartX = (int)Input.mousePosition.x;
			}
			else if (!(Input.mousePosition.x >= (float)this.mouseStartX))
			{
				gameObject = (this.showItemList[this.showItemList.length - 1] as GameObject);
				if (!(gameObject.transform.position.x > (float)this.SHOW_BASE_X))
				{
					return;
				}
				num = 0;
				while (num < this.showItemList.length)
				{
					gameObject = (this.showItemList[num] as GameObject);
					float num2 = gameObject.transform.position.x - ((float)this.mouseStartX - Input.mousePosition.x);
					Vector3 position3 = gameObject.transform.position;
					float num3 = position3.x = num2;
					Vector3 vector = gameObject.transform.position = position3;
					num++;
				}
				this.mouseStartX = (int)Input.mousePosition.x;
			}
		}
		// Dragging the preview needs both a press on the invisible block sprite and an active
		// selection. The block only takes input while a preview is shown.
		if (OT.Clicked(this.iconTempDecorateBlock) && this.currentSelectObjIndex != -1)
		{
			this.bIsMouseDrag = true;
		}
		if (Input.GetMouseButtonUp(0) && OT.Over(this.iconTempDecorateBlock))
		{
			this.bIsMouseDrag = false;
		}
		if (this.bIsMouseDrag && this.currentSelectObjIndex != -1)
		{
			// Screen pixels are converted to coordinates centred on the screen. The width and
			// height are halved with integer division. For example, mouse x 600 on a 1024-wide
			// screen gives 600 - 512 = 88.
			float num6 = Input.mousePosition.x - (float)(Screen.width / 2);
			Vector3 position5 = this.uiTempDecorate.transform.position;
			float num7 = position5.x = num6;
			Vector3 vector3 = this.uiTempDecorate.transform.position = position5;
			float y = Input.mousePosition.y - (float)(Screen.height / 2);
			Vector3 position6 = this.uiTempDecorate.transform.position;
			float num8 = position6.y = y;
			Vector3 vector4 = this.uiTempDecorate.transform.position = position6;
		}
		UserItemUnit userItemUnit = null;
		// Delete, Done and Cancel all need an active selection, because dataList is indexed with
		// currentSelectObjIndex. Each one then clears the selection, hides the preview and
		// restores the sheet buttons.
		if (OT.Clicked(this.btnSetDelete) && this.currentSelectObjIndex != -1)
		{
			Debug.Log("btnSetDelete");
			userItemUnit = (this.dataList[this.currentSelectObjIndex] as UserItemUnit);
			int num9 = this.currentSheet;
			if (num9 == Constants.CAT_DECORATE_SHEET_BACKGROUND)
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
			else if (num9 == Constants.CAT_DECORATE_SHEET_BACKPACK)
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
			else if (num9 == Constants.CAT_DECORATE_SHEET_CURRENT && this.cbFunc != null)
			{
				// Placed items on the current sheet are identified by itemUid. Background and
				// backpack entries are identified by itemId.
				this.cbFunc.Call(new object[]
				{
					(object)6,
					(object)this.currentSheet,
					(object)userItemUnit.itemUid,
					(object)Vector2.zero
				});
			}
			this.currentSelectObjIndex = -1;
			uiCatHouseDecorateControl.setTempDecorateObject(false, 0, Vector2.zero);
			uiCatHouseDecorateControl.setControlVisible(false);
		}
		if (OT.Clicked(this.btnSetDone) && this.currentSelectObjIndex != -1)
		{
			Debug.Log("btnSetDone");
			userItemUnit = (this.dataList[this.currentSelectObjIndex] as UserItemUnit);
			int num10 = this.currentSheet;
			// A background choice is sent with Vector2.zero. Backpack and placed items report
			// where the preview was dragged to.
			if (num10 == Constants.CAT_DECORATE_SHEET_BACKGROUND)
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
			else if (num10 == Constants.CAT_DECORATE_SHEET_BACKPACK)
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
			else if (num10 == Constants.CAT_DECORATE_SHEET_CURRENT && this.cbFunc != null)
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
			uiCatHouseDecorateControl.setTempDecorateObject(false, 0, Vector2.zero);
			uiCatHouseDecorateControl.setControlVisible(false);
		}
		if (OT.Clicked(this.btnSetCancel) && this.currentSelectObjIndex != -1)
		{
			Debug.Log("btnSetCancel");
			userItemUnit = (this.dataList[this.currentSelectObjIndex] as UserItemUnit);
			int num11 = this.currentSheet;
			// Cancel on the background sheet sends 0 in place of an id. On the backpack sheet no
			// callback is made at all. Only a placed item reports its uid and position back.
			if (num11 == Constants.CAT_DECORATE_SHEET_BACKGROUND)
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
			else if (num11 != Constants.CAT_DECORATE_SHEET_BACKPACK)
			{
				if (num11 == Constants.CAT_DECORATE_SHEET_CURRENT && this.cbFunc != null)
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
			uiCatHouseDecorateControl.setTempDecorateObject(false, 0, Vector2.zero);
			uiCatHouseDecorateControl.setControlVisible(false);
		}
		// The sheet buttons do nothing while the panel is sliding, while that sheet is already
		// shown, or while an item is selected. The returns also end this frame's Update.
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
				uiCatHouseDecorateControl.setList(Constants.CAT_DECORATE_SHEET_BACKGROUND, DataStore.getDecorateList_Background());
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
				uiCatHouseDecorateControl.setList(Constants.CAT_DECORATE_SHEET_BACKPACK, DataStore.getDecorateList_Backpack());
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
				uiCatHouseDecorateControl.setList(Constants.CAT_DECORATE_SHEET_CURRENT, DataStore.getDecorateList_Current());
			}
		}
	}

	/// <summary>
	/// Called by a list unit with its list index as param; cmd is not read. All marks are cleared
	/// first so that exactly one entry shows as selected.
	/// </summary>
	private void onDecorateListItemResponse(int cmd, int param)
	{
		ui_CatHouseDecorateControl uiCatHouseDecorateControl = this;
		GameObject gameObject = null;
		UserItemUnit userItemUnit = null;
		int num = this.showItemList.length;
		for (int i = 0; i < num; i++)
		{
			gameObject = (RuntimeServices.Coerce(this.showItemList[i], typeof(GameObject)) as GameObject);
			((ui_DecorateListUnit)gameObject.GetComponent(typeof(ui_DecorateListUnit))).markSelected(false);
		}
		gameObject = (RuntimeServices.Coerce(this.showItemList[param], typeof(GameObject)) as GameObject);
		((ui_DecorateListUnit)gameObject.GetComponent(typeof(ui_DecorateListUnit))).markSelected(true);
		this.currentSelectObjIndex = param;
		userItemUnit = (this.dataList[param] as UserItemUnit);
		int num2 = this.currentSheet;
		// Background picks go straight to the caller (code 3) with no preview. Backpack items get
		// a preview starting at (1, 1). Placed items get a preview at their saved position and
		// notify the caller with code 7 and their uid.
		if (num2 != Constants.CAT_DECORATE_SHEET_BACKGROUND)
		{
			if (num2 != Constants.CAT_DECORATE_SHEET_BACKPACK)
			{
				if (num2 == Constants.CAT_DECORATE_SHEET_CURRENT)
				{
					uiCatHouseDecorateControl.setTempDecorateObject(true, userItemUnit.itemId, new Vector2(userItemUnit.posX, userItemUnit.posY));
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
				uiCatHouseDecorateControl.setTempDecorateObject(true, userItemUnit.itemId, new Vector2(1f, 1f));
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
		// Any pick swaps the sheet buttons for Delete, Done and Cancel, including on the
		// background sheet, where no preview appears.
		uiCatHouseDecorateControl.setControlVisible(true);
	}

	/// <summary>
	/// Fixed preview sizes per item id. Any id not listed falls through and leaves the size
	/// unchanged.
	/// </summary>
	private void setSize(int id)
	{
		switch (id)
		{
		case 50401:
		{
			float num = 65.5f;
			Vector2 size = this.iconTempDecorate.size;
			float num2 = size.x = num;
			Vector2 vector = this.iconTempDecorate.size = size;
			int num3 = 66;
			Vector2 size2 = this.iconTempDecorate.size;
			float num4 = size2.y = num3;
			Vector2 vector2 = this.iconTempDecorate.size = size2;
		}
			break;
		case 50402:
		{
			float num5 = 84.5f;
			Vector2 size3 = this.iconTempDecorate.size;
			float num6 = size3.x = num5;
			Vector2 vector3 = this.iconTempDecorate.size = size3;
			int num7 = 68;
			Vector2 size4 = this.iconTempDecorate.size;
			float num8 = size4.y = num7;
			Vector2 vector4 = this.iconTempDecorate.size = size4;
		}
			break;
		case 50403:
		{
			float num9 = 219.5f;
			Vector2 size5 = this.iconTempDecorate.size;
			float num10 = size5.x = num9;
			Vector2 vector5 = this.iconTempDecorate.size = size5;
			int num11 = 254;
			Vector2 size6 = this.iconTempDecorate.size;
			float num12 = size6.y = num11;
			Vector2 vector6 = this.iconTempDecorate.size = size6;
		}
			break;
		case 50404:
		{
			float num13 = 251.5f;
			Vector2 size7 = this.iconTempDecorate.size;
			float num14 = size7.x = num13;
			Vector2 vector7 = this.iconTempDecorate.size = size7;
			float num15 = 269.5f;
			Vector2 size8 = this.iconTempDecorate.size;
			float num16 = size8.y = num15;
			Vector2 vector8 = this.iconTempDecorate.size = size8;
		}
			break;
		case 50405:
		{
			float num17 = 211.5f;
			Vector2 size9 = this.iconTempDecorate.size;
			float num18 = size9.x = num17;
			Vector2 vector9 = this.iconTempDecorate.size = size9;
			int num19 = 195;
			Vector2 size10 = this.iconTempDecorate.size;
			float num20 = size10.y = num19;
			Vector2 vector10 = this.iconTempDecorate.size = size10;
		}
			break;
		case 50406:
		{
			float num21 = 99.5f;
			Vector2 size11 = this.iconTempDecorate.size;
			float num22 = size11.x = num21;
			Vector2 vector11 = this.iconTempDecorate.size = size11;
			float num23 = 69.5f;
			Vector2 size12 = this.iconTempDecorate.size;
			float num24 = size12.y = num23;
			Vector2 vector12 = this.iconTempDecorate.size = size12;
		}
			break;
		case 50407:
		{
			int num25 = 44;
			Vector2 size13 = this.iconTempDecorate.size;
			float num26 = size13.x = num25;
			Vector2 vector13 = this.iconTempDecorate.size = size13;
			float num27 = 64.5f;
			Vector2 size14 = this.iconTempDecorate.size;
			float num28 = size14.y = num27;
			Vector2 vector14 = this.iconTempDecorate.size = size14;
		}
			break;
		case 50408:
		{
			float num29 = 89.5f;
			Vector2 size15 = this.iconTempDecorate.size;
			float num30 = size15.x = num29;
			Vector2 vector15 = this.iconTempDecorate.size = size15;
			float num31 = 71.5f;
			Vector2 size16 = this.iconTempDecorate.size;
			float num32 = size16.y = num31;
			Vector2 vector16 = this.iconTempDecorate.size = size16;
		}
			break;
		case 50409:
		{
			float num33 = 89.5f;
			Vector2 size17 = this.iconTempDecorate.size;
			float num34 = size17.x = num33;
			Vector2 vector17 = this.iconTempDecorate.size = size17;
			float num35 = 71.5f;
			Vector2 size18 = this.iconTempDecorate.size;
			float num36 = size18.y = num35;
			Vector2 vector18 = this.iconTempDecorate.size = size18;
		}
			break;
		case 50410:
		{
			float num37 = 89.5f;
			Vector2 size19 = this.iconTempDecorate.size;
			float num38 = size19.x = num37;
			Vector2 vector19 = this.iconTempDecorate.size = size19;
			float num39 = 71.5f;
			Vector2 size20 = this.iconTempDecorate.size;
			float num40 = size20.y = num39;
			Vector2 vector20 = this.iconTempDecorate.size = size20;
		}
			break;
		case 50411:
		{
			float num41 = 89.5f;
			Vector2 size21 = this.iconTempDecorate.size;
			float num42 = size21.x = num41;
			Vector2 vector21 = this.iconTempDecorate.size = size21;
			float num43 = 71.5f;
			Vector2 size22 = this.iconTempDecorate.size;
			float num44 = size22.y = num43;
			Vector2 vector22 = this.iconTempDecorate.size = size22;
		}
			break;
		case 50412:
		{
			float num45 = 95.5f;
			Vector2 size23 = this.iconTempDecorate.size;
			float num46 = size23.x = num45;
			Vector2 vector23 = this.iconTempDecorate.size = size23;
			float num47 = 111.5f;
			Vector2 size24 = this.iconTempDecorate.size;
			float num48 = size24.y = num47;
			Vector2 vector24 = this.iconTempDecorate.size = size24;
		}
			break;
		case 50413:
		{
			int num49 = 186;
			Vector2 size25 = this.iconTempDecorate.size;
			float num50 = size25.x = num49;
			Vector2 vector25 = this.iconTempDecorate.size = size25;
			float num51 = 97.5f;
			Vector2 size26 = this.iconTempDecorate.size;
			float num52 = size26.y = num51;
			Vector2 vector26 = this.iconTempDecorate.size = size26;
		}
			break;
		case 50414:
		{
			float num53 = 69.5f;
			Vector2 size27 = this.iconTempDecorate.size;
			float num54 = size27.x = num53;
			Vector2 vector27 = this.iconTempDecorate.size = size27;
			float num55 = 66.5f;
			Vector2 size28 = this.iconTempDecorate.size;
			float num56 = size28.y = num55;
			Vector2 vector28 = this.iconTempDecorate.size = size28;
		}
			break;
		case 50415:
		{
			int num57 = 339;
			Vector2 size29 = this.iconTempDecorate.size;
			float num58 = size29.x = num57;
			Vector2 vector29 = this.iconTempDecorate.size = size29;
			int num59 = 189;
			Vector2 size30 = this.iconTempDecorate.size;
			float num60 = size30.y = num59;
			Vector2 vector30 = this.iconTempDecorate.size = size30;
		}
			break;
		case 50416:
		{
			int num61 = 349;
			Vector2 size31 = this.iconTempDecorate.size;
			float num62 = size31.x = num61;
			Vector2 vector31 = this.iconTempDecorate.size = size31;
			int num63 = 173;
			Vector2 size32 = this.iconTempDecorate.size;
			float num64 = size32.y = num63;
			Vector2 vector32 = this.iconTempDecorate.size = size32;
		}
			break;
		case 50417:
		{
			int num65 = 66;
			Vector2 size33 = this.iconTempDecorate.size;
			float num66 = size33.x = num65;
			Vector2 vector33 = this.iconTempDecorate.size = size33;
			float num67 = 63.5f;
			Vector2 size34 = this.iconTempDecorate.size;
			float num68 = size34.y = num67;
			Vector2 vector34 = this.iconTempDecorate.size = size34;
		}
			break;
		case 50418:
		{
			int num69 = 62;
			Vector2 size35 = this.iconTempDecorate.size;
			float num70 = size35.x = num69;
			Vector2 vector35 = this.iconTempDecorate.size = size35;
			int num71 = 63;
			Vector2 size36 = this.iconTempDecorate.size;
			float num72 = size36.y = num71;
			Vector2 vector36 = this.iconTempDecorate.size = size36;
		}
			break;
		case 50419:
		{
			int num73 = 275;
			Vector2 size37 = this.iconTempDecorate.size;
			float num74 = size37.x = num73;
			Vector2 vector37 = this.iconTempDecorate.size = size37;
			float num75 = 260.5f;
			Vector2 size38 = this.iconTempDecorate.size;
			float num76 = size38.y = num75;
			Vector2 vector38 = this.iconTempDecorate.size = size38;
		}
			break;
		case 50420:
		{
			int num77 = 62;
			Vector2 size39 = this.iconTempDecorate.size;
			float num78 = size39.x = num77;
			Vector2 vector39 = this.iconTempDecorate.size = size39;
			float num79 = 60.5f;
			Vector2 size40 = this.iconTempDecorate.size;
			float num80 = size40.y = num79;
			Vector2 vector40 = this.iconTempDecorate.size = size40;
		}
			break;
		case 50421:
		{
			int num81 = 62;
			Vector2 size41 = this.iconTempDecorate.size;
			float num82 = size41.x = num81;
			Vector2 vector41 = this.iconTempDecorate.size = size41;
			float num83 = 60.5f;
			Vector2 size42 = this.iconTempDecorate.size;
			float num84 = size42.y = num83;
			Vector2 vector42 = this.iconTempDecorate.size = size42;
		}
			break;
		case 50422:
		{
			float num85 = 92.5f;
			Vector2 size43 = this.iconTempDecorate.size;
			float num86 = size43.x = num85;
			Vector2 vector43 = this.iconTempDecorate.size = size43;
			float num87 = 163.5f;
			Vector2 size44 = this.iconTempDecorate.size;
			float num88 = size44.y = num87;
			Vector2 vector44 = this.iconTempDecorate.size = size44;
		}
			break;
		case 50423:
		{
			int num89 = 96;
			Vector2 size45 = this.iconTempDecorate.size;
			float num90 = size45.x = num89;
			Vector2 vector45 = this.iconTempDecorate.size = size45;
			int num91 = 82;
			Vector2 size46 = this.iconTempDecorate.size;
			float num92 = size46.y = num91;
			Vector2 vector46 = this.iconTempDecorate.size = size46;
		}
			break;
		case 50424:
		{
			int num93 = 96;
			Vector2 size47 = this.iconTempDecorate.size;
			float num94 = size47.x = num93;
			Vector2 vector47 = this.iconTempDecorate.size = size47;
			int num95 = 82;
			Vector2 size48 = this.iconTempDecorate.size;
			float num96 = size48.y = num95;
			Vector2 vector48 = this.iconTempDecorate.size = size48;
		}
			break;
		case 50425:
		{
			float num97 = 82.5f;
			Vector2 size49 = this.iconTempDecorate.size;
			float num98 = size49.x = num97;
			Vector2 vector49 = this.iconTempDecorate.size = size49;
			int num99 = 175;
			Vector2 size50 = this.iconTempDecorate.size;
			float num100 = size50.y = num99;
			Vector2 vector50 = this.iconTempDecorate.size = size50;
		}
			break;
		case 50426:
		{
			float num101 = 82.5f;
			Vector2 size51 = this.iconTempDecorate.size;
			float num102 = size51.x = num101;
			Vector2 vector51 = this.iconTempDecorate.size = size51;
			int num103 = 175;
			Vector2 size52 = this.iconTempDecorate.size;
			float num104 = size52.y = num103;
			Vector2 vector52 = this.iconTempDecorate.size = size52;
		}
			break;
		case 50427:
		{
			float num105 = 287.5f;
			Vector2 size53 = this.iconTempDecorate.size;
			float num106 = size53.x = num105;
			Vector2 vector53 = this.iconTempDecorate.size = size53;
			int num107 = 219;
			Vector2 size54 = this.iconTempDecorate.size;
			float num108 = size54.y = num107;
			Vector2 vector54 = this.iconTempDecorate.size = size54;
		}
			break;
		case 50428:
		{
			float num109 = 287.5f;
			Vector2 size55 = this.iconTempDecorate.size;
			float num110 = size55.x = num109;
			Vector2 vector55 = this.iconTempDecorate.size = size55;
			int num111 = 219;
			Vector2 size56 = this.iconTempDecorate.size;
			float num112 = size56.y = num111;
			Vector2 vector56 = this.iconTempDecorate.size = size56;
		}
			break;
		case 50701:
		{
			float num113 = 89.5f;
			Vector2 size57 = this.iconTempDecorate.size;
			float num114 = size57.x = num113;
			Vector2 vector57 = this.iconTempDecorate.size = size57;
			float num115 = 71.5f;
			Vector2 size58 = this.iconTempDecorate.size;
			float num116 = size58.y = num115;
			Vector2 vector58 = this.iconTempDecorate.size = size58;
		}
			break;
		case 50702:
		{
			int num117 = 96;
			Vector2 size59 = this.iconTempDecorate.size;
			float num118 = size59.x = num117;
			Vector2 vector59 = this.iconTempDecorate.size = size59;
			int num119 = 82;
			Vector2 size60 = this.iconTempDecorate.size;
			float num120 = size60.y = num119;
			Vector2 vector60 = this.iconTempDecorate.size = size60;
		}
			break;
		case 50703:
		{
			int num121 = 42;
			Vector2 size61 = this.iconTempDecorate.size;
			float num122 = size61.x = num121;
			Vector2 vector61 = this.iconTempDecorate.size = size61;
			float num123 = 34.5f;
			Vector2 size62 = this.iconTempDecorate.size;
			float num124 = size62.y = num123;
			Vector2 vector62 = this.iconTempDecorate.size = size62;
		}
			break;
		}
	}

	public virtual void Main()
	{
	}
}
