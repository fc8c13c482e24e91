/*
 * Writes eight fixed strings into dk on Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class Names : MonoBehaviour
{
	public string[] dk;

	public Names()
	{
	}

	public virtual void Awake()
	{
		SetNames();
	}

	public virtual void SetNames()
	{
		// Indices 0 to 7 must already exist, because the array is written in place and never
		// resized.
		dk[0] = "YOU";
		dk[1] = "Demon Hell";
		dk[2] = "Orton Sinner";
		dk[3] = "Jack Steelnerves";
		dk[4] = "Mikel Moveshaker";
		dk[5] = "Reuben Barrowfellow";
		dk[6] = "Nijel Standstill";
		dk[7] = "Kris Gameon";
	}
}
