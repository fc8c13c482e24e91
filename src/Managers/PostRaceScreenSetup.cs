/*
 * Runs the results screen after a race, reading the static standings that PositioningScript
 * filled. Start lays out the screen for the game mode, writes each racer's row, awards series
 * points and then moves the shared current track on to the next one. Each press of return, pause
 * or gas, and each finished touch, advances iMenuStage. Update then shows series standings, loads
 * the next race or the main menu, or plays the trophy sequence after the last track of a grand
 * prix.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PostRaceScreenSetup : MonoBehaviour
{
	[NonSerialized]
	public static object g_fTTBestTotalTime;

	public GUIText[] Positions;

	public GUIText[] CompetitionPoints;
	
	public GUITexture TitleText;
	
	public Texture2D RaceResultsText;

	public Texture2D GPResultsText;

	public Texture2D Player01Text;

	public Texture2D Player02Text;

	public GUITexture LoadingBanner;
	
	
	/// <summary>
	/// Series points for the first four places. Fifth place and below score nothing.
	/// </summary>
	public int iFIRST= 25;
	
	public int iSECOND= 15;
	
	public int iTHIRD= 10;
	
	public int iFOURTH= 8;
    
	public int iNUMPLAYERS;

	public Font P1Font;

	public Font P2Font;

	public Font DefaultFont;

	public Material P1Material;

	public Material P2Material;

	public Material DefaultMaterial;

	public Names Names;

	public GUITexture NewTrackRecordBanner;

	public Texture2D TrackRecordBannerText;

	public Texture2D TotalTimeBannerText;

	public GUIText Pos;

	public GUIText Driver;

	public GUIText Pts;

	public GUIText PosShadow;

	public GUIText DriverShadow;

	public GUIText PtsShadow;

	public GameObject TrophyMan;

	public GameObject EndSpeech;

	public Texture2D TrophyGold;

	public Texture2D TrophySilver;

	public Texture2D TrophyBronze;

	public Texture2D TrophyGold2;

	public Texture2D TrophySilver2;

	public Texture2D TrophyBronze2;

	public Texture2D SpeechWinner;

	public Texture2D Speech2nd;

	public Texture2D Speech3rd;

	public Texture2D SpeechLoser;

	public Texture2D GameOver;

	public AudioClip MenuMusic;

	public AudioClip GameOverTune;

	public bool bEndSeqRunning;

	private int iMinutes;

	private int iSeconds;

	private int iHundredths;

	public GUIText TotalRaceTime;

	public GUIText TotalRaceTimeShadow;

	private bool bEnteredPoints = false;

	private int iMenuStage = 0; //Used for moving the screen through its stages

	private string Spacing = "        ";

	private string DNFSpacing = "    ";

	public virtual void Start()
	{

		// Makes the banner half the screen height wide and an eighth high, shifted left by half
		// its width so it centres on the x = 0.5 anchor. At a height of 800 the inset is (-200, 0,
		// 400, 100).
		LoadingBanner.pixelInset = new Rect(-(Screen.height / 2) / 2, 0, (Screen.height / 2), (Screen.height / 8));
		LoadingBanner.transform.position = new Vector3(.5f, .1f, 0);
		LoadingBanner.active = false;
		TrophyMan.active = false;
		EndSpeech.active = false;
		NewTrackRecordBanner.active = false;
		TotalRaceTime.active = false;
		TotalRaceTimeShadow.active = false;
		
		audio.clip = MenuMusic;
		if (GameSetup.g_bMusic)
		audio.Play();
		// Screen.height / 4 is integer division done before the 3.4 factor. At a height of 800
		// this gives 200 * 3.4 = 680 pixels.
		TitleText.guiTexture.pixelInset = new Rect(Screen.width / 4, Screen.height / 4 * 3.4f, Screen.width / 2, Screen.height / 8);

		if (GameSetup.g_eGameMode == GameMode.SinglePlayerTT)
		{
			iNUMPLAYERS = 1;
			Pos.active = false;
			Driver.active = false;
			Pts.active = false;
			PosShadow.active = false;
			DriverShadow.active = false;
			PtsShadow.active = false;
		}
		else if (GameSetup.g_eGameMode == GameMode.SinglePlayerSR)
		{
			iNUMPLAYERS = 8;
			Pos.active = true;
			Driver.active = true;
			Pts.active = false;
			PosShadow.active = true;
			DriverShadow.active = true;
			PtsShadow.active = false;
		}
		else
		{
			iNUMPLAYERS = 8;
			Pos.active = true;
			Driver.active = true;
			Pts.active = true;
			PosShadow.active = true;
			DriverShadow.active = true;
			PtsShadow.active = true;
		}

		Names = (Names)GameObject.Find("Background").GetComponent("Names");

		SetGUI();

		LevelSetup.g_bGameInPlay = false;
		
		// Runs after SetGUI so the results reflect the race just finished. From here on,
		// g_eCurrentTrack names the next track, which is the one the Pre-Race Screen loads.
		SetTrack(); 
		
		
	}

	public virtual void Update()
	{
		// Each ended touch adds one more, so several fingers lifting in the same frame can skip
		// stages.
		if (Input.GetKeyDown("return") || Input.GetButtonDown("PauseP1")|| Input.GetButtonDown("GasP1"))
			iMenuStage += 1;

		//Android supported code end race on click 11/04/15
		foreach (Touch touch in Input.touches)
		{
			if (Input.touchCount >= 1)
				if (touch.phase == TouchPhase.Ended)
					iMenuStage += 1;
		}

		if (iMenuStage == 1)
		{
			if (GameSetup.g_eGameMode == GameMode.SinglePlayerGP)
			{
				// Stage 1 lasts until the next press, so this flag stops CompPoints from running
				// every frame.
				if (!bEnteredPoints)
				{
					CompPoints();
					bEnteredPoints = true;
				}
				
			}
			else
			{
				// Other modes pass straight through, and stage 2 is handled on the next frame.
				iMenuStage += 1;
			}

		}
		else if (iMenuStage == 2)
		{
			if (GameSetup.g_eGameMode == GameMode.SinglePlayerGP)
			{
				// SetTrack has already run, so EndSeq here means the race just finished was the
				// last track of the series.
				if (GameSetup.g_eCurrentTrack == CurrentTrack.EndSeq)
				{
					iMenuStage += 1;
				}
				else
				{
					Application.LoadLevel("Pre-Race Screen");
				}
			}
			else if (GameSetup.g_eGameMode == GameMode.SinglePlayerSR || GameSetup.g_eGameMode == GameMode.SinglePlayerTT)
			{
				GameSetup.eMenuState = MenuState.SinglePlayer;
				LoadingBanner.active = true;
				Application.LoadLevel("Main Menu");
			}


		}
		else if(iMenuStage == 3)
		{
			Pos.active = false;
			Driver.active = false;
			Pts.active = false;
			PosShadow.active = false;
			DriverShadow.active = false;
			PtsShadow.active = false;
			
			for (int x = 0; x < Positions.Length; x++)
			{
				Positions[x].active = false;
				CompetitionPoints[x].active = false;
			}
			

			// Stage 3 repeats every frame, so the flag makes sure the coroutine starts only once.
			if (!bEndSeqRunning)
			{
				bEndSeqRunning = true;
				StartCoroutine(EndSeqSingle());
			}
			
		}
	}

	public virtual void SetGUI()
	{


		if (GameSetup.g_eGameMode == GameMode.SinglePlayerTT)
		{
			NewTrackRecordBanner.active = true;

			if (LapCounterP1.g_bNewTrackRecordIsSet)
			{
				NewTrackRecordBanner.texture = TrackRecordBannerText;
			}
			else
			{
				NewTrackRecordBanner.texture = TotalTimeBannerText;
			}
			// Example: a total of 125.678 seconds gives 2 minutes, 5 seconds and 67 hundredths,
			// shown as 02:05:67.
			iMinutes = (int)(LapCounterP1.fLapTimeTotal / 60);

			iSeconds = (int)(LapCounterP1.fLapTimeTotal % 60);

			iHundredths = (int)((LapCounterP1.fLapTimeTotal * 100) % 100);

			TotalRaceTime.active = true;
			TotalRaceTimeShadow.active = true;
			TotalRaceTime.text = string.Format("{0:00}:{1:00}:{2:00}", iMinutes, iSeconds, iHundredths);
			TotalRaceTimeShadow.text = string.Format("{0:00}:{1:00}:{2:00}", iMinutes, iSeconds, iHundredths);
		}
		else
		{

			for (var i = 0; i < iNUMPLAYERS; i++)
			
				Debug.Log(PositioningScript.FinPos[i].fposition + Spacing + PositioningScript.FinPos[i].fname);
			
			for (int x = 0; x < iNUMPLAYERS; x = x + 1)
			{
				// fposition is a zero-based place, so with eight racers places 0 to 3 score. This
				// runs in every mode except time trial, and each call adds to the series total.
				if (PositioningScript.FinPos[x].fposition < iNUMPLAYERS / 2 && PositioningScript.FinPos[x].fposition > -1)
					Points(PositioningScript.FinPos[x].fposition, x);

				if (PositioningScript.FinPos[x].bWrecked && !PositioningScript.FinPos[x].bFinished)
				{

					// Rows are indexed by place rather than by racer, so the table reads in
					// finishing order.
					Positions[PositioningScript.FinPos[x].fposition].text = "DNF" + DNFSpacing + PositioningScript.FinPos[x].fname;
				}
				else
				{
					// Addition runs left to right, so fposition + 1 is added as numbers before the
					// strings join. Place 2 shows as 3, then the spacing and the name.
					Positions[PositioningScript.FinPos[x].fposition].text = PositioningScript.FinPos[x].fposition + 1 + Spacing + PositioningScript.FinPos[x].fname;
				}
			}
		}

		if (GameSetup.g_eGameMode == GameMode.SinglePlayerGP)
		{
			// These per-place race points are replaced with series totals once CompPoints runs.
			CompetitionPoints[0].text = iFIRST.ToString();
			CompetitionPoints[1].text = iSECOND.ToString();
			CompetitionPoints[2].text = iTHIRD.ToString();
			CompetitionPoints[3].text = iFOURTH.ToString();
			CompetitionPoints[4].text = "0";
			CompetitionPoints[5].text = "0";
			CompetitionPoints[6].text = "0";
			CompetitionPoints[7].text = "0";
		}

	}

	public virtual void SetTrack()
	{
		if (GameSetup.g_eCurrentTrack == CurrentTrack.Track01)
		{
			GameSetup.g_eCurrentTrack = CurrentTrack.Track02;
		}

		else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track02)
		{
			GameSetup.g_eCurrentTrack = CurrentTrack.Track03;
		}
		else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track03)
		{
			GameSetup.g_eCurrentTrack = CurrentTrack.Track04;
		}
		else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track04)
		{
			GameSetup.g_eCurrentTrack = CurrentTrack.Track05;
		}
		else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track05)
		{
			GameSetup.g_eCurrentTrack = CurrentTrack.Track06;
		}
		else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track06)
		{
			GameSetup.g_eCurrentTrack = CurrentTrack.Track07;
		}
		else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track07)
		{
			GameSetup.g_eCurrentTrack = CurrentTrack.EndSeq;

		}
		else
			GameSetup.g_eCurrentTrack = CurrentTrack.None;
	}

	/// <summary>
	/// Positions above 3 only log a message. SetGUI never passes them when there are eight racers.
	/// </summary>
	public virtual void Points(int position, int index)
	{
		switch(position)
		{
		case 0:
			PositioningScript.FinPos[index].OverallPoints += iFIRST;
			break;
		case 1:
			PositioningScript.FinPos[index].OverallPoints += iSECOND;
			break;
		case 2:
			PositioningScript.FinPos[index].OverallPoints += iTHIRD;
			break;
		case 3:
			PositioningScript.FinPos[index].OverallPoints += iFOURTH;
			break;
		default:
			Debug.Log("Default case Player points triggered"); 
			break;
		}
	}

	/// <summary>
	/// Ranks racers by series total, highest first, breaking a tie by the better place in this
	/// race. Each racer starts on the last row and moves up one row for each rival it beats;
	/// beating all seven gives row 0, shown as 1. The 1-based place is stored in OverallPosition
	/// for EndSeqSingle.
	/// </summary>
	public virtual void CompPoints()
	{
		TitleText.texture = GPResultsText;

		for (int x = 0; x < iNUMPLAYERS; x = x + 1)
		{

			int z = iNUMPLAYERS - 1;
			for (int y = 0; y < iNUMPLAYERS; y = y + 1)
			{
				if (x == y) {
					continue;
				}

				if (PositioningScript.FinPos[x].OverallPoints > PositioningScript.FinPos[y].OverallPoints)
				{
					z -= 1;
				}

				else if (PositioningScript.FinPos[x].OverallPoints == PositioningScript.FinPos[y].OverallPoints)
				{
					if (PositioningScript.FinPos[x].fposition < PositioningScript.FinPos[y].fposition)
						z -= 1;
				}
			}
			Positions[z].text = z + 1 + Spacing + PositioningScript.FinPos[x].fname;
			CompetitionPoints[z].text = PositioningScript.FinPos[x].OverallPoints.ToString();
			PositioningScript.FinPos[x].OverallPosition = z + 1;
			Debug.Log(PositioningScript.FinPos[x].OverallPosition + "  " + PositioningScript.FinPos[x].fname);
		}
		
	}

	/// <summary>
	/// Player one's entry is index 0, and its series place picks the trophy and speech. The winner
	/// sees the trophy for ten seconds and then goes to the End Sequence scene. Second and third
	/// then see the game-over image for twelve seconds. Fourth and below get no trophy. Everyone
	/// except the winner returns to the single-player main menu.
	/// </summary>
	public virtual IEnumerator EndSeqSingle()
	{
		audio.clip = GameOverTune;

		TitleText.texture = Player01Text;

		if (PositioningScript.FinPos[0].OverallPosition == 1)
		{
			TrophyMan.active = true;
			EndSpeech.active = true;
			TrophyMan.renderer.material.mainTexture = TrophyGold;
			EndSpeech.renderer.material.mainTexture = SpeechWinner;
			print("Player One Wins Championship!");
			yield return new WaitForSeconds(10);
			Application.LoadLevel("End Sequence");
		}
		else if (PositioningScript.FinPos[0].OverallPosition == 2)
		{
			TrophyMan.active = true;
			EndSpeech.active = true;
			TrophyMan.renderer.material.mainTexture = TrophySilver;
			EndSpeech.renderer.material.mainTexture = Speech2nd;
			print("Player One Comes Second!");
			yield return new WaitForSeconds(10);
			TrophyMan.active = false;
			// Once the trophy is hidden, the speech moves to x = 0.
			Vector3 SpeechPos = EndSpeech.transform.position;
			SpeechPos.x = 0;
			EndSpeech.transform.position = SpeechPos;
			EndSpeech.renderer.material.mainTexture = GameOver;
			if (!audio.isPlaying && GameSetup.g_bMusic)
				audio.Play();
			yield return new WaitForSeconds(12);
			GameSetup.eMenuState = MenuState.SinglePlayer;
			LoadingBanner.active = true;
			Application.LoadLevel("Main Menu");
		}
		else if (PositioningScript.FinPos[0].OverallPosition == 3)
		{
			TrophyMan.active = true;
			EndSpeech.active = true;
			TrophyMan.renderer.material.mainTexture = TrophyBronze;
			EndSpeech.renderer.material.mainTexture = Speech3rd;
			yield return new WaitForSeconds(10);
			TrophyMan.active = false;
			Vector3 SpeechPos = EndSpeech.transform.position;
			SpeechPos.x = 0;
			EndSpeech.transform.position = SpeechPos;
			EndSpeech.renderer.material.mainTexture = GameOver;
			if (!audio.isPlaying && GameSetup.g_bMusic)
				audio.Play();
			yield return new WaitForSeconds(12);
			GameSetup.eMenuState = MenuState.SinglePlayer;
			LoadingBanner.active = true;
			Application.LoadLevel("Main Menu");
		}

		else if (PositioningScript.FinPos[0].OverallPosition >= 4)
		{
			EndSpeech.active = true;
			Vector3 SpeechPos = EndSpeech.transform.position;
			SpeechPos.x = 0;
			EndSpeech.transform.position = SpeechPos;
			EndSpeech.renderer.material.mainTexture = SpeechLoser;
			yield return new WaitForSeconds(10);
			EndSpeech.renderer.material.mainTexture = GameOver;
			if (!audio.isPlaying && GameSetup.g_bMusic)
				audio.Play();
			yield return new WaitForSeconds(12);
			GameSetup.eMenuState = MenuState.SinglePlayer;
			LoadingBanner.active = true;
			Application.LoadLevel("Main Menu");
		}
		
	}
}
