/*
 * Runs a level's race start sequence and owns the pause toggle. Start is a coroutine that shows a
 * start-engines graphic and voice, then steps a copy of the starting lights through four textures
 * with beeps, then switches the single AudioSource to looping music. Other scripts read the static
 * flags it raises, in this order: g_bEngineIsRunning, then g_bGameInPlay with the player flag,
 * then g_bAICarSpeedReset. Update slides the finished lights away and sends touches on the pause
 * button to PauseGame.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class LevelSetup : MonoBehaviour
{
	/// <summary>
	/// Static so other scripts can read it without a reference; PauseGame ignores input until Start
	/// sets this true.
	/// </summary>
	public static bool g_bGameInPlay;

	public static bool g_bGameIsPaused;

	public static bool g_bEngineIsRunning;

	public Font YellowFont;

	public Font LargeYellowFont;

	public Font FontShadow;

	public Font LargeFontShadow;

	public float fSpawnTextDelay;

	public float fStartDelay;

	public float fInitialLightChangeDelay;

	public float fLightChangeDelay;

	public float fBeepVolume;

	public float fMusicVolume;

	public GUIText GamePausedText;

	public GUIText GamePausedTextShadow;

	public GUITexture PauseButton;

	public GUITexture StartingLights;

	public Texture LightsTexture02;

	public Texture LightsTexture03;

	public Texture LightsTexture04;

	public Texture LightsTexture05;

	public GUITexture StartEnginesTexture;

	public AudioClip StartYourEnginesVoice;

	public AudioClip EngineStartup;

	public AudioClip StartupLightBeep01;

	public AudioClip StartupLightBeep02;

	public AudioClip BackgroundMusic;

	private GUITexture StartingLightsCopy;

	private bool bStartingLightsFinished;

	private GUITexture StartEnginesTextureCopy;

	private float fWaitToSlowAICars;

	public static bool g_bAICarSpeedReset;

	/// <summary>
	/// Unity applies any values saved on the component in the scene after construction, so these
	/// defaults hold only where nothing was saved.
	/// </summary>
	public LevelSetup()
	{
		fSpawnTextDelay = 0.5f;
		fStartDelay = 3f;
		fInitialLightChangeDelay = 2f;
		fLightChangeDelay = 1.5f;
		fBeepVolume = 0.7f;
		fMusicVolume = 1f;
		fWaitToSlowAICars = 30f;
	}

	/// <summary>
	/// Statics survive a scene reload, so these flags are cleared first so a restarted level does
	/// not begin already in play.
	/// </summary>
	public virtual IEnumerator Start()
	{
		g_bAICarSpeedReset = false;
		g_bGameInPlay = false;
		Player01.g_bPlayer01Active = false;
		Screen.showCursor = false;
		YellowFont.material.color = Color.yellow;
		LargeYellowFont.material.color = Color.yellow;
		FontShadow.material.color = Color.black;
		LargeFontShadow.material.color = Color.black;
		yield return new WaitForSeconds(fSpawnTextDelay);
		base.audio.clip = StartYourEnginesVoice;
		if (GameSetup.g_bSoundFX)
		{
			base.audio.Play();
		}
		StartEnginesTextureCopy = (GUITexture)Instantiate(StartEnginesTexture);
		// Single-player modes place the graphic at half the screen height and other modes at a
		// sixth. On a 1024x768 screen this gives Rect(256, 384, 512, 192) or Rect(256, 128, 512,
		// 192).
		if (GameSetup.g_eGameMode == GameMode.None || GameSetup.g_eGameMode == GameMode.SinglePlayerGP || GameSetup.g_eGameMode == GameMode.SinglePlayerSR || GameSetup.g_eGameMode == GameMode.SinglePlayerTT)
		{
			StartEnginesTextureCopy.pixelInset = new Rect(Screen.width / 4, Screen.height / 2, Screen.width / 2, Screen.height / 4);
		}
		else
		{
			StartEnginesTextureCopy.pixelInset = new Rect(Screen.width / 4, Screen.height / 6, Screen.width / 2, Screen.height / 4);
		}
		yield return new WaitForSeconds(fStartDelay);
		StartEnginesTextureCopy.enabled = false;
		base.audio.clip = EngineStartup;
		if (GameSetup.g_bSoundFX)
		{
			base.audio.Play();
		}
		g_bEngineIsRunning = true;
		StartingLightsCopy = (GUITexture)Instantiate(StartingLights);
		if (GameSetup.g_eGameMode == GameMode.None || GameSetup.g_eGameMode == GameMode.SinglePlayerGP || GameSetup.g_eGameMode == GameMode.SinglePlayerSR || GameSetup.g_eGameMode == GameMode.SinglePlayerTT)
		{
			// Integer division centres a quarter-width box: on a 1024-wide screen x is 512 - 128 =
			// 384 and the width is 256.
			StartingLightsCopy.pixelInset = new Rect(Screen.width / 2 - Screen.width / 8, Screen.height / 2, Screen.width / 4, Screen.height / 6);
		}
		else
		{
			StartingLightsCopy.pixelInset = new Rect(Screen.width / 2 - Screen.width / 8, Screen.height / 6, Screen.width / 4, Screen.height / 6);
		}
		yield return new WaitForSeconds(fInitialLightChangeDelay);
		StartingLightsCopy.texture = LightsTexture02;
		base.audio.volume = fBeepVolume;
		// This clip stays loaded, so the next two Play calls repeat it for the third and fourth
		// textures.
		base.audio.clip = StartupLightBeep01;
		if (GameSetup.g_bSoundFX)
		{
			base.audio.Play();
		}
		yield return new WaitForSeconds(fLightChangeDelay);
		StartingLightsCopy.texture = LightsTexture03;
		if (GameSetup.g_bSoundFX)
		{
			base.audio.Play();
		}
		yield return new WaitForSeconds(fLightChangeDelay);
		StartingLightsCopy.texture = LightsTexture04;
		if (GameSetup.g_bSoundFX)
		{
			base.audio.Play();
		}
		yield return new WaitForSeconds(fLightChangeDelay);
		StartingLightsCopy.texture = LightsTexture05;
		base.audio.clip = StartupLightBeep02;
		if (GameSetup.g_bSoundFX)
		{
			base.audio.Play();
		}
		// The wait uses the clip length even when sound is off, so the start timing does not
		// depend on settings.
		yield return new WaitForSeconds(base.audio.clip.length);
		base.audio.volume = fMusicVolume;
		base.audio.clip = BackgroundMusic;
		if (GameSetup.g_bMusic)
		{
			base.audio.Play();
		}
		base.audio.loop = true;
		g_bGameInPlay = true;
		Player01.g_bPlayer01Active = true;
		bStartingLightsFinished = true;
		// Counted from the moment play begins, which is 30 seconds by default.
		yield return new WaitForSeconds(fWaitToSlowAICars);
		g_bAICarSpeedReset = true;
	}

	public virtual void Update()
	{
		if (bStartingLightsFinished)
		{
			// Moves the lights upward 2 units per second until EndStartSequence clears the flag
			// two seconds later.
			StartingLightsCopy.transform.Translate(0f, 2f * Time.deltaTime, 0f);
			StartCoroutine_Auto(EndStartSequence());
		}
		int i = 0;
		Touch[] touches = Input.touches;
		for (int count = touches.Length; i < count; i++)
		{
			Touch item = touches[i];
			// Only the Began phase counts, so a finger held on the button toggles pause once
			// rather than every frame.
			if (PauseButton.HitTest(item.position) && item.phase == TouchPhase.Began)
			{
				PauseGame();
			}
		}
	}

	public virtual IEnumerator EndStartSequence()
	{
		yield return new WaitForSeconds(2f);
		bStartingLightsFinished = false;
		Destroy(StartingLightsCopy);
	}

	public virtual void PauseGame()
	{
		if (!g_bGameIsPaused && g_bGameInPlay)
		{
			GamePausedText.text = "PAUSE";
			GamePausedTextShadow.text = "PAUSE";
			// A zero time scale also stalls WaitForSeconds in running coroutines, such as the wait
			// before g_bAICarSpeedReset.
			Time.timeScale = 0;
			g_bGameIsPaused = true;
			base.audio.Pause();
		}
		else if (g_bGameIsPaused && g_bGameInPlay)
		{
			GamePausedText.text = " ";
			GamePausedTextShadow.text = " ";
			g_bGameIsPaused = false;
			Time.timeScale = 1;
			// On resume only the music is restarted, and only when music is enabled in settings.
			if (GameSetup.g_bMusic)
			{
				base.audio.Play();
			}
		}
	}
}
