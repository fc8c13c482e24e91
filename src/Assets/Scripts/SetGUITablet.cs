/*
 * At start, places the boost and damage text and gauge objects at one of two fixed sets of local
 * positions, chosen by GameSetup.g_bDeviceIsPhone; z is 2 in both.
 */
using UnityEngine;

[System.Serializable]
public class SetGUITablet : MonoBehaviour {
	
	public GUIText BoostText;
	public GUIText BoostGuage;
	public GUIText DamageText;
	public GUITexture DamageGuage;
	
	// Use this for initialization
	public virtual void Start () {
	
		if (GameSetup.g_bDeviceIsPhone)
		{
			BoostText.transform.localPosition = new Vector3(97.7f, -3.98f, 2);
			
			BoostGuage.transform.localPosition = new Vector3(97.77f, -3.96f, 2);
			
			DamageText.transform.localPosition = new Vector3(97.053f, -3.98f, 2);
			
			DamageGuage.transform.localPosition = new Vector3(96.818f, -4.08f, 2);
		
		}
		
		else
		{
			// This layout sits about 0.57 to 0.6 lower on y than the phone layout, with each x
			// shifted by less than 0.1.
			BoostText.transform.localPosition = new Vector3(97.62f, -4.58f, 2);
			
			BoostGuage.transform.localPosition = new Vector3(97.7f, -4.55f, 2);
			
			DamageText.transform.localPosition = new Vector3(97.13f, -4.55f, 2);
			
			DamageGuage.transform.localPosition = new Vector3(96.895f, -4.65f, 2);
		}
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	public virtual void Main () {
		
	}
}
