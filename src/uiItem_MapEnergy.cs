/*
 * Shows an energy level from zero to five as a row of five icons. setEnergy first sets every icon
 * to the Off texture, then switches the leading icons to On according to the value. Texture paths
 * are RES_DIR with On or Off appended.
 */
using UnityEngine;

public class uiItem_MapEnergy : MonoBehaviour
{
	//----------
	//Private property
	private string RES_DIR										= "UI/Map_New/iconCatEnergy";
	
	//----------
	//UI Component public property
	public GameObject iconEnergy0;
	/// <summary>
	/// The slots count upward from iconEnergy0, and slot n lights when the energy is greater than
	/// n.
	/// </summary>
	public GameObject iconEnergy1;
	public GameObject iconEnergy2;
	public GameObject iconEnergy3;
	public GameObject iconEnergy4;
	
	//----------
	public virtual void setEnergy( int energy )
	{
		(iconEnergy0.GetComponent( typeof(OTSprite) ) as OTSprite).image = (Texture)Resources.Load( RES_DIR + "Off" );
		(iconEnergy1.GetComponent( typeof(OTSprite) ) as OTSprite).image = (Texture)Resources.Load( RES_DIR + "Off" );
		(iconEnergy2.GetComponent( typeof(OTSprite) ) as OTSprite).image = (Texture)Resources.Load( RES_DIR + "Off" );
		(iconEnergy3.GetComponent( typeof(OTSprite) ) as OTSprite).image = (Texture)Resources.Load( RES_DIR + "Off" );
		(iconEnergy4.GetComponent( typeof(OTSprite) ) as OTSprite).image = (Texture)Resources.Load( RES_DIR + "Off" );
		
		// Icons fill from iconEnergy0 upward. For example, energy 3 turns on iconEnergy0 to
		// iconEnergy2 and leaves iconEnergy3 and iconEnergy4 Off.
		switch( energy )
		{
			// With zero energy, all five icons keep the Off texture set by the reset above.
			case 0:
				break;
			case 1:
				(iconEnergy0.GetComponent( typeof(OTSprite) ) as OTSprite).image = (Texture)Resources.Load( RES_DIR + "On" );
				break;
			case 2:
				(iconEnergy0.GetComponent( typeof(OTSprite) ) as OTSprite).image = (Texture)Resources.Load( RES_DIR + "On" );
				(iconEnergy1.GetComponent( typeof(OTSprite) ) as OTSprite).image = (Texture)Resources.Load( RES_DIR + "On" );
				break;
			case 3:
				(iconEnergy0.GetComponent( typeof(OTSprite) ) as OTSprite).image = (Texture)Resources.Load( RES_DIR + "On" );
				(iconEnergy1.GetComponent( typeof(OTSprite) ) as OTSprite).image = (Texture)Resources.Load( RES_DIR + "On" );
				(iconEnergy2.GetComponent( typeof(OTSprite) ) as OTSprite).image = (Texture)Resources.Load( RES_DIR + "On" );
				break;
			case 4:
				(iconEnergy0.GetComponent( typeof(OTSprite) ) as OTSprite).image = (Texture)Resources.Load( RES_DIR + "On" );
				(iconEnergy1.GetComponent( typeof(OTSprite) ) as OTSprite).image = (Texture)Resources.Load( RES_DIR + "On" );
				(iconEnergy2.GetComponent( typeof(OTSprite) ) as OTSprite).image = (Texture)Resources.Load( RES_DIR + "On" );
				(iconEnergy3.GetComponent( typeof(OTSprite) ) as OTSprite).image = (Texture)Resources.Load( RES_DIR + "On" );
				break;
			case 5:
				(iconEnergy0.GetComponent( typeof(OTSprite) ) as OTSprite).image = (Texture)Resources.Load( RES_DIR + "On" );
				(iconEnergy1.GetComponent( typeof(OTSprite) ) as OTSprite).image = (Texture)Resources.Load( RES_DIR + "On" );
				(iconEnergy2.GetComponent( typeof(OTSprite) ) as OTSprite).image = (Texture)Resources.Load( RES_DIR + "On" );
				(iconEnergy3.GetComponent( typeof(OTSprite) ) as OTSprite).image = (Texture)Resources.Load( RES_DIR + "On" );
				(iconEnergy4.GetComponent( typeof(OTSprite) ) as OTSprite).image = (Texture)Resources.Load( RES_DIR + "On" );
				break;
			// Negative values and values above five land here and keep every icon Off; nothing is
			// clamped to the 0–5 range.
			default:
				break;
		}
	}
}
