/*
 * Sets the object's local y scale to 0.5 once at start, leaving x and z unchanged.
 */
using UnityEngine;

[System.Serializable]
public class SetFontSize : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
	
		float newFontSize = 0.5f;
		
		transform.localScale = new Vector3(transform.localScale.x, newFontSize, transform.localScale.z);
		
	}
	
	public virtual void Main () {
		
	}
}
