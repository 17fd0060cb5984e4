/*
 * Tilts the object 5 degrees on z, then rocks it to -5 and back forever at 45 degrees per second.
 */
using UnityEngine;

public class ButtonEffect : MonoBehaviour {

	void Start () 
	{
		gameObject.transform.Rotate(new Vector3(0,0,5));
		iTween.RotateTo(gameObject,iTween.Hash("z",-5.0f,"loopType",iTween.LoopType.pingPong,"speed",45.0f,"easeType",iTween.EaseType.easeInBounce));
	}
	void Update () 
	{}
}
