/*
 * Reloads the first of the currently loaded scenes, by its path, whenever this object receives a
 * pointer click.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class LevelReset : MonoBehaviour, IPointerClickHandler
{

    public void OnPointerClick(PointerEventData data)
    {
        SceneManager.LoadScene(SceneManager.GetSceneAt(0).path); //resets the game levels
    }

    void Update()
    {

    }
}
