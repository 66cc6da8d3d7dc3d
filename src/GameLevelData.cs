/*
 * A level's id, fixed cat, block and drop data, type and type value, and objective list;
 * MissionObjectData holds one objective's type, score and value list. The Arrays are untyped
 * UnityScript lists, so readers must cast each element.
 */
using UnityScript.Lang;

[System.Serializable]
public class GameLevelData {
	public int levelId;					//數列編號
	//每個關卡的各循環都可以有固定的貓出現
	public int catId;					//固定出現哪隻貓
	
	public Array blockData = new Array();
	public Array dropData = new Array();
	
	//關卡類型設定
	public int levelType;
	public int levelTypeValue;
	public Array objectList = new Array();
}

[System.Serializable]
public class MissionObjectData {
	public int objectId;					//數列編號
	public int objectType;
	public int objectScore;				//此次消除獲得的分數
	public Array objectValue = new Array();			//value賦值 value1 value2 value3
}
