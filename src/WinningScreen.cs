/*
 * Shows the end-of-game panel. It fills the player name slots according to the mode flags on
 * ScoreManager and plays a cheer. After a one-second wait it awards 200 coins and counts the score
 * label up frame by frame. Names are consumed here, because PlayerNameArray is cleared once shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GreedyGame.Runtime;

public class WinningScreen : MonoBehaviour 
{
    public GameObject Player1, Player2, Player3, Player4, Float3484;

    // Use this for initialization
    void Start () 
    {
    	DisplayResult ();
    	StartCoroutine (DisplayCurrentScore ());
    }

    void DisplayResult () {
    	// Only the first true flag is used, checked in the order computer, two, three, four
    	// players. Each branch reads one name per panel it shows.
    	if (ScoreManager.instace.IsComputer) {
    		TakeDefaultState ();
    		Player3.SetActive (false);
    		Player4.SetActive (false);
            Player1.transform.Find("Profile/Name").GetComponent<Text>().text = ScoreManager.instace.PlayerNameArray[0];
            Player2.transform.Find("Profile/Name").GetComponent<Text>().text = ScoreManager.instace.PlayerNameArray[1];
        } else if (ScoreManager.instace.IsTwoPlayer) {
    		TakeDefaultState ();
    		Player3.SetActive (false);
    		Player4.SetActive (false);
    		// Only two-player mode labels the result, marking the first name as won and the second
    		// as lose.
    		Player1.transform.Find("Profile/Name").GetComponent<Text>().text = ScoreManager.instace.PlayerNameArray[0] + " Won";
            Player2.transform.Find("Profile/Name").GetComponent<Text>().text = ScoreManager.instace.PlayerNameArray[1] + " Lose"; 	
    	} else if (ScoreManager.instace.IsThreePlayer) {
    		TakeDefaultState ();
    		Player4.SetActive (false);
    		Player1.transform.Find("Profile/Name").GetComponent<Text>().text = ScoreManager.instace.PlayerNameArray[0];
            Player2.transform.Find("Profile/Name").GetComponent<Text>().text = ScoreManager.instace.PlayerNameArray[1]; 
    		Player3.transform.Find ("Profile/Name").GetComponent<Text>().text = ScoreManager.instace.PlayerNameArray[2]; 
    	} else if (ScoreManager.instace.IsFourPlayer) {
    		TakeDefaultState ();
    		Player1.transform.Find("Profile/Name").GetComponent<Text>().text = ScoreManager.instace.PlayerNameArray[0];
            Player2.transform.Find("Profile/Name").GetComponent<Text>().text = ScoreManager.instace.PlayerNameArray[1]; 
    		Player3.transform.Find ("Profile/Name").GetComponent<Text>().text = ScoreManager.instace.PlayerNameArray[2];
    		Player4.transform.Find ("Profile/Name").GetComponent<Text>().text = ScoreManager.instace.PlayerNameArray[3];
    	}
    	// Runs even when no flag is set, so names must be filled again before the next result.
    	ScoreManager.instace.PlayerNameArray.Clear ();
        SoundsManager.instance.PlayCheerSound();
    }

    /// <summary>
    /// Activates all four panels before a branch hides the unused ones, so the visible set depends
    /// only on the current mode.
    /// </summary>
    void TakeDefaultState() {
    	Player1.SetActive (true);
    	Player2.SetActive (true);
    	Player3.SetActive (true);
    	Player4.SetActive (true);
    }



    IEnumerator DisplayCurrentScore () {
        yield return new WaitForSeconds(1F);
        StartCoroutine(ScoreIncreasEffect());
    }



    IEnumerator ScoreIncreasEffect () {
        int Coin = 200;
    	int tempScore = ScoreManager.instace.GetCurrentScore ();
    	transform.parent.Find("ImageScoreBK/TextScore").GetComponent<Text>().text = tempScore.ToString();
    	// The new total is saved before the count starts, so the coins are kept even if the count
    	// is cut short.
    	ScoreManager.instace.IncreaseCurrentScore (200);
        // Coin runs from 200 down to 0, giving 201 frames: a score of 300 is shown as 300, 301 and
        // so on up to 500, with a coin sound on every frame.
        for (int i = tempScore; Coin >= 0; i++)
        {
            transform.parent.Find("ImageScoreBK/TextScore").GetComponent<Text>().text = i.ToString();
            Coin -= 1;
            SoundsManager.instance.PlayCoinSound();
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Each call adds one more click listener that shows the float unit with the given id; earlier
    /// listeners stay.
    /// </summary>
    public void Float3484Unit (string Unit_Id) {

        Float3484.GetComponent<Button>().onClick.AddListener(() => GreedyCampaignLoader.Instance.showFloat(Unit_Id));
    }
}
