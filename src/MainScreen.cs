/*
 * Drives the main menu of a snake-and-ladder game: it starts sound, music and connectivity, opens
 * pop-up panels from Resources prefabs, and builds the gameplay board for computer, two-, three-
 * or four-player matches. Every panel is parented under the menu's parent (or the menu itself),
 * given a fixed anchored position and unit scale, and pushed on the shared StackManager so its
 * close buttons can pop it. Panels that lead to another (friends, room selection, join, error)
 * first pop and destroy the stack top, so the stack holds one of them at a time. Player names
 * typed in the selection panel are read when a mode starts and written onto the board's dice
 * labels. A rewarded video flow shows a coins panel, animates coins and a counting score, then
 * closes the panel through the stack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GreedyGame.Runtime;

#pragma warning disable 612
/// <summary>
/// Main menu controller; other code reaches it through the static instace field and calls its
/// public handlers from buttons and ad callbacks.
/// </summary>
public class MainScreen : MonoBehaviour
{
    /// <summary>
    /// Set by the first MainScreen to run Awake and never cleared here.
    /// </summary>
    public static MainScreen instace;

    /// <summary>
    /// Coin image cloned 13 times by StartCoinAnim for the reward animation.
    /// </summary>
    public Image ImagePrefab;

    #region variable

    /// <summary>
    /// The menu's own GameObject, assigned in Awake and hidden when a match starts.
    /// </summary>
    [HideInInspector]
    public GameObject MainMenu;

    /// <summary>
    /// The board built by InitializeGameplay; a new one is instantiated each time a mode is chosen.
    /// </summary>
    [HideInInspector]
    public GameObject GamePlayPrefab;

    [HideInInspector]
    public GameObject ConfirmationPlay;

    [HideInInspector]
    public GameObject ComingSoonObject;
    
    /// <summary>
    /// Child of the board for two-player and computer matches, found by name in InitializeGameplay.
    /// </summary>
    [HideInInspector]
    public GameObject TwoPlayer;

    /// <summary>
    /// Child of the board shared by three- and four-player matches, found by name in
    /// InitializeGameplay.
    /// </summary>
    [HideInInspector]
    public GameObject FourPlayer;

    /// <summary>
    /// Assigned by ShowPanel; the mode methods read the typed names from it, so it must exist
    /// before TwoPlayerSelect, ThreePlayerSelect or FourPlayerSelect run.
    /// </summary>
    public GameObject PlayerSelectionPanel;
    public GameObject QuitGame;

    /// <summary>
    /// Names read from the selection panel; WriteTextOfPlayer replaces an empty one with a default
    /// and stores it back.
    /// </summary>
    private string Player1Name;
    private string Player2Name;
    private string Player3Name;
    private string Player4Name;

    #endregion


    GameObject SettingPanel;
    /// <summary>
    /// Also serves as the open flag for the reward pop-up: a null or destroyed reference lets
    /// TapOnVideoBtn build a new one.
    /// </summary>
    GameObject PanelCoins;
    GameObject PlayWFriends;
    GameObject RoomSelectionPanel;
    GameObject CreatedRoom;
    GameObject JoiningRoom;
    GameObject ErrorMessage;


    private void Awake()
    {
        // Only the first instance claims the static; any later one leaves instace and its own
        // MainMenu as they were.
        if (instace == null)
        {
            instace = this;
            MainMenu = gameObject;
        }
        
    }

    void Start()
    {
        // Sound settings are applied after the data display call and before connectivity starts,
        // in this order on the first frame.
        FirebaseManager.Instance.DisplayData();
        InitializeSoundForGame(); 
        NPBinding.NetworkConnectivity.Initialise();
    }

    #region Music&SoundMgmt
    void InitializeSoundForGame()
    {
        // A missing key defaults to 1, so a fresh install starts with sound on; writing 1 back
        // stores that default.
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            PlayerPrefs.SetInt("Sound", 1);
            SoundsManager.instance.SoundOn();
        }
        else
        {
            SoundsManager.instance.SoundOff();
        }

        // Same rule as sound: missing or 1 means on and is saved, any other stored value turns
        // music off.
        if (PlayerPrefs.GetInt("Music", 1) == 1)
        {
            PlayerPrefs.SetInt("Music", 1);
            SoundsManager.instance.MusicOn();
        }
        else
        {
            SoundsManager.instance.MusicOff();
        }
    }
    #endregion

    /// <summary>
    /// Builds a fresh board next to the menu and pushes it on the stack; TwoPlayer and FourPlayer
    /// are only assigned here, so each mode calls this before touching them.
    /// </summary>
    void InitializeGameplay()
    {
        GamePlayPrefab = Instantiate(Resources.Load("Gameplay/Gameplay") as GameObject);
        GamePlayPrefab.name = "Gameplay";
        // The parent is kept without worldPositionStays false, so the anchored position and scale
        // are set explicitly below.
        GamePlayPrefab.transform.SetParent(this.transform.parent);
        // Index 1 puts the board right after the first sibling, so later siblings such as pop-ups
        // draw above it.
        GamePlayPrefab.transform.SetSiblingIndex(1);
        GamePlayPrefab.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 20, 0);
        GamePlayPrefab.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        GamePlayPrefab.SetActive(true);
        TwoPlayer = GamePlayPrefab.transform.Find("TwoPlayer").gameObject;
        FourPlayer = GamePlayPrefab.transform.Find("FourPlayer").gameObject;
        StackManager.Instance.Push(GamePlayPrefab);
    }

    #region PlayMode
    /// <summary>
    /// Two humans: flags on ScoreManager are set before the board exists, then the board is built,
    /// the two-player layout shown and the names applied.
    /// </summary>
    public void TwoPlayerSelect()
    {
        AdmobManager.instance.ShowInterstitial();

        ScoreManager.instace.IsComputer = false;
        ScoreManager.instace.IsThreePlayer = false;
        ScoreManager.instace.IsFourPlayer = false;
        ScoreManager.instace.IsTwoPlayer = true;
        // Closes the top stack entry before the menu is hidden and the board pushed.
        StackManager.Instance.CloseButton();
        MainMenu.SetActive(false);
        InitializeGameplay();
        Gameplay.instace.Computer = false;
        Gameplay.instace.InitBoard();
        TwoPlayer.SetActive(true);
        FourPlayer.SetActive(false);
        // Reads names from PlayerSelectionPanel; a null panel reference here throws before the
        // labels are written.
        TwoPlayerMode();
        WriteTextOfPlayer(1);
        Debug.LogError(ScoreManager.instace.IsTwoPlayer + string.Empty + ScoreManager.instace.IsThreePlayer + string.Empty + ScoreManager.instace.IsFourPlayer);

    }


    /// <summary>
    /// The coroutine defers the board setup by at least one frame after the click sound is
    /// requested.
    /// </summary>
    public void PlayVsComputer()
    {
        SoundsManager.instance.PlayUIButtonClickSound();
        StartCoroutine(HaveToCheckUseWantToPlay());
    }

    /// <summary>
    /// Computer match: unlike the human modes it does not call CloseButton, read names or hide
    /// FourPlayer; mode 0 writes fixed labels.
    /// </summary>
    private void ShowBoardVsComputer()
    {
        AdmobManager.instance.ShowInterstitial();
        ScoreManager.instace.IsComputer = true;
        ScoreManager.instace.IsTwoPlayer = false;
        ScoreManager.instace.IsThreePlayer = false;
        ScoreManager.instace.IsFourPlayer = false;
        MainMenu.SetActive(false);
        InitializeGameplay();
        Gameplay.instace.InitBoard();
        TwoPlayer.SetActive(true);
        // Computer is set after InitBoard here, while the human modes set it before InitBoard.
        Gameplay.instace.Computer = true;
        WriteTextOfPlayer(0);
    }

    /// <summary>
    /// WaitForSeconds(0) still yields, so ShowBoardVsComputer runs on a later frame rather than
    /// inside the button click.
    /// </summary>
    IEnumerator HaveToCheckUseWantToPlay()
    {
        yield return new WaitForSeconds(0);
        ShowBoardVsComputer();
    }

    /// <summary>
    /// Four humans on the FourPlayer layout, with Gameplay.instace.FourPlayer set true before names
    /// are read from the four-player inputs.
    /// </summary>
    public void FourPlayerSelect()
    {
        AdmobManager.instance.ShowInterstitial();
        ScoreManager.instace.IsComputer = false;
        ScoreManager.instace.IsThreePlayer = false;
        ScoreManager.instace.IsTwoPlayer = false;
        ScoreManager.instace.IsFourPlayer = true;
        StackManager.Instance.CloseButton();
        MainMenu.SetActive(false);
        InitializeGameplay();
        Gameplay.instace.Computer = false;
        Gameplay.instace.InitBoard();
        TwoPlayer.SetActive(false);
        Gameplay.instace.FourPlayer = true;
        FourPlayer.SetActive(true);
        FourPlayerMode();
        WriteTextOfPlayer(3);
    }

    /// <summary>
    /// Three humans reuse the four-player layout; the fourth dice and pin are hidden so only three
    /// seats show.
    /// </summary>
    public void ThreePlayerSelect()
    {
        AdmobManager.instance.ShowInterstitial();
        ScoreManager.instace.IsComputer = false;
        ScoreManager.instace.IsFourPlayer = false;
        ScoreManager.instace.IsTwoPlayer = false;
        ScoreManager.instace.IsThreePlayer = true;
        StackManager.Instance.CloseButton();
        MainMenu.SetActive(false);
        InitializeGameplay();
        Gameplay.instace.Computer = false;
        Gameplay.instace.InitBoard();
        TwoPlayer.SetActive(false);
        // FourPlayer is forced false and ThreePlayer true so the board runs three seats even
        // though it shows the four-player layout.
        Gameplay.instace.FourPlayer = false;
        Gameplay.instace.ThreePlayer = true;
        FourPlayer.SetActive(true);
        FourPlayer.transform.Find("Dices/Player4").gameObject.SetActive(false);
        FourPlayer.transform.Find("MovableObjects/Pin4").gameObject.SetActive(false);
        ThreePlayerMode();
        WriteTextOfPlayer(2);
        Debug.LogError(ScoreManager.instace.IsTwoPlayer + string.Empty + ScoreManager.instace.IsThreePlayer + string.Empty + ScoreManager.instace.IsFourPlayer);
    }
    #endregion 

    #region QuitConfirmationMethod
    /// <summary>
    /// Builds a quit dialog each call and pushes it; YES and NO hand off to GameUIController.
    /// </summary>
    public void AskForConfirmation()
    {
        SoundsManager.instance.PopUpSoundSound();
        QuitGame = Instantiate(Resources.Load("MainMenu/Confirmation") as GameObject);
        QuitGame.name = "Confirmation";
        // worldPositionStays false keeps the prefab's local layout under the new parent.
        QuitGame.transform.SetParent(this.transform.parent, false);
        StackManager.Instance.Push(QuitGame);


        QuitGame.transform.Find("Content/YES").GetComponent<Button>().onClick.AddListener(() =>
        {
            GameUIController.instace.YesQuitGame();
        });

        QuitGame.transform.Find("Content/NO").GetComponent<Button>().onClick.AddListener(() =>
        {
            GameUIController.instace.NoContinueToGame();
        });


    }
    #endregion


    #region PlayerInputField
    /// <summary>
    /// Opens the name-entry panel one frame later through ShowPanel.
    /// </summary>
    public void ModeSelectionPanel()
    {
        SoundsManager.instance.PlayUIButtonClickSound();
        StartCoroutine(ShowPanel());
    }
    IEnumerator ShowPanel()
    {
        yield return new WaitForSeconds(0);
        // Each call builds a new panel and replaces the stored reference, which the mode methods
        // then read.
        PlayerSelectionPanel = Instantiate(Resources.Load("MainMenu/PlayerSelectionPanel") as GameObject);
        PlayerSelectionPanel.name = "PlayerSelectionPanel";
        PlayerSelectionPanel.transform.SetParent(this.transform.parent, false);
        PlayerSelectionPanel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 65, 0);
        PlayerSelectionPanel.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        // Close pops through the shared stack rather than destroying this object directly.
        PlayerSelectionPanel.transform.Find("Content/Close").GetComponent<Button>().onClick.AddListener(StackManager.Instance.CloseButton);
        StackManager.Instance.Push(PlayerSelectionPanel);
        SoundsManager.instance.PopUpSoundSound();
    }
    #endregion

    #region GameModes

    /// <summary>
    /// Texts come from the Text child of each InputField under the mode's group, so the paths must
    /// match the prefab's hierarchy.
    /// </summary>
    public void TwoPlayerMode()
    {
        Player1Name = PlayerSelectionPanel.transform.Find("Content/TwoPlayer/Player1/InputField/Text").GetComponent<Text>().text;
        Player2Name = PlayerSelectionPanel.transform.Find("Content/TwoPlayer/Player2/InputField/Text").GetComponent<Text>().text;
    }

    public void ThreePlayerMode()
    {
        Player1Name = PlayerSelectionPanel.transform.Find("Content/ThreePlayer/Player1/InputField/Text").GetComponent<Text>().text;
        Player2Name = PlayerSelectionPanel.transform.Find("Content/ThreePlayer/Player2/InputField/Text").GetComponent<Text>().text;
        Player3Name = PlayerSelectionPanel.transform.Find("Content/ThreePlayer/Player3/InputField/Text").GetComponent<Text>().text;
    }


    public void FourPlayerMode()
    {
        Player1Name = PlayerSelectionPanel.transform.Find("Content/FourPlayer/Player1/InputField/Text").GetComponent<Text>().text;
        Player2Name = PlayerSelectionPanel.transform.Find("Content/FourPlayer/Player2/InputField/Text").GetComponent<Text>().text;
        Player3Name = PlayerSelectionPanel.transform.Find("Content/FourPlayer/Player3/InputField/Text").GetComponent<Text>().text;
        Player4Name = PlayerSelectionPanel.transform.Find("Content/FourPlayer/Player4/InputField/Text").GetComponent<Text>().text;
    }
    #endregion

    #region WriteTextOfPlayer

    /// <summary>
    /// Mode selects the seat labels: 0 computer, 1 two players, 2 three players, 3 four players;
    /// any other value changes nothing.
    /// </summary>
    void WriteTextOfPlayer(int Mode)
    {
        if (Mode == 0)
        {
            // Against the computer the labels are fixed and stored names are ignored.
            TwoPlayer.transform.Find("Dices/Player1/Player1").gameObject.GetComponent<Text>().text = "YOU";
            TwoPlayer.transform.Find("Dices/Player2/Player2").gameObject.GetComponent<Text>().text = "COMPUTER";
        }
        else if (Mode == 1)
        {
            // An empty entry becomes a default name, e.g. a blank first field shows "Player1"; the
            // default is stored back in the field.
            if (Player1Name == string.Empty)
            {
                Player1Name = "Player1";
            }
            if (Player2Name == string.Empty)
            {
                Player2Name = "Player2";
            }
            TwoPlayer.transform.Find("Dices/Player1/Player1").gameObject.GetComponent<Text>().text = Player1Name;
            TwoPlayer.transform.Find("Dices/Player2/Player2").gameObject.GetComponent<Text>().text = Player2Name;
        }

        else if (Mode == 2)
        {
            if (Player1Name == string.Empty)
            {
                Player1Name = "Player1";
            }
            if (Player2Name == string.Empty)
            {
                Player2Name = "Player2";
            }
            if (Player3Name == string.Empty)
            {
                Player3Name = "Player3";
            }
            // Three-player mode writes only the first three labels on the four-player layout,
            // whose fourth seat was hidden by ThreePlayerSelect.
            FourPlayer.transform.Find("Dices/Player1/Player1").gameObject.GetComponent<Text>().text = Player1Name;
            FourPlayer.transform.Find("Dices/Player2/Player2").gameObject.GetComponent<Text>().text = Player2Name;
            FourPlayer.transform.Find("Dices/Player3/Player3").gameObject.GetComponent<Text>().text = Player3Name;
        }

        else if (Mode == 3)
        {
            if (Player1Name == string.Empty)
            {
                Player1Name = "Player1";
            }
            if (Player2Name == string.Empty)
            {
                Player2Name = "Player2";
            }
            if (Player3Name == string.Empty)
            {
                Player3Name = "Player3";
            }
            if (Player4Name == string.Empty)
            {
                Player4Name = "Player4";
            }
            FourPlayer.transform.Find("Dices/Player1/Player1").gameObject.GetComponent<Text>().text = Player1Name;
            FourPlayer.transform.Find("Dices/Player2/Player2").gameObject.GetComponent<Text>().text = Player2Name;
            FourPlayer.transform.Find("Dices/Player3/Player3").gameObject.GetComponent<Text>().text = Player3Name;
            FourPlayer.transform.Find("Dices/Player4/Player4").gameObject.GetComponent<Text>().text = Player4Name;
        }
    }
    #endregion

    #region shareFunction
    /// <summary>
    /// Text put before the store link in the shared message.
    /// </summary>
    private string shareHeader = "Snake and Ladder : Play and recall your childhood memory.";
    /// <summary>
    /// Used both by ShareGame and RateUs.
    /// </summary>
    private string playLink = "https://play.google.com/store/apps/details?id=com.snakes.ladders.game";

    /// <summary>
    /// Only on Android is a share sent, built from the header, a fixed phrase and the link; other
    /// platforms just log and play the click.
    /// </summary>
    public void ShareGame()
    {
        Debug.Log("Share Game");

        SoundsManager.instance.PlayUIButtonClickSound();
        
        #region Native_Share_Sdk
        if (Application.platform == RuntimePlatform.Android)
        {
            ShareBunch.GetInstance().ShareText(shareHeader + " Download for Android - " + playLink);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
        #endregion
    }
    #endregion

    #region WatchVideoReward

    /// <summary>
    /// A tap while the coins panel exists does nothing, which keeps repeated taps from stacking
    /// panels.
    /// </summary>
    public void TapOnVideoBtn()
    {
        if (PanelCoins == null)
        {
            SoundsManager.instance.PlayUIButtonClickSound();
            StartCoroutine(LoadVideoPopUp());
        }
        
    }
    IEnumerator LoadVideoPopUp()
    {
        yield return new WaitForSeconds(0);
        // Checked again after the yield: two taps in one frame both start the coroutine, and only
        // the first to resume builds the panel.
        if (PanelCoins == null)
        {
            SoundsManager.instance.PopUpSoundSound();
            PanelCoins = Instantiate(Resources.Load("Daily Bonus/PanelCoins") as GameObject);
            PanelCoins.name = "PanelCoins";
            // Parented to this menu, not its parent, because StartCoinAnim finds
            // "PanelCoins/ImageAnimStop" under this transform.
            PanelCoins.transform.SetParent(this.transform);
            PanelCoins.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
            PanelCoins.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            // The panel opens on its load-ad page; RewardSnakeAndLadderUser later swaps it for the
            // rewarded page.
            PanelCoins.transform.Find("PanelLoadAd").gameObject.SetActive(true);
            PanelCoins.transform.Find("PanelLoadAd/ButtonAds").GetComponent<Button>().onClick.AddListener(() =>
            {
                WatchVideoAd();
            });
            // Pushed before the close button is wired, so CloseButton and CloseVideoPanel both act
            // on this panel while it is the stack top.
            StackManager.Instance.Push(PanelCoins);

            PanelCoins.transform.Find("CloseBtn").GetComponent<Button>().onClick.AddListener(StackManager.Instance.CloseButton);
        }
    }
    /// <summary>
    /// Nothing happens if no reward video is loaded; otherwise the ongoing flag is set before the
    /// ad is shown.
    /// </summary>
    void WatchVideoAd()
    {
        if (AdmobManager.instance.IsRewardVideoAdLoaded())
        {
            isVideoOngoing = true;
            AdmobManager.instance.ShowRewardVideo();
        }
    }
    /// <summary>
    /// Reward callback: expects PanelCoins to exist, switches it to the rewarded page and runs the
    /// count, coin animation and delayed close at the same time.
    /// </summary>
    public void RewardSnakeAndLadderUser()
    {
        PanelCoins.transform.Find("PanelLoadAd").gameObject.SetActive(false);
        PanelCoins.transform.Find("PanelRewarded").gameObject.SetActive(true);
        SoundsManager.instance.PopUpSoundSound();

        StartCoroutine(ScoreIncreasEffect());
        StartCoroutine(StartCoinAnim());
        StartCoroutine(CloseVideoPanel("Default"));
        // A pending play confirmation is removed once the reward is granted.
        if (ConfirmationPlay != null)
        {
            Destroy(ConfirmationPlay);
        }

    }


    #region VideoCallBackFun
    /// <summary>
    /// Raised when a reward video starts and cleared by the close, skip, count and coin routines,
    /// whichever finishes.
    /// </summary>
    public bool isVideoOngoing = false;

    /// <summary>
    /// "Default" waits 1.5 s, any other name 0.6 s, then closes the coins panel.
    /// </summary>
    IEnumerator CloseVideoPanel(string Name = "")
    {
        // The longer wait lets the coin tweens (about 1.065 s for 13 coins) finish before the
        // panel that holds them is destroyed.
        if (Name == "Default")
        {
            yield return new WaitForSeconds(1.5f);
        }
        else
        {
            yield return new WaitForSeconds(0.6f);
        }
        isVideoOngoing = false;
        // Destroys whatever is on top of the stack, which is the coins panel as long as nothing
        // was pushed after it.
        Destroy(StackManager.Instance.Pop());
    }

    /// <summary>
    /// A skipped video closes the panel after the short 0.6 s wait.
    /// </summary>
    public void VideoSkipped()
    {
        isVideoOngoing = false;
        StartCoroutine(CloseVideoPanel(string.Empty));
    }

    //Score Increase Logic
    IEnumerator ScoreIncreasEffect()
    {
        // The label counts up from the stored score over 101 frames: with 250 stored it shows 250,
        // 251 … 350, one value per frame.
        int tempScore = ScoreManager.instace.GetCurrentScore();
        for (int i = 100; i >= 0; i--)
        {
            transform.Find("ImageScoreBK/TextScore").gameObject.GetComponent<Text>().text = tempScore.ToString();
            tempScore++;
            SoundsManager.instance.PlayCoinSound();
            yield return new WaitForEndOfFrame();
        }
        // The stored score is changed only after the count ends, and the label is then reset from
        // the stored value.
        ScoreManager.instace.IncreaseCurrentScore(100);
        transform.Find("ImageScoreBK/TextScore").gameObject.GetComponent<Text>().text = ScoreManager.instace.GetCurrentScore().ToString();
        isVideoOngoing = false;
    }

//Coin Animation
    IEnumerator StartCoinAnim()
    {
        List<Image> imageClones = new List<Image>();
        for (int i = 0; i < 13; i++)
        {
            // Instantiate sets a world position, but SetParent with false keeps it as a local
            // offset, so each coin starts within 60 units of the panel's pivot.
            Image clone = Instantiate(ImagePrefab, Random.insideUnitCircle * 60, ImagePrefab.rectTransform.localRotation);
            clone.rectTransform.SetParent(PanelCoins.transform, false);

            imageClones.Add(clone);
        }

        // Each tween is started 0.005 s after the previous one, so 13 coins leave in a quick
        // stagger and each destroys itself on arrival.
        for (int i = 0; i < imageClones.Count; i++)
        {
            LeanTween.move(imageClones[i].rectTransform, transform.Find("PanelCoins/ImageAnimStop").localPosition, 1.0f).setDestroyOnComplete(true);
            yield return new WaitForSeconds(0.005f);
        }

        SoundsManager.instance.PlayCoinCollectionSound();

        // Only the list is cleared; the clones are destroyed by their tweens.
        imageClones.Clear();
        transform.Find("ImageScoreBK/TextScore").gameObject.GetComponent<Text>().text = ScoreManager.instace.GetCurrentScore().ToString();
        isVideoOngoing = false;
    }


    #endregion
    #endregion

    #region SettingPanelFunction
    /// <summary>
    /// Builds a new settings panel on each call and pushes it; it keeps world position on
    /// parenting, so anchored position and scale are set after.
    /// </summary>
    public void CreateSettingPanel()
    {
        SoundsManager.instance.PlayUIButtonClickSound();
        SettingPanel = Instantiate(Resources.Load("MainMenu/SettingPanel") as GameObject);
        SettingPanel.name = "SettingPanel";
        SettingPanel.transform.SetParent(this.transform.parent);
        SettingPanel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        SettingPanel.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        StackManager.Instance.Push(SettingPanel);
    }
    #endregion

    #region ComingSoon

    /// <summary>
    /// ComingSoon1 and ComingSoon2 do the same thing: a click sound and the coming-soon pop-up one
    /// frame later.
    /// </summary>
    public void ComingSoon1()
    {
        SoundsManager.instance.PlayUIButtonClickSound();
        StartCoroutine(ShowComingSoon());
    }

    public void ComingSoon2()
    {
        SoundsManager.instance.PlayUIButtonClickSound();
        StartCoroutine(ShowComingSoon());
    }

    IEnumerator ShowComingSoon()
    {
        yield return new WaitForSeconds(0);
        ComingSoonObject = Instantiate(Resources.Load("Gameplay/ComingSoon") as GameObject);
        ComingSoonObject.name = "ComingSoon";
        // Parented under this menu, unlike most pop-ups that go under its parent.
        ComingSoonObject.transform.SetParent(this.transform);
        ComingSoonObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        ComingSoonObject.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        SoundsManager.instance.PopUpSoundSound();

        StackManager.Instance.Push(ComingSoonObject);
        // The button starts OK as a coroutine, which closes the stack top at once and yields only
        // afterwards.
        ComingSoonObject.transform.Find("Content/Button").GetComponent<Button>().onClick.AddListener(() => StartCoroutine(OK()));
    }

    IEnumerator OK()
    {
        SoundsManager.instance.PlayUIButtonClickSound();

        StackManager.Instance.CloseButton();

        yield return new WaitForSeconds(0);
    }

    public void RateUs()
    {
        SoundsManager.instance.PlayUIButtonClickSound();
        // Opens the same store link used in the share text.
        Application.OpenURL(playLink);
    }

    #endregion




    #region Play WIth Friends button

    /// <summary>
    /// Opens the friends panel only while connected; offline taps do nothing.
    /// </summary>
    public void PlayWidFriends()
    {
        if (NPBinding.NetworkConnectivity.IsConnected == true)
        {
            SoundsManager.instance.PopUpSoundSound();
            PlayWFriends = Instantiate(Resources.Load("PlayWFriends") as GameObject);
            PlayWFriends.name = "PlayWFriends";
            PlayWFriends.transform.SetParent(this.transform.parent);
            PlayWFriends.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
            PlayWFriends.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            StackManager.Instance.Push(PlayWFriends);
            PlayWFriends.transform.Find("Content/CreateRoom").GetComponent<Button>().onClick.AddListener(SelectionOfRoom);
            PlayWFriends.transform.Find("Content/JoinRoom").GetComponent<Button>().onClick.AddListener(JoiningRoomFun);
            PlayWFriends.transform.Find("Content/CloseBtn").GetComponent<Button>().onClick.AddListener(StackManager.Instance.CloseButton);
        }
        else
        {
        }
    }
    /// <summary>
    /// Replaces the friends panel: the stack top is popped and destroyed before the room selection
    /// panel is pushed.
    /// </summary>
    void SelectionOfRoom()
    {
        Destroy(StackManager.Instance.Pop());
        SoundsManager.instance.PopUpSoundSound();
        RoomSelectionPanel = Instantiate(Resources.Load("MainMenu/RoomSelectionPanel") as GameObject);
        RoomSelectionPanel.name = "RoomSelectionPanel";
        RoomSelectionPanel.transform.SetParent(this.transform.parent);
        RoomSelectionPanel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        RoomSelectionPanel.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        // The shared room panel's play button is relabelled for the create path.
        RoomSelectionPanel.transform.Find("Content/Image/Play/Text").GetComponent<Text>().text = "Create";
        RoomSelectionPanel.transform.Find("Content/Image/Play").GetComponent<Button>().onClick.AddListener(() =>
        {
        });


        RoomSelectionPanel.transform.Find("Content/Image/CloseBtn").GetComponent<Button>().onClick.AddListener(StackManager.Instance.CloseButton);

        StackManager.Instance.Push(RoomSelectionPanel);
    }

    /// <summary>
    /// Public entry that replaces the current top panel with one showing the given room code.
    /// </summary>
    public void WaitingForOpponentToJoin(string roomcode)
    {
        Destroy(StackManager.Instance.Pop());
        SoundsManager.instance.PopUpSoundSound();
        CreatedRoom = Instantiate(Resources.Load("CreatedRoom") as GameObject);
        CreatedRoom.name = "CreatedRoom";
        CreatedRoom.transform.SetParent(this.transform.parent);
        CreatedRoom.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        CreatedRoom.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        StackManager.Instance.Push(CreatedRoom);

        CreatedRoom.transform.Find("Content/Image/RoomCode").GetComponent<Text>().text = roomcode;
        CreatedRoom.transform.Find("Content/CloseBtn").GetComponent<Button>().onClick.AddListener(StackManager.Instance.CloseButton);
        CreatedRoom.transform.Find("Content/Share").GetComponent<Button>().onClick.AddListener(() =>
        {
        });
    }

    /// <summary>
    /// Replaces the friends panel with the join panel, same pop-then-push pattern as
    /// SelectionOfRoom.
    /// </summary>
    void JoiningRoomFun()
    {
        Destroy(StackManager.Instance.Pop());
        SoundsManager.instance.PopUpSoundSound();
        JoiningRoom = Instantiate(Resources.Load("JoinRoom") as GameObject);
        JoiningRoom.name = "JoiningRoom";
        JoiningRoom.transform.SetParent(this.transform.parent);
        JoiningRoom.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        JoiningRoom.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        StackManager.Instance.Push(JoiningRoom);

        JoiningRoom.transform.Find("Content/CloseBtn").GetComponent<Button>().onClick.AddListener(StackManager.Instance.CloseButton);
        JoiningRoom.transform.Find("Content/Join Room").GetComponent<Button>().onClick.AddListener(() =>
        {
            UserJoinRoom();
        });
    }
    /// <summary>
    /// An empty code leaves the join panel open; a non-empty one pops and destroys the top of the
    /// stack.
    /// </summary>
    void UserJoinRoom()
    {
        Debug.Log("UserJoinRoom");
        string Code = JoiningRoom.transform.Find("Content/InputField").GetComponent<InputField>().text;
        if (Code != string.Empty)
        {
            Destroy(StackManager.Instance.Pop());
        }
    }

    /// <summary>
    /// Replaces whatever panel is on top with an error pop-up showing the message; both Close and
    /// OK pop it.
    /// </summary>
    public void GiveErrorMessage(string error)
    {
        Destroy(StackManager.Instance.Pop());
        SoundsManager.instance.PopUpSoundSound();
        ErrorMessage = Instantiate(Resources.Load("GiveErrorMsg") as GameObject);
        ErrorMessage.name = "GiveErrorMsg";
        ErrorMessage.transform.SetParent(this.transform.parent);
        ErrorMessage.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        ErrorMessage.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        StackManager.Instance.Push(ErrorMessage);

        ErrorMessage.transform.Find("Content/ErrorMessgae").GetComponent<Text>().text = error;
        ErrorMessage.transform.Find("Content/CloseBtn").GetComponent<Button>().onClick.AddListener(StackManager.Instance.CloseButton);
        ErrorMessage.transform.Find("Content/OK").GetComponent<Button>().onClick.AddListener(StackManager.Instance.CloseButton);

    }

    #endregion
    public GameObject Float3447;

    /// <summary>
    /// Each call adds another listener, so after two calls one click asks the campaign loader
    /// singleton to show the unit twice.
    /// </summary>
    public void Float3447Unit(string Unit_Id)
    {
        Float3447.GetComponent<Button>().onClick.AddListener(() =>
        {
            SingletoneBase<GreedyCampaignLoader>.Instance.showFloat(Unit_Id);
        });
    }
}
