/*
 * Pages through three FAQ images. init starts at page 1, loads "UI/Setup/iconFaqText1", sets the
 * sprite to 428 by 600 and shifts the panel left by BASE_SCREEN_WIDTH. In Update, close sends (0,
 * 0) through cbFunc, while next and previous step currentPage between 1 and 3, reload the image
 * and resize it.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class ui_SetupFAQ : MonoBehaviour
{
	private string RES_DIR = "UI/Setup/iconFaqText";

	public ICallable cbFunc;

	public GameObject uiHandler;

	private OTSprite iconText;

	private OTSprite btnClose;

	private OTSprite btnNext;

	private OTSprite btnPrev;

	/// <summary>
	/// This is the 1-based page number, kept in the range 1 to 3. Its text is appended to RES_DIR
	/// to form the resource name.
	/// </summary>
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
		this.currentPage = 1;
		this.iconText.image = Resources.Load(this.RES_DIR + this.currentPage.ToString()) as Texture;
		// The size is set again after every image load, here and in Update, so each page shows at
		// 428 by 600.
		Vector2 size = this.iconText.size;
		size.x = 428;
		this.iconText.size = size;
		size = this.iconText.size;
		size.y = 600;
		this.iconText.size = size;
		Vector3 position = this.uiHandler.transform.position;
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
			this.cbFunc.Call(new object[] { 0, 0 });
		}
		if (OT.Clicked(this.btnNext))
		{
			if (this.currentPage == 3)
			{
				// return ends the whole Update, so a previous-page click in the same frame is not
				// handled.
				return;
			}
			this.currentPage++;
			// Example: going from page 1 to 2 loads "UI/Setup/iconFaqText2".
			this.iconText.image = Resources.Load(this.RES_DIR + this.currentPage.ToString()) as Texture;
			Vector2 size = this.iconText.size;
			size.x = 428;
			this.iconText.size = size;
			size = this.iconText.size;
			size.y = 600;
			this.iconText.size = size;
		}
		if (OT.Clicked(this.btnPrev))
		{
			if (this.currentPage == 1)
			{
				// At page 1 the click is ignored, and the return also skips anything after it in
				// this frame.
				return;
			}
			this.currentPage--;
			this.iconText.image = Resources.Load(this.RES_DIR + this.currentPage.ToString()) as Texture;
			Vector2 size = this.iconText.size;
			size.x = 428;
			this.iconText.size = size;
			size = this.iconText.size;
			size.y = 600;
			this.iconText.size = size;
		}
	}
}
