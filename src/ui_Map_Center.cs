/*
 * Polls three map-centre buttons each frame and reports taps through cbFunc with a code and 0. The
 * codes are 1 advantage, 2 battle and 3 cat house. init must run first so the sprites are looked
 * up by name.
 */
using UnityEngine;
using System;

[Serializable]
public class ui_Map_Center : MonoBehaviour {
	public Boo.Lang.ICallable cbFunc;
	public GameObject uiHandler;
	OTSprite btnAdvantage;
	OTSprite btnBattle;
	OTSprite btnCatHouse;

	public virtual void init ()
	{
		btnAdvantage = OT.ObjectByName ("BTN_MapAdvantage") as OTSprite;
		btnBattle = OT.ObjectByName ("BTN_MapBattle") as OTSprite;
		btnCatHouse = OT.ObjectByName ("BTN_MapCatHouse") as OTSprite;
	}

	public virtual void Update ()
	{
		if (OT.Clicked (btnAdvantage))
			if (cbFunc != null)
				cbFunc.Call (new object[] {
						1,
						0
				});
		if (OT.Clicked (btnBattle))
			if (cbFunc != null)
				cbFunc.Call (new object[] {
						2,
						0
				});
		if (OT.Clicked (btnCatHouse))
			if (cbFunc != null)
				cbFunc.Call (new object[] {
						3,
						0
				});
	}

	public virtual void Main ()
	{
	}
}
