/*
 * Ranks the racers every frame and writes the result to player one's position display and to the
 * static FinPos table, which the results screen reads after the race. Each Update runs a fixed
 * pipeline: update the wrecked and finished flags, reset Points, copy progress from the cars,
 * measure distance to the next checkpoint line, subtract one Point per rival beaten, then copy
 * Points into FinPos. Points is a zero-based place, with 0 as the leader, and it also indexes the
 * Positions textures. If player one is wrecked without finishing, the places are frozen and the
 * pipeline stops.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PositioningScript : MonoBehaviour
{
	
	
	public Racer[] Racers;

	public GameObject[] LineStartPoints;

	public GameObject[] LineEndPoints;

	public Texture[] Positions;

	public Texture TimeTrial;

	public GUITexture Player1Position;

	
	public int iNUMLAPS;

	
	
	public int iNUMPLAYERS;

	
	
	public int iNUMINDEXES;

	public int iWRECKEDINDEX;

	public int iPLAYERONE;
	
	
	public int iNumbWrecked;

	public Names Names;

	public Player01 P1Script;

	public bool bPositionSet;

	public bool bEnded;

	/// <summary>
	/// Static, so it survives scene loads and keeps OverallPoints across the tracks of a series.
	/// Entries are indexed by racer and hold that racer's place, name and status. There is room for
	/// eight.
	/// </summary>
	[NonSerialized]
	public static FinishedPositions[] FinPos = new FinishedPositions[8];

	/// <summary>
	/// Order matters here. SetArray needs Names to label new entries. CheckGameMode runs after
	/// SetArray, so all eight FinPos entries exist even when multiplayer time trial then cuts the
	/// count to two.
	/// </summary>
	public virtual void Start()
	{
		
		iNUMPLAYERS = 8;
		iNUMLAPS = GameSetup.g_iNumberOfLaps;
		iNUMINDEXES = iNUMPLAYERS - 1;
		iPLAYERONE = 0;
		P1Script = (Player01)Racers[iPLAYERONE].Character.GetComponent(typeof(Player01));
		Names = (Names)GameObject.Find("Cars").GetComponent("Names");
		FillArrays();
		SetArray();
		CheckGameMode();
		
		InvokeRepeating("SetPositionTexture",0,0.5f);

		// Only the first track clears series totals. On later tracks, entries made earlier keep
		// their OverallPoints.
		if (GameSetup.g_eCurrentTrack == CurrentTrack.Track01)
		{
			for (int x = 0; x < FinPos.Length; x++)
			{
				FinPos[x].OverallPoints = 0;
			}
		}
	}

	public virtual void Update()
	{

		if (!bPositionSet)
		{
			SetInitialTextures();
		}

		// ResetPoints must come before GetPoints, which only subtracts. Checkpoint must come
		// before DistanceLoop, which reads NextCheckpoint. CheckEnd comes last so it sees this
		// frame's wreck flag and fresh Points.
		if (!bEnded)
		{
			CheckWrecked();
			CheckFinished();
			ResetPoints();
			Checkpoint();
			DistanceLoop();
			GetPoints();
			SetCurrentPoints();
			CheckEnd();
		}

	}

	public virtual void SetArray()
	{
		for (int x = 0; x < iNUMPLAYERS; x++)
		{
			if (FinPos[x] == null) //Only sets up FinishedPositions if the array has not been layed out for them yet by another script
			{			
				FinPos[x] = new FinishedPositions(); 
				FinPos[x].fname = Names.dk[x];
			}	
			FinPos[x].bWrecked = false;
			FinPos[x].bFinished = false;
		}
	}

	public virtual void SetInitialTextures() //Due to the way that sometimes P1Position does not start off in the scene, needs to full check for it constantly
	{
		GameObject PosMan = GameObject.Find("Player Position Display (P1)(Clone)");
		if (PosMan != null)
		{
			Player1Position = PosMan.guiTexture; //Finds the "Prefab clone", as this is the top one GameObject.Find always seems to find it rather than the prefab       
			bPositionSet = true;
		}
	}

	public virtual void CheckEnd()
	{
		// Setting bEnded stops every later Update step, so the places stay as SetFinalPositions
		// leaves them.
		if (FinPos[iPLAYERONE].bWrecked == true && Racers[iPLAYERONE].Finished == false)
		{
			SetFinalPositions(0, 1);
			bEnded = true;
		}

	}

	/// <summary>
	/// Player one is wrecked and already placed last, so every racer who was behind player one
	/// moves up a place to close the gap. Example: if player one held Points 3, a racer on 5
	/// becomes 4 and a racer on 2 stays 2.
	/// </summary>
	public virtual void SetFinalPositions(int PlayersWrecked, int NumPlayers)
	{
		if (PlayersWrecked == iPLAYERONE)
		{
			for (int z = NumPlayers; z < iNUMPLAYERS; z++)
			{

				FinPos[z].fposition = Racers[z].Points;
				if (FinPos[z].fposition > Racers[PlayersWrecked].Points)
				{
					FinPos[z].fposition = FinPos[z].fposition - 1;
				}			
			}
		}
	}

	public virtual void CheckWrecked()
	{
		if (P1Script.bCarDestroyed == true && FinPos[iPLAYERONE].bWrecked == false)
		{
			FinPos[iPLAYERONE].bWrecked = true;
			Racers[iPLAYERONE].bWrecked = true;
			// The first wreck takes the last index, which is 7 with eight racers. Each later wreck
			// takes the place above.
			FinPos[iPLAYERONE].fposition = iNUMINDEXES - iNumbWrecked;
			iNumbWrecked++;
			Debug.Log(FinPos[iPLAYERONE].fposition);
		}

	}

	//When a racer completes the laps, marks them as finished and gives them finished points
	public virtual void CheckFinished()
	{
		for (int z = 0; z < iNUMPLAYERS; z = z + 1)
		{
			
			if (Racers[z].Laps >= iNUMLAPS)
			{
				// The flag is set before counting, and racers are scanned in index order. So two
				// racers finishing in the same frame still get different places: with racers 2 and
				// 5, racer 2 is counted first and does not yet see 5 as finished, and then 5
				// counts 2.
				if (Racers[z].Finished == false)
				{
					Racers[z].Finished = true;
					FinPos[z].bFinished = true;
					
					for (int y = 0; y < iNUMPLAYERS; y = y + 1)
					{			
						//Essentially, this gives the drivers finished points based on the number of drivers who have finished before them.
						//This gives the winner 0, the second 1, etc.
						
						

						if (z == y) {
							continue;
						}
						if (Racers[y].Finished == true)
						{
							Racers[z].FinishedPoints = Racers[z].FinishedPoints + 1;
						}
					}

				}
			}
		}
	}

	public virtual void FillArrays()
	{
		// Array lengths come from the inspector. Each index needs matching Checkpoint_iS and
		// Checkpoint_iE objects in the scene, because Find returns null for a missing name.
		for (int i = 0; i < LineStartPoints.Length; i++)
		{
			LineStartPoints[i] = GameObject.Find("Checkpoint_" + i + "S").gameObject;
		}

		for (int i = 0; i < LineEndPoints.Length; i++)
		{
			LineEndPoints[i] = GameObject.Find("Checkpoint_" + i + "E").gameObject;
		}
	}

	/// <summary>
	/// Each unfinished racer starts at iNUMINDEXES and loses one Point for each rival it is ahead
	/// of. Ahead means more laps; or equal laps and more checkpoints; or both equal and a smaller
	/// DistanceToNext. Leading all seven rivals gives 7 - 7 = 0.
	/// </summary>
	public virtual void GetPoints()
	{
		for (int x = 0; x < iNUMPLAYERS; x = x + 1)
		{

			if (Racers[x].Finished == true)
			{
				
				continue;
			}

			for (int y = 0; y < iNUMPLAYERS; y = y + 1)
			{

				if (x == y) {
					continue;
				}
				if (Racers[x].Laps > Racers[y].Laps)
				{
					Racers[x].Points = Racers[x].Points - 1;
				}

				else if (Racers[x].Laps == Racers[y].Laps)
				{
					

					if (Racers[x].CheckpointsReached > Racers[y].CheckpointsReached)
					{
						Racers[x].Points = Racers[x].Points - 1;
					}

					else if (Racers[x].CheckpointsReached == Racers[y].CheckpointsReached)
					{
						if (Racers[x].DistanceToNext < Racers[y].DistanceToNext)
						{
							Racers[x].Points = Racers[x].Points - 1;
						}
					}

				}

			}


		}
	}


	public virtual void SetPositionTexture()
	{
		// Called every half second by InvokeRepeating. The display may not exist yet, and
		// Positions needs an entry for every possible Points value.
		if (Player1Position != null)
		{
			Player1Position.texture = Positions[Racers[iPLAYERONE].Points];
		}
	}

	//Works out distance to next checkpoint for each racer, using perpendicular distance from the line to the point
	//https://stackoverflow.com/questions/849211/shortest-distance-between-a-point-and-a-line-segment

	public virtual void DistanceLoop()
	{
		for (int z = 0; z < iNUMPLAYERS; z++)
		{

			if (Racers[z].Finished)
			{
				
				continue;
			}

			Vector3 LineStart = LineStartPoints[Racers[z].NextCheckpoint].transform.position;
			Vector3 LineEnd = LineEndPoints[Racers[z].NextCheckpoint].transform.position;
			Vector3 CarTransform = Racers[z].Character.transform.position;
			Racers[z].DistanceToNext = GetDistance(LineStart, LineEnd, CarTransform, z);		
		}
	}


	/// <summary>
	/// Finds the point on the checkpoint segment nearest the car and returns the squared distance
	/// to it in the x-z plane, ignoring height. Squaring keeps the order that GetPoints compares.
	/// Example: for the segment (0,0,0) to (10,0,0) and a car at (4,3,5), t = 40/100 = 0.4, the
	/// foot is (4,0,0), the offset is (0,3,5) and the result is 25.
	/// </summary>
	public virtual float GetDistance(Vector3 LineStart, Vector3 LineEnd, Vector3 PlayerVec, int index)
	{
		Vector3 pointsub, pointsub1;
		Vector3 temp, effect;

		float vdot, linevectormag, dist;

		pointsub = PlayerVec - LineStart;
		pointsub1 = LineEnd - LineStart;

		vdot = Vector3.Dot(pointsub, pointsub1);
		linevectormag = Vector3.Dot(pointsub1, pointsub1);

		dist = vdot / linevectormag;

		temp = LineStart + dist * pointsub1;
		Color col;

		// Beyond either end of the segment, the nearer endpoint stands in for the projected point.
		// The colour only tints the editor debug ray.
		if (dist <= 0 || dist >= 1)
		{
			if (Vector3.Magnitude(PlayerVec - LineStart) < Vector3.Magnitude(PlayerVec - LineEnd))
			{
				effect = PlayerVec - LineStart;
				col = Color.green;
			}

			else
			{
				effect = PlayerVec - LineEnd;
				col = Color.blue;
			}
			
		}
		else
		{
			effect = PlayerVec - temp;
			col = Color.black;
		}

		float sqrlength = effect.x * effect.x + effect.z * effect.z;

		Debug.DrawRay(PlayerVec, effect * -1, col);

		return sqrlength;
	}

	public virtual void ResetPoints()
	{
		for (int x = 0; x < iNUMPLAYERS; x = x + 1)
		{
			if (Racers[x].Finished)
			{
				Racers[x].Points = Racers[x].FinishedPoints;
			}

			else
			{
				Racers[x].Points = iNUMINDEXES;
			}
		}
	}

	public virtual void Checkpoint()
	{
		
		for (int x = 0; x < iNUMPLAYERS; x = x + 1)
		{
			// Progress is read each frame from each car's CheckpointTrigger, so every racer's
			// Character must carry one.
			CheckpointTrigger Checkpoint = (CheckpointTrigger)Racers[x].Character.GetComponent(typeof(CheckpointTrigger));
			Racers[x].CheckpointsReached = Checkpoint.iCheckPointsReached;
			Racers[x].NextCheckpoint = Checkpoint.iCheckPointLook;
			Racers[x].Laps = Checkpoint.iLap;
		}
		
		
	}

	public virtual void SetCurrentPoints()
	{
		for (int x = 0; x < iNUMPLAYERS; x++)
		{
			if (Racers[x].Finished)
			{
				FinPos[x].fposition = Racers[x].FinishedPoints;
			}
			else
			{
				// A wrecked racer keeps the place it was given when it was wrecked.
				if (!FinPos[x].bWrecked)
				FinPos[x].fposition = Racers[x].Points;
			}
		}
		
	}

	public virtual void CheckGameMode()
	{
		switch (GameSetup.g_eGameMode)
		{
			case GameMode.SinglePlayerGP:
				{

				}
				break;
			case GameMode.SinglePlayerSR:
				{

				}
				break;
			case GameMode.MultiPlayerTT:
				{
					// With two racers, Points run from 0 to 1.
					iNUMPLAYERS = 2;
					iNUMINDEXES = 1;
					Debug.Log("Case MultiPlayerTT");
				}
				break;
			case GameMode.SinglePlayerTT:
				{
					// Disabling the component stops Update, so no ranking runs in single-player
					// time trial. The display shows a fixed time-trial texture instead.
					enabled = false;
					GameObject PosMan = GameObject.Find("Player Position Display (P1)(Clone)");
					if (PosMan != null)
					{
						PosMan.guiTexture.texture = TimeTrial;
					}
					Debug.Log("CASE SinglePlayerTT");
				}
				break;

			case GameMode.MultiPlayerGP:
				{

				}
				break;

			case GameMode.MultiPlayerSR:
				{

				}
				break;

		}
	}

	public virtual IEnumerator WaitToSetPositionTexture()
	{
		while (true)
		{
			yield return new WaitForSeconds(1.0F);
			SetPositionTexture();
		}
		
	}
}
