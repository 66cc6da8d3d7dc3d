/*
 * Compiler warning 1591, about public members with no XML documentation, is turned off here and
 * turned back on after the last class, so the bare public fields below raise no build noise.
 */
#pragma warning disable 1591

using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>
/// XmlSerializer writes each public field of this class as a child element named after the field,
/// under a root element named UserProfileData. Each class in this file pairs LoadData, which reads
/// any path, with SaveData, which writes one fixed path. To round-trip a record, pass the SaveData
/// path back to LoadData.
/// </summary>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlRootAttribute("UserProfileData")]
public class UserProfileData
{
    public string token;

    public string uid;

    public string fbId;

    public string fbName;

    public int gold;

    public int pvpPoint;

    public int energy;

    public double fullTime;

    public int setMusic;

    public int setSound;

    public int newbieStep;

    /// <summary>
    /// Set once UpdateManager.updateData_NewCatAlbum has rebuilt the album.
    /// </summary>
    public bool updateAlbum;

    /// <summary>
    /// Returns a new object read from the file and leaves this instance unchanged, so callers must
    /// keep the return value. FileMode.Open throws if the file is missing. The as cast yields null
    /// if the document deserializes to some other type.
    /// </summary>
    public virtual UserProfileData LoadData(string file)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(UserProfileData));
        System.IO.Stream stream = new System.IO.FileStream(file,System.IO.FileMode.Open);
        UserProfileData data;
        // The finally block closes the file even when Deserialize throws on malformed XML, so the
        // file handle is not left open after a failed load.
        try { data = (serializer.Deserialize(stream)) as UserProfileData; }
        finally { stream.Close(); }
        return data;   
    }

    /// <summary>
    /// Writes the whole object in one pass. FileMode.Create truncates an existing file, so fields
    /// dropped from the class vanish from the file on the next save.
    /// </summary>
    public virtual void SaveData()
    {
        XmlSerializer serializer = new XmlSerializer(typeof(UserProfileData));
        // The persistent data path and the constant are joined by plain string concatenation, with
        // no separator inserted between them.
        System.IO.Stream stream = new System.IO.FileStream(UnityEngine.Application.persistentDataPath + Constants.URL_PROFILEDATA,System.IO.FileMode.Create);
        // The XmlTextWriter encodes the output as UTF-8. Only the underlying stream is closed
        // afterwards, not the writer itself.
        System.Xml.XmlTextWriter xmlTW = new System.Xml.XmlTextWriter(stream,System.Text.Encoding.UTF8);          
        serializer.Serialize(xmlTW,this);
        stream.Close();
        // The log line runs only after the stream has been closed. If Serialize throws, the log is
        // skipped and the exception reaches the caller.
        UnityEngine.Debug.Log("WRITE FILE to " + UnityEngine.Application.persistentDataPath + Constants.URL_PROFILEDATA + " FINISH");
    }
}

/// <summary>
/// Stores the friend list together with a double timestamp field. The list serializes as a
/// FriendData element that wraps one Friend element per entry.
/// </summary>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlRootAttribute("UserFriendListData")]
public class UserFriendListData
{
    public double updateFriendListTime;

    [System.Xml.Serialization.XmlArrayItemAttribute("Friend")]
    [System.Xml.Serialization.XmlArrayAttribute("FriendData")]
    public System.Collections.Generic.List<UserFriendData> userFriendList;

    /// <summary>
    /// The list starts empty rather than null. Callers can add to it at once, and saving a new
    /// instance writes an empty FriendData element.
    /// </summary>
    public UserFriendListData()
    {
        this.userFriendList = new System.Collections.Generic.List<UserFriendData>();
    }

    public virtual UserFriendListData LoadData(string file)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(UserFriendListData));
        System.IO.Stream stream = new System.IO.FileStream(file, System.IO.FileMode.Open);
        // A failed deserialize throws before Close runs. A root element of some other type gives
        // null through the as cast.
        UserFriendListData data = (serializer.Deserialize(stream)) as UserFriendListData;
        stream.Close();
        return data;
    }

    public virtual void SaveData()
    {
        XmlSerializer serializer = new XmlSerializer(typeof(UserFriendListData));
        // This save uses its own constant, so friend data and profile data go to separate files
        // under the same persistent data path.
        System.IO.Stream stream = new System.IO.FileStream(UnityEngine.Application.persistentDataPath + Constants.URL_FRIENDDATA, System.IO.FileMode.Create);
        System.Xml.XmlTextWriter xmlTW = new System.Xml.XmlTextWriter(stream, System.Text.Encoding.UTF8);
        serializer.Serialize(xmlTW, this);
        stream.Close();

        UnityEngine.Debug.Log("WRITE FILE to " + UnityEngine.Application.persistentDataPath + Constants.URL_FRIENDDATA + " FINISH");
    }
}

/// <summary>
/// Holds game progress as integer counters plus a list of stage records, serialized as StageData
/// containing Stage elements.
/// </summary>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlRootAttribute("UserGameData")]
public class UserGameData
{
    public int isSyncStage;

    public int isSyncGame;

    public int syncIndex;

    public int item1Num;

    public int item2Num;

    public int item3Num;

    public int currentProgress;

    [System.Xml.Serialization.XmlArrayItemAttribute("Stage")]
    [System.Xml.Serialization.XmlArrayAttribute("StageData")]
    public List<UserStageData> userStageDataList;

    /// <summary>
    /// Starting with an empty stage list means a new game can be saved, or have stages added,
    /// without a null check.
    /// </summary>
    public UserGameData()
    {
        this.userStageDataList = new System.Collections.Generic.List<UserStageData>();
    }

    public virtual UserGameData LoadData(string file)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(UserGameData));
        System.IO.Stream stream = new System.IO.FileStream(file,System.IO.FileMode.Open);
        UserGameData data = (serializer.Deserialize(stream)) as UserGameData; 
        stream.Close();
        return data;   
    }

    public virtual void SaveData()
    {
        XmlSerializer serializer = new XmlSerializer(typeof(UserGameData));
        System.IO.Stream stream = new System.IO.FileStream(UnityEngine.Application.persistentDataPath + Constants.URL_SAVEDATA, System.IO.FileMode.Create);
        // This save hands the stream straight to XmlSerializer instead of through an explicit
        // UTF-8 XmlTextWriter, so the text encoding and layout come from the serializer's
        // defaults.
        serializer.Serialize(stream, this);

        stream.Close();
        UnityEngine.Debug.Log("WRITE FILE to " + UnityEngine.Application.persistentDataPath + Constants.URL_SAVEDATA + " FINISH");
    }
}

/// <summary>
/// Groups scalar counters and double time fields with two lists: CollectCatData holding CollectCat
/// entries, and HouseCatData holding HouseCat entries.
/// </summary>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlRootAttribute("UserCollectCatData")]
public class UserCollectCatData
{
    public int setCatId;

    public int setCatUid;

    public int setCatHouseBackground;

    public int bestDistance;

    public int currentDistance;

    public int advCount;

    public double updateTime;

    public int numCatLimit;

    public int numGarbage;

    /// <summary>
    /// The type is UnityScript.Lang.Array, not a generic List like the other collections in this
    /// file.
    /// </summary>
    public UnityScript.Lang.Array numBlock;

    public int numFood;

    public double addFoodTime;

    public int numWater;

    public double addWaterTime;

    [System.Xml.Serialization.XmlArrayAttribute("CollectCatData")]
    [System.Xml.Serialization.XmlArrayItemAttribute("CollectCat")]
    public List<UserCollectCatDataUnit> userCollectCatDataList;

    [System.Xml.Serialization.XmlArrayItemAttribute("HouseCat")]
    [System.Xml.Serialization.XmlArrayAttribute("HouseCatData")]
    public List<UserHouseCatDataUnit> userHouseCatDataList;

    /// <summary>
    /// All three collections are created here. A fresh instance therefore has empty, non-null
    /// collections before any load or save.
    /// </summary>
    public UserCollectCatData()
    {
        this.numBlock = new UnityScript.Lang.Array();
        this.userCollectCatDataList = new System.Collections.Generic.List<UserCollectCatDataUnit>();
        this.userHouseCatDataList = new System.Collections.Generic.List<UserHouseCatDataUnit>();
    }

    public virtual UserCollectCatData LoadData(string file)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(UserCollectCatData));
        System.IO.Stream stream = new System.IO.FileStream(file,System.IO.FileMode.Open);
        UserCollectCatData data = (serializer.Deserialize(stream)) as UserCollectCatData; 
        stream.Close();
        return data;   
    }

    public virtual void SaveData()
    {
        XmlSerializer serializer = new XmlSerializer(typeof(UserCollectCatData));
        System.IO.Stream stream = new System.IO.FileStream(UnityEngine.Application.persistentDataPath + Constants.URL_CATDATA,System.IO.FileMode.Create);
        System.Xml.XmlTextWriter xmlTW = new System.Xml.XmlTextWriter(stream,System.Text.Encoding.UTF8);          
        serializer.Serialize(xmlTW,this);
        stream.Close();
        UnityEngine.Debug.Log("WRITE FILE to " + UnityEngine.Application.persistentDataPath + Constants.URL_CATDATA + " FINISH");
    }
}

/// <summary>
/// Keeps the item list, serialized as a BackpackData element wrapping ItemData elements, in the
/// file named by Constants.URL_ITEMDATA.
/// </summary>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlRootAttribute("UserBackpackData")]
public class UserBackpackData
{
    [System.Xml.Serialization.XmlArrayAttribute("BackpackData")]
    [System.Xml.Serialization.XmlArrayItemAttribute("ItemData")]
    public List<UserItemUnit> userItemList;

    public UserBackpackData()
    {
        this.userItemList = new System.Collections.Generic.List<UserItemUnit>();
    }

    /// <summary>
    /// Like the other loaders, this returns a separate object; the caller must use it or copy from
    /// it.
    /// </summary>
    public virtual UserBackpackData LoadData(string file)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(UserBackpackData));
        System.IO.Stream stream = new System.IO.FileStream(file,System.IO.FileMode.Open);
        UserBackpackData data = (serializer.Deserialize(stream)) as UserBackpackData; 
        stream.Close();
        return data;   
    }

    public virtual void SaveData()
    {
        XmlSerializer serializer = new XmlSerializer(typeof(UserBackpackData));
        System.IO.Stream stream = new System.IO.FileStream(UnityEngine.Application.persistentDataPath + Constants.URL_ITEMDATA,System.IO.FileMode.Create);
        System.Xml.XmlTextWriter xmlTW = new System.Xml.XmlTextWriter(stream,System.Text.Encoding.UTF8);          
        serializer.Serialize(xmlTW,this);
        stream.Close();
        UnityEngine.Debug.Log("WRITE FILE to " + UnityEngine.Application.persistentDataPath + Constants.URL_ITEMDATA + " FINISH");
    }
}

/// <summary>
/// Keeps the message list, serialized as MessageData wrapping Message elements. It is saved to
/// Constants.URL_MESSAGEDATA with the same create-and-overwrite steps as the other classes.
/// </summary>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlRootAttribute("UserMessageData")]
public class UserMessageData
{
    [System.Xml.Serialization.XmlArrayAttribute("MessageData")]
    [System.Xml.Serialization.XmlArrayItemAttribute("Message")]
    public List<UserMessageUnit> userMessageList;

    public UserMessageData()
    {
        this.userMessageList = new System.Collections.Generic.List<UserMessageUnit>();
    }

    public virtual UserMessageData LoadData(string file)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(UserMessageData));
        System.IO.Stream stream = new System.IO.FileStream(file, System.IO.FileMode.Open);
        UserMessageData data = (serializer.Deserialize(stream)) as UserMessageData;
        stream.Close();
        return data;
    }

    public virtual void SaveData()
    {
        XmlSerializer serializer = new XmlSerializer(typeof(UserMessageData));
        System.IO.Stream stream = new System.IO.FileStream(UnityEngine.Application.persistentDataPath + Constants.URL_MESSAGEDATA, System.IO.FileMode.Create);
        System.Xml.XmlTextWriter xmlTW = new System.Xml.XmlTextWriter(stream, System.Text.Encoding.UTF8);
        serializer.Serialize(xmlTW, this);
        stream.Close();
        UnityEngine.Debug.Log("WRITE FILE to " + UnityEngine.Application.persistentDataPath + Constants.URL_MESSAGEDATA + " FINISH");
    }
}

/// <summary>
/// Keeps a list of BattleListItemData entries. They serialize as Result elements inside ResultData,
/// in the file named by Constants.URL_PVPRESULTDATA.
/// </summary>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlRootAttribute("UserPvpResultData")]
public class UserPvpResultData
{
    [System.Xml.Serialization.XmlArrayAttribute("ResultData")]
    [System.Xml.Serialization.XmlArrayItemAttribute("Result")]
    public List<BattleListItemData> userPvpResultList;

    public UserPvpResultData()
    {
        this.userPvpResultList = new System.Collections.Generic.List<BattleListItemData>();
    }

    /// <summary>
    /// FileMode.Open throws if the file does not exist yet, so callers must check for the file or
    /// catch the exception before the first save.
    /// </summary>
    public virtual UserPvpResultData LoadData(string file)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(UserPvpResultData));
        System.IO.Stream stream = new System.IO.FileStream(file, System.IO.FileMode.Open);
        UserPvpResultData data = (serializer.Deserialize(stream)) as UserPvpResultData;
        stream.Close();
        return data;
    }

    public virtual void SaveData()
    {
        XmlSerializer serializer = new XmlSerializer(typeof(UserPvpResultData));
        System.IO.Stream stream = new System.IO.FileStream(UnityEngine.Application.persistentDataPath + Constants.URL_PVPRESULTDATA, System.IO.FileMode.Create);
        System.Xml.XmlTextWriter xmlTW = new System.Xml.XmlTextWriter(stream, System.Text.Encoding.UTF8);
        serializer.Serialize(xmlTW, this);
        stream.Close();
        UnityEngine.Debug.Log("WRITE FILE to " + UnityEngine.Application.persistentDataPath + Constants.URL_PVPRESULTDATA + " FINISH");
    }
}
#pragma warning restore 1591
