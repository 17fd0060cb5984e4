// The engine's part: the game's three scenes, built in code from plain named objects with the
// components and inspector fields that the scripts expect. There is no art; panels start off-screen.
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Scenes
{
	/// <summary>
	/// These names are the ones SceneManager.Boot and Application.LoadLevel receive: Host.Boot asks
	/// for "menu" and LevelSelection.btnLevel asks for "playscreen". A name missing here makes the
	/// scene dictionary lookup throw.
	/// </summary>
	public static void Register()
	{
		SceneManager.Register("menu", Menu);
		SceneManager.Register("levelselection", LevelSelect);
		SceneManager.Register("playscreen", PlayScreen);
	}

	static GameObject Make(string name, float y = 0f, string tag = "Untagged")
	{
		GameObject gameObject = new GameObject(name) { tag = tag };
		gameObject.transform.position = new Vector3(0f, y, 0f);
		return gameObject;
	}

	static void Menu()
	{
		Make("Play", 3.06f).AddComponent<ButtonEffect>();
		Make("RateUs", -4f);
		Make("Dialog", -6f);
		GameObject menu = Make("MainMenu");
		menu.AddComponent<GameManager>();
		TsAdsManager ads = menu.AddComponent<TsAdsManager>();
		ads.PSBannerID = "banner-unit";
		ads.PSInterstitialID = "interstitial-unit";
		ads.PSUnityID = "unity-game";
		ads.GooglePackage = "com.example.policechase";
		ads.BannerPosition = AMPosition.Bottom;
		ads.GameAccount = AccountName.JalvaNex;
		ads.GameGenre = GameType.Game3D;
		menu.AddComponent<MainMenuEfftecs>();
		Make("Music").AddComponent<BgSoundController>();
	}

	static void LevelSelect()
	{
		Make("LevelSelection").AddComponent<LevelSelection>();
		Make("select_arrow").AddComponent<ArrowEffect>();
		GameObject title = Make("title");
		title.AddComponent<tk2dSprite>();
		title.AddComponent<BlinkEffect>();
	}

	static void PlayScreen()
	{
		GameObject map = Make("map");
		GameObject bike = Make("Police Motorbike");
		bike.AddComponent<Rigidbody>();
		CollisionScript collision = bike.AddComponent<CollisionScript>();
		collision.map = map;
		collision.car = bike;
		collision.instant_car = Make("instant_car");
		// Starts inactive, so GameObject.Find cannot see it until a hurdle is hit.
		collision.instant_car.SetActive(false);
		collision.p_anim = Make("p_anim");
		collision.anim = Make("anim");
		collision.anim2 = Make("anim2");
		collision.m_camera = Make("Main Camera");
		play level = Make("timer").AddComponent<play>();
		level.car = bike;
		level.map = map;
		level.arrow = Make("arrow");
		for (int i = 0; i < 8; i++) {
			// Groups hurdles_1 to hurdles_8 fill slots 0 to 7, one per level. The briefing leaves
			// only the chosen level's group active.
			level.levels_hurdles[i] = Make("hurdles_" + (i + 1), 0f, "hurdle");
			level.levels_hurdles[i].AddComponent<Collider>();
		}
		Make("pause_button");
		Make("Timer").AddComponent<tk2dTextMesh>();
		// Carries the pause_game handler that the tests send to tk2dCamera.
		tk2dcam camera = Make("tk2dCamera").AddComponent<tk2dcam>();
		camera.car = bike;
		camera.map = map;
		Make("intermediate").AddComponent<Collider>();
		foreach (string control in new[] { "Gas", "Brake", "Right", "Left" }) {
			// Each control gets an Image whose alpha the game fades: the tests read Gas as 0 while
			// paused and 1 while driving.
			Make(control).AddComponent<Image>();
		}
		Make("level_task_screen", 10f);
		for (int n = 2; n <= 8; n++) {
			Make("level_task_screen_" + n, 10f);
		}
		foreach (string screen in new[] { "pause_screen", "game_over_screen", "game_over_screen_1", "level_complete_screen", "game_complete_screen" }) {
			Make(screen, 10f);
		}
		// The tests collide the bike with both of these and expect the crash screen either way.
		Make("TrafficCar", 0f, "TrafficCar").AddComponent<Collider>();
		Make("barrier", 0f, "gameover").AddComponent<Collider>();
	}
}
