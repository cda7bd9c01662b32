/*
 * Moves an indicator next to one of four player positions and keeps it bobbing with a ping-pong
 * tween. Other code calls ShowHelp through the static instace.
 */
using UnityEngine;

public class HelpIndicator : MonoBehaviour
{
    public static HelpIndicator instace;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void Awake()
    {
        if (instace == null)
            instace = this;
    }
    /// <summary>
    /// Player1 and Player2 sit at y -230 rotated 90 degrees, and Player3 and Player4 at y 280
    /// rotated -90, with x at -105 or 105. Any other string leaves the current position and tween
    /// unchanged.
    /// </summary>
    public void ShowHelp(string Player)
    {
        if (Player == "Player1")
        {
            // The old loop is cancelled before moving, so the new bob starts from the new spot.
            StopAnimation();
            GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-105f, -230f, 0f);
            GetComponent<RectTransform>().eulerAngles = new Vector3(0f, 0f, 90f);
            StartAnimation();
        }
        else if (Player == "Player2")
        {
            StopAnimation();
            GetComponent<RectTransform>().anchoredPosition3D = new Vector3(105f, -230f, 0f);
            GetComponent<RectTransform>().eulerAngles = new Vector3(0f, 0f, 90f);
            StartAnimation();

        }
        else if (Player == "Player3")
        {
            StopAnimation();
            GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-105f, 280f, 0f);
            GetComponent<RectTransform>().eulerAngles = new Vector3(0f, 0f, -90f);
            StartAnimation();

        }
        else if (Player == "Player4")
        {
            StopAnimation();
            GetComponent<RectTransform>().anchoredPosition3D = new Vector3(105f, 280f, 0f);
            GetComponent<RectTransform>().eulerAngles = new Vector3(0f, 0f, -90f);
            StartAnimation();
        }
    }
    void StartAnimation()
    {
        // Bobs 10 units above the current local y over 0.2 s and back, looping until cancelled.
        float endPoint = GetComponent<RectTransform>().localPosition.y + 10;
        LeanTween.moveLocalY(gameObject, endPoint, .2f).setEase(LeanTweenType.linear).setLoopPingPong();
    }
    void StopAnimation()
    {
        LeanTween.cancel(gameObject);
    }
}
