using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The stand-in engine keeps its state in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the start does, from the menu with no saved progress, and plays
/// it by the start's own typed commands.
/// </summary>
public class JobTests : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	public JobTests()
	{
		// Redirected before Boot so that the ad set-up lines printed while the menu boots are also
		// counted.
		Console.SetOut(output);
		// The prefs file outlives each test. LevelSelection.Start unlocks level 1 only while
		// "Level" reads 0, so it has to be wiped before every boot.
		PlayerPrefs.DeleteAll();
		Host.Boot();
	}

	public void Dispose() => Console.SetOut(console);

	static void Do(params string[] commands)
	{
		foreach (string command in commands) {
			Host.Do(command);
		}
	}

	/// <summary>
	/// Counts literal matches in everything printed so far, and that includes the "&gt; command"
	/// echo Host.Do writes for each command, so the searched text must never appear in a typed
	/// command.
	/// </summary>
	int Count(string text) => Regex.Matches(output.ToString(), Regex.Escape(text)).Count;

	/// <summary>From the menu into a level's briefing, with the levels up to `unlocked` open as a saved game would have them.</summary>
	static void Open(int level, int unlocked = 1)
	{
		// This frame's end loads the level selection scene. Its objects exist, but their Start has
		// not run yet.
		Do("send MainMenu btnPlay");
		// Set before the next frame, in which LevelSelection.Start sees a nonzero "Level" and
		// keeps it. The btnLevel input then runs after Start in that same frame.
		PlayerPrefs.SetInt("Level", unlocked);
		// The two seconds give the play screen time to load and its briefing panel time to slide
		// in.
		Do("send LevelSelection btnLevel " + level, "wait 2");
	}

	static void Play(int level, int unlocked = 1)
	{
		Open(level, unlocked);
		Do("send timer start_level", "wait 2");
	}

	static GameObject Find(string name) => GameObject.Find(name);
	static float Y(string name) => Find(name).transform.position.y;
	static float Alpha(string name) => Find(name).GetComponent<Image>().color.a;
	/// <summary>
	/// The bike's Rigidbody is kinematic while the bike is held: during the briefing and after a
	/// game over.
	/// </summary>
	static bool Kinematic => Find("Police Motorbike").GetComponent<Rigidbody>().isKinematic;
	static CollisionScript Bike => Find("Police Motorbike").GetComponent<CollisionScript>();

	[Fact]
	public void Menu_SlidesButtonsIn_PlayOpensLevelSelection_RateUsOpensStorePage_FunOpensPublisherPage()
	{
		Do("wait 2");
		// These are where the menu's slide-in leaves the buttons after 100 frames. Changing the
		// slide's speed or curve moves these numbers.
		Assert.Equal(-0.570938, Y("Play"), 3);
		Assert.Equal(-1.348544, Y("RateUs"), 3);
		Do("send MainMenu btnRateUs", "send MainMenu btnFun");
		Assert.Equal(1, Count("OpenURL market://details?id=com.example.policechase"));
		Assert.Equal(1, Count("OpenURL market://search?q=pub:Example Publisher A"));
		Do("send MainMenu btnPlay");
		Assert.Equal("levelselection", SceneManager.sceneName);
	}

	[Fact]
	public void ExitDialog_BlocksPlayAndRateUs_NoBringsButtonsBack_YesQuits()
	{
		// The key is held for one frame only, because the frame loop lets go of it. Then 1.5 s
		// lets the dialog rise from -6 to 0 while Play goes back up to its start at 3.06.
		Do("wait 2", "key Escape", "wait 1.5");
		Assert.Equal(0, Y("Dialog"), 2);
		Assert.Equal(3.06, Y("Play"), 2);
		// While the exit dialog is up, neither button acts: the scene stays and no page opens.
		Do("send MainMenu btnPlay", "send MainMenu btnRateUs");
		Assert.Equal("menu", SceneManager.sceneName);
		Assert.Equal(0, Count("OpenURL"));
		Do("send MainMenu btnNo", "wait 2");
		Assert.Equal(-6, Y("Dialog"), 2);
		Assert.Equal(-0.570938, Y("Play"), 3);
		Do("send MainMenu btnRateUs");
		Assert.Equal(1, Count("OpenURL"));
		Do("send MainMenu btnYes");
		Assert.True(SceneManager.quitting);
	}

	[Fact]
	public void LevelSelection_OpensLevelOneAtFirstStart_RefusesLockedLevel_LoadsOpenLevel()
	{
		Do("send MainMenu btnPlay", "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Do("send LevelSelection btnLevel 2");
		Assert.Equal(1, Count("level 2 is locked"));
		Assert.Equal("levelselection", SceneManager.sceneName);
		// A refused level stores nothing, so "levelConditions" keeps its wiped value of 0.
		Assert.Equal(0, PlayerPrefs.GetInt("levelConditions"));
		Do("send LevelSelection btnLevel 1");
		Assert.Equal("playscreen", SceneManager.sceneName);
		Assert.Equal(1, PlayerPrefs.GetInt("levelConditions"));
	}

	[Fact]
	public void Briefing_PlacesEachLevel_StartLevelFreesBikeAndSetsItsCountdown()
	{
		// Per level: bike x, checkpoint x, the cutscene placed and its x, the countdown as start_level sets it.
		var levels = new[] {
			(645f, 225.62f, "anim", 220.15f, "02:10"), (223.17f, 548.43f, "anim2", 507.54f, "02:20"),
			(675.04f, 322.99f, "anim", 330.42f, "02:10"), (537.06f, 402.48f, "anim2", 428.96f, "01:50"),
			(153.27f, 438.98f, "anim", 428.15f, "02:10"), (314.12f, 578.8f, null, 0f, "01:40"),
			(574.63f, 444.86f, "anim2", 471.71f, "01:50"), (639.4f, 531.74f, "anim", 538.62f, "02:40") };
		for (int level = 1; level <= 8; level++) {
			var (bikeX, checkpointX, cutscene, cutsceneX, countdown) = levels[level - 1];
			// Each level boots afresh, so no object or coroutine from the last level survives.
			// Open then unlocks all eight.
			Host.Boot();
			Open(level, 8);
			string panel = level == 1 ? "level_task_screen" : "level_task_screen_" + level;
			Assert.Equal(0, Y(panel), 2);
			// The briefing freezes time, and start_level is what sets it going again.
			Assert.Equal(0, Time.timeScale);
			Assert.Equal(bikeX, Find("Police Motorbike").transform.position.x, 2);
			Assert.Equal(checkpointX, Find("intermediate").transform.position.x, 2);
			if (cutscene != null) {
				GameObject placed = cutscene == "anim" ? Bike.anim : Bike.anim2;
				Assert.Equal(cutsceneX, placed.transform.position.x, 2);
			}
			// GameObject.Find sees active objects only, so this checks that exactly the chosen
			// level's hurdle group stays on.
			Assert.Equal(new[] { level }, Enumerable.Range(1, 8).Where(n => Find("hurdles_" + n) != null));
			Assert.True(Kinematic);
			Do("send timer start_level");
			// The countdown text is set by start_level itself, before any frame runs.
			Assert.Equal(countdown, Find("Timer").GetComponent<tk2dTextMesh>().text);
			Do("wait 2");
			Assert.Equal(10, Y(panel), 2);
			Assert.Equal(1, Alpha("Gas"));
			Assert.Equal(-3.36, Find("timer").transform.position.x, 2);
			Assert.Equal(1.2, Y("pause_button"), 2);
			Assert.NotNull(Find("map"));
			Assert.False(Kinematic);
		}
	}

	[Fact]
	public void Countdown_AtZero_ShowsGameOverStopsBikeFreezesTime()
	{
		Play(1);
		// Play has already run 2 s of level 1's 02:10 countdown. After 126 s more (128 s in all)
		// the screen is still off; the next 4 s pass 130 s and bring it in.
		Do("wait 126");
		Assert.Equal(10, Y("game_over_screen"), 2);
		Do("wait 4");
		Assert.Equal(0, Y("game_over_screen"), 2);
		Assert.True(Kinematic);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(2, Count("hiding canvas"));
	}

	[Fact]
	public void Pause_FreezesTimeUnderThePanel_ResumeBringsControlsBack()
	{
		Play(1);
		// Pausing is handled on tk2dCamera, but resuming is handled on timer.
		Do("send tk2dCamera pause_game", "wait 1.5");
		Assert.Equal(0, Y("pause_screen"), 2);
		Assert.Equal(0, Alpha("Gas"));
		Assert.Equal(0, Time.timeScale);
		Do("send timer resume_game", "wait 2");
		Assert.Equal(10, Y("pause_screen"), 2);
		Assert.Equal(1, Alpha("Gas"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void SingleCheckpoint_PlaysTheLevelsCutscene_UnlocksNext_ThenLevelComplete()
	{
		// These levels end at their first checkpoint. Level 6 plays p_anim, matching the briefing
		// test, where level 6 places neither anim nor anim2.
		foreach (var (level, cutscene) in new[] { (1, "anim"), (2, "anim2"), (6, "p_anim") }) {
			Host.Boot();
			Play(level, level);
			Do("trigger intermediate");
			Assert.NotNull(Find(cutscene));
			// The main camera is switched off for as long as a cutscene plays.
			Assert.Null(Find("Main Camera"));
			// The next level unlocks at the trigger itself, before the cutscene ends.
			Assert.Equal(level + 1, PlayerPrefs.GetInt("Level"));
			Do("wait 6");
			Assert.Null(Find(cutscene));
			Assert.Equal(0, Y("level_complete_screen"), 2);
			Assert.Equal(0, Time.timeScale);
		}
	}

	[Fact]
	public void Unlock_ReplayingALowerLevelKeepsTheHighestUnlocked()
	{
		// Level 2 is played with 4 already unlocked. Finishing it must not lower "Level" to 3.
		Play(2, 4);
		Do("trigger intermediate", "wait 6");
		Assert.Equal(0, Y("level_complete_screen"), 2);
		Assert.Equal(4, PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void SeveralCheckpoints_HandControlBackUntilTheLastHit_LevelEightShowsGameComplete()
	{
		// Levels 3, 5 and 8 need 3, 4 and 5 checkpoint hits. Every hit but the last moves the
		// checkpoint, plays anim and hands control back.
		foreach (var (level, hits) in new[] { (3, 3), (5, 4), (8, 5) }) {
			Host.Boot();
			Play(level, level);
			for (int hit = 1; hit < hits; hit++) {
				Vector3 checkpoint = Find("intermediate").transform.position;
				Do("trigger intermediate");
				Assert.NotNull(Find("anim"));
				Assert.NotEqual(checkpoint, Find("intermediate").transform.position);
				Do("wait 6");
				Assert.Null(Find("anim"));
				Assert.False(Kinematic);
				Assert.Equal(1, Alpha("Gas"));
				Assert.Equal(level, PlayerPrefs.GetInt("Level"));
			}
			// The level-complete panel stays off until the last hit.
			Assert.Equal(10, Y("level_complete_screen"), 2);
			Do("trigger intermediate", "wait 6");
			Assert.Equal(0, Y(level == 8 ? "game_complete_screen" : "level_complete_screen"), 2);
			Assert.Equal(10, Y(level == 8 ? "level_complete_screen" : "game_complete_screen"), 2);
			// Level 8 is the last: it stays the highest unlocked.
			Assert.Equal(Math.Min(level + 1, 8), PlayerPrefs.GetInt("Level"));
		}
	}

	[Fact]
	public void Crash_ShowsGameOverAndStopsBike()
	{
		Play(1);
		Do("collide TrafficCar", "wait 2");
		Assert.Equal(0, Y("game_over_screen_1"), 2);
		Assert.True(Kinematic);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void AfterACrash_NeitherTheCheckpointNorTimeUpFires()
	{
		Play(1);
		// A fifth of a second of countdown is left: it runs out before the crash screen freezes time.
		Do("wait 127.8", "collide barrier", "trigger intermediate", "wait 3");
		// The crash screen arrives even though the countdown ends during it. Yet the time-up
		// screen stays off, and the later checkpoint trigger neither plays anim nor unlocks level
		// 2.
		Assert.Equal(0, Y("game_over_screen_1"), 2);
		Assert.Equal(10, Y("game_over_screen"), 2);
		Assert.Null(Find("anim"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void Hurdle_ShowsTheInstantCar()
	{
		Play(1);
		// The instant car is built inactive, so Find cannot see it until a hurdle is hit.
		Assert.Null(Find("instant_car"));
		Do("trigger hurdles_1");
		Assert.NotNull(Find("instant_car"));
	}

	[Fact]
	public void EndScreens_ReplayNextLevelMenuAndGameFinished()
	{
		// Level 2 is unlocked so that next_level can move on to it.
		Open(1, 2);
		Do("send timer replay_game");
		// Each end-screen button shows its own ad: replay shows Unity Ads, next_level shows
		// Chartboost, and goto_menu shows the AdMob interstitial.
		Assert.Equal(1, Count("Unity Ads show"));
		Assert.Equal(("playscreen", 1, 1f), (SceneManager.sceneName, PlayerPrefs.GetInt("levelConditions"), Time.timeScale));
		Do("wait 2", "send timer next_level");
		Assert.Equal(1, Count("Chartboost interstitial show"));
		Assert.Equal(("playscreen", 2), (SceneManager.sceneName, PlayerPrefs.GetInt("levelConditions")));
		Do("wait 2", "send timer goto_menu");
		Assert.Equal(1, Count("AdMob interstitial interstitial-unit show"));
		Assert.Equal(("menu", 1f, false), (SceneManager.sceneName, Time.timeScale, AudioListener.pause));
		Open(1, 2);
		Do("send timer game_finished", "wait 2");
		Assert.Equal(("menu", 1f, false), (SceneManager.sceneName, Time.timeScale, AudioListener.pause));
		// After game_finished the menu is back and Play has slid in again within 2 s.
		Assert.Equal(-0.570938, Y("Play"), 3);
	}

	[Fact]
	public void Ads_SetUpOnce_PlayScreenHidesBannerAndLoadsInterstitial_MoreFunOpensPublisherPage()
	{
		// All three are counted from boot alone, which is why the console is captured before
		// Host.Boot.
		Assert.Equal(1, Count("AdMob banner banner-unit load at Bottom"));
		Assert.Equal(1, Count("Unity Ads initialize unity-game"));
		Assert.Equal(1, Count("Chartboost interstitial cache"));
		Open(1);
		Assert.Equal(1, Count("AdMob banner hide"));
		Assert.Equal(2, Count("AdMob interstitial interstitial-unit load"));
		Do("send timer goto_menu", "wait 1", "send MainMenu VisibleAdmob", "send MainMenu LoadMoreFun");
		// Returning to the menu builds a new TsAdsManager, but the banner is not loaded a second
		// time. This count also matches the boot line that ends "load at Bottom".
		Assert.Equal(1, Count("AdMob banner banner-unit load"));
		Assert.Equal(2, Count("AdMob banner show"));
		Assert.Equal(1, Count("OpenURL market://search?q=pub:Example Publisher A"));
	}

	[Fact]
	public void Music_FirstPlayerLivesOnAndTheMenusCopyDestroysItself()
	{
		// One frame is enough for Awake to run and set Instance.
		Do("wait 0.1");
		BgSoundController first = BgSoundController.Instance;
		Open(1);
		Do("send timer goto_menu", "wait 1");
		// The menu's rebuild made a second Music object. The first one survives the load and stays
		// the instance, while the copy removes itself, so Find still lands on the first.
		Assert.Same(first, BgSoundController.Instance);
		Assert.Same(first.gameObject, Find("Music"));
		// With the first one hidden, no other music object is left.
		first.gameObject.SetActive(false);
		// Find skips inactive objects, so a null here means no other Music object is active.
		Assert.Null(Find("Music"));
	}

	[Fact]
	public void Effects_ButtonSwaysArrowPulsesSpriteBlinks()
	{
		float[] sway = Samples(() => Find("Play").transform.rotation.eulerAngles.z);
		Assert.Equal((-5, 5), (Math.Round(sway.Min()), Math.Round(sway.Max())));
		Do("send MainMenu btnPlay");
		float[] width = Samples(() => Find("select_arrow").transform.localScale.x);
		Assert.Equal((0.98, 1), (Math.Round(width.Min(), 3), Math.Round(width.Max(), 3)));
		float[] blink = Samples(() => Find("title").GetComponent<tk2dSprite>().color.a);
		// The title's alpha only ever reads fully clear or fully opaque, never a value in between.
		Assert.Equal(new[] { 0f, 1f }, blink.Distinct().OrderBy(a => a));
	}

	/// <summary>
	/// Each sample runs one 0.02 s frame before reading, giving 200 readings over 4 s.
	/// </summary>
	static float[] Samples(Func<float> read) => Enumerable.Range(0, 200).Select(_ => { Do("wait 0.02"); return read(); }).ToArray();
}
