using UnityEngine;

public class MainMenuUI : MonoBehaviour
{
    /// <summary>
    /// Bound to the tap-to-play control on the main menu.
    /// </summary>
    public void TouchToPlay()
    {
        GameManager.Instance.ChangeGameState(GameManager.GameState.Gameplay); ///CHANGE GAME STATE TO GAMEPLAY
    }
}
