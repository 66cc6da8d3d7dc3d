/*
 * A saved friend record: id, name, four next-action times for lives, asks, gifts and challenges,
 * and per-stage scores as FriendStageData.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

//好友的存檔資料
[System.Serializable]
public class UserFriendData {
	public string id;
	public string name;
	public double nextSendLifeTime;
	public double nextAskLifeTime;
	public double nextSendGiftTime;
	public double nextChallengeTime;
	
	[XmlArray( "StageData" ), XmlArrayItem( "Stage" )]
	public List<FriendStageData> stageDataList;
	
	/// <summary>
	/// XmlSerializer calls this constructor before filling fields, so the list starts empty, not
	/// null, for a friend with no Stage elements.
	/// </summary>
	public UserFriendData() {
		stageDataList = new List<FriendStageData>();
	}
}

[System.Serializable]
public class FriendStageData {
	public int stageId;
	public double score;
}
