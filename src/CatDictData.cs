using UnityScript.Lang;

[System.Serializable]
public class CatDictData {
	//貓的資料定義
	public int catId;
	public string name;
	public string desc;
	public int price;
	public int weather;
	public int skill;
	public int star;
	public int constellation;
	/// <summary>
	/// UnityScript arrays are untyped: feedList holds, for each of the five colours, the feed it
	/// takes to grow into this cat; growList the ids of the cats this one can grow into.
	/// </summary>
	public Array feedList = new Array();						//餵食
	public Array growList = new Array();						//進化
}

[System.Serializable]
public class CatFeedData {
	public int itemId;
	public int itemNum;
}
