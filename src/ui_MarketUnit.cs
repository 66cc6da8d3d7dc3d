/*
 * Lays out one market row by looking up scene objects whose names are a fixed base plus the row
 * index: a background, an item icon, a cost-type icon, a buy button, three text meshes and a price
 * number display. setData must run before Update, because Update polls the button sprite that
 * setData stores. On a click, Update reports the row through cbFunc. cbFunc is called without a
 * null check, so it must be assigned before the button can be clicked.
 */
using UnityEngine;

[System.Serializable]
public class ui_MarketUnit : MonoBehaviour
{
	private string OBJECT_NAME_MAIN						= "MarketListItem";
	private string OBJECT_NAME_BTN_BUY					= "BTN_BuyMarketItem";
	private string OBJECT_NAME_ICON_BACKGROUND			= "ICON_MarketItemBackground";
	private string OBJECT_NAME_ICON_IMAGE				= "ICON_MarketItemImage";
	private string OBJECT_NAME_ICON_COST_TYPE			= "ICON_MarketCostType";
	private string OBJECT_NAME_TEXT_ITEM_DESCRIPTION	= "TEXT_MarketItemDesc";
	private string OBJECT_NAME_TEXT_ITEM_NAME			= "TEXT_MarketItemName";
	private string OBJECT_NAME_TEXT_ITEM_OWNED			= "TEXT_MarketItemOwned";
	private string OBJECT_NAME_UI_MARKET_PRICE			= "UI_MarketItemPrice";
	private string OBJECT_NAME_ICON_MARKET_PRICE		= "ICON_MarketItemPrice";	
	
	// resource
	private string RES_ITEM_DIR							= "Icon/";
	private string RES_MARKET_DIR						= "UI/Market/";
	private string RES_COMMON_DIR						= "UI/Common/";
	
	private string ICON_ITEM_BACKGROUND					= "backgroundMarketItem";
	private string ICON_COST_TYPE						= "iconPriceType";
	private string ICON_BTN_BUY							= "btnPurchase";
	
	private int currentIndex;
	
	// interface
	private OTSprite triggerIcon; // purchase' btn
	
	// function component
	private uiItem_NumIcon6 actorPrice;
	
	public Boo.Lang.ICallable	cbFunc;
	
	/**
	 * set the data to the object
	 *
	 */ 
	public virtual void setData(int index, MarketDictData data)
	{
		// The index is appended to every object name, so index 2 finds BTN_BuyMarketItem2 and
		// TEXT_MarketItemName2. It is also the value passed back when the button is clicked.
		currentIndex			= index;
		
		// ----------------------
		// => background
		// ----------------------
		OTSprite currentBackground = OT.ObjectByName(OBJECT_NAME_ICON_BACKGROUND+currentIndex) as OTSprite;		
		// Resources.Load paths are relative to a Resources folder, here
		// UI/Market/backgroundMarketItem; a missing asset yields a null texture.
		currentBackground.image = Resources.Load(RES_MARKET_DIR+ICON_ITEM_BACKGROUND) as Texture;
		// position
		currentBackground.position		= new Vector2(currentBackground.position.x, 0);
		// Each assignment replaces one axis and keeps the other, so this pair leaves the
		// background at (0, 0).
		currentBackground.position		= new Vector2(0, currentBackground.position.y);
		// size		
		currentBackground.size			= new Vector2(418.5f, currentBackground.size.y);
		currentBackground.size			= new Vector2(currentBackground.size.x, 102.5f);
		currentBackground.depth			= 5;
		
		// ----------------------
		// => item - icon
		// ----------------------
		OTSprite currentItemIcon = OT.ObjectByName(OBJECT_NAME_ICON_IMAGE+currentIndex) as OTSprite;
		// The item texture file is named by the market id under Icon/.
		currentItemIcon.image = Resources.Load(RES_ITEM_DIR+data.marketId) as Texture;
		// position
		currentItemIcon.position		= new Vector2(-158, currentItemIcon.position.y);
		currentItemIcon.position		= new Vector2(currentItemIcon.position.x, 0);
		// size
		currentItemIcon.size			= new Vector2(currentItemIcon.size.x, 74);
		currentItemIcon.size			= new Vector2(74, currentItemIcon.size.y);
		currentItemIcon.depth			= 6;
		
		// ----------------------
		// => cost type - icon
		// ----------------------
		OTSprite currentCostTypeIcon = OT.ObjectByName(OBJECT_NAME_ICON_COST_TYPE+currentIndex) as OTSprite;
		// The price type is appended to the file name, so a price type of 1 loads
		// UI/Common/iconPriceType1.
		currentCostTypeIcon.image = Resources.Load(RES_COMMON_DIR+ICON_COST_TYPE+data.priceType) as Texture;
		// position
		currentCostTypeIcon.position		= new Vector2(135, currentCostTypeIcon.position.y);
		currentCostTypeIcon.position		= new Vector2(currentCostTypeIcon.position.x, 22);
		// size
		currentCostTypeIcon.size			= new Vector2(currentCostTypeIcon.size.x, 40);
		currentCostTypeIcon.size			= new Vector2(40, currentCostTypeIcon.size.y);
		currentCostTypeIcon.depth			= 4;
				
		
		// ----------------------
		// => btn -  purchase
		// ----------------------
		triggerIcon = OT.ObjectByName(OBJECT_NAME_BTN_BUY+currentIndex) as OTSprite;
		triggerIcon.image = Resources.Load(RES_MARKET_DIR+ICON_BTN_BUY) as Texture;
		// position
		triggerIcon.position		= new Vector2(170, triggerIcon.position.y);
		triggerIcon.position		= new Vector2(triggerIcon.position.x, -25);
		// size
		triggerIcon.size			= new Vector2(66.5f, triggerIcon.size.y);
		triggerIcon.size			= new Vector2(triggerIcon.size.x, 41);
		
		// depth
		triggerIcon.depth			= 4;
		
		// interactive
		triggerIcon.registerInput	= true;
		
		// ----------------------
		// => text - item's name / desc / owned
		// ----------------------
		TextMesh itemName = GameObject.Find(OBJECT_NAME_TEXT_ITEM_NAME+currentIndex).GetComponent(typeof(TextMesh)) as TextMesh;
		itemName.text = data.marketName;
		
		TextMesh itemDesc = GameObject.Find(OBJECT_NAME_TEXT_ITEM_DESCRIPTION+currentIndex).GetComponent(typeof(TextMesh)) as TextMesh;
		itemDesc.text = data.marketDesc;
		
		TextMesh itemOwned = GameObject.Find(OBJECT_NAME_TEXT_ITEM_OWNED+currentIndex).GetComponent(typeof(TextMesh)) as TextMesh;
		// These two item ids show an empty owned label; every other item shows its owned quantity
		// from DataStore in red.
		if(data.itemId == 50000 || data.itemId == 50200)
		{
			itemOwned.text = "";
		}
		else
		{
			itemOwned.color = Color.red;
			itemOwned.text = "擁有數量:"+DataStore.getOwnedQuantityByItemId(data.itemId);
		}
		
		// ----------------------
		// => Game object - UI item
		// ----------------------
		GameObject itemObj = GameObject.Find(OBJECT_NAME_UI_MARKET_PRICE+currentIndex);
		actorPrice = itemObj.GetComponent(typeof(uiItem_NumIcon6)) as uiItem_NumIcon6;
		// init receives the per-row price icon base name before setNumber draws the digits.
		actorPrice.init(OBJECT_NAME_ICON_MARKET_PRICE+currentIndex);
		// int.Parse throws if the price string is not a plain integer.
		actorPrice.setNumber(int.Parse(data.price), true);

	}
	
	// update
	public virtual void Update() 
	{
		if( OT.Clicked(triggerIcon) )
		{
			// The first argument is always 1 and the second is the row index given to setData.
			cbFunc.Call(new object[] { 1, currentIndex });
		}
	}
	
	public virtual void Main() {}
}
