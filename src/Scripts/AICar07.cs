/*
 * Drives a non-physics AI car round a loop of scene waypoints. Start sets acceleration, speed
 * limits and brake force by difficulty and fills the waypoint array by name. Each Update while the
 * game is in play and unpaused then accelerates or brakes, moves the car forward and turns it
 * toward the current waypoint. Trigger callbacks advance that waypoint and toggle braking inside
 * brake zones.
 */
using UnityEngine;

[System.Serializable]
public class AICar07 : MonoBehaviour {

    /// <summary>
    /// Length must be set beforehand, because FillWaypointsArray only fills slots that already
    /// exist.
    /// </summary>
    public GameObject[] Waypoints;
	private float fSpeed, fAcceleration, fMaxSpeed, fMinSpeed, fBrakeForce;
	/// <summary>
	/// Static, so all instances share it and whichever updates last each frame sets the value.
	/// </summary>
	public static float g_fSpeed;
	private bool bCarIsBraking, bWaypointHit;
	private int iIndex;
	private Quaternion qRotation;
	private float fRotationSpeed = 5;
	private float fSpeedMultiplier = 75, fBrakeMultiplier = 75;
	//Car07 speeds per difficulty
	private float fAccelerationEasy, fAccelerationMedium, fAccelerationHard,
				  fMaxSpeedEasy, fMaxSpeedMedium, fMaxSpeedHard,
				  fMinSpeedEasy, fMinSpeedMedium,fMinSpeedHard,
				  fBrakeForceEasy, fBrakeForceMedium, fBrakeForceHard;

	public void OnTriggerEnter( Collider other )
	{
		if (other.gameObject.CompareTag("Waypoints07"))
		{
			print(Waypoints[iIndex]);
			if (iIndex < Waypoints.Length - 1)
				iIndex++;
			else
				iIndex = 0;
		}

	}
	public void OnTriggerStay( Collider other )
	{
		if (other.gameObject.CompareTag("BrakeZones"))
		{
			bCarIsBraking = true;
		}

	}

	public void OnTriggerExit( Collider other )
	{
		if (other.gameObject.CompareTag("BrakeZones"))
		{
			bCarIsBraking = false;
		}
	}

	public void Start () 
	{
		// A difficulty outside 0 to 2 leaves every value at zero, so the car never gains speed.
		if (GameSetup.g_iDifficulty == 0)
		{
			fAccelerationEasy = 0.14f;
			fMaxSpeedEasy = 36;
			fMinSpeedEasy = 16;
			fBrakeForceEasy = 0.75f;
			
			fAcceleration = fAccelerationEasy;
			fMaxSpeed = fMaxSpeedEasy;
			fMinSpeed = fMinSpeedEasy;
			fBrakeForce = fBrakeForceEasy;
		}
		
		else if (GameSetup.g_iDifficulty == 1)
		{
			fAccelerationMedium = 0.19f;
			fMaxSpeedMedium = 40;
			fMinSpeedMedium = 21;
			fBrakeForceMedium = 0.5f;
			
			fAcceleration = fAccelerationMedium;
			fMaxSpeed = fMaxSpeedMedium;
			fMinSpeed = fMinSpeedMedium;
			fBrakeForce = fBrakeForceMedium;
		}
		
		else if (GameSetup.g_iDifficulty == 2)
		{
			fAccelerationHard = 0.24f;
			fMaxSpeedHard = 44;
			fMinSpeedHard = 23.5f;
			fBrakeForceHard = 0.3f;
			
			fAcceleration = fAccelerationHard;
			fMaxSpeed = fMaxSpeedHard;
			fMinSpeed = fMinSpeedHard;
			fBrakeForce = fBrakeForceHard;
		}

		FillWaypointsArray();
	}


	public void Update () 
	{
		g_fSpeed = fSpeed;

		if (!LevelSetup.g_bGameIsPaused && LevelSetup.g_bGameInPlay) {

if (!bCarIsBraking)
	{
		if (!(fSpeed >= fMaxSpeed)) {
			
			// Easy: 0.14 × 75 = 10.5 units per second gained each second, about 3.4 s from 0 to
			// 36. The cap is tested before adding, so one frame can push speed past it.
			fSpeed += (fAcceleration * fSpeedMultiplier) * Time.deltaTime;
		}
				
	}

	else
	{
		//if we're braking, apply the braking force until we hit the minimum speed.
		if (!(fSpeed < fMinSpeed)) {
			fSpeed -= (fBrakeForce * fBrakeMultiplier) * Time.deltaTime;	
		}
				
	}

			transform.Translate(0, 0, (fSpeed * Time.deltaTime));

			//Fancy AI stuff!
			qRotation = Quaternion.LookRotation(Waypoints[iIndex].transform.position - transform.position);
			// At 60 fps t is about 0.083, so each frame turns roughly 8% of the remaining angle.
			transform.rotation = Quaternion.Slerp(transform.rotation, qRotation, Time.deltaTime * fRotationSpeed);
		}

	}

	public void FillWaypointsArray()
	{
		//fills the waypoint array for this script
		for(var i = 0; i < Waypoints.Length; i++)	Waypoints[i] = GameObject.Find("Waypoint_" + i + "G").gameObject;
	}
}
