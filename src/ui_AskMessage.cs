/*
 * Drives a confirmation dialog. init looks up its buttons, icon and text, hides the icon and moves
 * the panel down by one base screen height. setText shows a message. For six exact known messages
 * it clears the text and shows a matching prebuilt image at a fixed size instead. Update reports
 * clicks to the owner through cbFunc as a two-int array.
 */
using System;

using UnityEngine;

[Serializable]
public class ui_AskMessage : MonoBehaviour
{
	private string RES_MSG_DIR;

	/// <summary>
	/// Called with {0, 0} for close or cancel and {3, 0} for accept; it is skipped while null.
	/// </summary>
	public Boo.Lang.ICallable cbFunc;

	public GameObject uiHandler;

	private OTSprite btnCloseAskMessage;

	private OTSprite btnAcceptAskMessage;

	private OTSprite btnCancelAskMessage;

	private TextMesh textAskMessage;

	private OTSprite iconAskMessage;

	public ui_AskMessage()
	{
		RES_MSG_DIR = "UI/SystemMessage/";
	}

	public virtual void init()
	{
		btnCloseAskMessage = OT.ObjectByName("BTN_CloseAskMessage") as OTSprite;
		btnAcceptAskMessage = OT.ObjectByName("BTN_AcceptAskMessage") as OTSprite;
		btnCancelAskMessage = OT.ObjectByName("BTN_CancelAskMessage") as OTSprite;
		iconAskMessage = OT.ObjectByName("ICON_AskMessage") as OTSprite;
		iconAskMessage.alpha = 0f;
		// The text is a child named TEXT_AskMessage found under uiHandler, not an object looked up
		// by name.
		textAskMessage = (TextMesh)uiHandler.transform.Find("TEXT_AskMessage").GetComponent(typeof(TextMesh));
		float y = uiHandler.transform.position.y - Constants.BASE_SCREEN_HEIGHT;
		Vector3 position = uiHandler.transform.position;
		position.y = y;
		uiHandler.transform.position = position;
	}

	/// <summary>
	/// Matching is exact string equality, line breaks included, so any other text is shown as plain
	/// TextMesh with the icon hidden again. For a match, width and height are set one after the
	/// other; for example, "SaveAndExit" ends up 283 by 80.
	/// </summary>
	public virtual void setText(string text)
	{
		bool matched = false;
		textAskMessage.text = text;
		iconAskMessage.alpha = 1f;
		if (text == "注意:\n如欲保留此佈置設定\n請點選儲存後退出")
		{
			textAskMessage.text = string.Empty;
			matched = true;
			iconAskMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "SaveAndExit");
			iconAskMessage.size = new Vector2(283, iconAskMessage.size.y);
			iconAskMessage.size = new Vector2(iconAskMessage.size.x, 80);
		}
		else if (text == "注意:\n刪除物件後需再重新購買才可使用")
		{
			textAskMessage.text = string.Empty;
			matched = true;
			iconAskMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "DeleteWarning");
			iconAskMessage.size = new Vector2(317, iconAskMessage.size.y);
			iconAskMessage.size = new Vector2(iconAskMessage.size.x, 80);
		}
		else if (text == "登出將會清除訊息和對戰紀錄\n請問確定嗎?")
		{
			textAskMessage.text = string.Empty;
			matched = true;
			iconAskMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "LogoutWarning");
			iconAskMessage.size = new Vector2(346, iconAskMessage.size.y);
			iconAskMessage.size = new Vector2(iconAskMessage.size.x, 80);
		}
		else if (text == "您確定要返回主畫面嗎?")
		{
			textAskMessage.text = string.Empty;
			matched = true;
			iconAskMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "ExitToHome");
			iconAskMessage.size = new Vector2(254, iconAskMessage.size.y);
			iconAskMessage.size = new Vector2(iconAskMessage.size.x, 40);
		}
		else if (text == "您確定要離開遊戲嗎?")
		{
			textAskMessage.text = string.Empty;
			matched = true;
			iconAskMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "AskExitGame");
			iconAskMessage.size = new Vector2(290, iconAskMessage.size.y);
			iconAskMessage.size = new Vector2(iconAskMessage.size.x, 40);
		}
		else if (text == "您確定要中斷探索嗎?")
		{
			textAskMessage.text = string.Empty;
			matched = true;
			iconAskMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "AskStopAdvantage");
			iconAskMessage.size = new Vector2(330, iconAskMessage.size.y);
			iconAskMessage.size = new Vector2(iconAskMessage.size.x, 82);
		}
		if (!matched)
		{
			iconAskMessage.alpha = 0f;
		}
	}

	public virtual void Update()
	{
		// Close and cancel send the same arguments, so the owner cannot tell them apart.
		if (OT.Clicked(btnCloseAskMessage) || OT.Clicked(btnCancelAskMessage))
		{
			if (cbFunc != null)
			{
				cbFunc.Call(new object[] { 0, 0 });
			}
		}
		if (OT.Clicked(btnAcceptAskMessage) && cbFunc != null)
		{
			cbFunc.Call(new object[] { 3, 0 });
		}
	}

	public virtual void Main()
	{
	}
}
