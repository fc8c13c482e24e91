/*
 * Sets the background texture for the current track and immediately loads that track's scene; both
 * are chosen from the shared GameSetup current track. Track01 to Track07 each map to one texture
 * and one scene name. Any other value, such as EndSeq or None, changes nothing and leaves this
 * scene in place.
 */
using System;
using UnityEngine;

[Serializable]
public class PreRaceScreenSetup : MonoBehaviour
{
	public Texture2D Track01BGImage;

	public Texture2D Track02BGImage;

	public Texture2D Track03BGImage;

	public Texture2D Track04BGImage;

	public Texture2D Track05BGImage;

	public Texture2D Track06BGImage;

	public Texture2D Track07BGImage;

	public virtual void Start()
	{
		if (GameSetup.g_eCurrentTrack == CurrentTrack.Track01)
		{
			renderer.material.mainTexture = Track01BGImage;
			Application.LoadLevel("Hawaii");
		}
		else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track02)
		{
			renderer.material.mainTexture = Track02BGImage;
			Application.LoadLevel("New Zealand");
		}
		else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track03)
		{
			renderer.material.mainTexture = Track03BGImage;
			Application.LoadLevel("Italy");
		}
		else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track04)
		{
			renderer.material.mainTexture = Track04BGImage;
			Application.LoadLevel("Egypt");
		}
		else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track05)
		{
			renderer.material.mainTexture = Track05BGImage;
			Application.LoadLevel("Australia");
		}
		else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track06)
		{
			renderer.material.mainTexture = Track06BGImage;
			Application.LoadLevel("UK");
		}
		else if (GameSetup.g_eCurrentTrack == CurrentTrack.Track07)
		{
			renderer.material.mainTexture = Track07BGImage;
			Application.LoadLevel("Japan");
		}
	}
}
