/// <summary>
/// A gift entry granting a quantity of one item id, with its name.
/// </summary>
[System.Serializable]
public class GiftDictData {
	public int giftId;
	public string giftName;
	
	public int itemId;
	public int quantity;
}
