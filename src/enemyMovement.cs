using UnityEngine;

public class enemyMovement : MonoBehaviour
{
    private bool isColliding;
    private bool goingLeft;
    // Use this for initialization
    void Start()
    {
        isColliding = false;
        goingLeft = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Moves 0.03 units per frame, not per second, so speed follows the frame rate: 1.8 units a
        // second at 60 fps.
        if (goingLeft) { this.transform.position += new Vector3(0.03f, 0, 0); } // goomba's right
        else { this.transform.position += new Vector3(-0.03f, 0, 0); } // goomba's left
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Only objects tagged enemy or friend turn; every hit on a wall, enemy or friend flips
        // goingLeft, and isColliding is then its opposite.
        if (this.gameObject.tag.Equals("enemy") || this.gameObject.tag.Equals("friend")) { // we don't care about how things affect other game objects, only how two colliding objects affect the 'current' object.
            if(goingLeft && (collision.gameObject.tag.Equals("wall") || collision.gameObject.tag.Equals("enemy") || collision.gameObject.tag.Equals("friend"))) { isColliding = true; goingLeft = false; Debug.Log("isColliding and left"); } // write a debug line so you can see if the correct part of the code was hit.
            else if(!goingLeft && (collision.gameObject.tag.Equals("wall") || collision.gameObject.tag.Equals("enemy") || collision.gameObject.tag.Equals("friend"))) { isColliding = false; goingLeft = true; Debug.Log("isColliding and right"); }
        }
    }

    public bool getIsColliding() { return isColliding; }
    public bool getGoingLeft() { return goingLeft; }
}
