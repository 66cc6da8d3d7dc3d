/*
 * Runs the board of a grid-based block-swapping puzzle in Unity. It binds existing scene block
 * objects into the static chessBoardData grid, turns pointer drags into swaps of neighbouring
 * blocks, and drives the clear, fall and combo cycle that follows. Block units and effect objects
 * report back through ICallable wrappers, and cbBlockResponse moves the board's own status field
 * between processing, switching, switching back and clear-and-falling. Effect objects live in the
 * static blockEffectPool and are reused once reportEffectFinish frees them. The calls are expected
 * in the order initChessBoard, then startGame, after which Update and cbBlockResponse take over.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class game_ChessBoard : MonoBehaviour {
	/// <summary>
	/// Parent transform for every effect object created by playBlockEffect and playSkillEffect, so
	/// new effects are placed under the board.
	/// </summary>
	public GameObject goChessBoard;

	// Game Logic
	private gameLogic_Basic gameLogicBasic;
	private gameLogic_Can gameLogicCan;
	private gameLogic_PreClear gameLogicPreClear;
	private gameLogic_Skill gameLogicSkill;

	// ChessBoard Block Prefab
	public GameObject blockPrefab;
	/// <summary>
	/// animatePrefab is the template cloned whenever the effect pool has no free unit.
	/// </summary>
	public GameObject animatePrefab;
	public GameObject textPrefab;

	// ChessBoard Data
	public static GameObject[,] chessBoardData;
	/// <summary>
	/// chessBoardData is indexed [x, y] with x below NUM_BLOCK_HORIZON and y below
	/// NUM_BLOCK_VERTICLE, and it is static, so every instance shares one grid. In blockEffectPool
	/// each entry's effectId equals its index, because it is assigned the pool length just before
	/// push. Nothing here removes entries, so the pool only grows and freed units are found again
	/// by the next scan.
	/// </summary>
	static Array blockEffectPool;
	static Array blockScorePool;

	// Suggest Data
	public static int suggestAX;
	public static int suggestAY;
	public static int suggestBX;
	public static int suggestBY;
	public static int suggestColor;

	private GameObject tempBlock;

	// User Interact
	private bool bIsMouseDown;
	/// <summary>
	/// Pointer position in pixels when the press began. Update compares the live pointer against
	/// it, offset by MOUSE_SWITCH_SENSITIVITY in each direction.
	/// </summary>
	private int mouseStartX;
	private int mouseStartY;
	/// <summary>
	/// During a swap or swap-back, each flag turns true when its block reports
	/// BLOCK_RESPONSE_MOVE_FINISH. The board acts only once both are true. currentBlockX/Y keeps
	/// the pressed cell and switchBlockX/Y keeps the neighbour.
	/// </summary>
	private bool currentBlockFlag;
	private int currentBlockX;
	private int currentBlockY;
	private bool switchBlockFlag;
	private int switchBlockX;
	private int switchBlockY;

	/// <summary>
	/// Board-level state, separate from game_Main.status. Presses are accepted only in
	/// CHESS_STATUS_GAME_PROCESSING, and cbBlockResponse reads it to decide what a finished move
	/// means.
	/// </summary>
	public int status;
	/// <summary>
	/// Set after the first successful initChessBoard. Later calls re-seed the existing units
	/// through resetChessBoard instead of adding components again.
	/// </summary>
	public bool bIsInit;

	// Icon
	private int refreshCount;
	/// <summary>
	/// Shown at alpha 1 while a board refresh is pending and hidden at alpha 0 otherwise.
	/// </summary>
	public OTSprite iconRefreshChess;

	// Wraps a delegate so it can be handed over as a callable
	private class DelegateCallable : ICallable {
		private System.Delegate target;

		public DelegateCallable(System.Delegate target){
			this.target = target;
		}

		/// <summary>
		/// Forwards the argument array unchanged to Callable.From(target), so the caller must pass
		/// values matching the wrapped delegate's parameters, for example three ints for
		/// cbBlockResponse.
		/// </summary>
		public object Call(object[] args){
			return Callable.From(target).Call(args);
		}
	}


	public virtual void initChessBoard(Array blockList){

		// Hides the refresh icon on every init, including a re-init while a refresh was showing.
		this.iconRefreshChess.alpha = 0f;

		// A second call skips lookup and validation and only re-seeds codes and callbacks on the
		// units already in the grid.
		if (bIsInit) {
			resetChessBoard (blockList);
		} else {

			BlockDictData blockDictData = null;
			int i = 0;
			int j = 0;

			// Get Game Logic
			gameLogicBasic = (gameLogic_Basic)this.gameObject.GetComponent (typeof(gameLogic_Basic));
			gameLogicCan = (gameLogic_Can)this.gameObject.GetComponent (typeof(gameLogic_Can));
			gameLogicPreClear = (gameLogic_PreClear)this.gameObject.GetComponent (typeof(gameLogic_PreClear));
			// Gives the pre-clear logic a way to start effects on this board. It must be set
			// before any clear runs, because preClearCheck is called on every clear path below.
			gameLogicPreClear.effectFunc = Callable.From(playBlockEffect);
			gameLogicSkill = (gameLogic_Skill)this.gameObject.GetComponent (typeof(gameLogic_Skill));

			// A list of the wrong size aborts before the grid is created and leaves bIsInit false,
			// so the next call tries a full init again. resetChessBoard does not repeat this
			// check.
			if (blockList.length != Constants.NUM_BLOCK_HORIZON * Constants.NUM_BLOCK_VERTICLE) {
				Debug.Log ("ERROR : Invalid Initial Data");

				return;
			}

			chessBoardData = (GameObject[,])System.Array.CreateInstance (typeof(GameObject), Constants.NUM_BLOCK_HORIZON, Constants.NUM_BLOCK_VERTICLE);
			blockEffectPool = new Array ();
			blockScorePool = new Array ();

			for (i = 0; i < Constants.NUM_BLOCK_HORIZON; i++) {
				for (j = 0; j < Constants.NUM_BLOCK_VERTICLE; j++) {
					// List index is i * NUM_BLOCK_HORIZON + j. If NUM_BLOCK_HORIZON were 8, cell
					// (2,3) would read entry 19 and bind the scene object named chessBlock19.
					blockDictData = blockList [i * Constants.NUM_BLOCK_HORIZON + j] as BlockDictData;

					// The block objects must already exist in the scene under these names; nothing
					// here creates them.
					GameObject goTempBlock = GameObject.Find ("chessBlock" + (i * Constants.NUM_BLOCK_HORIZON + j));
					// The component is added only on the first init. setInit then receives the
					// cell position, the code from the list, and three callbacks: cbBlockResponse,
					// playBlockEffect and playBlockScore.
					goTempBlock.AddComponent (typeof(game_BlockUnit));
					((game_BlockUnit)goTempBlock.GetComponent (typeof(game_BlockUnit))).setInit (i, j, blockDictData.code, new DelegateCallable (new System.Action<int, int, int> (cbBlockResponse)), new DelegateCallable (new System.Action<int, int, int, int, int, ICallable> (playBlockEffect)), new DelegateCallable (new System.Action<int, int, int> (playBlockScore)));

					// The grid stores the GameObject, and every later access fetches
					// game_BlockUnit from it again.
					chessBoardData [i, j] = goTempBlock;
				}
			}

			// Runs once the whole grid is filled, because the clear check looks at neighbours that
			// must already be in place.
			checkAndSortChessBoard ();

			// Set only after the grid and pools exist.
			this.bIsInit = true;
		}
	}

	/// <summary>
	/// Re-seeds each unit with new codes and fresh callbacks while keeping the same GameObjects and
	/// grid positions. It needs a list of the same size and layout as initChessBoard.
	/// </summary>
	void resetChessBoard(Array blockList){
		Debug.Log ("RESET");

		BlockDictData blockDictData = null;
		int i = 0;
		int j = 0;

		for (i = 0; i < Constants.NUM_BLOCK_HORIZON; i++) {
			for (j = 0; j < Constants.NUM_BLOCK_VERTICLE; j++) {
				blockDictData = blockList [i * Constants.NUM_BLOCK_HORIZON + j] as BlockDictData;
				((game_BlockUnit)chessBoardData[i, j].GetComponent (typeof(game_BlockUnit))).setInit (i, j, blockDictData.code, new DelegateCallable (new System.Action<int, int, int> (cbBlockResponse)), new DelegateCallable (new System.Action<int, int, int, int, int, ICallable> (playBlockEffect)), new DelegateCallable (new System.Action<int, int, int> (playBlockScore)));
			}
		}

		// As on first init, the starting layout is adjusted so that recolourable blocks do not
		// already form a clear.
		checkAndSortChessBoard ();
	}

	/// <summary>
	/// Scans the grid with checkBlockClear in non-marking mode (false). Any cell that would clear
	/// is recoloured with BLOCK_COLOR_RANDOM, but only if its blockCode ends in 0.
	/// </summary>
	void checkAndSortChessBoard(){
		for (int i = 0; i < Constants.NUM_BLOCK_HORIZON; i++) {
			for (int j = 0; j < Constants.NUM_BLOCK_VERTICLE; j++) {
				if (gameLogicBasic.checkBlockClear (i, j, false)) {
					// Only codes divisible by 10 are recoloured. A code of 30 qualifies, while 31
					// is left as it is even when it would clear.
					if ((((game_BlockUnit)chessBoardData [i, j].GetComponent (typeof(game_BlockUnit))).blockCode % 10) == 0) {
						((game_BlockUnit)chessBoardData [i, j].GetComponent (typeof(game_BlockUnit))).setColor (Constants.BLOCK_COLOR_RANDOM);
						// After a recolour the scan starts over from cell (0,0) (j is -1 so the
						// loop's step brings it to 0), so earlier cells are checked again against
						// the new colour. The loop ends only once a full pass makes no change.
						i = 0;
						j = -1;
					}
				}
			}
		}
	}

	/// <summary>
	/// Turns a held press into at most one swap. Each frame it compares the pointer with the press
	/// start and, once the pointer passes the sensitivity threshold, swaps the pressed block with
	/// the neighbour in that direction. Afterwards it waits for both units to report back through
	/// cbBlockResponse.
	/// </summary>
	public virtual void Update() {

		// Input is ignored whenever the main game is not in standby, for example while a clear
		// chain is running.
		if (game_Main.status != Constants.GAME_STATUS_STANDBY)
			return;

		// User Interaction
		if (bIsMouseDown) {

			// ROOT Block Can Not Moving
			if (((game_BlockUnit)(chessBoardData [currentBlockX, currentBlockY].GetComponent (typeof(game_BlockUnit)))).typeGravity == Constants.BLOCK_GRAVITY_TYPE_ROOT) {
				// A ROOT-gravity block cannot be moved, so the press is dropped at once.
				bIsMouseDown = false;
				return;
			}

			// While the newbie guide is active (step is not -1), only step 21 (an upward drag) and
			// step 24 (a rightward drag) are allowed, mirroring the cells that cbBlockResponse
			// accepts. Any other step cancels the press.
			if(DataStore.userProfileData.newbieStep != -1){
				// Check Newbie Guide Step 21
				if(DataStore.userProfileData.newbieStep == 21){
					
		
						// Only the branch where the pointer drops below the start by more than the
						// sensitivity acts. Smaller moves leave the press armed for the next
						// frame.
						if (Input.mousePosition.y >= (mouseStartY - Constants.MOUSE_SWITCH_SENSITIVITY)){
		
						} else {	// UP
							// Nothing swaps at the edge and the method returns early with
							// bIsMouseDown still set.
							if (currentBlockY == 0)
								return;
		
							if (currentBlockY > 0) {
								if(((game_BlockUnit)(chessBoardData [currentBlockX, currentBlockY - 1].GetComponent (typeof(game_BlockUnit)))).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT){
									// Entering SWITCHING and clearing both flags makes
									// cbBlockResponse wait for both blocks to finish moving before
									// it judges the swap.
									status = Constants.CHESS_STATUS_SWITCHING;
		
									currentBlockFlag = false;
									switchBlockFlag = false;
		
									// The neighbour's cell is recorded before the grid swap, so
									// both cells stay known even after the objects trade places.
									switchBlockX = currentBlockX;
									switchBlockY = currentBlockY - 1;
		
									((game_BlockUnit)(chessBoardData [currentBlockX, currentBlockY].GetComponent (typeof(game_BlockUnit)))).switchToPosition (-1, switchBlockY);
									((game_BlockUnit)(chessBoardData [switchBlockX, switchBlockY].GetComponent (typeof(game_BlockUnit)))).switchToPosition (-1, currentBlockY);
		
									// The grid is swapped at once while the animation runs, so
									// chessBoardData[current] now holds the block that moved in.
									// The later checks and swap-back rely on this.
									tempBlock = chessBoardData [currentBlockX, currentBlockY];
									chessBoardData [currentBlockX, currentBlockY] = chessBoardData [switchBlockX, switchBlockY];
									chessBoardData [switchBlockX, switchBlockY] = tempBlock;
								}
		
							}

							// Cleared after a swap attempt so one drag gives at most one swap,
							// even if the target was ROOT and nothing moved.
							bIsMouseDown = false;
						}
					
				}

				// Check Newbie Guide Step 24
				else if(DataStore.userProfileData.newbieStep == 24){
					
						// Step 24 accepts only a rightward drag past the threshold. Other
						// directions leave the press armed.
						if (Input.mousePosition.x > (mouseStartX + Constants.MOUSE_SWITCH_SENSITIVITY)){
							if (currentBlockX == Constants.NUM_BLOCK_HORIZON - 1)
								return;
		
							if (currentBlockX < Constants.NUM_BLOCK_HORIZON) {
								if(((game_BlockUnit)(chessBoardData [currentBlockX + 1, currentBlockY].GetComponent (typeof(game_BlockUnit)))).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT){
									status = Constants.CHESS_STATUS_SWITCHING;
		
									currentBlockFlag = false;
									switchBlockFlag = false;
		
									// Horizontal swaps pass -1 as the y target, the same way
									// vertical swaps pass -1 as the x target.
									switchBlockX = currentBlockX + 1;
									switchBlockY = currentBlockY;
		
									((game_BlockUnit)(chessBoardData [currentBlockX, currentBlockY].GetComponent (typeof(game_BlockUnit)))).switchToPosition (switchBlockX, -1);
									((game_BlockUnit)(chessBoardData [switchBlockX, switchBlockY].GetComponent (typeof(game_BlockUnit)))).switchToPosition (currentBlockX, -1);
		
									tempBlock = chessBoardData [currentBlockX, currentBlockY];
									chessBoardData [currentBlockX, currentBlockY] = chessBoardData [switchBlockX, switchBlockY];
									chessBoardData [switchBlockX, switchBlockY] = tempBlock;
								}
		
							}

							bIsMouseDown = false;
						}
					
				} else {
					// Any other guide step refuses the drag outright.
					bIsMouseDown = false;
					return;
				}

			}else{
				// Normal play checks right, left, the y-increase direction and the y-decrease
				// direction in that order, so a diagonal drag swaps along the first axis to pass
				// its threshold.
				if (Input.mousePosition.x > (mouseStartX + Constants.MOUSE_SWITCH_SENSITIVITY)){	// RIGHT
					// The right edge blocks a rightward swap, and the press stays armed as with
					// the other edges.
					if (currentBlockX == Constants.NUM_BLOCK_HORIZON - 1)
						return;

					if (currentBlockX < Constants.NUM_BLOCK_HORIZON) {
						// A ROOT neighbour cannot be swapped into, but the press is still consumed
						// below.
						if(((game_BlockUnit)(chessBoardData [currentBlockX + 1, currentBlockY].GetComponent (typeof(game_BlockUnit)))).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT){
							status = Constants.CHESS_STATUS_SWITCHING;

							currentBlockFlag = false;
							switchBlockFlag = false;

							switchBlockX = currentBlockX + 1;
							switchBlockY = currentBlockY;

							((game_BlockUnit)(chessBoardData [currentBlockX, currentBlockY].GetComponent (typeof(game_BlockUnit)))).switchToPosition (switchBlockX, -1);
							((game_BlockUnit)(chessBoardData [switchBlockX, switchBlockY].GetComponent (typeof(game_BlockUnit)))).switchToPosition (currentBlockX, -1);

							tempBlock = chessBoardData [currentBlockX, currentBlockY];
							chessBoardData [currentBlockX, currentBlockY] = chessBoardData [switchBlockX, switchBlockY];
							chessBoardData [switchBlockX, switchBlockY] = tempBlock;
						}

					}

					bIsMouseDown = false;
				} else if (Input.mousePosition.x < (mouseStartX - Constants.MOUSE_SWITCH_SENSITIVITY)){	// LEFT
					if (currentBlockX == 0)
						return;

					if (currentBlockX > 0) {
						if(((game_BlockUnit)(chessBoardData [currentBlockX - 1, currentBlockY].GetComponent (typeof(game_BlockUnit)))).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT){
							status = Constants.CHESS_STATUS_SWITCHING;

							currentBlockFlag = false;
							switchBlockFlag = false;

							switchBlockX = currentBlockX - 1;
							switchBlockY = currentBlockY;

							((game_BlockUnit)(chessBoardData [currentBlockX, currentBlockY].GetComponent (typeof(game_BlockUnit)))).switchToPosition (switchBlockX, -1);
							((game_BlockUnit)(chessBoardData [switchBlockX, switchBlockY].GetComponent (typeof(game_BlockUnit)))).switchToPosition (currentBlockX, -1);

							tempBlock = chessBoardData [currentBlockX, currentBlockY];
							chessBoardData [currentBlockX, currentBlockY] = chessBoardData [switchBlockX, switchBlockY];
							chessBoardData [switchBlockX, switchBlockY] = tempBlock;
						}

					}

					bIsMouseDown = false;
				} else if (Input.mousePosition.y > (mouseStartY + Constants.MOUSE_SWITCH_SENSITIVITY)){	// DOWN
					// Input.mousePosition.y grows toward the top of the screen, so this branch
					// pairs an upward pointer move with the y + 1 neighbour. The branch below
					// pairs a downward move with y - 1.
					if (currentBlockY == Constants.NUM_BLOCK_VERTICLE - 1)
						return;

					if (currentBlockY < Constants.NUM_BLOCK_VERTICLE) {
						if(((game_BlockUnit)(chessBoardData [currentBlockX, currentBlockY + 1].GetComponent (typeof(game_BlockUnit)))).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT){
							status = Constants.CHESS_STATUS_SWITCHING;

							currentBlockFlag = false;
							switchBlockFlag = false;

							switchBlockX = currentBlockX;
							switchBlockY = currentBlockY + 1;

							((game_BlockUnit)(chessBoardData [currentBlockX, currentBlockY].GetComponent (typeof(game_BlockUnit)))).switchToPosition (-1, switchBlockY);
							((game_BlockUnit)(chessBoardData [switchBlockX, switchBlockY].GetComponent (typeof(game_BlockUnit)))).switchToPosition (-1, currentBlockY);

							tempBlock = chessBoardData [currentBlockX, currentBlockY];
							chessBoardData [currentBlockX, currentBlockY] = chessBoardData [switchBlockX, switchBlockY];
							chessBoardData [switchBlockX, switchBlockY] = tempBlock;
						}

					}

					bIsMouseDown = false;
				} else if (Input.mousePosition.y < (mouseStartY - Constants.MOUSE_SWITCH_SENSITIVITY)){	// UP
					if (currentBlockY == 0)
						return;

					if (currentBlockY > 0) {
						if(((game_BlockUnit)(chessBoardData [currentBlockX, currentBlockY - 1].GetComponent (typeof(game_BlockUnit)))).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT){
							status = Constants.CHESS_STATUS_SWITCHING;

							currentBlockFlag = false;
							switchBlockFlag = false;

							switchBlockX = currentBlockX;
							switchBlockY = currentBlockY - 1;

							((game_BlockUnit)(chessBoardData [currentBlockX, currentBlockY].GetComponent (typeof(game_BlockUnit)))).switchToPosition (-1, switchBlockY);
							((game_BlockUnit)(chessBoardData [switchBlockX, switchBlockY].GetComponent (typeof(game_BlockUnit)))).switchToPosition (-1, currentBlockY);

							tempBlock = chessBoardData [currentBlockX, currentBlockY];
							chessBoardData [currentBlockX, currentBlockY] = chessBoardData [switchBlockX, switchBlockY];
							chessBoardData [switchBlockX, switchBlockY] = tempBlock;
						}

					}

					bIsMouseDown = false;
				}
			}
		}
		
		// Releasing the button before the threshold is reached cancels the press with no swap. On
		// frames that returned early above, this check does not run.
		if (Input.GetMouseButtonUp (0))
			bIsMouseDown = false;
	}

	/// <summary>
	/// Must be called after initChessBoard. It puts every unit into standby and opens the board for
	/// presses.
	/// </summary>
	public virtual void startGame(){	// 一開始遊戲的開始

		for (int i = 0; i < Constants.NUM_BLOCK_HORIZON; i++) {
			for (int j = 0; j < Constants.NUM_BLOCK_VERTICLE; j++) {
				((game_BlockUnit)(chessBoardData [i, j].GetComponent (typeof(game_BlockUnit)))).status = Constants.BLOCK_STATUS_STANDBY;
			}
		}

		// CHESS_STATUS_GAME_PROCESSING is the only state in which cbBlockResponse starts a drag or
		// applies an item.
		status = Constants.CHESS_STATUS_GAME_PROCESSING; // Logic
	}

	/// <summary>
	/// Applies a skill through gameLogicSkill and settles the board right away, without waiting for
	/// an animation. skillColor is only logged.
	/// </summary>
	public virtual void useCatSkill(int skillColor, int skillId){
		this.status = Constants.CHESS_STATUS_CLEAR_AND_FALLING;
		gameLogicSkill.useSkill (skillId);

		Debug.Log("skillColor = " + skillColor );
		// If nothing was marked for clearing, preClearCheck fails inside and the status stays
		// CLEAR_AND_FALLING.
		this.onSkillEffectFinish ();
	}

	/// <summary>
	/// Single entry point for every block unit report, and also called directly with (0,0) to
	/// restart settling. The type decides the step: a press starts a drag or uses an item,
	/// CLEAR_FINISH makes every unit act, and MOVE_FINISH advances whichever board state is active.
	/// </summary>
	void cbBlockResponse(int type, int x, int y){
		// While a drag is armed, every report is dropped, including finish reports from units.
		if (bIsMouseDown)
			return;

		if (type == Constants.BLOCK_RESPONSE_MOUSEDOWN) {
			// Presses during a swap or a clear chain are ignored.
			if (status == Constants.CHESS_STATUS_GAME_PROCESSING) {

				if(DataStore.userProfileData.newbieStep != -1){
					// Only the Guided Block Can Be Hit in Newbie Guide Step 21 and 24
					if(DataStore.userProfileData.newbieStep == 21 && x == 4 && y == 4){
						// The guide advances before the drag is armed, and only the cell (4,4) at
						// step 21 or (4,3) at step 24 is accepted.
						Debug.Log("Trigger Newbie 21");
						game_Main.newbieGuildStep();
						
						bIsMouseDown = true;

						currentBlockX = x;
						currentBlockY = y;

						mouseStartX = ((int)Input.mousePosition.x);
						mouseStartY = ((int)Input.mousePosition.y);
					} else if(DataStore.userProfileData.newbieStep == 24 && x == 4 && y == 3){
						Debug.Log("Trigger Newbie 24");
						game_Main.newbieGuildStep();

						bIsMouseDown = true;

						currentBlockX = x;
						currentBlockY = y;

						mouseStartX = ((int)Input.mousePosition.x);
						mouseStartY = ((int)Input.mousePosition.y);
					} else {
						// Touch the Other
						bIsMouseDown = false;
					}

				}else{
					// 點到道具
					if (game_Main.isUseItem == 0) {
						// With no item selected, the press arms a drag and records the cell and
						// pointer start that Update reads.
						bIsMouseDown = true;

						currentBlockX = x;
						currentBlockY = y;

						mouseStartX = ((int)Input.mousePosition.x);
						mouseStartY = ((int)Input.mousePosition.y);
					} else {
						// With an item selected, the press applies it to the pressed cell and
						// enters the clear chain. The effect's finish report then continues
						// settling through onSkillEffectFinish.
						this.status = Constants.CHESS_STATUS_CLEAR_AND_FALLING;
						gameLogicSkill.useItem (x, y, game_Main.isUseItem, 0);
						this.playSkillEffect(x, y, game_Main.isUseItem);

						// Backpack entry 50201 is decreased by one only for the clear-one-block
						// item. Other item codes take no stock here.
						switch (game_Main.isUseItem) {
						case Constants.GAME_SKILL_CLEAR_ONE_BLOCK :
							DataStore.updateBackpackItemNumber_Decrease(50201, 1);
							break;
						}

						// Backpack data is saved after every item use, whether or not stock
						// changed.
						DataStore.userBackpackData.SaveData ();
					}
				}
			}
		} else if (type == Constants.BLOCK_RESPONSE_CLEAR_FINISH) {
			// All Step
			for (int i = 0; i < Constants.NUM_BLOCK_HORIZON; i++) {
				// A finished clear tells every unit on the board to take its next action, not only
				// the unit that reported.
				for (int j = 0; j < Constants.NUM_BLOCK_VERTICLE; j++) {
					((game_BlockUnit)chessBoardData [i, j].GetComponent (typeof(game_BlockUnit))).takeAction ();
				}
			}
		} else if (type == Constants.BLOCK_RESPONSE_MOVE_FINISH) {
			switch (status) {
			// Settling runs in three stages and each report re-enters here. First it waits for
			// falling or moving units, then it clears anything still marked, and only then does it
			// run doClearCheck for new matches.
			case Constants.CHESS_STATUS_CLEAR_AND_FALLING:

				// Has Falling Block
				if (checkHasFallingBlock ())
					return;

				// Has Clear Block
				if (checkHasClearBlock ()) {
					// A marked clear proceeds only once preClearCheck agrees. Either way this
					// report ends here and the next report re-enters.
					if (gameLogicPreClear.preClearCheck ()) {
						gameLogicBasic.doClearBlock ();
					}
					return;
				} 

				// Reached only when nothing is falling or waiting to clear, so the board is at
				// rest apart from FALLING_DONE units.
				doClearCheck ();

				break;
			// Each of the two swapped units reports once. The report's cell tells which flag to
			// set, and a report for any other cell sets neither.
			case Constants.CHESS_STATUS_SWITCHING:

				// Judge Will Be Clear or Have Can
				if (currentBlockX == x && currentBlockY == y)
					currentBlockFlag = true;
				else if (switchBlockX == x && switchBlockY == y)
					switchBlockFlag = true;

				// Wait for Switching 2 Block
				if (currentBlockFlag && switchBlockFlag) {

					// A CAN block in either swapped cell always counts as a successful swap. Its
					// line direction comes from the swap axis: lineWay 2 when both cells share a
					// column and 1 when they share a row.
					bool bClearResult = false;

					// Have Can on Current Block
					if (((game_BlockUnit)(chessBoardData [currentBlockX, currentBlockY].GetComponent (typeof(game_BlockUnit)))).type == Constants.BLOCK_TYPE_CAN) {
						bClearResult = true;

						// Stale clear effects from earlier checks are reset before the CAN is
						// marked, so only this swap's effects apply.
						resetAllBlockClearEffect ();

						if (currentBlockX == switchBlockX) {
							((game_BlockUnit)(chessBoardData [currentBlockX, currentBlockY].GetComponent (typeof(game_BlockUnit)))).markAsClearSpecial ();
							((game_BlockUnit)(chessBoardData [currentBlockX, currentBlockY].GetComponent (typeof(game_BlockUnit)))).lineWay = 2;
						} else if (currentBlockY == switchBlockY) {
							((game_BlockUnit)(chessBoardData [currentBlockX, currentBlockY].GetComponent (typeof(game_BlockUnit)))).markAsClearSpecial ();
							((game_BlockUnit)(chessBoardData [currentBlockX, currentBlockY].GetComponent (typeof(game_BlockUnit)))).lineWay = 1;
						}

					} 
					else if (((game_BlockUnit)(chessBoardData [switchBlockX, switchBlockY].GetComponent (typeof(game_BlockUnit)))).type == Constants.BLOCK_TYPE_CAN) {
						bClearResult = true;

						resetAllBlockClearEffect ();

						if (currentBlockX == switchBlockX) {
							((game_BlockUnit)(chessBoardData [switchBlockX, switchBlockY].GetComponent (typeof(game_BlockUnit)))).markAsClearSpecial ();
							((game_BlockUnit)(chessBoardData [switchBlockX, switchBlockY].GetComponent (typeof(game_BlockUnit)))).lineWay = 2;
						} else if (currentBlockY == switchBlockY) {
							((game_BlockUnit)(chessBoardData [switchBlockX, switchBlockY].GetComponent (typeof(game_BlockUnit)))).markAsClearSpecial ();
							((game_BlockUnit)(chessBoardData [switchBlockX, switchBlockY].GetComponent (typeof(game_BlockUnit)))).lineWay = 1;
						}
					} 
					else {
						// Both positions are checked in marking mode, and the second call runs
						// even when the first already found a clear, so matches at both cells get
						// marked.
						if (gameLogicBasic.checkBlockClear (currentBlockX, currentBlockY, true))
							bClearResult = true;
						
						if (gameLogicBasic.checkBlockClear (switchBlockX, switchBlockY, true))
							bClearResult = true;
						
						// Reset Other Effect Flag
						if(bClearResult)
							resetAllBlockClearEffect();
					}

					// On success the main game leaves standby, so Update ignores input until
					// settling ends.
					if (bClearResult) {
						// Switch is Success
						if (gameLogicPreClear.preClearCheck ()) {
							gameLogicBasic.doClearBlock ();

							status = Constants.CHESS_STATUS_CLEAR_AND_FALLING;
							game_Main.status = Constants.GAME_STATUS_PROCESS;
						}
					} else {
						// No CAN, Back to Switch
						status = Constants.CHESS_STATUS_SWITCHING_BACK;

						// A failed swap animates both blocks back and restores the grid. Both
						// flags are cleared again so SWITCHING_BACK can wait for two new reports.
						currentBlockFlag = false;
						switchBlockFlag = false;

						if (currentBlockX == switchBlockX) {
							((game_BlockUnit)(chessBoardData [currentBlockX, currentBlockY].GetComponent (typeof(game_BlockUnit)))).switchToPosition (-1, switchBlockY);
							((game_BlockUnit)(chessBoardData [switchBlockX, switchBlockY].GetComponent (typeof(game_BlockUnit)))).switchToPosition (-1, currentBlockY);
						} else if (currentBlockY == switchBlockY) {
							((game_BlockUnit)(chessBoardData [currentBlockX, currentBlockY].GetComponent (typeof(game_BlockUnit)))).switchToPosition (switchBlockX, -1);
							((game_BlockUnit)(chessBoardData [switchBlockX, switchBlockY].GetComponent (typeof(game_BlockUnit)))).switchToPosition (currentBlockX, -1);
						}

						// Back to Chess Board
						tempBlock = chessBoardData [currentBlockX, currentBlockY];
						// This undoes the grid swap made in Update, returning each object to its
						// original cell.
						chessBoardData [currentBlockX, currentBlockY] = chessBoardData [switchBlockX, switchBlockY];
						chessBoardData [switchBlockX, switchBlockY] = tempBlock;
					}

				}

				break;
			case Constants.CHESS_STATUS_SWITCHING_BACK:

				// Judge Will Be Clear or Have Can
				if (currentBlockX == x && currentBlockY == y)
					currentBlockFlag = true;
				else if (switchBlockX == x && switchBlockY == y)
					switchBlockFlag = true;

				// Presses are accepted again only after both blocks have returned.
				if (currentBlockFlag && switchBlockFlag)
					status = Constants.CHESS_STATUS_GAME_PROCESSING;

				break;
			}
		}
		else if (type == Constants.BLOCK_RESPONSE_REFRESH_FINISH) {
		}
	}

	/// <summary>
	/// Finds the first pool unit not playing, marks it busy, points it at cell (x, y) and starts
	/// the animation chosen by effectCode. If every unit is busy, a new one is created and added to
	/// the pool. Each unit reports back through reportEffectFinish with its id, which frees it for
	/// reuse.
	/// </summary>
	public virtual void playBlockEffect(int x, int y, int blockCode, int colorCode, int effectCode, ICallable cbFunc){
		bool hasEffectNotPlaying = false;
		ChessBlockEffectUnit effectUnit = null;

		// Check Whether has effect Not Play.
		int effectLength = blockEffectPool.length;
		// The scan stops at the first free unit, so lower pool indices are reused first.
		for (int i = 0; i < effectLength; i++) {
			effectUnit = blockEffectPool [i] as ChessBlockEffectUnit;
			if (!effectUnit.isPlaying) {
				hasEffectNotPlaying = true;

				// The finish report is set each time, because a reused unit may hold a report
				// function from a skill effect.
				effectUnit.isPlaying = true;
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).reportFunc = new DelegateCallable (new System.Action<int> (reportEffectFinish));
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).setPos (x, y);

				switch (effectCode) {
					// BLOCK_CLEAR_EFFECT_NONE still plays the vertical-line animation, but with
					// argument 0, and it does carry the caller's callback.
					case Constants.BLOCK_CLEAR_EFFECT_NONE:
						((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).cbFunc = cbFunc;
						((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).playOnce_VerticleLine (0);
						break;
					// The NORMAL case does not assign cbFunc, so the caller's callback is not
					// attached to this unit for this effect.
					case Constants.BLOCK_CLEAR_EFFECT_NORMAL:
						((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).playOnce_Clear (blockCode, colorCode);
						break;
					case Constants.BLOCK_CLEAR_EFFECT_VERTICLE_LINE:
						((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).cbFunc = cbFunc;
						((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).playOnce_VerticleLine (1);
						break;
					case Constants.BLOCK_CLEAR_EFFECT_HORIZON_LINE:
						((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).cbFunc = cbFunc;
						((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).playOnce_HorizonLine (1);
						break;
					case Constants.BLOCK_CLEAR_EFFECT_BOX_BOMB:
						((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).cbFunc = cbFunc;
						((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).playOnce_BoxBomb (1);
						break;
					case Constants.BLOCK_CLEAR_EFFECT_BOX_BOMB_AND_VERTICLE:
						((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).cbFunc = cbFunc;
						((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).playOnce_BoxBomb (1);
						((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).playOnce_VerticleLine (1);
						break;
					case Constants.BLOCK_CLEAR_EFFECT_BOX_BOMB_AND_HORIZON:
						((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).cbFunc = cbFunc;
						((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).playOnce_BoxBomb (1);
						((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).playOnce_HorizonLine (1);
						break;
					case Constants.BLOCK_CLEAR_EFFECT_VERTICLE_LINE_TRIPLE:
						((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).cbFunc = cbFunc;
						((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).playOnce_VerticleLineTriple (1);
						break;
					case Constants.BLOCK_CLEAR_EFFECT_HORIZON_LINE_TRIPLE:
						((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).cbFunc = cbFunc;
						((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).playOnce_HorizonLineTriple (1);
						break;
					case Constants.BLOCK_CLEAR_EFFECT_FULL_BOMB:
						((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).cbFunc = cbFunc;
						((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).playOnce_FullBomb (1);
						break;
					// All five transfer-to-CAN codes share one animation, and the specific code is
					// passed to playOnce_TransferFirst.
					case Constants.BLOCK_CLEAR_EFFECT_TRANSFER_TO_CAN_01:
					case Constants.BLOCK_CLEAR_EFFECT_TRANSFER_TO_CAN_02:
					case Constants.BLOCK_CLEAR_EFFECT_TRANSFER_TO_CAN_03:
					case Constants.BLOCK_CLEAR_EFFECT_TRANSFER_TO_CAN_04:
					case Constants.BLOCK_CLEAR_EFFECT_TRANSFER_TO_CAN_05:
						((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).cbFunc = cbFunc;
						((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).playOnce_TransferFirst (blockCode, colorCode, effectCode);
						break;
				}

				break;
			}
		}

		// Create New Effect and Stack
		if (!hasEffectNotPlaying) {
			// A new unit is created only when every pooled unit is playing.
			GameObject tempGO = (GameObject)Instantiate (animatePrefab, Vector3.zero, Quaternion.identity);
			tempGO.transform.parent = this.goChessBoard.transform;

			tempGO.AddComponent (typeof(game_BlockEffect));
			((game_BlockEffect)tempGO.GetComponent (typeof(game_BlockEffect))).setInit (x, y);
			((game_BlockEffect)tempGO.GetComponent (typeof(game_BlockEffect))).effectId = effectLength;

			effectUnit = new ChessBlockEffectUnit ();
			// The id is the pool length before push, which makes it equal to the new entry's
			// index. With three busy units the new one gets id 3 at index 3.
			effectUnit.effectId = effectLength;
			effectUnit.isPlaying = true;
			effectUnit.effectBlock = tempGO;

			blockEffectPool.push (effectUnit);

			((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).reportFunc = new DelegateCallable (new System.Action<int> (reportEffectFinish));
			((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).setPos (x, y);

			// Same effect selection as the reuse branch above.
			switch (effectCode) {
			case Constants.BLOCK_CLEAR_EFFECT_NONE:
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).cbFunc = cbFunc;
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).playOnce_VerticleLine (0);
				break;
			case Constants.BLOCK_CLEAR_EFFECT_NORMAL:
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).playOnce_Clear (blockCode, colorCode);
				break;
			case Constants.BLOCK_CLEAR_EFFECT_VERTICLE_LINE:
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).cbFunc = cbFunc;
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).playOnce_VerticleLine (1);
				break;
			case Constants.BLOCK_CLEAR_EFFECT_HORIZON_LINE:
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).cbFunc = cbFunc;
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).playOnce_HorizonLine (1);
				break;
			case Constants.BLOCK_CLEAR_EFFECT_BOX_BOMB:
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).cbFunc = cbFunc;
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).playOnce_BoxBomb (1);
				break;
			case Constants.BLOCK_CLEAR_EFFECT_BOX_BOMB_AND_VERTICLE:
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).cbFunc = cbFunc;
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).playOnce_BoxBomb (1);
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).playOnce_VerticleLine (1);
				break;
			case Constants.BLOCK_CLEAR_EFFECT_BOX_BOMB_AND_HORIZON:
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).cbFunc = cbFunc;
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).playOnce_BoxBomb (1);
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).playOnce_HorizonLine (1);
				break;
			case Constants.BLOCK_CLEAR_EFFECT_VERTICLE_LINE_TRIPLE:
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).cbFunc = cbFunc;
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).playOnce_VerticleLineTriple (1);
				break;
			case Constants.BLOCK_CLEAR_EFFECT_HORIZON_LINE_TRIPLE:
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).cbFunc = cbFunc;
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).playOnce_HorizonLineTriple (1);
				break;
			case Constants.BLOCK_CLEAR_EFFECT_FULL_BOMB:
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).cbFunc = cbFunc;
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).playOnce_FullBomb (1);
				break;
			case Constants.BLOCK_CLEAR_EFFECT_TRANSFER_TO_CAN_01:
			case Constants.BLOCK_CLEAR_EFFECT_TRANSFER_TO_CAN_02:
			case Constants.BLOCK_CLEAR_EFFECT_TRANSFER_TO_CAN_03:
			case Constants.BLOCK_CLEAR_EFFECT_TRANSFER_TO_CAN_04:
			case Constants.BLOCK_CLEAR_EFFECT_TRANSFER_TO_CAN_05:
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).cbFunc = cbFunc;
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).playOnce_TransferFirst (blockCode, colorCode, effectCode);
				break;
			}

		}

	}

	/// <summary>
	/// Frees the pool entry whose effectId matches, so the next effect request can reuse it. An id
	/// not found in the pool changes nothing.
	/// </summary>
	static void reportEffectFinish(int effectId){
		int effectLength = blockEffectPool.length;
		for (int i = 0; i < effectLength; i++) {
			ChessBlockEffectUnit effectUnit = blockEffectPool [i] as ChessBlockEffectUnit;
			if(effectUnit.effectId == effectId){
				effectUnit.isPlaying = false;
				break;
			}
		}
	}

	/// <summary>
	/// The body is empty, so score reports passed to each unit by setInit end here.
	/// </summary>
	public virtual void playBlockScore(int x, int y, int score){
		// Score Effect
	}

	/// <summary>
	/// Pools effect objects the same way as playBlockEffect, but for item and skill visuals. The
	/// line and single-block skills free their unit and report to onSkillEffectFinish.
	/// </summary>
	public virtual void playSkillEffect(int x, int y, int skillCode){
		bool hasEffectNotPlaying = false;
		ChessBlockEffectUnit effectUnit = null;

		// Check Whether has effect Not Play.
		int effectLength = blockEffectPool.length;
		// Same first-free scan as playBlockEffect, sharing the same pool.
		for (int i = 0; i < effectLength; i++) {
			effectUnit = blockEffectPool [i] as ChessBlockEffectUnit;
			if (!effectUnit.isPlaying) {
				hasEffectNotPlaying = true;

				effectUnit.isPlaying = true;
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).setPos (x, y);

				switch (skillCode) {
				// The wrapped report frees the unit first and then settles the board, so clearing
				// starts only after the skill animation has finished.
				case Constants.GAME_SKILL_CLEAR_1_HORIZON_LINE:
					((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).reportFunc = new DelegateCallable (new System.Action<int> (id => { reportEffectFinish (id); onSkillEffectFinish (); }));
					((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).skill_HorizonLineClear ();
					break;
				case Constants.GAME_SKILL_CLEAR_ONE_BLOCK:
					((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).reportFunc = new DelegateCallable (new System.Action<int> (id => { reportEffectFinish (id); onSkillEffectFinish (); }));
					((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).skill_TargetBlockClear();
					break;
				// Refresh plays no animation on the unit, so the unit is left free. It shows the
				// icon and lets the coroutine run the rest.
				case Constants.GAME_SKILL_REFRESH_BOARD:
					// The unit is released at once, so the next effect can reuse it even while the
					// refresh coroutine is still waiting.
					effectUnit.isPlaying = false;

					this.iconRefreshChess.alpha = 1f;

					this.StartCoroutine(onSkillEffectFinish_RefreshBoard());

					break;
				}

				break;
			}
		}

		// A new unit is created only when every pooled unit is busy, and its id equals its pool
		// index.
		if (!hasEffectNotPlaying) {
			GameObject tempGO = (GameObject)Instantiate (animatePrefab, Vector3.zero, Quaternion.identity);
			tempGO.transform.parent = this.goChessBoard.transform;

			tempGO.AddComponent (typeof(game_BlockEffect));
			((game_BlockEffect)tempGO.GetComponent (typeof(game_BlockEffect))).setInit (x, y);
			((game_BlockEffect)tempGO.GetComponent (typeof(game_BlockEffect))).effectId = effectLength;

			effectUnit = new ChessBlockEffectUnit ();
			effectUnit.effectId = effectLength;
			effectUnit.isPlaying = true;
			effectUnit.effectBlock = tempGO;

			blockEffectPool.push (effectUnit);

			((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).setPos (x, y);

			switch (skillCode) {
			case Constants.GAME_SKILL_CLEAR_1_HORIZON_LINE:
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).reportFunc = new DelegateCallable (new System.Action<int> (id => { reportEffectFinish (id); onSkillEffectFinish (); }));
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).skill_HorizonLineClear ();
				break;
			case Constants.GAME_SKILL_CLEAR_ONE_BLOCK:
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).reportFunc = new DelegateCallable (new System.Action<int> (id => { reportEffectFinish (id); onSkillEffectFinish (); }));
				((game_BlockEffect)effectUnit.effectBlock.GetComponent (typeof(game_BlockEffect))).skill_TargetBlockClear();
				break;
			// Same refresh handling as in the reuse branch: the new unit is released right away.
			case Constants.GAME_SKILL_REFRESH_BOARD:
				effectUnit.isPlaying = false;

				this.iconRefreshChess.alpha = 1f;

				this.StartCoroutine(onSkillEffectFinish_RefreshBoard());

				break;
			}
		}
	}

	/// <summary>
	/// Shared settle step after a skill or item. When pre-clear allows it, the marked blocks are
	/// cleared, both state fields are set to processing, and a synthetic MOVE_FINISH at (0,0)
	/// starts the clear-and-falling stages. Those stages ignore the coordinates.
	/// </summary>
	void onSkillEffectFinish(){
		if (gameLogicPreClear.preClearCheck ()) {
			gameLogicBasic.doClearBlock ();

			status = Constants.CHESS_STATUS_CLEAR_AND_FALLING;
			game_Main.status = Constants.GAME_STATUS_PROCESS;

			// If a drag is armed at this moment, cbBlockResponse drops this call.
			cbBlockResponse(Constants.BLOCK_RESPONSE_MOVE_FINISH, 0, 0);
		}
	}

	/// <summary>
	/// Keeps the refresh icon visible for 3 seconds, hides it, tells every unit to act, waits 0.5
	/// seconds more, then settles the board the same way onSkillEffectFinish does.
	/// </summary>
	IEnumerator onSkillEffectFinish_RefreshBoard(){

		yield return new WaitForSeconds(3f); 

		this.iconRefreshChess.alpha = 0f;

		// refreshCount is reset to zero here.
		refreshCount = 0;

		// All Step
		for (int i = 0; i < Constants.NUM_BLOCK_HORIZON; i++) {
			// Every unit acts, which lets each one carry out whatever the refresh set on it.
			for (int j = 0; j < Constants.NUM_BLOCK_VERTICLE; j++) {
				((game_BlockUnit)chessBoardData [i, j].GetComponent (typeof(game_BlockUnit))).takeAction ();
			}
		}

		// The pause gives the units' actions time to start before the pre-clear check runs.
		yield return new WaitForSeconds(0.5f);

		if (gameLogicPreClear.preClearCheck ()) {
			gameLogicBasic.doClearBlock ();

			status = Constants.CHESS_STATUS_CLEAR_AND_FALLING;
			game_Main.status = Constants.GAME_STATUS_PROCESS;

			this.cbBlockResponse(Constants.BLOCK_RESPONSE_MOVE_FINISH, 0, 0);
		}

	}

	/// <summary>
	/// Called once the board is at rest. It checks each FALLING_DONE unit for a new match. If any
	/// match, the combo grows and a new clear starts; if none match, the round ends and the board
	/// goes back to accepting input.
	/// </summary>
	void doClearCheck(){
		bool doClear = false;

		for (int i = 0; i < Constants.NUM_BLOCK_HORIZON; i++) {
			for (int j = 0; j < Constants.NUM_BLOCK_VERTICLE; j++) {
				// Only blocks that just landed are checked. Each one that does not match is set to
				// STANDBY so it is not checked again.
				if(((game_BlockUnit)chessBoardData[i, j].GetComponent(typeof(game_BlockUnit))).status == Constants.BLOCK_STATUS_FALLING_DONE){
					// A CAN block is tested with the can-combine rule, while other blocks use the
					// ordinary clear check in marking mode.
					if (((game_BlockUnit)chessBoardData [i, j].GetComponent (typeof(game_BlockUnit))).type == Constants.BLOCK_TYPE_CAN) {
						if (gameLogicCan.checkCanBlockCombine (i, j))
							doClear = true;
						else
							((game_BlockUnit)chessBoardData [i, j].GetComponent (typeof(game_BlockUnit))).status = Constants.BLOCK_STATUS_STANDBY;
					} else {
						if (gameLogicBasic.checkBlockClear (i, j, true))
							doClear = true;
						else
							((game_BlockUnit)chessBoardData [i, j].GetComponent (typeof(game_BlockUnit))).status = Constants.BLOCK_STATUS_STANDBY;
					}
				}
			}
		}

		if (doClear) {
			// Stale effect codes are reset after the marking pass and before the new clear runs.
			resetAllBlockClearEffect ();

			// Each chained clear without player input adds one to the combo. The reset further
			// down puts it back to 0 when the chain ends.
			game_Main.currentCombo++;

			// Check Whether CAN Is On
			if (gameLogicPreClear.preClearCheck ())
				gameLogicBasic.doClearBlock ();

		} else {
			// The round ends only when no unit is FALLING_DONE or FALLING. Otherwise the method
			// runs itself once more below.
			if (!checkHasFallingDone ()) {	// Has No Falling Done
				game_Main.status = Constants.GAME_STATUS_STANDBY;

				game_Main.currentCombo = 0;

				// processRound runs before status returns to processing and before the end-of-game
				// check.
				game_Main.processRound ();
				status = Constants.CHESS_STATUS_GAME_PROCESSING;

				// When the game should end, checkHasCanLeft first clears one remaining can-coded
				// block and restarts settling. checkGame is reached only when no such block is
				// left.
				if (game_Main.checkIfGameIsEnd ()) {	// 計分
					if (!checkHasCanLeft ())	// 有罐罐就還不結束
						game_Main.checkGame ();
				}

				// Check Can Play or Not
				if (gameLogicBasic.checkCanPlay() == false) {
					// When no move is possible, a board refresh is forced. It counts as a game
					// step and keeps the board in the clear chain until the refresh coroutine
					// settles it.
					game_Main.gameStep++;
					status = Constants.CHESS_STATUS_CLEAR_AND_FALLING;

					gameLogicSkill.useItem (0, 0, Constants.GAME_SKILL_REFRESH_BOARD, 0);
					this.playSkillEffect(0, 0, Constants.GAME_SKILL_REFRESH_BOARD);
				}

			} else {
				doClearCheck ();
			}
		}
	}

	/// <summary>
	/// Sets every unit's clearEffect back to NOT_SET so effect codes from an earlier check cannot
	/// carry into the next clear. The outer loop runs over rows, but the order does not matter
	/// here.
	/// </summary>
	void resetAllBlockClearEffect(){

		// Reset Other Effect Flag
		for (int i = 0; i < Constants.NUM_BLOCK_VERTICLE; i++) {
			for (int j = 0; j < Constants.NUM_BLOCK_HORIZON; j++) {
				((game_BlockUnit)(chessBoardData [j, i].GetComponent (typeof(game_BlockUnit)))).clearEffect = Constants.BLOCK_CLEAR_EFFECT_NOT_SET;
			}
		}
	}

	// Utility
	public virtual bool checkHasCanLeft(){
		// The local stays false. A true result comes only from the early return below.
		bool bHasCanLeft = false;

		for (int i = 0; i < Constants.NUM_BLOCK_HORIZON; i++) {
			for (int j = 0; j < Constants.NUM_BLOCK_VERTICLE; j++) {
				// Integer division picks codes from 100 to 199. A code of 105 gives 1 and
				// qualifies, while 205 gives 2 and 99 gives 0, so both are skipped.
				if(((game_BlockUnit)chessBoardData[i, j].GetComponent(typeof(game_BlockUnit))).blockCode / 100 == 1){
					((game_BlockUnit)(chessBoardData [i, j].GetComponent (typeof(game_BlockUnit)))).markAsClear ();
					((game_BlockUnit)(chessBoardData [i, j].GetComponent (typeof(game_BlockUnit)))).setClearEffect (Constants.BLOCK_CLEAR_EFFECT_NORMAL, 0);

					// Only the first matching block is cleared per call. Clearing restarts
					// settling, so each later end-of-game check clears the next one until none
					// remain.
					if (gameLogicPreClear.preClearCheck ()) {
						gameLogicBasic.doClearBlock ();

						status = Constants.CHESS_STATUS_CLEAR_AND_FALLING;
						cbBlockResponse (Constants.BLOCK_RESPONSE_MOVE_FINISH, 0, 0);
					}

					// Returns true even when preClearCheck failed and nothing was cleared.
					return true;
				}
			}
		}

		return bHasCanLeft;

	}

	/// <summary>
	/// Reports whether any unit is still falling, replacing or moving. The first such unit found is
	/// nudged with takeAction, so each MOVE_FINISH report moves the chain along by one unit.
	/// </summary>
	bool checkHasFallingBlock(){
		for (int i = 0; i < Constants.NUM_BLOCK_HORIZON; i++) {
			for (int j = 0; j < Constants.NUM_BLOCK_VERTICLE; j++) {
				if (((game_BlockUnit)chessBoardData [i, j].GetComponent (typeof(game_BlockUnit))).status == Constants.BLOCK_STATUS_FALLING ||
				    ((game_BlockUnit)chessBoardData [i, j].GetComponent (typeof(game_BlockUnit))).status == Constants.BLOCK_STATUS_FALLING_REPLACE ||
				    ((game_BlockUnit)chessBoardData [i, j].GetComponent (typeof(game_BlockUnit))).status == Constants.BLOCK_STATUS_MOVING) {
					((game_BlockUnit)chessBoardData [i, j].GetComponent (typeof(game_BlockUnit))).takeAction ();
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Counts only FALLING_DONE and FALLING units, not FALLING_REPLACE or MOVING ones. doClearCheck
	/// uses it to decide whether the round can end.
	/// </summary>
	bool checkHasFallingDone(){
		for (int i = 0; i < Constants.NUM_BLOCK_HORIZON; i++) {
			for (int j = 0; j < Constants.NUM_BLOCK_VERTICLE; j++) {
				if (((game_BlockUnit)chessBoardData [i, j].GetComponent (typeof(game_BlockUnit))).status == Constants.BLOCK_STATUS_FALLING_DONE ||
					((game_BlockUnit)chessBoardData [i, j].GetComponent (typeof(game_BlockUnit))).status == Constants.BLOCK_STATUS_FALLING) {
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Reports whether any block is still marked CLEAR or CLEAR_SPECIAL, skipping STUCK-type blocks
	/// so they never hold the chain waiting.
	/// </summary>
	bool checkHasClearBlock(){
		for (int i = 0; i < Constants.NUM_BLOCK_HORIZON; i++) {
			for (int j = 0; j < Constants.NUM_BLOCK_VERTICLE; j++) {
				if (((game_BlockUnit)chessBoardData [i, j].GetComponent (typeof(game_BlockUnit))).status == Constants.BLOCK_STATUS_CLEAR ||
					((game_BlockUnit)chessBoardData [i, j].GetComponent (typeof(game_BlockUnit))).status == Constants.BLOCK_STATUS_CLEAR_SPECIAL) {

					// Ignore STUCT Block
					if(((game_BlockUnit)chessBoardData [i, j].GetComponent (typeof(game_BlockUnit))).type == Constants.BLOCK_TYPE_STUCK){
						continue;

					}
					return true;
				}
			}
		}

		return false;
	}

}
