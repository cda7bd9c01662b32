/*
 * Runs a player-count menu in which three buttons act as one choice: each click clears every
 * option, then sets one flag, swaps in that button's highlighted sprite and shows its matching
 * object. Start wires all the buttons. GameStart passes the chosen count on to MainScreen.instace.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSelection : MonoBehaviour
{
    public static PlayerSelection Instance;

    public Sprite TwoPlayerNotRound;
    public Sprite TwoPlayerRound;

    public Sprite ThreePlayerNotRound;
    public Sprite ThreePlayerRound;

    public Sprite FourPlayerNotRound;
    public Sprite FourPlayerRound;

    public Button TwoPlayer;
    public Button ThreePlayer;
    public Button FourPlayer;

    public Button Back;
    public Button GameStart;

    public GameObject TwoObject;
    public GameObject ThreeObject;
    public GameObject FourObject;

    /// <summary>
    /// Two players starts selected, so GameStart works before any click, but the matching sprite
    /// and object are left as the scene has them until a button is pressed.
    /// </summary>
    bool TwoPlayerSelected = true;
    bool ThreePlayerSelected = false;
    bool FourPlayerSelected = false;

    void Start()
    {
        // Only the first instance to run Start claims the static reference, and later ones leave
        // it unchanged.
        if (Instance == null)
        {
            Instance = this;
        }
        TwoPlayer.onClick.AddListener(SelectTwoPlayer);
        ThreePlayer.onClick.AddListener(SelectThreePlayer);
        FourPlayer.onClick.AddListener(SelectFourPlayer);

        // StackManager.Instance is read when Start runs, so it must already be assigned by then.
        Back.onClick.AddListener(StackManager.Instance.CloseButton);
        GameStart.onClick.AddListener(GameStartMethod);
    }

    public void SelectTwoPlayer()
    {
        // Clearing first keeps at most one flag true and at most one object visible.
        SetOffAllGameObject();
        TwoPlayer.gameObject.GetComponent<Image>().sprite = TwoPlayerRound;

        TwoPlayerSelected = true;
        TwoObject.SetActive(true);
    }

    public void SelectThreePlayer()
    {
        SetOffAllGameObject();
        ThreePlayer.gameObject.GetComponent<Image>().sprite = ThreePlayerRound;

        ThreePlayerSelected = true;
        ThreeObject.SetActive(true);
    }

    public void SelectFourPlayer()
    {
        SetOffAllGameObject();
        FourPlayer.gameObject.GetComponent<Image>().sprite = FourPlayerRound;

        FourPlayerSelected = true;
        FourObject.SetActive(true);
    }

    void SetOffAllGameObject()
    {
        TwoPlayerSelected = false;
        ThreePlayerSelected = false;
        FourPlayerSelected = false;

        TwoObject.SetActive(false);
        ThreeObject.SetActive(false);
        FourObject.SetActive(false);

        TwoPlayer.gameObject.GetComponent<Image>().sprite = TwoPlayerNotRound;
        ThreePlayer.gameObject.GetComponent<Image>().sprite = ThreePlayerNotRound;
        FourPlayer.gameObject.GetComponent<Image>().sprite = FourPlayerNotRound;
    }

    void GameStartMethod()
    {
        // The flags are checked in the order two, three, four, and if none is set the click does
        // nothing.
        if (TwoPlayerSelected)
        {
            MainScreen.instace.TwoPlayerSelect();
        }
        else if (ThreePlayerSelected)
        {
            MainScreen.instace.ThreePlayerSelect();
        }
        else if (FourPlayerSelected)
        {
            MainScreen.instace.FourPlayerSelect();
        }
    }
}
