/*
 * Runs the in-game status banner: it shows the level's time or move count as three digits, a score
 * progress bar and a skill bar whose masks shrink as values rise, and the count and toggle state
 * of one backpack item. init must run first, because it caches every component and sprite the
 * other methods use; setData then configures the banner for a level and reads the item count
 * through updateItem. The game calls updateMainValue, updateProgress and updateUseSkill as values
 * change, and Update reports use-item button clicks to cbFunc. progressTarget and useItemNumber
 * are set by setData and updateItem and read by the methods that draw or react to them.
 */
using System;
using System.Collections;
using UnityScript.Lang;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

using Boo.Lang;
using Boo.Lang.Runtime;

using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class ui_Game_Banner : MonoBehaviour {

	public ui_Game_Banner() : 
			base() {
		this.RES_DIR = "UI/Game/";
		this.RES_NAME_MAIN_VALUE = "UI/Game/gameValue";
		this.RES_NAME_USE_ITEM = "UI/Game/btnUseItem";
		// Widths of the full progress and skill bars; the masks are sized as fractions of these.
		this.FULL_PROGRESS_SIZE_X = 425;
		this.FULL_SKILL_SIZE_X = 260;
	}

	/// <summary>
	/// The public uiUseItemNumber, uiProgressCurrent, uiProgressTarget, uiSkillCurrent and
	/// uiSkillTarget objects must be assigned and carry the numeric display components, and the
	/// named scene objects must exist, or the lookups and casts fail. The item count sprite starts
	/// hidden at alpha 0 until updateItem finds a positive count.
	/// </summary>
	public virtual void init() {
		this.actorUseItemNumber = ((uiItem_NumIcon2)(this.uiUseItemNumber.GetComponent(typeof(uiItem_NumIcon2))));
		this.actorUseItemNumber.init("ICON_UseItemNumber");
		this.actorProgressCurrent = ((uiItem_NumIcon6)(this.uiProgressCurrent.GetComponent(typeof(uiItem_NumIcon6))));
		this.actorProgressCurrent.init("ICON_ProgressCurrent");
		this.actorProgressTarget = ((uiItem_NumIcon6)(this.uiProgressTarget.GetComponent(typeof(uiItem_NumIcon6))));
		this.actorProgressTarget.init("ICON_ProgressTarget");
		this.actorSkillCurrent = ((uiItem_NumIcon2)(this.uiSkillCurrent.GetComponent(typeof(uiItem_NumIcon2))));
		this.actorSkillCurrent.init("ICON_UseSkillCurrent");
		this.actorSkillTarget = ((uiItem_NumIcon2)(this.uiSkillTarget.GetComponent(typeof(uiItem_NumIcon2))));
		this.actorSkillTarget.init("ICON_UseSkillTarget");
		this.iconMainValue1 = ((OTSprite)(GameObject.Find("ICON_MainValue1").GetComponent(typeof(OTSprite))));
		this.iconMainValue2 = ((OTSprite)(GameObject.Find("ICON_MainValue2").GetComponent(typeof(OTSprite))));
		this.iconMainValue3 = ((OTSprite)(GameObject.Find("ICON_MainValue3").GetComponent(typeof(OTSprite))));
		this.iconMainType = ((OTSprite)(GameObject.Find("ICON_MainType").GetComponent(typeof(OTSprite))));
		this.btnUseItem = ((OTSprite)(GameObject.Find("BTN_UseItem").GetComponent(typeof(OTSprite))));
		this.iconUseItemNumber = ((OTSprite)(GameObject.Find("ICON_UseItemNumber").GetComponent(typeof(OTSprite))));
		this.iconUseItemNumber.alpha = 0;
		this.iconProgressMask = ((OTSprite)(GameObject.Find("ICON_ProgressMask").GetComponent(typeof(OTSprite))));
		this.iconProgressBar = ((OTSprite)(GameObject.Find("ICON_ProgressBar").GetComponent(typeof(OTSprite))));
		this.iconSkillMask = ((OTSprite)(GameObject.Find("ICON_SkillMask").GetComponent(typeof(OTSprite))));
		this.iconSkillBar = ((OTSprite)(GameObject.Find("ICON_SkillBar").GetComponent(typeof(OTSprite))));
	}

	/// <summary>
	/// Only the first score-type mission sets progressTarget; with none, it stays 0 and
	/// updateProgress shows a full bar.
	/// </summary>
	public virtual void setData(GameLevelData data) {
		this.mainType = data.levelType;
		// Any other level type leaves iconMainType's image as it was.
		if (this.mainType == Constants.GAME_MAIN_TYPE_TIME) {
			this.iconMainType.image = ((Texture)(Resources.Load(this.RES_DIR + "iconTextTime")));
		}
		else if (this.mainType == Constants.GAME_MAIN_TYPE_STEP) {
			this.iconMainType.image = ((Texture)(Resources.Load(this.RES_DIR + "iconTextMove")));
		}
		this.updateMainValue(data.levelTypeValue);
		int length = data.objectList.length;
		for (int i = 0; i < length; i++) {
			// Entries are cast with as, so an entry that is not MissionObjectData becomes null and
			// throws on the next line.
			MissionObjectData missionObjectData = data.objectList[i] as MissionObjectData;
			if (missionObjectData.objectType == Constants.GAME_OBJECT_TYPE_SCORE) {
				this.progressTarget = missionObjectData.objectScore;
				this.actorProgressCurrent.setNumber(0, false);
				this.actorProgressTarget.setNumber((int)this.progressTarget, false);
				break;
			}
		}
		this.updateItem();
	}

	/// <summary>
	/// Draws val as three digit images: 125 gives 1, leaves 25 which gives 2, leaves 5 which gives
	/// 5. A negative value takes both else branches and keeps its sign through %, so -5 stays -5
	/// after % 100 and % 10, and the final clamp shows 000. Values from 0 to 999 map to one digit
	/// image per sprite.
	/// </summary>
	public virtual void updateMainValue(int val) {
		if (val >= 100) {
			this.iconMainValue1.image = ((Texture)(Resources.Load(this.RES_NAME_MAIN_VALUE + (val / 100).ToString())));
			val %= 100;
		}
		else {
			this.iconMainValue1.image = ((Texture)(Resources.Load(this.RES_NAME_MAIN_VALUE + "0")));
			val %= 100;
		}
		if (val >= 10) {
			this.iconMainValue2.image = ((Texture)(Resources.Load(this.RES_NAME_MAIN_VALUE + (val / 10).ToString())));
			val %= 10;
		}
		else {
			this.iconMainValue2.image = ((Texture)(Resources.Load(this.RES_NAME_MAIN_VALUE + "0")));
			val %= 10;
		}
		if (val < 0) {
			val = 0;
		}
		this.iconMainValue3.image = ((Texture)(Resources.Load(this.RES_NAME_MAIN_VALUE + System.Convert.ToString(val))));
	}

	/// <summary>
	/// The mask covers the unfilled part of the bar: with target 1000 and val 250, the mask is 425
	/// - 0.25 * 425 = 318.75 wide. Values past the target, or a target of 0, leave it 0 wide.
	/// </summary>
	public virtual void updateProgress(float val) {
		// The counter shows the value truncated toward zero, while the mask uses the fractional
		// value.
		this.actorProgressCurrent.setNumber((int)val, false);
		float maskWidth = this.FULL_PROGRESS_SIZE_X - ((val / this.progressTarget) * this.FULL_PROGRESS_SIZE_X);
		if (!(maskWidth > 0)) {
			maskWidth = 0;
		}
		Vector2 size = this.iconProgressMask.size;
		size.x = maskWidth;
		this.iconProgressMask.size = size;
	}

	/// <summary>
	/// val is capped at target so the bar never overfills: with target 20 and val 5 the mask is 260
	/// - 0.25 * 260 = 195 wide, and any val of 20 or more gives 0.
	/// </summary>
	public virtual void updateUseSkill(float val, float target) {
		if (!(val < target)) {
			val = target;
		}
		this.actorSkillCurrent.setNumber((int)val, false);
		this.actorSkillTarget.setNumber((int)target, false);
		float maskWidth = this.FULL_SKILL_SIZE_X - ((val / target) * this.FULL_SKILL_SIZE_X);
		Vector2 size = this.iconSkillMask.size;
		size.x = maskWidth;
		this.iconSkillMask.size = size;
	}

	/// <summary>
	/// Scans the backpack for the first entry whose itemId is 50201; with no match, useItemNumber
	/// and the button images keep their previous state. Each call also cancels any active use
	/// state, and on a match the button image is set to Off or Available to fit the count.
	/// </summary>
	public virtual void updateItem() {
		this.bIsUsingItem = false;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(DataStore.userBackpackData.userItemList);
		try {
			for (; enumerator.MoveNext(); ) {
				object obj = enumerator.Current;
				if (!(obj is UserItemUnit)) {
					obj = RuntimeServices.Coerce(obj, typeof(UserItemUnit));
				}
				UserItemUnit userItemUnit = (UserItemUnit)obj;
				if (userItemUnit.itemId == 50201) {
					this.useItemNumber = userItemUnit.number;
					UnityRuntimeServices.Update(enumerator, userItemUnit);
					this.actorUseItemNumber.setNumber(this.useItemNumber, true);
					if (userItemUnit.number <= 0) {
						this.iconUseItemNumber.alpha = 0;
						this.actorUseItemNumber.setHide();
						this.btnUseItem.image = ((Texture)(Resources.Load(this.RES_NAME_USE_ITEM + "Off")));
					}
					else {
						this.iconUseItemNumber.alpha = 1;
						this.btnUseItem.image = ((Texture)(Resources.Load(this.RES_NAME_USE_ITEM + "Available")));
					}
					break;
				}
			}
		}
		finally {
			IDisposable disposable = enumerator as IDisposable;
			if (disposable != null) {
				disposable.Dispose();
			}
		}
	}

	public virtual void Update() {
		if (OT.Clicked(this.btnUseItem)) {
			// useItemNumber is 0 until updateItem finds the item, so clicks do nothing before then
			// or once the count runs out.
			if (this.useItemNumber <= 0) {
				return;
			}
			// A second click cancels: the button returns to Available and cbFunc receives 0, while
			// the first click switches to On and sends Constants.GAME_SKILL_CLEAR_ONE_BLOCK. The
			// state flips even when cbFunc is null.
			if (this.bIsUsingItem) {
				this.bIsUsingItem = false;
				this.btnUseItem.image = ((Texture)(Resources.Load(this.RES_NAME_USE_ITEM + "Available")));
				if (this.cbFunc != null) {
					this.cbFunc.Call(new object[]{
						0
					});
				}
			}
			else {
				this.bIsUsingItem = true;
				this.btnUseItem.image = ((Texture)(Resources.Load(this.RES_NAME_USE_ITEM + "On")));
				if (this.cbFunc != null) {
					this.cbFunc.Call(new object[]{
						Constants.GAME_SKILL_CLEAR_ONE_BLOCK
					});
				}
			}
		}
	}

	public virtual void Main() {
	}

	private string RES_DIR;

	private string RES_NAME_MAIN_VALUE;

	private string RES_NAME_USE_ITEM;

	private float FULL_PROGRESS_SIZE_X;

	private float FULL_SKILL_SIZE_X;

	public ICallable cbFunc;

	public GameObject uiHandler;

	public GameObject uiUseItemNumber;

	private uiItem_NumIcon2 actorUseItemNumber;

	public GameObject uiProgressCurrent;

	private uiItem_NumIcon6 actorProgressCurrent;

	public GameObject uiProgressTarget;

	private uiItem_NumIcon6 actorProgressTarget;

	public GameObject uiSkillCurrent;

	private uiItem_NumIcon2 actorSkillCurrent;

	public GameObject uiSkillTarget;

	private uiItem_NumIcon2 actorSkillTarget;

	private OTSprite iconMainValue1;

	private OTSprite iconMainValue2;

	private OTSprite iconMainValue3;

	private OTSprite iconMainType;

	private OTSprite btnUseItem;

	private OTSprite iconUseItemNumber;

	private OTSprite iconProgressMask;

	private OTSprite iconProgressBar;

	private OTSprite iconSkillMask;

	private OTSprite iconSkillBar;

	private int mainType;

	/// <summary>
	/// A float, so updateProgress divides without integer truncation.
	/// </summary>
	private float progressTarget;

	private int useItemNumber;

	/// <summary>
	/// True while the use-item button is in its On state; cleared by a second click or by
	/// updateItem.
	/// </summary>
	private bool bIsUsingItem;
}
