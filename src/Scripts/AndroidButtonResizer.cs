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
			GasButton.pixelInset = new Rect (-64,-64,Screen.height/4,Screen.height/4);
			float fPosX = 0.93f;
			SetPosX(GasButton, fPosX);
			float fPosY = 0.15f;
			SetPosY(GasButton, fPosY);

			BoostButton.pixelInset = new Rect (-64,-64,Screen.height/4,Screen.height/4);
			SetPosX(BoostButton, GasButton.transform.position.x);
			float fBoostY = 0.42f;
			SetPosY(BoostButton, fBoostY);

			BrakeButton.pixelInset = new Rect (-64,-64,Screen.height/4,Screen.height/4);
			float fBrakeX = 0.75f;
			SetPosX(BrakeButton, fBrakeX);
			SetPosY(BrakeButton, GasButton.transform.position.y);
			
			TurnLeft.pixelInset = new Rect (0, -64,Screen.height/4,Screen.height/4);
			float fTurnLeftPos = 0;
			SetPosX(TurnLeft, fTurnLeftPos);
			float fTurnLeftVertPos = 0.21f;
			SetPosY(TurnLeft, fTurnLeftVertPos);

			PauseButton.pixelInset = new Rect (0,-64,Screen.height/4,Screen.height/4);
			SetPosX(PauseButton, TurnLeft.transform.position.x);
			float fPausePos = 0.48f;
			SetPosY(PauseButton, fPausePos);

			TurnRight.pixelInset = new Rect (0, - 64,Screen.height/4,Screen.height/4);
			float fTurnRightPosX = 0.19f;
			SetPosX(TurnRight, fTurnRightPosX);
			float fTurnRightPosY = 0.21f;
			SetPosY(TurnRight, fTurnRightPosY);
		}

		else
		{
			GasButton.pixelInset = new Rect (0,0,Screen.height/8,Screen.height/8);
			float fPosX = 0.82f;
			SetPosX(GasButton, fPosX);
			float fPosY = 0.3f;
			SetPosY(GasButton, fPosY);
			
			BoostButton.pixelInset = new Rect (0,0,Screen.height/8,Screen.height/8);
			float fBoostX = 0.89f;
			SetPosX(BoostButton, fBoostX);
			float fBoostY = 0.4f;
			SetPosY(BoostButton, fBoostY);
			
			BrakeButton.pixelInset = new Rect (0,0,Screen.height/8,Screen.height/8);
			float fBrakeX = 0.75f;
			SetPosX(BrakeButton, fBrakeX);
			float fBrakeY = 0.2f;
			SetPosY(BrakeButton, fBrakeY);
			
			PauseButton.pixelInset = new Rect (0,0,Screen.height/8,Screen.height/8);
			float fPausePosX = 0.775f;
			SetPosX(PauseButton, fPausePosX);
			float fPausePosY = 0.45f;
			SetPosY(PauseButton, fPausePosY);
			
			TurnLeft.pixelInset = new Rect (0,0,Screen.height/6,Screen.height/6);
			float fTurnLeftPosX = 0.01f;
			SetPosX(TurnLeft, fTurnLeftPosX);
			float fTurnLeftPosY = 0.3f;
			SetPosY(TurnLeft, fTurnLeftPosY);
			
			TurnRight.pixelInset = new Rect (0,0,Screen.height/6,Screen.height/6);
			float fTurnRightPosX = 0.12f;
			SetPosX(TurnRight, fTurnRightPosX);
			float fTurnRightPosY = 0.3f;
			SetPosY(TurnRight, fTurnRightPosY);
		}
	}
	
	public void Update () 
	{
	}

	private static void SetPosX(GUITexture button, float fX)
	{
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
