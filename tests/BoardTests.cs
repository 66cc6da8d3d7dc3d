using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The game scene's jobs as a person runs them at the Player: level 3 reached through the
// Map's adventure, or loaded with the state the Map sets; blocks are dragged by their sprite names.
public class BoardTests : IDisposable
{
	private Play p;

	// A round left on the board leaves the Map's next arrival flags behind.
	public void Dispose()
	{
		DataStore.bSwitchToAdvantageUI = DataStore.bForceStopAdvantage = false;
		p.Dispose();
	}

	// The Map's adventure: steps until a bad cat or a boss asks for level 3, then the start banner.
	private string ToBoard(int seed, int shovels = 0)
	{
		p = new Play(seed);
		p.ToMap();
		DataStore.updateBackpackItemNumber_Increase(50201, shovels);	// as bought in the Market
		p.Run("click BTN_MapAdvantage", "wait 2");
		for (int i = 0; i < 9 && !p.Run("list game_Main").Contains("\ngame_Main"); i++)
			p.Run("click BTN_StartAdvantage", "wait 5");
		Assert.True(p.Run("list game_Main").Contains("\ngame_Main"), p.log.ToString());
		return p.Run("wait 6");
	}

	// Level 3 with the state the Map sets before it asks for it (challenge, tutorial boss).
	private string LoadBoard(int mode, int stage)
	{
		DataStore.currentGameMode = mode;
		DataStore.currentAdvLevelIndex = 0;
		DataStore.loadStageData(stage);
		Application.LoadLevel(3);
		return p.Run("wait 6");
	}

	private static game_BlockUnit Cell(int x, int y)
	{
		return (game_BlockUnit)game_ChessBoard.chessBoardData[x, y].GetComponent(typeof(game_BlockUnit));
	}

	private static string Sprite(int x, int y)
	{
		return game_ChessBoard.chessBoardData[x, y].name.Replace("chessBlock", "block");
	}

	private string Drag(int x, int y, int dx, int dy)
	{
		return p.Run("drag " + Sprite(x, y) + " " + dx * 60 + " " + dy * 60, "wait 3");
	}

	// A board with no run: colour ((x + 2y) % 5) + 1 (1..5 = red, green, orange, purple, yellow), one
	// move left in the top right corner, then the given cells as x, y, code.
	private static void Lay(params int[] cells)
	{
		for (int x = 0; x < 7; x++)
			for (int y = 0; y < 7; y++) Cell(x, y).setBlockDefinition((x + 2 * y) % 5 + 1);
		cells = new[] { 5, 6, 4, 4, 5, 4 }.Concat(cells).ToArray();
		for (int i = 0; i < cells.Length; i += 3) Cell(cells[i], cells[i + 1]).setBlockDefinition(cells[i + 2]);
	}

	// Red at (0,0), (1,0) and (2,1): dragging (2,1) down makes a row of three.
	private static readonly int[] RedThree = { 0, 0, 1, 1, 0, 1, 2, 1, 1 };
	// Orange on row 0 but (2,0), and at (2,1): dragging (2,1) down makes a row of five.
	private static readonly int[] OrangeFive = { 0, 0, 3, 1, 0, 3, 2, 1, 3, 3, 0, 3, 4, 0, 3, 5, 0, 2 };

	private static string[] Names(int x)
	{
		return Enumerable.Range(0, 7).Select(y => Sprite(x, y)).ToArray();
	}

	private static System.Collections.Generic.List<UserItemUnit> SavedBackpack()
	{
		return new UserBackpackData().LoadData(Application.persistentDataPath + Constants.URL_ITEMDATA).userItemList;
	}

	// ---------------------------------------------------------------- jobs

	[Fact]
	public void SwapToMatchClearsScoresCountsTheMissionRefillsAndSpendsAStep()
	{
		ToBoard(3);		// a bad cat: 25 steps, score 2500, 10 red and 10 orange
		Assert.Contains("image=UI/Common/value0", p.Run("show ICON_LittleCatNumber0_1"));
		Lay(RedThree);
		string[] column0 = Names(0);
		string log = Drag(2, 1, 0, -1);
		Assert.Contains("SOUND soundClear3", log);
		Assert.Equal(300, game_Main.gameScore);
		Assert.Equal(24, game_Main.gameStep);
		Assert.Contains("image=UI/Common/value7", p.Run("show ICON_LittleCatNumber0_1"));
		Assert.Contains("image=UI/Common/value3", p.Run("show ICON_ProgressCurrent_100"));
		// The column falls one row and the cleared block comes back on top.
		Assert.Equal(column0.Skip(1).Concat(column0.Take(1)), Names(0));
		Assert.Contains("pos=(-193, 33, 19) scale=(1, 1, 1)", p.Run("show " + column0[0]));
		Assert.Equal(Constants.GAME_STATUS_STANDBY, game_Main.status);
	}

	[Fact]
	public void SwapWithoutAMatchSwapsBack()
	{
		ToBoard(1);
		Lay();
		string[] row = Enumerable.Range(0, 7).Select(x => Sprite(x, 3)).ToArray();
		string log = Drag(3, 3, 1, 0);
		Assert.DoesNotContain("soundClear", log);
		Assert.Equal(row, Enumerable.Range(0, 7).Select(x => Sprite(x, 3)));
		Assert.Contains("pos=(0, -160, 19)", p.Run("show " + row[3]));
		Assert.Equal(0, game_Main.gameScore);
		Assert.Equal(20, game_Main.gameStep);
	}

	[Fact]
	public void FourAndFiveInARowLeaveCansAndSwappingACanDetonatesIt()
	{
		ToBoard(1);
		Lay(0, 0, 1, 1, 0, 1, 2, 1, 1, 3, 0, 1);
		Assert.Contains("SOUND soundClear4", Drag(2, 1, 0, -1));
		Assert.Equal(110, Cell(2, 0).blockCode);
		Lay(OrangeFive);
		Assert.Contains("SOUND soundClear5", Drag(2, 1, 0, -1));
		Assert.Equal(130, Cell(2, 0).blockCode);

		Lay(3, 3, 110);
		int score = game_Main.gameScore;
		string log = Drag(3, 3, 1, 0) + p.Run("wait 2");
		Assert.Contains("SOUND soundCan", log);
		// A sideways swap clears the can's whole row.
		Assert.True(game_Main.gameScore - score >= 700);
		Assert.DoesNotContain(Enumerable.Range(0, 49), n => Cell(n / 7, n % 7).blockCode / 100 == 1);
	}

	[Fact]
	public void ChargedCatSkillClearsBlocksAndResetsItsGauge()
	{
		ToBoard(1);		// the explorer cat's skill: 10 orange charge it, it clears 5 orange
		for (int i = 0; i < 3; i++) {
			Lay(OrangeFive);
			Drag(2, 1, 0, -1);
			p.Run("wait 4");
		}
		Assert.Contains("image=UI/Game/btnUseSkillOn", p.Run("show BTN_UseSkill"));
		int step = game_Main.gameStep;
		string log = p.Run("click BTN_UseSkill", "wait 6");
		Assert.Contains("LOG SKILL ID = 3, SKILL TYPE = 1", log);
		Assert.Contains("SOUND soundClear", log);
		Assert.Contains("LOG [Milo] USE SKILL", log);
		Assert.Contains("image=UI/Game/btnUseSkillOff", p.Run("show BTN_UseSkill"));
		Assert.Contains("image=UI/Common/value0", p.Run("show ICON_UseSkillCurrent_1"));
		Assert.Contains("image=UI/Common/value0", p.Run("show ICON_UseSkillCurrent_10"));
		Assert.Equal(step - 1, game_Main.gameStep);
	}

	[Fact]
	public void ShovelClearsTheTappedBlockAndSpendsOneUnit()
	{
		ToBoard(1, 3);
		string tapped = Sprite(3, 3);
		string log = p.Run("click BTN_UseItem", "show BTN_UseItem", "wait 2", "click " + tapped, "wait 4");
		Assert.Contains("image=UI/Game/btnUseItemOn", log);
		Assert.Contains("SOUND itemShovel", log);
		Assert.Contains("LOG [Milo] USE ITEM", log);
		Assert.NotEqual(tapped, Sprite(3, 3));
		Assert.Equal(2, SavedBackpack().First(i => i.itemId == 50201).number);
		Assert.Equal(19, game_Main.gameStep);
		Assert.Contains("image=UI/Game/btnUseItemAvailable", p.Run("show BTN_UseItem"));
	}

	[Fact]
	public void StepLevelEndsAtNoStepsAndAWinCreditsTheBlocksAndBonusAndReopensTheAdventure()
	{
		ToBoard(1);		// 20 steps, score 2000
		int distance = DataStore.userCollectCatData.currentDistance;
		game_Main.gameStep = 2;
		for (int i = 0; i < 2; i++) {
			Lay(OrangeFive);
			Drag(2, 1, 0, -1);
			p.Run("wait 5");
		}
		Assert.Equal(Constants.GAME_STATUS_END, game_Main.status);
		Assert.True(DataStore.bSwitchToAdvantageUI);
		string shown = p.Run("wait 2", "show ICON_ResultText", "show ICON_GetBonus");
		Assert.Contains("image=UI/Game/iconWinner", shown);
		Assert.Contains("alpha=1", shown.Split('\n').First(l => l.StartsWith("ICON_GetBonus")));
		Assert.All(SavedBackpack().Take(5), item => Assert.True(item.number >= 1));

		p.Run("click BTN_AcceptResult", "wait 8");
		Assert.Contains("ui_Map", p.Run("list ui_"));
		Assert.False(DataStore.bSwitchToAdvantageUI);
		p.Run("click BTN_StartAdvantage", "wait 5");
		Assert.True(DataStore.userCollectCatData.currentDistance > distance);
	}

	[Fact]
	public void TimeLevelEndsWhenTimeIsUpAndALossStopsTheAdventure()
	{
		ToBoard(4);		// a boss: 90 s, score 5000
		int distance = DataStore.userCollectCatData.currentDistance;
		p.Run("wait 91");
		// The clock is only read when a move settles.
		Assert.Equal(Constants.GAME_STATUS_STANDBY, game_Main.status);
		Lay(RedThree);
		string log = Drag(2, 1, 0, -1) + p.Run("wait 2", "show ICON_ResultText");
		Assert.Contains("LOG FAIL REASON : SCORE FAIL", log);
		Assert.Contains("SOUND failure", log);
		Assert.Contains("image=UI/Game/iconLoser", log);
		Assert.True(DataStore.bForceStopAdvantage);

		p.Run("click BTN_AcceptResult", "wait 8");
		Assert.False(DataStore.bForceStopAdvantage);
		Assert.Equal(0, DataStore.userCollectCatData.advCount);
		Assert.True(DataStore.userCollectCatData.bestDistance >= distance);
	}

	[Fact]
	public void ChallengeResultIsWrittenToItsMessageAndSharedOnRequest()
	{
		p = new Play(1);
		p.ToMap();
		UnityFB.FB.Login("amy@cats.test", "amy-pass", r => { });
		DataStore.userProfileData.fbId = "1001";
		// What the Map's accept does: the challenge's pvp id, the rival, and the queued result message.
		DataStore.currentChallengePvpId = "pvp-7";
		DataStore.currentChallengePercent = 0;
		DataStore.currentChallengeTargetName = "Ben";
		UserMessageUnit message = new UserMessageUnit();
		message.sender = "1002";
		message.type = Constants.WEB_MSG_CMD_CHALLENGE_RESULT;
		message.data = "0";
		message.pvp = "pvp-7";
		DataStore.userMessageData.userMessageList.Add(message);
		LoadBoard(Constants.GAME_MODE_CHALLENGE, 3);
		game_Main.gameStep = 1;
		Lay(RedThree);
		string log = Drag(2, 1, 0, -1) + p.Run("wait 3", "show ICON_BattleScoreEarn_100");
		Assert.Contains("image=UI/Common/value3", log);
		UserMessageUnit saved = new UserMessageData().LoadData(Application.persistentDataPath + Constants.URL_MESSAGEDATA)
			.userMessageList.Single(m => m.pvp == "pvp-7");
		Assert.Equal("300", saved.data);
		Assert.Equal(0, saved.check);

		int posts = UnityFB.FB.feedPosts.Count;
		Assert.Contains("image=UI/SystemMessage/ShareSuccess", p.Run("click BTN_ShareResultBattle", "wait 3", "show ICON_SystemMessage"));
		Assert.Equal(posts + 1, UnityFB.FB.feedPosts.Count);
		Assert.Contains("Ben", UnityFB.FB.feedPosts.Last()["message"]);
		p.Run("click Background_SystemMessage", "wait 1", "click BTN_CloseResultBattle", "wait 8");
		Assert.Contains("ui_Map", p.Run("list ui_"));
	}

	[Fact]
	public void TutorialTakesOnlyTheGuidedDragsAndSavesTheStepAsDone()
	{
		p = new Play(1);
		p.ToMap();
		DataStore.userProfileData.newbieStep = 19;	// what the Map's tutorial boss sets
		LoadBoard(Constants.GAME_MODE_BOSS, 99);
		Assert.Contains("newbieMessage19", p.Run("show ICON_NewbieMessage"));
		p.Run("click Background_Newbie", "wait 1", "click Background_Newbie", "wait 1");
		Assert.Equal(21, DataStore.userProfileData.newbieStep);
		string[] column4 = Names(4);
		Drag(0, 0, 0, 1);
		Drag(4, 4, 1, 0);
		Assert.Equal(column4, Names(4));
		Assert.Contains("SOUND soundClear3", Drag(4, 4, 0, -1));
		Assert.Equal(22, DataStore.userProfileData.newbieStep);
		p.Run("click Background_Newbie", "wait 1", "click Background_Newbie", "wait 1");
		Assert.Contains("SOUND soundClear3", Drag(4, 3, 1, 0));
		Assert.Equal(25, DataStore.userProfileData.newbieStep);
		p.Run("click Background_Newbie", "wait 1", "click Background_Newbie", "wait 1");
		Assert.Equal(-1, new UserProfileData().LoadData(Application.persistentDataPath + Constants.URL_PROFILEDATA).newbieStep);
	}

	// ---------------------------------------------------------------- rules

	[Fact]
	public void NoSwapPastTheEdgeOrWithAnIronBlock()
	{
		ToBoard(1);
		Lay(3, 3, 210);
		string[] row = Enumerable.Range(0, 7).Select(x => Sprite(x, 3)).ToArray();
		Drag(6, 3, 1, 0);
		Drag(2, 3, 1, 0);
		Drag(3, 3, -1, 0);
		Assert.Equal(row, Enumerable.Range(0, 7).Select(x => Sprite(x, 3)));
		Assert.Equal(20, game_Main.gameStep);
	}

	[Fact]
	public void WithNoMoveLeftTheStepIsGivenBackAndTheBoardShuffled()
	{
		ToBoard(1);
		Lay(3, 3, 110, 5, 6, 3, 4, 5, 5);	// no corner move: the can's row goes and no move is left
		string log = Drag(3, 3, 1, 0) + p.Run("show game_ChessBoard.iconRefreshChess");
		Assert.Contains("SOUND itemRefresh", log);
		Assert.Contains("alpha=1", log.Split('\n').First(l => l.StartsWith("game_ChessBoard.iconRefreshChess")));
		Assert.Equal(20, game_Main.gameStep);
		Assert.Contains("alpha=0", p.Run("wait 3", "show game_ChessBoard.iconRefreshChess"));
	}

	[Fact]
	public void ACanLeftAtTheEndDetonatesBeforeTheResult()
	{
		ToBoard(1);
		game_Main.gameStep = 1;
		Lay(0, 0, 1, 1, 0, 1, 2, 1, 1, 3, 0, 1);
		string log = Drag(2, 1, 0, -1) + p.Run("wait 3");
		Assert.True(log.IndexOf("SOUND soundCan") < log.IndexOf("SOUND result"));
		Assert.DoesNotContain(Enumerable.Range(0, 49), n => Cell(n / 7, n % 7).blockCode / 100 == 1);
		Assert.Equal(Constants.GAME_STATUS_END, game_Main.status);
	}

	[Fact]
	public void AMoveLeftOnlyOnTheLastColumnTheTopRowOrAboveACornerPairIsFound()
	{
		ToBoard(1, 3);
		// No corner move, and one move only whatever the shovelled top left block becomes: yellow
		// up the last column, purple along the top row, yellow dropping onto a yellow corner.
		int[][] moves = { new[] { 6, 0, 5, 6, 1, 5, 5, 2, 5 }, new[] { 3, 6, 4, 4, 6, 4, 6, 6, 4 },
			new[] { 3, 0, 5, 4, 0, 5, 3, 1, 5, 3, 3, 5, 2, 1, 1 } };
		foreach (int[] move in moves) {
			Lay(new[] { 5, 6, 3, 4, 5, 5 }.Concat(move).ToArray());
			int step = game_Main.gameStep;
			Assert.DoesNotContain("SOUND itemRefresh", p.Run("click BTN_UseItem", "wait 2", "click " + Sprite(0, 6), "wait 4"));
			Assert.Equal(step - 1, game_Main.gameStep);
		}
	}

	[Fact]
	public void CansMergeOncePerPair()
	{
		ToBoard(1);
		// Three small cans fall down column 0: the lower pair makes a medium can, which then takes
		// the third.
		Lay(RedThree.Concat(new[] { 0, 1, 110, 0, 2, 110, 0, 3, 110 }).ToArray());
		Drag(2, 1, 0, -1);
		Assert.Equal(130, Cell(0, 0).blockCode);
		// A can under a pair that just merged sideways keeps to itself.
		Lay(RedThree.Concat(new[] { 0, 2, 110, 1, 2, 110, 1, 1, 110 }).ToArray());
		Drag(2, 1, 0, -1);
		Assert.Equal(120, Cell(0, 1).blockCode);
		Assert.Equal(110, Cell(1, 0).blockCode);
	}

	[Fact]
	public void AColourBlastClearsTheCatsColour()
	{
		ToBoard(1);		// the guest's orange cat: a colour-blast block clears orange
		Lay(RedThree.Concat(new[] { 1, 1, 530 }).ToArray());
		int orange = Enumerable.Range(0, 49).Count(n => Cell(n / 7, n % 7).colorCode == 2);
		Drag(2, 1, 0, -1);
		Assert.True(game_Main.blockClearCount[2] >= orange, game_Main.blockClearCount[2] + " of " + orange);
	}

	[Fact]
	public void ADetonatedCanShowsItsClear()
	{
		ToBoard(1);
		Lay(5, 3, 110);
		string log = p.Run("drag " + Sprite(5, 3) + " 60 0");
		for (int i = 0; i < 12; i++)
			log += p.Run("wait 0.1", "show game_ChessBoard.animatePrefab(Clone)");
		// The can, swapped to the row's end, is the last of the row's clears.
		Assert.Contains("pos=(193, -160, 15) scale=(95, 92, 1) image=none alpha=1", log);
	}

	[Fact]
	public void ScorePastTheTargetLeavesTheScoreBarFull()
	{
		ToBoard(1);		// score 2000
		game_Main.gameScore = 1900;
		Lay(RedThree);
		Drag(2, 1, 0, -1);
		Assert.Contains("scale=(0, 1, 1)", p.Run("show ICON_ProgressMask"));
	}
}
