/*
 * A stage's id and occurrence percent, with untyped lists of block, cat, mission and level
 * entries.
 */
using UnityScript.Lang;

[System.Serializable]
public class GameStageData {
	public int stageId;					//數列編號
	public int percent;					//發生機率
	
	public Array blockData = new Array();
	public Array catData = new Array();
	public Array missionList = new Array();
	
	public Array levelList = new Array();
}
