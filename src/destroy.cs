using UnityEngine;

public class destroy : MonoBehaviour {
    void Start()
    {
        // Destroys this object 1.5 seconds after Start. Invoke finds the method by its name
        // string.
        Invoke("DestroyThisGameObject", 1.5f);
    }

    // Update is called once per frame
    void Update () {
		
	}

    void DestroyThisGameObject()
    {
        Destroy(gameObject);
    }
}
