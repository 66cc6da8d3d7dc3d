/*
 * Cache entry pairing a friend's fbId with that friend's icon texture.
 */
using UnityEngine;
using System.Xml.Serialization;

//好友頭貼的cache
[System.Serializable] 
public class FriendIconData
{
	public string fbId;
	public Texture2D icon;
} 
