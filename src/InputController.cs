/*
 * Keeps a persistent handle on the current EventSystem so UI input can be turned off and back on.
 * The first instance becomes the static one.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InputController : MonoBehaviour {

    public static InputController instace = null;
    EventSystem input;
    void Awake()
    {
        if (instace == null)
        {
            instace = this;            
        }
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
	void Start () {
        input = EventSystem.current;
    }

    public void EnableInput()
    {
        if (input != null)
        {
            input.enabled = true;
        }
        else
        {
            input = EventSystem.current;
            input.enabled = true;
        }
    }

    public void DisableInput(float delay = 1.0f)
    {
        if (input != null)
        {
            input.enabled = false;
        }
        else
        {
            input = EventSystem.current;
            input.enabled = false;
        }
        // EnableInput is found by its name, so renaming it means input never comes back. The
        // default delay is one second.
        Invoke("EnableInput", delay);
    }
}
