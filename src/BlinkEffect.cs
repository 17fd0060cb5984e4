/*
 * Blinks the sprite forever, alternating fully transparent and opaque white, each phase lasting a
 * random 0–1 seconds.
 */
using UnityEngine;
using System.Collections;

public class BlinkEffect : MonoBehaviour {
	
	float time;
	void Start () 
	{
		StartCoroutine(blinkEffect());
	}
	void Update () 
	{}


	IEnumerator blinkEffect()
	{
		gameObject.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0f);
		time = Random.Range(0.0f,1.0f);
		yield return new WaitForSeconds(time);
		gameObject.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,1f);
		time= Random.Range(0.0f,1.0f);
		yield return new WaitForSeconds(time);
		// Each cycle ends by starting a fresh copy of itself.
		StartCoroutine(blinkEffect());
	}
}
