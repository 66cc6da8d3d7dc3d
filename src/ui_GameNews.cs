/*
 * An attachable Unity component whose constructor, Start and Update methods have empty bodies.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class ui_GameNews : MonoBehaviour {
	
	public ui_GameNews() {
		
	}
	
	//==============================
	// extend MonoBehaviour methods
	//==============================
	
	public virtual void Start () {
		
		
	}
	
	public virtual void Update () {
		
		
	}
}
