/*
 * One decoration command: its code, item id and uid, and target position.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class TempDecorateUnit {
	public int cmd;
	public int itemId;
	public int itemUid;
	public Vector2 targetPos;
}
