/*
 * Each frame, sends ShowVideo to heyMedi once each time gameOver becomes active, and re-arms the
 * flag only on frames where gameOver is inactive.
 */
using UnityEngine;

public class AdSense: MonoBehaviour
{
    public GameObject gameOver;
    public GameObject heyMedi;
    /// <summary>
    /// Starts false, so gameOver must be inactive for at least one frame before the first ShowVideo
    /// can be sent.
    /// </summary>
    bool en_gameOver;

    void Start()
    {
    }

    void Update()
    {
        
        if (gameOver.activeSelf && en_gameOver)
        {
            heyMedi.SendMessage("ShowVideo");
            Debug.Log("Ad_Calling");
            en_gameOver = false;
        }
        
        else if(!(gameOver.activeSelf)) 
        {
            en_gameOver = true;
            Debug.Log("en_GameOver" + en_gameOver);
        }
        
    }
}
