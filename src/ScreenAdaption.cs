/*
 * At start, shrinks the parent transform uniformly so the layout fits screens narrower than a
 * fixed reference width-to-height ratio.
 */
using UnityEngine;
using UnityEngine.UI;


public class ScreenAdaption : MonoBehaviour
{
    public static ScreenAdaption Instance;

    public Transform parent;

    // Start is called before the first frame update
    void Start()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        float aspectRatio = (float)Screen.width / Screen.height;
        float referenceRatio = 0.5620609f;
        float currentScale = parent.localScale.x;
        // With an x scale of 1, a ratio of 0.5 gives about 0.89, and a ratio of 0.75 gives about
        // 1.33, which is clamped to 1, so content never grows.
        float Scale = (aspectRatio * currentScale) /  referenceRatio;
        Debug.Log("Scale X =>" + Scale);
        if(Scale > 1.0f)
        {
            Scale = 1.0f;
        }
        parent.localScale = new Vector3(Scale, Scale, Scale);

        Debug.Log("RATIO =>" + aspectRatio);
    }

}
