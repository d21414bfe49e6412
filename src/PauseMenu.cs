using UnityEngine;

/// <summary>
/// Sits on the pause menu UI; MenuOff turns that UI off.
/// </summary>
public class PauseMenu : MonoBehaviour
{
    public void MenuOff()
    {
        gameObject.SetActive(false);
    }
}
