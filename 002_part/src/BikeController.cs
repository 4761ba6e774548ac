/*
 * Keeps static score and coin counts, and the last BikeController to wake as instance.
 */
using UnityEngine;

public class BikeController : MonoBehaviour
{
	public static BikeController instance;
	public static int score;
	public static int coinsCollected;
	public GameObject characterRagdoll;

	void Awake ()
	{
		instance = this;
	}
}
