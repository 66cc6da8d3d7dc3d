/*
 * Shows one cat in the album grid. setData picks the name, star and picture textures by whether
 * the cat is owned, and hideData makes all three sprites transparent for empty slots. Each frame,
 * Update forwards a tap on an owned cat's picture to the stored callback, passing the cat id.
 * Because isOwned starts false, Update never calls the callback until setData has stored an owned
 * cat.
 */
using UnityEngine;

public class uiItem_CatAlbumUnit : MonoBehaviour
{
	//----------
	//Private property
	private string RES_DIR_CAT_ALBUM							= "UI/Album/";
	private string RES_DIR_CAT									= "UI/AlbumCat/";
	private string RES_DIR_TEXT								= "UI/AlbumText/";
	
	/// <summary>
	/// Callback stored by setData; Update calls it with a one-element array holding the cat id.
	/// </summary>
	private Boo.Lang.ICallable cbFunc;
	
	//----------
	//UI Component public property
	public GameObject catName;
	public GameObject catStar;
	public GameObject catIcon;
	//----------
	//Local variable
	//Data source
	private CatDictData data;
	private bool isOwned;
	
	/// <summary>
	/// If either argument is null, it logs, returns false and leaves the stored state unchanged.
	/// Otherwise it stores them and loads textures from Resources keyed by cat id. For example,
	/// owned cat 11100 uses UI/AlbumText/11100_name and UI/AlbumCat/11100, while unowned it uses
	/// UI/AlbumCat/11100n.
	/// </summary>
	public virtual bool setData( Boo.Lang.ICallable cb, CatDictData catDictData, bool owned )
	{
		//ERROR return
		if( catDictData == null || cb == null )
		{
			Debug.Log( "[ERROR] uiItem_CatAlbumUnit setData FAIL" );
			return false;
		}
		
		cbFunc = cb;
		//Get Data
		data = catDictData;
		isOwned = owned;
		
		// Owned cats show their name, a star texture chosen by data.star, and the picture. Other
		// cats show a placeholder name, a transparent star and the picture with an n suffix.
		if( isOwned )
		{
			(catName.GetComponent( typeof(OTSprite) ) as OTSprite).alpha = 1;
			(catName.GetComponent( typeof(OTSprite) ) as OTSprite).image = (Texture)Resources.Load( RES_DIR_TEXT + data.catId + "_name" );
			(catStar.GetComponent( typeof(OTSprite) ) as OTSprite).alpha = 1;
			(catStar.GetComponent( typeof(OTSprite) ) as OTSprite).image = (Texture)Resources.Load( RES_DIR_CAT_ALBUM + "iconStar" + data.star );
			(catIcon.GetComponent( typeof(OTSprite) ) as OTSprite).alpha = 1;
			(catIcon.GetComponent( typeof(OTSprite) ) as OTSprite).image = (Texture)Resources.Load( RES_DIR_CAT + data.catId );
		}
		else
		{
			(catName.GetComponent( typeof(OTSprite) ) as OTSprite).alpha = 1;
			(catName.GetComponent( typeof(OTSprite) ) as OTSprite).image = (Texture)Resources.Load( RES_DIR_CAT_ALBUM + "iconCatAlbumTextNone" );
			(catStar.GetComponent( typeof(OTSprite) ) as OTSprite).alpha = 0;
			(catIcon.GetComponent( typeof(OTSprite) ) as OTSprite).alpha = 1;
			(catIcon.GetComponent( typeof(OTSprite) ) as OTSprite).image = (Texture)Resources.Load( RES_DIR_CAT + data.catId + "n" );
		}
		
		//Initial materials
		
		float tmpX, tmpY;
		// After the textures are set, the name sprite is fixed at 111×23 and the icon at 100×120.
		// Each axis is set on its own, keeping the other axis's current value.
		tmpX = 111;
		tmpY = (catName.GetComponent( typeof(OTSprite) ) as OTSprite).size.y;
		(catName.GetComponent( typeof(OTSprite) ) as OTSprite).size = new Vector2( tmpX, tmpY );
		tmpY = 23;
		tmpX = (catName.GetComponent( typeof(OTSprite) ) as OTSprite).size.x;
		(catName.GetComponent( typeof(OTSprite) ) as OTSprite).size = new Vector2( tmpX, tmpY );
		
		tmpX = 100;
		tmpY = (catIcon.GetComponent( typeof(OTSprite) ) as OTSprite).size.y;
		(catIcon.GetComponent( typeof(OTSprite) ) as OTSprite).size = new Vector2( tmpX, tmpY );
		tmpY = 120;
		tmpX = (catIcon.GetComponent( typeof(OTSprite) ) as OTSprite).size.x;
		(catIcon.GetComponent( typeof(OTSprite) ) as OTSprite).size = new Vector2( tmpX, tmpY );
		
		return true;
	}
	
	/// <summary>
	/// Only the alpha changes; the stored data, callback and isOwned stay as they were.
	/// </summary>
	public virtual void hideData()
	{
		(catName.GetComponent( typeof(OTSprite) ) as OTSprite).alpha = 0;
		(catStar.GetComponent( typeof(OTSprite) ) as OTSprite).alpha = 0;
		(catIcon.GetComponent( typeof(OTSprite) ) as OTSprite).alpha = 0;
	}
	
	public virtual void Update() 
	{
		// Taps on unowned cats are ignored because of the isOwned test.
		if( OT.Clicked( catIcon ) && isOwned )cbFunc.Call( new object[]{ data.catId } );
	}
}
