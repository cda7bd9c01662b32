/*
 * Holds a shared list of Vector3 points, reached through the first instance started.
 */
using System.Collections.Generic;
using UnityEngine;

public class SnakePath : MonoBehaviour
{
    public static SnakePath Instance;

    public List<Vector3> Path;

    void Start()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
}
