/*
 * Builds one icon slot on a collection screen from a slot index, cat id, image name, position and
 * callback. initCollectionUnit moves the object to the given x and y and finds the OT sprite named
 * by the icon prefix plus the index. It loads that sprite's texture from Resources, sizes it by
 * image name, and sets its visibility from whether DataStore returns the cat. The callback serves
 * two paths: once during init when the cat is found, and from Update on a click while bIsCollected
 * is true. initCollectionUnit must run before Update reads trigger and cbFunc.
 */
using System;
using System.Runtime.CompilerServices;

using Boo.Lang;
using UnityEngine;

[Serializable]
public class ui_CollectionUnit : MonoBehaviour
{
	private string CAT_ICON_URL = "UI/Collection/";
	/// <summary>
	/// The sprite lookup name is this prefix with the slot index appended, so index 3 gives
	/// "ICON_CollectionCat3".
	/// </summary>
	private string OBJECT_NAME_CAT_ICON = "ICON_CollectionCat";

	private int index;
	private int catId;
	private Vector2 basePos;
	private bool bIsCollected;
	private string imageName;

	private OTSprite trigger;
	private ICallable cbFunc;

	public virtual void initCollectionUnit(int itemIndex, int id, string name, int posX, int posY, ICallable cb)
	{
		index = itemIndex;
		catId = id;
		basePos.x = posX;
		basePos.y = posY;
		this.cbFunc = cb;
		this.imageName = name;

		// Position is written in two steps, x then y, and keeps the current z; the second read
		// picks up the x just written.
		Vector3 pos = transform.position;
		pos.x = posX;
		transform.position = pos;
		pos = transform.position;
		pos.y = posY;
		transform.position = pos;

		// The named object must exist and be an OTSprite, otherwise the as cast yields null and
		// the texture assignment below throws.
		this.trigger = OT.ObjectByName(OBJECT_NAME_CAT_ICON + index) as OTSprite;

		this.trigger.image = (Texture)Resources.Load(CAT_ICON_URL + name);

		this.trigger.depth = 4;

		// Runs only after trigger is assigned, because it writes trigger.size.
		this.setMaskSize();

		// 猫是否已经捕获
		if(DataStore.getCollectCatByID(catId) != null)
		{
			// For a cat that DataStore returns, the callback gets code 2 with two zeros and the
			// sprite becomes fully transparent; otherwise it stays fully opaque.
			this.cbFunc.Call(new object[] { 2, 0, 0 });
			this.trigger.alpha = 0;
		} else {
			this.trigger.alpha = 1;
		}
	}

	public virtual void Update()
	{
		// A click sends code 1 with the slot index and cat id, and only while bIsCollected is
		// true.
		if(OT.Clicked(this.trigger) && bIsCollected)
			this.cbFunc.Call(new object[] { 1, index, this.catId });
	}



	private void setMaskSize()
	{
		// Image names without a case, such as "ccat009", keep whatever size the sprite already
		// had.
		switch(this.imageName) {
			case "ccat001":
				this.trigger.size = new Vector2(323, 333);
				break;
			case "ccat002":
				this.trigger.size = new Vector2(339, 360);
				break;
			case "ccat003":
				this.trigger.size = new Vector2(264, 400);
				break;
			case "ccat004":
				this.trigger.size = new Vector2(178, 208);
				break;
			case "ccat005":
				this.trigger.size = new Vector2(226, 283);
				break;
			case "ccat006":
				this.trigger.size = new Vector2(472, 468);
				break;
			case "ccat007":
				this.trigger.size = new Vector2(198, 241);
				break;
			case "ccat008":
				this.trigger.size = new Vector2(154, 271);
				break;
			case "ccat010":
				this.trigger.size = new Vector2(161, 121);
				break;
			case "ccat011":
				this.trigger.size = new Vector2(154, 159);
				break;
			case "ccat012":
				this.trigger.size = new Vector2(161, 173);
				break;
			case "ccat013":
				this.trigger.size = new Vector2(151, 190);
				break;
			case "ccat014":
				this.trigger.size = new Vector2(133, 139);
				break;
			case "ccat015":
				this.trigger.size = new Vector2(139, 127);
				break;
			case "ccat016":
				this.trigger.size = new Vector2(124, 160);
				break;
			case "ccat017":
				this.trigger.size = new Vector2(126, 187);
				break;
			case "ccat018":
				this.trigger.size = new Vector2(84, 111);
				break;
			case "ccat019":
				this.trigger.size = new Vector2(76, 100);
				break;
			case "ccat020":
				this.trigger.size = new Vector2(90, 108);
				break;
			case "ccat021":
				this.trigger.size = new Vector2(82, 102);
				break;
			case "ccat022":
				this.trigger.size = new Vector2(95, 134);
				break;
			case "ccat023":
				this.trigger.size = new Vector2(107, 108);
				break;
			case "ccat024":
				this.trigger.size = new Vector2(79, 100);
				break;
			case "ccat025":
				this.trigger.size = new Vector2(85, 99);
				break;
			case "ccat026":
				this.trigger.size = new Vector2(91, 99);
				break;
			case "ccat027":
				this.trigger.size = new Vector2(64, 72);
				break;
			case "ccat028":
				this.trigger.size = new Vector2(85, 84);
				break;
			case "ccat029":
				this.trigger.size = new Vector2(94, 98);
				break;
			case "ccat030":
				this.trigger.size = new Vector2(81, 109);
				break;
			case "ccat031":
				this.trigger.size = new Vector2(69, 110);
				break;
		}
	}
}
