/// <summary>
/// Row of the block dictionary: a code, an icon texture path, a note, and percent and number
/// values.
/// </summary>
[System.Serializable]
public class BlockDictData {
	//色塊圖示偵測專用
	public int code;
	public string icon;		//(貼圖名稱包含路徑-Resource)
	public string note;
	
	//機率專用
	public int percent;
	public int number;
}
