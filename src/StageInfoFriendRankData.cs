/*
 * One friend's score on one stage, with Facebook uid and name, for ranking.
 */
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable] 
public class StageInfoFriendRankData
{	//此類別為singlestageinfo裡面排名用的資訊
	public string fbUid;
	public string fbName;
	public int stageId;
	public double score;
}
