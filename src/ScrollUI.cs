/*
 * Switches the selection area between three sections. Each method shows one panel, hides the other
 * two and disables the button of the section now shown, so only the other two buttons can be
 * pressed. Start opens the ball section only when the game is in its pre-game selection state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollUI : MonoBehaviour
{
    // UI Sections
    public GameObject BallPanel;
    public GameObject MusicPanel;
    public GameObject InAppPanel;

    public Button Ball;
    public Button Music;
    public Button InApp;

    private void Start()
    {
        // Load section
        if (GameManager.Instance.CurrentState == GameManager.GameState.PreGameSelect)
        {
            BallSection();
        }
    }

    public void BallSection()
    {
        BallPanel.SetActive(true);
        MusicPanel.SetActive(false);
        InAppPanel.SetActive(false);

        Ball.interactable = false;
        Music.interactable = true;
        InApp.interactable = true;
    }

    public void MusicSection()
    {
        BallPanel.SetActive(false);
        MusicPanel.SetActive(true);
        InAppPanel.SetActive(false);

        Ball.interactable = true;
        Music.interactable = false;
        InApp.interactable = true;
    }

    public void InAppSection()
    {
        // Unlike the other two sections, this one also shows the selection screen and hides the
        // game-over and main menu screens.
        HUDManager.instance.selectionScreen.SetActive(true);
        HUDManager.instance.GameOverScreen.SetActive(false);
        HUDManager.instance.MainMenuScreen.SetActive(false);
        BallPanel.SetActive(false);
        MusicPanel.SetActive(false);
        InAppPanel.SetActive(true);

        Ball.interactable = true;
        Music.interactable = true;
        InApp.interactable = false;
    }
}
