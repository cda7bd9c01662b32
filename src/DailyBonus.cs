/*
 * Runs a bonus pop-up that can be claimed once every 24 hours. The time of the last claim is
 * stored in PlayerPrefs as six integers. On wake, and whenever the panel opens, that time is
 * compared with the current local time. If enough time has passed, the open chest and a claim
 * button are shown; otherwise a countdown starts. Claiming records the new time and starts two
 * coroutines side by side. One counts the score text up by 100 and the other flies 13 coin images.
 * Each ends by re-running the eligibility check, which then starts a fresh countdown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;


public class DailyBonus : MonoBehaviour
{
    public Text text_timeRemaining, text_Claiming;
    public Button button_bonusClaim, close_Button;
    public GameObject dailyBonusPanel;
    public RectTransform dailyBonusRect;
    [Header ("Bonus Effect Elements")]
    public Text scoreText;
    public Image imagePrefab;
    public RectTransform startAnimRect, rewardParentPanel, stopAnimRect;
    public Image magicChest;
    public Sprite chestOpenSprite, chestCloseSprite; 
    /// <summary>
    /// Gates the countdown in Update. SetTimeCounter sets it, and it is cleared when the countdown
    /// reaches zero or the panel closes.
    /// </summary>
    bool showTimeCounter;
    /// <summary>
    /// Collects frame time so the countdown steps roughly once per second.
    /// </summary>
    float deltaTimer;
    /// <summary>
    /// Countdown values, which SetTimeCounter overwrites before the countdown is shown.
    /// </summary>
    int hourRemain = 24, minitRemain = 59, secondRemain = 59;
  

    private void Awake()
    {
        // The "year" key marks an earlier claim. Without it, GetPreviousBonusDate would build a
        // date from zeros, so a first run goes straight to eligible.
        if (PlayerPrefs.HasKey("year"))
        {
            CheckIfEligibleForBonus();
        }
        else {
            EligibleForBonus();

        }
    }
    private void Update()
    {
        if (showTimeCounter)
        {
            // Steps once more than a second has built up. Values are shown without zero padding,
            // e.g. 5:3:9.
            if (deltaTimer>1) {
                text_timeRemaining.text = hourRemain + ":" + minitRemain + ":" + secondRemain;

                // Borrows like a clock, e.g. 1:0:0 becomes 0:59:59. When all three reach zero, the
                // countdown stops and the bonus becomes claimable.
                if (secondRemain == 0)
                {
                    if (minitRemain == 0)
                    {
                        if (hourRemain == 0)
                        {
                            showTimeCounter = false;
                            EligibleForBonus();
                        }
                        else
                        {
                            hourRemain--;
                        }
                        minitRemain = 59;
                    }
                    else
                    {
                        minitRemain--;
                    }
                    secondRemain = 59;

                }
                else
                {
                    secondRemain--;
                }
                deltaTimer = 0;
            }
            deltaTimer += Time.deltaTime;
        }
    }
    void EligibleForBonus()
    {
        Debug.Log("Welcome back, here's a prize for you!");
        // Starts the looping pulse on the bonus rect; ClaimBonus pauses it.
        UIRectScaleAnimations(dailyBonusRect);
        magicChest.sprite = chestOpenSprite;
        text_Claiming.gameObject.SetActive(true);
        button_bonusClaim.gameObject.SetActive(true);
        text_timeRemaining.gameObject.SetActive(false);
    }
    void CheckIfEligibleForBonus()
    {

        TimeSpan dayDiff = DateTime.Now - GetPreviousBonusDate();
        // More than 24 hours since the last claim means eligible. Otherwise the remaining time
        // comes from the elapsed parts, e.g. 2h 10m 5s elapsed gives 21:49:54.
        if (dayDiff.TotalHours > 24)
        {
            EligibleForBonus();
        }
        else
        {
            SetTimeCounter(23 - dayDiff.Hours, 59 - dayDiff.Minutes, 59 - dayDiff.Seconds);
        }
    }
    void SetPreviousBonusDate()
    {
        // Saves the local claim time field by field, under the same keys GetPreviousBonusDate
        // reads back.
        int _year, _month, _day, _hour, _minit, _second;
        DateTime dateTime = DateTime.Now;
        _year = dateTime.Year;
        _month = dateTime.Month;
        _day = dateTime.Day;
        _hour = dateTime.Hour;
        _minit = dateTime.Minute;
        _second = dateTime.Second;

        PlayerPrefs.SetInt("year", _year);
        PlayerPrefs.SetInt("month", _month);
        PlayerPrefs.SetInt("day", _day);
        PlayerPrefs.SetInt("hour",_hour);
        PlayerPrefs.SetInt("minit", _minit);
        PlayerPrefs.SetInt("second", _second);
    }
    /// <summary>
    /// Every caller reaches this only after the year key exists, either behind a HasKey check or
    /// after ClaimBonus has stored the time.
    /// </summary>
    DateTime GetPreviousBonusDate()
    {
        int _year, _month, _day, _hour, _minit, _second;

        _year = PlayerPrefs.GetInt("year");
        _month = PlayerPrefs.GetInt("month");
        _day = PlayerPrefs.GetInt("day");
        _hour = PlayerPrefs.GetInt("hour");
        _minit = PlayerPrefs.GetInt("minit");
        _second = PlayerPrefs.GetInt("second");
        return new DateTime(_year, _month, _day,_hour,_minit,_second);
    }
    void SetTimeCounter(int hourLast, int minitLast, int secondLast)
    {
        hourRemain = hourLast;
        minitRemain = minitLast;
        secondRemain = secondLast;
        showTimeCounter = true;
        text_timeRemaining.gameObject.SetActive(true);
    }
    public void ClaimBonus()
    {
        // The claim is recorded first so the eligibility checks at the end of both coroutines see
        // the new time. The close button stays disabled until whichever coroutine finishes first
        // re-enables it.
        SetPreviousBonusDate();
        close_Button.interactable = false;
        button_bonusClaim.gameObject.SetActive(false);
        text_Claiming.gameObject.SetActive(false);
        Debug.Log("Congats you got 100 coins");
        StartCoroutine(ScoreIncreasEffect());
        StartCoroutine(StartCoinAnim());
        LeanTween.pause(dailyBonusRect.gameObject);
    }
    public void CloseBonusPanel()
    {

        SoundsManager.instance.PlayUIButtonClickSound();
        MainScreen.instace.transform.Find("ButtonMoreCoins").gameObject.SetActive(true);
        showTimeCounter = false;
        dailyBonusPanel.SetActive(false);
    }
    public void InitializeDailyBonus()
    {
        // Opens only when both the panel and the PanelBack object two levels up are inactive, so
        // repeated taps or an open back panel do nothing.
        if (!dailyBonusPanel.activeSelf && !dailyBonusPanel.transform.parent.parent.Find("PanelBack").gameObject.activeSelf)
        {
            MainScreen.instace.transform.Find("ButtonMoreCoins").gameObject.SetActive(false);
            SoundsManager.instance.PlayUIButtonClickSound();
            GameUIController.instace.AnimationPopUpPanel(dailyBonusRect.parent.gameObject);
            InputController.instace.DisableInput(1f);
            StartCoroutine(ShowRewardPopUp());
        }
    }
    IEnumerator ShowRewardPopUp() {

        // Input is blocked for one second from InitializeDailyBonus, and the panel itself appears
        // half a second in.
        yield return new WaitForSeconds(0.5f);
        SoundsManager.instance.PopUpSoundSound();
        dailyBonusPanel.SetActive(true);
        dailyBonusPanel.transform.Find("BlackBg").GetComponent<Animator>().SetTrigger("DAILYBONUS");
        // The claim controls stay hidden unless EligibleForBonus shows them again.
        button_bonusClaim.gameObject.SetActive(false);
        text_Claiming.gameObject.SetActive(false);

        if (PlayerPrefs.HasKey("year"))
        {
            CheckIfEligibleForBonus();
        }
        else
        {
            EligibleForBonus();
        }
    }
    IEnumerator StartCoinAnim() {
        List<Image> imageClones = new List<Image>();
        for (int i = 0; i < 13; i++)
        {
            // Clones start at a random point within 60 units. SetParent with worldPositionStays
            // false keeps that as their local offset inside rewardParentPanel.
            Image clone = Instantiate(imagePrefab, Random.insideUnitCircle * 60f,imagePrefab.rectTransform.localRotation);
            clone.rectTransform.SetParent(rewardParentPanel, false);
            imageClones.Add(clone);
        }
        for (int j = 0; j < imageClones.Count; j++) {
            // Each coin flies to stopAnimRect over one second and then destroys itself. Starts are
            // 0.005 s apart, and the loop does not wait for the flights to end.
            LeanTween.move(imageClones[j].rectTransform, stopAnimRect.localPosition, 1).setDestroyOnComplete(true);
            yield return new WaitForSeconds(0.005f);
        }
        SoundsManager.instance.PlayCoinCollectionSound();
        imageClones.Clear();
        CheckIfEligibleForBonus();
        scoreText.text = ScoreManager.instace.GetCurrentScore().ToString();
        magicChest.sprite = chestCloseSprite;
        close_Button.interactable = true;
    }
    IEnumerator ScoreIncreasEffect() {

        int Coin = 100;
        int tempScore = ScoreManager.instace.GetCurrentScore();
        // Shows every value from the current score to the current score plus 100, one per frame
        // (101 iterations). Only then are the 100 coins added to ScoreManager.
        for (int i = tempScore; Coin >= 0; i++)
        {
            scoreText.text = i.ToString();
            Coin--;

            SoundsManager.instance.PlayCoinSound();
            yield return new WaitForEndOfFrame();
        }
        
        ScoreManager.instace.IncreaseCurrentScore(100);
        CheckIfEligibleForBonus();
        close_Button.interactable = true;
    }

    public void UIRectScaleAnimations(RectTransform rectToAnimate)
    {
        float deltaSize = 0.2f;
        var target = new Vector3(rectToAnimate.localScale.x + deltaSize, rectToAnimate.localScale.y + deltaSize, rectToAnimate.localScale.z + deltaSize);

        // The target is the current scale plus 0.2 on each axis, e.g. 1 becomes 1.2. Skipping when
        // a tween is already running stops repeated calls from stacking loops or raising the base
        // scale.
        if (!LeanTween.isTweening(rectToAnimate))
            LeanTween.scale(rectToAnimate, target, .3f).setEase(LeanTweenType.easeInOutBack).setLoopCount(-1);
    }

}
