/*
 * Plays the tyre-screech clip while player one is crashing, provided sound effects are on, the
 * player is active and the game is not paused. The pitch goes up from 1.0 to 1.1 above a speed
 * threshold.
 */
using UnityEngine;

[System.Serializable]
public class TireScreechP1 : MonoBehaviour {
	
	public AudioClip TyreScreech;
	public float fMinimumScreechSpeed;
	public float fSpeedSquealThreshold;

	private float fLowSpeedSquealPitch;
	private float fHighSpeedSquealPitch;
	
	public TireScreechP1 () {
		fMinimumScreechSpeed = 10;
		fSpeedSquealThreshold = 30;
		fLowSpeedSquealPitch = 1.0f;
		fHighSpeedSquealPitch = 1.1f;
	}

	// Use this for initialization
	public virtual void Start () {
	
		audio.volume = 0.35f;
		audio.clip = TyreScreech;
		audio.pan = 0.0f;
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
		if ((Player01.g_bPlayer01Active) && (!LevelSetup.g_bGameIsPaused))
		{
			
			// A speed exactly at the threshold (30 by default) still gets the low pitch.
			if (Player01.g_fSpeed <= fSpeedSquealThreshold)
			{
				audio.pitch = fLowSpeedSquealPitch;
			}
			
			else
			{
				audio.pitch = fHighSpeedSquealPitch;
			}
		
			if (GameSetup.g_bSoundFX)
			{
				if (Player01.g_bCarIsCrashing)
				{
					// The isPlaying check stops the clip from restarting every frame while the
					// crash lasts.
					if (!audio.isPlaying)
						audio.Play();
				}
				
				else
				{
					audio.Stop();
				}
			}
		
		}
		
		else
		{
			audio.Stop();
		}
	
	}
	
	public virtual void Main () {
		
	}
}
