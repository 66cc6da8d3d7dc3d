/*
 * Shows five numbers in five text meshes: a caller sets the public setNumber fields, then calls
 * updateData to copy them into the text.
 */
using System;
using UnityEngine;

[Serializable]
public class uiItem_BlockBanner : MonoBehaviour{
	
	public GameObject objectTextNumber0;
	public GameObject objectTextNumber1;
	public GameObject objectTextNumber2;
	public GameObject objectTextNumber3;
	public GameObject objectTextNumber4;
	
	
	private TextMesh textNumber0;
	private TextMesh textNumber1;
	private TextMesh textNumber2;
	private TextMesh textNumber3;
	private TextMesh textNumber4;
	
	/// <summary>
	/// Stored values only; the display changes when updateData runs.
	/// </summary>
	public int setNumber0;
	public int setNumber1;
	public int setNumber2;
	public int setNumber3;
	public int setNumber4;
	
	/// <summary>
	/// Must run before updateData, which writes into the meshes cached here.
	/// </summary>
	public virtual void init(){
		textNumber0	= objectTextNumber0.GetComponent(typeof(TextMesh)) as TextMesh;
		textNumber1	= objectTextNumber1.GetComponent(typeof(TextMesh)) as TextMesh;
		textNumber2	= objectTextNumber2.GetComponent(typeof(TextMesh)) as TextMesh;
		textNumber3	= objectTextNumber3.GetComponent(typeof(TextMesh)) as TextMesh;
		textNumber4	= objectTextNumber4.GetComponent(typeof(TextMesh)) as TextMesh;
	}
	
	public virtual void updateData(){
		textNumber0.text	= setNumber0.ToString();
		textNumber1.text	= setNumber1.ToString();
		textNumber2.text	= setNumber2.ToString();
		textNumber3.text	= setNumber3.ToString();
		textNumber4.text	= setNumber4.ToString();
	}
}
