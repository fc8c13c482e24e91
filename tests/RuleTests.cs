/*
 * Sets the game's statics and object positions directly to reach branches that play alone would
 * take long to reach, then steps frames or types waits and checks the scripts' state and the shown
 * scene. Race loads a track scene with a chosen mode and difficulty and runs one frame; tests that
 * loop over cases call Restart, which keeps the settings file between runs. Private reads
 * non-public instance fields by reflection, and Blinks polls the scene every tenth of a second for
 * a part that shows only some of the time.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the game's parts rest on, through the scripts as the example's scenes join them.
public class RuleTests : Fresh
{
	// Loads a track as the pre-race screen or track select would, and runs its first frame.
	static void Race(string level, CurrentTrack track, GameMode mode = GameMode.SinglePlayerSR, int difficulty = 0)
	{
		// Mode, track and difficulty go in before the load, as the pre-race screen or track select
		// would leave them.
		GameSetup.g_eCurrentTrack = track;
		GameSetup.g_eGameMode = mode;
		GameSetup.g_iDifficulty = difficulty;
		Host.LoadLevel(level);
		// One step runs the new scene's first frame before the test reads it.
		Host.Step();
	}

	static void Put(string car, Vector3 where) => GameObject.Find(car).transform.position = where;

	/// <summary>
	/// GetType().GetField with these flags finds private fields declared on the script's own type,
	/// not on a base class.
	/// </summary>
	static object Private(Component script, string field) =>
		script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(script);

	// Whether the object shows that part at some time within the next seconds (texts and warnings blink).
	static bool Blinks(string objectName, string part, float seconds) =>
		Enumerable.Range(0, (int)(seconds * 10)).Any(_ =>
		{
			// Samples seconds × 10 times, one tenth of a second apart, and stops at the first dump
			// line for the object that holds the part: 2 seconds gives at most 20 samples.
			Type("wait 0.1");
			return Game.Show().Split('\n').Any(line => line.StartsWith(objectName + " (") && line.Contains(part));
		});

	/// <summary>
	/// One finishing row with the given name, race position and earlier overall points.
	/// </summary>
	static FinishedPositions Finisher(string name, int position, int points = 0, bool wrecked = false) =>
		new FinishedPositions { fname = name, fposition = position, OverallPoints = points, bWrecked = wrecked };

	[Fact]
	public void PositionsRankLapsThenCheckpointsThenDistanceKeepFinishingOrderAndPutAWreckedPlayerLast()
	{
		Race("Hawaii", CurrentTrack.Track01);
		CheckpointTrigger Trigger(string car) => Script<CheckpointTrigger>(car);
		(Trigger("AICar01").iLap, Trigger("AICar01").iCheckPointsReached) = (1, 4);
		// AICar01 is a lap ahead; AICar02 and AICar03 share three checkpoints and the same next
		// one, so only their places on the track can separate them.
		foreach (string car in new[] { "AICar02", "AICar03" })
			(Trigger(car).iCheckPointsReached, Trigger(car).iCheckPointLook) = (3, 3);
		Put("AICar02", Scenes.Centre + new Vector3(-22, 0, 38));
		Put("AICar03", Scenes.Centre + new Vector3(-38, 0, 22));
		Host.Step();
		// FinPos is indexed by car, the player at 0 and AICar0n at n, and fposition counts from 0
		// for first: AICar01 leads, AICar02 beats AICar03 on distance, the player is fourth.
		Assert.Equal(new[] { 3, 0, 1, 2 }, PositioningScript.FinPos.Take(4).Select(f => f.fposition));

		// AICar04 reaches lap 5 first and AICar05 lap 6 later; finishing order wins over the
		// higher lap, so AICar04 keeps first.
		Trigger("AICar04").iLap = 5;
		Type("wait 0.1");
		Trigger("AICar05").iLap = 6;
		Type("wait 0.1");
		Assert.Equal((0, 1), (PositioningScript.FinPos[4].fposition, PositioningScript.FinPos[5].fposition));

		// A destroyed player car drops to place 7 with its row marked wrecked, and the AI cars
		// fill places 0 to 6.
		Script<Player01>("P1Car").bCarDestroyed = true;
		Host.Step();
		Assert.Equal(new[] { 7, 2, 3, 4, 0, 1, 5, 6 }, PositioningScript.FinPos.Select(f => f.fposition));
		Assert.True(PositioningScript.FinPos[0].bWrecked);
		// Just over five seconds later the results scene loads and shows DNF on the last row.
		Type("wait 5.1");
		Assert.Equal("Post-Race Screen", Host.LoadedLevel);
		Assert.Contains("text \"DNF    YOU\"", Shown("Positions7"));
	}

	[Fact]
	public void GrandPrixPointsGoToTheFirstFourAndStandingsBreakTiesByRacePosition()
	{
		// A hand-made result: race positions are given and OverallPoints carry earlier races, so
		// points and standings are checked without racing.
		PositioningScript.FinPos = new[]
		{
			Finisher("YOU", 3, 17), Finisher("B", 0), Finisher("C", 4, 30), Finisher("D", 1),
			Finisher("E", 2), Finisher("F", 5, 3), Finisher("G", 6), Finisher("H", 7),
		};
		GameSetup.g_eGameMode = GameMode.SinglePlayerGP;
		Host.LoadLevel("Post-Race Screen");
		Type("wait 0.1");
		// Race points by place are 25, 15, 10 and 8 for the first four and none after; the player,
		// race position 3, is on row 3.
		Assert.Equal(new[] { "25", "15", "10", "8", "0", "0", "0", "0" }, Script<PostRaceScreenSetup>("Background").CompetitionPoints.Select(t => t.text));
		Assert.Equal("4        YOU", Script<GUIText>("Positions3").text);
		Type("key return", "wait 0.1");
		// Totals: C 30, B 0+25, YOU 17+8, D 15, E 10, F 3; B and YOU tie on 25 and B's race win
		// puts it second, and OverallPosition counts from 1.
		Assert.Equal(new[] { 3, 2, 1, 4, 5, 6, 7, 8 }, PositioningScript.FinPos.Select(f => f.OverallPosition));
		Assert.Equal(new[] { "30", "25", "25", "15", "10", "3", "0", "0" }, Script<PostRaceScreenSetup>("Background").CompetitionPoints.Select(t => t.text));
		Assert.Equal("3        YOU", Script<GUIText>("Positions2").text);
	}

	[Fact]
	public void PostRaceMovesTheGrandPrixOnTrackByTrackToTheEnd()
	{
		// The time trial total of 83.25 seconds must read 01:23:25, minutes, seconds and
		// hundredths.
		GameSetup.g_eGameMode = GameMode.SinglePlayerTT;
		LapCounterP1.fLapTimeTotal = 83.25f;
		var order = new[] { CurrentTrack.Track01, CurrentTrack.Track02, CurrentTrack.Track03, CurrentTrack.Track04,
			CurrentTrack.Track05, CurrentTrack.Track06, CurrentTrack.Track07, CurrentTrack.EndSeq, CurrentTrack.None };
		// Each load of the post-race screen advances the current track one step, through Track07
		// to EndSeq and from EndSeq to None.
		for (int i = 0; i < order.Length - 1; i++)
		{
			GameSetup.g_eCurrentTrack = order[i];
			Host.LoadLevel("Post-Race Screen");
			Host.Step();
			Assert.Equal(order[i + 1], GameSetup.g_eCurrentTrack);
		}
		Assert.Equal("01:23:25", Script<GUIText>("TotalRaceTime").text);
	}

	[Fact]
	public void TheGrandPrixEndsWithTheTrophyAndSpeechOfThePlayersOverallPosition()
	{
		foreach (var (points, trophy, speech, next) in new[]
		{
			(30, "TrophyGold", "SpeechWinner", "End Sequence"), (20, "TrophySilver", "Speech2nd", "Main Menu"),
			(12, "TrophyBronze", "Speech3rd", "Main Menu"), (5, null, "SpeechLoser", "Main Menu"),
		})
		{
			Restart();
			// Entry 0 is the player, last in this race; the others take 25, 15, 10 and 8 by place,
			// so the player's total of 30, 20, 12 or 5 ranks first, second, third or lower.
			PositioningScript.FinPos = Enumerable.Range(0, 8).Select(i => Finisher("R" + i, i == 0 ? 7 : i - 1, i == 0 ? points : 0)).ToArray();
			(GameSetup.g_eGameMode, GameSetup.g_eCurrentTrack) = (GameMode.SinglePlayerGP, CurrentTrack.Track07);
			Host.LoadLevel("Post-Race Screen");
			Type("wait 0.1", "key return", "key return", "wait 1");
			// What follows the first ": " in TrophyMan's line is its rendered part; a line without
			// one yields an empty string, expected when no trophy is shown.
			Assert.Equal(trophy == null ? "" : "renderer " + trophy, Shown("TrophyMan").Split(": ").Skip(1).FirstOrDefault() ?? "");
			Assert.Contains("renderer " + speech, Shown("EndSpeech"));
			// Only the winner goes on to the end sequence; the other cases return to the main
			// menu.
			Type("wait 22");
			Assert.Equal(next, Host.LoadedLevel);
		}
	}

	[Fact]
	public void OnlyALapFasterThanTheRecordReplacesAndSavesIt()
	{
		// With a 5.5-second record, the first lap shows PREVIOUS LAP and saves nothing (the -1
		// default comes back); a later lap of about 4.8 seconds replaces and saves it.
		LapCounterP1.fLapRecordTrack02 = 5.5f;
		Race("New Zealand", CurrentTrack.Track02);
		DriveLaps(15);
		Assert.True(Blinks("LastLapText(Clone)", "PREVIOUS LAP", 2));
		Assert.Equal(-1, PlayerPrefs.GetFloat("Lap Record 02", -1));
		Assert.True(Blinks("LastLapText(Clone)", "LAP RECORD !!!", 5));
		Assert.Equal(4.8f, PlayerPrefs.GetFloat("Lap Record 02"), 1);
	}

	[Fact]
	public void ATimeTrialTotalBelowTheTrackRecordIsSavedAndFlagged()
	{
		foreach (var (record, beaten) in new[] { (40f, true), (20f, false) })
		{
			Restart();
			// Per the expected flags, this drive beats a 40-second record and not a 20-second one.
			PlayerPrefs.SetFloat("Track Record 05", record);
			Race("Australia", CurrentTrack.Track05, GameMode.SinglePlayerTT);
			// In a time trial the positioning script is disabled and the position display shows
			// the time-trial texture.
			Assert.False(Script<PositioningScript>("CheckPointsStart").enabled);
			Assert.Contains("texture TimeTrial", Shown("Player Position Display (P1)(Clone)"));
			DriveLaps(45);
			Assert.Equal("Post-Race Screen", Host.LoadedLevel);
			Assert.Equal(beaten, LapCounterP1.g_bNewTrackRecordIsSet);
			// When beaten, the saved record becomes the race total; otherwise the old value stays.
			Assert.Equal(beaten ? LapCounterP1.fLapTimeTotal : record, PlayerPrefs.GetFloat("Track Record 05"));
			Assert.Contains(beaten ? "TrackRecordBannerText" : "TotalTimeBannerText", Shown("NewTrackRecordBanner"));
		}
	}

	[Fact]
	public void StoredOptionsReadOneAsOffTwoOrNothingAsOnAndDifficultyCycles()
	{
		foreach (var (music, sfx, device) in new[] { (1, 2, 0), (2, 1, 1) })
		{
			// The settings are saved before Restart so the restarted game reads them from the
			// file: 1 reads as off, any other value as on, and a Device other than 1 as phone.
			PlayerPrefs.SetInt("Music", music);
			PlayerPrefs.SetInt("SFX", sfx);
			PlayerPrefs.SetInt("Device", device);
			PlayerPrefs.Save();
			Restart();
			// One step lets the first scene read the prefs into GameSetup's statics.
			Host.Step();
			Assert.Equal((music != 1, sfx != 1, device != 1), (GameSetup.g_bMusic, GameSetup.g_bSoundFX, GameSetup.g_bDeviceIsPhone));
		}
		ToMainMenu();
		Type("tap Options", "wait 2");
		// Difficulty starts at 0 and each tap adds one, wrapping from 2 back to 0.
		var seen = Enumerable.Range(0, 4).Select(_ => { Type("tap Difficulty"); return GameSetup.g_iDifficulty; });
		Assert.Equal(new[] { 1, 2, 0, 1 }, seen.ToArray());
	}

	[Fact]
	public void BoostShotsFollowDifficultyAndEndOnBrakesOrBarriers()
	{
		// Boost shots are 7, 5 and 3 for difficulty 0, 1 and 2, but a time trial gets 5 even on 2.
		foreach (var (mode, difficulty, shots) in new[]
		{
			(GameMode.SinglePlayerSR, 0, 7), (GameMode.SinglePlayerGP, 1, 5), (GameMode.SinglePlayerSR, 2, 3), (GameMode.SinglePlayerTT, 2, 5),
		})
		{
			Restart();
			Race("UK", CurrentTrack.Track06, mode, difficulty);
			Assert.Equal(shots, Player01.iBoostShots);
		}
		// Once play starts, boost lifts the top speed from 50 to 75 and spends one of the five
		// shots; braking ends it.
		Type("wait 10.2", "button BoostP1");
		Assert.Equal((true, 75f, 4), (Player01.g_bBoostEnabled, Player01.g_fMaxSpeed, Player01.iBoostShots));
		Type("axis BrakeP1 1", "wait 0.1", "axis BrakeP1 0");
		Assert.False(Player01.g_bBoostEnabled);
		Type("button BoostP1");
		// Boosting into the boundaries ends boost and resets the top speed to 50; damage stays 0
		// because this race is a time trial.
		Put("P1Car", GameObject.Find("Boundaries").transform.position);
		Type("wait 0.1");
		Assert.Equal((false, 50f, 0), (Player01.g_bBoostEnabled, Player01.g_fMaxSpeed, Player01.iPlayerOneDamage));
	}

	[Fact]
	public void DamageGoesCriticalAtNineAndDestroysTheCarAtTenButNeverInATimeTrial()
	{
		Race("Egypt", CurrentTrack.Track04, GameMode.SinglePlayerTT);
		// A time trial takes eight seconds of full gas and must end with no damage.
		Type("wait 10.2", "axis GasP1 1", "wait 8");
		Assert.Equal(0, Player01.iPlayerOneDamage);

		Restart();
		Race("Egypt", CurrentTrack.Track04);
		Type("wait 10.2");
		// Damage 8 shows no critical warning after two seconds; 9 makes the critical texture blink
		// and the gauge show bar 09.
		Player01.iPlayerOneDamage = 8;
		Type("wait 2.1");
		Assert.Null(GameObject.Find("DamageCritical"));
		Player01.iPlayerOneDamage = 9;
		Assert.True(Blinks("DamageCritical", "texture DamageCriticalTexture", 2));
		Assert.Contains("texture DamageBar09", Shown("DamageGuage"));
		// At 10 the car counts as destroyed: boost no longer starts, the gauge shows bar 10 and
		// the warning switches to the destroyed texture.
		Player01.iPlayerOneDamage = 10;
		Type("wait 1", "button BoostP1");
		Assert.False(Player01.g_bBoostEnabled);
		Assert.Contains("texture DamageBar10", Shown("DamageGuage"));
		Assert.True(Blinks("DamageCritical", "texture CarDestroyedTexture", 2));
	}

	[Fact]
	public void SpeedoPadsToThreeDigitsAndReads202AtTopSpeed()
	{
		Race("Japan", CurrentTrack.Track07);
		var player = Script<Player01>("P1Car");
		// The speedo shows speed times four, padded to three digits with a trailing space: 2 reads
		// 008 and 55 reads 220, but 49.9 and 50 both read 202, and a negative speed reads 000 with
		// no space.
		foreach (var (speed, shown) in new[] { (2f, "008 "), (10f, "040 "), (30f, "120 "), (49.9f, "202 "), (50f, "202 "), (55f, "220 "), (-1f, "000") })
		{
			Player01.g_fSpeed = speed;
			// UpdateSpeedo is called directly so each speed is shown without a frame moving the
			// car.
			player.UpdateSpeedo();
			Assert.Equal(shown, player.Player01Speedo.text);
		}
	}

	[Fact]
	public void OffTrackLowersTheTopSpeedUntilTheCarLeaves()
	{
		Race("Italy", CurrentTrack.Track03);
		Type("wait 10.2");
		// On the OffTrack object the top speed drops to 20; back at the origin it returns to 50.
		Put("P1Car", GameObject.Find("OffTrack").transform.position);
		Type("wait 0.1");
		Assert.Equal(20f, Player01.g_fMaxSpeed);
		Put("P1Car", Vector3.zero);
		Type("wait 0.1");
		Assert.Equal(50f, Player01.g_fMaxSpeed);

		// Boosting while off track, then leaving it, must still clear the private off-track flag.
		Put("P1Car", GameObject.Find("OffTrack").transform.position);
		Type("wait 0.1", "button BoostP1");
		Put("P1Car", Vector3.zero);
		Type("wait 0.1");
		Assert.False((bool)Private(Script<Player01>("P1Car"), "bCarIsOffTrack"));
	}

	[Fact]
	public void AICarsSpeedsFollowDifficultyTheirStartBoostEndsAndTheirWaypointsWrap()
	{
		foreach (var (difficulty, top, least) in new[] { (0, 42f, 17.5f), (1, 46f, 22.5f), (2, 49.5f, 26f) })
		{
			Restart();
			Race("Hawaii", CurrentTrack.Track01, GameMode.SinglePlayerSR, difficulty);
			Type("wait 11");
			// Eleven seconds in, AICar01's speed lies within 3.2 above the difficulty's top of 42,
			// 46 or 49.5.
			Assert.InRange(AICar01.g_fSpeed, top, top + 3.2f);
			for (int i = 0; i < 120; i++)
			{
				// Held in the brake zone for 120 frames, two seconds, its speed falls to within 1
				// below that difficulty's least speed.
				Put("AICar01", GameObject.Find("BrakeZone").transform.position);
				Host.Step();
			}
			Assert.InRange(AICar01.g_fSpeed, least - 1, least);
		}
		var car = Script<AICar01>("AICar01");
		Assert.Equal(2.5f, Private(car, "fAcceleration"));
		// Setting the reset flag drops the car's private acceleration from 2.5 to 0.3 on the next
		// frame.
		LevelSetup.g_bAICarSpeedReset = true;
		Host.Step();
		Assert.Equal(0.3f, Private(car, "fAcceleration"));

		// Passing the eight waypoints in turn, stepping away after each, brings the index back to
		// its start, so it wraps after the last.
		int index = (int)Private(car, "iIndex");
		for (int i = 0; i < 8; i++)
		{
			Put("AICar01", car.Waypoints[(index + i) % 8].transform.position);
			Host.Step();
			Put("AICar01", Vector3.zero);
			Host.Step();
		}
		Assert.Equal(index, (int)Private(car, "iIndex"));
	}

	[Fact]
	public void TrackSelectStopsAtTheEndsAndTakesOneMoveAtATime()
	{
		ToMainMenu();
		// Two taps with no wait between move only one track, from Track01 to Track02.
		Type("tap SinglePlayer", "wait 2", "tap SingleRace", "wait 2", "tap RightArrow", "tap RightArrow", "wait 0.5");
		Assert.Equal(TrackSelected.Track02, TrackSelect.eTrackSelected);
		// Six more moves would pass the right end; the selection stops at Track07, which also
		// becomes the current track.
		for (int i = 0; i < 6; i++) Type("tap RightArrow", "wait 0.5");
		Assert.Equal((TrackSelected.Track07, CurrentTrack.Track07), (TrackSelect.eTrackSelected, GameSetup.g_eCurrentTrack));
	}
}
