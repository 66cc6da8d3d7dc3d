[System.Serializable]
public class MarketDictData {
	public int marketId;
	public string marketName;
	public string marketDesc;
	
	public int itemId;
	public int itemType;		//(1:道具 2:食物 3:飾品 5:履歷表)
	public int quantity;
	
	public int priceType;	//(1:金幣 2:點數)
	/// <summary>
	/// Kept as a string, so it must be parsed before doing arithmetic on it.
	/// </summary>
	public string price;
}
