/*
 * Fills one pooled gift row and reports clicks on its select button. setData stores the row index
 * and finds the row's sprites and text across the scene by name plus that index. It loads their
 * textures from Resources, taking the gift icon from Icon/ by giftId, and sets size, position and
 * depth. Update calls cbFunc with command 1 and the stored index whenever the select button is
 * clicked.
 */
using UnityEngine;

[System.Serializable]
public class ui_GiftUnit : MonoBehaviour
{
	private string OBJECT_NAME_MAIN	= "GiftListItem";
	private string OBJECT_NAME_BTN_SELETE	= "BTN_SelectGiftItem";
	private string OBJECT_NAME_ICON_BACKGROUND	= "ICON_GiftItemBackground";
	private string OBJECT_NAME_ICON_IMAGE	= "ICON_GiftItemImage";
	private string OBJECT_NAME_TEXT_ITEM_NAME	= "TEXT_GiftItemName";
	private string RES_ITEM_DIR	= "Icon/";
	private string RES_COMMON_DIR	= "UI/Common/";
	private string ICON_ITEM_BACKGROUND	= "backgroundListItem";
	private string ICON_BTN_SELECT	= "btnSelectGift";
	private int currentIndex;
	private OTSprite triggerIcon;
	public Boo.Lang.ICallable cbFunc;
	public virtual void  setData(int index, GiftDictData data)
	{
		currentIndex = index;
		// Lookups search the whole scene by name, so the index suffix that ui_Gift.createGiftItem
		// gives each row must be unique per row.
		OTSprite itemBackground = OT.ObjectByName(OBJECT_NAME_ICON_BACKGROUND + currentIndex) as OTSprite;
		itemBackground.image = (UnityEngine.Texture) UnityEngine.Resources.Load(RES_COMMON_DIR + ICON_ITEM_BACKGROUND);
		itemBackground.position = new Vector2(0, 0);
		itemBackground.size = new Vector2(418.5f, 102.5f);
		itemBackground.depth = 6;
		OTSprite itemIcon = OT.ObjectByName(OBJECT_NAME_ICON_IMAGE + currentIndex) as OTSprite;
		itemIcon.image = (UnityEngine.Texture) UnityEngine.Resources.Load(RES_ITEM_DIR + data.giftId);
		itemIcon.position = new Vector2(-150, 0);
		itemIcon.size = new Vector2(75, 75);
		itemIcon.depth = 4;
		triggerIcon = OT.ObjectByName(OBJECT_NAME_BTN_SELETE + currentIndex) as OTSprite;
		triggerIcon.image = (UnityEngine.Texture) UnityEngine.Resources.Load(RES_COMMON_DIR + ICON_BTN_SELECT);
		triggerIcon.position = new Vector2(160, 0);
		triggerIcon.size = new Vector2(92, 62);
		triggerIcon.depth = 5;
		// Making the select button collidable lets OT.Clicked in Update detect clicks on it.
		triggerIcon.collidable = true;
		GameObject itemNameText = GameObject.Find(OBJECT_NAME_TEXT_ITEM_NAME + currentIndex);
		UnityEngine.TextMesh itemNameTextMesh = itemNameText.GetComponent(typeof(UnityEngine.TextMesh)) as UnityEngine.TextMesh;
		itemNameTextMesh.text = data.giftName;
	}
	
	public virtual void  Update()
	{
		if (OT.Clicked(triggerIcon))
		{
			cbFunc.Call(new object[]{1, currentIndex});
		}
	}
	
	public virtual void  Main()
	{
	}
}
