/*
 * Shows one decoration item as a sprite at a numbered slot. setData binds a slot index and a
 * UserItemUnit, finds the sprite named after that slot, loads its texture by item id, makes it
 * visible, sizes it from a fixed per-id table and moves it to the item's stored coordinates.
 * clearData and setHide only set the sprite's alpha to zero and leave the bound item in place, and
 * getCurrentUid reads the uid of the last item bound. setData must run before the other public
 * methods, since they use the sprite and item it stores.
 */
using UnityEngine;

[System.Serializable]
public class ui_CatHouseDecorateUnit : MonoBehaviour  
{
	/// <summary>
	/// Prefix of the sprite names; the slot index is appended to it, so slot 3 looks up
	/// ICON_DecorateInHouse3.
	/// </summary>
	private string OBJECT_NAME_DECORATE_ICON;
	/// <summary>
	/// Resources folder prefix; for item id 50401 the load path becomes Decorate/50401.
	/// </summary>
	private string RES_DECORATE_DIR;
	private int currentIndex;
	/// <summary>
	/// Item bound by the last setData; it stays set after clearData or setHide.
	/// </summary>
	private UserItemUnit currentData;
	/// <summary>
	/// Sprite found for the current slot; it is null until setData runs, so calling clearData,
	/// setHide or getCurrentUid first throws.
	/// </summary>
	private OTSprite triggerIcon;

	/// <summary>
	/// Only the two name prefixes are set here; the other fields keep their defaults until setData.
	/// </summary>
	public ui_CatHouseDecorateUnit() {
		OBJECT_NAME_DECORATE_ICON = "ICON_DecorateInHouse";
		RES_DECORATE_DIR = "Decorate/";
	}

	public virtual void setData(int index, UserItemUnit data) {
		currentIndex = index;
		currentData = data;

		triggerIcon = (OTSprite)OT.ObjectByName(OBJECT_NAME_DECORATE_ICON + currentIndex);
		// Resources.Load returns null when no asset exists at the path, so an item id without a
		// texture gives the sprite no image instead of failing here.
		triggerIcon.image = (Texture)Resources.Load(RES_DECORATE_DIR + currentData.itemId);
		// Full alpha undoes an earlier clearData or setHide on this slot's sprite, because those
		// only zero alpha.
		triggerIcon.alpha = 1.0f;
		// Every slot gets the same depth, whatever its index.
		triggerIcon.depth = 45;
		// Sizing comes before the two statements that follow, which move the sprite to posX and
		// then to posY; each builds a new Vector2 that carries over the other axis from the
		// current position.
		setSize(currentData.itemId);
		((OTObject)triggerIcon).position = new Vector2(currentData.posX, ((OTObject)triggerIcon).position.y);
		((OTObject)triggerIcon).position = new Vector2(((OTObject)triggerIcon).position.x, currentData.posY);
	}

	/// <summary>
	/// Same effect as setHide: only alpha changes, so the sprite keeps its image, size and
	/// position, and getCurrentUid still returns the old uid.
	/// </summary>
	public virtual void clearData() {
		triggerIcon.alpha = 0f;
	}

	public virtual void setHide() {
		triggerIcon.alpha = 0f;
	}

	/// <summary>
	/// Throws NullReferenceException if setData has not run, since currentData is then null.
	/// </summary>
	public virtual int getCurrentUid() {
		return currentData.itemUid;
	}

	/// <summary>
	/// Maps an item id to a fixed width and height. There is no default branch, so an id with no
	/// case leaves the size unchanged, which may be the size set for an earlier item in the same
	/// slot.
	/// </summary>
	private void setSize(int id) {
		switch (id) {
			// Each case sets width first and keeps the current height, then sets height and keeps
			// the width just set; for 50401 the result is 65.5 by 66.
			case 50401:
				((OTObject)triggerIcon).size = new Vector2(65.5f, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 66);
				break;
			case 50402:
				((OTObject)triggerIcon).size = new Vector2(84.5f, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 68);
				break;
			case 50403:
				((OTObject)triggerIcon).size = new Vector2(219.5f, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 254);
				break;
			case 50404:
				((OTObject)triggerIcon).size = new Vector2(251.5f, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 269.5f);
				break;
			case 50405:
				((OTObject)triggerIcon).size = new Vector2(211.5f, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 195);
				break;
			case 50406:
				((OTObject)triggerIcon).size = new Vector2(99.5f, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 69.5f);
				break;
			case 50407:
				((OTObject)triggerIcon).size = new Vector2(44, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 64.5f);
				break;
			// 50408 through 50411 all end at 89.5 by 71.5, as does 50701 further down.
			case 50408:
				((OTObject)triggerIcon).size = new Vector2(89.5f, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 71.5f);
				break;
			case 50409:
				((OTObject)triggerIcon).size = new Vector2(89.5f, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 71.5f);
				break;
			case 50410:
				((OTObject)triggerIcon).size = new Vector2(89.5f, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 71.5f);
				break;
			case 50411:
				((OTObject)triggerIcon).size = new Vector2(89.5f, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 71.5f);
				break;
			case 50412:
				((OTObject)triggerIcon).size = new Vector2(95.5f, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 111.5f);
				break;
			case 50413:
				((OTObject)triggerIcon).size = new Vector2(186, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 97.5f);
				break;
			case 50414:
				((OTObject)triggerIcon).size = new Vector2(69.5f, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 66.5f);
				break;
			case 50415:
				((OTObject)triggerIcon).size = new Vector2(339, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 189);
				break;
			case 50416:
				((OTObject)triggerIcon).size = new Vector2(349, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 173);
				break;
			case 50417:
				((OTObject)triggerIcon).size = new Vector2(66, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 63.5f);
				break;
			case 50418:
				((OTObject)triggerIcon).size = new Vector2(62, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 63);
				break;
			case 50419:
				((OTObject)triggerIcon).size = new Vector2(275, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 260.5f);
				break;
			case 50420:
				((OTObject)triggerIcon).size = new Vector2(62, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 60.5f);
				break;
			case 50421:
				((OTObject)triggerIcon).size = new Vector2(62, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 60.5f);
				break;
			case 50422:
				((OTObject)triggerIcon).size = new Vector2(92.5f, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 163.5f);
				break;
			// 50423, 50424 and 50702 all end at 96 by 82.
			case 50423:
				((OTObject)triggerIcon).size = new Vector2(96, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 82);
				break;
			case 50424:
				((OTObject)triggerIcon).size = new Vector2(96, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 82);
				break;
			case 50425:
				((OTObject)triggerIcon).size = new Vector2(82.5f, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 175);
				break;
			case 50426:
				((OTObject)triggerIcon).size = new Vector2(82.5f, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 175);
				break;
			case 50427:
				((OTObject)triggerIcon).size = new Vector2(287.5f, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 219);
				break;
			case 50428:
				((OTObject)triggerIcon).size = new Vector2(287.5f, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 219);
				break;
			// Ids from a second range are matched in the same switch; 50701 and 50702 reuse sizes
			// from the first range.
			case 50701:
				((OTObject)triggerIcon).size = new Vector2(89.5f, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 71.5f);
				break;
			case 50702:
				((OTObject)triggerIcon).size = new Vector2(96, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 82);
				break;
			// 50703 has the smallest width and height in the table, 42 by 34.5.
			case 50703:
				((OTObject)triggerIcon).size = new Vector2(42, ((OTObject)triggerIcon).size.y);
				((OTObject)triggerIcon).size = new Vector2(((OTObject)triggerIcon).size.x, 34.5f);
				break;
		}
	}

	public virtual void Main() {}

}
