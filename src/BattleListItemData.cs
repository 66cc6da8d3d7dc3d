using System;
using UnityEngine;

/// <summary>
/// One entry in the battle list.
/// </summary>
[Serializable]
public class BattleListItemData
{
	// Index
	public int itemIndex;
	
	// Sender Name
	public string senderName;

	// Sender Image
	public string senderImage;
	
	// Time
	public string time;

	// rank
	public int rank;

	// point
	public int point;

	// result
	public int result;

	// data
	public string data;
	
	// pvpID
	public string pvpId;

	/// <summary>
	/// This is an ordinary method and not a constructor, so it runs only when called.
	/// </summary>
	public virtual void MessageListItemData()
	{
	}
}
