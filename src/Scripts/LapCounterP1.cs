/*
 * Drives one player's lap and race timing for a Unity race scene, showing the counts and times
 * through paired GUIText labels, one plain and one shadow, that always get the same string. Start
 * picks the lap and total-time records for the track held in GameSetup.g_eCurrentTrack, reading
 * the total from PlayerPrefs, and formats them. Each frame, Update reads the lap count from a
 * CheckpointTrigger on the same GameObject, runs the lap clock, and closes each finished lap.
 * Closing a lap starts DisplayLapTime, which may lower the lap record. Update also starts EndRace
 * every frame, which saves records and loads the post-race scene once the final lap is done.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LapCounterP1 : MonoBehaviour
{
	/// <summary>
	/// Start copies the value for the current track into fLapRecord; DisplayLapTime writes a faster
	/// lap back here, and being static it keeps that lower value for later races in the same run.
	/// </summary>
	public static float fLapRecordTrack01 = 27.0f; //Use this if the high scores have not been implemented as of this version
	public static float fLapRecordTrack02 = 21.0f; //Use this if the high scores have not been implemented as of this version
	public static float fLapRecordTrack03 = 26.0f; //Use this if the high scores have not been implemented as of this version
	public static float fLapRecordTrack04 = 24.0f; //Use this if the high scores have not been implemented as of this version
	public static float fLapRecordTrack05 = 44.0f; //Use this if the high scores have not been implemented as of this version
	public static float fLapRecordTrack06 = 36.0f; //Use this if the high scores have not been implemented as of this version
	public static float fLapRecordTrack07 = 64.0f; //Use this if the high scores have not been implemented as of this version
	/// <summary>
	/// Cleared in Start and set true by EndRace only when a time-trial total beats the stored track
	/// record.
	/// </summary>
	[System.NonSerialized] public static bool g_bNewTrackRecordIsSet = false;
	public GameObject ValidLap;
	public GameObject LapCounter;
	public GUIText LapCounterText;
	public GUIText LapCounterTextShadow;
	public GUIText LapRecordText;
	public GUIText LapRecordHeader;
	public GUIText LapRecordTextShadow;
	public GUIText TrackRecord;
	public GUIText TrackRecordShadow;
	public GUIText TrackRecordHeader;
	public GUIText TrackRecordHeaderShadow;
	public int iStartSequenceTime = 9;
	public GUIText LapTimeText;
	public GUIText LapTimeTextShadow;
	public GUIText LastLapText;
	public GUIText LastLapTextShadow;
	/// <summary>
	/// As a static initializer this reads GameSetup.g_iNumberOfLaps once, when the type is first
	/// initialized, not each time a race starts.
	/// </summary>
	public static int iNumberOfLaps = GameSetup.g_iNumberOfLaps;  
	//Determines number of laps - set in Track Selector
	public float[] fAllLapTimes = new float[iNumberOfLaps];  //Array to save all lap times
	//Track Record Times
	public static float fLapTimeTotalTrack01 = 142.0f;
	/// <summary>
	/// The Track01 to Track07 totals are only defaults: Start replaces the current track's value
	/// with the PlayerPrefs entry "Track Record NN" when one exists.
	/// </summary>
	public static float fLapTimeTotalTrack02 = 106.0f;
	public static float fLapTimeTotalTrack03 = 130.0f;
	public static float fLapTimeTotalTrack04 = 124.0f;
	public static float fLapTimeTotalTrack05 = 224.0f;
	public static float fLapTimeTotalTrack06 = 185.0f;
	public static float fLapTimeTotalTrack07 = 320.0f;
	/// <summary>
	/// Lap record for the track being raced, compared against each finished lap in DisplayLapTime.
	/// </summary>
	public static float fLapRecord;
	public GUITexture LoadingBanner; //will appear before loading newt level
	/// <summary>
	/// Static, so the summed race time keeps its value after the post-race scene is loaded.
	/// </summary>
	public static float fLapTimeTotal; //Total lap time at race end
	//Private fields
	bool bValidLapIsTrue;  //simulator bool for making sure last lap was in correct direction
	int iCurrentLap = 1; 
	//local variable for managing laps
	int iMinutes;   //these three ints are all that are needed to display a correct format for times is a 00:00:00 format
	int iSeconds;  //needed for track time
	int iHundredths;
	int iMinutes2;   //needed for current lap time
	int iSeconds2;
	int iHundredths2;
	int iMinutes3; 	//needed for High Score (Track Record time)
	int iSeconds3;
	int iHundredths3;
	/// <summary>
	/// Seconds on the running lap, grown by Time.deltaTime and zeroed when a lap closes.
	/// </summary>
	float fCurrentLapTime = 0; 
	//when counting each lap, needed to reset to 0 at lap end and to handle time conversions
	float fPreviousLap;
	/// <summary>
	/// Set for one frame when CheckTrigger reports a new lap, so Update closes that lap once.
	/// </summary>
	bool bSetLapTime = false;
	bool bCurrentLapReset = false;
	float fLoserCountdown = 5.0f;
	float fWaitBeforeLoadPostRace = 4.0f;
	float fTimeSinceStart = 0;
	public CheckpointTrigger CheckTrigger;
	/// <summary>
	/// Lap number already handled; Update compares it with iCurrentLap to spot a new lap.
	/// </summary>
	public int iOldLap = 1;
		
	/// <summary>
	/// Resets the race total and the record flag, then loads and shows the records for the current
	/// track. It must run before Update, which relies on CheckTrigger and fLapRecord being set
	/// here.
	/// </summary>
	public virtual void  Start (){
		fLapTimeTotal = 0;
		LoadingBanner.active = false;
		// Clearing this static flag keeps a record from an earlier race from carrying over; the
		// GetComponent below must find a CheckpointTrigger on this GameObject, since Update reads
		// it every frame.
		g_bNewTrackRecordIsSet = false;
		
		//Get Track Record Time 
		CheckTrigger = (CheckpointTrigger) gameObject.GetComponent("CheckpointTrigger");
		iOldLap = 1;
		
		// Each track branch does the same steps with its own fields and key. With the default
		// Track01 total of 142.0, minutes = 142/60 = 2, seconds = 142%60 = 22 and hundredths = 0,
		// so the label reads 02:22:00.
		if (GameSetup.g_eCurrentTrack==  CurrentTrack.Track01)
		{
			fLapRecord = fLapRecordTrack01;
			fLapTimeTotalTrack01 = PlayerPrefs.GetFloat("Track Record 01", fLapTimeTotalTrack01);
			iMinutes= (int) (fLapTimeTotalTrack01/60);
			iSeconds= (int) (fLapTimeTotalTrack01%60);
			// Scaling by 100 then taking %100 keeps the two digits after the point, so 142.5 gives
			// 50.
			iHundredths = (int) (fLapTimeTotalTrack01*100%100);
		
		// Only single-player time trial shows the track record; the other modes hide its text,
		// shadow and both headers.
		if (GameSetup.g_eGameMode == GameMode.SinglePlayerTT)
			{
				TrackRecord.text = string.Format("{0:00}:{1:00}:{2:00}",iMinutes, iSeconds, iHundredths);
				TrackRecordShadow.text = string.Format("{0:00}:{1:00}:{2:00}",iMinutes, iSeconds, iHundredths);
			}
		else
			{
				TrackRecord.active = false;
				TrackRecordShadow.active = false;
				TrackRecordHeader.active = false;
				TrackRecordHeaderShadow.active = false;
			}
		}
		
		else if (GameSetup.g_eCurrentTrack==  CurrentTrack.Track02)
		{
			fLapRecord = fLapRecordTrack02;
			fLapTimeTotalTrack02 = PlayerPrefs.GetFloat("Track Record 02", fLapTimeTotalTrack02);
			iMinutes= (int) (fLapTimeTotalTrack02/60);
			iSeconds= (int) (fLapTimeTotalTrack02%60);
			iHundredths = (int) (fLapTimeTotalTrack02*100%100);
		
		if (GameSetup.g_eGameMode == GameMode.SinglePlayerTT)
			{
				TrackRecord.text = string.Format("{0:00}:{1:00}:{2:00}",iMinutes, iSeconds, iHundredths);
				TrackRecordShadow.text = string.Format("{0:00}:{1:00}:{2:00}",iMinutes, iSeconds, iHundredths);
			}
		else
			{
				TrackRecord.active = false;
				TrackRecordShadow.active = false;
				TrackRecordHeader.active = false;
				TrackRecordHeaderShadow.active = false;
			}
		}
		
		else if (GameSetup.g_eCurrentTrack==  CurrentTrack.Track03)
		{
			fLapRecord = fLapRecordTrack03;
			fLapTimeTotalTrack03 = PlayerPrefs.GetFloat("Track Record 03", fLapTimeTotalTrack03);
			iMinutes= (int) (fLapTimeTotalTrack03/60);
			iSeconds= (int) (fLapTimeTotalTrack03%60);
			iHundredths = (int) (fLapTimeTotalTrack03*100%100);
		
		if (GameSetup.g_eGameMode == GameMode.SinglePlayerTT)
			{
				TrackRecord.text = string.Format("{0:00}:{1:00}:{2:00}",iMinutes, iSeconds, iHundredths);
				TrackRecordShadow.text = string.Format("{0:00}:{1:00}:{2:00}",iMinutes, iSeconds, iHundredths);
			}
		else
			{
				TrackRecord.active = false;
				TrackRecordShadow.active = false;
				TrackRecordHeader.active = false;
				TrackRecordHeaderShadow.active = false;
			}
		}
		
		else if (GameSetup.g_eCurrentTrack==  CurrentTrack.Track04)
		{
			fLapRecord = fLapRecordTrack04;
			fLapTimeTotalTrack04 = PlayerPrefs.GetFloat("Track Record 04", fLapTimeTotalTrack04);
			iMinutes= (int) (fLapTimeTotalTrack04/60);
			iSeconds= (int) (fLapTimeTotalTrack04%60);
			iHundredths = (int) (fLapTimeTotalTrack04*100%100);
		
		if (GameSetup.g_eGameMode == GameMode.SinglePlayerTT)
			{
				TrackRecord.text = string.Format("{0:00}:{1:00}:{2:00}",iMinutes, iSeconds, iHundredths);
				TrackRecordShadow.text = string.Format("{0:00}:{1:00}:{2:00}",iMinutes, iSeconds, iHundredths);
			}
		else
			{
				TrackRecord.active = false;
				TrackRecordShadow.active = false;
				TrackRecordHeader.active = false;
				TrackRecordHeaderShadow.active = false;
			}
		}
		
		else if (GameSetup.g_eCurrentTrack==  CurrentTrack.Track05)
		{
			fLapRecord = fLapRecordTrack05;
			fLapTimeTotalTrack05 = PlayerPrefs.GetFloat("Track Record 05", fLapTimeTotalTrack05);
			iMinutes= (int) (fLapTimeTotalTrack05/60);
			iSeconds= (int) (fLapTimeTotalTrack05%60);
			iHundredths = (int) (fLapTimeTotalTrack05*100%100);
		
		if (GameSetup.g_eGameMode == GameMode.SinglePlayerTT)
			{
				TrackRecord.text = string.Format("{0:00}:{1:00}:{2:00}",iMinutes, iSeconds, iHundredths);
				TrackRecordShadow.text = string.Format("{0:00}:{1:00}:{2:00}",iMinutes, iSeconds, iHundredths);
			}
		else
			{
				TrackRecord.active = false;
				TrackRecordShadow.active = false;
				TrackRecordHeader.active = false;
				TrackRecordHeaderShadow.active = false;
			}
		}
		
		else if (GameSetup.g_eCurrentTrack==  CurrentTrack.Track06)
		{
			fLapRecord = fLapRecordTrack06;
			fLapTimeTotalTrack06 = PlayerPrefs.GetFloat("Track Record 06", fLapTimeTotalTrack06);
			iMinutes= (int) (fLapTimeTotalTrack06/60);
			iSeconds= (int) (fLapTimeTotalTrack06%60);
			iHundredths = (int) (fLapTimeTotalTrack06*100%100);
		
		if (GameSetup.g_eGameMode == GameMode.SinglePlayerTT)
			{
				TrackRecord.text = string.Format("{0:00}:{1:00}:{2:00}",iMinutes, iSeconds, iHundredths);
				TrackRecordShadow.text = string.Format("{0:00}:{1:00}:{2:00}",iMinutes, iSeconds, iHundredths);
			}
		else
			{
				TrackRecord.active = false;
				TrackRecordShadow.active = false;
				TrackRecordHeader.active = false;
				TrackRecordHeaderShadow.active = false;
			}
		}
		
		else if (GameSetup.g_eCurrentTrack==  CurrentTrack.Track07)
		{
			fLapRecord = fLapRecordTrack07;
			fLapTimeTotalTrack07 = PlayerPrefs.GetFloat("Track Record 07", fLapTimeTotalTrack07);
			iMinutes= (int) (fLapTimeTotalTrack07/60);
			iSeconds= (int) (fLapTimeTotalTrack07%60);
			iHundredths = (int) (fLapTimeTotalTrack07*100%100);
		
		if (GameSetup.g_eGameMode == GameMode.SinglePlayerTT)
			{
				TrackRecord.text = string.Format("{0:00}:{1:00}:{2:00}",iMinutes, iSeconds, iHundredths);
				TrackRecordShadow.text = string.Format("{0:00}:{1:00}:{2:00}",iMinutes, iSeconds, iHundredths);
			}
		else
			{
				TrackRecord.active = false;
				TrackRecordShadow.active = false;
				TrackRecordHeader.active = false;
				TrackRecordHeaderShadow.active = false;
			}
		}
		// Formats the lap record set above into the 00:00:00 form; the Track01 default of 27.0
		// shows as 00:27:00.
		iMinutes3= (int) (fLapRecord/60);
		iSeconds3= (int) (fLapRecord%60);
		iHundredths3 = (int) (fLapRecord*100%100);
		LapRecordText.text = string.Format("{0:00}:{1:00}:{2:00}",iMinutes3, iSeconds3, iHundredths3);
		LapRecordTextShadow.text = string.Format("{0:00}:{1:00}:{2:00}",iMinutes3, iSeconds3, iHundredths3);
	}
	
	/// <summary>
	/// Runs every frame: it detects finished laps, updates the lap label, advances the lap clock,
	/// closes a finished lap, and refreshes the lap record label.
	/// </summary>
	public virtual void  Update (){
		//Update each lap as it happens
		iCurrentLap = CheckTrigger.iLap + 1;
		
		// iOldLap moves up by one per frame, so if iLap jumped by two, laps are closed over two
		// frames.
		if (iCurrentLap > iOldLap)
		{
			bSetLapTime = true;
			iOldLap++;
		}
		
		// With 3 laps, iLap of 3 gives iCurrentLap 4, which is past the limit and shows RACE OVER.
		if(iCurrentLap <=iNumberOfLaps)
		{
			LapCounterText.text = "LAP " + iCurrentLap + " of " + iNumberOfLaps;
			LapCounterTextShadow.text = "LAP " + iCurrentLap + " of " + iNumberOfLaps;
		}
			
		else if(iCurrentLap>iNumberOfLaps)
		{
			LapCounterText.text = "RACE OVER";
			LapCounterTextShadow.text = "RACE OVER";
		}
		
		// Either way bCurrentLapReset is set, the clock grows by the frame time while
		// LevelSetup.g_bGameInPlay is true; outside play it is held at zero.
		if(LevelSetup.g_bGameInPlay)	
			if (!bCurrentLapReset)
				fCurrentLapTime += Time.deltaTime;
		
			else
				fCurrentLapTime += Time.deltaTime;

		else
			fCurrentLapTime = 0;
		
			
///Convert time into  proper format		
		iMinutes= (int) (fCurrentLapTime/60);
		// Same minutes, seconds and hundredths split as in Start, applied to the running lap.
		iSeconds= (int) (fCurrentLapTime%60);
		iHundredths = (int) (fCurrentLapTime*100%100);
		
		
		LapTimeText.text  = string.Format("{0:00}:{1:00}:{2:00}",iMinutes, iSeconds, iHundredths);
		LapTimeTextShadow.text  = string.Format("{0:00}:{1:00}:{2:00}",iMinutes, iSeconds, iHundredths);
		
		// The body clears bSetLapTime itself, so it runs at most once per frame.
		while(bSetLapTime)
		{
			// The lap time must be captured before fCurrentLapTime is zeroed below.
			fPreviousLap = fCurrentLapTime;
			print(fPreviousLap);
			bSetLapTime = false;
			fCurrentLapTime=0;
			bCurrentLapReset = true;
			fLapTimeTotal = fLapTimeTotal+fPreviousLap;
			// StartCoroutine runs DisplayLapTime up to its first yield at once, so it reads
			// fPreviousLap and may lower fLapRecord before the label refresh below.
			StartCoroutine("DisplayLapTime", null);
			
			// Finishing lap 1 makes iCurrentLap 2, so that lap's time goes into index 0.
			if (iCurrentLap-1<= fAllLapTimes.Length)
			{
				fAllLapTimes[iCurrentLap-2] = fPreviousLap;
			}
		}
		// Rebuilt every frame so a record lowered by DisplayLapTime shows at once.
		iMinutes3= (int) (fLapRecord/60);
		iSeconds3= (int) (fLapRecord%60);
		iHundredths3 = (int) (fLapRecord*100%100);
		
		LapRecordText.text = string.Format("{0:00}:{1:00}:{2:00}",iMinutes3, iSeconds3, iHundredths3);
		LapRecordTextShadow.text = string.Format("{0:00}:{1:00}:{2:00}",iMinutes3, iSeconds3, iHundredths3);
		// A new EndRace coroutine starts every frame; each checks at its start whether the final
		// lap is done.
		StartCoroutine("EndRace",null);	
	}
	
	/// <summary>
	/// Makes copies of the last-lap labels, checks the closed lap against the lap record, saves a
	/// faster lap under "Lap Record NN", flashes the time, then removes the copies.
	/// </summary>
	public virtual IEnumerator  DisplayLapTime (){	
		// Working on copies means the flashes of two laps that close close together each get their
		// own labels.
		GUIText LastLapTextCopy = (GUIText)Object.Instantiate(LastLapText);
		GUIText LastLapTextShadowCopy = (GUIText)Object.Instantiate(LastLapTextShadow);	
		
		iMinutes2= (int) (fPreviousLap/60);
		iSeconds2= (int) (fPreviousLap%60);
		iHundredths2 = (int) (fPreviousLap*100%100);
		// Only a strictly faster lap replaces the record; an equal time counts as a previous lap.
		if (fPreviousLap < fLapRecord)
		{
			fLapRecord = fPreviousLap;
			if (GameSetup.g_eCurrentTrack == CurrentTrack.Track01)
			{
				fLapRecordTrack01 = fLapRecord;
				PlayerPrefs.SetFloat("Lap Record 01", fLapRecordTrack01);
			}
			else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track02)
			{
				fLapRecordTrack02 = fLapRecord;
				PlayerPrefs.SetFloat("Lap Record 02", fLapRecordTrack02);
			}
			else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track03)
			{
				fLapRecordTrack03 = fLapRecord;
				PlayerPrefs.SetFloat("Lap Record 03", fLapRecordTrack03);
			}
			else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track04)
			{
				fLapRecordTrack04 = fLapRecord;
				PlayerPrefs.SetFloat("Lap Record 04", fLapRecordTrack04);
			}
			else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track05)
			{
				fLapRecordTrack05 = fLapRecord;
				PlayerPrefs.SetFloat("Lap Record 05", fLapRecordTrack05);
			}
			else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track06)
			{
				fLapRecordTrack06 = fLapRecord;
				PlayerPrefs.SetFloat("Lap Record 06", fLapRecordTrack06);
			}
			else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track07)
			{
				fLapRecordTrack07 = fLapRecord;
				PlayerPrefs.SetFloat("Lap Record 07", fLapRecordTrack07);
			}
			
			// The time is flashed only while Player01.iPlayerOneDamage is 8 or less; otherwise
			// nothing is shown and only the wait below runs.
			if (Player01.iPlayerOneDamage <= 8)
			{
				// Five cycles of 0.5 s shown and 0.5 s blank flash the time for 5 seconds.
				for(int i = 0; i < 5; i++)
				{
				LastLapTextCopy.text = "LAP RECORD !!!\n" + "   " +  string.Format("{0:00}:{1:00}:{2:00}",iMinutes2, iSeconds2, iHundredths2);
				LastLapTextShadowCopy.text= "LAP RECORD !!!\n" + "   " + string.Format("{0:00}:{1:00}:{2:00}",iMinutes2, iSeconds2, iHundredths2);
				yield return new WaitForSeconds (0.5f);
				LastLapTextCopy.text = " ";
				LastLapTextShadowCopy.text = " ";
				yield return new WaitForSeconds (0.5f);
				}
			}
		}
		
		else if (Player01.iPlayerOneDamage <= 8)
		{
			for(int i = 0; i < 5; i++)
			{
				LastLapTextCopy.text = "PREVIOUS LAP \n" + "   " +  string.Format("{0:00}:{1:00}:{2:00}",iMinutes2, iSeconds2, iHundredths2);
				LastLapTextShadowCopy.text= "PREVIOUS LAP \n" + "   " + string.Format("{0:00}:{1:00}:{2:00}",iMinutes2, iSeconds2, iHundredths2);
				yield return new WaitForSeconds (0.5f);
				LastLapTextCopy.text = " ";
				LastLapTextShadowCopy.text = " ";
				yield return new WaitForSeconds (0.5f);
			}
		}
		
		// After the flashing, or at once when it was skipped, the copies stay 3 more seconds
		// before they are destroyed.
		yield return new WaitForSeconds (3.0f);
		Object.Destroy(LastLapTextCopy.gameObject);
		Object.Destroy(LastLapTextShadowCopy.gameObject);	
	}
	
	/// <summary>
	/// Once the last lap is finished, stops the player; in grand prix and single race it then waits
	/// and loads the post-race scene, and in time trial it first stores a faster race total as the
	/// track record.
	/// </summary>
	public virtual IEnumerator  EndRace (){
		if(LevelSetup.g_bGameInPlay)
		{
			// The race counts as over only when iCurrentLap is exactly one past the lap count; any
			// other lap number sets the player active again.
			if (iCurrentLap == iNumberOfLaps+1)
				Player01.g_bPlayer01Active = false;
			else
				Player01.g_bPlayer01Active = true;
			
			if (GameSetup.g_eGameMode == GameMode.SinglePlayerGP ||  GameSetup.g_eGameMode == GameMode.SinglePlayerSR)
			{
				if (!Player01.g_bPlayer01Active)
				{
				yield return new WaitForSeconds(fWaitBeforeLoadPostRace);
			
				// Save runs after the wait and before LoadLevel, so the records set during the
				// race reach PlayerPrefs first.
				PlayerPrefs.Save();
			
				LoadingBanner.active = true;
				Application.LoadLevel("Post-Race Screen");
				}
			}
			else if (GameSetup.g_eGameMode == GameMode.SinglePlayerTT)
			{
				if(!Player01.g_bPlayer01Active)
				{
					// The total is stored only when it is strictly below the current track's
					// record; the flag then tells the post-race scene a record was set.
					if (GameSetup.g_eCurrentTrack == CurrentTrack.Track01 && (fLapTimeTotal < fLapTimeTotalTrack01))
					{
						fLapTimeTotalTrack01 = fLapTimeTotal;
						PlayerPrefs.SetFloat("Track Record 01", fLapTimeTotalTrack01);
						g_bNewTrackRecordIsSet = true;
					}
					else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track02 && (fLapTimeTotal < fLapTimeTotalTrack02))
					{
						fLapTimeTotalTrack02 = fLapTimeTotal;
						PlayerPrefs.SetFloat("Track Record 02", fLapTimeTotalTrack02);
						g_bNewTrackRecordIsSet = true;
					}
					else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track03 && (fLapTimeTotal < fLapTimeTotalTrack03))
					{
						fLapTimeTotalTrack03 = fLapTimeTotal;
						PlayerPrefs.SetFloat("Track Record 03", fLapTimeTotalTrack03);
						g_bNewTrackRecordIsSet = true;
					}
					else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track04 && (fLapTimeTotal < fLapTimeTotalTrack04))
					{
						fLapTimeTotalTrack04 = fLapTimeTotal;
						PlayerPrefs.SetFloat("Track Record 04", fLapTimeTotalTrack04);
						g_bNewTrackRecordIsSet = true;
					}
					else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track05 && (fLapTimeTotal < fLapTimeTotalTrack05))
					{
						fLapTimeTotalTrack05 = fLapTimeTotal;
						PlayerPrefs.SetFloat("Track Record 05", fLapTimeTotalTrack05);
						g_bNewTrackRecordIsSet = true;
					}
					else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track06 && (fLapTimeTotal < fLapTimeTotalTrack06))
					{
						fLapTimeTotalTrack06 = fLapTimeTotal;
						PlayerPrefs.SetFloat("Track Record 06", fLapTimeTotalTrack06);
						g_bNewTrackRecordIsSet = true;
					}
					else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track07 && (fLapTimeTotal < fLapTimeTotalTrack07))
					{
						fLapTimeTotalTrack07 = fLapTimeTotal;
						PlayerPrefs.SetFloat("Track Record 07", fLapTimeTotalTrack07);
						g_bNewTrackRecordIsSet = true;
					}
					// The same 4-second wait, save, banner and scene load as in grand prix and
					// single race.
					yield return new WaitForSeconds(fWaitBeforeLoadPostRace);
			
					PlayerPrefs.Save();
			
					LoadingBanner.active = true;
					Application.LoadLevel("Post-Race Screen");				
				}
			}
		}
	}
}
