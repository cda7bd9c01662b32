using System.Collections.Generic;
using UnityEngine;

public class ScoreManager : MonoBehaviour {

    //variable
    public static ScoreManager instace = null;

    /// <summary>
    /// Loaded in Start, so GetCurrentScore returns 0 if called earlier.
    /// </summary>
    int score; // variable to storecurrent score 
    [HideInInspector]
    public bool IsComputer;
    [HideInInspector]
    public bool IsTwoPlayer;
    [HideInInspector]
    public bool IsThreePlayer;
    [HideInInspector]
    public bool IsFourPlayer;

    [HideInInspector]
    public List<string> PlayerNameArray = new List<string>();

    // Use this for initialization
    void Awake () {
        //  if there is no instance set this as new instance
        if (instace == null)
        { 
            instace = this;
        }
        
        // check for key
        if (!PlayerPrefs.HasKey("SnakeAndLadderScore"))
        {
            // New players start with 300 coins.
            PlayerPrefs.SetInt("SnakeAndLadderScore", 300);
        }
           DontDestroyOnLoad(gameObject);
	}


    void Start()
    {
        // set current score
        score = PlayerPrefs.GetInt("SnakeAndLadderScore");
        
    }
    // function to return current score
    public int GetCurrentScore()
    {
        return score;
    }

    // function to increase current score
    public void IncreaseCurrentScore(int _score)
    {
        score += _score;
        // Every change is written straight to PlayerPrefs.
        PlayerPrefs.SetInt("SnakeAndLadderScore", score);
    }

    // funtion to decrease current score
    public void DecreaseCurrentScore(int _score)
    {
        
        // Subtracts without a lower bound, so the stored score can go below zero.
        score -= _score;
        PlayerPrefs.SetInt("SnakeAndLadderScore", score);
    }
}
