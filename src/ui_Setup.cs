/*
 * Drives the settings panel. init finds eight sprites, shifts uiHandler left by BASE_SCREEN_WIDTH
 * and calls setData, which picks the music and sound icons from the DataStore.userProfileData
 * flags. Update reports clicks through cbFunc, with an action code as the first argument: 0 close,
 * 4 the BTN_SetQuit sprite, 3 music toggled, 5 FAQ, 6 feedback and 7 about. The second argument is
 * always 0. The music and sound buttons flip their stored flag between 0 and 1 and refresh the
 * icons. Only the music toggle makes a callback.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class ui_Setup : MonoBehaviour
{
	private string RES_DIR = "UI/Setup/";

	private string ICON_NAME_MUSIC_ON = "btnSetMusicOn";

	private string ICON_NAME_MUSIC_OFF = "btnSetMusicOff";

	private string ICON_NAME_SOUND_ON = "btnSetSoundOn";

	private string ICON_NAME_SOUND_OFF = "btnSetSoundOff";

	public ICallable cbFunc;

	public GameObject uiHandler;

	private OTSprite background;

	private OTSprite btnCloseSetting;

	private OTSprite btnAbout;

	private OTSprite btnFAQ;

	private OTSprite btnFeedback;

	private OTSprite btnHome;

	private OTSprite btnMusic;

	private OTSprite btnSound;

	public ui_Setup()
	{
	}

	public virtual void init()
	{
		this.background = OT.ObjectByName("Background_Setting") as OTSprite;
		this.btnCloseSetting = OT.ObjectByName("BTN_CloseSetting") as OTSprite;
		this.btnAbout = OT.ObjectByName("BTN_SetAbout") as OTSprite;
		this.btnFAQ = OT.ObjectByName("BTN_SetFAQ") as OTSprite;
		this.btnFeedback = OT.ObjectByName("BTN_SetFeedback") as OTSprite;
		this.btnHome = OT.ObjectByName("BTN_SetQuit") as OTSprite;
		this.btnMusic = OT.ObjectByName("BTN_SetMusic") as OTSprite;
		this.btnSound = OT.ObjectByName("BTN_SetSound") as OTSprite;
		Vector3 position = this.uiHandler.transform.position;
		position.x = this.uiHandler.transform.position.x - Constants.BASE_SCREEN_WIDTH;
		this.uiHandler.transform.position = position;
		this.setData();
	}

	public virtual void Main()
	{
	}

	/// <summary>
	/// Only flag values 1 and 0 change an icon. Any other value leaves the current texture as it
	/// is.
	/// </summary>
	public virtual void setData()
	{
		if (DataStore.userProfileData.setMusic == 1)
		{
			// The path joins RES_DIR and the icon name, for example "UI/Setup/btnSetMusicOn". The
			// as cast yields null if the loaded asset is not a Texture.
			this.btnMusic.image = Resources.Load(this.RES_DIR + this.ICON_NAME_MUSIC_ON) as Texture;
		}
		else if (DataStore.userProfileData.setMusic == 0)
		{
			this.btnMusic.image = Resources.Load(this.RES_DIR + this.ICON_NAME_MUSIC_OFF) as Texture;
		}
		if (DataStore.userProfileData.setSound == 1)
		{
			this.btnSound.image = Resources.Load(this.RES_DIR + this.ICON_NAME_SOUND_ON) as Texture;
		}
		else if (DataStore.userProfileData.setSound == 0)
		{
			this.btnSound.image = Resources.Load(this.RES_DIR + this.ICON_NAME_SOUND_OFF) as Texture;
		}
	}

	public virtual void Update()
	{
		if (OT.Clicked(this.btnCloseSetting) && this.cbFunc != null)
		{
			this.cbFunc.Call(new object[] { 0, 0 });
		}
		if (OT.Clicked(this.btnHome) && this.cbFunc != null)
		{
			this.cbFunc.Call(new object[] { 4, 0 });
		}
		if (OT.Clicked(this.btnMusic))
		{
			// The else matters: with two separate ifs, 1 would become 0 and then go straight back
			// to 1.
			if (DataStore.userProfileData.setMusic == 1)
			{
				DataStore.userProfileData.setMusic = 0;
			}
			else if (DataStore.userProfileData.setMusic == 0)
			{
				DataStore.userProfileData.setMusic = 1;
			}
			// The icon is refreshed and the flag already flipped before code 3 is sent, so the
			// receiver reads the new setMusic value.
			this.setData();
			if (this.cbFunc != null)
			{
				this.cbFunc.Call(new object[] { 3, 0 });
			}
		}
		if (OT.Clicked(this.btnSound))
		{
			if (DataStore.userProfileData.setSound == 1)
			{
				DataStore.userProfileData.setSound = 0;
			}
			else if (DataStore.userProfileData.setSound == 0)
			{
				DataStore.userProfileData.setSound = 1;
			}
			// Unlike music, a sound toggle sends no callback, so the change is only stored in the
			// profile data.
			this.setData();
		}
		if (OT.Clicked(this.btnFAQ) && this.cbFunc != null)
		{
			this.cbFunc.Call(new object[] { 5, 0 });
		}
		if (OT.Clicked(this.btnFeedback) && this.cbFunc != null)
		{
			this.cbFunc.Call(new object[] { 6, 0 });
		}
		if (OT.Clicked(this.btnAbout) && this.cbFunc != null)
		{
			this.cbFunc.Call(new object[] { 7, 0 });
		}
	}
}
