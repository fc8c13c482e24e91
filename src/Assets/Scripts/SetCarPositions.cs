/*
 * Moves the object to a fixed start position once, when it starts. The position is chosen by the
 * current track (seven cases) and by whether the mode is single-player time trial. Time trial sets
 * both x and z. Other modes set one axis, x on most tracks and z on Track04, and keep the rest of
 * the position from the scene. The y coordinate is never changed, and a track outside the seven
 * cases leaves the object where it was placed.
 */
using UnityEngine;

[System.Serializable]
public class SetCarPositions : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
	
		if (GameSetup.g_eCurrentTrack == CurrentTrack.Track01)
		{
			if (GameSetup.g_eGameMode == GameMode.SinglePlayerTT)
			{
				// Position is a struct, so each assignment builds a whole Vector3 and copies the
				// axes it keeps from the current position; after this line x is -162.4, and the
				// next line reads that x back while replacing z, giving (-162.4, y, -32.51).
				gameObject.transform.position = new Vector3(-162.4f, gameObject.transform.position.y, gameObject.transform.position.z);
				gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -32.51f);
				// Logs the new x, -162.4, to the console; only this track's time-trial case
				// prints.
				print (gameObject.transform.position.x);
			}
			
			else
			{
				// Outside time trial only x moves, so z keeps whatever the scene gave the object.
				gameObject.transform.position = new Vector3(-144.2054f, gameObject.transform.position.y, gameObject.transform.position.z);
			}
		}
		
		else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track02)
		{
			if (GameSetup.g_eGameMode == GameMode.SinglePlayerTT)
			{
				gameObject.transform.position = new Vector3(-1.2f, gameObject.transform.position.y, gameObject.transform.position.z);
				gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -91.42f);
			}
			
			else
			{
				gameObject.transform.position = new Vector3(18.93833f, gameObject.transform.position.y, gameObject.transform.position.z);
			}
		}
		
		else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track03)
		{
			if (GameSetup.g_eGameMode == GameMode.SinglePlayerTT)
			{
				gameObject.transform.position = new Vector3(21.5f, gameObject.transform.position.y, gameObject.transform.position.z);
				gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -164.6f);
			}
			
			else
			{
				gameObject.transform.position = new Vector3(41.6f, gameObject.transform.position.y, gameObject.transform.position.z);
			}
		}
		
		else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track04)
		{
			if (GameSetup.g_eGameMode == GameMode.SinglePlayerTT)
			{
				// Here z is set before x, unlike the other tracks; each line touches one axis, so
				// the result is the same, (158.5, y, 61.35).
				gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 61.35f);
				gameObject.transform.position = new Vector3(158.5f, gameObject.transform.position.y, gameObject.transform.position.z);
			}
			
			else
			{
				// This is the only track where the non-time-trial case sets z instead of x.
				gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 41.2f);
			}
		}
		
		else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track05)
		{
			if (GameSetup.g_eGameMode == GameMode.SinglePlayerTT)
			{
				gameObject.transform.position = new Vector3(118.8f, gameObject.transform.position.y, gameObject.transform.position.z);
				gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -179f);
			}
			
			else
			{
				gameObject.transform.position = new Vector3(138.4152f, gameObject.transform.position.y, gameObject.transform.position.z);
			}
		}
		
		else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track06)
		{
			if (GameSetup.g_eGameMode == GameMode.SinglePlayerTT)
			{
				gameObject.transform.position = new Vector3(-48f, gameObject.transform.position.y, gameObject.transform.position.z);
				gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -147.3f);
			}
			
			else
			{
				gameObject.transform.position = new Vector3(-27.9f, gameObject.transform.position.y, gameObject.transform.position.z);
			}
		}
		
		else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track07)
		{
			if (GameSetup.g_eGameMode == GameMode.SinglePlayerTT)
			{
				gameObject.transform.position = new Vector3(-15.1f, gameObject.transform.position.y, gameObject.transform.position.z);
				gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 183.2f);
			}
			
			else
			{
				gameObject.transform.position = new Vector3(-34.73f, gameObject.transform.position.y, gameObject.transform.position.z);
			}
		}
	
	}
	
	public virtual void Main () {
	
	}
}
