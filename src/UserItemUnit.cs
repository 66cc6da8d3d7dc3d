/*
 * A user's item: uid, item id, count, limit time, and x and y position.
 */
using System;
using System.Xml.Serialization;

//使用者道具
[System.Serializable]
public class UserItemUnit {
	public int itemUid;
	public int itemId;
	public int number;
	public double limitTime;
	public float posX, posY;
}
