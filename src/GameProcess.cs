/*
 * Holds four fixed snakes-and-ladders layouts. Each PatternN call fills parallel lists of square
 * numbers and names, then instantiates that layout's snake and ladder prefabs from Resources under
 * this object. Entry i of SnakeHead, SnakeTail and SnakeName describes one snake, and the ladder
 * lists pair the same way. The lists of each kind must therefore keep the same length and order.
 * Other code reaches them through the static instace.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameProcess : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; later instances leave it unchanged.
    /// </summary>
    public static GameProcess instace;
    GameObject SnakeParent,LadderParent;
    [HideInInspector]
    public List<int> SnakeHead, SnakeTail,LadderHead,LadderTail;
    [HideInInspector]
    public List<string> SnakeName, LadderName;

    private void Awake()
    {
        if (instace == null)
            instace = this;
        
    }
    public void Pattern1()
    {
        // Pattern1 has 8 snakes and 9 ladders.
        SnakeHead = new List<int>() { 19,25,31,46,55,58,74,78};
        SnakeTail = new List<int>() {1,8,13,43,17,39,69,64};
        LadderHead = new List<int>() { 23, 29, 20, 42, 51, 61,66,70,75 };
        LadderTail = new List<int>() { 4, 6, 14, 27, 38, 45, 49, 56,67};

        // The prefab path ends in the pattern number, so when a pattern changes, its art and its
        // square lists must be edited together.
        SnakeParent = Instantiate(Resources.Load("SnakeParent/SnakeParent1")as GameObject);
        LadderParent = Instantiate(Resources.Load("LadderParent/LadderParent1") as GameObject);

        // worldPositionStays false keeps each prefab's own local layout. Sibling indices 2 and 3
        // fix where snakes and ladders sit among this object's children, with ladders directly
        // after snakes.
        SnakeParent.transform.SetParent(transform,false);
        SnakeParent.transform.SetSiblingIndex(2);
        LadderParent.transform.SetParent(transform, false);
        LadderParent.transform.SetSiblingIndex(3);

        // Names line up by index with the head and tail lists above.
        SnakeName = new List<string>() { "Snake1", "Snake2", "Snake3", "Snake4", "Snake5", "Snake6", "Snake7", "Snake8" };
        LadderName = new List<string>() { "Ladder1", "Ladder2", "Ladder3", "Ladder4", "Ladder5", "Ladder6", "Ladder7", "Ladder8","Ladder9" };
    }
    public void Pattern2()
    {
        // Pattern2 has 8 snakes and 8 ladders.
        SnakeHead = new List<int>() { 19, 32, 63, 61, 72, 69, 78,48};
        SnakeTail = new List<int>() { 2, 13, 8, 25, 17, 56, 59,41};
        LadderHead = new List<int>() { 23, 59, 71, 76, 21, 40, 12,51};
        LadderTail = new List<int>() { 10, 47, 55, 57, 4, 30, 6,34};

        SnakeParent = Instantiate(Resources.Load ("SnakeParent/SnakeParent2") as GameObject);
        LadderParent = Instantiate(Resources.Load("LadderParent/LadderParent2") as GameObject);

        SnakeParent.transform.SetParent(transform,false);
        SnakeParent.transform.SetSiblingIndex(2);
        LadderParent.transform.SetParent(transform, false);
        LadderParent.transform.SetSiblingIndex(3);

        SnakeName = new List<string>() { "Snake1", "Snake2", "Snake3", "Snake4", "Snake5", "Snake6", "Snake7", "Snake8" };
        LadderName = new List<string>() { "Ladder1", "Ladder2", "Ladder3", "Ladder4", "Ladder5", "Ladder6", "Ladder7", "Ladder8" };

    }
    public void Pattern3()
    {
        // Pattern3 has 10 snakes and 10 ladders.
        SnakeHead = new List<int>() { 19, 39, 43, 62, 58, 55, 75, 79,26,22};
        SnakeTail = new List<int>() { 16, 32, 28, 45, 49, 52, 68, 64, 9,13 };
        LadderHead = new List<int>() { 73, 65, 68, 48, 51, 29, 15, 10,46,32 };
        LadderTail = new List<int>() { 71, 59, 56, 40, 37, 23, 3, 6, 44,20 };

        SnakeParent = Instantiate(Resources.Load("SnakeParent/SnakeParent3") as GameObject);
        LadderParent = Instantiate(Resources.Load("LadderParent/LadderParent3") as GameObject);

        SnakeParent.transform.SetParent(transform, false);
        SnakeParent.transform.SetSiblingIndex(2);
        LadderParent.transform.SetParent(transform, false);
        LadderParent.transform.SetSiblingIndex(3);


        SnakeName = new List<string>() { "Snake1", "Snake2", "Snake3", "Snake4", "Snake5", "Snake6", "Snake7", "Snake8","Snake9","Snake10" };
        LadderName = new List<string>() { "Ladder1", "Ladder2", "Ladder3", "Ladder4", "Ladder5", "Ladder6", "Ladder7", "Ladder8","Ladder9","Ladder10" };

    }
    public void Pattern4()
    {
        // Pattern4 has 4 snakes and 5 ladders.
        SnakeHead = new List<int>() {72,74,67,79 };
        SnakeTail = new List<int>() { 17,2,4,7 };
        LadderHead = new List<int>() { 73, 75, 77, 60,63 };
        LadderTail = new List<int>() { 16, 3, 5, 24,8};

        SnakeParent = Instantiate(Resources.Load("SnakeParent/SnakeParent4") as GameObject);
        LadderParent = Instantiate(Resources.Load("LadderParent/LadderParent4") as GameObject);

        SnakeParent.transform.SetParent(transform, false);
        SnakeParent.transform.SetSiblingIndex(2);
        LadderParent.transform.SetParent(transform, false);
        LadderParent.transform.SetSiblingIndex(3);

        SnakeName = new List<string>() { "Snake1", "Snake2", "Snake3", "Snake4"};
        LadderName = new List<string>() { "Ladder1", "Ladder2", "Ladder3", "Ladder4","Ladder5"};

    }
    
}
