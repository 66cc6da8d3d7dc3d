[System.Serializable]
public class CollectionCatListData {
	//收集的貓的列表
	public int catId;
	/// <summary>
	/// Position of the cat in the collection view.
	/// </summary>
	public string catName;
	public int posX;
	public int posY;
}
