using UnityEngine;

/// <summary>
/// AI car that drives forward and steers toward its Waypoints in order. The length of the Inspector
/// array decides how many named waypoints are fetched.
/// </summary>
[System.Serializable()]
public class AICar03 : MonoBehaviour
{
	/// <summary>
	/// This is static, so all AICar03 instances share it.
	/// </summary>
	public static float g_fSpeed;
	public GameObject[] Waypoints;

	//fSpeed == float to store Vehicle Speed
	float fSpeed;
	float fAcceleration;
	float fMaxSpeed;
	float fMinSpeed;
	float fBrakeForce;
	

	bool bCarIsBraking;
	bool bWaypointHit;

	int iIndex = 0;

	Quaternion qRotation;
	float fRotationSpeed = 5f;

	float fInitialAccelBoost = 1f;
	float fSpeedMultiplier = 75f;
	float fBrakeMultiplier = 75f;

	//Acceleration per Difficulty
	float fAccelerationEasy;
	float fAccelerationMedium;
	float fAccelerationHard;
	
	//Max Speed per Difficulty
	float fMaxSpeedEasy;
	float fMaxSpeedMedium;
	float fMaxSpeedHard;
	
	//Min Speed per Difficulty
	float fMinSpeedEasy;
	float fMinSpeedMedium;
	float fMinSpeedHard;
	
	//Brake Force per Difficulty
	float fBrakeForceEasy;
	float fBrakeForceMedium;
	float fBrakeForceHard;

	void OnTriggerEnter(Collider other)
	{
		// Any trigger tagged Waypoints03 moves on to the next target, not only the one being
		// steered at. The index wraps to 0 after the last.
		if(other.gameObject.CompareTag("Waypoints03"))
		{
			print(Waypoints[iIndex]);
			if(iIndex < Waypoints.Length - 1)
				iIndex++;
			else
				iIndex = 0;
		}
	}//end of OnTriggerEnter

	void OnTriggerStay(Collider other)
	{
		if(other.gameObject.CompareTag("BrakeZones"))
			bCarIsBraking = true;
	}//end of OnTriggerStay

	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.CompareTag  ("BrakeZones"))
			bCarIsBraking = false;
	}//end of OnTriggerExit

	void Start()
	{
		
		if(GameSetup.g_iDifficulty == 0)//Easy
		{
			fAccelerationEasy = 0.18f;
			fMaxSpeedEasy = 40f;
			fMinSpeedEasy = 17f;
			fBrakeForceEasy = 0.75f;	
			fMaxSpeed = fMaxSpeedEasy;
			fMinSpeed = fMinSpeedEasy;
			fBrakeForce = fBrakeForceEasy;
		}//end of easy
		
		else if(GameSetup.g_iDifficulty == 1)
		{
			fAccelerationMedium = 0.23f;
			fMaxSpeedMedium = 44f;
			fMinSpeedMedium = 22f;
			fBrakeForceMedium = 0.5f;		
			fMaxSpeed = fMaxSpeedMedium;
			fMinSpeed = fMinSpeedMedium;
			fBrakeForce = fBrakeForceMedium;
		}//end of medium
		
		else if(GameSetup.g_iDifficulty == 2)
		{
			fAccelerationHard = 0.28f;
			fMaxSpeedHard = 48f;
		    fMinSpeedHard = 25;
			fBrakeForceHard = 0.3f;		
			fMaxSpeed = fMaxSpeedHard;
			fMinSpeed = fMinSpeedHard;
			fBrakeForce = fBrakeForceHard;
		}//end of hard
		
		// The boost holds until LevelSetup.g_bAICarSpeedReset is set: 1 * 75 = 75 speed per
		// second, against 0.18 * 75 = 13.5 on easy.
		fAcceleration = fInitialAccelBoost;
		FillWaypointsArray();
		
	}//end of Start

	void Update() 
	{
		// This is stored before this frame's speed change, so it shows the previous frame's value.
		g_fSpeed = fSpeed;
		
		if(LevelSetup.g_bAICarSpeedReset == true)
		{
			if(GameSetup.g_iDifficulty == 0)
				fAcceleration = fAccelerationEasy;
			else if(GameSetup.g_iDifficulty == 1)
				fAcceleration = fAccelerationMedium;
			else
				fAcceleration = fAccelerationHard;
			
		}//end of if AICarSpeedReset
		
		if(!LevelSetup.g_bGameIsPaused && LevelSetup.g_bGameInPlay == true)
		{
			if(!bCarIsBraking)
			{
				// The check happens before adding, so speed may overshoot fMaxSpeed by one step,
				// e.g. 75 / 60 = 1.25 at 60 fps.
				if(fSpeed < fMaxSpeed)
					fSpeed += (fAcceleration * fSpeedMultiplier) * Time.deltaTime;
			}//end of if !bCarIsBraking
			
			else
			{

				// Speed may likewise end one step below fMinSpeed. Hard brakes at 0.3 * 75 = 22.5
				// per second.
				if(fSpeed >= fMinSpeed)
					fSpeed -= (fBrakeForce * fBrakeMultiplier) * Time.deltaTime;
			}//end of else !bCarIsBRaking
			
			transform.Translate(0, 0, fSpeed * Time.deltaTime);
			
			qRotation = Quaternion.LookRotation(Waypoints[iIndex].transform.position - transform.position);
			
			// At 60 fps the car covers about 5/60 ≈ 8% of the remaining angle per frame.
			transform.rotation = Quaternion.Slerp(transform.rotation, qRotation, Time.deltaTime * fRotationSpeed);
		}//end of if !bIsPaused && bGameInPlay == true
		
	}//end of Update
	
	/// <summary>
	/// This overwrites the Inspector entries with Waypoint_0C, Waypoint_1C and so on. A missing or
	/// inactive one makes Find return null, and .gameObject then throws.
	/// </summary>
	public void FillWaypointsArray()
	{
		for(int F = 0; F < Waypoints.Length; F++)
		{
			Waypoints[F] = GameObject.Find("Waypoint_" + F + "C").gameObject;
		}
	}//end of FillWaypointsArray
	
}//end of AICar03
