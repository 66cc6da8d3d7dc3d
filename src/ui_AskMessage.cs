using System;

using Boo.Lang.Runtime;

using UnityEngine;

/// <summary>
/// Confirmation dialog. Some known messages are shown as a preset image in place of the text.
/// </summary>
[Serializable]
public class ui_AskMessage : MonoBehaviour
{
	private string RES_MSG_DIR;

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
		// The image stays hidden until setText matches one of the preset messages.
		iconAskMessage.alpha = 0f;
		// TEXT_AskMessage is looked up under uiHandler, while the sprites are looked up by global
		// name.
		textAskMessage = (TextMesh)((Component)uiHandler.transform.Find("TEXT_AskMessage")).GetComponent(typeof(TextMesh));
		// Same shift as the result screen: each init call moves the panel down one screen height.
		float y = uiHandler.transform.position.y - Constants.BASE_SCREEN_HEIGHT;
		Vector3 position = uiHandler.transform.position;
		float result3 = position.y = y;
		Vector3 vector3 = uiHandler.transform.position = position;
	}

	public virtual void setText(string text)
	{
		bool flag = false;
		textAskMessage.text = text;
		iconAskMessage.alpha = 1f;
		string text2 = text;
		// Only an exact match, including line breaks and punctuation, uses an image; any other
		// text is shown as plain text.
		if (text2 == "注意:\n如欲保留此佈置設定\n請點選儲存後退出")
		{
			// The text is cleared so that it does not draw over the image that says the same
			// thing.
			textAskMessage.text = string.Empty;
			flag = true;
			iconAskMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "SaveAndExit");
			// Each preset image gets its own width and height; the sizes are set here, not taken
			// from the texture.
			int num = 283;
			OTObject oTObject = iconAskMessage;
			Vector2 size = ((OTObject)iconAskMessage).size;
			float result = size.x = num;
			Vector2 vector = oTObject.size = size;
			int num2 = 80;
			OTObject oTObject2 = iconAskMessage;
			size = ((OTObject)iconAskMessage).size;
			float result2 = size.y = num2;
			oTObject2.size = size;
		}
		else if (text2 == "注意:\n刪除物件後需再重新購買才可使用")
		{
			textAskMessage.text = string.Empty;
			flag = true;
			iconAskMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "DeleteWarning");
			int num3 = 317;
			OTObject oTObject3 = iconAskMessage;
			Vector2 size = ((OTObject)iconAskMessage).size;
			float result3 = size.x = num3;
			Vector2 vector2 = oTObject3.size = size;
			int num4 = 80;
			OTObject oTObject4 = iconAskMessage;
			size = ((OTObject)iconAskMessage).size;
			float result4 = size.y = num4;
			oTObject4.size = size;
		}
		else if (text2 == "登出將會清除訊息和對戰紀錄\n請問確定嗎?")
		{
			textAskMessage.text = string.Empty;
			flag = true;
			iconAskMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "LogoutWarning");
			int num5 = 346;
			OTObject oTObject5 = iconAskMessage;
			Vector2 size = ((OTObject)iconAskMessage).size;
			float result5 = size.x = num5;
			Vector2 vector3 = oTObject5.size = size;
			int num6 = 80;
			OTObject oTObject6 = iconAskMessage;
			size = ((OTObject)iconAskMessage).size;
			float result6 = size.y = num6;
			oTObject6.size = size;
		}
		else if (text2 == "您確定要返回主畫面嗎?")
		{
			textAskMessage.text = string.Empty;
			flag = true;
			iconAskMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "ExitToHome");
			int num7 = 254;
			OTObject oTObject7 = iconAskMessage;
			Vector2 size = ((OTObject)iconAskMessage).size;
			float result7 = size.x = num7;
			Vector2 vector4 = oTObject7.size = size;
			int num8 = 40;
			OTObject oTObject8 = iconAskMessage;
			size = ((OTObject)iconAskMessage).size;
			float result8 = size.y = num8;
			oTObject8.size = size;
		}
		else if (text2 == "您確定要離開遊戲嗎?")
		{
			textAskMessage.text = string.Empty;
			flag = true;
			iconAskMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "AskExitGame");
			int num9 = 290;
			OTObject oTObject9 = iconAskMessage;
			Vector2 size = ((OTObject)iconAskMessage).size;
			float result9 = size.x = num9;
			Vector2 vector5 = oTObject9.size = size;
			int num10 = 40;
			OTObject oTObject10 = iconAskMessage;
			size = ((OTObject)iconAskMessage).size;
			float result10 = size.y = num10;
			oTObject10.size = size;
		}
		else if (text2 == "您確定要中斷探索嗎?")
		{
			textAskMessage.text = string.Empty;
			flag = true;
			iconAskMessage.image = (Texture)Resources.Load(RES_MSG_DIR + "AskStopAdvantage");
			int num11 = 330;
			OTObject oTObject11 = iconAskMessage;
			Vector2 size = ((OTObject)iconAskMessage).size;
			float result11 = size.x = num11;
			Vector2 vector6 = oTObject11.size = size;
			int num12 = 82;
			OTObject oTObject12 = iconAskMessage;
			size = ((OTObject)iconAskMessage).size;
			float result12 = size.y = num12;
			oTObject12.size = size;
		}
		// No preset matched, so the image set by an earlier call is hidden, not left over the new
		// text.
		if (!flag)
		{
			iconAskMessage.alpha = 0f;
		}
	}

	public virtual void Update()
	{
		// Close and cancel both call back with (0, 0), so the callback cannot tell them apart.
		if (OT.Clicked(btnCloseAskMessage) || OT.Clicked(btnCancelAskMessage))
		{
			if (!RuntimeServices.EqualityOperator(cbFunc, null))
			{
				Boo.Lang.ICallable callable = cbFunc;
				object[] args = new object[2] { 0, 0 };
				callable.Call(args);
			}
		}
		if (OT.Clicked(btnAcceptAskMessage) && !RuntimeServices.EqualityOperator(cbFunc, null))
		{
			Boo.Lang.ICallable callable = cbFunc;
			// Accept calls back with (3, 0).
			object[] args = new object[2] { 3, 0 };
			callable.Call(args);
		}
	}

	public virtual void Main()
	{
	}
}
