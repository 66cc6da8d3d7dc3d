/// <summary>
/// Entry in the list of collectable cats: the cat id, its name, and an x and y position.
/// </summary>
[System.Serializable]
public class CollectionCatListData {
	//收集的貓的列表
	public int catId;
	public string catName;
	public int posX;
	public int posY;
}
