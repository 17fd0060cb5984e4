/*
 * Runs the round's countdown clock, ends the round when it runs out, and handles pausing. Update
 * latches game over from the car's CollisionScript and checks level completion and
 * play.levelStarted. On timeout it hides the controls, slides in the game over screen and freezes
 * time through stuck. pause_game hides the controls and freezes time after a delay;
 * play.resume_game brings time back.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class tk2dcam : MonoBehaviour
{
		/// <summary>
		/// Text mesh found in Start on the object named "Timer", which is looked up separately from
		/// the object named "timer" that carries play.
		/// </summary>
		public tk2dTextMesh timer;
		/// <summary>
		/// Seconds left, counted down in Update and clamped at 0. play.start_level replaces the 200
		/// set in Start with the level's limit.
		/// </summary>
		public float count = 200f;
		public GameObject car;
		/// <summary>
		/// Latch: once set, either by the car's game_over or by the timeout branch, it stays true,
		/// so the timeout branch runs at most once per scene load.
		/// </summary>
		private bool gameover;
		public GameObject map;

		void Start ()
		{
				timer = GameObject.Find ("Timer").GetComponent<tk2dTextMesh> ();
				gameover = false;
				count = 200f;
				iTween.MoveTo (GameObject.Find ("timer"), iTween.Hash ("y", 4f, "time", 0f, "delay", 0f, "easetype", 
			                                                      iTween.EaseType.linear));
				iTween.MoveTo (GameObject.Find ("pause_button"), iTween.Hash ("y", 4f, "time", 0f, "delay", 0f, "easetype", 
				                                                      iTween.EaseType.linear));
				map.SetActive (false);
		}

		void Update ()
		{
				// Both flags are fetched by name every frame. level_completed comes from the
				// object named "Police Motorbike", while game_over comes from the car field.
				bool levelcompleted = GameObject.Find ("Police Motorbike").GetComponent<CollisionScript> ().level_completed;
				bool levelStarted = GameObject.Find ("timer").GetComponent<play> ().levelStarted;
				gameover = gameover || car.GetComponent<CollisionScript> ().game_over;
				// Because count is clamped at 0, this condition would hold every frame after
				// timeout; setting gameover at the end of the branch is what stops repeats. Before
				// start_level sets levelStarted, a zero count cannot end the round.
				if (count <= 0 && gameover == false && levelcompleted == false && levelStarted == true) {
						iTween.MoveTo (GameObject.Find ("timer"), iTween.Hash ("y", 4f, "time", 0f, "delay", 0f, "easetype", 
					                                                      iTween.EaseType.linear));
						iTween.MoveTo (GameObject.Find ("pause_button"), iTween.Hash ("y", 4f, "time", 0f, "delay", 0f, "easetype", 
				                                                              iTween.EaseType.linear));
						map.SetActive (false);
						Debug.Log ("hiding canvas");
						GameObject.Find ("Gas").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
						GameObject.Find ("Brake").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
						GameObject.Find ("Right").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
						GameObject.Find ("Left").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
						
						iTween.MoveTo (GameObject.Find ("game_over_screen"), iTween.Hash ("y", 0f, "time", 1f, "delay", .5f, "easetype", 
				                                                                  iTween.EaseType.easeOutElastic, "oncomplete", "stuck", "oncompletetarget", this.gameObject));
						car.GetComponent<Rigidbody> ().isKinematic = true;
						gameover = true;
				}
				// deltaTime is 0 while timeScale is 0, so the clock stops during the task screen,
				// pause and game over. Example: count 130 gives minutes 2 and seconds 10, shown as
				// 02:10.
				count = Mathf.Max (count - Time.deltaTime, 0f);
				float minutes = Mathf.FloorToInt (count / 60f);
				float seconds = Mathf.FloorToInt (count % 60f);
				timer.text = string.Format ("{0:00}:{1:00}", minutes, seconds);
		}

		/// <summary>
		/// Reached when the game over screen's elastic slide completes, so the screen is in place
		/// before time and audio stop.
		/// </summary>
		void stuck ()
		{
				Time.timeScale = 0;
				AudioListener.pause = true;
		}

		void pause_game ()
		{
				Debug.Log ("hiding canvas");
				GameObject.Find ("Gas").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
				GameObject.Find ("Brake").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
				GameObject.Find ("Right").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
				GameObject.Find ("Left").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
				// freeze_after_delay waits one second of scaled time. That is longer than the pause
				// panel's 0.5 s delay plus its 0.25 s slide, so the panel is in place before time stops.
				StartCoroutine (freeze_after_delay ());
				AudioListener.pause = true;
				iTween.MoveTo (GameObject.Find ("pause_screen"), iTween.Hash ("y", 0f, "time", .25f, "delay", .5f, "easetype", 
			                                                         iTween.EaseType.linear));
				map.SetActive (false);
				iTween.MoveTo (GameObject.Find ("timer"), iTween.Hash ("y", 4f, "time", 0f, "delay", 0f, "easetype", 
			                                                      iTween.EaseType.linear));
				iTween.MoveTo (GameObject.Find ("pause_button"), iTween.Hash ("y", 4f, "time", 0f, "delay", 0f, "easetype", 
				                                                      iTween.EaseType.linear));
		}

		IEnumerator freeze_after_delay ()
		{
				yield return new WaitForSeconds (1f);
				Time.timeScale = 0.0f;
		}
}
