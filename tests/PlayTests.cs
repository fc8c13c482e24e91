/*
 * Plays the example end to end through the commands a player types: each test moves through the
 * menus with taps, keys and waits, then reads either the text dump of the shown scene or the game
 * scripts' statics. The Fresh base puts the scripts' writable statics back to their first values
 * and starts the game on a temporary settings file before each test, so every test begins at the
 * title with default options. Shown picks one object's line from the dump, and some asserts check
 * the numbers in its brackets.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each part of the game, typed at the example as a player would, reading what the screen and the game's state then show.
public class PlayTests : Fresh
{
	[Fact]
	public void MainMenuIntroPressStartMenusBackAndQuit()
	{
		// A malformed wait and an axis given no value are expected to print the command help
		// rather than fail.
		Type("wait x", "axis GasP1");
		Assert.Contains("commands: wait S", printed.ToString());
		Type("wait 1");
		// The intro shows a logo after one second and the title image by four seconds, read from
		// what the Background object renders.
		Assert.Contains("renderer ValnenexGameLogo", Shown("Background"));
		Type("wait 3");
		Assert.Contains("renderer TheWheelDeal", Shown("Background"));
		Type("wait 8");
		// The press-start text blinks, so whether it exists must change across one second, twelve
		// seconds in.
		bool shown = GameObject.Find("PressStartText") != null;
		Type("wait 1");
		Assert.NotEqual(shown, GameObject.Find("PressStartText") != null);
		Type("key return", "wait 2");
		Assert.StartsWith("SinglePlayer (0.50, 0.50", Shown("SinglePlayer"));
		Type("tap SinglePlayer", "wait 2");
		Assert.StartsWith("GrandPrix (0.50, 0.50", Shown("GrandPrix"));
		Type("tap BackButton", "wait 2");
		Assert.Equal(MenuState.Main, GameSetup.eMenuState);
		// Escape steps back one menu at a time: twice from Options reaches the title state, and
		// once more at the title quits.
		Type("tap Options", "key escape", "key escape", "wait 1");
		Assert.Equal(MenuState.Title, GameSetup.eMenuState);
		Type("key escape", "wait 1");
		Assert.True(Game.Quitted);
		// Carriage returns are dropped so the final quit line matches with either line ending.
		Assert.EndsWith("quit\n", printed.ToString().Replace("\r", ""));
	}

	[Fact]
	public void OptionsAreShownSavedOnBackAndReadAtTheNextStart()
	{
		ToMainMenu();
		// One tap moves each option one step from its starting value; the short wait lets their
		// textures update.
		Type("tap Options", "wait 2", "tap Difficulty", "tap Music", "tap SoundFX", "tap DeviceSelect", "wait 0.1");
		Assert.Contains("texture MediumTexture", Shown("Difficulty"));
		Assert.Contains("texture MusicOff", Shown("Music"));
		Assert.Contains("texture SoundFXOff", Shown("SoundFX"));
		Assert.Contains("texture DeviceTablet", Shown("DeviceSelect"));
		// A lap record written straight into the prefs before Back is expected to be saved with
		// the options and read into the lap counter's static at the next start.
		PlayerPrefs.SetFloat("Lap Record 03", 20.5f);
		Type("tap BackButton");

		// Restart resets the statics but keeps the same settings file, so everything checked below
		// comes from what was saved.
		Restart();
		ToMainMenu();
		Type("tap Options", "wait 2");
		Assert.Contains("texture MediumTexture", Shown("Difficulty"));
		Assert.Contains("texture MusicOff", Shown("Music"));
		Assert.Contains("texture SoundFXOff", Shown("SoundFX"));
		Assert.Contains("texture DeviceTablet", Shown("DeviceSelect"));
		Assert.Equal(20.5f, LapCounterP1.fLapRecordTrack03);
		// This run changes difficulty and leaves by escape alone; Quit writes the prefs first, so
		// the next start shows Hard.
		Type("tap Difficulty", "key escape", "wait 2", "key escape", "wait 2", "key escape", "wait 1");
		Assert.True(Game.Quitted);

		Restart();
		ToMainMenu();
		Type("tap Options", "wait 2");
		Assert.Contains("texture HardTexture", Shown("Difficulty"));
	}

	[Fact]
	public void TrackSelectScrollsWithoutWrapAcceptsAndGoesBack()
	{
		ToMainMenu();
		Type("tap SinglePlayer", "wait 2", "tap SingleRace", "wait 2");
		// The track select is its own scene, loaded by name.
		Assert.Equal("Select Track", Host.LoadedLevel);
		// Track01 is the left end, so Left leaves the selection where it was.
		Type("tap LeftArrow", "wait 0.5");
		Assert.Equal(TrackSelected.Track01, TrackSelect.eTrackSelected);
		// Two moves right reach the third track; the half-second waits let each move settle before
		// the track objects' x positions are read.
		Type("tap RightArrow", "wait 0.5", "tap RightArrow", "wait 1");
		Assert.Contains("renderer Track03BGImage", Shown("Background"));
		Assert.Equal(-0.16f, GameObject.Find("Track03").transform.position.x, 2);
		Assert.Equal(-15.15f, GameObject.Find("Track02").transform.position.x, 2);
		// The brake button acts as back here, returning to the main menu scene in its
		// single-player state.
		Type("button BrakeP1", "wait 2");
		Assert.Equal(("Main Menu", MenuState.SinglePlayer), (Host.LoadedLevel, GameSetup.eMenuState));
		// Accepting with the third track chosen loads Italy and sets the current track to match.
		Type("tap SingleRace", "wait 2", "tap RightArrow", "wait 0.5", "tap RightArrow", "wait 0.5", "tap AcceptButton");
		Assert.Equal(("Italy", CurrentTrack.Track03), (Host.LoadedLevel, GameSetup.g_eCurrentTrack));
	}

	[Fact]
	public void GrandPrixGoesFromTrackToTrackAndEndsWithTheTrophy()
	{
		ToMainMenu();
		Type("tap SinglePlayer", "wait 2", "tap GrandPrix", "wait 2");
		// The Grand Prix passes through the pre-race screen straight to the first track, and both
		// loads appear in the printed log.
		Assert.Contains("level: Pre-Race Screen\nlevel: Hawaii\n", printed.ToString());
		// Forty-five seconds of driving finish the race, and by then the post-race screen has
		// moved the current track on to the next.
		DriveLaps(45);
		Assert.Equal(("Post-Race Screen", CurrentTrack.Track02), (Host.LoadedLevel, GameSetup.g_eCurrentTrack));
		// Two returns leave the results, and the log must end with the pre-race screen leading
		// straight to New Zealand.
		Type("key return", "key return", "wait 0.1");
		Assert.EndsWith("level: Pre-Race Screen\nlevel: New Zealand\n", printed.ToString());

		// Setting the static and loading the pre-race screen jumps to the last track without
		// racing the ones between.
		GameSetup.g_eCurrentTrack = CurrentTrack.Track07;
		Host.LoadLevel("Pre-Race Screen");
		Type("wait 0.1");
		Assert.Equal("Japan", Host.LoadedLevel);
		DriveLaps(45);
		// After the last race two returns lead to the trophy and speech, and ten seconds later to
		// the end sequence.
		Type("key return", "key return", "wait 1");
		Assert.Contains("renderer TrophyGold", Shown("TrophyMan"));
		Assert.Contains("renderer SpeechWinner", Shown("EndSpeech"));
		Type("wait 10");
		Assert.Equal("End Sequence", Host.LoadedLevel);
	}

	[Fact]
	public void RaceStartsWithLightsAndBeepsAndPausesOnTheButton()
	{
		ToRace();
		Type("wait 1");
		// Race start: the engines message at one second, the second light with its beep at six,
		// the fifth at 10.5, and play with music by 10.7.
		Assert.Contains("texture StartEnginesTexture", Shown("StartEnginesTexture(Clone)"));
		Type("wait 5");
		Assert.Contains("texture LightsTexture02", Shown("StartingLights(Clone)"));
		Assert.Contains("audio StartupLightBeep01", Shown("LevelSetup"));
		Type("wait 4.5");
		Assert.Contains("texture LightsTexture05", Shown("StartingLights(Clone)"));
		Type("wait 0.2");
		Assert.True(LevelSetup.g_bGameInPlay);
		Assert.Contains("audio BackgroundMusic", Shown("LevelSetup"));

		// Pausing must freeze both the car and the lap-time text: both are read at the tap and
		// compared two seconds later.
		Type("axis GasP1 1", "wait 1", "tap PauseButton");
		Vector3 where = GameObject.Find("P1Car").transform.position;
		string lapTime = Script<GUIText>("LapTimeText").text;
		Type("wait 2");
		Assert.Contains("text \"PAUSE\"", Shown("GamePausedText"));
		Assert.Equal((where, lapTime), (GameObject.Find("P1Car").transform.position, Script<GUIText>("LapTimeText").text));
		// Unpausing lets the car move on, since the gas axis is still held.
		Type("tap PauseButton", "wait 1");
		Assert.NotEqual(where, GameObject.Find("P1Car").transform.position);
		// The AI speed reset flag is still false early in the race and true after 28 more seconds.
		Assert.False(LevelSetup.g_bAICarSpeedReset);
		Type("wait 28");
		Assert.True(LevelSetup.g_bAICarSpeedReset);
	}

	[Fact]
	public void DrivingStraightWithTheGasButtonMeetsTreesAndBarriers()
	{
		ToRace();
		// Eleven seconds puts the race in play; holding the on-screen GasButton then drives
		// straight ahead.
		Type("wait 11", "hold GasButton", "wait 2");
		Assert.Contains("renderer drivingStraight", Shown("P1Sprite"));
		Assert.NotEqual("000 ", Script<GUIText>("Player01Speedo").text);
		Assert.Contains("texture DamageBar00", Shown("DamageGuage"));
		// Six more seconds straight on must bring damage, so the gauge leaves bar 00, and carry
		// the car past z 70.
		Type("wait 6");
		Assert.DoesNotContain("texture DamageBar00", Shown("DamageGuage"));
		Assert.True(GameObject.Find("P1Car").transform.position.z > 70);
	}

	[Fact]
	public void AICarsLapTheirOwnWaypointsAndBrakeInTheBrakeZone()
	{
		ToRace();
		Type("wait 11");
		float slowest = float.MaxValue;
		// Twenty seconds of frames at 60 a second; Time.time counts from the game's start, so only
		// the later part of the race is sampled for AICar01's slowest speed.
		for (int i = 0; i < 20 * 60; i++)
		{
			Host.Step();
			if (Time.time > 40) slowest = System.Math.Min(slowest, AICar01.g_fSpeed);
		}
		// Every AI car must have finished a lap, read from its checkpoint trigger.
		foreach (string car in new[] { "AICar01", "AICar02", "AICar03", "AICar04", "AICar05", "AICar06", "AICar07" })
			Assert.True(Script<CheckpointTrigger>(car).iLap >= 1, car + " did not lap");
		// A speed below 30 in the sampled span is taken as AICar01 slowing in the brake zone.
		Assert.True(slowest < 30, "AICar01 did not brake: " + slowest);
	}

	[Theory]
	[InlineData(0, "Angle00Back")]
	[InlineData(90, "Angle06Left")]
	[InlineData(180, "Angle04Front")]
	[InlineData(270, "Angle02Right")]
	public void EachAICarShowsTheAngleOfItsHeadingAgainstTheViewer(float heading, string texture)
	{
		ToRace();
		Type("wait 1");
		// Each AI car's heading is set directly; after half a second each sprite must show the
		// texture for that angle, 0 the back and 180 the front.
		foreach (int car in Enumerable.Range(1, 7))
			GameObject.Find("AICar0" + car).transform.rotation = Quaternion.Euler(0, heading, 0);
		Type("wait 0.5");
		foreach (int car in Enumerable.Range(1, 7))
			Assert.Contains("renderer " + texture, Shown("AICar0" + car + "Sprite"));
	}

	[Fact]
	public void PositionDisplayFollowsTheRace()
	{
		ToRace();
		Type("wait 16");
		// About five seconds into play the player is eighth of eight; fifteen seconds of lapping
		// bring them to first.
		Assert.Contains("texture Position8", Shown("Player Position Display (P1)(Clone)"));
		DriveLaps(15);
		Assert.Contains("texture Position1", Shown("Player Position Display (P1)(Clone)"));
	}

	[Fact]
	public void LapsAreCountedTimedAndRecordedUntilRaceOver()
	{
		ToRace();
		DriveLaps(18);
		// Eighteen seconds of lapping finish the first lap, which on a fresh settings file is also
		// a record.
		Assert.Contains("text \"LAP 2 of 5\"", Shown("LapCounterText"));
		Assert.Contains("LAP RECORD !!!", Shown("LastLapText(Clone)"));
		float record = LapCounterP1.fLapRecordTrack01;
		Assert.True(record < 27);
		// Twenty more seconds end the race, and the total must equal the sum of the stored lap
		// times to three places.
		Type("wait 20");
		Assert.Contains("text \"RACE OVER\"", Shown("LapCounterText"));
		Assert.Equal(LapCounterP1.fLapTimeTotal, Script<LapCounterP1>("P1Car").fAllLapTimes.Sum(), 3);
		// Four seconds after race over the results scene loads.
		Type("wait 4");
		Assert.Equal("Post-Race Screen", Host.LoadedLevel);
		record = LapCounterP1.fLapRecordTrack01;
		// The record is read before Restart, which resets the static; after it the saved prefs
		// must hold the same value.
		Restart();
		Assert.Equal(record, PlayerPrefs.GetFloat("Lap Record 01"));
	}

	[Fact]
	public void PostRaceScreenListsTheDriversThenGoesBackToTheMenu()
	{
		ToRace();
		DriveLaps(45);
		Assert.Equal("Post-Race Screen", Host.LoadedLevel);
		// Results rows pair the place and the driver's name with eight spaces between.
		Assert.Contains("text \"1        YOU\"", Shown("Positions0"));
		Assert.Contains("text \"2        Demon Hell\"", Shown("Positions1"));
		Type("key return", "wait 0.1");
		// Return from single-race results goes to the main menu in its single-player state, not to
		// the title.
		Assert.Equal(("Main Menu", MenuState.SinglePlayer), (Host.LoadedLevel, GameSetup.eMenuState));
	}

	[Fact]
	public void SceneHelpersPlaceTheGridAndSkyAndSizeTheHud()
	{
		ToRace();
		Type("wait 1");
		// Within the first second the scene's helper scripts have placed the grid, filled the
		// Names list and sized the HUD.
		Assert.Equal(-144.2054f, GameObject.Find("Cars").transform.position.x, 3);
		Assert.Equal("Reuben Barrowfellow", Script<Names>("Cars").dk[5]);
		Assert.Equal(0.5f, GameObject.Find("LapCounterText").transform.localScale.y);
		Assert.Equal((200f, 20f), (Script<GUITexture>("DamageGuage").pixelInset.width, Script<GUITexture>("DamageGuage").pixelInset.height));
		DriveLaps(12);
		Vector3 car = GameObject.Find("P1Car").transform.position, sky = GameObject.Find("Sky").transform.position;
		// The sky follows the car in x and z but keeps its own height, and is scaled to a quarter
		// in y.
		Assert.Equal((car.x, car.z), (sky.x, sky.z));
		Assert.Equal(0.25f, GameObject.Find("Sky").transform.localScale.y);
	}
}
