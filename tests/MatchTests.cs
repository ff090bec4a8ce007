/*
 * Runs the match game, and with it the shared round flow, points, hi score tables, pause, sounds,
 * translations, ads and purchases, judging results by app state, points and what the program
 * prints. Tests must run one at a time, since they share the static App.app, Time.timeScale, the
 * console and the preferences file. A module initializer points preferences at a per-process temp
 * file before any test; each MatchTests instance swaps in its own empty file and puts the default
 * back in Dispose. Output captures what one action prints, and Said runs host actions under it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestRun {
	/// <summary>Saved preferences of a test run stay out of the host's own file.</summary>
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Init() {
		// The process id keeps concurrent runs from sharing a file.
		EngineHost.PrefsFile = Path.Combine(Path.GetTempPath(), "kids-games-tests-" + Environment.ProcessId + ".txt");
	}
}

/// <summary>The match game, and through it the round flow, hi scores and app parts every game shares.</summary>
public class MatchTests : IDisposable {

	/// <summary>
	/// GetTempFileName creates the file; the constructor deletes it so each test starts with no
	/// saved preferences.
	/// </summary>
	readonly string prefs = Path.GetTempFileName();
	/// <summary>
	/// Read at construction, after the module initializer has run, so Dispose can restore it.
	/// </summary>
	readonly string defaultPrefs = EngineHost.PrefsFile;

	public MatchTests() {
		File.Delete(prefs);
		EngineHost.PrefsFile = prefs;
		// A fresh run of the program: the interstitial may load and show once again.
		AdsTool.interstitialLoaded = AdsTool.interstitialShowed = false;
	}

	public void Dispose() {
		EngineHost.PrefsFile = defaultPrefs;
		File.Delete(prefs);
	}

	/// <summary>What the program prints while it does this.</summary>
	public static string Output(Action run) {
		TextWriter stdout = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		// Console.Out is put back in finally, so a throwing action still leaves later output on
		// the real console; the exception then passes on and nothing is returned.
		try {
			run();
		} finally {
			Console.SetOut(stdout);
		}
		return log.ToString();
	}

	/// <summary>What the program prints while the host does these actions.</summary>
	public static string Said(params string[] actions) {
		// Actions run in the given order, and all their output goes into one string.
		return Output(() => Array.ForEach(actions, a => Program.Act(a)));
	}

	static MatchIcon[] Icons(string box) {
		return GameObject.Find(box).GetComponentsInChildren<MatchIcon>();
	}

	static void MatchAll() {
		foreach (MatchIcon icon in Icons("questionsBox").ToList()) {
			Program.Act("drag " + icon.name + " " + icon.answerIcon.name);
		}
	}

	static float[] Table(string key) {
		// Reads the Counters named key0 to key2 on the hi score screen, first to third place;
		// First throws if one is missing.
		return Enumerable.Range(0, 3).Select(i => GameObject.Find("screenHiScores").GetComponentsInChildren<Counter>().First(c => c.counterName == key + i).value).ToArray();
	}

	[Fact]
	public void PlaysALevelByDraggingEachIconOntoItsSilhouette() {
		Scenes.Start("match");
		Program.Act("tap newGame");
		Assert.Equal(3, Icons("questionsBox").Length);
		Assert.Equal(3, Icons("answersBox").Length);
		MatchIcon first = Icons("questionsBox")[0];
		MatchIcon other = Icons("answersBox").First(a => a != first.answerIcon);
		Vector3 start = first.transform.position;
		// A drop on the wrong silhouette plays the incorrect sound and sends the icon back to its
		// start, as does a drop on the work area.
		Assert.Contains("[sound] incorrectAnswer", Said("drag " + first.name + " " + other.name));
		Assert.Equal(start, first.transform.position);
		Program.Act("drag " + first.name + " workArea");
		Assert.Equal(start, first.transform.position);
		// Matching all three and waiting 2 seconds gives 55 points, empties the answers and starts
		// the balloons.
		MatchAll();
		Program.Act("wait 2");
		Assert.Equal(55, App.app.points.value);
		Assert.Empty(Icons("answersBox"));
		Assert.Equal(App.State.GameFxTransition, App.app.state);
		GameObject balloon = GameObject.Find("balloonsEmitter").GetComponent<Emitter>().lives[0].gameObject;
		// The first balloon adds 5, from 55 to 60; after the 12 second wait level 1 and round 1
		// are in progress.
		Program.Act("tap " + balloon.name);
		Assert.Equal(60, App.app.points.value);
		Program.Act("wait 12");
		Assert.Equal(1, App.app.sage.currentLevel);
		Assert.Equal(1, App.app.round.value);
		Assert.Equal(App.State.GameInProgress, App.app.state);
	}

	[Fact]
	public void ARoundIsBuiltAfterALiveIconWasDestroyedElsewhere() {
		Scenes.Start("match");
		Program.Act("tap newGame");
		UnityEngine.Object.Destroy(Icons("questionsBox")[0].gameObject);
		// Destroy takes effect at the end of a frame, so one frame runs before the rebuild.
		Program.Run(Program.FrameTime);
		// The round's AllBackToPool looped forever on the destroyed icon.
		var round = new System.Threading.Thread(() => App.app.sage.RecreateRoundPieces(0, true)) { IsBackground = true };
		// The rebuild runs on a background thread, so a hang fails the 5 second join instead of
		// blocking the run.
		round.Start();
		Assert.True(round.Join(5000));
		Assert.Equal(3, Icons("questionsBox").Length);
		// Six lives: the 3 new question icons and their 3 answer icons.
		Assert.Equal(6, GameObject.Find("iconEmitter").GetComponent<Emitter>().lives.Count);
	}

	[Fact]
	public void APenaltyAndABonusInQuickSuccessionSettleOnTheirSum() {
		Scenes.Start("match");
		Program.Act("tap newGame");
		MatchIcon first = Icons("questionsBox")[0], second = Icons("questionsBox")[1];
		Program.Act("drag " + first.name + " " + first.answerIcon.name);
		Program.Act("drag " + second.name + " " + Icons("answersBox").First(a => a != second.answerIcon).name);
		// One right match and one wrong drop close together; after 5 seconds points settle at 15
		// with nothing left to add, and the label agrees.
		Program.Act("wait 5");
		Assert.Equal(15, App.app.points.value);
		Assert.Equal(0, App.app.points.valueToAdd);
		Assert.Equal("15", GameObject.Find("pointsLabel").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void TheInterstitialLoadsAtStartAndShowsAfterTheBalloonsOnceOnlyWithoutTheFullVersion() {
		// The load is printed during the scene start itself, so Output wraps Scenes.Start.
		Assert.Contains("[ads] load interstitial", Output(() => Scenes.Start("match")));
		Program.Act("tap newGame");
		MatchAll();
		Assert.Contains("[ads] show interstitial", Said("wait 14"));
		MatchAll();
		// The interstitial shows only once per run, so the second level's balloons print none; the
		// constructor resets the flags for each test.
		Assert.DoesNotContain("[ads] show interstitial", Said("wait 14"));
		Assert.Equal(2, App.app.sage.currentLevel);

		// With the full version set and the ad flags cleared, a whole level prints nothing about
		// interstitials and still moves on to level 1.
		Preferences.SetBool(InAppManager.FULL_VERSION, true);
		AdsTool.interstitialLoaded = AdsTool.interstitialShowed = false;
		Assert.DoesNotContain("interstitial", Output(() => {
			Scenes.Start("match");
			Program.Act("tap newGame");
			MatchAll();
			Program.Act("wait 14");
		}));
		Assert.Equal(1, App.app.sage.currentLevel);
	}

	[Fact]
	public void LevelsGrowAndTheirTimeFollowsTheIteration() {
		Scenes.Start("match");
		Program.Act("tap newGame");
		// The timer starts at 210 on the first level, 180 on level 2 with 4 icons, and 150 on
		// level 3.
		Assert.Equal(210, App.app.timer.initialValue);
		App.app.StartLevel(2);
		Assert.Equal(4, Icons("questionsBox").Length);
		Assert.Equal(180, App.app.timer.initialValue);
		App.app.sage.StartLevelSwitchingDirectly();
		Program.Act("wait 2");
		Assert.Equal(3, App.app.sage.currentLevel);
		Assert.Equal(150, App.app.timer.initialValue);
	}

	[Fact]
	public void TimeOverEndsTheGameAndKeepsHiScoresByPlaceAndDay() {
		Scenes.Start("match");
		Program.Act("tap newGame");
		MatchIcon first = Icons("questionsBox")[0];
		Program.Act("drag " + first.name + " " + first.answerIcon.name);
		Program.Act("wait 2");
		// Leaving 0.1 s makes time run out within the 2 second wait; the one match earlier gave
		// the 20 now first in the best table.
		App.app.timer.value = 0.1f;
		Assert.Contains("[sound] gameOver", Said("wait 2"));
		Assert.Equal(App.State.GameFailed, App.app.state);
		Assert.Equal("screenHiScores", OneScreen.os.screenName);
		Assert.Equal(new float[] {20, 0, 0}, Table("best"));

		// A restart reads the saved tables; a lower score takes the second place.
		Scenes.Start("match");
		Program.Act("tap newGame");
		// AddImmediately puts 10 points on the new game, so GameOver files 10 below the saved 20.
		App.app.points.AddImmediately(10);
		App.app.sage.GameOver();
		Assert.Equal(new float[] {20, 10, 0}, Table("best"));

		// Today's table is cleared on a new day, the best one is kept.
		Preferences.SetString(RalvonoHiScores.prefix + "today0_date", "2000-01-01");
		// Only row 0's date is backdated, so only that row of today's table is cleared, while the
		// best table is untouched.
		Scenes.Start("match");
		Program.Act("tap goToHiScores");
		Assert.Equal(new float[] {20, 10, 0}, Table("best"));
		Assert.Equal(new float[] {0, 10, 0}, Table("today"));
	}

	[Fact]
	public void PauseResumesWhereItLeftAndTheBackKeyLeadsOut() {
		Scenes.Start("match");
		Program.Act("tap newGame");
		// The back button pauses: time stops and the timer keeps its value over 2 seconds;
		// pauseBackButton resumes.
		Program.Act("tap backButton");
		Assert.Equal("paused", GameObject.Find("pausedLabel").GetComponent<TextMesh>().text);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(App.State.GamePaused, App.app.state);
		float timer = App.app.timer.value;
		Program.Act("wait 2");
		Assert.Equal(timer, App.app.timer.value);
		Program.Act("tap pauseBackButton");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(App.State.GameInProgress, App.app.state);
		// The first escape in play does not end the game; the second plays game over and opens the
		// hi scores, then escapes lead to the title and to quitting.
		Program.Act("key escape");
		Assert.Contains("[sound] gameOver", Said("key escape"));
		Assert.Equal("screenHiScores", OneScreen.os.screenName);
		Program.Act("key escape");
		Assert.Equal(App.screenTitleName, OneScreen.os.screenName);
		Assert.Contains("[Application.Quit]", Said("key escape"));
	}

	[Fact]
	public void SoundSwitchesAreSavedAndAppliedAtTheNextStart() {
		Scenes.Start("match");
		// Both switches are saved; a fresh start reads them, muting the music and the app's own
		// audio source and keeping the music icon off.
		Program.Act("tap iconMusic");
		Program.Act("tap switchSounds");
		Assert.Equal("musicOff", GameObject.Find("iconMusic").GetComponent<SpriteRenderer>().sprite.name);
		Scenes.Start("match");
		Assert.True(GameObject.Find("backgroundMusic").GetComponent<AudioSource>().mute);
		Assert.True(App.app.GetComponent<AudioSource>().mute);
		Assert.Equal("musicOff", GameObject.Find("iconMusic").GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void LabelsAreTranslatedAtStartAndFeatureSlotsFollowTheSage() {
		Scenes.Start("match");
		// Labels are translated at start; the full version screen fills slot #feature1 and has no
		// feature2 object.
		Assert.Equal("full Version", GameObject.Find("fullVersionButton").GetComponent<TextMesh>().text);
		Program.Act("tap fullVersionButton");
		Assert.Equal("no ads", GameObject.Find("#feature1").GetComponent<TextMesh>().text);
		Assert.Null(GameObject.Find("feature2"));
	}

	[Fact]
	public void OnlyAReportedPurchaseUnlocksTheFullVersion() {
		Scenes.Start("match");
		// Opening the full version screen hides the banner; buying and restoring only print "not
		// available" and leave the full version off.
		Assert.Contains("[ads] hide banner", Said("tap fullVersionButton"));
		Assert.Contains("not available", Said("tap buyFullVersion", "tap restorePurchases"));
		Assert.False(InAppManager.FastCheckFullVersion());
		Assert.True(App.app.fullVersionButton.activeSelf);
		// Back shows the banner again, and rate and more apps open the store page and the
		// publisher link.
		string said = Said("key escape", "tap rate", "tap moreApps");
		Assert.Contains("[ads] show banner", said);
		Assert.Contains("[OpenURL] market://details?id=com.example.kids", said);
		Assert.Contains("[OpenURL] " + PlatformBasics.publisherWwwLink, said);

		// A reported purchase turns the full version on, hides its button, disables ads and
		// returns to the title.
		GoogleIABManager.ReportPurchaseForTest("fullVersion");
		Assert.True(InAppManager.FastCheckFullVersion());
		Assert.False(App.app.fullVersionButton.activeSelf);
		Assert.False(AdmobAd.Instance().IsAdEnabled());
		Assert.Equal(App.screenTitleName, OneScreen.os.screenName);
		// The ad stand-in lives for the whole test run: a fresh one for the tests after this.
		typeof(AdmobAd).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}
}
