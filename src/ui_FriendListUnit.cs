/*
 * Drives one row of a selectable friend list: setData fills the row's check button, background,
 * avatar and sender label for a given index and sender, and Update reacts to clicks on the check
 * button by toggling it and calling cbFunc. The row's sprites and label are fetched by a base name
 * with the row index appended, so each row must exist in the scene under those indexed names
 * before setData runs. The avatar comes from DataStore when it is already there; otherwise
 * loadFBImage downloads it while Update spins the loading image, and the result is pushed into
 * DataStore.friendIconData. currentImage ties each download to the sender the row currently shows.
 */
using System;
using System.Collections;
using UnityScript.Lang;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

using Boo.Lang;

using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class ui_FriendListUnit : MonoBehaviour {

	/// <summary>
	/// Base object names get the row index appended in setData, and resource names are joined to a
	/// directory, so RES_MESSAGE_DIR + ICON_ITEM_CHECK_TRUE gives "UI/Message/iconCheckTrue".
	/// </summary>
	public ui_FriendListUnit() : 
			base() {
		this.OBJECT_NAME_MAIN = "FriendListItem";
		this.OBJECT_NAME_BTN_CHECK = "BTN_FriendListItemCheck";
		this.OBJECT_NAME_ICON_BACKGROUND = "ICON_FriendListItemBackground";
		this.OBJECT_NAME_ICON_IMAGE = "ICON_FriendListItemImage";
		this.OBJECT_NAME_TEXT_SENDER = "TEXT_FriendListSenderName";
		this.RES_MESSAGE_DIR = "UI/Message/";
		this.RES_COMMON_DIR = "UI/Common/";
		this.ICON_ITEM_BACKGROUND = "backgroundListItem";
		this.ICON_ITEM_CHECK_TRUE = "iconCheckTrue";
		this.ICON_ITEM_CHECK_FALSE = "iconCheckFalse";
		this.ICON_IMAGE_LOADING = "iconLoading";
	}

	/// <summary>
	/// Can be called again on the same row to show a different sender: it resets the check to
	/// unchecked and records data.senderImage as currentImage, which any download still in flight
	/// compares against. With index 3 the check sprite name becomes "BTN_FriendListItemCheck3".
	/// </summary>
	public virtual void setData(int index, MessageListItemData data) {
		this.currentIndex = index;
		this.triggerIcon = ((OTSprite)(OT.ObjectByName(this.OBJECT_NAME_BTN_CHECK + this.currentIndex.ToString())));
		this.triggerIcon.image = ((Texture)(Resources.Load(this.RES_MESSAGE_DIR + this.ICON_ITEM_CHECK_FALSE)));
		Vector2 vector = this.triggerIcon.position;
		vector.x = -177;
		this.triggerIcon.position = vector;
		Vector2 vector2 = this.triggerIcon.position;
		vector2.y = 0;
		this.triggerIcon.position = vector2;
		// The check box starts at 27.5 square here, while setCheck and clicks size it to 20.
		Vector2 vector3 = this.triggerIcon.size;
		vector3.y = 27.5f;
		this.triggerIcon.size = vector3;
		Vector2 vector4 = this.triggerIcon.size;
		vector4.x = 27.5f;
		this.triggerIcon.size = vector4;
		this.triggerIcon.depth = -3;
		this.triggerIcon.collidable = true;
		// The background sits at the row origin at 418.5 by 102.5.
		OTSprite otsprite = (OTSprite)OT.ObjectByName(this.OBJECT_NAME_ICON_BACKGROUND + this.currentIndex.ToString());
		otsprite.image = ((Texture)(Resources.Load(this.RES_COMMON_DIR + this.ICON_ITEM_BACKGROUND)));
		Vector2 vector5 = otsprite.position;
		vector5.y = 0;
		otsprite.position = vector5;
		Vector2 vector6 = otsprite.position;
		vector6.x = 0;
		otsprite.position = vector6;
		Vector2 vector7 = otsprite.size;
		vector7.x = 418.5f;
		otsprite.size = vector7;
		Vector2 vector8 = otsprite.size;
		vector8.y = 102.5f;
		otsprite.size = vector8;
		otsprite.depth = -2;
		this.iconFriend = ((OTSprite)(OT.ObjectByName(this.OBJECT_NAME_ICON_IMAGE + this.currentIndex.ToString())));
		// The loading image is shown at 40 square until a real avatar replaces it and enlarges it
		// to 70.
		this.iconFriend.image = ((Texture)(Resources.Load(this.RES_COMMON_DIR + this.ICON_IMAGE_LOADING)));
		Vector2 vector9 = this.iconFriend.position;
		vector9.x = -110;
		this.iconFriend.position = vector9;
		Vector2 vector10 = this.iconFriend.position;
		vector10.y = 0;
		this.iconFriend.position = vector10;
		Vector2 vector11 = this.iconFriend.size;
		vector11.y = 40;
		this.iconFriend.size = vector11;
		Vector2 vector12 = this.iconFriend.size;
		vector12.x = 40;
		this.iconFriend.size = vector12;
		this.iconFriend.depth = -4;
		// GameObject.Find returns null when no object has the indexed name, and this line then
		// throws.
		TextMesh textMesh = (TextMesh)GameObject.Find(this.OBJECT_NAME_TEXT_SENDER + this.currentIndex.ToString()).GetComponent(typeof(TextMesh));
		textMesh.text = data.senderName;
		this.currentCheck = false;
		this.currentImage = data.senderImage;
		// data.senderImage holds the sender id, used both as the lookup key here and in the
		// download address.
		Texture2D friendIconByID = DataStore.getFriendIconByID(data.senderImage);
		if (friendIconByID != null) {
			this.bIsLoading = false;
			this.iconFriend.image = friendIconByID;
			this.iconFriend.rotation = 0;
			Vector2 vector13 = this.iconFriend.size;
			vector13.y = 70;
			this.iconFriend.size = vector13;
			Vector2 vector14 = this.iconFriend.size;
			vector14.x = 70;
			this.iconFriend.size = vector14;
		}
		else {
			// bIsLoading makes Update rotate the loading image one degree per frame until the
			// avatar arrives.
			this.bIsLoading = true;
			StartCoroutine_Auto(this.loadFBImage(data.senderImage));
		}
	}

	/// <summary>
	/// Sets the state without calling cbFunc, so the owner can restore or clear checks without
	/// getting its own notifications. Both states use a 20 by 20 size.
	/// </summary>
	public virtual void setCheck(bool check) {
		this.currentCheck = check;
		if (this.currentCheck) {
			this.triggerIcon.image = ((Texture)(Resources.Load(this.RES_MESSAGE_DIR + this.ICON_ITEM_CHECK_TRUE)));
			Vector2 vector = this.triggerIcon.size;
			vector.y = 20;
			this.triggerIcon.size = vector;
			Vector2 vector2 = this.triggerIcon.size;
			vector2.x = 20;
			this.triggerIcon.size = vector2;
		}
		else {
			this.triggerIcon.image = ((Texture)(Resources.Load(this.RES_MESSAGE_DIR + this.ICON_ITEM_CHECK_FALSE)));
			Vector2 vector3 = this.triggerIcon.size;
			vector3.y = 20;
			this.triggerIcon.size = vector3;
			Vector2 vector4 = this.triggerIcon.size;
			vector4.x = 20;
			this.triggerIcon.size = vector4;
		}
	}

	/// <summary>
	/// Downloads an 80 by 80 picture for the id as a coroutine, so the row may have been given a
	/// new sender before the request completes.
	/// </summary>
	private IEnumerator loadFBImage(string uid) {
		string iconUrl = "https://graph.facebook.com/" + uid + "/picture?width=80&height=80";
		WWW iconWWW = new WWW(iconUrl);
		yield return iconWWW;
		// On error bIsLoading stays true, so the loading icon keeps spinning and nothing is
		// cached. A download for a sender the row no longer shows is dropped.
		if (iconWWW.error != null) {
			Debug.Log("[WEB-ERROR] www return ERROR");
		}
		else if (uid == this.currentImage) {
			this.bIsLoading = false;
			this.iconFriend.image = iconWWW.texture;
			// Rotation is reset because Update may have spun the loading image to any angle.
			this.iconFriend.rotation = 0;
			Vector2 vector = this.iconFriend.size;
			vector.y = 70;
			this.iconFriend.size = vector;
			Vector2 vector2 = this.iconFriend.size;
			vector2.x = 70;
			this.iconFriend.size = vector2;
			// A stale download is not cached either, even though it succeeded.
			FriendIconData tempFriendIconData = new FriendIconData();
			tempFriendIconData.fbId = uid;
			tempFriendIconData.icon = iconWWW.texture;
			DataStore.friendIconData.push(tempFriendIconData);
		}
	}

	public virtual void Update() {
		// Clicks are ignored entirely while cbFunc is null, so the check cannot toggle until an
		// owner assigns it. The callback receives (1, index) when the row becomes checked and (2,
		// index) when it becomes unchecked.
		if (OT.Clicked(this.triggerIcon) && this.cbFunc != null) {
			if (!this.currentCheck) {
				this.currentCheck = true;
				this.triggerIcon.image = ((Texture)(Resources.Load(this.RES_MESSAGE_DIR + this.ICON_ITEM_CHECK_TRUE)));
				Vector2 vector = this.triggerIcon.size;
				vector.y = 20;
				this.triggerIcon.size = vector;
				Vector2 vector2 = this.triggerIcon.size;
				vector2.x = 20;
				this.triggerIcon.size = vector2;
				this.cbFunc.Call(new object[]{
					1,
					this.currentIndex
				});
			}
			else {
				this.currentCheck = false;
				this.triggerIcon.image = ((Texture)(Resources.Load(this.RES_MESSAGE_DIR + this.ICON_ITEM_CHECK_FALSE)));
				Vector2 vector3 = this.triggerIcon.size;
				vector3.y = 20;
				this.triggerIcon.size = vector3;
				Vector2 vector4 = this.triggerIcon.size;
				vector4.x = 20;
				this.triggerIcon.size = vector4;
				this.cbFunc.Call(new object[]{
					2,
					this.currentIndex
				});
			}
		}
		// Rotation keeps growing while loading and is set back to 0 once an avatar is shown.
		if (this.bIsLoading) {
			this.iconFriend.rotation = this.iconFriend.rotation + 1;
		}
	}

	public virtual void Main() {
	}

	private string OBJECT_NAME_MAIN;

	private string OBJECT_NAME_BTN_CHECK;

	private string OBJECT_NAME_ICON_BACKGROUND;

	private string OBJECT_NAME_ICON_IMAGE;

	private string OBJECT_NAME_TEXT_SENDER;

	private string RES_MESSAGE_DIR;

	private string RES_COMMON_DIR;

	private string ICON_ITEM_BACKGROUND;

	private string ICON_ITEM_CHECK_TRUE;

	private string ICON_ITEM_CHECK_FALSE;

	private string ICON_IMAGE_LOADING;

	private bool currentCheck;

	private bool bIsLoading;

	private int currentIndex;

	private OTSprite triggerIcon;

	private OTSprite iconFriend;

	private string currentImage;

	public ICallable cbFunc;
}
