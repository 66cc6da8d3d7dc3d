/// <summary>
/// Item dictionary row: id, name, description and a numeric type.
/// </summary>
[System.Serializable]
public class ItemDictData {
	//道具類型字典
	public int itemId;
	public string itemName;
	public string itemDesc;
	
	public int type;
}
