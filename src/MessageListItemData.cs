using UnityEngine;



[System.Serializable]
public class MessageListItemData {
	/// <summary>
	/// The check and replace flags have no meaning shown in this class.
	/// </summary>
	public int 		itemIndex;
	public string 	senderName;
	public string 	senderImage;
	public int    	iconType;
	public string	textMessage;
	
	public bool		check;
	public bool		replace;
}
