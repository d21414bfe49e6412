using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneAndURLLoader : MonoBehaviour
{

    PauseMenu m_PauseMenu;

    /// <summary>
    /// A PauseMenu must exist on this object or a child, because SceneLoad calls it without a null
    /// check.
    /// </summary>
    void Awake()
    {
        //Gets the child off this object that holds the Pause Manager script
        m_PauseMenu = GetComponentInChildren<PauseMenu>();
    }

    //Function to load a scene
    public void SceneLoad(string sceneName)
    {
        //The Pause Menu script is called to disable the Pause Menu UI
        m_PauseMenu.MenuOff();
        //The game loads the scene using the string name from the UI button 
        SceneManager.LoadScene(sceneName);
    }

    //Function to load a URL
    public void LoadURL(string url)
    {
        //Load the URL referred to by the specified string
        Application.OpenURL(url);
    }
}
