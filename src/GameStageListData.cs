/*
 * A stage-map entry with id, type, position, cloud settings, percent and an untyped description
 * list; GameStageListDescriptionData pairs an object rule with a special rule.
 */
using UnityScript.Lang;

[System.Serializable]
public class GameStageListData {
	public int stageId;
	public int type;
	public int posX;
	public int posY;
	public int cloudFrame;
	public int cloudCover;
	public int percent;
	public Array descriptionList = new Array();
}

[System.Serializable]
public class GameStageListDescriptionData {
	public int objectRule;
	public int specialRule;
}
