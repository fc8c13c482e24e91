/*
 * At start, sizes the GUITexture to a quarter of screen width and a twenty-fourth of screen
 * height.
 */
using UnityEngine;

[System.Serializable]
public class SetDamageBarSize : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
		
		guiTexture.pixelInset = new Rect(0, 0, Screen.width / 4, 	Screen.height / 24);
		
	}
	
	public virtual void Main () {
	
	}
}
