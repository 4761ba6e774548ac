/*
 * GenrateNewBike moves the bike to UIManager.instance.newBikePos and reactivates it, reaching both
 * through static instances.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public static GameManager instance;

	void Awake ()
	{
		instance = this;
	}

	public void GenrateNewBike ()
	{
		GameObject bike = BikeController.instance.gameObject;
		bike.transform.position = UIManager.instance.newBikePos;
		bike.SetActive (true);
	}
}
