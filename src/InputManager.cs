/*
 * Raises OnClicked once for each screen touch that begins, checked every frame; other code reaches
 * the one scene instance through a lookup that is cached after its first success.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    static InputManager inputManager;
    public static InputManager Instance //CREATE INSTANCE
    {
        get
        {
            if (inputManager == null)
            {
                inputManager = FindObjectOfType<InputManager>();
            }
            return inputManager;
        }
    }


    public delegate void ClickAction();
    public event ClickAction OnClicked;

    void Awake()
    {
    }

    void Update() ///Auto called
    {
        Touch();
    }

    void Click()
    {
        if (Input.GetMouseButtonDown(0))
        {
            OnClicked();
        }
    }

    void Touch()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            // A touch counts only in the frame it starts, so two fingers landing in the same frame
            // raise the event twice.
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                OnClicked();
            }
        }
    }
}
