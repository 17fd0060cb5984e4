/*
 * Runs the end-of-level and checkpoint flow of a driving game. Entering a trigger named
 * "intermediate" either finishes the level or, on levels with several stops, plays a cutscene and
 * moves the trigger to its next spot. The PlayerPrefs key "levelConditions" picks both the branch
 * and the animation object shown. OnTriggerEnter only sets flags and objects; Update times those
 * flags, then either hands control back (counting the stop in int_count) or slides a result screen
 * in. A collision with a "gameover" or "TrafficCar" object ends the run unless the level is
 * already complete, and stuck, named as each iTween completion callback, freezes time and audio.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;  

/// <summary>
/// The car object is expected to carry a CollisionScript as well, because several branches reach
/// the anim object through car.GetComponent&lt;CollisionScript&gt;().
/// </summary>
public class CollisionScript : MonoBehaviour {

	/// <summary>
	/// Deactivated whenever a cutscene or result screen takes over; only the checkpoint phase in
	/// Update leaves it active again.
	/// </summary>
	public GameObject map;
	/// <summary>
	/// instant_car is switched on by any trigger tagged "hurdle", independently of the level
	/// branches.
	/// </summary>
	public GameObject car,instant_car;  
	/// <summary>
	/// Cutscene objects: p_anim ends level 6, anim2 ends levels 2, 4 and 7, and anim ends levels 1,
	/// 3, 5 and 8 and also plays at every intermediate stop.
	/// </summary>
	public GameObject p_anim;
	public GameObject anim;
	public GameObject anim2;
	/// <summary>
	/// Turned off while a cutscene plays and back on when the timed phase in Update ends.
	/// </summary>
	public GameObject m_camera;
	/// <summary>
	/// Seconds elapsed in the final, checkpoint and third animation phases. A value of exactly 0
	/// marks the first frame of a phase, when the touch controls are hidden.
	/// </summary>
	public float t,t2,t3;
	/// <summary>
	/// isAnimStarted drives the final-cutscene phase in Update.
	/// </summary>
	public bool isAnimStarted;
	/// <summary>
	/// isAnim2started drives the checkpoint-cutscene phase, and isAnim3started drives the prisoner
	/// phase.
	/// </summary>
	public bool isAnim2started,isAnim3started;  
	public bool firstt;
	public bool level_c;
	public bool first,second,third;  
	/// <summary>
	/// Set by a game-over collision; every trigger branch requires it to be false.
	/// </summary>
	public bool game_over;
	/// <summary>
	/// True while a checkpoint cutscene runs; Update clears it when that phase ends.
	/// </summary>
	public bool five; 
	/// <summary>
	/// Set when a final branch runs, so re-entering the trigger cannot finish the level or bump the
	/// stored Level a second time.
	/// </summary>
	public bool collided;
	public bool intermediate_collided;
	/// <summary>
	/// Once true, OnCollisionEnter no longer ends the game, so crashing during the final cutscene
	/// cannot show the game-over screen.
	/// </summary>
	public bool level_completed;
	/// <summary>
	/// Number of intermediate stops already completed on this level; it selects which branch a
	/// trigger entry runs. The finish comes at 2 on level 3, 3 on level 5 and 4 on level 8.
	/// </summary>
	public int int_count;  
	/// <summary>
	/// One-shot guard in the third phase so the prisoner is hidden only once.
	/// </summary>
	public bool climbed;  
	 void Start(){  
		// Timers must start at exactly 0 so that each phase's first-frame setup in Update runs.
		t=0;
		t2=0;
		t3=0;  
		anim.SetActive(false);
		anim2.SetActive(false);  
		p_anim.SetActive(false);  
		isAnimStarted = false;
		isAnim2started = false;   
		isAnim3started = false;  
		collided = false;
		intermediate_collided = false;
		int_count = 0;  	
		climbed = false;  
		game_over = false;  
		// Time.timeScale and AudioListener.pause are global and outlive a scene load, so this
		// undoes a previous stuck() call when the scene restarts.
		Time.timeScale=1;
		AudioListener.pause= false;
	}
	
	void OnTriggerEnter(Collider other){
		// Read on every entry, so the branch always follows the currently stored level.
		int levelcond = PlayerPrefs.GetInt("levelConditions");
		Debug.Log("Trigger entered");
		Debug.Log("level playing is "+levelcond);  
    	// Handled separately from the "intermediate" branches below; a hurdle only reveals
    	// instant_car.
    	if (other.gameObject.tag == "hurdle")  
        {
           print("Yes...No");   
           instant_car.SetActive(true);  
        }
		// Level 1 finish. The car is frozen with isKinematic, parked at a fixed spot, and the
		// trigger is reset to its local origin before the cutscene starts.
		if(other.transform.name == "intermediate" && levelcond ==1 &&!collided && !game_over){ 
			print("level 1 collision occured");  
			car.GetComponent<Rigidbody>().isKinematic = true;  
			car.transform.position = new Vector3(78.6f,0f,303.1f);
			car.transform.rotation = Quaternion.Euler(0,90,0);  
			GameObject.Find("intermediate").transform.localPosition = new Vector3(0f,0f,0f);  
			GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(0,0,0); 
			int tempLevel = PlayerPrefs.GetInt("Level");
			// Advances the stored Level only when the level just played is the highest one
			// unlocked, and only below 8. For example, Level=1 with levelConditions=1 becomes 2,
			// while replaying level 1 with Level=4 leaves it at 4.
			if(tempLevel == PlayerPrefs.GetInt("levelConditions") && tempLevel < 8 && levelcond==1){
				tempLevel += 1;
				PlayerPrefs.SetInt("Level",tempLevel);
				print("level updated to "+tempLevel); 
			}  
			level_completed = true;  
			Debug.Log("hiding canvas");
			// Setting alpha to 0 hides the four control images without deactivating their
			// GameObjects; Update repeats this on the phase's first frame.
			GameObject.Find("Gas").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			GameObject.Find("Brake").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			GameObject.Find("Right").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			GameObject.Find("Left").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			map.SetActive(false);   
			// Hands timing to Update, which ends this cutscene after 5 seconds for level 1.
			isAnimStarted = true;  
			anim.SetActive(true);   
			m_camera.SetActive(false);
			collided = true;   
		}
		// Level 2 finish: same steps as level 1, but it shows anim2, which Update closes after 4
		// seconds.
		if(other.transform.name == "intermediate" && levelcond ==2 &&!collided && !game_over){  
			print("level 2 collision occured");  
			car.GetComponent<Rigidbody>().isKinematic = true;  
			car.transform.position = new Vector3(78.6f,0f,303.1f);
			car.transform.rotation = Quaternion.Euler(0,90,0);  
			GameObject.Find("intermediate").transform.localPosition = new Vector3(0f,0f,0f);  
			GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(0,0,0); 
			int tempLevel = PlayerPrefs.GetInt("Level");
			if(tempLevel == PlayerPrefs.GetInt("levelConditions") && tempLevel < 8 && levelcond == 2){
				tempLevel += 1;
				PlayerPrefs.SetInt("Level",tempLevel);
				print("level updated to "+tempLevel); 
			}  
			level_completed = true;  
			Debug.Log("hiding canvas");
			GameObject.Find("Gas").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			GameObject.Find("Brake").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			GameObject.Find("Right").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			GameObject.Find("Left").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			map.SetActive(false);   
			isAnimStarted = true;  
			anim2.SetActive(true);   
			m_camera.SetActive(false);
			collided = true;   
		}
		// Level 3 has two checkpoints before the finish. int_count is not changed inside these
		// blocks, so one entry runs at most one of them.
		if(other.transform.name == "intermediate" && levelcond ==3 && !collided && !game_over){
			// Third entry, the finish. The anim object is moved to the spot of this last cutscene
			// before it is activated.
			if(int_count==2){
				car.GetComponent<Rigidbody>().isKinematic = true;  
		    	AudioListener.pause=true;  
				car.transform.position = new Vector3(78.6f,0f,303.1f);
				car.transform.rotation = Quaternion.Euler(0,90,0);  
				GameObject.Find("intermediate").transform.localPosition = new Vector3(0f,0f,0f);  
				GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(0,0,0); 
				int tempLevel = PlayerPrefs.GetInt("Level");
				if(tempLevel == PlayerPrefs.GetInt("levelConditions") && tempLevel < 8 && levelcond == 3){
					tempLevel += 1;
					PlayerPrefs.SetInt("Level",tempLevel);
					print("level updated to "+tempLevel); 
				}  
				level_completed = true;  
			    Debug.Log("hiding canvas");
			    GameObject.Find("Gas").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			    GameObject.Find("Brake").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			    GameObject.Find("Right").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			    GameObject.Find("Left").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
				car.GetComponent<CollisionScript>().anim.transform.position =new Vector3(320.86f,0.27f,66.89f);  
				car.GetComponent<CollisionScript>().anim.transform.rotation = Quaternion.Euler(0,-317,0);  
				map.SetActive(false);   
				isAnimStarted = true;  
				anim.SetActive(true);   
				m_camera.SetActive(false);
				collided = true;  
			}
			// Second entry. The trigger is moved ahead to the finish spot, and anim is placed for
			// this stop's cutscene.
			if(int_count==1){
				GameObject.Find("intermediate").transform.localPosition = new Vector3(323.43f,2.05f,89.87f);  
				GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(0,180,0);  
				car.GetComponent<CollisionScript>().anim.transform.position =new Vector3(380.4f,0.36f,549.69f);  
				car.GetComponent<CollisionScript>().anim.transform.rotation = Quaternion.Euler(0,159,0);  
				car.GetComponent<Rigidbody>().isKinematic = true;  
				AudioListener.pause=true;  
				map.SetActive(false);   
				// The checkpoint phase in Update restores driving after 5 seconds and increments
				// int_count, so the next entry reaches the next block.
				isAnim2started = true;  
				anim.SetActive(true);   
				five = true;  
				m_camera.SetActive(false);  
			}
			// First entry. The trigger is moved to the second stop, and anim plays wherever it
			// already sits.
			if(int_count==0){
				print("level 3 first collision");  
				GameObject.Find("intermediate").transform.localPosition = new Vector3(359.63f,2.05f,543.16f);  
				GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(0,90,0);  
				car.GetComponent<Rigidbody>().isKinematic = true;  
				AudioListener.pause=true;  
				map.SetActive(false);   
				isAnim2started = true;  
				anim.SetActive(true);   
				five = true;  
				m_camera.SetActive(false);   
			}
		}
		// Level 4 finish, handled like level 2 with anim2 and a 4-second cutscene.
		if(other.transform.name == "intermediate" && levelcond ==4 &&!collided && !game_over){ 
			print("level 4 collision occured");  
			car.GetComponent<Rigidbody>().isKinematic = true; 
			car.transform.position = new Vector3(78.6f,0f,303.1f);
			car.transform.rotation = Quaternion.Euler(0,90,0);  
			GameObject.Find("intermediate").transform.localPosition = new Vector3(0f,0f,0f);  
			GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(0,0,0); 
			int tempLevel = PlayerPrefs.GetInt("Level");
			if(tempLevel == PlayerPrefs.GetInt("levelConditions") && tempLevel < 8 && levelcond == 4){
				tempLevel += 1;
				PlayerPrefs.SetInt("Level",tempLevel);
				print("level updated to "+tempLevel); 
			}  
			level_completed = true;  
			Debug.Log("hiding canvas");
			GameObject.Find("Gas").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			GameObject.Find("Brake").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			GameObject.Find("Right").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			GameObject.Find("Left").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			map.SetActive(false);   
			isAnimStarted = true;  
			anim2.SetActive(true);   
			m_camera.SetActive(false);
			collided = true;   
		}
		// Level 5 has three checkpoints; the fourth entry (int_count 3) finishes it.
		if(other.transform.name == "intermediate" && levelcond ==5 && !collided && !game_over){
			if(int_count==3){
				car.GetComponent<Rigidbody>().isKinematic = true;  
				AudioListener.pause=true;  
				car.transform.position = new Vector3(78.6f,0f,303.1f);
				car.transform.rotation = Quaternion.Euler(0,90,0);  
				GameObject.Find("intermediate").transform.localPosition = new Vector3(0f,0f,0f);  
				GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(0,0,0); 
				int tempLevel = PlayerPrefs.GetInt("Level");
				if(tempLevel == PlayerPrefs.GetInt("levelConditions") && tempLevel < 8 && levelcond == 5){
					tempLevel += 1;
					PlayerPrefs.SetInt("Level",tempLevel);
					print("level updated to "+tempLevel); 
				}  
				level_completed = true;  
			    Debug.Log("hiding canvas");
			    GameObject.Find("Gas").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			    GameObject.Find("Brake").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			    GameObject.Find("Right").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			    GameObject.Find("Left").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
				car.GetComponent<CollisionScript>().anim.transform.position =new Vector3(546.71f,0.29f,583.65f);  
				car.GetComponent<CollisionScript>().anim.transform.rotation = Quaternion.Euler(0,101,0);  
				map.SetActive(false);   
				isAnimStarted = true;  
				anim.SetActive(true);   
				m_camera.SetActive(false);
				collided = true;  
			}
			// Third entry. The trigger is moved to the finish spot, and anim is placed for this
			// stop.
			if(int_count==2){ 
				GameObject.Find("intermediate").transform.localPosition = new Vector3(549.3f,2.05f,575.93f);  
				GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(0,90,0);  
				car.GetComponent<CollisionScript>().anim.transform.position =new Vector3(316.12f,0.29f,498.84f);    
				car.GetComponent<CollisionScript>().anim.transform.rotation = Quaternion.Euler(0,-311,0);  
				car.GetComponent<Rigidbody>().isKinematic = true;  
				AudioListener.pause=true;  
				map.SetActive(false);   
				isAnim2started = true;  
				anim.SetActive(true);   
				five = true;  
				m_camera.SetActive(false);   
			}
			// Second entry. The trigger is moved to the third stop.
			if(int_count==1){
				GameObject.Find("intermediate").transform.localPosition = new Vector3(323.15f,2.05f,493.58f);  
				GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(0,0,0);  
				car.GetComponent<CollisionScript>().anim.transform.position =new Vector3(392.66f,0.29f,422.75f);  
				car.GetComponent<CollisionScript>().anim.transform.rotation = Quaternion.Euler(0,132,0);  
				car.GetComponent<Rigidbody>().isKinematic = true;  
				AudioListener.pause=true;  
				map.SetActive(false);   
				isAnim2started = true;  
				anim.SetActive(true);   
				five = true;  
				m_camera.SetActive(false);   
			}
			// First entry. The trigger is moved to the second stop, and anim is left where it is.
			if(int_count==0){ 
				print("level 5 first collision");  
				GameObject.Find("intermediate").transform.localPosition = new Vector3(392.16f,2.05f,405.33f);  
				GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(0,0,0);  
				car.GetComponent<Rigidbody>().isKinematic = true;  
				AudioListener.pause=true;  
				map.SetActive(false);   
				isAnim2started = true;  
				anim.SetActive(true);   
				five = true;  
				m_camera.SetActive(false);   
			}
		}
		// Level 6 finish. It uses p_anim, and Update's level 6 case ends it after 5 seconds.
		if(other.transform.name == "intermediate" && levelcond ==6 &&!collided && !game_over){ 
			print("level 6 collision occured");  
			car.GetComponent<Rigidbody>().isKinematic = true;  
			car.transform.position = new Vector3(78.6f,0f,303.1f);
			car.transform.rotation = Quaternion.Euler(0,90,0);  
			GameObject.Find("intermediate").transform.localPosition = new Vector3(0f,0f,0f);  
			GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(0,0,0); 
			int tempLevel = PlayerPrefs.GetInt("Level");
			if(tempLevel == PlayerPrefs.GetInt("levelConditions") && tempLevel < 8 && levelcond == 6){
				tempLevel += 1;
				PlayerPrefs.SetInt("Level",tempLevel);
				print("level updated to "+tempLevel); 
			}  
			level_completed = true;  
			Debug.Log("hiding canvas");
			GameObject.Find("Gas").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			GameObject.Find("Brake").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			GameObject.Find("Right").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			GameObject.Find("Left").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			map.SetActive(false);   
			isAnimStarted = true;  
			p_anim.SetActive(true);  
			m_camera.SetActive(false);
			collided = true;   
		}
		// Level 7 finish, handled like level 2 with anim2 and a 4-second cutscene.
		if(other.transform.name == "intermediate" && levelcond ==7 &&!collided && !game_over){ 
			print("level 7 collision occured");  
			car.GetComponent<Rigidbody>().isKinematic = true;  
			car.transform.position = new Vector3(78.6f,0f,303.1f);
			car.transform.rotation = Quaternion.Euler(0,90,0);  
			GameObject.Find("intermediate").transform.localPosition = new Vector3(0f,0f,0f);  
			GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(0,0,0); 
			int tempLevel = PlayerPrefs.GetInt("Level");
			if(tempLevel == PlayerPrefs.GetInt("levelConditions") && tempLevel < 8 && levelcond == 7){
				tempLevel += 1;
				PlayerPrefs.SetInt("Level",tempLevel);
				print("level updated to "+tempLevel); 
			}  
			level_completed = true;  
			Debug.Log("hiding canvas");
			GameObject.Find("Gas").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			GameObject.Find("Brake").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			GameObject.Find("Right").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			GameObject.Find("Left").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			map.SetActive(false);   
			isAnimStarted = true;  
			anim2.SetActive(true);   
			m_camera.SetActive(false);
			collided = true;   
		} 
		// Level 8 has four checkpoints; the fifth entry (int_count 4) finishes it.
		if(other.transform.name == "intermediate" && levelcond ==8 && !collided && !game_over){
			print("level 8 collision occured"); 
			if(int_count==4){
				car.GetComponent<Rigidbody>().isKinematic = true;  
		    	AudioListener.pause=true;  
				car.transform.position = new Vector3(78.6f,0f,303.1f);
				car.transform.rotation = Quaternion.Euler(0,90,0);  
				GameObject.Find("intermediate").transform.localPosition = new Vector3(0f,0f,0f);  
				GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(0,0,0); 
				int tempLevel = PlayerPrefs.GetInt("Level");
				// With levelcond 8 the tempLevel < 8 test cannot pass when tempLevel equals 8, so
				// finishing level 8 never raises Level above 8.
				if(tempLevel == PlayerPrefs.GetInt("levelConditions") && tempLevel < 8 && levelcond == 8){
					tempLevel += 1;
					PlayerPrefs.SetInt("Level",tempLevel);
					print("level updated to "+tempLevel); 
				}  
				level_completed = true;  
			    Debug.Log("hiding canvas");
			    GameObject.Find("Gas").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			    GameObject.Find("Brake").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			    GameObject.Find("Right").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			    GameObject.Find("Left").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
				car.GetComponent<CollisionScript>().anim.transform.position =new Vector3(393.1f,0.29f,505.33f);  
				car.GetComponent<CollisionScript>().anim.transform.rotation = Quaternion.Euler(0,46,0);  
				map.SetActive(false);   
				isAnimStarted = true;  
				anim.SetActive(true);   
				m_camera.SetActive(false);
				collided = true;  
			}
			// Fourth entry. The trigger is moved to the finish spot.
			if(int_count==3){ 
				GameObject.Find("intermediate").transform.localPosition = new Vector3(399.5f,2.05f,501.7f);  
				GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(0,0,0); 
				car.GetComponent<CollisionScript>().anim.transform.position =new Vector3(575.37f,0.29f,464.84f);    
				car.GetComponent<CollisionScript>().anim.transform.rotation = Quaternion.Euler(0,46,0);  
				car.GetComponent<Rigidbody>().isKinematic = true;  
				AudioListener.pause=true;  
				map.SetActive(false);   
				isAnim2started = true;  
				five = true;  
				anim.SetActive(true);   
				m_camera.SetActive(false);   
			}
			if(int_count==2){ 
				GameObject.Find("intermediate").transform.localPosition = new Vector3(583.11f,2.05f,458.69f);  
				GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(0,0,0); 
				car.GetComponent<CollisionScript>().anim.transform.position =new Vector3(629.23f,0.29f,329.41f);    
				car.GetComponent<CollisionScript>().anim.transform.rotation = Quaternion.Euler(0,33,0);  
				car.GetComponent<Rigidbody>().isKinematic = true;  
				AudioListener.pause=true;  
				map.SetActive(false);   
				isAnim2started = true;  
				five = true;  
				anim.SetActive(true);   
				m_camera.SetActive(false);   
			}
			if(int_count==1){  
				GameObject.Find("intermediate").transform.localPosition = new Vector3(638.79f,2.05f,330.83f);  
				GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(0,270,0);  
				car.GetComponent<CollisionScript>().anim.transform.position =new Vector3(396f,0.22f,225.8f);    
				car.GetComponent<CollisionScript>().anim.transform.rotation = Quaternion.Euler(0,-197,0);  
				car.GetComponent<Rigidbody>().isKinematic = true;  
				AudioListener.pause=true;  
				map.SetActive(false);   
				isAnim2started = true;  
				five = true;  
				anim.SetActive(true);   
				m_camera.SetActive(false);   
			}
			// First entry. Unlike the other first stops, it leaves audio playing and sets firstt
			// rather than five.
			if(int_count==0){  
				GameObject.Find("intermediate").transform.localPosition = new Vector3(392.84f,2.05f,205.97f);  
				GameObject.Find("intermediate").transform.rotation = Quaternion.Euler(0,90,0);  
				car.GetComponent<Rigidbody>().isKinematic = true;  
				map.SetActive(false);   
				isAnim2started = true;  
				anim.SetActive(true);   
				firstt = true;  
				m_camera.SetActive(false);   
			}
		}
	}
	/// <summary>
	/// Reached as the iTween oncomplete callback once a result screen has slid in. A timeScale of 0
	/// stops physics and makes Time.deltaTime 0, so the Update timers stop advancing until Start
	/// resets it.
	/// </summary>
	void stuck(){
		print("IN Stuck");  
		Time.timeScale=0;
		AudioListener.pause= true;
	}
	/// <summary>
	/// Runs up to three independent timed phases each frame, one for each flag that OnTriggerEnter
	/// sets.
	/// </summary>
	void Update () {
		
		if(isAnimStarted){   
			// Only the frame when the phase begins sees t at 0, because afterwards t only grows
			// until it is reset at the end.
			if(t==0){
			Debug.Log("hiding canvas");
			GameObject.Find("Gas").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			GameObject.Find("Brake").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			GameObject.Find("Right").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			GameObject.Find("Left").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			}
			t = t + Time.deltaTime;  
			// Levels 2, 4 and 7 end their anim2 cutscene after more than 4 seconds. At 60 fps that
			// is about 241 frames.
			if((PlayerPrefs.GetInt("levelConditions")==2) || (PlayerPrefs.GetInt("levelConditions")==4) || (PlayerPrefs.GetInt("levelConditions")==7)){
				if(t > 4 ){   
					anim2.SetActive(false);
					// map is switched on here and off again a few lines down in the same frame, so
					// it ends inactive behind the result screen.
					map.SetActive(true);  
					m_camera.SetActive(true);    
					AudioListener.pause= false; 
					t = 0;
					isAnimStarted = false;
					climbed = false;  
			    	map.SetActive(false);  
					// A time of 0 snaps the timer and the pause button straight to y 4, in the
					// same way as on the other result-screen paths.
					iTween.MoveTo(GameObject.Find("timer"), iTween.Hash("y", 4f, "time", 0.0f, "delay", 0f, "easetype", iTween.EaseType.linear));
					iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash("y", 4f, "time", 0.0f, "delay", 0f, "easetype", iTween.EaseType.linear));
					// The screen starts after 0.5 seconds and slides over 0.5 seconds to y 0, then
					// calls stuck on this object. Time is therefore frozen about 1 second after
					// the cutscene ends.
					iTween.MoveTo(GameObject.Find("level_complete_screen"), iTween.Hash("y", 0f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear,"oncomplete", "stuck","oncompletetarget", gameObject));
				}
			}
			// Level 6 waits more than 5 seconds before closing p_anim. The else-if below only runs
			// when the level is not 6.
			if(PlayerPrefs.GetInt("levelConditions")==6){   
				if(t>5){
					p_anim.SetActive(false);
					map.SetActive(true);  
					m_camera.SetActive(true);    
					AudioListener.pause= false; 
					t = 0;
					isAnimStarted = false;
					climbed = false;  
			    	map.SetActive(false);  
					iTween.MoveTo(GameObject.Find("timer"), iTween.Hash("y", 4f, "time", 0.0f, "delay", 0f, "easetype", iTween.EaseType.linear));
					iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash("y", 4f, "time", 0.0f, "delay", 0f, "easetype", iTween.EaseType.linear));
					iTween.MoveTo(GameObject.Find("level_complete_screen"), iTween.Hash("y", 0f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear,"oncomplete", "stuck","oncompletetarget", gameObject));
				}
			}
			else if((PlayerPrefs.GetInt("levelConditions")==1) || (PlayerPrefs.GetInt("levelConditions")==3) || (PlayerPrefs.GetInt("levelConditions")==5) || (PlayerPrefs.GetInt("levelConditions")==8) ){   
				// Levels 1, 3, 5 and 8 wait more than 5 seconds before closing anim.
				if(t>5){   
					anim.SetActive(false);
					map.SetActive(true);
					m_camera.SetActive(true);
					AudioListener.pause= false;
					t = 0;
					isAnimStarted = false;
					climbed = false;
					int levelcond = PlayerPrefs.GetInt("levelConditions");
					// Level 8 is the last level, so it shows game_complete_screen instead of the
					// level-complete screen.
					if(levelcond == 8){   
						map.SetActive(false);  
						iTween.MoveTo(GameObject.Find("timer"), iTween.Hash("y", 4f, "time", 0.0f, "delay", 0f, "easetype", iTween.EaseType.linear));
						iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash("y", 4f, "time", 0.0f, "delay", 0f, "easetype", iTween.EaseType.linear));
						iTween.MoveTo(GameObject.Find("game_complete_screen"), iTween.Hash("y", 0f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear,"oncomplete", "stuck","oncompletetarget", gameObject));
					}
					else{
						map.SetActive(false);  
						iTween.MoveTo(GameObject.Find("timer"), iTween.Hash("y", 4f, "time", 0.0f, "delay", 0f, "easetype", iTween.EaseType.linear));
						iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash("y", 4f, "time", 0.0f, "delay", 0f, "easetype", iTween.EaseType.linear));
						iTween.MoveTo(GameObject.Find("level_complete_screen"), iTween.Hash("y", 0f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear,"oncomplete", "stuck","oncompletetarget", gameObject));
					}
				}
			}
		}    
		// Checkpoint phase. When it ends it hands control back to the player instead of showing a
		// result screen.
		if(isAnim2started){ 
			if(t2==0){
			Debug.Log("hiding canvas");
			GameObject.Find("Gas").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			GameObject.Find("Brake").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			GameObject.Find("Right").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			GameObject.Find("Left").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
			}
			t2 = t2 + Time.deltaTime;  
				// After more than 5 seconds, map, camera, audio and the controls' full alpha are
				// restored, and the car is released from isKinematic. int_count then moves on one:
				// on level 3, entries 0 and 1 each raise it, and entry 2 finishes.
				if(t2 > 5 ){   
					anim.SetActive(false);
					map.SetActive(true);
					m_camera.SetActive(true); 
					AudioListener.pause= false;

					t2 = 0;  
					isAnim2started = false;
					climbed = false;
					five = false; 
					int_count++;    
					Debug.Log("showing canvas");
			GameObject.Find("Gas").GetComponent<Image>().color=new Color(1f,1f,1f,1f);
			GameObject.Find("Brake").GetComponent<Image>().color=new Color(1f,1f,1f,1f);
			GameObject.Find("Right").GetComponent<Image>().color=new Color(1f,1f,1f,1f);
			GameObject.Find("Left").GetComponent<Image>().color=new Color(1f,1f,1f,1f);
					car.GetComponent<Rigidbody>().isKinematic = false;  
				}
		}
		// Third phase. Its controls are named Gas, Brake and Steering Wheel rather than Left and
		// Right.
		if(isAnim3started){  
			if(t3==0){
				Debug.Log("hiding canvas");
				GameObject.Find("Gas").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
                GameObject.Find("Brake").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
                GameObject.Find("Steering Wheel").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
				Debug.Log("moving character");  
				// GameObject.Find only returns active objects, so these lookups work only while
				// the prison objects are still enabled.
				GameObject.Find("Prison3").SetActive(false);
				GameObject.Find("Prison4").SetActive(false);
				GameObject.Find("Prison2").SetActive(false);  
				GameObject.Find("Prison").transform.localPosition = new Vector3(341.03f,-11.54f,-154.83f);    
				GameObject.Find("Prison").transform.rotation = Quaternion.Euler(0,-180,0);
				// Tweens Prison's local z from -154.83 to -160.62 over 3 seconds.
				iTween.MoveTo(GameObject.Find("Prison"), iTween.Hash("z", -160.62f, "time", 3f,"islocal",true, "delay", 0f, "easetype", iTween.EaseType.linear));


			}
			t3 = t3 + Time.deltaTime;
			
			// After 2 seconds, Prison is deactivated before its 3-second move finishes. climbed
			// keeps this from running again, since a later Find would no longer locate the
			// inactive object.
			if(t3>2 && !climbed){
				GameObject.Find("Prison").SetActive(false);
				climbed = true;
				Debug.Log("hide prisoner");
			}
			// After 4 seconds this phase closes anim and restores the camera, but it leaves map as
			// it was.
			if(t3 > 4 ){   
				anim.SetActive(false);
				m_camera.SetActive(true);
				t3 = 0;
				climbed=false;
				isAnim3started = false;
				int levelcond = PlayerPrefs.GetInt("levelConditions");
				// Only level 5 brings in the level-complete screen from this phase, and stuck then
				// freezes time.
				if (levelcond==5){
					iTween.MoveTo(GameObject.Find("level_complete_screen"), iTween.Hash("y", 0f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear,"oncomplete", "stuck","oncompletetarget", gameObject));
				}  
			}
		}
	}
	/// <summary>
	/// Physical crashes end the run unless level_completed is already set by a finish branch.
	/// </summary>
	void OnCollisionEnter(Collision c){  
		if(!level_completed){ 
			if(c.gameObject.tag=="gameover" || c.gameObject.tag=="TrafficCar"){
				Debug.Log("gameover");  
				map.SetActive(false);  
				iTween.MoveTo(GameObject.Find("timer"), iTween.Hash("y", 4f, "time", 0.0f, "delay", 0f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash("y", 4f, "time", 0.0f, "delay", 0f, "easetype", iTween.EaseType.linear));
				Debug.Log("hiding canvas");
				GameObject.Find("Gas").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
				GameObject.Find("Brake").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
				GameObject.Find("Right").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
				GameObject.Find("Left").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
				// Uses the same slide-in timing as the result screens in Update, ending in stuck.
				iTween.MoveTo(GameObject.Find("game_over_screen_1"), iTween.Hash("y", 0f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear,"oncomplete", "stuck","oncompletetarget", gameObject));
			
				car.GetComponent<Rigidbody>().isKinematic = true;  
				// Setting game_over stops every "intermediate" trigger branch from running
				// afterwards.
				game_over = true;
			}
		}
	}
}
