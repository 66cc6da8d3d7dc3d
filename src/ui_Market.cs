/*
 * Drives a sliding market panel. init caches sprites and the panel's on-screen x. actionShow and
 * actionHide tween the panel in from the left and out to the right. setData lays out one pooled
 * row per MarketDictData entry; rows are built once by createMarketItem and reused, and clearData
 * hides them. Update polls clicks every frame for the close, tab and redeem sprites, drags rows
 * vertically while the background is held, and hides rows outside a vertical band. Events leave
 * through cbFunc as {code, value}: 0 close, 1 shown, 2 hidden, 3 buy with market id, 4 redeem.
 */
using UnityEngine;

[System.Serializable]
public class ui_Market : MonoBehaviour {

	/// <summary>
	/// Each name prefix here gets the row index appended, so row 2's buy button is named
	/// BTN_BuyMarketItem2.
	/// </summary>
	string OBJECT_NAME_MAIN		= "MarketListItem";  

	string OBJECT_NAME_BTN_BUY				= "BTN_BuyMarketItem";
	string OBJECT_NAME_ICON_BACKGROUND		= "ICON_MarketItemBackground";
	string OBJECT_NAME_ICON_IMAGE 			= "ICON_MarketItemImage"; 
	string OBJECT_NAME_ICON_COST_TYPE		= "ICON_MarketCostType";
	string OBJECT_NAME_TEXT_ITEM_DESCRIPTION= "TEXT_MarketItemDesc";
	string OBJECT_NAME_TEXT_ITEM_NAME		= "TEXT_MarketItemName";
	string OBJECT_NAME_TEXT_ITEM_OWNED		= "TEXT_MarketItemOwned";
	string OBJECT_NAME_UI_MARKET_PRICE		= "UI_MarketItemPrice";	
	string OBJECT_NAME_ICON_MARKET_PRICE	= "ICON_MarketItemPrice";	
	
	/// <summary>
	/// Receives every outgoing event as object[] {code, value}; while it is null, events are
	/// dropped.
	/// </summary>
	public Boo.Lang.ICallable cbFunc = null;
	public GameObject uiHandler;
	public GameObject objectPrefab;
	public GameObject textPrefab;
	
	/// <summary>
	/// Only grows and holds one container per row ever built; setData reuses these instead of
	/// destroying them.
	/// </summary>
	private UnityScript.Lang.Array marketItemPool = null;
	/// <summary>
	/// Rows currently laid out, top to bottom; Update scrolls and clips only these.
	/// </summary>
	private UnityScript.Lang.Array showItemList = null;

	/// <summary>
	/// The array last given to setData; a row's index into it identifies the item when it is
	/// bought.
	/// </summary>
	private UnityScript.Lang.Array dataList = null;
	
	private OTSprite background = null;
	private OTSprite btnCloseMarket = null;
	private OTSprite btnSheetUseItem = null;
	private OTSprite btnSheetBackground = null;
	private OTSprite btnSheetDecorate = null;
	private OTSprite btnSheetCatGold = null;
	private OTSprite btnReedonCode = null;
	
	public GameObject uiOwnGold;
	private uiItem_NumIcon6 actorOwnGold = null;
	
	/// <summary>
	/// posShow is the panel's x at init; the two hide positions lie one BASE_SCREEN_WIDTH to its
	/// left and right.
	/// </summary>
	private float posShow = 0;
	private float posHideStart = 0;
	private float posHideEnd = 0;
	/// <summary>
	/// Holds Constants.UI_STATUS_* values; while it is MOVING, show, hide and close requests are
	/// ignored.
	/// </summary>
	private int status = 0;

	/// <summary>
	/// Rows whose y is above 325 or below -325 are scaled to zero every frame.
	/// </summary>
	private float HIDE_POS_Y = 325;
	/// <summary>
	/// y of the first row; row i sits at 215 - 110 * i.
	/// </summary>
	private float SHOW_POS_Y = 215;
	/// <summary>
	/// Upward dragging stops once the last row has reached y -235 or higher.
	/// </summary>
	private float SHOW_POS_Y_NEG = -235;
	
	/// <summary>
	/// Dragging needs at least this many rows on show.
	/// </summary>
	private int NO_DRAG_NUM = 5;
	private bool bCanDrag = false;
	private bool bIsMouseDown = false;
	private int mouseStartY = 0;
	private int mouseDragSensity = 10;

	/// <summary>
	/// Holds the type passed to getMarketListDataByType: 0, 2, 3 or 4.
	/// </summary>
	public int currentSheet = 0;

	
	/// <summary>
	/// Adapts a row's untyped callback so that its clicks reach onMarketListItemResponse.
	/// </summary>
	private class MarketListItemCallback : Boo.Lang.ICallable {
		private readonly ui_Market owner;
		
		public MarketListItemCallback(ui_Market owner){
			this.owner = owner;
		}
		
		/// <summary>
		/// Converts args[0] and args[1] to int; System.Convert throws if either is not numeric.
		/// </summary>
		public object Call(object[] args){
			owner.onMarketListItemResponse(System.Convert.ToInt32(args[0]), System.Convert.ToInt32(args[1]));
			return null;
		}
	}
	
	
	/// <summary>
	/// Must run before Update, setData or the show and hide actions, because they use the sprites,
	/// arrays and positions set here.
	/// </summary>
	public virtual void init(){
		background = OT.ObjectByName("Background_MarketBack") as OTSprite;
		btnCloseMarket = OT.ObjectByName("BTN_CloseMarket") as OTSprite;
		
		actorOwnGold = uiOwnGold.GetComponent(typeof(uiItem_NumIcon6)) as uiItem_NumIcon6;
		actorOwnGold.init("ICON_OwnGoldNumber");
		
		btnSheetUseItem = OT.ObjectByName("BTN_SheetUseItem") as OTSprite;
		btnSheetBackground = OT.ObjectByName("BTN_SheetBackground") as OTSprite;
		btnSheetDecorate = OT.ObjectByName("BTN_SheetDecorate") as OTSprite;
		btnSheetCatGold = OT.ObjectByName("BTN_SheetCatGold") as OTSprite;
		btnReedonCode = OT.ObjectByName("BTN_ReedonCode") as OTSprite;

		// Reads the panel's current x as the shown position, so the panel must be placed on screen
		// before init.
		posShow = uiHandler.transform.position.x;
		posHideStart = uiHandler.transform.position.x - Constants.BASE_SCREEN_WIDTH;
		posHideEnd = uiHandler.transform.position.x + Constants.BASE_SCREEN_WIDTH;
		
		// Each handler changes status and fires cbFunc only if status is UI_STATUS_MOVING at this
		// point.
		onMarketShowFinish();
		onMarketHideFinish();
		// The panel starts parked at the hide-start position, one screen width to the left.
		uiHandler.transform.position = new Vector3(posHideStart, uiHandler.transform.position.y, uiHandler.transform.position.z);
		
		marketItemPool = new UnityScript.Lang.Array();
		showItemList = new UnityScript.Lang.Array();
		dataList = new UnityScript.Lang.Array();
		
		setGoldNumber();

		currentSheet = 0;
	}
	
	/// <summary>
	/// Copies the gold value at the time of the call; Update does not refresh it.
	/// </summary>
	public virtual void setGoldNumber(){
		actorOwnGold.setNumber(DataStore.userProfileData.gold, true);
	}
	
	
	/// <summary>
	/// Empties the visible list but keeps every pooled row, scaling each to zero and detaching its
	/// callback.
	/// </summary>
	private void clearData(){
		GameObject go = null;
		int len = 0;
		int i = 0;
		
		len = showItemList.length;
		// Popping once per original element leaves the list empty.
		for(i=0; i<len; i++) showItemList.pop();
		
		len = marketItemPool.length;
		for(i=0; i<len; i++){
			go = marketItemPool[i] as GameObject;
			go.transform.localScale = new Vector3(0, 0, go.transform.localScale.z);
			(go.GetComponent(typeof(ui_MarketUnit)) as ui_MarketUnit).cbFunc = null;
		}
	}
	
	
	/// <summary>
	/// Fills rows 0..n-1 from data, in order; pooled rows beyond n stay hidden from clearData. An
	/// empty array leaves nothing shown.
	/// </summary>
	public virtual void setData(UnityScript.Lang.Array data){
		dataList = data;
		GameObject goTemp = null;	
		int len = 0;
		int i = 0;
		
		clearData();
		
		len = dataList.length;
		for(i=0; i<len; i++){
			// The pool grows by one only when i equals its length, so createMarketItem(i) appends
			// exactly at index i.
			if( i >= marketItemPool.length ) createMarketItem(i);
			
			MarketDictData marketData = dataList[i] as MarketDictData; 
			goTemp = marketItemPool[i] as GameObject;
			goTemp.transform.localScale = new Vector3(1, 1, goTemp.transform.localScale.z);
			
			(goTemp.GetComponent(typeof(ui_MarketUnit)) as ui_MarketUnit).setData(i, marketData);
			
			// Rows are set in world space, at x 0.
			int tx = 0;
			goTemp.transform.position = new Vector3(tx, goTemp.transform.position.y, goTemp.transform.position.z);
			
			// For example, i = 0 gives y 215, i = 2 gives -5, and i = 5 gives -335, which Update
			// then hides.
			float ty = SHOW_POS_Y - i * 110;
			goTemp.transform.position = new Vector3(goTemp.transform.position.x, ty, goTemp.transform.position.z);
			(goTemp.GetComponent(typeof(ui_MarketUnit)) as ui_MarketUnit).cbFunc = new MarketListItemCallback(this);
			
			showItemList.push(goTemp);
		}
	}
	
	
	
	
	/// <summary>
	/// Builds one row container under uiHandler, with indexed child sprites, texts and a six-digit
	/// price group, and appends it to the pool.
	/// </summary>
	private void createMarketItem(int index){
		
		GameObject objMain = new GameObject(OBJECT_NAME_MAIN + index);
		objMain.transform.parent = uiHandler.transform;
		
		// Each sprite comes from objectPrefab and gets an indexed name.
		GameObject objBG = (GameObject)GameObject.Instantiate(objectPrefab, Vector3.zero, Quaternion.identity);
		objBG.transform.parent = objMain.transform;
		(objBG.GetComponent(typeof(OTSprite)) as OTSprite).name = OBJECT_NAME_ICON_BACKGROUND + index;
		
		GameObject objIcon = (GameObject)GameObject.Instantiate(objectPrefab, Vector3.zero, Quaternion.identity);
		objIcon.transform.parent = objMain.transform;
		(objIcon.GetComponent(typeof(OTSprite)) as OTSprite).name = OBJECT_NAME_ICON_IMAGE + index;	
		
		GameObject objCostType = (GameObject)GameObject.Instantiate(objectPrefab, Vector3.zero, Quaternion.identity);
		objCostType.transform.parent = objMain.transform;
		(objCostType.GetComponent(typeof(OTSprite)) as OTSprite).name = OBJECT_NAME_ICON_COST_TYPE + index;
		
		GameObject objBtn = (GameObject)GameObject.Instantiate(objectPrefab, Vector3.zero, Quaternion.identity);
		objBtn.transform.parent = objMain.transform;
		(objBtn.GetComponent(typeof(OTSprite)) as OTSprite).name = OBJECT_NAME_BTN_BUY + index;	
		
		// The text objects start with placeholder strings.
		GameObject txItemName = (GameObject)GameObject.Instantiate(textPrefab, Vector3.zero, Quaternion.identity);
		txItemName.name = OBJECT_NAME_TEXT_ITEM_NAME + index;
		txItemName.transform.parent = objMain.transform;
		(txItemName.GetComponent(typeof(TextMesh)) as TextMesh).text = "Sender Name";
		txItemName.transform.localScale = new Vector3(3.5f, 3.5f, txItemName.transform.localScale.z);
		// Setting position after parenting sets world coordinates, not offsets from the container.
		txItemName.transform.position = new Vector3(-110, 20, 4);
		
		GameObject txItemDesc = (GameObject)GameObject.Instantiate(textPrefab, Vector3.zero, Quaternion.identity);
		txItemDesc.name = OBJECT_NAME_TEXT_ITEM_DESCRIPTION + index;
		txItemDesc.transform.parent = objMain.transform;
		(txItemDesc.GetComponent(typeof(TextMesh)) as TextMesh).text = "Message";
		txItemDesc.transform.localScale = new Vector3(2, 2, txItemDesc.transform.localScale.z);
		txItemDesc.transform.position = new Vector3(-110, -5, 4);
		

		GameObject txItemOwned = (GameObject)GameObject.Instantiate(textPrefab, Vector3.zero, Quaternion.identity);
		txItemOwned.name = OBJECT_NAME_TEXT_ITEM_OWNED + index;
		txItemOwned.transform.parent = objMain.transform;
		(txItemOwned.GetComponent(typeof(TextMesh)) as TextMesh).text = "擁有數量";
		txItemOwned.transform.localScale = new Vector3(2, 2, txItemOwned.transform.localScale.z);
		txItemOwned.transform.position = new Vector3(-110, -30, 4);
		
		GameObject uiPrice = new GameObject(OBJECT_NAME_UI_MARKET_PRICE + index);
		uiPrice.transform.parent = objMain.transform;

		GameObject objPrice = (GameObject)GameObject.Instantiate(objectPrefab, Vector3.zero, Quaternion.identity);
		objPrice.transform.parent = uiPrice.transform;
		OTSprite spPrice = objPrice.GetComponent(typeof(OTSprite)) as OTSprite;
		// The six digit sprites are spaced 15 apart: the units digit at x 75, down to the
		// hundred-thousands digit at x 0. Each starts on the value0 texture.
		spPrice.name = OBJECT_NAME_ICON_MARKET_PRICE + index + "_1";	
		spPrice.image = Resources.Load("UI/Common/value0") as Texture;
		spPrice.size = new Vector2(15, 20);
		spPrice.position = new Vector2(75, spPrice.position.y);
		spPrice.depth = 4;		
					
		GameObject objPrice10 = (GameObject)GameObject.Instantiate(objectPrefab, Vector3.zero, Quaternion.identity);
		objPrice10.transform.parent = uiPrice.transform;
		OTSprite spPrice10 = objPrice10.GetComponent(typeof(OTSprite)) as OTSprite;
		spPrice10.name = OBJECT_NAME_ICON_MARKET_PRICE + index + "_10";	
		spPrice10.image = Resources.Load("UI/Common/value0") as Texture;
		spPrice10.size = new Vector2(15, 20);
		spPrice10.position = new Vector2(60, spPrice10.position.y);
		spPrice10.depth = 4;
		
		GameObject objPrice100 = (GameObject)GameObject.Instantiate(objectPrefab, Vector3.zero, Quaternion.identity);
		objPrice100.transform.parent = uiPrice.transform;
		OTSprite spPrice100 = objPrice100.GetComponent(typeof(OTSprite)) as OTSprite;
		spPrice100.name = OBJECT_NAME_ICON_MARKET_PRICE + index + "_100";
		spPrice100.image = Resources.Load("UI/Common/value0") as Texture;
		spPrice100.size = new Vector2(15, 20);
		spPrice100.position = new Vector2(45, spPrice100.position.y);
		spPrice100.depth = 4;
		
		GameObject objPrice1000 = (GameObject)GameObject.Instantiate(objectPrefab, Vector3.zero, Quaternion.identity);
		objPrice1000.transform.parent = uiPrice.transform;
		OTSprite spPrice1000 = objPrice1000.GetComponent(typeof(OTSprite)) as OTSprite;
		spPrice1000.name = OBJECT_NAME_ICON_MARKET_PRICE + index + "_1000";
		spPrice1000.image = Resources.Load("UI/Common/value0") as Texture;
		spPrice1000.size = new Vector2(15, 20);
		spPrice1000.position = new Vector2(30, spPrice1000.position.y);
		spPrice1000.depth = 4;
		
		GameObject objPrice10000 = (GameObject)GameObject.Instantiate(objectPrefab, Vector3.zero, Quaternion.identity);
		objPrice10000.transform.parent = uiPrice.transform;
		OTSprite spPrice10000 = objPrice10000.GetComponent(typeof(OTSprite)) as OTSprite;
		spPrice10000.name = OBJECT_NAME_ICON_MARKET_PRICE + index + "_10000";
		spPrice10000.image = Resources.Load("UI/Common/value0") as Texture;
		spPrice10000.size = new Vector2(15, 20);
		spPrice10000.position = new Vector2(15, spPrice10000.position.y);
		spPrice10000.depth = 4;
		
		GameObject objPrice100000 = (GameObject)GameObject.Instantiate(objectPrefab, Vector3.zero, Quaternion.identity);
		objPrice100000.transform.parent = uiPrice.transform;
		OTSprite spPrice100000 = objPrice100000.GetComponent(typeof(OTSprite)) as OTSprite;
		spPrice100000.name = OBJECT_NAME_ICON_MARKET_PRICE + index + "_100000";
		spPrice100000.image = Resources.Load("UI/Common/value0") as Texture;
		spPrice100000.size = new Vector2(15, 20);
		spPrice100000.position = new Vector2(0, spPrice100000.position.y);
		spPrice100000.depth = 4;
		
		// The group moves as a whole; the number component is added only after all six digits
		// exist.
		uiPrice.transform.position = new Vector3(120, 20, uiPrice.transform.position.z);
		uiPrice.AddComponent(typeof(uiItem_NumIcon6));


		// ui_MarketUnit is attached last, once every named child has been created.
		objMain.AddComponent(typeof(ui_MarketUnit));

		marketItemPool.push(objMain);
	}
	
	
	/// <summary>
	/// Reloads only sheets 2, 3 and 4; for any other currentSheet value it does nothing.
	/// </summary>
	public virtual void updateData(){
		if( currentSheet == 2 ) setData( DataStore.getMarketListDataByType(2) );
		if( currentSheet == 3 ) setData( DataStore.getMarketListDataByType(3) );
		if( currentSheet == 4 ) setData( DataStore.getMarketListDataByType(4) );		
	}
	
	/// <summary>
	/// Snaps the panel to the left hide position and then slides it to posShow over 0.5 seconds.
	/// </summary>
	public virtual void actionShow(){
		if( status == Constants.UI_STATUS_MOVING ) return;
		status = Constants.UI_STATUS_MOVING;
		uiHandler.transform.position = new Vector3(posHideStart, uiHandler.transform.position.y, uiHandler.transform.position.z);
		// iTween calls the completion method by name on this gameObject, which is why a private
		// method works here.
		iTween.MoveTo(uiHandler, iTween.Hash("x", posShow, "time", 0.5f, "easetype", "easeOutCubic",
			"oncomplete", "onMarketShowFinish", "oncompletetarget", gameObject));
	}
	
	/// <summary>
	/// Fires code 1 only when a move was in progress, then returns the panel to standby.
	/// </summary>
	private void onMarketShowFinish(){
		if( status == Constants.UI_STATUS_MOVING ){
			status = Constants.UI_STATUS_STANDBY;
			if( cbFunc != null ) cbFunc.Call(new object[]{1, 0});
		}
	}
	
	
	/// <summary>
	/// Rows are cleared before the tween starts, so the panel slides out to the right already
	/// empty.
	/// </summary>
	public virtual void actionHide(){
		if( status == Constants.UI_STATUS_MOVING ) return;
		
		clearData();
		status = Constants.UI_STATUS_MOVING;
		iTween.MoveTo(uiHandler, iTween.Hash("x", posHideEnd, "time", 0.5f, "easetype", "easeOutCubic",
			"oncomplete", "onMarketHideFinish", "oncompletetarget", gameObject));
	}
	
	/// <summary>
	/// Fires code 2 once the panel has reached the right hide position.
	/// </summary>
	private void onMarketHideFinish(){
		if( status == Constants.UI_STATUS_MOVING ){		
			status = Constants.UI_STATUS_CLOSE;
			if( cbFunc != null ) cbFunc.Call(new object[]{2, 0});
		}
	}
	
	/// <summary>
	/// Each return below ends the whole Update for that frame, which skips the steps that follow
	/// it.
	/// </summary>
	public virtual void Update(){
		if (OT.Clicked(btnCloseMarket)) {
			// A close click during a tween is dropped, and the rest of this frame's work is
			// skipped.
			if( status == Constants.UI_STATUS_MOVING ) return;
			
			if( cbFunc != null ) cbFunc.Call(new object[]{0, 0});
		}
		
		
		// mouse down event
		if( OT.Clicked(background) ){
			// Records where the drag starts, in screen pixels.
			bIsMouseDown = true;
			mouseStartY = (int)Input.mousePosition.y;
		}
		// Moving the pointer off the background ends the drag.
		if( bIsMouseDown == true && OT.Over(background) == false )
			bIsMouseDown = false;
		
		// mouse up event
		if( Input.GetMouseButtonUp(0) && OT.Over(background) )
			bIsMouseDown = false;
		
		
		
		// mouse is down
		if( bIsMouseDown == true && showItemList.length > 0 )
		{
			// With fewer than 5 rows there is no scrolling, and this return also skips clipping
			// and the tab checks for the frame.
			if( showItemList.length < NO_DRAG_NUM ) return;
			
			GameObject go = null;
			int i = 0;
			
			
			// slide up
			if( Input.mousePosition.y > mouseStartY ){
				go = showItemList[showItemList.length-1] as GameObject;
				// Stops once the last row is at or above -235, so the list cannot be pushed
				// further up.
				if( go.transform.position.y >= SHOW_POS_Y_NEG ) return;
				
				for(i=0; i<showItemList.length; i++){
					go = showItemList[i] as GameObject;
					// Every row shifts by the pointer's movement since the last frame; a start of
					// 100 and a pointer at 112 raise each row by 12.
					float newY = go.transform.position.y - ( mouseStartY - Input.mousePosition.y );
					go.transform.position = new Vector3(go.transform.position.x, newY, go.transform.position.z);
				}
				// Resetting the start makes the next frame apply only the new movement.
				mouseStartY = (int)Input.mousePosition.y;
			}
			// slide down
			else if( Input.mousePosition.y < mouseStartY ){
				go = showItemList[0] as GameObject;
				// Stops once the first row is at or below 215, its resting top position.
				if( go.transform.position.y <= SHOW_POS_Y ) return;
				
				for(i=0; i<showItemList.length; i++){
					go = showItemList[i] as GameObject;
					float newY = go.transform.position.y - ( mouseStartY - Input.mousePosition.y );
					go.transform.position = new Vector3(go.transform.position.x, newY, go.transform.position.z);
				}
				mouseStartY = (int)Input.mousePosition.y;
			}
		}
		
		
		
		// set out of boundary
		for(int i=0; i<showItemList.length; i++){
			GameObject tempPanel = showItemList[i] as GameObject;
			// Rows outside ±325 are hidden and the others shown again, so scrolling reveals and
			// hides rows.
			if( tempPanel.transform.position.y > HIDE_POS_Y
				|| tempPanel.transform.position.y < HIDE_POS_Y * -1 )
			{
				tempPanel.transform.localScale = new Vector3(0, 0, tempPanel.transform.localScale.z);
			}
			else
			{
				tempPanel.transform.localScale = new Vector3(1, 1, tempPanel.transform.localScale.z);
			}
		}
		
		
		
		// variables for buttons		
		if( OT.Clicked(btnSheetUseItem) ){
			// Clicking the tab already open does nothing; currentSheet changes only after the new
			// rows are loaded.
			if( currentSheet == 2 ) return;
			setData( DataStore.getMarketListDataByType(2) );
			currentSheet = 2;
		}
		
		if( OT.Clicked(btnSheetDecorate) ){
			if( currentSheet == 3 ) return;
			setData( DataStore.getMarketListDataByType(3) );
			currentSheet = 3;
		}
		
		if( OT.Clicked(btnSheetBackground) ){
			if( currentSheet == 4 ) return;
			setData( DataStore.getMarketListDataByType(4) );
			currentSheet = 4;
		}
		
		if( OT.Clicked(btnSheetCatGold) ){
			// The CatGold tab maps to type 0, which is also the sheet set by init.
			if( currentSheet == 0 ) return;
			setData( DataStore.getMarketListDataByType(0) );
			currentSheet = 0;
		}
		
		if( OT.Clicked(btnReedonCode) ){
			// Forwards the redeem click as code 4, with no checks on status.
			if( cbFunc != null ) cbFunc.Call(new object[]{4, 0});
		}
		
	}
	
	
	
	
	/// <summary>
	/// Only command 1 (buy) is handled; index is the position that setData passed to the row.
	/// </summary>
	private void onMarketListItemResponse(int cmd, int index){
		if( cmd == 1 ){
			MarketDictData marketData = dataList[index] as MarketDictData;
			
			Debug.Log("BUY ITEM " + marketData.marketId);
			
			// Passes the market id, not the row index, to the listener as code 3.
			if( cbFunc != null ) cbFunc.Call(new object[]{3, marketData.marketId});
		}
	}
	
}
