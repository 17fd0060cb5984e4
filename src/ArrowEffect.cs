/*
 * Pulses the object's scale toward 0.98 and back forever, with a bouncing ease.
 */
using UnityEngine;

public class ArrowEffect : MonoBehaviour {


	void Start () 
	{
		iTween.ScaleTo(gameObject,iTween.Hash("x",0.98,"loopType",iTween.LoopType.pingPong,"speed",0.1f,"easeType",iTween.EaseType.easeInBounce));
	}

	void Update () 
	{}
}
