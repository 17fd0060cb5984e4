/*
 * Animates the main menu: Play and RateUs slide in, Escape swaps them for Dialog, and the menu
 * buttons stay inert until btnNo restores the layout.
 */
using UnityEngine;

public class MainMenuEfftecs : MonoBehaviour {

	
	/// <summary>
	/// Set by Escape and cleared by btnNo; while true, btnPlay, btnFun and btnRateUs do nothing.
	/// </summary>
	bool exitDialogShown;
	void Start () 
	{
		iTween.MoveTo(GameObject.Find("Play"),iTween.Hash("y",-0.570938f,"time",1.5f,"delay",0f,"easetype",iTween.EaseType.easeOutElastic));
		iTween.MoveTo(GameObject.Find ("RateUs"),iTween.Hash("y",-1.348544f,"time",1.5f,"delay",0f,"easetype",iTween.EaseType.easeOutElastic));
	}
	
	
	void Update () 
	{
		// GetKey is true on every frame the key is held, so these tweens restart each frame until
		// release.
		if(Input.GetKey(KeyCode.Escape))
		{
			iTween.MoveTo(GameObject.Find("Play"),iTween.Hash("y",3.06f,"time",0.5f,"delay",0f,"easetype",iTween.EaseType.easeOutElastic));
			iTween.MoveTo(GameObject.Find ("RateUs"),iTween.Hash("y",-4f,"time",0.5f,"delay",0f,"easetype",iTween.EaseType.easeOutElastic));
			// The 0.5 s delay lets Play and RateUs leave before Dialog arrives.
			iTween.MoveTo(GameObject.Find ("Dialog"),iTween.Hash("y",0f,"time",0.5f,"delay",0.5f,"easetype",iTween.EaseType.easeInOutQuad));
			exitDialogShown = true;
		}
	}
	void btnPlay()
	{
		if(!exitDialogShown){
		Application.LoadLevel("levelselection");
		}
	}
	void btnFun()
	{
		if(!exitDialogShown){
			TsAdsManager.LoadMoreFun();
		}
	}
	void btnRateUs()
	{
		if(!exitDialogShown){
			TsAdsManager.RateUs();
		}
	}

	/// <summary>
	/// Not gated by exitDialogShown, since it is only reachable from the dialog.
	/// </summary>
	void btnYes()
	{

		Application.Quit();
	}
	
	void btnNo()
	{
		exitDialogShown = false;
		// Dialog leaves after 0.3 s while Play and RateUs return to the positions used in Start.
		iTween.MoveTo (GameObject.Find ("Dialog"), iTween.Hash ("y", -6f, "time", 0.5f, "delay", 0.3f, "easetype", iTween.EaseType.easeInOutQuad));
		iTween.MoveTo(GameObject.Find("Play"),iTween.Hash("y",-0.570938f,"time",1.5f,"delay",0f,"easetype",iTween.EaseType.easeOutElastic));
		iTween.MoveTo(GameObject.Find ("RateUs"),iTween.Hash("y",-1.348544f,"time",1.5f,"delay",0f,"easetype",iTween.EaseType.easeOutElastic));
	}



}
