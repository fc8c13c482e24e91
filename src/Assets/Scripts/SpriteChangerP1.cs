/*
 * Animates player one's car by swapping the renderer's main texture between two frames of a pose,
 * with a delay that shrinks as speed rises. Update reads the shared Player01 state to pick that
 * delay, then starts SpinWheels each frame the car is not crashing. SpinWheels picks a texture set
 * from the boost and turning flags, waits the delay, and switches to the other frame of that pose.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpriteChangerP1 : MonoBehaviour {

	public Texture turningLeft;
	public Texture turningRight;
	
	public Texture turningLeft2;
	public Texture turningRight2;
	
	public Texture drivingStraight;
	public Texture drivingStraight2;
	
	public Texture drivingStraightBoosting;
	public Texture drivingStraight2Boosting;
	
	public Texture turningLeftBoosting;
	public Texture turningRightBoosting;
	
	public Texture turningLeft2Boosting;
	public Texture turningRight2Boosting;
	
	/// <summary>
	/// This is the number of seconds SpinWheels waits before a flip; it is 0 until Update first
	/// assigns it.
	/// </summary>
	private float fWheelSpeed;
	private float fSlowWheelSpeed;
	private float fMediumWheelSpeed;
	private float fFastWheelSpeed;
	
	/// <summary>
	/// Smaller delays flip faster, so the fast value 0.02 s is ten times quicker than the slow 0.2
	/// s.
	/// </summary>
	public SpriteChangerP1 () {
		fSlowWheelSpeed = 0.2f;
		fMediumWheelSpeed = 0.1f;
		fFastWheelSpeed = 0.02f;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		if (!Player01.g_bBoostEnabled)
		{
			// Speed of 0 or less without boost matches no branch and keeps the previous delay; a
			// speed exactly equal to g_fCarLowSpeed takes the medium 0.1 s case.
			if ((Player01.g_fSpeed > 0) && (Player01.g_fSpeed < Player01.g_fCarLowSpeed))
			{		
				fWheelSpeed = fSlowWheelSpeed;
			}
			
			else if ((Player01.g_fSpeed >= Player01.g_fCarLowSpeed) && (Player01.g_fSpeed < Player01.g_fCarMediumSpeed))
			{
				fWheelSpeed = fMediumWheelSpeed;
			}
			
			else if (Player01.g_fSpeed >= Player01.g_fCarMediumSpeed)
			{
				fWheelSpeed = fFastWheelSpeed;
			}
		}
		
		
		else
		{
			fWheelSpeed = fFastWheelSpeed;
		}
		
		if (!Player01.g_bCarIsCrashing)
		{
			// While crashing no new run starts, but runs already waiting still finish their flip.
			StartCoroutine("SpinWheels");
		}
		

	}
	
	public virtual System.Collections.IEnumerator SpinWheels () {
	
		if ((Player01.g_bBoostEnabled) && (Player01.g_fSpeed > 0))
		{
			if ((!Player01.g_bPlayerOneIsTurningLeft) && (!Player01.g_bPlayerOneIsTurningRight))
			{
				// The target frame is chosen before the wait: if the texture is not this pose's
				// first frame, for example just after another pose, it goes to the first frame,
				// otherwise to the second.
				if (renderer.material.mainTexture == drivingStraightBoosting)
				{
					yield return new WaitForSeconds(fWheelSpeed);
					renderer.material.mainTexture = drivingStraight2Boosting;
				}
				
				else
				{
					yield return new WaitForSeconds(fWheelSpeed);
					renderer.material.mainTexture = drivingStraightBoosting;
				}
			}
			
			else if (Player01.g_bPlayerOneIsTurningLeft)
			{
				// This branch is reached when turning left even if the right flag is also set,
				// because left is tested first.
				if (renderer.material.mainTexture == turningLeftBoosting)
				{
					yield return new WaitForSeconds(fWheelSpeed);
					renderer.material.mainTexture = turningLeft2Boosting;
				}
				
				else
				{
					yield return new WaitForSeconds(fWheelSpeed);
					renderer.material.mainTexture = turningLeftBoosting;
				}
			}
			
			else if (Player01.g_bPlayerOneIsTurningRight)
			{
				if (renderer.material.mainTexture == turningRightBoosting)
				{
					yield return new WaitForSeconds(fWheelSpeed);
					renderer.material.mainTexture = turningRight2Boosting;
				}
				
				else
				{
					yield return new WaitForSeconds(fWheelSpeed);
					renderer.material.mainTexture = turningRightBoosting;
				}
			}
		}
		
		else if ((!Player01.g_bBoostEnabled) && (Player01.g_fSpeed > 0))
		{
			if ((!Player01.g_bPlayerOneIsTurningLeft) && (!Player01.g_bPlayerOneIsTurningRight))
			{
				if (renderer.material.mainTexture == drivingStraight)
				{
					yield return new WaitForSeconds(fWheelSpeed);
					renderer.material.mainTexture = drivingStraight2;
				}
				
				else
				{
					yield return new WaitForSeconds(fWheelSpeed);
					renderer.material.mainTexture = drivingStraight;
				}
			}
			
			else if (Player01.g_bPlayerOneIsTurningLeft)
			{
				if (renderer.material.mainTexture == turningLeft)
				{
					yield return new WaitForSeconds(fWheelSpeed);
					renderer.material.mainTexture = turningLeft2;
				}
				
				else
				{
					yield return new WaitForSeconds(fWheelSpeed);
					renderer.material.mainTexture = turningLeft;
				}
			}
			
			else if (Player01.g_bPlayerOneIsTurningRight)
			{
				if (renderer.material.mainTexture == turningRight)
				{
					yield return new WaitForSeconds(fWheelSpeed);
					renderer.material.mainTexture = turningRight2;
				}
				
				else
				{
					yield return new WaitForSeconds(fWheelSpeed);
					renderer.material.mainTexture = turningRight;
				}
			}
		}
		
		else
		{
			// Speed of zero or less, with or without boost, shows drivingStraight at once without
			// waiting.
			renderer.material.mainTexture = drivingStraight;
		}
	}
	
	public virtual void Main () {
		
	}
}
