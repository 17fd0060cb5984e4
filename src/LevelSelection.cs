using UnityEngine;

/// <summary>
/// The level selection screen. "Level" holds the highest unlocked level, which CollisionScript
/// raises, and "levelConditions" the level that play.Start sets up.
/// </summary>
public class LevelSelection : MonoBehaviour {

	void Start () 
	{
		// On the first start only level 1 is open.
		if(PlayerPrefs.GetInt("Level") == 0)
		{
			PlayerPrefs.SetInt("Level",1);
		}
	}

	void btnLevel(int level)
	{
		if(level <= PlayerPrefs.GetInt("Level"))
		{
			PlayerPrefs.SetInt("levelConditions",level);
			Application.LoadLevel("playscreen");
		}
		else
		{
			print("level "+level+" is locked");
		}
	}
}
