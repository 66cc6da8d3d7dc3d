/*
 * Serializable record of one message list entry: index, sender, icon type, text and two flags.
 */
using UnityEngine;



[System.Serializable]
public class MessageListItemData {
	public int 		itemIndex;
	public string 	senderName;
	public string 	senderImage;
	public int    	iconType;
	public string	textMessage;
	
	public bool		check;
	public bool		replace;
}
