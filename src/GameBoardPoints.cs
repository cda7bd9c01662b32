/*
 * Holds the screen positions of the board's squares in play order, from the square closest to the
 * player to the last one. Positions are added in Start, so the list is empty before then.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameBoardPoints : MonoBehaviour {
	/// <summary>
	/// Set in Awake only when still null, so the first instance to wake is the one other code
	/// reaches.
	/// </summary>
	public static GameBoardPoints instace;
	/// <summary>
	/// Hidden from the Inspector and filled in code, so any values entered in the editor are not
	/// used.
	/// </summary>
	[HideInInspector]
	public List<Vector3> waypoints = new List<Vector3> ();
	// Use this for initialization
	void Awake()
	{
		// The static is set here rather than in Start, so other objects can find the instance
		// before its list is filled.
		if (instace == null) {
			instace= this;
		}
	}
	/// <summary>
	/// Adds 81 points, in 9 rows of 9. Rows alternate direction, so each square sits next to the
	/// one before it. For example, index 8 is (205,-224), and index 9 is (205,-162), directly above
	/// it. Index 12 is (51,-162).
	/// </summary>
	void Start () {
		// Index 0 is the bottom-left square. Columns are spaced about 51 units apart, from -205 to
		// 205.
		waypoints.Add (new Vector3 (-205,-224,0)); // Closet to Player
		waypoints.Add (new Vector3 (-153,-224,0));
		waypoints.Add (new Vector3 (-102,-224,0));
		waypoints.Add (new Vector3 (-51,-224,0));
		waypoints.Add (new Vector3 (00,-224,0));
		waypoints.Add (new Vector3 (51,-224,0));
		waypoints.Add (new Vector3 (102,-224,0));
		waypoints.Add (new Vector3 (153,-224,0));
		waypoints.Add (new Vector3 (205,-224,0));

		// The second row runs right to left, starting above the end of the first row.
		waypoints.Add (new Vector3 (205,-162,0));
		waypoints.Add (new Vector3 (153,-162,0));
		waypoints.Add (new Vector3 (102,-162,0));
		waypoints.Add (new Vector3 (51,-162,0));
		waypoints.Add (new Vector3 (00,-162,0));
		waypoints.Add (new Vector3 (-51,-162,0));
		waypoints.Add (new Vector3 (-102,-162,0));
		waypoints.Add (new Vector3 (-153,-162,0));
		waypoints.Add (new Vector3 (-205,-162,0));

		// Even-numbered rows, counting from 0, run left to right and odd-numbered rows run right
		// to left. Row heights are spaced about 60 units apart.
		waypoints.Add (new Vector3 (-205,-102,0));
		waypoints.Add (new Vector3 (-153,-102,0));
		waypoints.Add (new Vector3 (-102,-102,0));
		waypoints.Add (new Vector3 (-51,-102,0));
		waypoints.Add (new Vector3 (00,-102,0));
		waypoints.Add (new Vector3 (51,-102,0));
		waypoints.Add (new Vector3 (102,-102,0));
		waypoints.Add (new Vector3 (153,-102,0));
		waypoints.Add (new Vector3 (205,-102,0));

		waypoints.Add (new Vector3 (205,-40,0));
		waypoints.Add (new Vector3 (153,-40,0));
		waypoints.Add (new Vector3 (102,-40,0));
		waypoints.Add (new Vector3 (51,-40,0));
		waypoints.Add (new Vector3 (00,-40,0));
		waypoints.Add (new Vector3 (-51,-40,0));
		waypoints.Add (new Vector3 (-102,-40,0));
		waypoints.Add (new Vector3 (-153,-40,0));
		waypoints.Add (new Vector3 (-205,-40,0));

		waypoints.Add (new Vector3 (-205,20,0));
		waypoints.Add (new Vector3 (-153,20,0));
		waypoints.Add (new Vector3 (-102,20,0));
		waypoints.Add (new Vector3 (-51,20,0));
		waypoints.Add (new Vector3 (00,20,0));
		waypoints.Add (new Vector3 (51,20,0));
		waypoints.Add (new Vector3 (102,20,0));
		waypoints.Add (new Vector3 (153,20,0));
		waypoints.Add (new Vector3 (205,20,0));

		waypoints.Add (new Vector3 (205,82,0));
		waypoints.Add (new Vector3 (153,82,0));
		waypoints.Add (new Vector3 (102,82,0));
		waypoints.Add (new Vector3 (51,82,0));
		waypoints.Add (new Vector3 (00,82,0));
		waypoints.Add (new Vector3 (-51,82,0));
		waypoints.Add (new Vector3 (-102,82,0));
		waypoints.Add (new Vector3 (-153,82,0));
		waypoints.Add (new Vector3 (-205,82,0));

		waypoints.Add (new Vector3 (-205,141,0));
		waypoints.Add (new Vector3 (-153,141,0));
		waypoints.Add (new Vector3 (-102,141,0));
		waypoints.Add (new Vector3 (-51,141,0));
		waypoints.Add (new Vector3 (00,141,0));
		waypoints.Add (new Vector3 (51,141,0));
		waypoints.Add (new Vector3 (102,141,0));
		waypoints.Add (new Vector3 (153,141,0));
		waypoints.Add (new Vector3 (205,141,0));

		waypoints.Add (new Vector3 (205,203,0));
		waypoints.Add (new Vector3 (153,203,0));
		waypoints.Add (new Vector3 (102,203,0));
		waypoints.Add (new Vector3 (51,203,0));
		waypoints.Add (new Vector3 (00,203,0));
		waypoints.Add (new Vector3 (-51,203,0));
		waypoints.Add (new Vector3 (-102,203,0));
		waypoints.Add (new Vector3 (-153,203,0));
		waypoints.Add (new Vector3 (-205,203,0));

		// The top row, indices 72 to 80, runs left to right, so the final square at index 80 is
		// (205,262).
		waypoints.Add (new Vector3 (-205,262,0));
		waypoints.Add (new Vector3 (-153,262,0));
		waypoints.Add (new Vector3 (-102,262,0));
		waypoints.Add (new Vector3 (-51,262,0));
		waypoints.Add (new Vector3 (00,262,0));
		waypoints.Add (new Vector3 (51,262,0));
		waypoints.Add (new Vector3 (102,262,0));
		waypoints.Add (new Vector3 (153,262,0));
		waypoints.Add (new Vector3 (205,262,0));
	}
}
