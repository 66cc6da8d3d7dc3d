/*
 * Fills one cell of a decorate item list from a UserItemUnit. setData binds the cell to a slot
 * index and a sheet type, finds the count display and icon sprite by name plus index, and sets the
 * icon texture from the item id. Only the backpack sheet shows a count; background and current
 * sheets hide it. markSelected dims the icon, and Update reports clicks through cbFunc, which
 * callers assign directly.
 */
using System;
using System.Runtime.CompilerServices;

using Boo.Lang;
using UnityEngine;

[Serializable]
public class ui_DecorateListUnit : MonoBehaviour
{
	private string OBJECT_NAME = "UI_DecorateUnitItem";
	private string OBJECT_NAME_ICON_IMAGE = "ICON_DecorateUnitItem";
	private string OBJECT_NAME_ICON_NUMBER = "UI_DecorateUnitNumber";
	private string OBJECT_NAME_ICON_NUMBER_UNIT = "ICON_DecorateUnitNumber";
	/// <summary>
	/// Icons load from this folder plus the numeric item id, so item 12 gives "Icon/12".
	/// </summary>
	private string RES_ITEM_DIR = "Icon/";

	private int currentIndex;
	private int currentType;

	private OTSprite triggerIcon;
	public GameObject uiDecorateUnitNumber;
	private uiItem_NumIcon2 actorDecorateUnitNumber;
	public ICallable cbFunc;

	public virtual void setData(int index, int type, object data)
	{
		this.currentIndex = index;
		this.currentType = type;

		// 读取 Icon
		this.uiDecorateUnitNumber = GameObject.Find(OBJECT_NAME_ICON_NUMBER + this.currentIndex);
		this.actorDecorateUnitNumber = (uiItem_NumIcon2)this.uiDecorateUnitNumber.GetComponent(typeof(uiItem_NumIcon2));

		// 初始化计数
		this.actorDecorateUnitNumber.init(OBJECT_NAME_ICON_NUMBER_UNIT + this.currentIndex);
		// Stays 0 when type matches none of the three sheet constants, so the icon path becomes
		// "Icon/0".
		int itemId = 0;
		// 类型 -> ICON
		if(type == Constants.CAT_DECORATE_SHEET_BACKGROUND) {
			UserItemUnit dataBKGround = data as UserItemUnit;
			itemId = dataBKGround.itemId;
			this.actorDecorateUnitNumber.setHide();
		} else if(type == Constants.CAT_DECORATE_SHEET_BACKPACK) {
			UserItemUnit dataBackpack = data as UserItemUnit;
			itemId = dataBackpack.itemId;
			// The backpack sheet is the only one that shows the owned count.
			this.actorDecorateUnitNumber.setNumber(dataBackpack.number, true);
		} else if(type == Constants.CAT_DECORATE_SHEET_CURRENT) {
			UserItemUnit dataCurrent = data as UserItemUnit;
			itemId = dataCurrent.itemId;
			this.actorDecorateUnitNumber.setHide();
		}

		// 图标设定
		this.triggerIcon = (OTSprite)OT.ObjectByName(OBJECT_NAME_ICON_IMAGE + this.currentIndex);
		this.triggerIcon.image = (Texture)Resources.Load(RES_ITEM_DIR + itemId);
		this.triggerIcon.position = new Vector2(0, 0);
		this.triggerIcon.size = new Vector2(75, 75);
		this.triggerIcon.depth = 10;
		this.triggerIcon.collidable = true;
	}

	public virtual void markSelected(bool yes)
	{
		// Half alpha marks the selected cell, and full alpha restores it.
		if(yes) this.triggerIcon.alpha = 0.5f;
		else 	this.triggerIcon.alpha = 1;
	}

	public virtual void Update()
	{
		// A click sends code 1 and the slot index; nothing is sent until cbFunc is assigned.
		if(OT.Clicked(this.triggerIcon) 
			&& this.cbFunc != null) this.cbFunc.Call(new object[] { 1, this.currentIndex });
	}
}
