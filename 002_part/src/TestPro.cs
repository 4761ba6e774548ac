using UnityEngine;
using UnityEngine.UI;

public class TestPro : MonoBehaviour {

    
	// Use this for initialization
	void Start () {

        // Resets to normal speed, undoing any pause or slowdown carried over.
        Time.timeScale = 1;
	}
	
	// Update is called once per frame
	void Update () {


	}

    void soundDi()
    {
        audio.Stop();
    }

    void SoundEn()
    {
        audio.Play();
    }
}
