/*
 * Collects a typed code and reports it through cbFunc. The close button sends (0, empty string)
 * and the accept button sends (1, current code). On desktop, each frame's Input.inputString is
 * added to szRadeonCode. On other devices, tapping the field opens TouchScreenKeyboard, and its
 * text is copied back once it reports done. init must run first: it finds the sprites and text
 * mesh, then shifts uiHandler left by BASE_SCREEN_WIDTH.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class ui_RadeonCode : MonoBehaviour
{
	public ICallable cbFunc;

	public GameObject uiHandler;

	private OTSprite btnClose;

	private OTSprite btnRadeon;

	private OTSprite iconCodeField;

	private TextMesh textCode;

	private string szRadeonCode;

	private TouchScreenKeyboard keyboard;

	public ui_RadeonCode()
	{
	}

	public virtual void init()
	{
		this.btnClose = OT.ObjectByName("BTN_CloseRadeon") as OTSprite;
		this.btnRadeon = OT.ObjectByName("BTN_AcceptRadeon") as OTSprite;
		this.iconCodeField = OT.ObjectByName("ICON_RadeonTextField") as OTSprite;
		this.textCode = (TextMesh)this.uiHandler.transform.Find("TEXT_RadeonCode").GetComponent(typeof(TextMesh));
		Vector3 position = this.uiHandler.transform.position;
		// Each call to init moves the panel a further base screen width to the left.
		position.x = this.uiHandler.transform.position.x - Constants.BASE_SCREEN_WIDTH;
		this.uiHandler.transform.position = position;
	}

	public virtual void Main()
	{
	}

	public virtual void Update()
	{
		if (OT.Clicked(this.btnClose) && this.cbFunc != null)
		{
			this.cbFunc.Call(new object[] { 0, string.Empty });
		}
		if (OT.Clicked(this.iconCodeField))
		{
			this.keyboard = TouchScreenKeyboard.Open(this.szRadeonCode);
		}
		if (OT.Clicked(this.btnRadeon) && this.cbFunc != null)
		{
			this.cbFunc.Call(new object[] { 1, this.szRadeonCode });
		}
		if (SystemInfo.deviceType == DeviceType.Desktop)
		{
			foreach (char ch in Input.inputString)
			{
				if (ch != '\b')
				{
					// Concatenating onto a null string gives just the character, so null plus 'A'
					// becomes "A".
					this.szRadeonCode = this.szRadeonCode + ch;
				}
				else if (this.szRadeonCode == null || this.szRadeonCode.Length <= 0)
				{
					continue;
				}
				else
				{
					// Example: "AB12" followed by one backspace becomes "AB1". The check above
					// skips a backspace once the code is empty or null.
					this.szRadeonCode = this.szRadeonCode.Substring(0, this.szRadeonCode.Length - 1);
				}
			}
			this.textCode.text = this.szRadeonCode;
		}
		else if (this.keyboard != null && this.keyboard.done)
		{
			// keyboard is not cleared, so this copy repeats every frame while done stays true.
			this.szRadeonCode = this.keyboard.text;
			this.textCode.text = this.szRadeonCode;
		}
	}
}
