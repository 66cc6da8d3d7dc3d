/*
 * Shows the map's bottom button bar and a message-count badge, and reports taps to whoever set
 * cbFunc. init must run before Update or setMessageNumber, because it looks up the sprites by name
 * and hides the badge. Until init runs, those fields are unset. Each frame, Update polls five
 * buttons and passes cbFunc a button code and null.
 */
using UnityEngine;
using System;

[Serializable]
public class ui_Map_Botton : MonoBehaviour {
	public Boo.Lang.ICallable cbFunc;
	public GameObject uiHandler;
	public GameObject uiMapMessageNumber;
	uiItem_NumIcon2 actorMapMessageNumber;
	OTSprite btnGift;
	OTSprite btnCatHouse;
	OTSprite btnCollection;
	OTSprite btnMarket;
	OTSprite btnMessage;
	OTSprite iconMessageNumber;

	public virtual void init ()
	{
		actorMapMessageNumber = uiMapMessageNumber.GetComponent (typeof(uiItem_NumIcon2)) as uiItem_NumIcon2;
		actorMapMessageNumber.init ("ICON_MapMessageNumber"); 

		btnGift = OT.ObjectByName ("BTN_Gift") as OTSprite;
		btnCatHouse = OT.ObjectByName ("BTN_CatHouse") as OTSprite;
		btnCollection = OT.ObjectByName ("BTN_Collection") as OTSprite;
		btnMarket = OT.ObjectByName ("BTN_Market") as OTSprite;
		btnMessage = OT.ObjectByName ("BTN_Message") as OTSprite;
		iconMessageNumber = OT.ObjectByName ("ICON_MessageNumber") as OTSprite;

		// The badge starts hidden and only appears when setMessageNumber receives a positive
		// count.
		iconMessageNumber.alpha = 0;
		actorMapMessageNumber.setHide ();
	}
	
	public virtual void setMessageNumber (int num)
	{
		// A zero or negative count hides both the icon and the number. For example,
		// setMessageNumber(3) shows the badge with 3.
		if (num > 0) {
			iconMessageNumber.alpha = 1;
			actorMapMessageNumber.setNumber (num, true);
		} else {
			iconMessageNumber.alpha = 0;
			actorMapMessageNumber.setHide ();
		}
	}

	public virtual void Update ()
	{
		// Codes are 1 cat house, 2 collection, 3 market, 4 message and 5 gift. If several buttons
		// are clicked in one frame, each produces its own call, in this order.
		if (OT.Clicked (btnCatHouse))
			if (cbFunc != null)
				cbFunc.Call (new object[] {
						1,
						null
				});
		if (OT.Clicked (btnCollection))
			if (cbFunc != null)
				cbFunc.Call (new object[] {
						2,
						null
				});
		if (OT.Clicked (btnMarket))
			if (cbFunc != null)
				cbFunc.Call (new object[] {
						3,
						null
				});
		if (OT.Clicked (btnMessage))
			if (cbFunc != null)
				cbFunc.Call (new object[] {
						4,
						null
				});
		if (OT.Clicked (btnGift))
			if (cbFunc != null)
				cbFunc.Call (new object[] {
						5,
						null
				});
	}

	public virtual void Main ()
	{
	}
}
