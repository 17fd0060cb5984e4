using UnityEngine;

public class GameManager : MonoBehaviour {

	private static GameManager instance = null;
	public static GameManager Instance{
		get{
			return instance;
		}
	}

	/// <summary>
	/// Read by TsAdsManager.RateUs and LoadMoreFun, which open no page while it is set.
	/// </summary>
	public bool b_ExitDialogEnable;

	void Awake()
	{
		instance = this;
	}
}
