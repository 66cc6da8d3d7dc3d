/*
 * Shows a rank from 0 to 5 as up to five star sprites, switching each star fully on or off through
 * its alpha.
 */
using System;
using UnityEngine;

[Serializable]
public class uiItem_5StarRank : MonoBehaviour{
	/// <summary>
	/// Stars in display order; each must carry an OTSprite component.
	/// </summary>
	public GameObject objectStar0;
	public GameObject objectStar1;
	public GameObject objectStar2;
	public GameObject objectStar3;
	public GameObject objectStar4;
	
	/// <summary>
	/// A rank outside 0 to 5 returns before any change, so the stars keep their previous state.
	/// </summary>
	public virtual void setRank(int rank){
		if (rank < 0 || rank > 5) {
			return;	
		}
		
		( objectStar0.GetComponent(typeof(OTSprite)) as OTSprite).alpha	= 0.0f;
		( objectStar1.GetComponent(typeof(OTSprite)) as OTSprite).alpha	= 0.0f;
		( objectStar2.GetComponent(typeof(OTSprite)) as OTSprite).alpha	= 0.0f;
		( objectStar3.GetComponent(typeof(OTSprite)) as OTSprite).alpha	= 0.0f;
		( objectStar4.GetComponent(typeof(OTSprite)) as OTSprite).alpha	= 0.0f;
		
		// All stars are hidden first, then the first rank stars are made opaque in order: rank 3
		// shows stars 0 to 2 and hides 3 and 4, and rank 0 shows none.
		switch (rank) {
		case 0:
			break;
		
		case 1:
			( objectStar0.GetComponent(typeof(OTSprite)) as OTSprite).alpha	= 1.0f;
			break;
		
		case 2:
			( objectStar0.GetComponent(typeof(OTSprite)) as OTSprite).alpha	= 1.0f;
			( objectStar1.GetComponent(typeof(OTSprite)) as OTSprite).alpha	= 1.0f;
			break;
		
		case 3:
			( objectStar0.GetComponent(typeof(OTSprite)) as OTSprite).alpha	= 1.0f;
			( objectStar1.GetComponent(typeof(OTSprite)) as OTSprite).alpha	= 1.0f;
			( objectStar2.GetComponent(typeof(OTSprite)) as OTSprite).alpha	= 1.0f;
			break;
		
		case 4:
			( objectStar0.GetComponent(typeof(OTSprite)) as OTSprite).alpha	= 1.0f;
			( objectStar1.GetComponent(typeof(OTSprite)) as OTSprite).alpha	= 1.0f;
			( objectStar2.GetComponent(typeof(OTSprite)) as OTSprite).alpha	= 1.0f;
			( objectStar3.GetComponent(typeof(OTSprite)) as OTSprite).alpha	= 1.0f;
			break;
		
		case 5:
			( objectStar0.GetComponent(typeof(OTSprite)) as OTSprite).alpha	= 1.0f;
			( objectStar1.GetComponent(typeof(OTSprite)) as OTSprite).alpha	= 1.0f;
			( objectStar2.GetComponent(typeof(OTSprite)) as OTSprite).alpha	= 1.0f;
			( objectStar3.GetComponent(typeof(OTSprite)) as OTSprite).alpha	= 1.0f;
			( objectStar4.GetComponent(typeof(OTSprite)) as OTSprite).alpha	= 1.0f;
			break;
		}
	}
	
}
