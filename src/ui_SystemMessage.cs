/*
 * Runs a message box that shows either plain text or, for a fixed set of known message strings, an
 * image loaded from Resources, and reports taps on it to a callback. init must run first: it finds
 * the background sprites, the glow animation, the icon and the text mesh, and fills the private
 * fields that setText, showNormal, showSpecial and Update all use. setText picks the content and
 * calls showNormal or showSpecial, which switch between the plain background and the playing glow
 * by alpha. Update polls both backgrounds for clicks each frame and passes them on to cbFunc.
 */
using UnityEngine;
using System;
using Boo.Lang;

// 訊息方塊
[Serializable]
public class ui_SystemMessage : MonoBehaviour
{
	#region var define
	//處理視窗位置
	public GameObject uiHandler;
	
	/// <summary>
	/// Prefix for every icon texture path, so each matched message loads from this folder plus its
	/// own asset name.
	/// </summary>
	private string RES_MSG_DIR = "UI/SystemMessage/";
	
	/// <summary>
	/// Only one of these two backgrounds is visible at a time; showNormal and showSpecial swap
	/// their alpha values.
	/// </summary>
	private OTSprite background;
	private OTAnimatingSprite backgroundGlow;
	
	private TextMesh textSystemMessage; // 一般訊息的 TextMesh
	private OTSprite iconSystemMessage;
	
	/// <summary>
	/// Called with the arguments 0 and 0 when either background is clicked; if it is null, clicks
	/// are ignored.
	/// </summary>
	public ICallable cbFunc;
	#endregion
	
	#region CSharp function
	// 初始化
	public virtual void init()
	{
		// Objects are looked up by scene name, so renaming them in the scene leaves these fields
		// null and the later calls fail.
		background = OT.ObjectByName("Background_SystemMessage") as OTSprite;
		// Turning on input for both backgrounds lets Update detect clicks on them through
		// OT.Clicked.
		background.registerInput = true;
		
		backgroundGlow = OT.ObjectByName("ANI_MessageGlow") as OTAnimatingSprite;
		backgroundGlow.registerInput = true;
		
		iconSystemMessage = OT.ObjectByName("ICON_SystemMessage") as OTSprite;
		
		// The text mesh is found as a direct child of uiHandler rather than by global name.
		textSystemMessage = (TextMesh)uiHandler.transform.Find("TEXT_SystemMessage").GetComponent(typeof(TextMesh));
		
		// The glow stays stopped until showSpecial plays it. After this, uiHandler is lowered by
		// BASE_SCREEN_HEIGHT, so a y of 0 becomes minus that height, and each further call to init
		// lowers it again.
		backgroundGlow.Stop();
		
		
		//位置
		uiHandler.transform.position = new Vector3(uiHandler.transform.position.x, uiHandler.transform.position.y - Constants.BASE_SCREEN_HEIGHT, uiHandler.transform.position.z);
		
	}
	
	// 設定訊息方塊文字
	public virtual void setText(string text)
	{
		// Set to true only when the text matches one of the known messages. It decides whether the
		// icon stays visible.
		bool isOk = false;
		
		// Text and icon are set as if the message were plain; a matching branch then clears the
		// text and shows an image in its place.
		textSystemMessage.text = text;
		iconSystemMessage.alpha = 1;
		
		// Matching is exact, so any extra space or a different line break falls through to plain
		// text.
		if(text == "能量不足")
		{
			textSystemMessage.text = string.Empty;
			showNormal();
			
			isOk = true;
			iconSystemMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "NoEnoughEnergy");
			// Width and height are set in two steps, each keeping the other axis; here the icon
			// ends up 156 by 40.
			iconSystemMessage.size = new Vector2(156, iconSystemMessage.size.y);
			iconSystemMessage.size = new Vector2(iconSystemMessage.size.x, 40);
		}
		else if(text == "快去賺些喵幣吧")
		{
			textSystemMessage.text = string.Empty;
			showNormal();
			
			isOk = true;
			iconSystemMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "NoEnoughGold");
			iconSystemMessage.size = new Vector2(156, iconSystemMessage.size.y);
			iconSystemMessage.size = new Vector2(iconSystemMessage.size.x, 40);
		}
		else if(text == "晚點再來補水吧")
		{
			textSystemMessage.text = string.Empty;
			showNormal();
			
			isOk = true;
			iconSystemMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "NoNeedToAddWater");
			iconSystemMessage.size = new Vector2(212, iconSystemMessage.size.y);
			iconSystemMessage.size = new Vector2(iconSystemMessage.size.x, 40);
		}
		else if(text == "晚點再來補食物吧")
		{
			textSystemMessage.text = string.Empty;
			showNormal();
			
			isOk = true;
			iconSystemMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "NoNeedToAddFood");
			iconSystemMessage.size = new Vector2(250, iconSystemMessage.size.y);
			iconSystemMessage.size = new Vector2(iconSystemMessage.size.x, 40);
		}
		else if(text == "此功能需與Facebook連結")
		{
			textSystemMessage.text = string.Empty;
			showNormal();
			
			isOk = true;
			iconSystemMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "NeedFacebook");
			iconSystemMessage.size = new Vector2(249, iconSystemMessage.size.y);
			iconSystemMessage.size = new Vector2(iconSystemMessage.size.x, 40);
		}
		else if(text == "已儲存於相簿中")
		{
			textSystemMessage.text = string.Empty;
			showNormal();
			
			isOk = true;
			iconSystemMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "Camera");
			iconSystemMessage.size = new Vector2(342, iconSystemMessage.size.y);
			iconSystemMessage.size = new Vector2(iconSystemMessage.size.x, 40);
		}
		else if(text == "刪除成功")
		{
			textSystemMessage.text = string.Empty;
			showNormal();
			
			isOk = true;
			iconSystemMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "DeleteSuccess");
			iconSystemMessage.size = new Vector2(156, iconSystemMessage.size.y);
			iconSystemMessage.size = new Vector2(iconSystemMessage.size.x, 40);
		}
		else if(text == "進化失敗")
		{
			textSystemMessage.text = string.Empty;
			showNormal();
			
			isOk = true;
			iconSystemMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "EnvoluFail");
			iconSystemMessage.size = new Vector2(156, iconSystemMessage.size.y);
			iconSystemMessage.size = new Vector2(iconSystemMessage.size.x, 40);
		}
		else if(text == "購買失敗")
		{ 
			textSystemMessage.text = string.Empty;
			showNormal();
			
			isOk = true;
			iconSystemMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "PurchaseFail");
			iconSystemMessage.size = new Vector2(156, iconSystemMessage.size.y);
			iconSystemMessage.size = new Vector2(iconSystemMessage.size.x, 40);
		}
		else if(text == "進化後兩小時內\n不可再進化")
		{
			textSystemMessage.text = string.Empty;
			showNormal();
			
			isOk = true;
			iconSystemMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "NeedTimeToEvolu");
			iconSystemMessage.size = new Vector2(318.5f, iconSystemMessage.size.y);
			iconSystemMessage.size = new Vector2(iconSystemMessage.size.x, 40);
		}
		else if(text == "一天只能對好友發動一次挑戰")
		{
			textSystemMessage.text = string.Empty;
			showNormal();
			
			isOk = true;
			iconSystemMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "NeedTimeToBattle");
			iconSystemMessage.size = new Vector2(284, iconSystemMessage.size.y);
			// This longer message uses an icon 82 high instead of the usual 40.
			iconSystemMessage.size = new Vector2(iconSystemMessage.size.x, 82);
		}
		else if(text == "異常錯誤")
		{ 
			textSystemMessage.text = string.Empty;
			showNormal();
			
			isOk = true;
			// Reuses the same texture as the purchase failure message.
			iconSystemMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "PurchaseFail");
			iconSystemMessage.size = new Vector2(156, iconSystemMessage.size.y);
			iconSystemMessage.size = new Vector2(iconSystemMessage.size.x, 40);
		}
		else if(text == "更名成功")
		{
			textSystemMessage.text = string.Empty;
			showNormal();
			
			isOk = true;
			iconSystemMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "ChangeNameSuccess");
			iconSystemMessage.size = new Vector2(152, iconSystemMessage.size.y);
			iconSystemMessage.size = new Vector2(iconSystemMessage.size.x, 40);
		}
		else if(text == "不可販賣探索中的貓")
		{
			textSystemMessage.text = string.Empty;
			showNormal();
			
			isOk = true;
			iconSystemMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "CantSellAdvCat");
			iconSystemMessage.size = new Vector2(309, iconSystemMessage.size.y);
			iconSystemMessage.size = new Vector2(iconSystemMessage.size.x, 40);
		}
		else if(text == "進化後六小時內\n不可再進化")
		{
			textSystemMessage.text = string.Empty;
			showNormal();
			
			isOk = true;
			iconSystemMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "NeedTimeToEvolu2");
			iconSystemMessage.size = new Vector2(320, iconSystemMessage.size.y);
			iconSystemMessage.size = new Vector2(iconSystemMessage.size.x, 40);
		}
		else if(text == "已擁有此背景")
		{
			textSystemMessage.text = string.Empty;
			showNormal();
			
			isOk = true;
			iconSystemMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "AlreadyOwnBackground");
			iconSystemMessage.size = new Vector2(210, iconSystemMessage.size.y);
			iconSystemMessage.size = new Vector2(iconSystemMessage.size.x, 40);
		}
		else if(text == "購買成功")
		{ 
			textSystemMessage.text = string.Empty;
			// This and the next three success messages use the glowing background instead of the
			// plain one.
			showSpecial();
			
			isOk = true;
			iconSystemMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "PurchaseSuccess");
			iconSystemMessage.size = new Vector2(156, iconSystemMessage.size.y);
			iconSystemMessage.size = new Vector2(iconSystemMessage.size.x, 40);
		}
		else if(text == "兌換成功")
		{ 
			textSystemMessage.text = string.Empty;
			showSpecial();
			
			isOk = true;
			iconSystemMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "RadeonSuccess");
			iconSystemMessage.size = new Vector2(156, iconSystemMessage.size.y);
			iconSystemMessage.size = new Vector2(iconSystemMessage.size.x, 40);
		}
		else if(text == "分享成功")
		{
			textSystemMessage.text = string.Empty;
			showSpecial();
			
			isOk = true;
			iconSystemMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "ShareSuccess");
			iconSystemMessage.size = new Vector2(156, iconSystemMessage.size.y);
			iconSystemMessage.size = new Vector2(iconSystemMessage.size.x, 40);
		}
		else if(text == "接收成功")
		{
			textSystemMessage.text = string.Empty;
			showSpecial();
			
			isOk = true;
			iconSystemMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "ReceiveSuccess");
			iconSystemMessage.size = new Vector2(156, iconSystemMessage.size.y);
			iconSystemMessage.size = new Vector2(iconSystemMessage.size.x, 40);
		}
		
		// Unknown text is shown as typed, with the icon hidden and the plain background.
		if(!isOk){
			iconSystemMessage.alpha = 0;
			showNormal();
		}
	} // setText
	#endregion
	
	#region function
	
	/// <summary>
	/// Hides and stops the glow, then shows the static background.
	/// </summary>
	private void showNormal()
	{
		backgroundGlow.alpha = 0;
		backgroundGlow.Stop();
		background.alpha = 1;
	}
	
	/// <summary>
	/// Shows and plays the glow animation and hides the static background.
	/// </summary>
	private void showSpecial()
	{
		backgroundGlow.alpha = 1;
		backgroundGlow.Play();
		background.alpha = 0;
	}
	
	#endregion
	
	#region update function
	// Update
	public virtual void Update(){
		// Both backgrounds are checked because either one may be the visible one.
		if (OT.Clicked(background) || OT.Clicked(backgroundGlow)) {
			if(cbFunc != null)
				cbFunc.Call(new object[]{ 0,0 });
		}
	} // Update	
	
	// Main
	public virtual void Main(){
	} // Main
	#endregion
} // ui_SystemMessage
