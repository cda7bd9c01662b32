/*
 * Lets the player step through a fixed list of bet amounts with the Previous and Next buttons.
 * Each step shows the bet and a win of twice the bet as abbreviated text, and stores the chosen
 * amount in BetValue for other code to read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RoomSelection : MonoBehaviour {

	public static RoomSelection Instance;
	/// <summary>
	/// Starts at 0, which matches the initial BetValue of 1000, the first list entry. The labels
	/// are only rewritten once a button is pressed.
	/// </summary>
	int CurrentIndex;
	public int BetValue = 1000;
	GameObject WinAmount,BetAmount,Previous,Next;
	/// <summary>
	/// Values of a million or more are shown abbreviated: 1000000 shows as "1M" and its win 2000000
	/// as "2M", while 500000 shows unchanged.
	/// </summary>
	List<int> BetAmountValue = new List<int>() {1000,5000,10000,50000,100000,500000,1000000,5000000,10000000 };

	// Use this for initialization
	void Start () {
		
		if (Instance == null) {
			Instance = this;
		}

		WinAmount = transform.Find ("Content/Image/Winning Amount/Win Amount").gameObject;
		BetAmount = transform.Find ("Content/Image/BetAmount/BetAmount").gameObject;
		Previous = transform.Find ("Content/Image/BetAmount/Previous").gameObject;
		Next = transform.Find ("Content/Image/BetAmount/Next").gameObject;
		Previous.GetComponent<Button> ().onClick.AddListener (() => { PreviousValue(); });
		Next.GetComponent<Button> ().onClick.AddListener (() => { NextValue(); });
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void PreviousValue () {
		SoundsManager.instance.PlayUIButtonClickSound (); 
		// At the first entry the index stays at 0 and the same values are written again, so the
		// bet never drops below 1000.
		if (CurrentIndex == 0) {
			CurrentIndex = 0;
			BetAmount.GetComponent<Text> ().text = AbbrevationUtility.AbbreviateNumber (BetAmountValue[CurrentIndex]);
			WinAmount.GetComponent<Text> ().text = AbbrevationUtility.AbbreviateNumber (BetAmountValue[CurrentIndex] * 2);
			BetValue = BetAmountValue [CurrentIndex];
		} else {
			CurrentIndex--;
			BetAmount.GetComponent<Text> ().text = AbbrevationUtility.AbbreviateNumber (BetAmountValue[CurrentIndex]);
			WinAmount.GetComponent<Text> ().text = AbbrevationUtility.AbbreviateNumber (BetAmountValue[CurrentIndex] * 2);
			BetValue = BetAmountValue [CurrentIndex];
		}
	}


	void NextValue () {
		SoundsManager.instance.PlayUIButtonClickSound (); 
		// At the last entry the index is held, which caps the bet at 10000000, shown as "10M" with
		// a win of "20M".
		if (CurrentIndex == BetAmountValue.Count-1) {
			CurrentIndex = BetAmountValue.Count - 1;
			BetAmount.GetComponent<Text> ().text = AbbrevationUtility.AbbreviateNumber (BetAmountValue[CurrentIndex]);
			WinAmount.GetComponent<Text> ().text = AbbrevationUtility.AbbreviateNumber (BetAmountValue[CurrentIndex] * 2);
			BetValue = BetAmountValue [CurrentIndex];
		} else {
			CurrentIndex++;
			BetAmount.GetComponent<Text> ().text = AbbrevationUtility.AbbreviateNumber (BetAmountValue[CurrentIndex]);
			WinAmount.GetComponent<Text> ().text = AbbrevationUtility.AbbreviateNumber (BetAmountValue[CurrentIndex] * 2);
			BetValue = BetAmountValue [CurrentIndex];
		}
	}
}
