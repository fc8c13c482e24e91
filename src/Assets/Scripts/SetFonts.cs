/*
 * Every frame sets the material colours of four assigned fonts, two yellow and two black, so any
 * other change to them is overwritten.
 */
using UnityEngine;

[System.Serializable]
public class SetFonts : MonoBehaviour {
	
	public Font YellowFont;
	public Font LargeYellowFont;
	public Font FontShadow;
	public Font LargeFontShadow;
	
	// Update is called once per frame
	public virtual void Update () {
	
		YellowFont.material.color = Color.yellow;
		
		LargeYellowFont.material.color = Color.yellow;
		
		FontShadow.material.color = Color.black;
		
		LargeFontShadow.material.color = Color.black;
		
	}
	
	public virtual void Main () {
		
	}
}
