/*
 * Drives one row of a message list. setData finds the row's sprites and text meshes by base name
 * plus row index, then places and sizes them. It fills in the sender and message text by message
 * type. It shows the sender's picture from the DataStore cache, or else starts a coroutine to
 * download it while Update spins a loading icon. Update turns clicks on the check sprite into a
 * toggle reported through cbFunc, while setCheck sets the same state without calling back; setData
 * must run first because triggerIcon and iconFriend are assigned only there.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class ui_MessageUnit : MonoBehaviour
{
	private string OBJECT_NAME_MAIN;
	private string OBJECT_NAME_BTN_CHECK;
	private string OBJECT_NAME_ICON_BACKGROUND;
	private string OBJECT_NAME_ICON_IMAGE;
	private string OBJECT_NAME_ICON_TYPE;
	private string OBJECT_NAME_TEXT_MESSAGE;
	private string OBJECT_NAME_TEXT_SENDER;
	private string RES_MESSAGE_DIR;
	private string RES_COMMON_DIR;
	private string ICON_ITEM_BACKGROUND;
	private string ICON_ITEM_CHECK_TRUE;
	private string ICON_ITEM_CHECK_FALSE;
	private string ICON_IMAGE_LOADING;
	private bool currentCheck;
	/// <summary>
	/// True while the picture download is pending; Update adds 1 to iconFriend's rotation each
	/// frame while it is set.
	/// </summary>
	private bool bIsLoading;
	private int currentIndex;
	private OTSprite triggerIcon;
	private OTSprite iconFriend;
	/// <summary>
	/// Sender picture id from the latest setData call; lets a finished download tell whether the
	/// row still shows that sender.
	/// </summary>
	private string currentImage;
	/// <summary>
	/// Receives an object array of a code and the row index: 1 when a click checks the row, 2 when
	/// it unchecks it.
	/// </summary>
	public ICallable cbFunc;

	public ui_MessageUnit()
	{
		this.OBJECT_NAME_MAIN = "MessageListItem";
		this.OBJECT_NAME_BTN_CHECK = "BTN_MessageItemCheck";
		this.OBJECT_NAME_ICON_BACKGROUND = "ICON_MessageItemBackground";
		this.OBJECT_NAME_ICON_IMAGE = "ICON_MessageItemImage";
		this.OBJECT_NAME_ICON_TYPE = "ICON_MessageItemType";
		this.OBJECT_NAME_TEXT_MESSAGE = "TEXT_MessageItemText";
		this.OBJECT_NAME_TEXT_SENDER = "TEXT_SenderName";
		this.RES_MESSAGE_DIR = "UI/Message/";
		this.RES_COMMON_DIR = "UI/Common/";
		this.ICON_ITEM_BACKGROUND = "backgroundMessageItem";
		this.ICON_ITEM_CHECK_TRUE = "iconCheckTrue";
		this.ICON_ITEM_CHECK_FALSE = "iconCheckFalse";
		this.ICON_IMAGE_LOADING = "iconLoading";
	}

	public virtual void setData(int index, MessageListItemData data)
	{
		currentIndex = index;
		// Objects are found by base name plus row index, so row 3 uses BTN_MessageItemCheck3; the
		// scene needs one such set of objects per row.
		triggerIcon = (OTSprite)OT.ObjectByName(OBJECT_NAME_BTN_CHECK + currentIndex.ToString());
		triggerIcon.image = (Texture)Resources.Load(RES_MESSAGE_DIR + ICON_ITEM_CHECK_FALSE);
		// Each position and size is set one axis at a time; here the result is position (-177, 0)
		// and size 27.5 by 27.5.
		triggerIcon.position = new Vector2(-177f, triggerIcon.position.y);
		triggerIcon.position = new Vector2(triggerIcon.position.x, 0f);
		triggerIcon.size = new Vector2(triggerIcon.size.x, 27.5f);
		triggerIcon.size = new Vector2(27.5f, triggerIcon.size.y);
		triggerIcon.depth = 5;
		triggerIcon.registerInput = true;

		OTSprite background = (OTSprite)OT.ObjectByName(OBJECT_NAME_ICON_BACKGROUND + currentIndex.ToString());
		background.image = (Texture)Resources.Load(RES_MESSAGE_DIR + ICON_ITEM_BACKGROUND);
		background.position = new Vector2(background.position.x, 0f);
		background.position = new Vector2(0f, background.position.y);
		background.size = new Vector2(418.5f, background.size.y);
		background.size = new Vector2(background.size.x, 102.5f);
		background.depth = 6;

		iconFriend = (OTSprite)OT.ObjectByName(OBJECT_NAME_ICON_IMAGE + currentIndex.ToString());
		iconFriend.image = (Texture)Resources.Load(RES_COMMON_DIR + ICON_IMAGE_LOADING);
		iconFriend.position = new Vector2(-110f, iconFriend.position.y);
		iconFriend.position = new Vector2(iconFriend.position.x, 0f);
		iconFriend.size = new Vector2(iconFriend.size.x, 80f);
		iconFriend.size = new Vector2(80f, iconFriend.size.y);
		iconFriend.depth = 4;

		OTSprite typeIcon = (OTSprite)OT.ObjectByName(OBJECT_NAME_ICON_TYPE + currentIndex.ToString());
		typeIcon.image = (Texture)Resources.Load(RES_MESSAGE_DIR + data.iconType);
		typeIcon.position = new Vector2(150f, typeIcon.position.y);
		typeIcon.position = new Vector2(typeIcon.position.x, 0f);
		// The type icon starts at 0 by 0, and only the three known message types below give it an
		// 80 by 80 size. Any other type leaves it collapsed and the two texts as they were.
		typeIcon.size = new Vector2(typeIcon.size.x, 0f);
		typeIcon.size = new Vector2(0f, typeIcon.size.y);
		typeIcon.depth = 5;

		TextMesh senderText = (TextMesh)GameObject.Find(OBJECT_NAME_TEXT_SENDER + currentIndex.ToString()).GetComponent(typeof(TextMesh));
		TextMesh messageText = (TextMesh)GameObject.Find(OBJECT_NAME_TEXT_MESSAGE + currentIndex.ToString()).GetComponent(typeof(TextMesh));
		int iconType = data.iconType;
		if (iconType == Constants.WEB_MSG_CMD_ASK_ENERGY)
		{
			senderText.text = "請幫幫忙!";
			messageText.text = data.senderName + "\n請你贈予一點能量!";
			typeIcon.image = (Texture)Resources.Load(RES_MESSAGE_DIR + "iconMessageAskedEnergy");
			typeIcon.size = new Vector2(typeIcon.size.x, 80f);
			typeIcon.size = new Vector2(80f, typeIcon.size.y);
		}
		else if (iconType == Constants.WEB_MSG_CMD_SEND_ENERGY)
		{
			senderText.text = "獲得能量!";
			messageText.text = data.senderName + "\n送給了你一點能量!";
			typeIcon.image = (Texture)Resources.Load(RES_MESSAGE_DIR + "iconMessageReceivedEnergy");
			typeIcon.size = new Vector2(typeIcon.size.x, 80f);
			typeIcon.size = new Vector2(80f, typeIcon.size.y);
		}
		else if (iconType == Constants.WEB_MSG_CMD_SEND_GIFT)
		{
			senderText.text = "獲得禮物!";
			messageText.text = data.senderName + "\n送給了你一個驚喜!";
			typeIcon.image = (Texture)Resources.Load(RES_MESSAGE_DIR + "iconMessageReceivedGift");
			typeIcon.size = new Vector2(typeIcon.size.x, 80f);
			typeIcon.size = new Vector2(80f, typeIcon.size.y);
		}
		// A reused row always starts unchecked, matching the unchecked image set above.
		currentCheck = false;
		currentImage = data.senderImage;
		Texture2D friendIconByID;
		// A cached texture is shown at once at 70 by 70; otherwise the loading image stays, spun
		// by Update, until loadFBImage replaces it.
		friendIconByID = DataStore.getFriendIconByID(data.senderImage);
		if (friendIconByID != null)
		{
			bIsLoading = false;
			iconFriend.image = friendIconByID;
			iconFriend.rotation = 0f;
			iconFriend.size = new Vector2(iconFriend.size.x, 70f);
			iconFriend.size = new Vector2(70f, iconFriend.size.y);
		}
		else
		{
			bIsLoading = true;
			StartCoroutine_Auto(loadFBImage(data.senderImage));
		}
	}

	public virtual void setCheck(bool check)
	{
		currentCheck = check;
		if (currentCheck)
		{
			triggerIcon.image = (Texture)Resources.Load(RES_MESSAGE_DIR + ICON_ITEM_CHECK_TRUE);
			// Only the state and image change here, and cbFunc is not called; both images end at
			// 20 by 20, while setData gives 27.5.
			triggerIcon.size = new Vector2(triggerIcon.size.x, 20f);
			triggerIcon.size = new Vector2(20f, triggerIcon.size.y);
		}
		else
		{
			triggerIcon.image = (Texture)Resources.Load(RES_MESSAGE_DIR + ICON_ITEM_CHECK_FALSE);
			triggerIcon.size = new Vector2(triggerIcon.size.x, 20f);
			triggerIcon.size = new Vector2(20f, triggerIcon.size.y);
		}
	}

	private IEnumerator loadFBImage(string uid)
	{
		string url;
		// Requests an 80 by 80 picture for the given id from the public Graph picture endpoint.
		url = "https://graph.facebook.com/" + uid + "/picture?width=80&height=80";
		WWW www;
		www = new WWW(url);
		yield return www;
		if (www.error != null)
		{
			Debug.Log("[WEB-ERROR] www return ERROR");
			www.Dispose();
			yield break;
		}
		// An entry reused for another sender meanwhile keeps that sender's icon.
		if (uid == currentImage)
		{
			bIsLoading = false;
			iconFriend.image = www.texture;
			iconFriend.rotation = 0f;
			iconFriend.size = new Vector2(iconFriend.size.x, 70f);
			iconFriend.size = new Vector2(70f, iconFriend.size.y);
		}
		FriendIconData tempFriendIconData;
		tempFriendIconData = new FriendIconData();
		tempFriendIconData.fbId = uid;
		tempFriendIconData.icon = www.texture;
		// The texture is cached even when the row has moved on to another sender, so a later
		// setData for this id finds it without downloading.
		DataStore.friendIconData.push(tempFriendIconData);
		www.Dispose();
	}

	public virtual void Update()
	{
		// Clicks are ignored until a callback is set; each accepted click flips currentCheck,
		// swaps the image and reports the new state.
		if (OT.Clicked(triggerIcon) && cbFunc != null)
		{
			if (!currentCheck)
			{
				currentCheck = true;
				triggerIcon.image = (Texture)Resources.Load(RES_MESSAGE_DIR + ICON_ITEM_CHECK_TRUE);
				triggerIcon.size = new Vector2(triggerIcon.size.x, 20f);
				triggerIcon.size = new Vector2(20f, triggerIcon.size.y);
				cbFunc.Call(new object[] { 1, currentIndex });
			}
			else
			{
				currentCheck = false;
				triggerIcon.image = (Texture)Resources.Load(RES_MESSAGE_DIR + ICON_ITEM_CHECK_FALSE);
				triggerIcon.size = new Vector2(triggerIcon.size.x, 20f);
				triggerIcon.size = new Vector2(20f, triggerIcon.size.y);
				cbFunc.Call(new object[] { 2, currentIndex });
			}
		}
		if (bIsLoading)
		{
			// Spinning stops only when a picture is assigned, either in setData from the cache or
			// in loadFBImage for the current sender.
			iconFriend.rotation = iconFriend.rotation + 1f;
		}
	}

	public virtual void Main()
	{
	}
}
