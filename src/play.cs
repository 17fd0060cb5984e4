/*
 * Drives one play-scene round from setup to exit, keyed by the level number stored under the
 * "levelConditions" preference. Start hides the driving controls, timer, pause button, map and
 * every hurdle group. It then places the car and the level's objects, and slides in the level's
 * task screen, whose tween ends in stuck, freezing time and audio. start_level unfreezes time,
 * sends the task screen off, lets the car move and arms the countdown on tk2dcam; when that slide
 * ends, ColorChange brings the controls back. The remaining handlers restore time and load this
 * scene or the menu, so each new level is set up through Start again.
 */
using UnityEngine;
using UnityEngine.UI;

public class play : MonoBehaviour
{
		public GameObject car;
		/// <summary>
		/// Set only by start_level. tk2dcam reads it from this component on the object named
		/// "timer" and will not end the round on timeout before it is true.
		/// </summary>
		public bool levelStarted;

		public GameObject map;
		public GameObject arrow;

		/// <summary>
		/// One entry per level, indexed by level number minus one. Start turns all eight off and
		/// then turns on only the current level's entry, e.g. level 3 enables index 2.
		/// </summary>
		public GameObject[] levels_hurdles=new GameObject [8];

		void Start ()
		{
				// Zero-duration moves put the timer and pause button at y 4 at once, where they
				// stay until ColorChange moves them back with local coordinates.
				iTween.MoveTo (GameObject.Find ("timer"), iTween.Hash ("y", 4f, "time", 0f, "easetype", 
			                                                      iTween.EaseType.linear, "delay", 0f));
				iTween.MoveTo (GameObject.Find ("pause_button"), iTween.Hash ("y", 4f, "time", 0f, "easetype", 
				                                                      iTween.EaseType.linear, "delay", 0f));
				arrow.SetActive (false);
				map.SetActive (false);
				for (int i = 0; i<8; i++) {
						levels_hurdles [i].SetActive (false);
				}
				Debug.Log ("hiding canvas");
				// Alpha 0 leaves the four control Images active but invisible; ColorChange
				// restores alpha 1.
				GameObject.Find ("Gas").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
				GameObject.Find ("Brake").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
				GameObject.Find ("Right").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
				GameObject.Find ("Left").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
				// The stored level number drives every choice below; start_level, replay_game and
				// next_level read the same key again.
				int currentLevelCondition = PlayerPrefs.GetInt ("levelConditions");
				print ("You are playing level No" + currentLevelCondition);
				Debug.Log ("Current level is " + currentLevelCondition);
				// Level 1 has its own task screen name and gets its car, intermediate and anim
				// placement inside this branch. Every other level finds "level_task_screen_" plus
				// its number, e.g. "level_task_screen_5", and gets its placement from the matching
				// block further down.
				if (currentLevelCondition == 1) {
						// The car stays kinematic until start_level, so physics cannot move it
						// while the task screen is up.
						car.GetComponent<Rigidbody> ().isKinematic = true;
						car.transform.position = new Vector3 (645.0f, -0.15f, 536.5f);
						car.transform.rotation = Quaternion.Euler (0, 0, 0);
						// intermediate is placed with localPosition but rotated with the
						// world-space rotation.
						GameObject.Find ("intermediate").transform.localPosition = new Vector3 (225.62f, 2.05f, 689.83f);
						GameObject.Find ("intermediate").transform.rotation = Quaternion.Euler (0, -93f, 0);
						car.GetComponent<CollisionScript> ().anim.transform.position = new Vector3 (220.15f, 0.3f, 687.35f);
						car.GetComponent<CollisionScript> ().anim.transform.rotation = Quaternion.Euler (0, -25f, 0);
						// After a 0.5 s delay the screen slides to local (0, 0) over 1 s. Its
						// oncomplete calls stuck on this object, which freezes time and audio
						// until start_level.
						iTween.MoveTo (GameObject.Find ("level_task_screen"), iTween.Hash ("x", 0f, "y", 0f, "time", 1f, "islocal", true, "delay", .5f, "easetype", 
				                                                                 iTween.EaseType.linear, "oncomplete", "stuck", "oncompletetarget", this.gameObject));
						levels_hurdles [0].SetActive (true);
				} else {
						car.GetComponent<Rigidbody> ().isKinematic = true;
						iTween.MoveTo (GameObject.Find ("level_task_screen_" + currentLevelCondition), iTween.Hash ("x", 0f, "y", 0f, "time", 1f, "islocal", true, "delay", .5f, "easetype", 
				                                                                                            iTween.EaseType.linear, "oncomplete", "stuck", "oncompletetarget", this.gameObject));
						levels_hurdles [currentLevelCondition - 1].SetActive (true);
				}
				// Levels 1, 3, 5 and 8 place the CollisionScript anim object, levels 2, 4 and 7
				// place anim2, and level 6 places neither.
				if (currentLevelCondition == 2) {
						car.transform.position = new Vector3 (223.17f, -0.15f, 150.4f);
						car.transform.rotation = Quaternion.Euler (0, 0, 0);
						GameObject.Find ("intermediate").transform.localPosition = new Vector3 (548.43f, 2.05f, 514.97f);
						GameObject.Find ("intermediate").transform.rotation = Quaternion.Euler (0, 174, 0);
						car.GetComponent<CollisionScript> ().anim2.transform.position = new Vector3 (507.54f, 0.0f, 495.11f);
						car.GetComponent<CollisionScript> ().anim2.transform.rotation = Quaternion.Euler (0, 215f, 0);
				}
				if (currentLevelCondition == 3) {
						car.transform.position = new Vector3 (675.04f, -0.15f, 306.86f);
						car.transform.rotation = Quaternion.Euler (0, 0, 0);
						GameObject.Find ("intermediate").transform.localPosition = new Vector3 (322.99f, 2.05f, 368.46f);
						GameObject.Find ("intermediate").transform.rotation = Quaternion.Euler (0, 180, 0);
						car.GetComponent<CollisionScript> ().anim.transform.position = new Vector3 (330.42f, 0.38f, 361.58f);
						car.GetComponent<CollisionScript> ().anim.transform.rotation = Quaternion.Euler (0, -101f, 0);
				}
				if (currentLevelCondition == 4) {
						car.transform.position = new Vector3 (537.06f, -0.15f, 358.9f);
						car.transform.rotation = Quaternion.Euler (0, 180f, 0);
						GameObject.Find ("intermediate").transform.localPosition = new Vector3 (402.48f, 2.05f, 73.62f);
						GameObject.Find ("intermediate").transform.rotation = Quaternion.Euler (0, 270f, 0);
						car.GetComponent<CollisionScript> ().anim2.transform.position = new Vector3 (428.96f, 0.0f, 68.59f);
						car.GetComponent<CollisionScript> ().anim2.transform.rotation = Quaternion.Euler (0, 321, 0);
				}
				if (currentLevelCondition == 5) {
						car.transform.position = new Vector3 (153.27f, -0.15f, 453.48f);
						car.transform.rotation = Quaternion.Euler (0, 270f, 0);
						GameObject.Find ("intermediate").transform.localPosition = new Vector3 (438.98f, 2.05f, 365.25f);
						GameObject.Find ("intermediate").transform.rotation = Quaternion.Euler (0, 270f, 0);
						car.GetComponent<CollisionScript> ().anim.transform.position = new Vector3 (428.15f, 0.29f, 379.5f);
						car.GetComponent<CollisionScript> ().anim.transform.rotation = Quaternion.Euler (0, 123f, 0);
				}
				if (currentLevelCondition == 6) {
						car.transform.position = new Vector3 (314.12f, -0.15f, 204.6f);
						car.transform.rotation = Quaternion.Euler (0, 90, 0);
						GameObject.Find ("intermediate").transform.localPosition = new Vector3 (578.8f, 2.05f, 541.93f);
						GameObject.Find ("intermediate").transform.rotation = Quaternion.Euler (0, 0, 0);
				}
				if (currentLevelCondition == 7) {
						car.transform.position = new Vector3 (574.63f, -0.15f, 461.95f);
						car.transform.rotation = Quaternion.Euler (0, 0, 0);
						GameObject.Find ("intermediate").transform.localPosition = new Vector3 (444.86f, 2.05f, 788.13f);
						GameObject.Find ("intermediate").transform.rotation = Quaternion.Euler (0, 90, 0);
						car.GetComponent<CollisionScript> ().anim2.transform.position = new Vector3 (471.71f, 0.0f, 786.16f);
						car.GetComponent<CollisionScript> ().anim2.transform.rotation = Quaternion.Euler (0, -197, 0);
				}
				if (currentLevelCondition == 8) {
						car.transform.position = new Vector3 (639.4f, -0.15f, 619.7f);
						car.transform.rotation = Quaternion.Euler (0, 0, 0);
						GameObject.Find ("intermediate").transform.localPosition = new Vector3 (531.74f, 2.05f, 226.2f);
						GameObject.Find ("intermediate").transform.rotation = Quaternion.Euler (0, 180, 0);
						car.GetComponent<CollisionScript> ().anim.transform.position = new Vector3 (538.62f, 0.37f, 244.69f);
						car.GetComponent<CollisionScript> ().anim.transform.rotation = Quaternion.Euler (0, 159, 0);
				}

				// The interstitial is prepared here and later shown by goto_menu.
				TsAdsManager.InitializeAdmobInterstitial ();
				TsAdsManager.HideAdmob ();
		}



		/// <summary>
		/// Reached as the oncomplete of the task screen tweens in Start. Setting timeScale to 0
		/// stops scaled time, including tk2dcam's countdown, until start_level restores it.
		/// </summary>
		void stuck ()
		{
				print ("IN Stuck");
				Time.timeScale = 0;
				AudioListener.pause = true;
		}

		void Update ()
		{
		}

		/// <summary>
		/// Slides the pause screen up to y 10 and restores time and audio in the same call, so the
		/// slide can advance after pause_game froze time. ColorChange runs when the slide ends and
		/// brings the controls back.
		/// </summary>
		void resume_game ()
		{
				iTween.MoveTo (GameObject.Find ("pause_screen"), iTween.Hash ("y", 10f, "time", 1f, "delay", .5f, "easetype", 
			                                                         iTween.EaseType.linear, "oncomplete", "ColorChange", "oncompletetarget", this.gameObject));
				Time.timeScale = 1.0f;
				AudioListener.pause = false;
		}

		/// <summary>
		/// Shared end point of the slides started by start_level and resume_game. It makes the
		/// controls opaque, moves the timer and pause button to their local positions over 0.1 s
		/// and shows the map, undoing what Start and pause_game hide; arrow stays hidden.
		/// </summary>
		void ColorChange ()
		{
				Debug.Log ("color change");
				Debug.Log ("showing canvas");
				GameObject.Find ("Gas").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
				GameObject.Find ("Brake").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
				GameObject.Find ("Right").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
				GameObject.Find ("Left").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
				iTween.MoveTo (GameObject.Find ("timer"), iTween.Hash ("x", -3.36f, "y", 1.8f, "z", 1.23f, "time", .1f, "islocal", true, "delay", 0f, "easetype", 
			                                                      iTween.EaseType.linear));
				iTween.MoveTo (GameObject.Find ("pause_button"), iTween.Hash ("y", 1.2f, "time", .1f, "islocal", true, "delay", 0f, "easetype", 
				                                                      iTween.EaseType.linear));
				map.SetActive (true);
		}

		void goto_menu ()
		{
				// The interstitial prepared in Start is shown before the scene switch.
				TsAdsManager.ShowAdmobInterstitial ();
				// Without these, the menu would load with time still frozen and sound paused after a
				// pause or game over.
				Time.timeScale = 1.0f;
				AudioListener.pause = false;
				Application.LoadLevel ("menu");
		}

		/// <summary>
		/// Reloads the play scene with the stored level number unchanged, so Start sets up the same
		/// level again.
		/// </summary>
		void replay_game ()
		{
				TsAdsManager.ShowUnityAd ();
				Time.timeScale = 1.0f;
				AudioListener.pause = false;
				int currentLevelCondition = PlayerPrefs.GetInt ("levelConditions");
				PlayerPrefs.SetInt ("levelConditions", currentLevelCondition);
				Application.LoadLevel ("playscreen");
		}

		/// <summary>
		/// Undoes stuck, then starts the round. The task screen slides to local y 10 and calls
		/// ColorChange when done, the car becomes non-kinematic and levelStarted is set.
		/// </summary>
		void start_level ()
		{
				Time.timeScale = 1.0f;
				AudioListener.pause = false;
				int currentLevelCondition = PlayerPrefs.GetInt ("levelConditions");
				if (currentLevelCondition == 1) {
						iTween.MoveTo (GameObject.Find ("level_task_screen"), iTween.Hash ("x", 0f, "y", 10f, "time", 1f, "islocal", true, "easetype", 
				                                                                 iTween.EaseType.linear, "oncomplete", "ColorChange", "oncompletetarget", this.gameObject));
				} else {
						iTween.MoveTo (GameObject.Find ("level_task_screen_" + currentLevelCondition), iTween.Hash ("x", 0f, "y", 10f, "time", 1f, "islocal", true, "easetype", 
				                                                                                            iTween.EaseType.linear, "oncomplete", "ColorChange", "oncompletetarget", this.gameObject));
				}
				
				car.GetComponent<Rigidbody> ().isKinematic = false;
				levelStarted = true;
				// Overwrites tk2dcam's count, which its own Start sets to 200, with this level's
				// seconds; e.g. level 2 gives 140, shown as 02:20. A level outside 1 to 8 keeps
				// whatever count already holds.
				if (currentLevelCondition == 1) {
			GameObject.Find ("tk2dCamera").GetComponent<tk2dcam> ().count = 130f;
				} else if (currentLevelCondition == 2) {
						GameObject.Find ("tk2dCamera").GetComponent<tk2dcam> ().count = 140f;
				} else if (currentLevelCondition == 3) {
						GameObject.Find ("tk2dCamera").GetComponent<tk2dcam> ().count = 130f;
				} else if (currentLevelCondition == 4) {
						GameObject.Find ("tk2dCamera").GetComponent<tk2dcam> ().count = 110f;
				} else if (currentLevelCondition == 5) {
						GameObject.Find ("tk2dCamera").GetComponent<tk2dcam> ().count = 130f;
				} else if (currentLevelCondition == 6) {
						GameObject.Find ("tk2dCamera").GetComponent<tk2dcam> ().count = 100f;
				} else if (currentLevelCondition == 7) {
						GameObject.Find ("tk2dCamera").GetComponent<tk2dcam> ().count = 110f;
				} else if (currentLevelCondition == 8) {
						GameObject.Find ("tk2dCamera").GetComponent<tk2dcam> ().count = 160f;
				}
		}

		/// <summary>
		/// Advances the stored level by one and reloads the play scene; e.g. finishing level 3
		/// stores 4, and Start then sets up level 4.
		/// </summary>
		void next_level ()
		{
				TsAdsManager.ShowChartboost ();
				int currentLevelCondition = PlayerPrefs.GetInt ("levelConditions");
				print ("You was playing level" + currentLevelCondition);
				PlayerPrefs.SetInt ("levelConditions", currentLevelCondition + 1);
				Application.LoadLevel ("playscreen");
		}

		void game_finished ()
		{
				// As in goto_menu, time is running again before the menu loads.
				Time.timeScale = 1.0f;
				AudioListener.pause = false;
				Application.LoadLevel ("menu");
		}
}
