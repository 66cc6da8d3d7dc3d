/*
 * Saved cat data: UserCollectCatDataUnit records a collected cat's id; UserHouseCatDataUnit a
 * house cat's uid, id, name, upgrade time, adventure count, run-away flag and feed list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

//收集到的貓本身的固有資料
[System.Serializable]
public class UserCollectCatDataUnit {
	public int catId;
}

//主角之家的貓的資料
[System.Serializable]
public class UserHouseCatDataUnit {
	public int catUid;
	public int catId;
	public string catName;
	public double upgradeTime;
	public int catAdvCount;
	public bool bIsRunAway;

	[XmlArray( "FeedStatusData" ), XmlArrayItem( "FeedStatus" )]
	public List<CatFeedData> feedStatus;
	
	public UserHouseCatDataUnit() {
		feedStatus = new List<CatFeedData>();
	}
}
