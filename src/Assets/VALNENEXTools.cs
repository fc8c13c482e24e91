/*
 * Moves a game object or GUI texture one interpolation step toward a target per call; also defines
 * the game-mode, menu-state and track enums shared with the menu code.
 */
using System;
using UnityEngine;

[Serializable]
public class VALNENEXTools : MonoBehaviour
{
	private Transform ItemToMove;

	private Vector3 vStart;

	private Vector3 vEnd;

	private float fTime;

	public VALNENEXTools()
	{
	}

	public static void MoveTo(GameObject ItemToMove, Vector3 vStart, Vector3 vEnd, float fTime)
	{
		// The fraction is fTime times Time.deltaTime, clamped to 0..1 by Lerp; called every frame
		// with the current position as vStart, the motion slows as it nears vEnd.
		ItemToMove.transform.position = Vector3.Lerp(vStart, vEnd, fTime * Time.deltaTime);
	}

	public static void MoveTo(GUITexture ItemToMove, Vector3 vStart, Vector3 vEnd, float fTime)
	{
		ItemToMove.transform.position = Vector3.Lerp(vStart, vEnd, fTime * Time.deltaTime);
	}
}

[System.Serializable]
public enum GameMode
{
	None,
    SinglePlayerGP,
	SinglePlayerSR,
	SinglePlayerTT,
	MultiPlayerTT,
	MultiPlayerGP,
	MultiPlayerSR
};

[System.Serializable]
public enum MenuState
{
	Idle,
	Title,
	Main,
	Options,
	SinglePlayer,
	Loading
};

[System.Serializable]
public enum CurrentTrack
{
    /// <summary>
    /// None is 0, so Track01 here is 1, while TrackSelected.Track01 is 0.
    /// </summary>
    None,
    Track01,
    Track02,
	Track03,
    Track04,
	Track05,
    Track06,
    Track07,
	EndSeq
};
