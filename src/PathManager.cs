/*
 * Shows one of four path sprites and places stars and power-ups on child transforms of the visible
 * path. OnEnable subscribes to spawn events from WorldManager and mode events from GameManager.
 * pathNumber, set by GeneratePath, is the index every spawn method uses, so a spawn before any
 * GeneratePath call lands on path 0. TripMode puts two stars on neighbouring children, and
 * returning to Normal clears stars and hides the other paths.
 */
using UnityEngine;
using UnityEngine.UI;

public class PathManager : MonoBehaviour
{
	int pathNumber;
	int path1;
	int path2;

	private static PathManager pathManager;

	public static PathManager Instance
	{
		get
		{
			if (pathManager == null)
			{
				pathManager = FindObjectOfType<PathManager>();
			}

			return pathManager;
		}
	}

	/// <summary>
	/// Indexed 0..3 by the loop and Random.Range(0, 4). Each entry needs a SpriteRenderer and
	/// children 0..4, which are used as spawn points.
	/// </summary>
	public GameObject[] paths;

	public GameObject currentPath;


	void Start()
	{

	}


	private void OnEnable()
	{
		// WorldManager.instance and GameManager.Instance must already resolve when this object is
		// enabled.
		WorldManager.instance.Spawn += SpawnStar;
		WorldManager.instance.SlowDown += SpawnSlowDown;
		WorldManager.instance.TripMode += SpawnTripMode;
		GameManager.Instance.TripMode += Tripmode;
		GameManager.Instance.Normal += NormalMode;
	}

	public void GeneratePath()
	{
		pathNumber = Random.Range(0, 4);
		SpawnPath();

		if (GameManager.Instance.CurrentMode == GameManager.GameMode.TripMode)
		{
			SpawnStar();
		}
	}

	void Tripmode()
	{
		SpawnStar();
	}

	void NormalMode()
	{
		StarManager.Disable();
		// Hides every path except the current one and resets all tints to white, undoing any
		// clearing by BlinkSwitch.
		for (int i = 0; i < 4; i++)
		{
			if (i != pathNumber)
				paths[i].GetComponent<SpriteRenderer>().enabled = false;
			paths[i].GetComponent<SpriteRenderer>().color = Color.white;
		}
	}

	/// <summary>
	/// Each call flips paths[path2] between white and fully transparent, so calling it repeatedly
	/// makes that path blink.
	/// </summary>
	public void BlinkSwitch()
	{
		if (paths[path2].GetComponent<SpriteRenderer>().color == Color.white)
		{
			paths[path2].GetComponent<SpriteRenderer>().color = Color.clear;
		}
		else
		{
			paths[path2].GetComponent<SpriteRenderer>().color = Color.white;
		}
	}

	void SpawnPath()
	{
		paths[pathNumber].GetComponent<SpriteRenderer>().enabled = true;
	}

	public void DisablePath()
	{
		paths[pathNumber].GetComponent<SpriteRenderer>().enabled = false;
	}

	public void UpdatePath(Transform ball)
	{
		currentPath.transform.position = ball.transform.position;
	}

	void SpawnStar()
	{
		if (GameManager.Instance.CurrentMode == GameManager.GameMode.TripMode)
		{
			// Rolls child 1..3, so a first star never sits on child 0; in TripMode the second star
			// goes on the next child.
			int starPosition = Random.Range(1, 4);
			StarManager.Spawn(paths[pathNumber].transform.GetChild(starPosition).transform.position, pathNumber, starPosition);
			SpawnSecondStar(starPosition);
		}
		else
		{
			int starPosition = Random.Range(1, 4);
			StarManager.Spawn(paths[pathNumber].transform.GetChild(starPosition).transform.position, pathNumber, starPosition);
		}
	}

	void SpawnSecondStar(int starPosition)
	{
		// Moves to the following child, e.g. 3 becomes 4, which is why each path needs a fifth
		// child.
		switch (starPosition)
		{
			case 1:
				starPosition = 2;
				break;
			case 2:
				starPosition = 3;
				break;
			case 3:
				starPosition = 4;
				break;
			case 4:
				starPosition = 1;
				break;
		}
		StarManager.Spawn(paths[pathNumber].transform.GetChild(starPosition).transform.position, pathNumber, starPosition);
	}

	void SpawnSlowDown()
	{
		// Power-ups can use child 0..3, unlike stars.
		int powerUpPosition = Random.Range(0, 4);
		SlowDown.Spawn(paths[pathNumber].transform.GetChild(powerUpPosition).transform.position, pathNumber, powerUpPosition);
	}

	void SpawnTripMode()
	{
		int powerUpPosition = Random.Range(0, 4);
		TripMode.Spawn(paths[pathNumber].transform.GetChild(powerUpPosition).transform.position, pathNumber, powerUpPosition);
	}
}
