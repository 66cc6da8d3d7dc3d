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
	/// UnityScript arrays are untyped; entries are assumed to be CatFeedData.
	/// </summary>
	public Array feedList = new Array();						//餵食
	public Array growList = new Array();						//進化
}

[System.Serializable]
public class CatFeedData {
	public int itemId;
	public int itemNum;
}
