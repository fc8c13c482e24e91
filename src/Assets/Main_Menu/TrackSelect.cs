/*
 * Runs a track-selection carousel: seven track models sit in a row, one in the centre slot and the
 * rest offscreen. Left and right arrow touches step a static selection, and Update reads it every
 * frame to slide the selected model to the centre, move its neighbours offscreen and swap the
 * background texture. A coroutine holds a scrolling flag for 0.3 seconds after each step, so one
 * tap moves one track. The accept button writes the choice to GameSetup and loads the matching
 * scene, while escape or BrakeP1 returns to the main menu.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Carousel order of the selectable tracks, values 0 to 6; unlike CurrentTrack it has no None
/// entry.
/// </summary>
[System.Serializable]
public enum TrackSelected
{
	Track01,
	Track02,
	Track03,
	Track04,
	Track05,
	Track06,
	Track07
};

/// <summary>
/// Uses the audio and renderer components of its own object, so the object needs both.
/// </summary>
[System.Serializable]
public class TrackSelect : MonoBehaviour
{
	public GUITexture LeftArrow;
	public GUITexture RightArrow;
	public GUITexture AcceptButton;
	public Texture2D Loading;
	public Texture2D Accept;
	public GameObject Track01;
	public GameObject Track02;
	public GameObject Track03;
	public GameObject Track04;
	public GameObject Track05;
	public GameObject Track06;
	public GameObject Track07;
	public Texture2D Track01BGImage;
	public Texture2D Track02BGImage;
	public Texture2D Track03BGImage;
	public Texture2D Track04BGImage;
	public Texture2D Track05BGImage;
	public Texture2D Track06BGImage;
	public Texture2D Track07BGImage;
	/// <summary>
	/// Centre slot for the selected track; the left and right slots share its y and z and differ
	/// only in x, so tracks slide horizontally.
	/// </summary>
	public Vector3 vOnscreenPosition = new Vector3(-0.16f, -1.95f, -2.95f);
	public Vector3 vOffscreenPositionLeft = new Vector3(-15.15f, -1.95f, -2.95f);
	public Vector3 vOffscreenPositionRight = new Vector3(15.15f, -1.95f, -2.95f);
	public AudioClip BackgroundMusic;
	public AudioClip MenuConfirmFX;
	public AudioClip MenuBackFX;
	
	public int iTrackNumber = 1;
	/// <summary>
	/// Degrees per second that each track model spins about its Y axis.
	/// </summary>
	public float fRotateSpeed = 10;
	/// <summary>
	/// Passed to MoveTo, which multiplies it by Time.deltaTime again, so the per-frame lerp
	/// fraction is fScrollSpeed times deltaTime squared.
	/// </summary>
	public float fScrollSpeed = 800;
	
	/// <summary>
	/// True from an arrow step until Wait clears it 0.3 s later; while it is true, arrow touches
	/// are ignored.
	/// </summary>
	public bool	bTrackScrolling = false;
	public bool	bJoyStickActive = false;
	
	/// <summary>
	/// Static, so all instances share it and it keeps its value across scene loads; Start resets it
	/// to Track01.
	/// </summary>
	[System.NonSerialized]
	public static TrackSelected eTrackSelected = TrackSelected.Track01;
	
	public void Start ()
	{
		AcceptButton.texture = Accept;
		// Sizes come from screen height using integer division: on a 1080-pixel-tall screen the
		// button is 540 by 135 with an x offset of -270, which centres it on its position; the
		// arrows are 135-pixel squares offset by -67.
		AcceptButton.pixelInset = new Rect(-(Screen.height / 2)/2, 0, Screen.height / 2, Screen.height / 8 );
		
		RightArrow.pixelInset = new Rect(-(Screen.height / 8)/2, 0,  Screen.height / 8, Screen.height / 8 );
		LeftArrow.pixelInset = new Rect(-(Screen.height / 8)/2, 0,  Screen.height / 8, Screen.height / 8 );
		
		// GUITexture positions are in viewport space, so the arrows sit at 10% and 90% of the
		// width, halfway up.
		LeftArrow.transform.position = new Vector3(0.1f, 0.5f, 0);
		RightArrow.transform.position = new Vector3(0.9f, 0.5f, 0);
		
		AcceptButton.transform.position = new Vector3(0.5f, 0.125f, 0);
		
		// Start With Track 01
		eTrackSelected = TrackSelected.Track01;
		// Only the first track starts in the centre; the others wait in the right slot, matching
		// the order the right arrow steps through.
		Track01.transform.position = vOnscreenPosition;
		Track02.transform.position = vOffscreenPositionRight;
		Track03.transform.position = vOffscreenPositionRight;
		Track04.transform.position = vOffscreenPositionRight;
		Track05.transform.position = vOffscreenPositionRight;
		Track06.transform.position = vOffscreenPositionRight;
		Track07.transform.position = vOffscreenPositionRight;
		
		audio.clip = BackgroundMusic;
		if( GameSetup.g_bMusic ) audio.Play();
	}
	
	public void Update ()
	{
		// Every model spins, including offscreen ones, so each is already turning when it slides
		// in.
		Track01.transform.Rotate(0, fRotateSpeed * Time.deltaTime, 0);
		Track02.transform.Rotate(0, fRotateSpeed * Time.deltaTime, 0);
		Track03.transform.Rotate(0, fRotateSpeed * Time.deltaTime, 0);
		Track04.transform.Rotate(0, fRotateSpeed * Time.deltaTime, 0);
		Track05.transform.Rotate(0, fRotateSpeed * Time.deltaTime, 0);
		Track06.transform.Rotate(0, fRotateSpeed * Time.deltaTime, 0);
		Track07.transform.Rotate(0, fRotateSpeed * Time.deltaTime, 0);
		
		// Key Controls
		if( Input.GetKeyDown("escape") || Input.GetButtonDown("BrakeP1") )
		{
			audio.clip = MenuBackFX;
			if( GameSetup.g_bSoundFX ) audio.Play();
			StartCoroutine(Wait());
			// Set before the load so the state is already in place when the Main Menu scene
			// starts.
			GameSetup.eMenuState = MenuState.SinglePlayer;
			Application.LoadLevel("Main Menu");
		}
		
		// Only touches in the Ended phase act; each is checked against the right arrow first, then
		// the left arrow, then accept.
		foreach( Touch aTouch in Input.touches )
		{
			// Each branch steps exactly one track and needs bTrackScrolling to be false, so after
			// one step any further touches this frame, or in the next 0.3 s, do nothing; at
			// Track07 no branch matches and the tap is ignored.
			if( RightArrow.HitTest(aTouch.position) && aTouch.phase == TouchPhase.Ended )
			{
				// iPod Touch version only works if the event is TouchPhase.ENDED, not MouseUp
				if( eTrackSelected == TrackSelected.Track01 && !bTrackScrolling )
				{
					// The selection and GameSetup.g_eCurrentTrack are updated together;
					// CurrentTrack starts with None, so its values are one higher and are mapped
					// by name, not by cast.
					eTrackSelected = TrackSelected.Track02;
					GameSetup.g_eCurrentTrack = CurrentTrack.Track02;
					bTrackScrolling = true;
					StartCoroutine(Wait());
				}
				else if( eTrackSelected == TrackSelected.Track02 && !bTrackScrolling )
				{
					eTrackSelected = TrackSelected.Track03;
					GameSetup.g_eCurrentTrack = CurrentTrack.Track03;
					bTrackScrolling = true;
					StartCoroutine(Wait());
				}
				else if( eTrackSelected == TrackSelected.Track03 && !bTrackScrolling )
				{
					eTrackSelected = TrackSelected.Track04;
					GameSetup.g_eCurrentTrack = CurrentTrack.Track04;
					bTrackScrolling = true;
					StartCoroutine(Wait());
				}
				else if( eTrackSelected == TrackSelected.Track04 && !bTrackScrolling )
				{
					eTrackSelected = TrackSelected.Track05;
					GameSetup.g_eCurrentTrack = CurrentTrack.Track05;
					bTrackScrolling = true;
					StartCoroutine(Wait());
				}
				else if( eTrackSelected == TrackSelected.Track05 && !bTrackScrolling )
				{
					eTrackSelected = TrackSelected.Track06;
					GameSetup.g_eCurrentTrack = CurrentTrack.Track06;
					bTrackScrolling = true;
					StartCoroutine(Wait());
				}
				else if( eTrackSelected == TrackSelected.Track06 && !bTrackScrolling )
				{
					eTrackSelected = TrackSelected.Track07;
					GameSetup.g_eCurrentTrack = CurrentTrack.Track07;
					bTrackScrolling = true;
					StartCoroutine(Wait());
				}
			}
			else if( LeftArrow.HitTest(aTouch.position) && aTouch.phase == TouchPhase.Ended )
			{
				// iPod Touch version only works if the event is TouchPhase.ENDED, not MouseUp
				if( eTrackSelected == TrackSelected.Track07 && !bTrackScrolling )
				{
					// Mirror of the right-arrow chain; at Track01 no branch matches, so the left
					// arrow does nothing.
					eTrackSelected = TrackSelected.Track06;
					GameSetup.g_eCurrentTrack = CurrentTrack.Track06;
					bTrackScrolling = true;
					StartCoroutine(Wait());
				}
				else if( eTrackSelected == TrackSelected.Track06 && !bTrackScrolling )
				{
					eTrackSelected = TrackSelected.Track05;
					GameSetup.g_eCurrentTrack = CurrentTrack.Track05;
					bTrackScrolling = true;
					StartCoroutine(Wait());
				}
				else if( eTrackSelected == TrackSelected.Track05 && !bTrackScrolling )
				{
					eTrackSelected = TrackSelected.Track04;
					GameSetup.g_eCurrentTrack = CurrentTrack.Track04;
					bTrackScrolling = true;
					StartCoroutine(Wait());
				}
				else if( eTrackSelected == TrackSelected.Track04 && !bTrackScrolling )
				{
					eTrackSelected = TrackSelected.Track03;
					GameSetup.g_eCurrentTrack = CurrentTrack.Track03;
					bTrackScrolling = true;
					StartCoroutine(Wait());
				}
				else if( eTrackSelected == TrackSelected.Track03 && !bTrackScrolling )
				{
					eTrackSelected = TrackSelected.Track02;
					GameSetup.g_eCurrentTrack = CurrentTrack.Track02;
					bTrackScrolling = true;
					StartCoroutine(Wait());
				}
				else if( eTrackSelected == TrackSelected.Track02 && !bTrackScrolling )
				{
					eTrackSelected = TrackSelected.Track01;
					GameSetup.g_eCurrentTrack = CurrentTrack.Track01;
					bTrackScrolling = true;
					StartCoroutine(Wait());
				}
			}
			else if( AcceptButton.HitTest(aTouch.position) && aTouch.phase == TouchPhase.Ended )
			{
				// Swaps in the Loading texture and plays the confirm sound before the scene load
				// below.
				AcceptButton.texture = Loading;
				audio.clip = MenuConfirmFX;
				if( GameSetup.g_bSoundFX ) audio.Play();
				StartCoroutine(Wait());
				
				if( eTrackSelected == TrackSelected.Track01 )
				{
					// Sets the track again because Start never sets g_eCurrentTrack, so accepting
					// without touching an arrow still records Track01.
					GameSetup.g_eCurrentTrack = CurrentTrack.Track01;
					Application.LoadLevel("Hawaii");
				}
				else if( eTrackSelected == TrackSelected.Track02 )
				{
					GameSetup.g_eCurrentTrack = CurrentTrack.Track02;
					Application.LoadLevel("New Zealand");
				}
				else if( eTrackSelected == TrackSelected.Track03 )
				{
					GameSetup.g_eCurrentTrack = CurrentTrack.Track03;
					Application.LoadLevel("Italy");
				}
				else if( eTrackSelected == TrackSelected.Track04 )
				{
					GameSetup.g_eCurrentTrack = CurrentTrack.Track04;
					Application.LoadLevel("Egypt");
				}
				else if( eTrackSelected == TrackSelected.Track05 )
				{
					GameSetup.g_eCurrentTrack = CurrentTrack.Track05;
					Application.LoadLevel("Australia");
				}
				else if( eTrackSelected == TrackSelected.Track06 )
				{
					GameSetup.g_eCurrentTrack = CurrentTrack.Track06;
					Application.LoadLevel("UK");
				}
				else if( eTrackSelected == TrackSelected.Track07 )
				{
					GameSetup.g_eCurrentTrack = CurrentTrack.Track07;
					Application.LoadLevel("Japan");
				}
			}
		}
		
		// Update Track Scroll/Slide
		if( eTrackSelected == TrackSelected.Track01 )
		{
			// Each frame only the selected track and its neighbours move: the previous one toward
			// the left slot, the selected one to the centre and the next one to the right slot.
			// MoveTo starts from the current position, so each call closes a fraction of the
			// remaining gap: with fScrollSpeed 800 at 60 fps that is 800 × 0.0167² ≈ 0.22, and at
			// 30 fps about 0.89.
			VALNENEXTools.MoveTo(Track01, Track01.transform.position, vOnscreenPosition,
							fScrollSpeed * Time.deltaTime);
			VALNENEXTools.MoveTo(Track02, Track02.transform.position, vOffscreenPositionRight,
							fScrollSpeed * Time.deltaTime);
			// This object's own renderer shows the background image for the selected track.
			renderer.material.mainTexture = Track01BGImage;
		}
		else if( eTrackSelected == TrackSelected.Track02 )
		{
			VALNENEXTools.MoveTo(Track01, Track01.transform.position, vOffscreenPositionLeft,
							fScrollSpeed * Time.deltaTime);
			VALNENEXTools.MoveTo(Track02, Track02.transform.position, vOnscreenPosition,
							fScrollSpeed * Time.deltaTime);
			VALNENEXTools.MoveTo(Track03, Track03.transform.position, vOffscreenPositionRight,
							fScrollSpeed * Time.deltaTime);
			renderer.material.mainTexture = Track02BGImage;
		}
		else if( eTrackSelected == TrackSelected.Track03 )
		{
			VALNENEXTools.MoveTo(Track02, Track02.transform.position, vOffscreenPositionLeft,
							fScrollSpeed * Time.deltaTime);
			VALNENEXTools.MoveTo(Track03, Track03.transform.position, vOnscreenPosition,
							fScrollSpeed * Time.deltaTime);
			VALNENEXTools.MoveTo(Track04, Track04.transform.position, vOffscreenPositionRight,
							fScrollSpeed * Time.deltaTime);
			renderer.material.mainTexture = Track03BGImage;
		}
		else if( eTrackSelected == TrackSelected.Track04 )
		{
			VALNENEXTools.MoveTo(Track03, Track03.transform.position, vOffscreenPositionLeft,
							fScrollSpeed * Time.deltaTime);
			VALNENEXTools.MoveTo(Track04, Track04.transform.position, vOnscreenPosition,
							fScrollSpeed * Time.deltaTime);
			VALNENEXTools.MoveTo(Track05, Track05.transform.position, vOffscreenPositionRight,
							fScrollSpeed * Time.deltaTime);
			renderer.material.mainTexture = Track04BGImage;
		}
		else if( eTrackSelected == TrackSelected.Track05)
		{
			VALNENEXTools.MoveTo(Track04, Track04.transform.position, vOffscreenPositionLeft,
							fScrollSpeed * Time.deltaTime);
			VALNENEXTools.MoveTo(Track05, Track05.transform.position, vOnscreenPosition,
							fScrollSpeed * Time.deltaTime);
			VALNENEXTools.MoveTo(Track06, Track06.transform.position, vOffscreenPositionRight,
							fScrollSpeed * Time.deltaTime);
			renderer.material.mainTexture = Track05BGImage;
		}
		else if( eTrackSelected == TrackSelected.Track06 )
		{
			VALNENEXTools.MoveTo(Track05, Track05.transform.position, vOffscreenPositionLeft,
							fScrollSpeed * Time.deltaTime);
			VALNENEXTools.MoveTo(Track06, Track06.transform.position, vOnscreenPosition,
							fScrollSpeed * Time.deltaTime);
			VALNENEXTools.MoveTo(Track07, Track07.transform.position, vOffscreenPositionRight,
							fScrollSpeed * Time.deltaTime);
			renderer.material.mainTexture = Track06BGImage;
		}
		else if( eTrackSelected == TrackSelected.Track07 )
		{
			// The last track has no right neighbour, so only two models move.
			VALNENEXTools.MoveTo(Track06, Track06.transform.position, vOffscreenPositionLeft,
							fScrollSpeed * Time.deltaTime);
			VALNENEXTools.MoveTo(Track07, Track07.transform.position, vOnscreenPosition,
							fScrollSpeed * Time.deltaTime);
			renderer.material.mainTexture = Track07BGImage;
		}
	}
	
	// Need to toggle the scrolling bool after the slide animation is done
	public IEnumerator Wait()
	{
		// At 60 fps, after these 0.3 s (about 18 frames at 0.22 each) roughly 0.78^18 ≈ 1% of the
		// slide distance is left.
		yield return new WaitForSeconds(0.3f);
		bTrackScrolling = false;
	}
}
