using System.Collections.Generic;
using UnityEngine;
using Array = UnityScript.Lang.Array;

/// <summary>
/// The game's data hub: the save files, the tables ResourceLoader fills, and the values one scene
/// hands to the next. Every member is static.
/// </summary>
public class DataStore
{
	public const int CMD_LOADLEVEL_SUCCESS = 100;
	
	// Seconds before the same friend can be asked, sent a gift or challenged again.
	private const double FRIEND_COOLDOWN = 86400;
	
	//存檔資料
	public static UserProfileData userProfileData;
	public static UserCollectCatData userCollectCatData;
	public static UserBackpackData userBackpackData;
	public static UserMessageData userMessageData;
	public static UserFriendListData userFriendListData;
	public static UserPvpResultData userPvpResultData;
	
	//資料表 (filled by ResourceLoader)
	public static Array blockDictDataList = new Array();
	public static Array catDictDataList = new Array();
	public static Array gameStageDataList = new Array();
	public static Array ruleDictDataList = new Array();
	public static Array collectCatListData = new Array();
	public static Array itemDictListData = new Array();
	public static Array catSkillListData = new Array();
	public static Array marketDictListData = new Array();
	public static Array giftDictListData = new Array();
	public static Array friendIconData = new Array();
	public static Array pvpRankList = new Array();
	
	//場景之間傳遞的資料
	public static GameAdvStageData currentAdvStageData;
	public static int currentAdvLevelIndex;
	public static int currentAdvWeather;
	public static int currentEnemyCat;
	public static int currentGameMode;
	public static int currentChallengePercent;
	public static string currentChallengePvpId;
	public static string currentChallengeTargetName;
	public static bool bSwitchToAdvantageUI;
	public static bool bForceStopAdvantage;
	public static string urlAdvertising;
	
	/// <summary>
	/// Gets CMD_LOADLEVEL_SUCCESS when initData is done, and 5 when loadStageData is done.
	/// </summary>
	public static System.Action<int> cbFunc;
	
	private static int loadedTableCount;
	
	//裝飾暫存 (decorate mode)
	private static List<UserItemUnit> tempItemList;
	private static List<TempDecorateUnit> decorateJobList = new List<TempDecorateUnit>();
	
	// ============== Save files ==================
	
	public static void initLocalData()
	{
		string path = Application.persistentDataPath;
		double now = DataAPI.getSystemTime();
		
		if (System.IO.File.Exists(path + Constants.URL_PROFILEDATA))
			userProfileData = new UserProfileData().LoadData(path + Constants.URL_PROFILEDATA);
		else
		{
			userProfileData = new UserProfileData();
			userProfileData.token = "";
			userProfileData.uid = "";
			userProfileData.fbId = "";
			userProfileData.fbName = "";
			userProfileData.gold = 100;
			userProfileData.energy = 20;
			userProfileData.fullTime = now;
			userProfileData.setMusic = 1;
			userProfileData.setSound = 1;
			userProfileData.newbieStep = 0;
			userProfileData.SaveData();
		}
		
		if (System.IO.File.Exists(path + Constants.URL_CATDATA))
			userCollectCatData = new UserCollectCatData().LoadData(path + Constants.URL_CATDATA);
		else
		{
			userCollectCatData = new UserCollectCatData();
			for (int i = 0; i < 5; i++)
				userCollectCatData.numBlock.push(0);
			userCollectCatData.updateTime = now;
			userCollectCatData.addFoodTime = now;
			userCollectCatData.addWaterTime = now;
			userCollectCatData.numCatLimit = 15;
			// The first cat is a fruit cat: the explorer needs a skill and a colour digit.
			UserHouseCatDataUnit cat = new UserHouseCatDataUnit();
			cat.catUid = 1;
			cat.catId = 13300;
			cat.catName = "橘果喵";
			userCollectCatData.userHouseCatDataList.Add(cat);
			userCollectCatData.setCatUid = cat.catUid;
			userCollectCatData.setCatId = cat.catId;
			UserCollectCatDataUnit collect = new UserCollectCatDataUnit();
			collect.catId = cat.catId;
			userCollectCatData.userCollectCatDataList.Add(collect);
			userCollectCatData.SaveData();
		}
		
		if (System.IO.File.Exists(path + Constants.URL_ITEMDATA))
			userBackpackData = new UserBackpackData().LoadData(path + Constants.URL_ITEMDATA);
		else
		{
			// Slots 0..4 are the block colours, 5..7 the evolution items and 8 the shovel; screens
			// read them by index.
			userBackpackData = new UserBackpackData();
			int[] itemIds = new int[]{Constants.ITEM_ID_BLOCK_RED, Constants.ITEM_ID_BLOCK_GREEN, Constants.ITEM_ID_BLOCK_ORANGE,
				Constants.ITEM_ID_BLOCK_PURPLE, Constants.ITEM_ID_BLOCK_YELLOW, 50501, 50502, 50503, 50201};
			for (int i = 0; i < itemIds.Length; i++)
			{
				UserItemUnit item = new UserItemUnit();
				item.itemUid = i + 1;
				item.itemId = itemIds[i];
				userBackpackData.userItemList.Add(item);
			}
			userBackpackData.SaveData();
		}
		
		if (System.IO.File.Exists(path + Constants.URL_MESSAGEDATA))
			userMessageData = new UserMessageData().LoadData(path + Constants.URL_MESSAGEDATA);
		else
		{
			userMessageData = new UserMessageData();
			userMessageData.SaveData();
		}
		
		if (System.IO.File.Exists(path + Constants.URL_FRIENDDATA))
			userFriendListData = new UserFriendListData().LoadData(path + Constants.URL_FRIENDDATA);
		else
		{
			userFriendListData = new UserFriendListData();
			userFriendListData.SaveData();
		}
		
		if (System.IO.File.Exists(path + Constants.URL_PVPRESULTDATA))
			userPvpResultData = new UserPvpResultData().LoadData(path + Constants.URL_PVPRESULTDATA);
		else
		{
			userPvpResultData = new UserPvpResultData();
			userPvpResultData.SaveData();
		}
	}
	
	/// <summary>
	/// Facebook logout: drops the account, messages, battle records and friends; cats, items and
	/// gold stay.
	/// </summary>
	public static void resetData()
	{
		userProfileData.fbId = "";
		userProfileData.fbName = "";
		userProfileData.pvpPoint = 0;
		userMessageData.userMessageList.Clear();
		userPvpResultData.userPvpResultList.Clear();
		userFriendListData.userFriendList.Clear();
		friendIconData = new Array();
		pvpRankList = new Array();
		
		userProfileData.SaveData();
		userMessageData.SaveData();
		userPvpResultData.SaveData();
		userFriendListData.SaveData();
	}
	
	// ============== Tables ==================
	
	public static void initData()
	{
		blockDictDataList = new Array();
		catDictDataList = new Array();
		gameStageDataList = new Array();
		ruleDictDataList = new Array();
		collectCatListData = new Array();
		itemDictListData = new Array();
		catSkillListData = new Array();
		marketDictListData = new Array();
		giftDictListData = new Array();
		
		loadedTableCount = 0;
		ResourceLoader.cbFunc = Callable.From(new System.Action<int>(onResourceLoaded));
		// The block table goes first: adventure stages look their block codes up in it.
		ResourceLoader.startLoadBlockDict();
		ResourceLoader.startLoadCatDict();
		ResourceLoader.startLoadStageList();
		ResourceLoader.startLoadRuleDict();
		ResourceLoader.startLoadCatCollection();
		ResourceLoader.startLoadItemDictData();
		ResourceLoader.startLoadCatSkill();
		ResourceLoader.startLoadMarket();
		ResourceLoader.startLoadGift();
		
		// A loader with an empty table never reports, so count what came back.
		if (loadedTableCount == 9)
		{
			if (cbFunc != null) cbFunc(CMD_LOADLEVEL_SUCCESS);
		}
		else
			Debug.Log("[RESOURCE-ERROR] only " + loadedTableCount + " of 9 tables loaded");
	}
	
	public static void loadStageData(int stageIndex)
	{
		if ((Resources.Load(Constants.URL_ADV_DATA + stageIndex) as TextAsset) == null)
		{
			Debug.Log("[RESOURCE-ERROR] adventure stage " + stageIndex + " not found");
			return;
		}
		ResourceLoader.cbFunc = Callable.From(new System.Action<int>(onResourceLoaded));
		ResourceLoader.startLoadAdvStageData(stageIndex);
	}
	
	private static void onResourceLoaded(int cmd)
	{
		if (cmd == 5)
		{
			if (cbFunc != null) cbFunc(5);
		}
		else
			loadedTableCount++;
	}
	
	// ============== Lookups ==================
	
	/// <summary>
	/// Returns a copy: the stage loader writes percent and number onto it, and games count the
	/// number down.
	/// </summary>
	public static BlockDictData getBlockDictByCode(int code)
	{
		for (int i = 0; i < blockDictDataList.length; i++)
		{
			BlockDictData data = blockDictDataList[i] as BlockDictData;
			if (data.code == code)
			{
				BlockDictData copy = new BlockDictData();
				copy.code = data.code;
				copy.icon = data.icon;
				copy.note = data.note;
				copy.percent = data.percent;
				copy.number = data.number;
				return copy;
			}
		}
		return null;
	}
	
	public static string getBlockIconByCode(int code)
	{
		BlockDictData data = getBlockDictByCode(code);
		return data == null ? string.Empty : data.icon;
	}
	
	public static CatDictData getCatDataByID(int catId)
	{
		for (int i = 0; i < catDictDataList.length; i++)
		{
			CatDictData data = catDictDataList[i] as CatDictData;
			if (data.catId == catId) return data;
		}
		return null;
	}
	
	public static CatSkillData getCatSkillDataByID(int skillId)
	{
		for (int i = 0; i < catSkillListData.length; i++)
		{
			CatSkillData data = catSkillListData[i] as CatSkillData;
			if (data.skillId == skillId) return data;
		}
		return null;
	}
	
	public static UserCollectCatDataUnit getCollectCatByID(int catId)
	{
		foreach (UserCollectCatDataUnit data in userCollectCatData.userCollectCatDataList)
		{
			if (data.catId == catId) return data;
		}
		return null;
	}
	
	public static bool checkCatAlbumHasCatId(int catId)
	{
		return getCollectCatByID(catId) != null;
	}
	
	/// <summary>
	/// Album sheets by cat id: tier 3 (13xxx) fruit, tiers 1-2 fruit cat, 8xxxx and up dark cat,
	/// the rest normal cat.
	/// </summary>
	public static List<CatDictData> getCatAlbumList(int type)
	{
		List<CatDictData> list = new List<CatDictData>();
		for (int i = 0; i < catDictDataList.length; i++)
		{
			CatDictData data = catDictDataList[i] as CatDictData;
			int tier = data.catId / 1000 % 10;
			int sheet = Constants.CAT_ALBUM_LIST_TYPE_NORMAL_CAT;
			if (data.catId >= 80000) sheet = Constants.CAT_ALBUM_LIST_TYPE_DARK_CAT;
			else if (tier == 3) sheet = Constants.CAT_ALBUM_LIST_TYPE_FRUIT;
			else if (tier == 1 || tier == 2) sheet = Constants.CAT_ALBUM_LIST_TYPE_FRUIT_CAT;
			if (sheet == type) list.Add(data);
		}
		return list;
	}
	
	public static Texture2D getFriendIconByID(string fbId)
	{
		for (int i = 0; i < friendIconData.length; i++)
		{
			FriendIconData data = friendIconData[i] as FriendIconData;
			if (data.fbId == fbId) return data.icon;
		}
		return null;
	}
	
	public static string getFriendNameByFBID(string fbId)
	{
		UserFriendData friend = getFriendByFBID(fbId);
		if (friend != null) return friend.name;
		if (fbId == userProfileData.fbId) return userProfileData.fbName;
		for (int i = 0; i < pvpRankList.length; i++)
		{
			BattleListItemData data = pvpRankList[i] as BattleListItemData;
			if (data.senderImage == fbId) return data.senderName;
		}
		return string.Empty;
	}
	
	public static int getItemIdByGiftID(int giftId)
	{
		for (int i = 0; i < giftDictListData.length; i++)
		{
			GiftDictData data = giftDictListData[i] as GiftDictData;
			if (data.giftId == giftId) return data.itemId;
		}
		return -1;
	}
	
	public static MarketDictData getMarketDataByMarketId(int marketId)
	{
		for (int i = 0; i < marketDictListData.length; i++)
		{
			MarketDictData data = marketDictListData[i] as MarketDictData;
			if (data.marketId == marketId) return data;
		}
		return null;
	}
	
	/// <summary>
	/// type is the market sheet: 0 gold, 2 use items, 3 decorations, 4 backgrounds.
	/// </summary>
	public static Array getMarketListDataByType(int type)
	{
		Array list = new Array();
		for (int i = 0; i < marketDictListData.length; i++)
		{
			MarketDictData data = marketDictListData[i] as MarketDictData;
			if (data.itemType == type) list.push(data);
		}
		return list;
	}
	
	public static int getOwnedQuantityByItemId(int itemId)
	{
		int total = 0;
		foreach (UserItemUnit item in userBackpackData.userItemList)
		{
			if (item.itemId == itemId) total += item.number;
		}
		return total;
	}
	
	public static bool checkBackpackHasItemId(int itemId)
	{
		return getOwnedQuantityByItemId(itemId) > 0;
	}
	
	public static int getBannerMessageNumber()
	{
		int count = 0;
		foreach (UserMessageUnit item in userMessageData.userMessageList)
		{
			if ((item.type == Constants.WEB_MSG_CMD_SEND_ENERGY || item.type == Constants.WEB_MSG_CMD_ASK_ENERGY ||
				item.type == Constants.WEB_MSG_CMD_SEND_GIFT) && item.check == 2)
				count++;
		}
		return count;
	}
	
	public static Array getBattleRequestDataList()
	{
		Array list = new Array();
		for (int i = 0; i < userMessageData.userMessageList.Count; i++)
		{
			UserMessageUnit item = userMessageData.userMessageList[i];
			if (item.type != Constants.WEB_MSG_CMD_START_CHALLENGE) continue;
			BattleListItemData data = new BattleListItemData();
			data.itemIndex = i;
			data.senderImage = item.sender;
			data.senderName = getFriendNameByFBID(item.sender);
			data.time = item.timeStr;
			data.data = item.data;
			data.pvpId = item.pvp;
			list.push(data);
		}
		return list;
	}
	
	public static Array getBattleResultDataList()
	{
		Array list = new Array();
		foreach (BattleListItemData data in userPvpResultData.userPvpResultList)
			list.push(data);
		return list;
	}
	
	// ============== Backpack ==================
	
	public static void updateBackpackItemNumber_Increase(int itemId, int n)
	{
		List<UserItemUnit> list = userBackpackData.userItemList;
		UserItemUnit item = getItemStack(list, itemId);
		if (item == null)
		{
			item = new UserItemUnit();
			item.itemUid = getNextItemUid(list);
			item.itemId = itemId;
			list.Add(item);
		}
		item.number += n;
	}
	
	public static void updateBackpackItemNumber_Decrease(int itemId, int n)
	{
		UserItemUnit item = getItemStack(userBackpackData.userItemList, itemId);
		if (item == null) return;
		item.number = System.Math.Max(0, item.number - n);
	}
	
	// ============== House cats ==================
	
	private static UserHouseCatDataUnit getHouseCatByUid(int catUid)
	{
		foreach (UserHouseCatDataUnit cat in userCollectCatData.userHouseCatDataList)
		{
			if (cat.catUid == catUid) return cat;
		}
		return null;
	}
	
	/// <summary>
	/// colourIndex is the block colour 0..4, kept in CatFeedData.itemId.
	/// </summary>
	public static void updateCatFeedStatus(int catUid, int colourIndex, int n)
	{
		UserHouseCatDataUnit cat = getHouseCatByUid(catUid);
		foreach (CatFeedData feed in cat.feedStatus)
		{
			if (feed.itemId == colourIndex)
			{
				feed.itemNum += n;
				return;
			}
		}
		CatFeedData newFeed = new CatFeedData();
		newFeed.itemId = colourIndex;
		newFeed.itemNum = n;
		cat.feedStatus.Add(newFeed);
	}
	
	/// <summary>
	/// Evolution: the cat becomes newCatId, starts unfed and waits 2 h (tier 1) or 6 h (tier 2)
	/// before it can evolve again.
	/// </summary>
	public static UserHouseCatDataUnit updateCatFullData(int catUid, int newCatId)
	{
		UserHouseCatDataUnit cat = getHouseCatByUid(catUid);
		cat.catId = newCatId;
		cat.feedStatus.Clear();
		int tier = newCatId / 1000 % 10;
		cat.upgradeTime = DataAPI.getSystemTime() + (tier == 1 ? 7200 : tier == 2 ? 21600 : 0);
		if (userCollectCatData.setCatUid == catUid) userCollectCatData.setCatId = newCatId;
		updateNewCollectCatData(newCatId);
		userCollectCatData.SaveData();
		return cat;
	}
	
	public static void updateCatName(int catUid, string name)
	{
		getHouseCatByUid(catUid).catName = name;
	}
	
	public static void updateCatAdvCount()
	{
		getHouseCatByUid(userCollectCatData.setCatUid).catAdvCount++;
	}
	
	public static void deleteHouseCatDataByUid(int catUid)
	{
		userCollectCatData.userHouseCatDataList.Remove(getHouseCatByUid(catUid));
		userCollectCatData.SaveData();
	}
	
	/// <summary>
	/// Marks a cat as collected in the album and saves.
	/// </summary>
	public static void updateNewCollectCatData(int catId)
	{
		if (getCollectCatByID(catId) != null) return;
		UserCollectCatDataUnit data = new UserCollectCatDataUnit();
		data.catId = catId;
		userCollectCatData.userCollectCatDataList.Add(data);
		userCollectCatData.SaveData();
	}
	
	// ============== Friends and battles ==================
	
	private static UserFriendData getFriendByFBID(string fbId)
	{
		foreach (UserFriendData friend in userFriendListData.userFriendList)
		{
			if (friend.id == fbId) return friend;
		}
		return null;
	}
	
	/// <summary>
	/// True (and the next time is set a day ahead) when that time has come. Someone not on the
	/// friend list has no time kept, so it is always true.
	/// </summary>
	private static bool takeFriendCooldown(ref double nextTime)
	{
		double now = DataAPI.getSystemTime();
		if (nextTime > now) return false;
		nextTime = now + FRIEND_COOLDOWN;
		return true;
	}
	
	public static bool updateFriendAskLifeTime(string fbId)
	{
		UserFriendData friend = getFriendByFBID(fbId);
		return friend == null || takeFriendCooldown(ref friend.nextAskLifeTime);
	}
	
	public static bool updateFriendSendGiftTime(string fbId)
	{
		UserFriendData friend = getFriendByFBID(fbId);
		return friend == null || takeFriendCooldown(ref friend.nextSendGiftTime);
	}
	
	/// <summary>
	/// One challenge per friend a day. The battle screen does not save, so this saves the list.
	/// </summary>
	public static bool updateFriendSendChallengeTime(string fbId)
	{
		UserFriendData friend = getFriendByFBID(fbId);
		if (friend == null) return true;
		if (!takeFriendCooldown(ref friend.nextChallengeTime)) return false;
		userFriendListData.SaveData();
		return true;
	}
	
	/// <summary>
	/// Writes the score and result (1 win, 0 loss) into the queued challenge-result message of
	/// that pvp id, adding one if none is queued, and saves. The map sends it later.
	/// </summary>
	public static void updateChallengeScore(string pvpId, int score, int result)
	{
		UserMessageUnit message = null;
		foreach (UserMessageUnit item in userMessageData.userMessageList)
		{
			if (item.type == Constants.WEB_MSG_CMD_CHALLENGE_RESULT && item.pvp == pvpId) message = item;
		}
		if (message == null)
		{
			message = new UserMessageUnit();
			message.type = Constants.WEB_MSG_CMD_CHALLENGE_RESULT;
			message.pvp = pvpId;
			userMessageData.userMessageList.Add(message);
		}
		message.data = score.ToString();
		message.check = result;
		userMessageData.SaveData();
	}
	
	// ============== Decorations ==================
	// Backpack entries of a decoration type are stacks while number > 0; a placed decoration is
	// an entry of its own with number 0 and its position. A stack that runs out is removed.
	// While decorating, the changes go to a copy of the backpack and to a job list; Save runs the
	// jobs on the backpack, Revert drops both.
	
	private static int getItemType(int itemId)
	{
		for (int i = 0; i < itemDictListData.length; i++)
		{
			ItemDictData data = itemDictListData[i] as ItemDictData;
			if (data.itemId == itemId) return data.type;
		}
		return -1;
	}
	
	private static bool isPlaced(UserItemUnit item)
	{
		int type = getItemType(item.itemId);
		return item.number == 0 && (type == Constants.ITEM_TYPE_DECORATE || type == Constants.ITEM_TYPE_DECORATE_LIMIT);
	}
	
	private static UserItemUnit getItemStack(List<UserItemUnit> list, int itemId)
	{
		foreach (UserItemUnit item in list)
		{
			if (item.itemId == itemId && !isPlaced(item)) return item;
		}
		return null;
	}
	
	private static UserItemUnit getPlacedItem(List<UserItemUnit> list, int itemUid)
	{
		foreach (UserItemUnit item in list)
		{
			if (item.itemUid == itemUid && isPlaced(item)) return item;
		}
		return null;
	}
	
	private static int getNextItemUid(List<UserItemUnit> list)
	{
		int uid = 0;
		foreach (UserItemUnit item in list)
			uid = System.Math.Max(uid, item.itemUid);
		return uid + 1;
	}
	
	private static List<UserItemUnit> getDecorateItemList()
	{
		return tempItemList != null ? tempItemList : userBackpackData.userItemList;
	}
	
	public static void initDecorateTempData()
	{
		tempItemList = new List<UserItemUnit>();
		foreach (UserItemUnit item in userBackpackData.userItemList)
		{
			UserItemUnit copy = new UserItemUnit();
			copy.itemUid = item.itemUid;
			copy.itemId = item.itemId;
			copy.number = item.number;
			copy.limitTime = item.limitTime;
			copy.posX = item.posX;
			copy.posY = item.posY;
			tempItemList.Add(copy);
		}
		decorateJobList.Clear();
	}
	
	private static Array getDecorateList(int type1, int type2, bool placed)
	{
		Array list = new Array();
		foreach (UserItemUnit item in getDecorateItemList())
		{
			int type = getItemType(item.itemId);
			if ((type == type1 || type == type2) && (placed ? item.number == 0 : item.number > 0)) list.push(item);
		}
		return list;
	}
	
	public static Array getDecorateList_Background()
	{
		return getDecorateList(Constants.ITEM_TYPE_BACKGROUND, Constants.ITEM_TYPE_BACKGROUND_LIMIT, false);
	}
	
	public static Array getDecorateList_Backpack()
	{
		return getDecorateList(Constants.ITEM_TYPE_DECORATE, Constants.ITEM_TYPE_DECORATE_LIMIT, false);
	}
	
	public static Array getDecorateList_Current()
	{
		return getDecorateList(Constants.ITEM_TYPE_DECORATE, Constants.ITEM_TYPE_DECORATE_LIMIT, true);
	}
	
	private static bool addDecorateJob(int cmd, int itemId, int itemUid, Vector2 pos)
	{
		TempDecorateUnit job = new TempDecorateUnit();
		job.cmd = cmd;
		job.itemId = itemId;
		job.itemUid = itemUid;
		job.targetPos = pos;
		if (!applyDecorateJob(tempItemList, job)) return false;
		decorateJobList.Add(job);
		return true;
	}
	
	private static bool applyDecorateJob(List<UserItemUnit> list, TempDecorateUnit job)
	{
		UserItemUnit item;
		if (job.cmd == Constants.CAT_TEMP_DECORATE_CMD_SET_ON)
		{
			item = getItemStack(list, job.itemId);
			if (item == null || item.number <= 0) return false;
			item.number--;
			if (item.number == 0) list.Remove(item);
			item = new UserItemUnit();
			item.itemUid = job.itemUid;
			item.itemId = job.itemId;
			item.posX = job.targetPos.x;
			item.posY = job.targetPos.y;
			list.Add(item);
		}
		else if (job.cmd == Constants.CAT_TEMP_DECORATE_CMD_MOVE)
		{
			item = getPlacedItem(list, job.itemUid);
			if (item == null) return false;
			item.posX = job.targetPos.x;
			item.posY = job.targetPos.y;
		}
		else if (job.cmd == Constants.CAT_TEMP_DECORATE_CMD_TAKE_OFF)
		{
			item = getPlacedItem(list, job.itemUid);
			if (item == null) return false;
			list.Remove(item);
			updateStackNumber(list, item, 1);
		}
		else if (job.cmd == Constants.CAT_TEMP_DECORATE_CMD_DELETE)
		{
			item = job.itemUid != 0 ? getPlacedItem(list, job.itemUid) : getItemStack(list, job.itemId);
			if (item == null) return false;
			list.Remove(item);
		}
		return true;
	}
	
	private static void updateStackNumber(List<UserItemUnit> list, UserItemUnit placed, int n)
	{
		UserItemUnit stack = getItemStack(list, placed.itemId);
		if (stack == null)
		{
			// The placed entry's uid is free again, so the new stack takes it.
			placed.number = n;
			placed.posX = 0;
			placed.posY = 0;
			list.Add(placed);
		}
		else
			stack.number += n;
	}
	
	public static bool updateDecorateItem_PutOn(int itemId, Vector2 pos)
	{
		return addDecorateJob(Constants.CAT_TEMP_DECORATE_CMD_SET_ON, itemId, getNextItemUid(tempItemList), pos);
	}
	
	public static bool updateDecorateItem_Move(int itemUid, Vector2 pos)
	{
		return addDecorateJob(Constants.CAT_TEMP_DECORATE_CMD_MOVE, 0, itemUid, pos);
	}
	
	public static bool updateDecorateItem_TakeOff(int itemUid, Vector2 pos)
	{
		return addDecorateJob(Constants.CAT_TEMP_DECORATE_CMD_TAKE_OFF, 0, itemUid, pos);
	}
	
	/// <summary>
	/// The background and backpack sheets delete a stack by item id, the current sheet a placed
	/// decoration by uid.
	/// </summary>
	public static void updateDecorateItem_Delete(int sheetType, int id)
	{
		if (sheetType == Constants.CAT_DECORATE_SHEET_CURRENT)
			addDecorateJob(Constants.CAT_TEMP_DECORATE_CMD_DELETE, 0, id, Vector2.zero);
		else
			addDecorateJob(Constants.CAT_TEMP_DECORATE_CMD_DELETE, id, 0, Vector2.zero);
	}
	
	/// <summary>
	/// Runs the jobs on the backpack and saves it with the cat data (the caller has set the
	/// background). Editing can go on from the saved state.
	/// </summary>
	public static void updateDecorateJobList_Save()
	{
		foreach (TempDecorateUnit job in decorateJobList)
			applyDecorateJob(userBackpackData.userItemList, job);
		userBackpackData.SaveData();
		userCollectCatData.SaveData();
		initDecorateTempData();
	}
	
	public static void updateDecorateJobList_Revert()
	{
		tempItemList = null;
		decorateJobList.Clear();
	}
}
