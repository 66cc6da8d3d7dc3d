/*
 * Checks DataStore's static state against save files in a new temporary folder and against the
 * game's real data tables. The constructor gives each job a Guid-named folder through a new Host,
 * clears cbFunc and loads local data, so every job starts with the default save files. Table and
 * stage loading report back through cbFunc, which loadTables and the stage loop capture. Because
 * DataStore is static, this reset in the constructor is what keeps one job's changes out of the
 * next.
 */
using System.IO;
using UnityEngine;
using Xunit;

// DataStore against a fresh save folder (set through the host) and the real data files.
public class DataStoreTests
{
	/// <summary>
	/// Collects the host's output, so the missing-stage job can look for its message.
	/// </summary>
	private StringWriter log = new StringWriter();

	public DataStoreTests()
	{
		new Host(Path.Combine(Path.GetTempPath(), "datastore-" + System.Guid.NewGuid().ToString("N")), 1, log);
		// Clearing the callback stops one left over from an earlier job from firing during
		// initLocalData.
		DataStore.cbFunc = null;
		DataStore.initLocalData();
	}

	private static int loadTables()
	{
		// Holds the last code passed to cbFunc and stays 0 if initData never calls back.
		int reply = 0;
		DataStore.cbFunc = cmd => reply = cmd;
		DataStore.initData();
		return reply;
	}

	[Fact]
	public void MissingSaveFilesGetDefaultsAndChangesReadBack()
	{
		// The PVP result file is created even though nothing has been written to it.
		Assert.True(File.Exists(Application.persistentDataPath + Constants.URL_PVPRESULTDATA));
		Assert.Equal(1, DataStore.userProfileData.setSound);
		Assert.Equal(20, DataStore.userProfileData.energy);
		Assert.Equal(0, DataStore.userProfileData.newbieStep);
		UserCollectCatData cats = DataStore.userCollectCatData;
		Assert.Single(cats.userHouseCatDataList);
		Assert.Equal(cats.setCatUid, cats.userHouseCatDataList[0].catUid);
		Assert.Equal(cats.setCatId, cats.userHouseCatDataList[0].catId);
		// The default backpack begins with these eight ids, in this order.
		int[] ids = {50101, 50102, 50103, 50104, 50105, 50501, 50502, 50503};
		for (int i = 0; i < ids.Length; i++)
			Assert.Equal(ids[i], DataStore.userBackpackData.userItemList[i].itemId);
		Assert.Contains(DataStore.userBackpackData.userItemList, item => item.itemId == 50201);
		Assert.Empty(DataStore.userMessageData.userMessageList);

		DataStore.userProfileData.gold = 77;
		DataStore.userProfileData.SaveData();
		cats.numBlock[2] = 4;
		cats.SaveData();
		DataStore.initLocalData();
		Assert.Equal(77, DataStore.userProfileData.gold);
		Assert.Equal(4, (int)DataStore.userCollectCatData.numBlock[2]);
		// After a save and a reload, numBlock still has five entries.
		Assert.Equal(5, DataStore.userCollectCatData.numBlock.length);
	}

	[Fact]
	public void InitDataFillsEveryTableAndStagesLoad()
	{
		Assert.Equal(DataStore.CMD_LOADLEVEL_SUCCESS, loadTables());
		int cats = DataStore.catDictDataList.length;
		// A second initData must not add rows to the tables already loaded.
		Assert.Equal(DataStore.CMD_LOADLEVEL_SUCCESS, loadTables());
		Assert.Equal(cats, DataStore.catDictDataList.length);
		UnityScript.Lang.Array[] tables = {DataStore.blockDictDataList, DataStore.catDictDataList, DataStore.gameStageDataList,
			DataStore.ruleDictDataList, DataStore.collectCatListData, DataStore.itemDictListData, DataStore.catSkillListData,
			DataStore.marketDictListData, DataStore.giftDictListData};
		foreach (UnityScript.Lang.Array table in tables)
			Assert.True(table.length > 0);
		Assert.NotNull(DataStore.getCatSkillDataByID(DataStore.getCatDataByID(DataStore.userCollectCatData.setCatId).skill));

		int reply = 0;
		DataStore.cbFunc = cmd => reply = cmd;
		for (int n = 0; n <= 32; n++)
		{
			// n = 0..31 loads those stages, and n = 32 loads stage 99.
			int stage = n == 32 ? 99 : n;
			reply = 0;
			DataStore.loadStageData(stage);
			Assert.Equal(5, reply);
			Assert.Equal(stage, DataStore.currentAdvStageData.stageId);
			Assert.Equal(2, DataStore.currentAdvStageData.badCatLevelList.length);
			Assert.Equal(1, DataStore.currentAdvStageData.bossLevelList.length);
		}

		GameAdvStageData last = DataStore.currentAdvStageData;
		reply = 0;
		// An unknown stage sends no callback, leaves the previous stage data in place and writes a
		// message to the host log.
		DataStore.loadStageData(500);
		Assert.Equal(0, reply);
		Assert.Same(last, DataStore.currentAdvStageData);
		Assert.Contains("adventure stage 500 not found", log.ToString());
	}

	[Fact]
	public void BackpackNeverBelowZeroAndNewItemsGoLast()
	{
		loadTables();
		DataStore.updateBackpackItemNumber_Increase(50102, 3);
		// Taking 5 from 3 leaves 0, not -2.
		DataStore.updateBackpackItemNumber_Decrease(50102, 5);
		Assert.Equal(0, DataStore.userBackpackData.userItemList[1].number);
		int count = DataStore.userBackpackData.userItemList.Count;
		DataStore.updateBackpackItemNumber_Increase(50413, 2);
		Assert.Equal(count + 1, DataStore.userBackpackData.userItemList.Count);
		// A new id is appended at the end, and the default entries keep their places.
		Assert.Equal(50413, DataStore.userBackpackData.userItemList[count].itemId);
		Assert.Equal(2, DataStore.getOwnedQuantityByItemId(50413));
		Assert.Equal(50101, DataStore.userBackpackData.userItemList[0].itemId);
		Assert.Equal(50503, DataStore.userBackpackData.userItemList[7].itemId);
	}

	[Fact]
	public void DecorationSaveKeepsAndRevertDrops()
	{
		loadTables();
		DataStore.updateBackpackItemNumber_Increase(50401, 2);
		DataStore.initDecorateTempData();
		Assert.True(DataStore.updateDecorateItem_PutOn(50401, new Vector2(10, 20)));
		Assert.Equal(1, DataStore.getDecorateList_Current().length);
		// Putting one on moves it out of the backpack stack, leaving 1 of 2.
		Assert.Equal(1, (DataStore.getDecorateList_Backpack()[0] as UserItemUnit).number);
		DataStore.updateDecorateJobList_Revert();
		Assert.Equal(0, DataStore.getDecorateList_Current().length);
		Assert.Equal(2, DataStore.getOwnedQuantityByItemId(50401));

		DataStore.initDecorateTempData();
		Assert.True(DataStore.updateDecorateItem_PutOn(50401, new Vector2(10, 20)));
		int uid = (DataStore.getDecorateList_Current()[0] as UserItemUnit).itemUid;
		Assert.True(DataStore.updateDecorateItem_Move(uid, new Vector2(30, 40)));
		// Moving a uid that was never placed returns false.
		Assert.False(DataStore.updateDecorateItem_Move(uid + 100, new Vector2(0, 0)));
		DataStore.updateDecorateJobList_Save();
		DataStore.updateDecorateJobList_Revert();
		DataStore.initLocalData();
		UserItemUnit placed = DataStore.getDecorateList_Current()[0] as UserItemUnit;
		Assert.Equal(uid, placed.itemUid);
		Assert.Equal(30f, placed.posX);
		// After the save, owned quantity counts only the unplaced copy, so the placed one is not
		// counted.
		Assert.Equal(1, DataStore.getOwnedQuantityByItemId(50401));
	}

	[Fact]
	public void FriendCooldownAllowsOnceADay()
	{
		UserFriendData friend = new UserFriendData();
		friend.id = "f1";
		friend.name = "Friend";
		DataStore.userFriendListData.userFriendList.Add(friend);
		Assert.True(DataStore.updateFriendAskLifeTime("f1"));
		// A second request for the same friend is refused, checking that the cooldown allows one a
		// day.
		Assert.False(DataStore.updateFriendAskLifeTime("f1"));
		Assert.True(DataStore.updateFriendSendChallengeTime("f1"));
		Assert.False(DataStore.updateFriendSendChallengeTime("f1"));
		Assert.Equal("Friend", DataStore.getFriendNameByFBID("f1"));
	}
}
