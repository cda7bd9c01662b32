using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(LoadNewScene());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator LoadNewScene() {
        // Keeps the splash up for 3 seconds, then loads build index 1.
        yield return new WaitForSeconds(3f);
        AsyncOperation async=Application.LoadLevelAsync(1);
        while (!async.isDone) {
            yield return null;
        }
    }
}
