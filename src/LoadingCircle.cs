using UnityEngine;

public class LoadingCircle : MonoBehaviour
{
    private RectTransform rectComponent;
    private float rotateSpeed = 200f;
    // Start is called before the first frame update
    void Start()
    {
        rectComponent = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        // 200 degrees per second regardless of frame rate, so one turn takes 1.8 s.
        rectComponent.Rotate(0f, 0f, rotateSpeed * Time.deltaTime);
    }
}
