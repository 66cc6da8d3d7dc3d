/*
 * Two serializable data holders with public fields, one for a user's progress on a stage and one
 * for a random mission, whose constructor creates an empty objectValue array.
 */
using System;

[Serializable]
public class UserStageData
{
    public int stageId;
    public double scoreCurrent;
    public double scoreBest;
    public int percent;
    public int catId;
    public int catFeed;
    public string friendIdList;
}

[Serializable]
public class RandomMissionData
{
    public int missionId;
    public int missionType;
    public int missionValue;
    public int objectType;
    public int objectScore;
    public UnityScript.Lang.Array objectValue;
    public int rewardType;
    public int rewardValue;
    public int percent;

    public RandomMissionData()
    {
        // Starting with an empty array means objectValue is not null on a newly constructed
        // instance, so callers can add to it right away.
        objectValue = new UnityScript.Lang.Array();
    }
}
