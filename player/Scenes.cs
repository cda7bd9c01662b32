// The Unity player's part of the scenes and prefabs: they are laid out here in code (engine
// assets are not written as files), with just the objects the scripts look up, the components
// they get, the serialized fields they read and the button wiring a scene or prefab keeps.
// Art and sounds are blank placeholders.
using System.Collections.Generic;
using System.Linq;
using GreedyGame.Runtime;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds what the game scripts expect to find: eight shared service objects made once in Setup,
/// prefabs registered under resource paths, and builders for scenes 0 and 1 handed to
/// Host.RegisterScene.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Holds the eight service objects in the order Setup creates them; Persistence reads them by
    /// index, so reordering the list in Setup rewires every field of SingletonPersistanceClass.
    /// </summary>
    static GameObject[] services;

    public static void Setup()
    {
        services = new[]
        {
            Service("SoundsManager", "sound", g =>
            {
                g.AddComponent<AudioSource>();
                // Range(0, 11) gives eleven placeholder clips, Clip0 to Clip10.
                g.AddComponent<SoundsManager>().audioClips = Enumerable.Range(0, 11).Select(i => new AudioClip("Clip" + i)).ToArray();
            }),
            Service("ScoreManager", "score", g => g.AddComponent<ScoreManager>()),
            Service("InputController", "input", g => g.AddComponent<InputController>()),
            Service("ShareBunch", "share", g => g.AddComponent<ShareBunch>()),
            Service("AdmobManager", "admob", g => g.AddComponent<AdmobManager>()),
            Service("FirebaseManager", "firebase", g => g.AddComponent<FirebaseManager>()),
            Service("StackManager", "stack", g => g.AddComponent<StackManager>()),
            Service("GreedyGameManager", "Greedy", g => g.AddComponent<GreedyCampaignLoader>()),
        };
        // One coin Image from Host.Asset is shared, and scene 1 gives it to both MainScreen and
        // DailyBonus as their image prefab.
        Image coin = Host.Asset(() => new GameObject("Coin").AddComponent<Image>());
        Prefabs(coin);
        // Both scene builders start with Persistence, so each scene gets a new
        // SingletonPersistanceClass that points at the same service objects.
        Host.RegisterScene(0, () =>
        {
            Persistence();
            GameObject loading = new GameObject("LoadingScreen");
            loading.AddComponent<LoadingScreen>();
            Node(loading.transform, "LoadingCircle").AddComponent<LoadingCircle>();
        });
        Host.RegisterScene(1, () => MenuScene(coin));
    }

    /// <summary>
    /// Sets the object's name and tag before build adds its components, and hands the whole builder
    /// to Host.Asset instead of building the object here.
    /// </summary>
    static GameObject Service(string name, string tag, System.Action<GameObject> build)
    {
        return Host.Asset(() =>
        {
            GameObject g = new GameObject(name) { tag = tag };
            build(g);
            return g;
        });
    }

    static void Persistence()
    {
        // The index order must match Setup: 0 sound, 1 score, 2 input, 3 share, 4 admob, 5
        // firebase, 6 stack, 7 Greedy.
        SingletonPersistanceClass p = new GameObject("SingletonPersistance").AddComponent<SingletonPersistanceClass>();
        p.soundManagerInstance = services[0];
        p.scoreManagerInstance = services[1];
        p.InputControllerInstance = services[2];
        p.ShareBunchManager = services[3];
        p.admobManagerInstance = services[4];
        p.FireBaseInstance = services[5];
        p.StackManager = services[6];
        p.GreedyGameManager = services[7];
    }

    static void MenuScene(Image coin)
    {
        Persistence();
        GameObject canvas = new GameObject("Canvas");
        GameUIController ui = canvas.AddComponent<GameUIController>();
        ScreenAdaption adaption = canvas.AddComponent<ScreenAdaption>();
        // The canvas and MainMenu each get their own ImageScoreBK/TextScore label; only the one
        // under MainMenu is handed to DailyBonus as scoreText.
        Label(canvas, "ImageScoreBK/TextScore");
        GameObject menu = Node(canvas.transform, "MainMenu");
        MainScreen main = menu.AddComponent<MainScreen>();
        menu.AddComponent<AudioSource>();
        main.ImagePrefab = coin;
        ui.MainMenu = menu;
        adaption.parent = menu.transform;
        Text score = Label(menu, "ImageScoreBK/TextScore");
        // Btn registers the target and method name with onClick through AddPersistentListener;
        // calls without them, such as Float3447, add no listener.
        Btn(menu, "Play", main, "ModeSelectionPanel");
        Btn(menu, "PlayVsComputer", main, "PlayVsComputer");
        Btn(menu, "VideoCoins", main, "TapOnVideoBtn");
        Btn(menu, "Settings", main, "CreateSettingPanel");
        Btn(menu, "Share", main, "ShareGame");
        Btn(menu, "Rate", main, "RateUs");
        Btn(menu, "ComingSoon1", main, "ComingSoon1");
        Btn(menu, "ComingSoon2", main, "ComingSoon2");
        Btn(menu, "PlayWithFriends", main, "PlayWidFriends");
        main.Float3447 = Btn(menu, "Float3447").gameObject;

        GameObject bonusRoot = Node(canvas.transform, "DailyBonus");
        DailyBonus bonus = bonusRoot.AddComponent<DailyBonus>();
        // ButtonMoreCoins sits under MainMenu but is wired to the DailyBonus component on a
        // different child of the canvas.
        Btn(menu, "ButtonMoreCoins", bonus, "InitializeDailyBonus");
        GameObject panel = Node(bonusRoot.transform, "Panel");
        // The bonus panel starts inactive, so the player's show command lists nothing under it
        // until a script activates it.
        panel.SetActive(false);
        Img(panel, "BlackBg").gameObject.AddComponent<Animator>();
        GameObject content = Node(panel.transform, "Content");
        content.AddComponent<Animation>();
        GameObject rect = Node(content.transform, "Rect");
        bonus.dailyBonusPanel = panel;
        // These casts throw InvalidCastException unless the transform of an object made by Node is
        // a RectTransform.
        bonus.dailyBonusRect = (RectTransform)rect.transform;
        bonus.text_timeRemaining = Label(rect, "TimeRemaining");
        bonus.text_Claiming = Label(rect, "Claiming");
        // Claim and Close are both stored on DailyBonus and wired to its ClaimBonus and
        // CloseBonusPanel methods.
        bonus.button_bonusClaim = Btn(rect, "Claim", bonus, "ClaimBonus");
        bonus.close_Button = Btn(content, "Close", bonus, "CloseBonusPanel");
        bonus.scoreText = score;
        bonus.imagePrefab = coin;
        bonus.magicChest = Img(rect, "Chest");
        bonus.chestOpenSprite = new Sprite("ChestOpen");
        bonus.chestCloseSprite = new Sprite("ChestClose");
        // The reward parent is the same Rect as dailyBonusRect, and StartAnim and StopAnim are
        // created as its children.
        bonus.rewardParentPanel = (RectTransform)rect.transform;
        bonus.startAnimRect = (RectTransform)Node(rect.transform, "StartAnim").transform;
        bonus.stopAnimRect = (RectTransform)Node(rect.transform, "StopAnim").transform;
        // StopAnim is placed 300 units up in Rect's local space.
        bonus.stopAnimRect.localPosition = new Vector3(0, 300, 0);
        Node(canvas.transform, "PanelBack").SetActive(false);

        new GameObject("EventSystem").AddComponent<EventSystem>();
    }

    static void Prefabs(Image coin)
    {
        Prefab("Gameplay/Gameplay", GameplayPrefab);
        // Gives the counts per board: board n gets snakes[n - 1] snakes and ladders[n - 1]
        // ladders, e.g. n = 3 gives SnakeParent3 with Snake1 to Snake10 and LadderParent3 with
        // Ladder1 to Ladder10.
        int[] snakes = { 8, 8, 10, 4 }, ladders = { 9, 8, 10, 5 };
        for (int n = 1; n <= 4; n++)
        {
            // Paths returns a builder, so this loop makes no objects; Prefab passes the builder on
            // to Host.Asset.
            Prefab("SnakeParent/SnakeParent" + n, Paths("SnakeParent" + n, "Snake", snakes[n - 1]));
            Prefab("LadderParent/LadderParent" + n, Paths("LadderParent" + n, "Ladder", ladders[n - 1]));
        }
        Prefab("MainMenu/PlayerSelectionPanel", PlayerSelectionPrefab);
        Prefab("MainMenu/WinningScreen", () =>
        {
            GameObject root = new GameObject("WinningScreen");
            WinningScreen screen = root.AddComponent<WinningScreen>();
            // Label makes Player i/Profile/Name, and going up two parents from the Text's
            // transform gives the Player i object, which becomes that seat.
            GameObject[] seats = Enumerable.Range(1, 4).Select(i => Label(root, "Player" + i + "/Profile/Name").transform.parent.parent.gameObject).ToArray();
            screen.Player1 = seats[0]; screen.Player2 = seats[1]; screen.Player3 = seats[2]; screen.Player4 = seats[3];
            Btn(root, "Home");
            screen.Float3484 = Btn(root, "Float3484").gameObject;
            return root;
        });
        // Popup adds a Button at each path, with no listener.
        Prefab("MainMenu/Confirmation", () => Popup("Confirmation", "Content/YES", "Content/NO"));
        Prefab("MainMenu/SettingPanel", () =>
        {
            GameObject root = Popup("SettingPanel", "Content/Logout", "Content/FBLike", "Content/CloseBtn");
            SettingManager settings = root.AddComponent<SettingManager>();
            settings.SoundOn = new Sprite("Setiing_Buttons_06");
            settings.SoundOff = new Sprite("Setiing_Buttons_07");
            settings.MusicOn = new Sprite("Setiing_Buttons_08");
            settings.MusicOff = new Sprite("Setiing_Buttons_09");
            settings.VibrationOn = new Sprite("Setiing_Buttons_03");
            settings.VibrationOff = new Sprite("Setiing_Buttons_04");
            foreach (string row in new[] { "Sound", "Music", "Vibration" })
            {
                // Each row button calls SoundOnOff, MusicOnOff or VibrationOnOff, and the Icon
                // image is a child of that same row object, because Node reuses the existing
                // Content/row.
                Btn(root, "Content/" + row, settings, row + "OnOff");
                Img(root, "Content/" + row + "/Icon");
            }
            return root;
        });
        // TextPopup's second argument is the label path, and the rest are button paths.
        Prefab("MainMenu/UpdateDialogue", () => TextPopup("UpdateDialogue", "Content/UpdateText", "Content/Update", "Content/Close"));
        Prefab("Gameplay/ComingSoon", () => Popup("ComingSoon", "Content/Button"));
        Prefab("Daily Bonus/PanelCoins", () =>
        {
            GameObject root = Popup("PanelCoins", "PanelLoadAd/ButtonAds", "CloseBtn");
            // PanelRewarded starts hidden, and ImageAnimStop sits 300 up, like StopAnim in the
            // daily bonus.
            Node(root.transform, "PanelRewarded").SetActive(false);
            Node(root.transform, "ImageAnimStop").transform.localPosition = new Vector3(0, 300, 0);
            return root;
        });
        Prefab("PlayWFriends", () => Popup("PlayWFriends", "Content/CreateRoom", "Content/JoinRoom", "Content/CloseBtn"));
        Prefab("MainMenu/RoomSelectionPanel", () =>
        {
            GameObject root = Popup("RoomSelectionPanel", "Content/Image/BetAmount/Previous", "Content/Image/BetAmount/Next", "Content/Image/Play", "Content/Image/CloseBtn");
            root.AddComponent<RoomSelection>();
            // The room panel's labels start with a winning amount of 2000 and a bet of 1000.
            Label(root, "Content/Image/Winning Amount/Win Amount", "2000");
            Label(root, "Content/Image/BetAmount/BetAmount", "1000");
            Label(root, "Content/Image/Play/Text");
            return root;
        });
        Prefab("JoinRoom", () =>
        {
            GameObject root = Popup("JoinRoom", "Content/Join Room", "Content/CloseBtn");
            Field(root, "Content/InputField");
            return root;
        });
        Prefab("CreatedRoom", () => TextPopup("CreatedRoom", "Content/Image/RoomCode", "Content/CloseBtn", "Content/Share"));
        Prefab("GiveErrorMsg", () => TextPopup("GiveErrorMsg", "Content/ErrorMessgae", "Content/OK", "Content/CloseBtn"));
        Prefab("Loading", () =>
        {
            GameObject root = new GameObject("Loading");
            Label(root, "Content/Text");
            // The Loading prefab puts a LoadingCircle on a Spinner child, as scene 0 does on its
            // LoadingCircle object.
            Node(root.transform, "Content/Spinner").AddComponent<LoadingCircle>();
            return root;
        });
    }

    static GameObject GameplayPrefab()
    {
        GameObject root = new GameObject("Gameplay");
        Gameplay game = root.AddComponent<Gameplay>();
        root.AddComponent<GameProcess>();
        root.AddComponent<GameBoardPoints>();
        game.Board = Img(root, "Board");
        Node(root.transform, "HelpIndicator").AddComponent<HelpIndicator>();
        game.Board1 = new Sprite("Board1"); game.Board2 = new Sprite("Board2");
        game.Board3 = new Sprite("Board3"); game.Board4 = new Sprite("Board4");
        // Faces gives six sprites per list, e.g. Dice1Face1 to Dice1Face6.
        game.diceSprite1 = Faces("Dice1Face"); game.diceSprite2 = Faces("Dice2Face");
        game.diceSprite3 = Faces("Dice3Face"); game.diceSprite4 = Faces("Dice4Face");
        game.diceAnimSprites1 = Faces("Dice1Roll"); game.diceAnimSprites2 = Faces("Dice2Roll");
        game.diceAnimSprites3 = Faces("Dice3Roll"); game.diceAnimSprites4 = Faces("Dice4Roll");
        // The two-player layout wires seat 1 to GenerateRandomDiceCount and seat 2 to
        // GenerateOtherPlayerCount; the four-player layout wires seat i to GenerateMultiPlayerNo
        // i.
        game.dice = Seats(root, "TwoPlayer", 2, game, "GenerateRandomDiceCount", "GenerateOtherPlayerCount");
        game.FourPlayerDice = Seats(root, "FourPlayer", 4, game, "GenerateMultiPlayerNo1", "GenerateMultiPlayerNo2", "GenerateMultiPlayerNo3", "GenerateMultiPlayerNo4");
        // Only the two-player layout starts active; FourPlayer and everything under it start
        // hidden.
        root.transform.Find("FourPlayer").gameObject.SetActive(false);
        Btn(root, "Back", game, "BackBtnPress");
        game.Float3483 = Btn(root, "Float3483").gameObject;
        return root;
    }

    /// <summary>A seat per player: Dices/PlayerN/DiceN (image and button) and PlayerN (name), and MovableObjects/PinN on the first square.</summary>
    static List<Image> Seats(GameObject root, string layout, int count, Gameplay game, params string[] rolls)
    {
        // rolls needs at least count names, one for each seat in order, or rolls[i - 1] throws
        // IndexOutOfRangeException.
        List<Image> dice = new List<Image>();
        for (int i = 1; i <= count; i++)
        {
            string seat = layout + "/Dices/Player" + i;
            Button roll = Btn(root, seat + "/Dice" + i, game, rolls[i - 1]);
            // The Image is added to the same object as the roll button, so the returned list holds
            // dice images that are also clickable.
            dice.Add(roll.gameObject.AddComponent<Image>());
            Label(root, seat + "/Player" + i);
            // Every pin gets the same local position, so all pins of a layout start stacked on one
            // spot.
            Node(root.transform, layout + "/MovableObjects/Pin" + i).transform.localPosition = new Vector3(-205, -224, 0);
        }
        return dice;
    }

    static GameObject PlayerSelectionPrefab()
    {
        // Close and the five buttons below are made with no listener; PlayerSelection reaches the
        // five through its fields.
        GameObject root = Popup("PlayerSelectionPanel", "Content/Close");
        PlayerSelection selection = root.AddComponent<PlayerSelection>();
        selection.TwoPlayer = Btn(root, "Content/SelectTwo");
        selection.ThreePlayer = Btn(root, "Content/SelectThree");
        selection.FourPlayer = Btn(root, "Content/SelectFour");
        selection.Back = Btn(root, "Content/Back");
        selection.GameStart = Btn(root, "Content/Start");
        selection.TwoPlayerNotRound = new Sprite("TwoPlayerNotRound"); selection.TwoPlayerRound = new Sprite("TwoPlayerRound");
        selection.ThreePlayerNotRound = new Sprite("ThreePlayerNotRound"); selection.ThreePlayerRound = new Sprite("ThreePlayerRound");
        selection.FourPlayerNotRound = new Sprite("FourPlayerNotRound"); selection.FourPlayerRound = new Sprite("FourPlayerRound");
        // Only the two-player tab starts with its Round sprite, which matches the two-player mode
        // being the only one left active below.
        foreach (Button tab in new[] { selection.TwoPlayer, selection.ThreePlayer, selection.FourPlayer }) tab.gameObject.AddComponent<Image>();
        selection.TwoPlayer.GetComponent<Image>().sprite = selection.TwoPlayerRound;
        selection.ThreePlayer.GetComponent<Image>().sprite = selection.ThreePlayerNotRound;
        selection.FourPlayer.GetComponent<Image>().sprite = selection.FourPlayerNotRound;
        GameObject[] modes = { Node(root.transform, "Content/TwoPlayer"), Node(root.transform, "Content/ThreePlayer"), Node(root.transform, "Content/FourPlayer") };
        for (int m = 0; m < 3; m++)
            for (int i = 1; i <= m + 2; i++) Field(modes[m], "Player" + i + "/InputField");
        selection.TwoObject = modes[0]; selection.ThreeObject = modes[1]; selection.FourObject = modes[2];
        modes[1].SetActive(false);
        modes[2].SetActive(false);
        return root;
    }

    static System.Func<GameObject> Paths(string name, string child, int count)
    {
        return () =>
        {
            // Each path object gets a SnakePath whose path is the single point zero.
            GameObject root = new GameObject(name);
            for (int i = 1; i <= count; i++)
                Node(root.transform, child + i).AddComponent<SnakePath>().Path = new List<Vector3> { Vector3.zero };
            return root;
        };
    }

    /// <summary>
    /// The object from Host.Asset is registered under the resource path, e.g.
    /// SnakeParent/SnakeParent2.
    /// </summary>
    static void Prefab(string path, System.Func<GameObject> build) { Host.RegisterResource(path, Host.Asset(build)); }

    static GameObject Popup(string name, params string[] buttons)
    {
        GameObject root = new GameObject(name);
        foreach (string b in buttons) Btn(root, b);
        return root;
    }

    static GameObject TextPopup(string name, string textPath, params string[] buttons)
    {
        GameObject root = Popup(name, buttons);
        Label(root, textPath);
        return root;
    }

    static List<Sprite> Faces(string prefix) { return Enumerable.Range(1, 6).Select(i => new Sprite(prefix + i)).ToList(); }

    /// <summary>The object at path under parent, made with its missing parents.</summary>
    static GameObject Node(Transform parent, string path)
    {
        foreach (string part in path.Split('/'))
        {
            Transform next = parent.Find(part);
            if (next == null)
            {
                next = new GameObject(part).transform;
                next.SetParent(parent, false);
            }
            parent = next;
        }
        return parent.gameObject;
    }

    /// <summary>
    /// Each call adds a new Text component, and its text defaults to empty.
    /// </summary>
    static Text Label(GameObject root, string path, string text = "")
    {
        Text label = Node(root.transform, path).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Img(GameObject root, string path) { return Node(root.transform, path).AddComponent<Image>(); }

    static Button Btn(GameObject root, string path, Object target = null, string method = null)
    {
        GameObject g = Node(root.transform, path);
        // An existing Button is reused, so a second Btn call on the same path returns the same
        // button and adds a further listener.
        Button button = g.GetComponent<Button>() ?? g.AddComponent<Button>();
        if (target != null) button.onClick.AddPersistentListener(target, method);
        return button;
    }

    static void Field(GameObject root, string path)
    {
        GameObject g = Node(root.transform, path);
        InputField field = g.AddComponent<InputField>();
        // The field's textComponent is a new Text on a child named Text under the field.
        field.textComponent = Label(g, "Text");
    }
}
