/// <summary>
/// Message rule row: a code with its title, text and icon.
/// </summary>
[System.Serializable]
public class RuleDictData {
	//狀況訊息類型、訊息的抬頭
	public int code;
	public string title;
	public string text;
	public string icon;
}
