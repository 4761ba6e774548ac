using UnityEngine;

public class LevelComplete : MonoBehaviour
{
	public static LevelComplete instance;
	// Child 0 of each star holds its TweenScale.
	public GameObject[] stars;
	public UILabel score;

	void Awake ()
	{
		instance = this;
	}
}
