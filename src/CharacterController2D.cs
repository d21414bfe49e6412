/*
 * Moves the character object sideways or upward each frame from the arrow keys, acting on only one
 * key per frame and checking left first, then right, then up.
 */
using UnityEngine;

public class CharacterController2D : MonoBehaviour
{
    private bool m_Jump;
    public int speed;
    public int jumpHeight;
    public GameObject character;

    void Start()
    {

    }

    void Update()
    {
        if (!m_Jump)
        {
            m_Jump = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("Jump");
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            character.gameObject.transform.position += new Vector3(speed * Time.deltaTime, 0, 0);
            Debug.Log("left");
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            character.gameObject.transform.position += new Vector3(-1 * speed * Time.deltaTime, 0, 0);
            Debug.Log("right");
        }
        else if (Input.GetKey(KeyCode.UpArrow))
        {
            character.gameObject.transform.position += new Vector3(0, jumpHeight, 0);
            m_Jump = true; // This doesn't seem to have an effect. Jump still defaults to false
        }
        // Cleared at the end of every Update, so a jump flag set earlier in the frame never lasts
        // into the next one.
        m_Jump = false;
    }

}
