/*
 * Loads a scene by name for the Replay and Ok buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainController : MonoBehaviour
{
	public static void SwitchScene(string scene)
	{
		SceneManager.LoadScene(scene);
	}
}
