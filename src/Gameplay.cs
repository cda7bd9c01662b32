/*
 * Runs a snakes-and-ladders match on a UI board, for two players (one may be driven by the
 * computer) or for three or four players. InitBoard picks one of four boards and gives the first
 * turn to player one. After that, each dice button calls a Generate method, which rolls 1..6,
 * animates the dice and starts a movement coroutine. The coroutine steps the pin through the
 * waypoints, checks for a snake head or ladder tail, passes the turn, and shrinks or restores pins
 * that share a square. Turn flags, positions and IsMoving are shared by all of these calls and
 * must stay in step. Reaching waypoint FinishPoint-1 with an exact roll records the finishing
 * order in ScoreManager and opens the winning screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using GreedyGame.Runtime;

public class Gameplay : MonoBehaviour {

	/// <summary>
	/// Set once in Awake to the first instance. Other code reaches the board through this field.
	/// </summary>
	public static Gameplay instace;
	/// <summary>
	/// Frames shown in order while a die rolls, one list per dice slot (slot 0 uses list 1, and so
	/// on).
	/// </summary>
	public List<Sprite> diceAnimSprites1, diceAnimSprites2, diceAnimSprites3, diceAnimSprites4;

	/// <summary>
	/// Dice images for the two-player layout: index 0 is player one and index 1 is player two.
	/// </summary>
	public List<Image> dice;
	/// <summary>
	/// Dice images for the three- and four-player layout, indexed 0..3 by player.
	/// </summary>
	public List<Image> FourPlayerDice;

	/// <summary>
	/// Final dice faces for slot 1, indexed by roll minus one, so a roll of 6 reads element 5. Each
	/// list needs six entries.
	/// </summary>
	public List<Sprite> diceSprite1;
	public List<Sprite> diceSprite2;
	public List<Sprite> diceSprite3;
	public List<Sprite> diceSprite4;


	/// <summary>
	/// Board artwork, one sprite per layout that InitBoard can choose.
	/// </summary>
	public Sprite Board1;
	public Sprite Board2;
	public Sprite Board3;
	public Sprite Board4;

	public Image Board;

	/// <summary>
	/// The two-player pins, the snake and ladder containers for the chosen board, and the
	/// player-two dice button that is clicked by code in computer mode.
	/// </summary>
	GameObject TwoPlayerPin1, TwoPlayerPin2;
	GameObject SnakePanel;
	GameObject LadderPanel;
	GameObject GameComplete;
	GameObject ComputerButton;

	GameObject Motivation;

	GameObject Insufficient;



	/// <summary>
	/// Number of waypoints a pin can use. A move must end strictly below this value, and a move
	/// that ends on FinishPoint-1 finishes the race.
	/// </summary>
	[SerializeField]
	int FinishPoint = 81;

	/// <summary>
	/// Two-player turn flags: exactly one of them is true while a game runs. IsMoving blocks new
	/// rolls until the current turn has finished. IsComplete stops all two-player rolls once
	/// someone has finished.
	/// </summary>
	bool Player1, Player2;
	bool IsMoving;
	bool IsComplete;
	/// <summary>
	/// Set when a multi-player move lands on a snake or ladder, so that the sizing of shared pins
	/// waits for the slide to end.
	/// </summary>
	bool IsPositionCheck;
	public bool Computer;
	/// <summary>
	/// True while both two-player pins share a square and are drawn small and offset. The next move
	/// must undo that offset first.
	/// </summary>
	bool ScaleDown = true;

	/// <summary>
	/// Two-player state: the latest roll, the waypoint index the pin moves from, and the current
	/// waypoint index, all per player. LastStatus holds the start index of whichever pin is moving
	/// now.
	/// </summary>
	int Player1Count, Player2Count;
	int Player1LastStatus, Player2LastStatus, LastStatus;
	/// <summary>
	/// Stays 0 until the first two-player move, which spreads the two pins apart.
	/// </summary>
	int FirstTime;
	int Player1Position;
	int Player2Position;

	/// <summary>
	/// The four pins of the multi-player layout, looked up in InitBoard.
	/// </summary>
	GameObject Pin1, Pin2, Pin3, Pin4;

	public bool FourPlayer;

	/// <summary>
	/// Winner flags mark players who have finished. MultiPlayer flags mark whose turn it is, and
	/// exactly one is meant to be true. The count, last-status and position fields match the
	/// two-player ones, one set per player.
	/// </summary>
	bool Winner1, Winner2, Winner3, Winner4;
	bool MultiPlayer1, MultiPlayer2, MultiPlayer3, MultiPlayer4;
	int MultiPlayer1Count, MultiPlayer2Count, MultiPlayer3Count, MultiPlayer4Count;
	int MultiPlayer1LastStatus, MultiPlayer2LastStatus, MultiPlayer3LastStatus, MultiPlayer4LastStatus;
	int MultiPlayerLastStatus;
	int Multi1Position, Multi2Position, Multi3Position, Multi4Position;
	/// <summary>
	/// One-based number of the player whose turn TurnManagement has just ended.
	/// IsToScaleDownMultiPlayer uses it to find the square the mover landed on.
	/// </summary>
	int prevTurn;
	public bool ThreePlayer;
	/// <summary>
	/// Number of players who have finished. The game ends at 2 in three-player mode and at 3 in
	/// four-player mode.
	/// </summary>
	int WinnerCount;


	/// <summary>
	/// One-based numbers of every player on the mover's square. IsToScaleDownMultiPlayer fills it
	/// and ScaleManagment reads it.
	/// </summary>
	List<int> Player;

	void Awake()
	{
		// The first instance to wake is kept. Later instances do not replace it.
		if (instace == null) {
			instace = this;
		}
	}

    // Use this for initialization
    void Start () {
       
      
	}

	/// <summary>
	/// Looks up the pins and dice button by path under this transform. It then picks a board and
	/// resets the turn to player one in both the two-player and the multi-player flags. Call it
	/// before any roll, because every movement method reads the fields it sets.
	/// </summary>
	public void InitBoard()
	{
		
		// transform.Find returns null for a missing path, so reading .gameObject throws if the
		// hierarchy differs from these names.
		ComputerButton = transform.Find ("TwoPlayer/Dices/Player2/Dice2").gameObject;
		TwoPlayerPin1 = transform.Find ("TwoPlayer/MovableObjects/Pin1").gameObject;
		TwoPlayerPin2 = transform.Find ("TwoPlayer/MovableObjects/Pin2").gameObject;
		Pin1 = transform.Find ("FourPlayer/MovableObjects/Pin1").gameObject;
		Pin2 = transform.Find ("FourPlayer/MovableObjects/Pin2").gameObject;
		Pin3 = transform.Find ("FourPlayer/MovableObjects/Pin3").gameObject;
		Pin4 = transform.Find ("FourPlayer/MovableObjects/Pin4").gameObject;


		// The int overload of Random.Range excludes the upper bound, so BoardNumber is 1..4, one
		// value per board.
		int BoardNumber = UnityEngine.Random.Range (1, 5);

		// The four branches differ only in the board number N. Each one calls GameProcess PatternN
		// and finds the SnakeParentN(Clone) and LadderParentN(Clone) children, which must be
		// direct children of this transform when this runs.
		if (BoardNumber == 1) {
			instace.Board.sprite=Board1;
			GameProcess.instace.Pattern1 ();
			SnakePanel = transform.Find ("SnakeParent1(Clone)").gameObject;
			LadderPanel = transform.Find ("LadderParent1(Clone)").gameObject;

			HelpIndicator.instace.ShowHelp("Player1");
			Player1 = true;
			MultiPlayer1 = true;

		}else if (BoardNumber == 2) {
			instace.Board.sprite=Board2;
			GameProcess.instace.Pattern2 ();
			SnakePanel = transform.Find ("SnakeParent2(Clone)").gameObject;
			LadderPanel = transform.Find ("LadderParent2(Clone)").gameObject;

			HelpIndicator.instace.ShowHelp("Player1");
			Player1 = true;
			MultiPlayer1 = true;

		}else if (BoardNumber == 3) {
			instace.Board.sprite=Board3;
			GameProcess.instace.Pattern3 ();
			SnakePanel = transform.Find ("SnakeParent3(Clone)").gameObject;
			LadderPanel = transform.Find ("LadderParent3(Clone)").gameObject;

			HelpIndicator.instace.ShowHelp("Player1");
			Player1 = true;
			MultiPlayer1 = true;

		}else if (BoardNumber == 4) {
			instace.Board.sprite=Board4;
			GameProcess.instace.Pattern4 ();
			SnakePanel = transform.Find ("SnakeParent4(Clone)").gameObject;
			LadderPanel = transform.Find ("LadderParent4(Clone)").gameObject;

			HelpIndicator.instace.ShowHelp("Player1");
			Player1 = true;
			MultiPlayer1 = true;

		}



	
	}


	/// <summary>
	/// Player one's dice button. It does nothing while a move is running, after the game is
	/// complete, or on player two's turn.
	/// </summary>
	public void GenerateRandomDiceCount()
	{
		if (Player1 && !IsMoving && !IsComplete) {
			IsMoving = true;

			// The int overload of Random.Range excludes the upper bound, so the roll is 1..6.
			Player1Count = UnityEngine.Random.Range (1, 7);
			StartCoroutine (PlayDiceAnim (0, Player1Count));


			// Both coroutines start in the same frame. The movement coroutine waits one second,
			// which lets the dice animation play first.
			StartCoroutine (StartMovementOfPlayer1 ());

		}
	}

	/// <summary>
	/// Applies player one's roll. A roll that would reach or pass FinishPoint is refused and the
	/// turn passes.
	/// </summary>
	IEnumerator StartMovementOfPlayer1()
	{
		yield return new WaitForSeconds (1);



		// Worked example with FinishPoint 81: from 75, a roll of 5 gives 80, which is less than 81
		// and counts as the finishing move because 75+1+5 = 81. From 77, a roll of 4 gives 81,
		// which is not less than 81, so the roll is refused.
		if (Player1Position + Player1Count < FinishPoint) {
			Player1LastStatus = Player1Position;
			Player1Position += Player1Count;

			// LastStatus+1+count equals FinishPoint exactly when the new position is
			// FinishPoint-1, the last waypoint.
			if (Player1LastStatus + 1 + Player1Count == FinishPoint) {
				StartCoroutine (MovePinOneByOne (Player1Count, true));
			} else {
				IsComplete = false;
				StartCoroutine (MovePinOneByOne (Player1Count));
			}
		}
		else {
			
			// On a refused roll the turn goes straight to player two, with no pin movement.
			// CreateInsufficient runs before the Player2 hint is shown.
			CreateInsufficient ();
			HelpIndicator.instace.ShowHelp("Player2");
			Player1 = false;
			Player2 = true;
			IsMoving = false;
			// In computer mode the computer's turn starts by clicking player two's dice button
			// from code.
			if (Computer&&!IsComplete) {
				ComputerButton.GetComponent<Button> ().onClick.Invoke ();
			}
		}
	}



	/// <summary>
	/// Player two's dice button, with the same guards as player one's. It is also the button
	/// clicked from code in computer mode.
	/// </summary>
	public void GenerateOtherPlayerCount()
	{
		if (Player2 && !IsMoving && !IsComplete) {
			IsMoving = true;
			Player2Count = UnityEngine.Random.Range (1, 7);

			StartCoroutine (PlayDiceAnim (1, Player2Count));

			StartCoroutine (StartMovementOfPlayer2 ());
		}

	}

	/// <summary>
	/// Mirror of StartMovementOfPlayer2's counterpart for player one. A refused roll hands the turn
	/// back to player one and does not click the computer button.
	/// </summary>
	IEnumerator StartMovementOfPlayer2()
	{
		yield return new WaitForSeconds (1);

		if (Player2Position + Player2Count < FinishPoint) {
			Player2LastStatus = Player2Position;
			Player2Position += Player2Count;
			
			if (Player2LastStatus + 1 + Player2Count == FinishPoint) {
				StartCoroutine (MovePinOneByOne (Player2Count, true));
			} else {
				IsComplete = false;
				StartCoroutine (MovePinOneByOne (Player2Count));
			}
		}
		else {
			CreateInsufficient ();
			HelpIndicator.instace.ShowHelp("Player1");
			Player1 = true;
			Player2 = false;
			IsMoving = false;

		}

	}

	/// <summary>
	/// Shows the hint for whichever multi-player flag is set first, from player one to player four.
	/// </summary>
	void CreateInsufficient()
	{
		if (MultiPlayer1) {
			HelpIndicator.instace.ShowHelp("Player1");
		}else if (MultiPlayer2) {
			HelpIndicator.instace.ShowHelp("Player2");
		}else if (MultiPlayer3) {
			HelpIndicator.instace.ShowHelp("Player3");
		}else if (MultiPlayer4) {
			HelpIndicator.instace.ShowHelp("Player4");
		}
	}



	/// <summary>
	/// Walks the current pin one waypoint at a time, then runs the snake and ladder check, which
	/// finishes the turn. Flag marks the finishing move.
	/// </summary>
	IEnumerator MovePinOneByOne(int count,bool Flag = false)
	{
		
		GameObject Pin = null;
		// If the pins were sharing a square, the small offset layout is undone before the move. On
		// the very first move the pins are pushed apart instead: pin one 15 to the left, pin two
		// 15 to the right.
		if (ScaleDown) {
			if (FirstTime == 0) {
				FirstTime = 1;
				LeanTween.move (TwoPlayerPin1.GetComponent<RectTransform> (), TwoPlayerPin1.GetComponent<RectTransform> ().localPosition+new Vector3(-15,0,0),0f).setEase(LeanTweenType.easeInOutSine);
				LeanTween.scale (TwoPlayerPin1.GetComponent<RectTransform> (),new Vector3(1,1,1),0f).setEase(LeanTweenType.easeInOutSine);
				yield return new WaitForSeconds (0);
				LeanTween.move (TwoPlayerPin2.GetComponent<RectTransform> (), TwoPlayerPin2.GetComponent<RectTransform> ().localPosition+new Vector3(15,0,0),0f).setEase(LeanTweenType.easeInOutSine);
				LeanTween.scale (TwoPlayerPin2.GetComponent<RectTransform> (),new Vector3(1,1,1),0f).setEase(LeanTweenType.easeInOutSine);

			}else{
				// Reverses the -15 and +15 offsets that CheckForScaleUpdate applies to the two
				// pins, and brings them back to full size.
				LeanTween.move (TwoPlayerPin1.GetComponent<RectTransform> (), TwoPlayerPin1.GetComponent<RectTransform> ().localPosition+new Vector3(15,0,0),0f).setEase(LeanTweenType.easeInOutSine);
				LeanTween.scale (TwoPlayerPin1.GetComponent<RectTransform> (),new Vector3(1,1,1),0f).setEase(LeanTweenType.easeInOutSine);
				LeanTween.move (TwoPlayerPin2.GetComponent<RectTransform> (), TwoPlayerPin2.GetComponent<RectTransform> ().localPosition+new Vector3(-15,0,0),0f).setEase(LeanTweenType.easeInOutSine);
				LeanTween.scale (TwoPlayerPin2.GetComponent<RectTransform> (),new Vector3(1,1,1),0f).setEase(LeanTweenType.easeInOutSine);

			}
		}
	
		// The turn flags choose the pin. Neither flag being set leaves Pin null, and the scale
		// call below then fails.
		if (Player1) {
			Pin = TwoPlayerPin1;
			LastStatus = Player1LastStatus;
		}else if (Player2) {
			Pin = TwoPlayerPin2;
			LastStatus = Player2LastStatus;
		}
		// The moving pin is drawn at 1.2 scale while it travels.
		LeanTween.scale (Pin.GetComponent<RectTransform> (),new Vector3(1.2f,1.2f,1.2f),0f).setEase(LeanTweenType.easeInOutSine);
	
		// Visits LastStatus+1 through LastStatus+count, for example 10 to 13 for a roll of 4 from
		// 9. Each step is a 0.25 s tween followed by a wait of the same length.
		for (int i = LastStatus + 1; i <= LastStatus + count; i++) {
		
			if (i < FinishPoint) {
					LeanTween.move (Pin.GetComponent<RectTransform> (), GameBoardPoints.instace.waypoints [i], 0.25f).setEase (LeanTweenType.easeInOutSine);
					yield return new WaitForSeconds (0.25f);

					// The step sound plays after every step except the last one.
					if (i < LastStatus + count) {
						SoundsManager.instance.PlayPlayerStepSound ();
					}
			}
		}
		if (Flag) {
			SoundsManager.instance.ReachDestinationSound ();
					yield return new WaitForSeconds (0.3f);
			// Once IsComplete is set, no further two-player roll is accepted and the computer
			// button is no longer clicked.
			IsComplete = true;
			Destroy (SnakePanel);
			Destroy (LadderPanel);
			// Records the finishing order: the name on the pin that is further along comes first.
			// After this move that is the mover, who sits on FinishPoint-1.
			if (Player1Position > Player2Position) {
				ScoreManager.instace.PlayerNameArray.Add (MainScreen.instace.TwoPlayer.transform.Find ("Dices/Player1/Player1").gameObject.GetComponent<Text> ().text);
				ScoreManager.instace.PlayerNameArray.Add (MainScreen.instace.TwoPlayer.transform.Find ("Dices/Player2/Player2").gameObject.GetComponent<Text> ().text);
			} else {
				ScoreManager.instace.PlayerNameArray.Add (MainScreen.instace.TwoPlayer.transform.Find ("Dices/Player2/Player2").gameObject.GetComponent<Text> ().text);
				ScoreManager.instace.PlayerNameArray.Add (MainScreen.instace.TwoPlayer.transform.Find ("Dices/Player1/Player1").gameObject.GetComponent<Text> ().text);


			}

			DeclareWinner ();
		}
	
		// Runs the snake and ladder check as a nested coroutine. That check, or the slide it
		// starts, ends the turn.
		yield return CheckSnakeHeadAndTailFound (LastStatus + count,Pin);



	}


	/// <summary>
	/// Ends a two-player turn. It lays out pins that share a square, clears IsMoving, hands the
	/// turn over and, in computer mode, clicks the computer's dice. NewValue is the waypoint a
	/// snake or ladder slide ended on, and 0 after a plain move.
	/// </summary>
	void CheckForScaleUpdate(int NewValue = 0)
	{
		// The pins share a square only when the two positions are equal.
		ScaleDown = IsToScaleDown ();
		if (ScaleDown) {
			// After a slide, the pins are placed at the destination waypoint, each 15 to one side,
			// and drawn at 0.8 scale. With Player2 set, only pin two is placed from the waypoint,
			// and pin one shifts from where it stands.
			if (NewValue != 0) {
				if (Player1) {
					LeanTween.move (TwoPlayerPin1.GetComponent<RectTransform> (), GameBoardPoints.instace.waypoints [NewValue]+new Vector3(-15,0,0), 0.25f).setEase (LeanTweenType.easeInOutSine);
					LeanTween.scale (TwoPlayerPin1.GetComponent<RectTransform> (),new Vector3(0.8f,0.8f,0.8f),0).setEase(LeanTweenType.easeInOutSine);
					LeanTween.move (TwoPlayerPin2.GetComponent<RectTransform> (), GameBoardPoints.instace.waypoints [NewValue]+new Vector3(15,0,0), 0.25f).setEase (LeanTweenType.easeInOutSine);
					LeanTween.scale (TwoPlayerPin2.GetComponent<RectTransform> (),new Vector3(0.8f,0.8f,0.8f),0).setEase(LeanTweenType.easeInOutSine);

				}else if (Player2) {
					LeanTween.move (TwoPlayerPin1.GetComponent<RectTransform> (), TwoPlayerPin1.GetComponent<RectTransform> ().localPosition+new Vector3(-15,0,0), 0.25f).setEase (LeanTweenType.easeInOutSine);
					LeanTween.scale (TwoPlayerPin1.GetComponent<RectTransform> (),new Vector3(0.8f,0.8f,0.8f),0f).setEase(LeanTweenType.easeInOutSine);
					LeanTween.move (TwoPlayerPin2.GetComponent<RectTransform> (), GameBoardPoints.instace.waypoints [NewValue]+new Vector3(15,0,0), 0.25f).setEase (LeanTweenType.easeInOutSine);
					LeanTween.scale (TwoPlayerPin2.GetComponent<RectTransform> (),new Vector3(0.8f,0.8f,0.8f),0).setEase(LeanTweenType.easeInOutSine);

				}
			} else {
				// After a plain move onto the other pin, each pin shifts from where it stands: pin
				// one 15 to the left and pin two 15 to the right, both at 0.8 scale.
				LeanTween.move (TwoPlayerPin1.GetComponent<RectTransform> (), TwoPlayerPin1.GetComponent<RectTransform> ().localPosition+new Vector3(-15,0,0), 0.25f).setEase (LeanTweenType.easeInOutSine);
				LeanTween.scale (TwoPlayerPin1.GetComponent<RectTransform> (),new Vector3(0.8f,0.8f,0.8f),0).setEase(LeanTweenType.easeInOutSine);
				LeanTween.move (TwoPlayerPin2.GetComponent<RectTransform> (), TwoPlayerPin2.GetComponent<RectTransform> ().localPosition+new Vector3(15,0,0), 0.25f).setEase (LeanTweenType.easeInOutSine);
				LeanTween.scale (TwoPlayerPin2.GetComponent<RectTransform> (),new Vector3(0.8f,0.8f,0.8f),0).setEase(LeanTweenType.easeInOutSine);
			}

		}else{
			// The pins are apart, so both go back to normal size. This also clears the 1.2 scale
			// of the pin that moved.
			LeanTween.scale (TwoPlayerPin1.GetComponent<RectTransform> (), new Vector3 (1f, 1f, 1f), 0).setEase(LeanTweenType.easeInOutSine);
			LeanTween.scale (TwoPlayerPin2.GetComponent<RectTransform> (), new Vector3 (1f, 1f, 1f), 0).setEase(LeanTweenType.easeInOutSine);
		}

		// The turn passes only here. Until then IsMoving keeps both dice buttons blocked,
		// including during a snake or ladder slide.
		IsMoving = false;
		if (Player1) {
			HelpIndicator.instace.ShowHelp("Player2");
			Player1 = false;
			Player2 = true;
		} else if (Player2) {
			HelpIndicator.instace.ShowHelp("Player1");
			Player1 = true;
			Player2 = false;
		}

		SoundsManager.instance.VibrateDevice ();

		// Chains the computer's roll. Because the computer's own turn ends here with Player1 set,
		// this check does not fire again for it.
		if (Computer&&!IsComplete) {
			ComputerButton.GetComponent<Button>().onClick.Invoke();
		}



	}

	/// <summary>
	/// After half a second, raises the pin that is not on turn by 5 units.
	/// </summary>
	IEnumerator HaveChangeY()
	{
		yield return new WaitForSeconds (0.5f);
		if (Player1) {
			TwoPlayerPin2.GetComponent<RectTransform> ().anchoredPosition3D += new Vector3 (0, 5, 0);
		} else if (Player2) {
			TwoPlayerPin1.GetComponent<RectTransform> ().anchoredPosition3D += new Vector3 (0, 5, 0);
		}
	}

	bool IsToScaleDown()
	{
		if (Player1Position == Player2Position) {
			return true;
		}
		return false;

	}
	/// <summary>
	/// Checks the square a two-player move ended on. A snake head is checked before a ladder tail,
	/// so a square listed in both takes the snake.
	/// </summary>
	IEnumerator CheckSnakeHeadAndTailFound(int LastPos, GameObject Pin)
	{
		
		// SnakeHead, SnakeTail and SnakeName are read as parallel lists, so one index names the
		// same snake in each. The same holds for the three ladder lists.
		bool IsSnakeHead = GameProcess.instace.SnakeHead.Contains(LastPos);

		bool IsLadderTail = GameProcess.instace.LadderTail.Contains(LastPos);
		// The position is updated at once, while the slide starts as a separate coroutine and
		// calls CheckForScaleUpdate when it ends.
		if (IsSnakeHead) {
			InputController.instace.DisableInput (1);

			int Temp = GameProcess.instace.SnakeHead.IndexOf (LastPos);

		

			SetAnimationOfSnake (Temp,Pin);
			// IndexOf returns the first waypoint equal to the tail's point. When waypoints are
			// distinct, that is simply SnakeTail[Temp].
			int TempPos = GameBoardPoints.instace.waypoints.IndexOf (GameBoardPoints.instace.waypoints [GameProcess.instace.SnakeTail [Temp]]);

			if (Player1) {
				Player1Position = TempPos;
			}else if (Player2) {
				Player2Position = TempPos;
			}

		} else if (IsLadderTail) {
			InputController.instace.DisableInput (1);
			int Temp = GameProcess.instace.LadderTail.IndexOf (LastPos);
			SetAnimationOfLadder (Temp,Pin);
			int TempPos = GameBoardPoints.instace.waypoints.IndexOf (GameBoardPoints.instace.waypoints [GameProcess.instace.LadderHead [Temp]]);
			if (Player1) {
				Player1Position = TempPos;
			}else if (Player2) {
				Player2Position = TempPos;
			}
		} else {
			
			// No snake or ladder here, so the turn ends right away.
			CheckForScaleUpdate ();
		}
		yield return null;
	}

	/// <summary>
	/// Random.Range(1, 4) gives 1..3, which picks one of three words for the ladder or snake case.
	/// Motivation must already exist (see CreateMotivation). Any other name leaves the text as it
	/// is.
	/// </summary>
	void SetRandomText(string Name)
	{
		int Random = UnityEngine.Random.Range (1, 4);
		if (Name == "Ladder") {
			if (Random == 1) {
				Motivation.transform.Find ("Text").GetComponent<Text> ().text = "BRAVO";
			} else if (Random == 2) {
				Motivation.transform.Find ("Text").GetComponent<Text> ().text = "AMAGING";
			} else {
				Motivation.transform.Find ("Text").GetComponent<Text> ().text = "NICE";
			}
			
		} else if (Name == "Snake") {
			
			if (Random == 1) {
				Motivation.transform.Find ("Text").GetComponent<Text> ().text = "OOPS...";
			} else if (Random == 2) {
				Motivation.transform.Find ("Text").GetComponent<Text> ().text = "SORRY";
			} else {
				Motivation.transform.Find ("Text").GetComponent<Text> ().text = "HA..HA...";
			}
			
		}
	}


	/// <summary>
	/// Creates the Motivation prefab from Resources at the anchor origin and full scale. It is not
	/// given a parent here.
	/// </summary>
	void CreateMotivation()
	{
		Motivation = Instantiate (Resources.Load ("GameComplete/Motivation")as GameObject);
		Motivation.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (0,0,0);
		Motivation.GetComponent<RectTransform> ().localScale = new Vector3 (1f, 1f, 1f);
	}

	/// <summary>
	/// Ladder-only form of CheckSnakeHeadAndTailFound.
	/// </summary>
	IEnumerator CheckLadderTailFound(int LastPos,GameObject Pin)
	{

		bool IsPresent = GameProcess.instace.LadderTail.Contains(LastPos);
		if (IsPresent) {
			InputController.instace.DisableInput (1);
			int Temp = GameProcess.instace.LadderTail.IndexOf (LastPos);
			SetAnimationOfLadder (Temp,Pin);
			int TempPos = GameBoardPoints.instace.waypoints.IndexOf (GameBoardPoints.instace.waypoints [GameProcess.instace.LadderHead [Temp]]);
			if (Player1) {
				Player1Position = TempPos;
			}else if (Player2) {
				Player2Position = TempPos;
			}
		} else {
			CheckForScaleUpdate ();
		}
		yield return null;
	}

	/// <summary>
	/// Maps the snake's name to its path child under SnakePanel. A name outside Snake1..Snake13
	/// starts no slide, so the after-slide handler never runs for that move.
	/// </summary>
	void SetAnimationOfSnake(int SnakeIndex, GameObject Pin)
	{
		if (GameProcess.instace.SnakeName [SnakeIndex] == "Snake1") {
			ReturnAnimationOfSnake ("Snake1", SnakeIndex,Pin);
		} else if (GameProcess.instace.SnakeName [SnakeIndex] == "Snake2") {
			ReturnAnimationOfSnake ("Snake2", SnakeIndex,Pin);
		}else if (GameProcess.instace.SnakeName [SnakeIndex] == "Snake3") {
			ReturnAnimationOfSnake ("Snake3", SnakeIndex,Pin);
		} else if (GameProcess.instace.SnakeName [SnakeIndex] == "Snake4") {
			ReturnAnimationOfSnake ("Snake4", SnakeIndex,Pin);
		} else if (GameProcess.instace.SnakeName [SnakeIndex] == "Snake5") {
			ReturnAnimationOfSnake ("Snake5", SnakeIndex,Pin);
		} else if (GameProcess.instace.SnakeName [SnakeIndex] == "Snake6") {
			ReturnAnimationOfSnake ("Snake6", SnakeIndex,Pin);
		} else if (GameProcess.instace.SnakeName [SnakeIndex] == "Snake7") {
			ReturnAnimationOfSnake ("Snake7", SnakeIndex,Pin);
		} else if (GameProcess.instace.SnakeName [SnakeIndex] == "Snake8") {
			ReturnAnimationOfSnake ("Snake8", SnakeIndex,Pin);
		} else if (GameProcess.instace.SnakeName [SnakeIndex] == "Snake9") {
			ReturnAnimationOfSnake ("Snake9", SnakeIndex,Pin);
		} else if (GameProcess.instace.SnakeName [SnakeIndex] == "Snake10") {
			ReturnAnimationOfSnake ("Snake10", SnakeIndex,Pin);
		} else if (GameProcess.instace.SnakeName [SnakeIndex] == "Snake11") {
			ReturnAnimationOfSnake ("Snake11", SnakeIndex,Pin);
		} else if (GameProcess.instace.SnakeName [SnakeIndex] == "Snake12") {
			ReturnAnimationOfSnake ("Snake12", SnakeIndex,Pin);
		} else if (GameProcess.instace.SnakeName [SnakeIndex] == "Snake13") {
			ReturnAnimationOfSnake ("Snake13", SnakeIndex,Pin);
		}
	}

	/// <summary>
	/// Runs when a snake slide ends. It snaps the pin to the tail waypoint, then either ends the
	/// two-player turn or re-lays out shared pins in multi-player mode, where the turn has already
	/// passed.
	/// </summary>
	void SetPositionOfPinAfterSnake(Hashtable Values)
	{
		GameObject Pin = (GameObject)Values ["value2"];
		int Temp = (int)Values ["value1"];

		Pin.GetComponent<RectTransform> ().anchoredPosition3D = GameBoardPoints.instace.waypoints [GameProcess.instace.SnakeTail [Temp]];
		if (!FourPlayer) {
			if (ThreePlayer) {
				CheckScaleForMultiPlayer ();
			} else {
				CheckForScaleUpdate(GameProcess.instace.SnakeTail [Temp]);
			}
		}else{
			CheckScaleForMultiPlayer ();
		}
		   
	}

	/// <summary>
	/// Packs the snake index and token into a Hashtable, which is handed through the slide
	/// coroutine to SetPositionOfPinAfterSnake.
	/// </summary>
	void ReturnAnimationOfSnake(string Name,int SnakeIndex, GameObject Pin)
	{
		// Hashtable keys: value1 is the snake index and value2 is the pin.
		SoundsManager.instance.PlayKillSound ();
		Hashtable Value = new Hashtable();
		Value.Add ("value1", SnakeIndex);
		Value.Add ("value2", Pin);
			
		// The child named after the snake must carry a SnakePath component whose Path lists the
		// points to slide through.
		List<Vector3> Temp = SnakePanel.transform.Find(Name).GetComponent<SnakePath>().Path;
		StartCoroutine (DoAnimationSnake (Temp,Pin,Value));

	}
		
	/// <summary>
	/// Slides through each path point in 0.2 s linear tweens, so a 5-point path takes about 1 s.
	/// The final snap to the tail happens afterwards.
	/// </summary>
	IEnumerator DoAnimationSnake(List<Vector3> Temp, GameObject Pin,Hashtable Value)
	{
		for (int i = 0; i < Temp.Count; i++) {
			LeanTween.move (Pin.GetComponent<RectTransform> (), Temp [i], 0.2f).setEaseLinear ();
			yield return new WaitForSeconds (0.2f);
		}
			
		SetPositionOfPinAfterSnake (Value);
	}

	/// <summary>
	/// Ladder slide: 0.4 s per point with the tween's default ease, then the snap to the ladder
	/// head.
	/// </summary>
	IEnumerator DoAnimationLadder(List<Vector3> Temp, GameObject Pin,Hashtable Value)
	{
		for (int i = 0; i < Temp.Count; i++) {
			LeanTween.move (Pin.GetComponent<RectTransform> (), Temp [i],0.4f);
			yield return new WaitForSeconds (0.4f);
		}

		SetPositionOfPinAfterLadder (Value);
	}



	/// <summary>
	/// Ladder counterpart of SetAnimationOfSnake, covering Ladder1..Ladder10 under LadderPanel.
	/// </summary>
	void SetAnimationOfLadder(int LadderIndex, GameObject Pin)
	{
		if (GameProcess.instace.LadderName [LadderIndex] == "Ladder1") {
			AnimationOfLadder ("Ladder1",LadderIndex,Pin);
		} else if (GameProcess.instace.LadderName [LadderIndex] == "Ladder2") {
			AnimationOfLadder ("Ladder2",LadderIndex,Pin);
		} else if (GameProcess.instace.LadderName [LadderIndex] == "Ladder3") {
			AnimationOfLadder ("Ladder3",LadderIndex,Pin);
		} else if (GameProcess.instace.LadderName [LadderIndex] == "Ladder4") {
			AnimationOfLadder ("Ladder4",LadderIndex,Pin);
		} else if (GameProcess.instace.LadderName [LadderIndex] == "Ladder5") {
			AnimationOfLadder ("Ladder5",LadderIndex,Pin);
		} else if (GameProcess.instace.LadderName [LadderIndex] == "Ladder6") {
			AnimationOfLadder ("Ladder6",LadderIndex,Pin);
		} else if (GameProcess.instace.LadderName [LadderIndex] == "Ladder7") {
			AnimationOfLadder ("Ladder7",LadderIndex,Pin);
		} else if (GameProcess.instace.LadderName [LadderIndex] == "Ladder8") {
			AnimationOfLadder ("Ladder8",LadderIndex,Pin);
		} else if (GameProcess.instace.LadderName [LadderIndex] == "Ladder9") {
			AnimationOfLadder ("Ladder9",LadderIndex,Pin);
		} else if (GameProcess.instace.LadderName [LadderIndex] == "Ladder10") {
			AnimationOfLadder ("Ladder10",LadderIndex,Pin);
		}
	}

	void AnimationOfLadder(string Name, int LadderIndex, GameObject Pin)
	{
		List<Vector3> Path = LadderPanel.transform.Find (Name).GetComponent<SnakePath> ().Path;
		StartCoroutine (PinGoesUp (Path,LadderIndex,Pin));

	}

	/// <summary>
	/// Starts the ladder slide as its own coroutine. The 0.12 s wait afterwards does not delay the
	/// slide.
	/// </summary>
	IEnumerator PinGoesUp(List<Vector3> Path, int LadderIndex, GameObject Pin)
	{
		SoundsManager.instance.PlayCoinCollectionSound ();
		Hashtable Value = new Hashtable();
		Value.Add ("value1", LadderIndex);
		Value.Add ("value2", Pin);
		StartCoroutine (DoAnimationLadder (Path,Pin,Value));
		yield return new WaitForSeconds (0.12f);
	}

	/// <summary>
	/// Mirror of SetPositionOfPinAfterSnake, using the LadderHead entry for the stored index.
	/// </summary>
	void SetPositionOfPinAfterLadder(Hashtable Values)
	{
		GameObject Pin = (GameObject)Values ["value2"];
		int Temp = (int)Values ["value1"];

		Pin.GetComponent<RectTransform> ().anchoredPosition3D = GameBoardPoints.instace.waypoints [GameProcess.instace.LadderHead [Temp]];
		if (!FourPlayer) {
			if (ThreePlayer) {
				CheckScaleForMultiPlayer ();
			} else {
				CheckForScaleUpdate (GameProcess.instace.LadderHead [Temp]);
			}
		}else{
			CheckScaleForMultiPlayer ();
		}    
	}
		

#region FourPlayer
	/// <summary>
	/// Player one's dice in three- or four-player mode. Unlike the two-player buttons, it does not
	/// check IsComplete.
	/// </summary>
	public void GenerateMultiPlayerNo1()
	{
		if (MultiPlayer1 && !IsMoving) {
			IsMoving = true;

			MultiPlayer1Count = UnityEngine.Random.Range (1, 7);

			StartCoroutine(PlayFourPlayerDiceAnim(0,MultiPlayer1Count));

			StartCoroutine (MultiPlayer1Move ());

		}
	}

	IEnumerator MultiPlayer1Move()
	{
		yield return new WaitForSeconds (1);
		// Same finishing rule as the two-player game: the move must end below FinishPoint, and
		// ending on FinishPoint-1 passes Flag 1.
		if (Multi1Position + MultiPlayer1Count < FinishPoint) {
			MultiPlayer1LastStatus = Multi1Position;
			Multi1Position += MultiPlayer1Count;

			if (MultiPlayer1LastStatus + 1 + MultiPlayer1Count == FinishPoint) {
				StartCoroutine (FourPlayerMovePinOneByOne (MultiPlayer1Count, 1));
			} else {
				
				StartCoroutine (FourPlayerMovePinOneByOne (MultiPlayer1Count));
			}

		} else {
			// On a refused roll the turn advances first, so CreateInsufficient shows the hint for
			// the next player.
			TurnManagement ();
			CreateInsufficient ();
		}
	}



	/// <summary>
	/// Player two's multi-player dice. It follows GenerateMultiPlayerNo1 with dice slot 1 and Flag
	/// 2.
	/// </summary>
	public void GenerateMultiPlayerNo2()
	{
		if (MultiPlayer2 && !IsMoving) {
			IsMoving = true;

			MultiPlayer2Count = UnityEngine.Random.Range (1, 7);

			StartCoroutine(PlayFourPlayerDiceAnim(1,MultiPlayer2Count));

			StartCoroutine (MultiPlayer2Move ());

		}
	}

	IEnumerator MultiPlayer2Move()
	{
		yield return new WaitForSeconds (1);
		if (Multi2Position + MultiPlayer2Count < FinishPoint) {
			MultiPlayer2LastStatus = Multi2Position;
			Multi2Position += MultiPlayer2Count;

			if (MultiPlayer2LastStatus + 1 + MultiPlayer2Count == FinishPoint) {
				StartCoroutine (FourPlayerMovePinOneByOne (MultiPlayer2Count, 2));
			} else {

				StartCoroutine (FourPlayerMovePinOneByOne (MultiPlayer2Count));
			}

		} else {
			TurnManagement ();
			CreateInsufficient ();
		}

	}



	/// <summary>
	/// Player three's multi-player dice, using dice slot 2 and Flag 3.
	/// </summary>
	public void GenerateMultiPlayerNo3()
	{
		if (MultiPlayer3 && !IsMoving) {
			IsMoving = true;

			MultiPlayer3Count = UnityEngine.Random.Range (1, 7);

			StartCoroutine(PlayFourPlayerDiceAnim(2,MultiPlayer3Count));

			StartCoroutine (MultiPlayer3Move ());

		}
	}

	IEnumerator MultiPlayer3Move()
	{
		yield return new WaitForSeconds (1);
		if (Multi3Position + MultiPlayer3Count < FinishPoint) {
			MultiPlayer3LastStatus = Multi3Position;
			Multi3Position += MultiPlayer3Count;

			if (MultiPlayer3LastStatus + 1 + MultiPlayer3Count == FinishPoint) {
				StartCoroutine (FourPlayerMovePinOneByOne (MultiPlayer3Count, 3));
			} else {

				StartCoroutine (FourPlayerMovePinOneByOne (MultiPlayer3Count));
			}

		} else {
			TurnManagement ();
			CreateInsufficient ();
		}
	}

	/// <summary>
	/// Player four's multi-player dice, using dice slot 3 and Flag 4.
	/// </summary>
	public void GenerateMultiPlayerNo4()
	{
		if (MultiPlayer4 && !IsMoving) {
			IsMoving = true;

			MultiPlayer4Count = UnityEngine.Random.Range (1, 7);

			StartCoroutine(PlayFourPlayerDiceAnim(3,MultiPlayer4Count));

			StartCoroutine (MultiPlayer4Move ());

		}
	}

	IEnumerator MultiPlayer4Move()
	{
		yield return new WaitForSeconds (1);
		if (Multi4Position + MultiPlayer4Count < FinishPoint) {
			MultiPlayer4LastStatus = Multi4Position;
			Multi4Position += MultiPlayer4Count;

			if (MultiPlayer4LastStatus + 1 + MultiPlayer4Count == FinishPoint) {
				StartCoroutine (FourPlayerMovePinOneByOne (MultiPlayer4Count, 4));
			} else {

				StartCoroutine (FourPlayerMovePinOneByOne (MultiPlayer4Count));
			}

		} else {
			TurnManagement ();
			CreateInsufficient ();
		}
	}


	/// <summary>
	/// Returns 1..4 for the first set multi-player flag, or 0 when none is set.
	/// </summary>
	int FindPlayer()
	{
		if (MultiPlayer1) {
			return 1;
		} else if (MultiPlayer2) {
			return 2;
		} else if (MultiPlayer3) {
			return 3;
		} else if (MultiPlayer4) {
			return 4;
		}
		return 0;
	}

	/// <summary>
	/// Runs before a pin leaves square LastPos. If exactly one other player stays on that square,
	/// that player's pin goes back to full size and its corner offset from ScaleManagment is
	/// undone. With two or more left behind, they stay small.
	/// </summary>
	void FindOnePlayerSamePosition(int LastPos, int Skip)
	{
		// The positions are copied before the three-player reset of Multi4Position below, so the
		// copy holds the earlier value.
		List<int> TempCount = new List<int> () { Multi1Position, Multi2Position, Multi3Position, Multi4Position };
		if (ThreePlayer) {
			Multi4Position = -1;
		}

		int Counter = 0;
		// Skip is one-based. The mover's position has already been advanced by its roll, so it no
		// longer equals LastPos.
		for (int i = 0; i < TempCount.Count; i++) {
			if (i != Skip - 1 && LastPos == TempCount [i]) {
				Counter++;
			}
		}
		if (Counter == 1) {
			// FindIndex returns the first player standing on LastPos. The mover is no longer
			// there, so this is the one player who remains.
			if (TempCount.FindIndex (x => x == LastPos) + 1 == 1) {
				LeanTween.move (Pin1.GetComponent<RectTransform> (), Pin1.GetComponent<RectTransform> ().localPosition+(new Vector3(12,-15,0)),0f).setEase(LeanTweenType.easeInOutSine);
				LeanTween.scale (Pin1.GetComponent<RectTransform> (),new Vector3(1,1,1),0f).setEase(LeanTweenType.easeInOutSine);

			} else if (TempCount.FindIndex (x => x == LastPos) + 1 == 2) {
				LeanTween.move (Pin2.GetComponent<RectTransform> (), Pin2.GetComponent<RectTransform> ().localPosition+(new Vector3(-12,-15,0)),0f).setEase(LeanTweenType.easeInOutSine);
				LeanTween.scale (Pin2.GetComponent<RectTransform> (),new Vector3(1,1,1),0f).setEase(LeanTweenType.easeInOutSine);

			} else if (TempCount.FindIndex (x => x == LastPos) + 1 == 3) {
				LeanTween.move (Pin3.GetComponent<RectTransform> (), Pin3.GetComponent<RectTransform> ().localPosition+(new Vector3(12,15,0)),0f).setEase(LeanTweenType.easeInOutSine);
				LeanTween.scale (Pin3.GetComponent<RectTransform> (),new Vector3(1,1,1),0f).setEase(LeanTweenType.easeInOutSine);

			} else if (TempCount.FindIndex (x => x == LastPos) + 1 == 4) {
				LeanTween.move (Pin4.GetComponent<RectTransform> (), Pin4.GetComponent<RectTransform> ().localPosition+(new Vector3(-12,15,0)),0f).setEase(LeanTweenType.easeInOutSine);
				LeanTween.scale (Pin4.GetComponent<RectTransform> (),new Vector3(1,1,1),0f).setEase(LeanTweenType.easeInOutSine);
			}
		}
	}

	/// <summary>
	/// Passes Player through as the one-based Skip. Values outside 1..4 do nothing.
	/// </summary>
	void CheckAnotherPlayerToScaleDown(int LastPos,int Player)
	{
		if (Player == 1) {
			FindOnePlayerSamePosition (LastPos, 1);
		} else if (Player == 2) {
			FindOnePlayerSamePosition (LastPos, 2);
		} else if (Player == 3) {
			FindOnePlayerSamePosition (LastPos, 3);
		} else if (Player == 4) {
			FindOnePlayerSamePosition (LastPos, 4);
		}
	}

	/// <summary>
	/// Prepares the mover to leave its square: it frees the pin it leaves alone, then, if the mover
	/// itself was drawn small (0.8), undoes its corner offset and restores it. Unity's Vector3 ==
	/// compares approximately, so tweened scales still match.
	/// </summary>
	void SetPositionOfPlayer(int PlayerIndex)
	{
		if (PlayerIndex == 1) {
			CheckAnotherPlayerToScaleDown (MultiPlayer1LastStatus, 1);
			if (Pin1.GetComponent<RectTransform> ().localScale == new Vector3 (0.8f, 0.8f, 0.8f)) {
				LeanTween.move (Pin1.GetComponent<RectTransform> (), Pin1.GetComponent<RectTransform> ().localPosition+(new Vector3(12,-15,0)),0f).setEase(LeanTweenType.easeInOutSine);
				LeanTween.scale (Pin1.GetComponent<RectTransform> (),new Vector3(1,1,1),0f).setEase(LeanTweenType.easeInOutSine);


			}
		} else if (PlayerIndex == 2) {
			CheckAnotherPlayerToScaleDown (MultiPlayer2LastStatus, 2);
			if (Pin2.GetComponent<RectTransform> ().localScale == new Vector3 (0.8f, 0.8f, 0.8f)) {
				LeanTween.move (Pin2.GetComponent<RectTransform> (), Pin2.GetComponent<RectTransform> ().localPosition+(new Vector3(-12,-15,0)),0f).setEase(LeanTweenType.easeInOutSine);
				LeanTween.scale (Pin2.GetComponent<RectTransform> (),new Vector3(1,1,1),0f).setEase(LeanTweenType.easeInOutSine);
			}
		} else if (PlayerIndex == 3) {
			CheckAnotherPlayerToScaleDown (MultiPlayer3LastStatus, 3);
			if (Pin3.GetComponent<RectTransform> ().localScale == new Vector3 (0.8f, 0.8f, 0.8f)) {
				LeanTween.move (Pin3.GetComponent<RectTransform> (), Pin3.GetComponent<RectTransform> ().localPosition+(new Vector3(12,15,0)),0f).setEase(LeanTweenType.easeInOutSine);
				LeanTween.scale (Pin3.GetComponent<RectTransform> (),new Vector3(1,1,1),0f).setEase(LeanTweenType.easeInOutSine);
			}
		} else if (PlayerIndex == 4) {
			CheckAnotherPlayerToScaleDown (MultiPlayer4LastStatus, 4);
			if (Pin4.GetComponent<RectTransform> ().localScale == new Vector3 (0.8f, 0.8f, 0.8f)) {
				LeanTween.move (Pin4.GetComponent<RectTransform> (), Pin4.GetComponent<RectTransform> ().localPosition+(new Vector3(-12,15,0)),0f).setEase(LeanTweenType.easeInOutSine);
				LeanTween.scale (Pin4.GetComponent<RectTransform> (),new Vector3(1,1,1),0f).setEase(LeanTweenType.easeInOutSine);
			}
		}
	}

	/// <summary>
	/// Four-player version of MovePinOneByOne. Flag 1..4 names the pin that reaches the last
	/// square on this move. After it: snake and ladder checks, then the turn passes, then sizes are
	/// settled, in that order.
	/// </summary>
	IEnumerator FourPlayerMovePinOneByOne(int count, int Flag = 0)
	{

		// FindPlayer and the flag chain below read the same turn flags, so both point to the
		// player now moving.
		GameObject Pin = null;
		int PlayerIndex = FindPlayer();
		SetPositionOfPlayer(PlayerIndex);
		if (MultiPlayer1) {
			Pin = Pin1;
			MultiPlayerLastStatus = MultiPlayer1LastStatus;
		}else if (MultiPlayer2) {
			Pin = Pin2;
			MultiPlayerLastStatus = MultiPlayer2LastStatus;
		}else if (MultiPlayer3) {
			Pin = Pin3;
			MultiPlayerLastStatus = MultiPlayer3LastStatus;
		} else if (MultiPlayer4) {
			MultiPlayerLastStatus = MultiPlayer4LastStatus;
			Pin = Pin4;
		}
		// The mover grows to 1.2 over 0.1 s while it walks, and ScaleManagment later reads that
		// scale.
		LeanTween.scale (Pin.GetComponent<RectTransform> (),new Vector3(1.2f,1.2f,1.2f),0.1f).setEase(LeanTweenType.easeInOutSine);


		// Same stepping as the two-player walk: 0.25 s per waypoint, with no step sound on the
		// last one.
		for (int i = MultiPlayerLastStatus + 1; i <= MultiPlayerLastStatus + count; i++) {

			if (i < FinishPoint) {
					LeanTween.move (Pin.GetComponent<RectTransform> (), GameBoardPoints.instace.waypoints [i], 0.25f).setEase (LeanTweenType.easeInOutSine);
					yield return new WaitForSeconds (0.25f);

					if (i < MultiPlayerLastStatus + count) {
						SoundsManager.instance.PlayPlayerStepSound ();
					}
			}
		}

		if (Flag == 1) {
			SoundsManager.instance.ReachDestinationSound ();
			Winner1 = true;

			// A finisher's dice button is disabled and "Won" is appended to the name text. The
			// name is added to ScoreManager after that, so the stored name carries the suffix.
			MainScreen.instace.FourPlayer.transform.Find ("Dices/Player1/Dice1").gameObject.GetComponent<Button> ().interactable = false;
			MainScreen.instace.FourPlayer.transform.Find ("Dices/Player1/Player1").gameObject.GetComponent<Text> ().text += "Won";
			ScoreManager.instace.PlayerNameArray.Add (MainScreen.instace.FourPlayer.transform.Find ("Dices/Player1/Player1").gameObject.GetComponent<Text> ().text);

			WinnerCount += 1;

		} else if (Flag == 2) {
			SoundsManager.instance.ReachDestinationSound ();
			MainScreen.instace.FourPlayer.transform.Find ("Dices/Player2/Dice2").gameObject.GetComponent<Button> ().interactable = false;
			MainScreen.instace.FourPlayer.transform.Find ("Dices/Player2/Player2").gameObject.GetComponent<Text> ().text += "Won";
			ScoreManager.instace.PlayerNameArray.Add (MainScreen.instace.FourPlayer.transform.Find ("Dices/Player2/Player2").gameObject.GetComponent<Text> ().text);

			WinnerCount += 1;

			Winner2 = true;
		} else if (Flag == 3) {
			SoundsManager.instance.ReachDestinationSound ();
			MainScreen.instace.FourPlayer.transform.Find ("Dices/Player3/Dice3").gameObject.GetComponent<Button> ().interactable = false;
			MainScreen.instace.FourPlayer.transform.Find ("Dices/Player3/Player3").gameObject.GetComponent<Text> ().text += "Won";
			ScoreManager.instace.PlayerNameArray.Add (MainScreen.instace.FourPlayer.transform.Find ("Dices/Player3/Player3").gameObject.GetComponent<Text> ().text);

			WinnerCount += 1;

			Winner3 = true;
		} else if (Flag == 4) {
			SoundsManager.instance.ReachDestinationSound ();
			MainScreen.instace.FourPlayer.transform.Find ("Dices/Player4/Dice4").gameObject.GetComponent<Button> ().interactable = false;
			MainScreen.instace.FourPlayer.transform.Find ("Dices/Player4/Player4").gameObject.GetComponent<Text> ().text += "Won";
			ScoreManager.instace.PlayerNameArray.Add (MainScreen.instace.FourPlayer.transform.Find ("Dices/Player4/Player4").gameObject.GetComponent<Text> ().text);

			WinnerCount += 1;

			Winner4 = true;
		}

		// The game ends when every player but one has finished. The one left is added last,
		// without the suffix. The three-player check looks only at players one to three.
		if (ThreePlayer&&WinnerCount==2) {
			if (!Winner1) {
				ScoreManager.instace.PlayerNameArray.Add (MainScreen.instace.FourPlayer.transform.Find ("Dices/Player1/Player1").gameObject.GetComponent<Text> ().text);
			} else if (!Winner2) {
				ScoreManager.instace.PlayerNameArray.Add (MainScreen.instace.FourPlayer.transform.Find ("Dices/Player2/Player2").gameObject.GetComponent<Text> ().text);
			} else if (!Winner3) {
				ScoreManager.instace.PlayerNameArray.Add (MainScreen.instace.FourPlayer.transform.Find ("Dices/Player3/Player3").gameObject.GetComponent<Text> ().text);
			}
			yield return new WaitForSeconds (0.1f);
			Destroy (SnakePanel);
			Destroy (LadderPanel);
			DeclareWinner ();
		}
		else if (FourPlayer&&WinnerCount==3) {
			if (!Winner1) {
				ScoreManager.instace.PlayerNameArray.Add (MainScreen.instace.FourPlayer.transform.Find ("Dices/Player1/Player1").gameObject.GetComponent<Text> ().text);
			} else if (!Winner2) {
				ScoreManager.instace.PlayerNameArray.Add (MainScreen.instace.FourPlayer.transform.Find ("Dices/Player2/Player2").gameObject.GetComponent<Text> ().text);
			} else if (!Winner3) {
				ScoreManager.instace.PlayerNameArray.Add (MainScreen.instace.FourPlayer.transform.Find ("Dices/Player3/Player3").gameObject.GetComponent<Text> ().text);
			} else if (!Winner4) {
				ScoreManager.instace.PlayerNameArray.Add (MainScreen.instace.FourPlayer.transform.Find ("Dices/Player4/Player4").gameObject.GetComponent<Text> ().text);
			}

		
			foreach (string item in ScoreManager.instace.PlayerNameArray) {
				Debug.LogError (item);
			}

			yield return new WaitForSeconds (0.1f);
			Destroy (SnakePanel);
			Destroy (LadderPanel);
			DeclareWinner ();
		}

		// These checks must run before TurnManagement, because they use the turn flags to decide
		// whose position jumps. Both receive the same landing square.
		CheckSnakeHeadFoundInMultiPlayer (MultiPlayerLastStatus + count,Pin);
		CheckLadderTailFoundInMultiPlayer (MultiPlayerLastStatus + count,Pin);
		TurnManagement ();
		// With no snake or ladder hit, shared pins are laid out now. Otherwise the after-slide
		// handler does it. The flag is then reset for the next move.
		if (!IsPositionCheck) {
			CheckScaleForMultiPlayer ();
		}
		IsPositionCheck = false;

	}
		

	/// <summary>
	/// Moves the turn to the next player who has not finished, wrapping from the last player to the
	/// first. It records the current player in prevTurn and clears IsMoving, before any snake or
	/// ladder slide started by the caller has finished.
	/// </summary>
	void TurnManagement()
	{
		List<bool> TempMultiPlayer = new List<bool> { MultiPlayer1, MultiPlayer2, MultiPlayer3, MultiPlayer4 };
		List<bool> TempWinner = new List<bool> { Winner1, Winner2, Winner3, Winner4 };
		int TempPlayerCount = 4;
		int TempListCount = 4;
		if (ThreePlayer) {
			TempPlayerCount = 3;
			TempListCount = 3;
		}

		// prevTurn becomes the one-based number of the first set flag, which is the player whose
		// turn is ending.
		for (int j = 0; j < TempMultiPlayer.Count; j++) {
			if (TempMultiPlayer [j]) {
				prevTurn = j + 1;
				break;
			}
		}

		// Walks forward from the current flag and skips winners. Example with four players: the
		// current player is 2 and player 3 has won, so flag 3 is set and the loop continues; at
		// index 2 player 4 has not won, so player 4 gets the turn.
		for (int i = 0; i < TempListCount; i++) {
			if (TempMultiPlayer [i]) {
				// At the last slot the walk wraps to player one. In both branches i-(count-1) is 0
				// because the two counts are equal.
				if (i == TempListCount - 1) {
					if (!TempWinner [i - (TempPlayerCount - 1)]) {
						TempMultiPlayer = new List<bool> { false, false, false, false };
						TempMultiPlayer [i - (TempListCount - 1)] = true;
						break;
					} else {
						// Player one has won, so the walk restarts from index 0 with that flag
						// set. i = -1 becomes 0 at the continue.
						TempMultiPlayer [0] = true;
						i = -1;
						continue;
					}

				}

				else if (!TempWinner [i + 1]) {
					TempMultiPlayer = new List<bool> { false, false, false, false };
					TempMultiPlayer [i + 1] = true;
					break;
				} else {
					// The next player has won: that flag is set so the next iteration carries the
					// walk on from there.
					TempMultiPlayer [i + 1] = true;
					continue;
				}
			}

		}


		// Copies the result back so that exactly one turn flag is set. If no slot is set, the
		// flags keep their old values.
		if (TempMultiPlayer [0]) {
			MultiPlayer1 = true;
			MultiPlayer2 = false;
			MultiPlayer3 = false;
			MultiPlayer4 = false;
		} else if (TempMultiPlayer [1]) {
			MultiPlayer1 = false;
			MultiPlayer2 = true;
			MultiPlayer3 = false;
			MultiPlayer4 = false;
		} else if (TempMultiPlayer [2]) {
			MultiPlayer1 = false;
			MultiPlayer2 = false;
			MultiPlayer3 = true;
			MultiPlayer4 = false;
		} else if (TempMultiPlayer [3]) {
			MultiPlayer1 = false;
			MultiPlayer2 = false;
			MultiPlayer3 = false;
			MultiPlayer4 = true;
		}
		IsMoving = false;

	}

	void CheckScaleForMultiPlayer()
	{
		
		IsToScaleDownMultiPlayer ();
	}

	/// <summary>
	/// Collects every player on the square of the player who just moved (prevTurn), including that
	/// player. In three-player mode, position -1 keeps the fourth slot from matching any waypoint
	/// index. With prevTurn 0 nothing runs.
	/// </summary>
	void IsToScaleDownMultiPlayer()
	{
		if (ThreePlayer) {
			Multi4Position = -1;
		}
		List<int> TempPosition;
		TempPosition = new List<int>{Multi1Position,Multi2Position,Multi3Position,Multi4Position};
		Player = new List<int> ();
		int Counter = 0;
		if (prevTurn == 1) {
			for (int j = 0; j < TempPosition.Count; j++) {
				if (TempPosition [j] == Multi1Position) {
					Counter++;
					Player.Add (j + 1);
				}
			}
			ScaleManagment ();
		}else if (prevTurn == 2) {
			for (int j = 0; j < TempPosition.Count; j++) {
				if (TempPosition [j] == Multi2Position) {
					Counter++;
					Player.Add (j + 1);
				}
			}
			ScaleManagment ();
		} else if (prevTurn == 3) {
			for (int j = 0; j < TempPosition.Count; j++) {
				if (TempPosition [j] == Multi3Position) {
					Counter++;
					Player.Add (j + 1);
				}
			}
			ScaleManagment ();
		} else if (prevTurn == 4) {
			for (int j = 0; j < TempPosition.Count; j++) {
				if (TempPosition [j] == Multi4Position) {
					Counter++;
					Player.Add (j + 1);
				}
			}
			ScaleManagment ();
		}
	}

	/// <summary>
	/// With two or more pins on one square, each pin still at full size or 1.2 shrinks to 0.8 and
	/// moves to its own corner: pin one up-left, pin two up-right, pin three down-left, pin four
	/// down-right. Pins already at 0.8 are left as they are. A lone mover only drops from 1.2 to 1.
	/// </summary>
	void ScaleManagment()
	{
		if (Player.Count > 1) {
			for (int i = 0; i < Player.Count; i++) {
				switch (Player [i]) {
				case 1: 
					if (Pin1.GetComponent<RectTransform> ().localScale == new Vector3 (1f, 1f, 1f) || Pin1.GetComponent<RectTransform> ().localScale == new Vector3 (1.2f, 1.2f, 1.2f)) {
						LeanTween.move (Pin1.GetComponent<RectTransform> (), Pin1.GetComponent<RectTransform> ().localPosition + (new Vector3 (-12, 15, 0)), 0f).setEase (LeanTweenType.easeInOutSine);
						LeanTween.scale (Pin1.GetComponent<RectTransform> (),new Vector3(0.8f,0.8f,0.8f),0).setEase(LeanTweenType.easeInOutSine);
					}
					break;
				case 2:
					if (Pin2.GetComponent<RectTransform> ().localScale == new Vector3 (1f, 1f, 1f) || Pin2.GetComponent<RectTransform> ().localScale == new Vector3 (1.2f, 1.2f, 1.2f)) {
						LeanTween.move (Pin2.GetComponent<RectTransform> (), Pin2.GetComponent<RectTransform> ().localPosition + (new Vector3 (12, 15, 0)), 0f).setEase (LeanTweenType.easeInOutSine);
						LeanTween.scale (Pin2.GetComponent<RectTransform> (),new Vector3(0.8f,0.8f,0.8f),0).setEase(LeanTweenType.easeInOutSine);
					}
					break;
				case 3:
					if(Pin3.GetComponent<RectTransform> ().localScale == new Vector3 (1f, 1f, 1f)|| Pin3.GetComponent<RectTransform> ().localScale == new Vector3 (1.2f, 1.2f, 1.2f)) {
						LeanTween.move (Pin3.GetComponent<RectTransform> (), Pin3.GetComponent<RectTransform> ().localPosition + (new Vector3 (-12, -15, 0)), 0f).setEase (LeanTweenType.easeInOutSine);
						LeanTween.scale (Pin3.GetComponent<RectTransform> (),new Vector3(0.8f,0.8f,0.8f),0).setEase(LeanTweenType.easeInOutSine);
					}break;
				case 4:
					if(Pin4.GetComponent<RectTransform> ().localScale == new Vector3 (1f, 1f, 1f)|| Pin4.GetComponent<RectTransform> ().localScale == new Vector3 (1.2f, 1.2f, 1.2f)) {
						LeanTween.move (Pin4.GetComponent<RectTransform> (), Pin4.GetComponent<RectTransform> ().localPosition + (new Vector3 (12, -15, 0)), 0f).setEase (LeanTweenType.easeInOutSine);
						LeanTween.scale (Pin4.GetComponent<RectTransform> (),new Vector3(0.8f,0.8f,0.8f),0).setEase(LeanTweenType.easeInOutSine);
					}break;
				}
			}
		} else {
			// Only the first pin found at 1.2 is reset, checking pin one first. That pin is
			// normally the mover.
			if (Pin1.GetComponent<RectTransform> ().localScale == new Vector3 (1.2f, 1.2f, 1.2f)) {
				LeanTween.scale (Pin1.GetComponent<RectTransform> (), new Vector3 (1f, 1f, 1f), 0).setEase (LeanTweenType.easeInOutSine);
				
			} else if (Pin2.GetComponent<RectTransform> ().localScale == new Vector3 (1.2f, 1.2f, 1.2f)) {
				LeanTween.scale (Pin2.GetComponent<RectTransform> (), new Vector3 (1f, 1f, 1f), 0).setEase (LeanTweenType.easeInOutSine);
			
			}else if (Pin3.GetComponent<RectTransform> ().localScale == new Vector3 (1.2f, 1.2f, 1.2f)) {
				LeanTween.scale (Pin3.GetComponent<RectTransform> (), new Vector3 (1f, 1f, 1f), 0).setEase (LeanTweenType.easeInOutSine);

			}else if (Pin4.GetComponent<RectTransform> ().localScale == new Vector3 (1.2f, 1.2f, 1.2f)) {
				LeanTween.scale (Pin4.GetComponent<RectTransform> (), new Vector3 (1f, 1f, 1f), 0).setEase (LeanTweenType.easeInOutSine);
			}
		}
		// By this point the turn has already passed, so the hint goes to the next player.
		SoundsManager.instance.VibrateDevice ();
		if (MultiPlayer1) {
			HelpIndicator.instace.ShowHelp("Player1");
		}else if (MultiPlayer2) {
			HelpIndicator.instace.ShowHelp("Player2");
		}else if (MultiPlayer3) {
			HelpIndicator.instace.ShowHelp("Player3");
		}else if (MultiPlayer4) {
			HelpIndicator.instace.ShowHelp("Player4");
		}
	}

	/// <summary>
	/// Four-player snake check. The position jumps now, while the slide and
	/// SetPositionOfPinAfterSnake run later and settle sizes.
	/// </summary>
	void CheckSnakeHeadFoundInMultiPlayer(int LastPos,GameObject Pin)
	{

		bool IsPresent = GameProcess.instace.SnakeHead.Contains(LastPos);
		if (IsPresent) {
			InputController.instace.DisableInput (1);
			// Tells FourPlayerMovePinOneByOne to skip the immediate layout, because
			// SetPositionOfPinAfterSnake does it after the slide.
			IsPositionCheck = true;
			int Temp = GameProcess.instace.SnakeHead.IndexOf (LastPos);


			SetAnimationOfSnake (Temp,Pin);
			int TempPos = GameBoardPoints.instace.waypoints.IndexOf (GameBoardPoints.instace.waypoints [GameProcess.instace.SnakeTail [Temp]]);

			if (MultiPlayer1) {
				Multi1Position = TempPos;
			}else if (MultiPlayer2) {
				Multi2Position = TempPos;
			}else if (MultiPlayer3) {
				Multi3Position = TempPos;
			}else if (MultiPlayer4) {
				Multi4Position = TempPos;
			}

		} 

	}

	/// <summary>
	/// Ladder counterpart of CheckSnakeHeadFoundInMultiPlayer: the position jumps to the ladder
	/// head at once, and the slide and layout follow.
	/// </summary>
	void CheckLadderTailFoundInMultiPlayer(int LastPos,GameObject Pin)
	{

		bool IsPresent = GameProcess.instace.LadderTail.Contains(LastPos);
		if (IsPresent) {
			InputController.instace.DisableInput (1);
			IsPositionCheck = true;
			int Temp = GameProcess.instace.LadderTail.IndexOf (LastPos);
			SetAnimationOfLadder (Temp,Pin);
			int TempPos = GameBoardPoints.instace.waypoints.IndexOf (GameBoardPoints.instace.waypoints [GameProcess.instace.LadderHead [Temp]]);
			if (MultiPlayer1) {
				Multi1Position = TempPos;
			}else if (MultiPlayer2) {
				Multi2Position = TempPos;
			}else if (MultiPlayer3) {
				Multi3Position = TempPos;
			}else if (MultiPlayer4) {
				Multi4Position = TempPos;
			}

		} 
	}

#endregion
	/// <summary>
	/// Plays the roll frames at 0.05 s each, then shows the face for the roll, reading element
	/// roll-1 of the slot's face list. Only slots 0 and 1 exist in the two-player layout, and any
	/// other index shows nothing.
	/// </summary>
	IEnumerator PlayDiceAnim(int playerIndex, int diceIndex){
		SoundsManager.instance.PlayDiceThrowSounds ();
		if(playerIndex == 0){
			
			for (int i = 0; i < diceAnimSprites1.Count; i++) {
				dice [playerIndex].sprite = diceAnimSprites1 [i];
				yield return new WaitForSeconds (0.05f);
			}
			dice [playerIndex].sprite = diceSprite1 [diceIndex - 1];
		}else if(playerIndex == 1){
			
			for (int i = 0; i < diceAnimSprites2.Count; i++) {
				dice [playerIndex].sprite = diceAnimSprites2 [i];
				yield return new WaitForSeconds (0.05f);
			}
			dice [playerIndex].sprite = diceSprite2 [diceIndex - 1];
		}
	}
		
	/// <summary>
	/// Four-slot version of PlayDiceAnim, drawing on FourPlayerDice and the slot's own frame and
	/// face lists.
	/// </summary>
	IEnumerator PlayFourPlayerDiceAnim(int playerIndex, int diceIndex){
		SoundsManager.instance.PlayDiceThrowSounds ();
		if(playerIndex == 0){
			for (int i = 0; i < diceAnimSprites1.Count; i++) {
				FourPlayerDice [playerIndex].sprite = diceAnimSprites1 [i];
				yield return new WaitForSeconds (0.05f);
			}
			FourPlayerDice [playerIndex].sprite = diceSprite1 [diceIndex - 1];
		}else if(playerIndex == 1){
			for (int i = 0; i < diceAnimSprites2.Count; i++) {
				FourPlayerDice [playerIndex].sprite = diceAnimSprites2 [i];
				yield return new WaitForSeconds (0.05f);
			}
			FourPlayerDice [playerIndex].sprite = diceSprite2 [diceIndex - 1];
		}
		else if(playerIndex == 2){
			for (int i = 0; i < diceAnimSprites3.Count; i++) {
				FourPlayerDice [playerIndex].sprite = diceAnimSprites3 [i];
				yield return new WaitForSeconds (0.05f);
			}
			FourPlayerDice [playerIndex].sprite = diceSprite3 [diceIndex - 1];
		}else if(playerIndex == 3){
			for (int i = 0; i < diceAnimSprites4.Count; i++) {
				FourPlayerDice [playerIndex].sprite = diceAnimSprites4 [i];
				yield return new WaitForSeconds (0.05f);
			}
			FourPlayerDice [playerIndex].sprite = diceSprite4 [diceIndex - 1];
		}
	}

	/// <summary>
	/// The back button plays a click and asks MainScreen for confirmation. It does not leave the
	/// game directly.
	/// </summary>
	public void BackBtnPress()
	{
		SoundsManager.instance.PlayUIButtonClickSound ();
		MainScreen.instace.AskForConfirmation ();
	}

	GameObject WinningScreen;
	/// <summary>
	/// Creates the winning screen from Resources beside this board (under the same parent), centres
	/// it at full scale, pushes it on StackManager and wires its Home button to StackManager's
	/// CloseButton.
	/// </summary>
	void DeclareWinner()
	{
		WinningScreen = Instantiate (Resources.Load ("MainMenu/WinningScreen") as GameObject);
		WinningScreen.name = "WinningScreen";
		WinningScreen.transform.SetParent (transform.parent);
		WinningScreen.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (0,0,0);
		WinningScreen.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
		StackManager.Instance.Push (WinningScreen);
		WinningScreen.transform.Find ("Home").GetComponent<Button>().onClick.AddListener(StackManager.Instance.CloseButton);
	}

	public GameObject Float3483;
	/// <summary>
	/// Adds a click listener on Float3483 that asks the campaign loader singleton to show Unit_Id.
	/// Each call adds one more listener, and listeners added earlier stay.
	/// </summary>
	public void Float3483Unit(string Unit_Id)
	{
		
		Float3483.GetComponent<Button> ().onClick.AddListener (delegate {
			SingletoneBase<GreedyCampaignLoader>.Instance.showFloat(Unit_Id);
		}) ;

	}

}
