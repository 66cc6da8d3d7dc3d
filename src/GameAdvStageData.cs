/*
 * An adventure stage's id, name, image and line, with untyped UnityScript lists of bad-cat and
 * boss level entries.
 */
using UnityScript.Lang;

[System.Serializable]
public class GameAdvStageData {
	public int stageId;
	public string stageName;				//關卡名稱
	public string stageImage;			//場景圖片
	public string stageWord;				//台詞
	public Array badCatLevelList = new Array();		//壞貓訊息清單
	public Array bossLevelList = new Array();			//恐貓訊息清單
}
