using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cycles through objects, keeping exactly one active; with three objects the index runs 0, 1, 2,
/// 0.
/// </summary>
public class CameraSwitch : MonoBehaviour
{
    public GameObject[] objects;        // The game objects/cameras to switch between
    public Text text;                   // The text to be displayed - currently camera identifier
    private int m_CurrentActiveObject;  // The index of the active game object/camera
    
    /// <summary>
    /// Needs at least one object and an assigned text; it shows the stored index, which is 0 on the
    /// first enable.
    /// </summary>
    private void OnEnable()
    {
        // Getting the name of the game object - camera identifier
        text.text = objects[m_CurrentActiveObject].name;
    }
    
    // Function to switch cameras
    public void NextCamera()
    {
        // Keeping track of the active camera, holding its number
        // If the current camera number plus one is less than the total number of cameras
        // Set camera to this number plus one
        // Else-set back to camera one
        int nextactiveobject = m_CurrentActiveObject + 1 < objects.Length ? m_CurrentActiveObject + 1 : 0;

        // Setting the active camera
        // Objects are the cameras that the player can select between - only one is active
        for (int i = 0; i < objects.Length; i++)
            objects[i].SetActive(i == nextactiveobject);
            
        // Stored only after the loop, so the saved index always matches the one object left
        // active.
        m_CurrentActiveObject = nextactiveobject;
        
        // Text is written to match the camera - easier for testing purposes
        text.text = objects[m_CurrentActiveObject].name;
    }
}
