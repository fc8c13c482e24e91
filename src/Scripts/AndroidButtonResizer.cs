/*
 * Sizes and places the six on-screen touch buttons once at Start, with a larger layout when the
 * device is a phone. Button sizes scale with screen height, and positions are set as viewport
 * fractions through two helpers.
 */
using UnityEngine;

[System.Serializable]
public class AndroidButtonResizer : MonoBehaviour  {

    public GUITexture BrakeButton;
	public GUITexture GasButton;
	public GUITexture BoostButton;
	public GUITexture PauseButton;
	public GUITexture TurnLeft;
	public GUITexture TurnRight;
	
	// Use this for initialization
	public void Start () {
		if (GameSetup.g_bDeviceIsPhone)
		{
			// Screen.height is an int, so 1080 / 4 gives a 270-pixel square. The -64 offsets shift
			// the image left and down from its position.
			GasButton.pixelInset = new Rect (-64,-64,Screen.height/4,Screen.height/4);
			SetPosX(GasButton, 0.93f);
			SetPosY(GasButton, 0.15f);

			BoostButton.pixelInset = new Rect (-64,-64,Screen.height/4,Screen.height/4);
			// Reads GasButton's x after it was set above, so Gas must be placed first. Brake and
			// Pause copy coordinates from other buttons the same way.
			SetPosX(BoostButton, GasButton.transform.position.x);
			SetPosY(BoostButton, 0.42f);

			BrakeButton.pixelInset = new Rect (-64,-64,Screen.height/4,Screen.height/4);
			SetPosX(BrakeButton, 0.75f);
			SetPosY(BrakeButton, GasButton.transform.position.y);
			
			TurnLeft.pixelInset = new Rect (0, -64,Screen.height/4,Screen.height/4);
			SetPosX(TurnLeft, 0);
			SetPosY(TurnLeft, 0.21f);

			PauseButton.pixelInset = new Rect (0,-64,Screen.height/4,Screen.height/4);
			SetPosX(PauseButton, TurnLeft.transform.position.x);
			SetPosY(PauseButton, 0.48f);

			TurnRight.pixelInset = new Rect (0, - 64,Screen.height/4,Screen.height/4);
			SetPosX(TurnRight, 0.19f);
			SetPosY(TurnRight, 0.21f);
		}

		else
		{
			GasButton.pixelInset = new Rect (0,0,Screen.height/8,Screen.height/8);
			SetPosX(GasButton, 0.82f);
			SetPosY(GasButton, 0.3f);
			
			BoostButton.pixelInset = new Rect (0,0,Screen.height/8,Screen.height/8);
			SetPosX(BoostButton, 0.89f);
			SetPosY(BoostButton, 0.4f);
			
			BrakeButton.pixelInset = new Rect (0,0,Screen.height/8,Screen.height/8);
			SetPosX(BrakeButton, 0.75f);
			SetPosY(BrakeButton, 0.2f);
			
			PauseButton.pixelInset = new Rect (0,0,Screen.height/8,Screen.height/8);
			SetPosX(PauseButton, 0.775f);
			SetPosY(PauseButton, 0.45f);
			
			TurnLeft.pixelInset = new Rect (0,0,Screen.height/6,Screen.height/6);
			SetPosX(TurnLeft, 0.01f);
			SetPosY(TurnLeft, 0.3f);
			
			TurnRight.pixelInset = new Rect (0,0,Screen.height/6,Screen.height/6);
			SetPosX(TurnRight, 0.12f);
			SetPosY(TurnRight, 0.3f);
		}
	}
	
	/// <summary>
	/// Empty; all layout happens once in Start, so later screen-size changes are not picked up
	/// here.
	/// </summary>
	public void Update () 
	{
	}

	private static void SetPosX(GUITexture button, float fX)
	{
		// transform.position returns a copy, so the vector is changed and then assigned back in
		// full.
		Vector3 vPos = button.transform.position;
		vPos.x = fX;
		button.transform.position = vPos;
	}

	private static void SetPosY(GUITexture button, float fY)
	{
		Vector3 vPos = button.transform.position;
		vPos.y = fY;
		button.transform.position = vPos;
	}
}
