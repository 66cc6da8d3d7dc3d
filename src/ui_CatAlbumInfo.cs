/*
 * Shows the detail dialog for one cat in the album. init looks up the dialog's sprites by name and
 * moves the container one screen width to the left. setData fetches the cat's record by id and
 * loads each image from a Resources path built from the record's fields. Update reports a close
 * click through cbFunc. init must run before setData or Update, because the sprite fields stay
 * unassigned until then.
 */
using UnityEngine;
using Boo.Lang;

using System;

[System.Serializable]
public class ui_CatAlbumInfo : MonoBehaviour {
	
	public ICallable cbFunc;
	public GameObject uiHandler;							// the dialog's container obj
	
	/// <summary>
	/// These are resource folder prefixes that setData extends with the cat id or a field value, so
	/// catId 5 loads its description from UI/AlbumText/5_desc.
	/// </summary>
	private string RES_DIR_ALBUM_INFO = "UI/AlbumInfo/";
	private string RES_DIR_CAT = "UI/AlbumCat/";
	private string RES_DIR_TEXT = "UI/AlbumText/";
	
	// UI element
	private OTSprite btnClose;
	private OTSprite iconCat;
	private OTSprite iconCatName;
	private OTSprite iconCatStar;
	private OTSprite iconCatWeather;
	private OTSprite iconCatConstellation;
	private OTSprite iconCatTitle;
	private OTSprite iconCatDesc;
	private OTSprite iconCatSkill;
	private OTSprite iconCatSkillText;
	
	private CatDictData data;
	
	//==============================
	// extend MonoBehaviour methods
	//==============================
	
	public virtual void init() {
		// get UI object
		btnClose = OT.ObjectByName("BTN_CloseCatAlbumInfo") as OTSprite;
		iconCat = OT.ObjectByName("ICON_CatAlbumInfoCat") as OTSprite;
		iconCatName = OT.ObjectByName("ICON_CatAlbumInfoCatName") as OTSprite;
		iconCatStar = OT.ObjectByName("ICON_CatAlbumInfoCatStar") as OTSprite;
		iconCatWeather = OT.ObjectByName("ICON_CatAlbumInfoCatWeather") as OTSprite;
		iconCatConstellation = OT.ObjectByName("ICON_CatAlbumInfoCatConstellation") as OTSprite;
		iconCatTitle = OT.ObjectByName("ICON_CatAlbumInfoCatTitle") as OTSprite;
		iconCatDesc = OT.ObjectByName("ICON_CatAlbumInfoCatDescText") as OTSprite;
		iconCatSkill = OT.ObjectByName("ICON_CatAlbumInfoCatSkillText") as OTSprite;
		iconCatSkillText = OT.ObjectByName("ICON_CatAlbumInfoCatSkill") as OTSprite;
		
		// disable camera
		Vector3 pos3 = uiHandler.transform.position;
		pos3.x = uiHandler.transform.position.x-Constants.BASE_SCREEN_WIDTH;	// NOTICE : push the handler out the camera frame
		uiHandler.transform.position = pos3;
	}
	
	public virtual void setData(int id) {

		data = DataStore.getCatDataByID(id);
		
		// When the record is missing, the sprites keep whatever images an earlier call loaded.
		if (data == null) {
			Debug.Log ("[ERROR] ui_CatAlbumInfo setData FAIL");
			return;
		}
		
		iconCat.image = Resources.Load(RES_DIR_CAT+data.catId.ToString()) as Texture;
		// The cat picture is set to 200 by 240 whatever the loaded texture's own dimensions are.
		Vector2 catSize = iconCat.size;
		catSize.x = 200;
		catSize.y = 240;
		iconCat.size = catSize;
		
		iconCatName.image = Resources.Load(RES_DIR_TEXT+data.catId.ToString()+"_infoName") as Texture;
		iconCatDesc.image = Resources.Load(RES_DIR_TEXT+data.catId.ToString()+"_desc") as Texture;
		
		// The skill sprites are hidden through alpha rather than deactivated, and while hidden no
		// skill image is loaded, so the previously assigned one stays.
		if (data.skill == 0) {// no skill
			iconCatSkill.alpha = 0;
			iconCatSkillText.alpha = 0;
		}else{// has skill
			iconCatSkill.alpha = 1;
			iconCatSkillText.alpha = 1;
			iconCatSkill.image = Resources.Load(RES_DIR_TEXT+data.catId.ToString()+"_skill") as Texture;
		}
		
		iconCatTitle.image = Resources.Load(RES_DIR_TEXT+data.catId.ToString()+"_title") as Texture;
		
		// Star, weather and constellation values pick a shared icon by suffix, e.g. star 3 loads
		// UI/AlbumInfo/iconStar3.
		iconCatStar.image = Resources.Load(RES_DIR_ALBUM_INFO+"iconStar"+data.star.ToString()) as Texture;
		iconCatWeather.image = Resources.Load(RES_DIR_ALBUM_INFO+"iconWeather"+data.weather.ToString()) as Texture;
		iconCatConstellation.image = Resources.Load(RES_DIR_ALBUM_INFO+"constellation"+data.constellation.ToString()) as Texture;
		
	}
	
	public virtual void Update () {

		if (OT.Clicked(btnClose)) {
			if (cbFunc != null) cbFunc.Call(new object[]{0});			// 0 : close button hitted
		}
		
	}
}
