/*
 * Tracks open UI screens as a stack of GameObjects and drives back navigation. Escape or
 * CloseButton inspects the top screen: gameplay or an empty stack asks MainScreen for
 * confirmation, the winning screen ends the game, and any other screen is popped and destroyed.
 * Ending the game resets the ScoreManager mode flags, destroys all stacked screens and shows the
 * main menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StackManager : MonoBehaviour
{
    /// <summary>
    /// The first instance to wake becomes Instance; later ones are not registered.
    /// </summary>
    public static StackManager Instance = null;
    [HideInInspector]public GameObject Loading;
    public Stack<GameObject> stack = new Stack<GameObject>();
    List<GameObject> StackList = new List<GameObject>();
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        // Runs for every instance, so the stacked screens survive scene loads.
        DontDestroyOnLoad(this.gameObject);
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            BackButtonPress();
        }
    }

    public void CreateLoading(GameObject Parent,string Text)
    {
        // Built once from the "Loading" resource; later calls only change its text.
        if (Loading == null)
        {
            Loading = Instantiate(Resources.Load("Loading")) as GameObject;
            Loading.name = "Loading";
            Loading.transform.SetParent(Parent.transform);
            // Drawn above its siblings, centred, at unit scale.
            Loading.transform.SetAsLastSibling();
            Loading.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
            Loading.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        }
            Loading.transform.Find("Content/Text").GetComponent<UnityEngine.UI.Text>().text = Text;
    }

    public GameObject Pop()
    {
        // On an empty stack, Pop and Peek log and return null rather than throwing.
        if (stack.Count > 0)
        {
            return stack.Pop();
        }
        else
        {
            Debug.Log("Pool is empty!");
            return null;
        }
    }

    public void Push(GameObject obj)
    {
        stack.Push(obj);  
    }

    public GameObject Peek()
    {
        if (stack.Count > 0)
        {
            return stack.Peek();
        }
        else
        {
            Debug.Log("Pool is empty!");
            return null;
        }
    }

    public void CloseButton()
    {
        SoundsManager.instance.PlayUIButtonClickSound();
        BackButtonPress();
    }

    void BackButtonPress()
    {
        if (stack.Count != 0)
        {
            GameObject obj;
            obj = Peek();
            if (obj != null)
            {
                Debug.Log(obj.name);
                // Screens are matched by exact GameObject name, so pushed screens must be named
                // "Gameplay" or "WinningScreen" to get these cases.
                if (obj.name == "Gameplay")
                {
                    MainScreen.instace.AskForConfirmation();
                }
                else if (obj.name == "WinningScreen")
                {
                    GameOver();                    
                }
                else
                {
                    Destroy(Pop());
                }
            }
        }
        else
        {
            MainScreen.instace.AskForConfirmation();
        }
    }

    void GameOver()
    {
        AdmobManager.instance.ShowInterstitial();
        SoundsManager.instance.PlayUIButtonClickSound();
        ScoreManager.instace.IsComputer = false;
        ScoreManager.instace.IsTwoPlayer = false;
        ScoreManager.instace.IsThreePlayer = false;
        ScoreManager.instace.IsFourPlayer = false;
        // Copies the stack into a list, destroys each object, then clears the stack.
        StackList.AddRange(Instance.stack);
        foreach (GameObject obj in StackList)
        {
            Destroy(obj);
        }
        Instance.stack.Clear();
        MainScreen.instace.MainMenu.SetActive(true);
    }
}
