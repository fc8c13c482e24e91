/*
 * Runs the title and main-menu screen. On start it loads saved lap records and settings from
 * PlayerPrefs, sizes the menu GUITextures to the screen and parks them offscreen. On the first
 * launch only, it plays a timed splash sequence before entering the Title state. The static
 * eMenuState is shared by all three per-frame paths: Update slides each item toward the spot that
 * state gives it, and MenuNavigation, restarted from Update every frame, reads keys and touches to
 * change the state, toggle and save options, or load another scene. The static fields hold the
 * chosen mode, track, difficulty and sound and device flags across scene loads.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

[Serializable]
public class GameSetup : MonoBehaviour{

/// <summary>
/// Difficulty level, cycled through 0, 1 and 2 by the Options menu and saved under "Difficulty".
/// Start reads 0 when that key has never been saved.
/// </summary>
static public int g_iDifficulty;
/// <summary>
/// Static, so it outlives a reload of this scene. Start sets it at its end, so later visits skip
/// the splash coroutine and the intro music.
/// </summary>
static public bool bIntroHasBeenShown;
public Texture2D ValnenexGameLogo;
public Texture2D TheWheelDeal;
public Texture2D TitleScreenBG;

public GameObject TitleScreenText;
public GUITexture PressStartText;
public Texture PressStartTexture;
public GUITexture BackButton;
public GUITexture LoadingText;

public Color[] colors;
public float fFadeSpeed;
public float fFadeSpeed2;

public GUITexture SinglePlayer; 
public GUITexture Options; 
public GUITexture GrandPrix; 
public GUITexture SingleRace;
public GUITexture TimeTrial; 
public Texture2D TimeTrialTexture; 
public GUITexture Difficulty; 
public Texture2D EasyTexture, MediumTexture, HardTexture;
public GUITexture SoundFX; 
public GUITexture Music; 
public GUITexture DeviceSelect;
public Texture2D MusicOn, MusicOff, SoundFXOn, SoundFXOff, DeviceTablet, DevicePhone;
public AudioClip MenuSelectFX;
public AudioClip MenuConfirmFX;
public AudioClip MenuBackFX;
/// <summary>
/// Speed passed to every VALNENEXTools.MoveTo call in Update.
/// </summary>
public float fTextSpeed;
public AudioClip IntroMusic;

/// <summary>
/// Set by the SinglePlayer submenu just before it loads the next scene.
/// </summary>
static public GameMode g_eGameMode = GameMode.SinglePlayerSR;
static public bool g_bSoundFX=true;
static public bool g_bMusic=true;
static public bool g_bDeviceIsPhone=true;
static public int g_iNumberOfLaps=5;

static public CurrentTrack g_eCurrentTrack=CurrentTrack.Track01;
/// <summary>
/// Static, so re-entering the scene keeps the last state. It starts at Idle, and Update has no
/// branch for Idle, so nothing slides until FadeScreens sets Title.
/// </summary>
static public MenuState eMenuState=MenuState.Idle;
bool bMenuActive;

//Lerp Vec3 values
Vector3 vPressStartOnscreenPos=new Vector3(0.5f, 0.35f, 0);
/// <summary>
/// GUITexture positions are viewport coordinates, where 0 to 1 spans the screen. Values such as -2,
/// 2, 10 or -1 therefore place an item outside the view, to the side or below it.
/// </summary>
Vector3 vPressStartOffscreenPos=new Vector3(0, 10f, 0);
Vector3 vSinglePlayerOffscreenPos=new Vector3(-2f, 0.5f, 0);
Vector3 vSinglePlayerOnscreenPos=new Vector3(0.5f, 0.5f, 0);
Vector3 vSinglePlayerOnscreenPos2=new Vector3(0, 0.7f, 0);
Vector3 vOptionsOffscreenPos=new Vector3(2, 0.4f, 0);
Vector3 vOptionsOnscreenPos=new Vector3(0.5f, 0.4f, 0);

Vector3 vDifficultyOnscreenPos=new Vector3(0.5f, 0.5f, 0);
Vector3 vDifficultyOffscreenPos=new Vector3(2f, 0.5f, 0);
Vector3 vMusicOnscreenPos=new Vector3(0.5f, 0.4f, 0);
Vector3 vMusicOffscreenPos=new Vector3(-2f, 0.4f, 0);
Vector3 vSoundFXOnscreenPos=new Vector3(0.5f, 0.3f, 0);
Vector3 vSoundFXOffscreenPos=new Vector3(2f, 0.3f, 0);
Vector3 vDeviceSelectOnscreenPos=new Vector3(0.5f, 0.2f, 0);
Vector3 vDeviceSelectOffscreenPos=new Vector3(-2f, 0.2f, 0);
Vector3 vGrandPrixOnscreenPos=new Vector3(0.5f, 0.5f, 0);
Vector3 vGrandPrixOffscreenPos=new Vector3(-2f, 0.5f, 0);
Vector3 vSingleRaceOnscreenPos=new Vector3(0.5f, 0.4f, 0);
Vector3 vSingleRaceOffscreenPos=new Vector3(2f, 0.4f, 0);
Vector3 vTimeTrialOnscreenPos=new Vector3(0.5f, 0.3f, 0);
Vector3 vTimeTrialOffscreenPos=new Vector3(-2f, 0.3f, 0);

/// <summary>
/// TitleScreenText is a plain GameObject, so these are world positions: 10 at the start, 3 on the
/// title, and 5 in the menus.
/// </summary>
Vector3 vTitleScreenTextPos0=new Vector3(0, 10f, 0);
Vector3 vTitleScreenTextPos1=new Vector3(0, 3f, 0);
Vector3 vTitleScreenTextPos2=new Vector3(0, 5f, 0);

Vector3 vBackButtonOnscreenPos=new Vector3(0.5f, 0.05f, 0);
Vector3 vBackButtonOffscreenPos=new Vector3(0.5f, -1f, 0);

Vector3 vLoadingTextOffscreenPos=new Vector3(2, 0.4f, 0);
Vector3 vLoadingTextOnscreenPos=new Vector3(0.5f, 0.4f, 0);

/// <summary>
/// Saved encodings for the three toggles: 1 means off, 2 means on, and 0 (key never saved) is read
/// as on.
/// </summary>
int iSoundFX;
int iMusic;
int iDevice;

public virtual void Awake(){
	Application.targetFrameRate = 60;}

public virtual void Start(){
	Screen.showCursor=false;

	// Each current static value is passed as the default, so a track with no saved record keeps
	// the value LapCounterP1 already holds.
	LapCounterP1.fLapRecordTrack01=PlayerPrefs.GetFloat("Lap Record 01", LapCounterP1.fLapRecordTrack01);
	LapCounterP1.fLapRecordTrack02=PlayerPrefs.GetFloat("Lap Record 02", LapCounterP1.fLapRecordTrack02);
	LapCounterP1.fLapRecordTrack03=PlayerPrefs.GetFloat("Lap Record 03", LapCounterP1.fLapRecordTrack03);
	LapCounterP1.fLapRecordTrack04=PlayerPrefs.GetFloat("Lap Record 04", LapCounterP1.fLapRecordTrack04);
	LapCounterP1.fLapRecordTrack05=PlayerPrefs.GetFloat("Lap Record 05", LapCounterP1.fLapRecordTrack05);
	LapCounterP1.fLapRecordTrack06=PlayerPrefs.GetFloat("Lap Record 06", LapCounterP1.fLapRecordTrack06);
	LapCounterP1.fLapRecordTrack07=PlayerPrefs.GetFloat("Lap Record 07", LapCounterP1.fLapRecordTrack07);
	iDevice=PlayerPrefs.GetInt("Device");
	iSoundFX=PlayerPrefs.GetInt("SFX");
	iMusic=PlayerPrefs.GetInt("Music");
	g_iDifficulty=PlayerPrefs.GetInt("Difficulty");
	// On a first launch GetInt gives 0, which falls to the final else branch, so sound effects,
	// music and the phone layout all start enabled.
	if(iSoundFX==1){g_bSoundFX=false;} else if(iSoundFX==2){g_bSoundFX=true;} else {g_bSoundFX=true;}
	if(iMusic==1){g_bMusic=false;} else if(iMusic==2){g_bMusic=true;} else {g_bMusic=true;}
	if(iDevice==1){g_bDeviceIsPhone=false;} else if(iDevice==2){g_bDeviceIsPhone=true;} else {g_bDeviceIsPhone=true;}
	// Only when the scene is entered with a state at or past Main does this stretch the title text
	// to 13 by 4. The check relies on the enum order of MenuState.
	if(eMenuState>=MenuState.Main){
	Vector3 vScale=TitleScreenText.transform.localScale; vScale.x=13; TitleScreenText.transform.localScale=vScale;
	vScale=TitleScreenText.transform.localScale; vScale.y=4; TitleScreenText.transform.localScale=vScale;
	}
	TitleScreenText.transform.position=vTitleScreenTextPos0;
	// An inset whose x is minus half its width centres the texture on its position, and y 0 puts
	// its bottom edge there. On a 800x480 screen this gives x -100, width 200 and height 60.
	// Screen.width and Screen.height are ints, so each division rounds down.
	PressStartText.guiTexture.pixelInset=new Rect(-Screen.width/8, 0, Screen.width/4, Screen.height/8);
	SinglePlayer.guiTexture.pixelInset=new Rect(-Screen.width/8, 0, Screen.width/4, Screen.height/12);
	Options.guiTexture.pixelInset=new Rect(-Screen.width/8, 0, Screen.width/4, Screen.height/12);
	// These items use half the screen width, so their x offset is a quarter of it.
	GrandPrix.guiTexture.pixelInset=new Rect(-Screen.width/4, 0, Screen.width/2, Screen.height/12);
	SingleRace.guiTexture.pixelInset=new Rect(-Screen.width/4, 0, Screen.width/2, Screen.height/12);
	TimeTrial.guiTexture.pixelInset=new Rect(-Screen.width/4, 0, Screen.width/2, Screen.height/12);
	Difficulty.guiTexture.pixelInset=new Rect(-Screen.width/4, 0, Screen.width/2, Screen.height/12);
	Music.guiTexture.pixelInset=new Rect(-Screen.width/4, 0, Screen.width/2, Screen.height/12);
	SoundFX.guiTexture.pixelInset=new Rect(-Screen.width/4, 0, Screen.width/2, Screen.height/12);
	DeviceSelect.guiTexture.pixelInset=new Rect(-Screen.width/4, 0, Screen.width/2, Screen.height/12);
	BackButton.guiTexture.pixelInset=new Rect(-Screen.width/8, 0, Screen.width/4, Screen.height/12);
	LoadingText.guiTexture.pixelInset=new Rect(-Screen.width/8, 0, Screen.width/4, Screen.height/12);
	// Every menu item starts offscreen, so Update's MoveTo calls slide it in from here.
	SinglePlayer.transform.position=vSinglePlayerOffscreenPos;
	Options.transform.position=vOptionsOffscreenPos;
	BackButton.transform.position=vBackButtonOffscreenPos;
	LoadingText.transform.position=vLoadingTextOffscreenPos;
	GrandPrix.transform.position=vGrandPrixOffscreenPos;
	SingleRace.transform.position=vSingleRaceOffscreenPos;
	TimeTrial.transform.position=vTimeTrialOffscreenPos;
	Difficulty.transform.position=vDifficultyOffscreenPos;
	Music.transform.position=vMusicOffscreenPos;
	SoundFX.transform.position=vSoundFXOffscreenPos;
	DeviceSelect.transform.position=vDeviceSelectOffscreenPos;
	// One AudioSource plays both the intro music and every menu sound. Assigning a sound-effect
	// clip later stops the music.
	audio.clip=IntroMusic;
	if(!bIntroHasBeenShown){
	if(g_bMusic) audio.Play();
	StartCoroutine(FadeScreens());
	}
	// Hidden until the SetText coroutine starts blinking it in the Title state.
	PressStartText.active=false;
	PressStartText.texture=PressStartTexture;
	bIntroHasBeenShown=true;
}

public virtual void Update(){
	// In the Title state, Press Start snaps onscreen at once while the other items slide away.
	if(eMenuState==MenuState.Title){
	PressStartText.transform.position=vPressStartOnscreenPos;
	// Each MoveTo call is re-issued every frame, starting from the item's current position and
	// aiming at the target for the current state.
	VALNENEXTools.MoveTo(SinglePlayer, 
	SinglePlayer.transform.position, vSinglePlayerOffscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(Options, 
	Options.transform.position, vOptionsOffscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(GrandPrix, 
	GrandPrix.transform.position, vGrandPrixOffscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(SingleRace, 
	SingleRace.transform.position, vSingleRaceOffscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(TimeTrial, 
	TimeTrial.transform.position, vTimeTrialOffscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(BackButton, 
	BackButton.transform.position, vBackButtonOffscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(TitleScreenText, 
	TitleScreenText.transform.position, vTitleScreenTextPos1, fTextSpeed);
	} else if(eMenuState==MenuState.Main){
	// Main menu: SinglePlayer, Options and Back come in, and the submenu and option items go out.
	VALNENEXTools.MoveTo(SinglePlayer, 
	SinglePlayer.transform.position, vSinglePlayerOnscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(Options, 
	Options.transform.position, vOptionsOnscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(BackButton, 
	BackButton.transform.position, vBackButtonOnscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(GrandPrix, 
	GrandPrix.transform.position, vGrandPrixOffscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(SingleRace, 
	SingleRace.transform.position, vSingleRaceOffscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(TimeTrial, 
	TimeTrial.transform.position, vTimeTrialOffscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(Difficulty, 
	Difficulty.transform.position, vDifficultyOffscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(Music, 
	Music.transform.position, vMusicOffscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(SoundFX, 
	SoundFX.transform.position, vSoundFXOffscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(DeviceSelect, 
	DeviceSelect.transform.position, vDeviceSelectOffscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(TitleScreenText, 
	TitleScreenText.transform.position, vTitleScreenTextPos2, fTextSpeed);
	} else if(eMenuState==MenuState.SinglePlayer){
	// Reassigned every frame while this state lasts.
	TimeTrial.texture=TimeTrialTexture;
	VALNENEXTools.MoveTo(SinglePlayer, 
	SinglePlayer.transform.position, vSinglePlayerOffscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(Options, 
	Options.transform.position, vOptionsOffscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(GrandPrix, 
	GrandPrix.transform.position, vGrandPrixOnscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(SingleRace, 
	SingleRace.transform.position, vSingleRaceOnscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(TimeTrial, 
	TimeTrial.transform.position, vTimeTrialOnscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(BackButton, 
	BackButton.transform.position, vBackButtonOnscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(TitleScreenText, 
	TitleScreenText.transform.position, vTitleScreenTextPos2, fTextSpeed);
	// Sends the loading text back out if it is left onscreen.
	VALNENEXTools.MoveTo(LoadingText, 
	LoadingText.transform.position, vLoadingTextOffscreenPos, fTextSpeed);
	} else if(eMenuState==MenuState.Options){
	VALNENEXTools.MoveTo(Options, 
	Options.transform.position, vOptionsOffscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(SinglePlayer, 
	SinglePlayer.transform.position, vSinglePlayerOffscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(GrandPrix, 
	GrandPrix.transform.position, vGrandPrixOffscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(SingleRace, 
	SingleRace.transform.position, vSingleRaceOffscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(TimeTrial, 
	TimeTrial.transform.position, vTimeTrialOffscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(Difficulty, 
	Difficulty.transform.position, vDifficultyOnscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(Music, 
	Music.transform.position, vMusicOnscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(SoundFX, 
	SoundFX.transform.position, vSoundFXOnscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(DeviceSelect, 
	DeviceSelect.transform.position, vDeviceSelectOnscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(TitleScreenText, 
	TitleScreenText.transform.position, vTitleScreenTextPos2, fTextSpeed);
	} else if(eMenuState==MenuState.Loading){
	// Set just before a scene load. Only the loading text stays onscreen during the 1.5-second
	// wait in MenuNavigation.
	VALNENEXTools.MoveTo(SinglePlayer, 
	SinglePlayer.transform.position, vSinglePlayerOffscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(Options, 
	Options.transform.position, vOptionsOffscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(GrandPrix, 
	GrandPrix.transform.position, vGrandPrixOffscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(SingleRace, 
	SingleRace.transform.position, vSingleRaceOffscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(TimeTrial, 
	TimeTrial.transform.position, vTimeTrialOffscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(BackButton, 
	BackButton.transform.position, vBackButtonOffscreenPos, fTextSpeed);
	VALNENEXTools.MoveTo(LoadingText, 
	LoadingText.transform.position, vLoadingTextOnscreenPos, fTextSpeed);
	}
	// Starts a new MenuNavigation each frame, so input is polled once per frame. An instance that
	// reaches a yield keeps running while later frames start new ones.
	StartCoroutine(MenuNavigation());
}

/// <summary>
/// Splash timeline: 3 seconds of logo, 3 of the second image and 2 of background, then the title
/// spin plays for 3 more. Title is entered at about 11 seconds, and the blink loop starts at that
/// point.
/// </summary>
public virtual IEnumerator FadeScreens(){
	renderer.material.mainTexture=ValnenexGameLogo;
	yield return new WaitForSeconds(3);
	renderer.material.mainTexture=TheWheelDeal;
	yield return new WaitForSeconds(3);
	renderer.material.mainTexture=TitleScreenBG;
	yield return new WaitForSeconds(2);
	TitleScreenText.transform.position=vTitleScreenTextPos1;
	TitleScreenText.animation.Play("TitleSpin");
	yield return new WaitForSeconds(3);
	eMenuState=MenuState.Title;
	StartCoroutine(SetText());
}

/// <summary>
/// Blinks Press Start with one second hidden and one second shown. The state is checked only once
/// per two-second cycle, so the loop ends up to two seconds after the state leaves Title.
/// </summary>
public virtual IEnumerator SetText(){
	while(eMenuState==MenuState.Title) {
		PressStartText.active=false;
		yield return new WaitForSeconds(1);
		PressStartText.active=true;
		yield return new WaitForSeconds(1);
	}
}

/// <summary>
/// Makes one pass over the input for the current state. It yields only to let a confirm or back
/// sound play before quitting or loading a scene.
/// </summary>
public virtual IEnumerator MenuNavigation(){
	if(eMenuState==MenuState.Title) {
		// Return, or the "PauseP1" and "GasP1" buttons from the input settings, confirm on the
		// title.
		if(Input.GetKeyDown("return") || Input.
		GetButtonDown("PauseP1") || Input.
		GetButtonDown("GasP1")){
			PressStartText.transform.position=
			vPressStartOffscreenPos;
			eMenuState=MenuState.Main;
			audio.clip=MenuConfirmFX;
			if(g_bSoundFX) audio.Play();
		}
		// Any touch in any phase counts here, unlike the menus below, which act only on a release.
		if(Input.touchCount>=1){
			PressStartText.transform.position=
			vPressStartOffscreenPos;
			eMenuState=MenuState.Main;
			audio.clip=MenuConfirmFX;
			if(g_bSoundFX) audio.Play();
		}
		// Waits half a second so the back sound can play before the application quits.
		if(Input.GetKeyDown("escape")) { 
			audio.clip=MenuBackFX;
			if(g_bSoundFX) audio.Play();
			yield return new WaitForSeconds(0.5f); 
			Application.Quit(); }
	}
	// This is a separate if, not an else-if. A press that just moved Title to Main is therefore
	// checked against the Main items in the same pass.
	if(eMenuState==MenuState.Main){
		// The for loop has no braces, so its body is only the if/else-if chain. An item fires when
		// a touch ends over its screen rectangle, and the escape check below runs once per pass,
		// outside the loop.
		for (int i = 0, touches = Input.touches.Length; i < touches; i++)
		if(SinglePlayer.HitTest(Input.touches[i].position) && 
		   Input.touches[i].phase == TouchPhase.Ended){
			eMenuState=MenuState.SinglePlayer;
			audio.clip=MenuConfirmFX;
			if(g_bSoundFX) audio.Play();
		} else if(Options.HitTest(Input.touches[i].position) && 
		   Input.touches[i].phase == TouchPhase.Ended){
			eMenuState=MenuState.Options;
			audio.clip=MenuConfirmFX;
			if(g_bSoundFX) audio.Play();
		} else if(BackButton.HitTest(Input.touches[i].position) && 
		    Input.touches[i].phase == TouchPhase.Ended){
			// Restarts the blink loop, because the earlier one ended when the state left Title.
			eMenuState=MenuState.Title;
			StartCoroutine(SetText());
			audio.clip=MenuBackFX;
			if(g_bSoundFX) audio.Play();
		}
		if(Input.GetKeyDown("escape")) {  
			eMenuState=MenuState.Title;
			StartCoroutine(SetText());
			audio.clip=MenuBackFX;
			if(g_bSoundFX) audio.Play();
		}
	} else if(eMenuState==MenuState.SinglePlayer){
		for (int i = 0, touches = Input.touches.Length; i < touches; i++)
		if(GrandPrix.HitTest(Input.touches[i].position) && 
		    Input.touches[i].phase == TouchPhase.Ended){
			// Grand Prix always begins at Track01 and goes straight to the pre-race scene.
			g_eGameMode=GameMode.SinglePlayerGP;
			g_eCurrentTrack=CurrentTrack.Track01;
			audio.clip=MenuConfirmFX;
			if(g_bSoundFX) audio.Play();			
			// Switching to Loading first lets Update slide the loading text in during the
			// 1.5-second wait.
			eMenuState=MenuState.Loading;
			yield return new WaitForSeconds(1.5f);
			Application.LoadLevel("Pre-Race Screen");
		} else if(SingleRace.HitTest(Input.touches[i].position) && 
		     Input.touches[i].phase == TouchPhase.Ended){
			// Single Race and Time Trial load the same scene and differ only in the mode they
			// store.
			g_eGameMode=GameMode.SinglePlayerSR;
			audio.clip=MenuConfirmFX;
			if(g_bSoundFX) audio.Play();
			eMenuState=MenuState.Loading;
			yield return new WaitForSeconds(1.5f);
			Application.LoadLevel("Select Track");
		}	else if(TimeTrial.HitTest(Input.touches[i].position) && 
		     Input.touches[i].phase == TouchPhase.Ended){
			g_eGameMode=GameMode.SinglePlayerTT;
			audio.clip=MenuConfirmFX;
			if(g_bSoundFX) audio.Play();
			eMenuState=MenuState.Loading;
			yield return new WaitForSeconds(1.5f);
			Application.LoadLevel("Select Track");
		} else if(BackButton.HitTest(Input.touches[i].position) && 
		    Input.touches[i].phase == TouchPhase.Ended){
			eMenuState=MenuState.Main;
			audio.clip=MenuBackFX;
			if(g_bSoundFX) audio.Play();
		}
		if(Input.GetKeyDown("escape")) {  
			eMenuState=MenuState.Main;
			audio.clip=MenuBackFX;
			if(g_bSoundFX) audio.Play();
		}
	} else if(eMenuState==MenuState.Options){
		// The option textures are refreshed every frame from the current settings. A difficulty
		// outside 0 to 2 leaves the texture unchanged.
		if(g_iDifficulty==0){
		Difficulty.texture=EasyTexture;
		} else if(g_iDifficulty==1){
		Difficulty.texture=MediumTexture;
		} else if(g_iDifficulty==2){
		Difficulty.texture=HardTexture;
		}
		if(g_bMusic){
		Music.texture=MusicOn;
		} else{
		Music.texture=MusicOff;
		}
		if(g_bSoundFX){
		SoundFX.texture=SoundFXOn;
		} else{
		SoundFX.texture=SoundFXOff;
		}
		if(g_bDeviceIsPhone){
		DeviceSelect.texture=DevicePhone;
		} else{
		DeviceSelect.texture=DeviceTablet;
		}
		for (int i = 0, touches = Input.touches.Length; i < touches; i++)
		if(Difficulty.HitTest(Input.touches[i].position) && 
		    Input.touches[i].phase == TouchPhase.Ended){
			// The value cycles 0, 1, 2, 0: for example, a touch at 2 sets it back to 0 and saves
			// it.
			if(g_iDifficulty < 2){
			g_iDifficulty++;
			PlayerPrefs.SetInt("Difficulty", g_iDifficulty);
			audio.clip=MenuSelectFX;
			if(g_bSoundFX) audio.Play();
			} else {
			g_iDifficulty=0;
			PlayerPrefs.SetInt("Difficulty", g_iDifficulty);	
			audio.clip=MenuSelectFX;
			if(g_bSoundFX) audio.Play();
			}
		} else if(Music.HitTest(Input.touches[i].position) && 
		    Input.touches[i].phase == TouchPhase.Ended){
			// Writes 1 for off and 2 for on, the encoding Start decodes.
			if(g_bMusic){
				g_bMusic=false;
				iMusic=1;
				PlayerPrefs.SetInt("Music", iMusic);
				audio.clip=MenuSelectFX;
				if(g_bSoundFX) audio.Play();
			} else{
				g_bMusic=true;
				iMusic=2;
				PlayerPrefs.SetInt("Music", iMusic);
				audio.clip=MenuSelectFX;
				if(g_bSoundFX) audio.Play();
			}
		} else if(SoundFX.HitTest(Input.touches[i].position) && 
		    Input.touches[i].phase == TouchPhase.Ended){
			// The flag changes before the play check. Turning effects off is silent, and turning
			// them on plays the select sound.
			if(g_bSoundFX){
				g_bSoundFX=false;
				iSoundFX=1;
				PlayerPrefs.SetInt("SFX", iSoundFX);
				audio.clip=MenuSelectFX;
				if(g_bSoundFX) audio.Play();
			} else{
				g_bSoundFX=true;
				iSoundFX=2;
				PlayerPrefs.SetInt("SFX", iSoundFX);
				audio.clip=MenuSelectFX;
				if(g_bSoundFX) audio.Play();
			}
		} else if(DeviceSelect.HitTest(Input.touches[i].position) && 
		    Input.touches[i].phase == TouchPhase.Ended){
			if(g_bDeviceIsPhone){
				g_bDeviceIsPhone=false;
				iDevice=1;
				PlayerPrefs.SetInt("Device", iDevice);
				audio.clip=MenuSelectFX;
				if(g_bSoundFX) audio.Play();
			} else{
				g_bDeviceIsPhone=true;
				iDevice=2;
				PlayerPrefs.SetInt("Device", iDevice);
				audio.clip=MenuSelectFX;
				if(g_bSoundFX) audio.Play();
			}
		} else if(BackButton.HitTest(Input.touches[i].position) && 
		    Input.touches[i].phase == TouchPhase.Ended){
			eMenuState=MenuState.Main;
			// Writes the settings to disk only on a Back touch. The escape path below changes the
			// state without calling Save.
			PlayerPrefs.Save();
			audio.clip=MenuBackFX;
			if(g_bSoundFX) audio.Play();
		}
		if(Input.GetKeyDown("escape")) {  
			eMenuState=MenuState.Main;
			audio.clip=MenuBackFX;
			if(g_bSoundFX) audio.Play();
		}
	}
}
}
