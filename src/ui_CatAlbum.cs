/*
 * Drives the cat album screen. init finds the buttons, number displays and four unit slots, shifts
 * the panel one screen width left and sizes the owned/total progress bar. setListData loads one
 * sheet's cat list, and setDataByPage fills the four slots for the current page. Update handles
 * the close, paging and sheet buttons, and reports to the owner through cbFunc with a two-element
 * array whose first value is 0 for close, 1 for a tapped cat plus its id, or 2 for the special
 * sheet. init must run before setListData, and setListData before paging, since each uses what the
 * previous one built.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ui_CatAlbum : MonoBehaviour
{
	// for UIButton use;
	private string RES_DIR_SHEET_FRUIT								= "UI/Album/btnSheetFruit";
	private string RES_DIR_SHEET_FRUIT_CAT							= "UI/Album/btnSheetFruitCat";
	private string RES_DIR_SHEET_DARK_CAT							= "UI/Album/btnSheetDarkCat";
	private string RES_DIR_SHEET_NORMAL_CAT						= "UI/Album/btnSheetNormal";
	private string RES_DIR_SHEET_SPECIAL							= "UI/Album/btnSheetSpecial";
	
	
	//----------
	//Local Components
	public Boo.Lang.ICallable cbFunc;
	public GameObject uiHandler;
	
	private OTSprite btnClose;
	private OTSprite iconAlbumProgressBar;
	
	public GameObject uiAlbumProgressCurrent;
	private uiItem_NumIcon2 actorAlbumProgressCurrent;
	public GameObject uiAlbumProgressTotal;
	private uiItem_NumIcon2 actorAlbumProgressTotal;
	
	private OTSprite btnPrevPage;
	private OTSprite btnNextPage;
	
	public GameObject uiCurrentPage;
	private uiItem_NumIcon2 actorCurrentPage;
	public GameObject uiTotalPage;
	private uiItem_NumIcon2 actorTotalPage;
	
	private OTSprite btnSheetFruit;
	private OTSprite btnSheetFruitCat;
	private OTSprite btnSheetDarkCat;
	private OTSprite btnSheetNormalCat;
	private OTSprite btnSheetSpecial;
	
	/// <summary>
	/// Four slot objects named UI_CatAlbumUnit0 to UI_CatAlbumUnit3, reused for every page.
	/// </summary>
	private List<GameObject> albumUnitPool;
	
	//----------
	//Local variable
	private List<CatDictData> dataList;
	/// <summary>
	/// Zero-based page index; the page display shows it plus one.
	/// </summary>
	private int currentPage = 0;
	private int totalPage = 0;
	
	//----------
	//Local Initial method
	public virtual void init()
	{
		btnClose												= OT.ObjectByName("BTN_CloseCatAlbum") as OTSprite;
		iconAlbumProgressBar									= OT.ObjectByName("ICON_CatAlbumProgressBar") as OTSprite;

		actorAlbumProgressCurrent = uiAlbumProgressCurrent.GetComponent( typeof(uiItem_NumIcon2) ) as uiItem_NumIcon2;
		actorAlbumProgressCurrent.init("ICON_CatAlbumProgressCurrent");
		actorAlbumProgressTotal = uiAlbumProgressTotal.GetComponent( typeof(uiItem_NumIcon2) ) as uiItem_NumIcon2;
		actorAlbumProgressTotal.init("ICON_CatAlbumProgressTotal");
		
		btnPrevPage												= OT.ObjectByName("BTN_CatAlbumPrevPage") as OTSprite;
		btnNextPage												= OT.ObjectByName("BTN_CatAlbumNextPage") as OTSprite;
		actorCurrentPage = uiCurrentPage.GetComponent( typeof(uiItem_NumIcon2) ) as uiItem_NumIcon2;
		actorCurrentPage.init("ICON_CatAlbumPageCurrent");
		actorTotalPage = uiTotalPage.GetComponent( typeof(uiItem_NumIcon2) ) as uiItem_NumIcon2;
		actorTotalPage.init("ICON_CatAlbumPageTotal");
		
		btnSheetFruit											= OT.ObjectByName("BTN_CatAlbumSheetFruit") as OTSprite;
		btnSheetFruitCat										= OT.ObjectByName("BTN_CatAlbumSheetFruitCat") as OTSprite;
		btnSheetDarkCat											= OT.ObjectByName("BTN_CatAlbumSheetDarkCat") as OTSprite;
		btnSheetNormalCat										= OT.ObjectByName("BTN_CatAlbumSheetNormalCat") as OTSprite;
		btnSheetSpecial											= OT.ObjectByName("BTN_CatAlbumSheetSpecial") as OTSprite;
		
		GameObject tmp;
		albumUnitPool = new List<GameObject>();
		// If any slot is missing or has no uiItem_CatAlbumUnit, init stops here. The panel
		// position, fruit tab image and progress displays are then never set.
		for( int i = 0; i < 4; ++i )
		{
			tmp = GameObject.Find("UI_CatAlbumUnit" + i );
			if( tmp == null || ( tmp.GetComponent( typeof(uiItem_CatAlbumUnit) ) as uiItem_CatAlbumUnit ) == null )
			{
				Debug.Log( "[ERROR] ui_CatAlbum init ERROR" );
				return;
			}
			else albumUnitPool.Add( tmp );
		}
		
		Vector3 tmpPosition = uiHandler.transform.position;
		// Moves the panel one base screen width to the left of where it was placed.
		tmpPosition.x = uiHandler.transform.position.x - Constants.BASE_SCREEN_WIDTH;
		uiHandler.transform.position = tmpPosition;
		
		// The fruit tab starts with its pressed image, matching what setSheetButtonImage gives the
		// fruit type.
		btnSheetFruit.image										= (Texture)Resources.Load( RES_DIR_SHEET_FRUIT + "_Down" );
		
		actorCurrentPage.setRes( "UI/Album/page" );
		actorTotalPage.setRes( "UI/Album/page" );
		
		// The counts are held as floats so the division below yields a fraction rather than
		// integer zero.
		float ownedNumber = DataStore.userCollectCatData.userCollectCatDataList.Count;
		
		actorAlbumProgressCurrent.setRes( "UI/Album/progress" );
		actorAlbumProgressCurrent.setNumber( (int)ownedNumber, true );
		
		float albumNumber = DataStore.collectCatListData.length;
		
		actorAlbumProgressTotal.setRes( "UI/Album/progress" );
		actorAlbumProgressTotal.setNumber( (int)albumNumber, true );
		
		
		// The bar width is 233 times the owned fraction; for example, 30 owned of 120 gives 0.25
		// and a width of 58.25. If the album length is zero, float division gives infinity or NaN
		// instead of throwing.
		float progress = ownedNumber / albumNumber;
		Vector2 tmpSize = this.iconAlbumProgressBar.size;
		tmpSize.x = 233 * progress;
		this.iconAlbumProgressBar.size = tmpSize;
	}
	
	//----------
	//Get data list when page load finish
	public virtual void setListData( int type )
	{
		//reload data
		dataList					= new List<CatDictData>();
		dataList					= DataStore.getCatAlbumList( type );
		currentPage					= 0;
		// This is the ceiling of count over four. 9 cats give 3 pages and 8 give 2. With 0 cats
		// there are 0 pages, while the display still shows page 1.
		totalPage					= (dataList.Count / 4) + 1;
		if( dataList.Count % 4 == 0 ) totalPage--;
		
		actorCurrentPage.setNumber( (currentPage+1), true );
		actorTotalPage.setNumber( totalPage, true );
		
		setDataByPage();
	}

	private void setDataByPage()
	{
		int tmpIndex;
		for( int i = 0; i < 4; ++i )
		{
			// Slot i shows list entry currentPage*4+i, so the second page's last slot shows entry
			// 7. Slots past the end of the list are hidden.
			tmpIndex = ( currentPage * 4 ) + i;
			if( tmpIndex < dataList.Count )
			{
				// Owned state comes from DataStore.checkCatAlbumHasCatId, and only owned units
				// respond to taps.
				if( DataStore.checkCatAlbumHasCatId( dataList[tmpIndex].catId ) )
				{
					(albumUnitPool[i].GetComponent( typeof(uiItem_CatAlbumUnit) ) as uiItem_CatAlbumUnit).setData( new CatAlbumUnitCallback( onCatAlbumUnitResponse ), dataList[tmpIndex], true );
				}
				else
				{
					(albumUnitPool[i].GetComponent( typeof(uiItem_CatAlbumUnit) ) as uiItem_CatAlbumUnit).setData( new CatAlbumUnitCallback( onCatAlbumUnitResponse ), dataList[tmpIndex], false );
				}
			}
			else
			{
				(albumUnitPool[i].GetComponent( typeof(uiItem_CatAlbumUnit) ) as uiItem_CatAlbumUnit).hideData();
			}
		}
		
		actorCurrentPage.setNumber( (currentPage+1), true );
	}
	
	/// <summary>
	/// Each unit reaches this through a CatAlbumUnitCallback, and the tapped id goes to the owner
	/// under code 1.
	/// </summary>
	private void onCatAlbumUnitResponse( int id )
	{
		if( cbFunc != null )	cbFunc.Call( new object[]{ 1, id } );
	}
	
	/// <summary>
	/// Resets all five tab images to normal, then gives the chosen tab its _Down texture. The
	/// special tab never receives a pressed image here.
	/// </summary>
	private void setSheetButtonImage( int type )
	{
		btnSheetFruit.image											= (Texture)Resources.Load( RES_DIR_SHEET_FRUIT );
		btnSheetFruitCat.image										= (Texture)Resources.Load( RES_DIR_SHEET_FRUIT_CAT );
		btnSheetDarkCat.image										= (Texture)Resources.Load( RES_DIR_SHEET_DARK_CAT );
		btnSheetNormalCat.image										= (Texture)Resources.Load( RES_DIR_SHEET_NORMAL_CAT );
		btnSheetSpecial.image										= (Texture)Resources.Load( RES_DIR_SHEET_SPECIAL );
		
		if( type == Constants.CAT_ALBUM_LIST_TYPE_FRUIT )
		{
			btnSheetFruit.image										= (Texture)Resources.Load( RES_DIR_SHEET_FRUIT + "_Down" );
		}
		else if( type == Constants.CAT_ALBUM_LIST_TYPE_FRUIT_CAT )
		{
			btnSheetFruitCat.image									= (Texture)Resources.Load( RES_DIR_SHEET_FRUIT_CAT + "_Down" );
		}
		else if( type == Constants.CAT_ALBUM_LIST_TYPE_DARK_CAT )
		{
			btnSheetDarkCat.image									= (Texture)Resources.Load( RES_DIR_SHEET_DARK_CAT + "_Down" );
		}
		else if( type == Constants.CAT_ALBUM_LIST_TYPE_NORMAL_CAT )
		{
			btnSheetNormalCat.image									= (Texture)Resources.Load( RES_DIR_SHEET_NORMAL_CAT + "_Down" );
		}
	}
	
	public virtual void Update()
	{
		//Button responses
		//1.Close
		//2.Prev/Next page
		//3.Sheet tab
		if( OT.Clicked( btnClose ) )
		{
			if( cbFunc != null )	cbFunc.Call( new object[]{ 0, 0 } );
		}
		
		// The early returns in both paging checks leave Update, so no later button is checked in
		// that frame.
		if( OT.Clicked( btnPrevPage ) )
		{
			//We are on first page.
			if( currentPage == 0 )	return;
			
			//We need to show prev page
			currentPage--;
			setDataByPage();
		}
		
		if( OT.Clicked( btnNextPage ) )
		{
			//There is no more page.
			if( (currentPage + 1) >= totalPage )	return;
			
			//We need to show next page
			currentPage++;
			setDataByPage();
		}
		
		// Each sheet tab updates the tab images first, then reloads the list, which resets to the
		// first page.
		if( OT.Clicked( btnSheetFruit ) )
		{
			setSheetButtonImage( Constants.CAT_ALBUM_LIST_TYPE_FRUIT );
			setListData( Constants.CAT_ALBUM_LIST_TYPE_FRUIT );
		}
		
		if( OT.Clicked( btnSheetFruitCat ) )
		{
			setSheetButtonImage( Constants.CAT_ALBUM_LIST_TYPE_FRUIT_CAT );
			setListData( Constants.CAT_ALBUM_LIST_TYPE_FRUIT_CAT );
		}

		if( OT.Clicked( btnSheetDarkCat ) )
		{
			setSheetButtonImage( Constants.CAT_ALBUM_LIST_TYPE_DARK_CAT );
			setListData( Constants.CAT_ALBUM_LIST_TYPE_DARK_CAT );
		}
		
		if( OT.Clicked( btnSheetNormalCat ) )
		{
			setSheetButtonImage( Constants.CAT_ALBUM_LIST_TYPE_NORMAL_CAT );
			setListData( Constants.CAT_ALBUM_LIST_TYPE_NORMAL_CAT );
		}
		
		if( OT.Clicked( btnSheetSpecial ) )
		{
			// The special sheet is not listed here; the owner is told with code 2 instead.
			if( cbFunc != null )	cbFunc.Call( new object[]{ 2, 0 } );
		}
	}
	
	/// <summary>
	/// Adapts an Action&lt;int&gt; to Boo.Lang.ICallable so a uiItem_CatAlbumUnit can call back
	/// into this screen.
	/// </summary>
	private class CatAlbumUnitCallback : Boo.Lang.ICallable
	{
		private Action<int> handler;
		
		public CatAlbumUnitCallback( Action<int> handler )
		{
			this.handler = handler;
		}
		
		public object Call( object[] args )
		{
			// The first argument must be a boxed int, which is how uiItem_CatAlbumUnit passes the
			// cat id; any other type throws on the cast.
			handler( (int)args[0] );
			return null;
		}
	}
}
