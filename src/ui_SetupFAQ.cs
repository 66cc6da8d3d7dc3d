using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ui_SetupFAQ : MonoBehaviour
{
	/// <summary>
	/// The page number is appended to this path, so the images are loaded as iconFaqText1 to
	/// iconFaqText3.
	/// </summary>
	private string RES_DIR = "UI/Setup/iconFaqText";

	public ICallable cbFunc;

	public GameObject uiHandler;

	private OTSprite iconText;

	private OTSprite btnClose;

	private OTSprite btnNext;

	private OTSprite btnPrev;

	private int currentPage;

	public ui_SetupFAQ()
	{
	}

	public virtual void init()
	{
		this.iconText = OT.ObjectByName("ICON_SettingFAQContent") as OTSprite;
		this.btnClose = OT.ObjectByName("BTN_CloseSettingFAQ") as OTSprite;
		this.btnNext = OT.ObjectByName("BTN_SettingFAQNext") as OTSprite;
		this.btnPrev = OT.ObjectByName("BTN_SettingFAQPrev") as OTSprite;
		// Pages run from 1 to 3; init always resets to the first page.
		this.currentPage = 1;
		this.iconText.image = Resources.Load(RuntimeServices.op_Addition(this.RES_DIR, this.currentPage.ToString())) as Texture;
		// Forces the sprite to 428 by 600 after each image change, overriding whatever size the
		// new texture brings.
		int num = 428;
		Vector2 vector2 = this.iconText.size;
		float single = (float)num;
		Vector2 vector21 = vector2;
		vector21.x = single;
		Vector2 vector22 = vector21;
		this.iconText.size = vector22;
		int num1 = 600;
		Vector2 vector23 = this.iconText.size;
		float single1 = (float)num1;
		Vector2 vector24 = vector23;
		vector24.y = single1;
		Vector2 vector25 = vector24;
		this.iconText.size = vector25;
		float single2 = this.uiHandler.transform.position.x - Constants.BASE_SCREEN_WIDTH;
		Vector3 vector3 = this.uiHandler.transform.position;
		float single3 = single2;
		Vector3 vector31 = vector3;
		vector31.x = single3;
		Vector3 vector32 = vector31;
		this.uiHandler.transform.position = vector32;
	}

	public virtual void Main()
	{
	}

	public virtual void Update()
	{
		if (OT.Clicked(this.btnClose) && !RuntimeServices.EqualityOperator(this.cbFunc, null))
		{
			this.cbFunc.Call(new object[] { 0, 0 });
		}
		if (OT.Clicked(this.btnNext))
		{
			// Return skips the rest of Update for this frame, including the Prev check, when
			// already on the last page.
			if (this.currentPage == 3)
			{
				return;
			}
			this.currentPage++;
			this.iconText.image = Resources.Load(RuntimeServices.op_Addition(this.RES_DIR, this.currentPage.ToString())) as Texture;
			int num = 428;
			Vector2 vector2 = this.iconText.size;
			float single = (float)num;
			Vector2 vector21 = vector2;
			vector21.x = single;
			Vector2 vector22 = vector21;
			this.iconText.size = vector22;
			int num1 = 600;
			Vector2 vector23 = this.iconText.size;
			float single1 = (float)num1;
			Vector2 vector24 = vector23;
			vector24.y = single1;
			Vector2 vector25 = vector24;
			this.iconText.size = vector25;
		}
		if (OT.Clicked(this.btnPrev))
		{
			// Already on the first page: return without reloading the image.
			if (this.currentPage == 1)
			{
				return;
			}
			this.currentPage--;
			this.iconText.image = Resources.Load(RuntimeServices.op_Addition(this.RES_DIR, this.currentPage.ToString())) as Texture;
			int num2 = 428;
			Vector2 vector26 = this.iconText.size;
			float single2 = (float)num2;
			Vector2 vector27 = vector26;
			vector27.x = single2;
			Vector2 vector28 = vector27;
			this.iconText.size = vector28;
			int num3 = 600;
			Vector2 vector29 = this.iconText.size;
			float single3 = (float)num3;
			Vector2 vector210 = vector29;
			vector210.y = single3;
			Vector2 vector211 = vector210;
			this.iconText.size = vector211;
		}
	}
}
