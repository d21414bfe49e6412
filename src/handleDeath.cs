/*
 * Tracks the player's lives and points and reacts to each 2D collision according to the tag of the
 * object that was hit. A single collision handler branches on that tag. Stomping a head squashes
 * and removes its parent. Enemies, flowers and bad blocks cost a life or the grown state. Blocks
 * turn gray, some after releasing an item. Pickups grow the player or add points. Falling to the
 * bottom or reaching an exit loads a scene. The grown flag set by the grow item is shared by every
 * damaging branch, and lives and points are written back to the two UI texts after each change.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class handleDeath : MonoBehaviour {
    public GameObject player;
    public Text livesText;
    /// <summary>
    /// Copied from lives in Start so that die can restore the count that was set in the inspector.
    /// </summary>
    int startingLives;
    public int lives;
    public int points;

    public Text pointsText;

    public Sprite defaultBlock;
    public GameObject enemyArray;
    public GameObject friendArray;

    /// <summary>
    /// Set by a growItem pickup; a damaging hit clears it instead of taking a life.
    /// </summary>
    bool grown;
    private Vector3 cameraScale;
    public GameObject camera;
    /// <summary>
    /// Runs once before the first frame: writes both labels, saves the starting lives and caches
    /// the camera scale. The points label shows 0 whatever value points holds.
    /// </summary>
    void Start () {
        livesText.text = "lives: " + lives;
        pointsText.text = "points: " + 0;
        startingLives = this.lives;
        grown = false;
        cameraScale = camera.transform.localScale;

    }


	void Update () {
		
	}

    /// <summary>
    /// Tags are tested in order and only the first match runs. Hit objects are retagged
    /// "deadEnemy", which matches no branch, so a head, block or friend is handled only once.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.tag.Equals("enemyHead") ) {
            points++;
            // Flattens the enemy's parent object, and the negative x also mirrors it.
            collision.gameObject.transform.parent.localScale = new Vector3(-0.18f,0.05f,1.0f);
            collision.gameObject.transform.parent.tag = "deadEnemy";
            // Turning the body dynamic with gravity 100 makes the squashed enemy fall fast during
            // the two seconds before its components are destroyed.
            collision.gameObject.transform.parent.gameObject.GetComponent<Rigidbody2D> ().isKinematic=false;
            collision.gameObject.transform.parent.gameObject.GetComponent<Rigidbody2D> ().gravityScale = 100;
            pointsText.text = "points: " + points;
            Debug.Log("enemyHead touched");
            collision.gameObject.tag = "deadEnemy";

            Destroy(collision.gameObject.transform.parent.GetComponent<SpriteRenderer>(), 2);
            Destroy(collision.gameObject.transform.parent.GetComponent<Rigidbody2D>(), 2);
            Destroy(collision.gameObject.transform.parent.GetComponent <BoxCollider2D>(), 2);
            Destroy(collision.gameObject.transform.parent.GetComponent<BoxCollider2D>(), 2);
            //destroy all child
           
            GameObject[] children = new GameObject[collision.gameObject.transform.parent.gameObject.transform.childCount];
            for (int i = 0; i < collision.gameObject.transform.parent.gameObject.transform.childCount; i++)
                children[i] = collision.gameObject.transform.parent.gameObject.transform.GetChild(i).gameObject;
            // The children are first collected into an array, then each is scheduled for
            // destruction two seconds later, together with the parent.
            foreach (GameObject child in children) {
                collision.gameObject.tag = "deadEnemy";
                Destroy(child, 2);
            }

            Destroy(collision.gameObject.transform.parent.gameObject, 2);

        } else if ( collision.gameObject.tag.Equals("enemy")) {

            // When not grown, each hit takes one life while lives remain; at zero the scene
            // reloads. For example, with 1 life the first hit leaves 0 and the next hit reloads.
            if (!grown) {
                if (lives > 0) {
                    lives--;
                    livesText.text = "lives: " + lives;
                    Debug.Log("enemy touched");
                    // Knocks this object 1 unit left and 1 unit up after the hit.
                    transform.position = transform.position + new Vector3(-1.0f, 1.0f, 0);
                } else {
                    Scene scene = SceneManager.GetActiveScene();
                    SceneManager.LoadScene(scene.buildIndex);
                }

            } else {

                // A grown player loses the growth instead of a life and is knocked left and up.
                transform.position = transform.position + new Vector3(-1.0f, 1.0f, 0);
                grown = false;


                // The sign of the x scale holds the facing direction, so the shrunken scale keeps
                // it with a height of 2.03.
                if (transform.localScale.x > 0) {
                    transform.localScale = new Vector3(1, 2.03f, 0);

                }
                else {
                    transform.localScale = new Vector3(-1, 2.03f, 0);
                }

            }



        } else if (collision.gameObject.tag.Equals("questionBlock") || collision.gameObject.tag.Equals("coinBlock")) {
            Debug.Log("questionBlock touched");
            // Spawns the block's item 1.5 units above the block's centre at z 0.
            Instantiate(collision.gameObject.GetComponent<blockProperties>().item, new Vector3 (collision.gameObject.transform.position.x, collision.gameObject.transform.position.y+1.5f,0.0f) , Quaternion.identity);
            // Retagging means a second touch of this block spawns nothing.
            collision.gameObject.tag = "deadEnemy";
            collision.gameObject.GetComponent<SpriteRenderer>().sprite = defaultBlock;
            collision.gameObject.GetComponent<SpriteRenderer>().color = Color.gray;

        }
        //floating block
        else if( collision.gameObject.tag.Equals("floatingBlock")) {
            Debug.Log("floatingBlock touched");

            collision.gameObject.tag = "deadEnemy";
            
            collision.gameObject.GetComponent<SpriteRenderer>().sprite = defaultBlock;
            collision.gameObject.GetComponent<SpriteRenderer>().color = Color.gray;

        }
        else if (collision.gameObject.tag.Equals( "growItem")) {
            Debug.Log("growItem touched");
            // A second grow item while already grown is still consumed below but has no effect.
            if (grown) {

            } else {
                // Lifts the player 2 units before applying the larger 1.5 by 2.5 scale.
                transform.position += new Vector3(0f, 2.0f, 0f);
                transform.localScale = new Vector3(1.5f,2.5f, 0);
                grown = true;
            }
            Destroy(collision.gameObject);

        }
        else if (collision.gameObject.tag.Equals("coin")) {
            Debug.Log("coin touched");

            Destroy(collision.gameObject);
            points++;
            pointsText.text = "points: " + points;
        } else if (collision.gameObject.tag.Equals("flower")) {
            // Follows the same life rules as an enemy, but the knock-back moves the player field 2
            // units left and 1 unit up, while losing growth pushes this object 1 unit right and 1
            // unit up.
            if (!grown) {
                if (lives > 0) {
                    lives--;
                    livesText.text = "lives: " + lives;
                    player.transform.position = player.transform.position + new Vector3(-2.0f, 1.0f, 0);
                } else {
                    Scene scene = SceneManager.GetActiveScene();
                    SceneManager.LoadScene(scene.buildIndex);
                }

            } else {
                if (transform.localScale.x > 0) {
                    transform.localScale = new Vector3(1, 2.03f, 0);

                } else {
                    transform.localScale = new Vector3(-1, 2.03f, 0);

                }

                transform.position = transform.position + new Vector3(1.0f, 1.0f, 0);
                grown = false;
            }


        } else if (collision.gameObject.tag.Equals("bottom")) {
            // Reloads the current scene at once, whatever lives remain.
            Scene scene = SceneManager.GetActiveScene();
            SceneManager.LoadScene(scene.buildIndex);
        } else if (collision.gameObject.tag.Equals("exit")) {
            Scene scene = SceneManager.GetActiveScene();
            // Exits alternate between build indices 0 and 1; an exit in any other scene leads to
            // index 0.
            if (scene.buildIndex == 0) {
                SceneManager.LoadScene(1);
            } else {
                SceneManager.LoadScene(0);
            }
        } else if (collision.gameObject.tag.Equals("badBlock")) {
            // Same life rules again, with a knock-back of 2 units left and 10 units up for the
            // player field, or 1 unit right when only the growth is lost.
            if (!grown) {
                if (lives > 0) {
                    lives--;
                    livesText.text = "lives: " + lives;
                    player.transform.position = player.transform.position + new Vector3(-2.0f, 10.0f, 0);
                } else {
                    SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);

                }

            } else {
                if (transform.localScale.x > 0) {
                    transform.localScale = new Vector3(1, 2.03f, 0);

                } else {
                    transform.localScale = new Vector3(-1, 2.03f, 0);

                }

                transform.position = transform.position + new Vector3(1.0f, 0.0f, 0);
                grown = false;
            }
        }
        
        
        
        
        else if (collision.gameObject.tag.Equals("friendHead")) {
            // Mirrors the enemyHead branch but takes a point away, so points can drop below zero.
            points--;
            collision.gameObject.transform.parent.localScale = new Vector3(-0.18f,0.05f,1.0f);
            collision.gameObject.transform.parent.tag = "deadEnemy";
            collision.gameObject.transform.parent.gameObject.GetComponent<Rigidbody2D> ().isKinematic=false;
            collision.gameObject.transform.parent.gameObject.GetComponent<Rigidbody2D> ().gravityScale = 100;
            pointsText.text = "points: " + points;
            Debug.Log("friendHead touched");
            collision.gameObject.tag = "deadEnemy";


            Destroy(collision.gameObject.transform.parent.GetComponent<SpriteRenderer>(), 2);
            Destroy(collision.gameObject.transform.parent.GetComponent<Rigidbody2D>(), 2);
            Destroy(collision.gameObject.transform.parent.GetComponent <BoxCollider2D>(), 2);
            Destroy(collision.gameObject.transform.parent.GetComponent<BoxCollider2D>(), 2);
            //destroy all child
           
            GameObject[] children = new GameObject[collision.gameObject.transform.parent.gameObject.transform.childCount];
            for (int i = 0; i < collision.gameObject.transform.parent.gameObject.transform.childCount; i++)
                children[i] = collision.gameObject.transform.parent.gameObject.transform.GetChild(i).gameObject;
            foreach (GameObject child in children) {
                collision.gameObject.tag = "deadEnemy";
                Destroy(child, 2);
            }

            Destroy(collision.gameObject.transform.parent.gameObject, 2);

        }
        else if( collision.gameObject.tag.Equals("friend") ) {
            // Adds a point. The parent's components and the children go after 0.5 seconds, and the
            // parent object itself after 2.
            points++;
            pointsText.text = "points: " + points;

            Debug.Log("friend touched");
            Destroy(collision.gameObject.transform.parent.GetComponent<SpriteRenderer>(), 0.5f);
            Destroy(collision.gameObject.transform.parent.GetComponent<Rigidbody2D>(), 0.5f);
            Destroy(collision.gameObject.transform.parent.GetComponent<BoxCollider2D>(), 0.5f);
            Destroy(collision.gameObject.transform.parent.GetComponent<BoxCollider2D>(), 0.5f);
            //destroy all child

            GameObject[] children = new GameObject[collision.gameObject.transform.parent.gameObject.transform.childCount];
            // Collision.transform is the friend object itself, so retagging it stops it from
            // scoring again.
            collision.transform.tag = "deadEnemy";
            for (int i = 0; i < collision.gameObject.transform.parent.gameObject.transform.childCount; i++)
                children[i] = collision.gameObject.transform.parent.gameObject.transform.GetChild(i).gameObject;
            foreach (GameObject child in children) {
                child.gameObject.transform.tag = "deadEnemy";
                Destroy(child, 0.5f);
            }

            Destroy(collision.gameObject.transform.parent.gameObject, 2);
        }

    }

    /// <summary>
    /// Restores the starting lives, zeroes points, refreshes both labels and moves the player to
    /// the fixed position (-66, -5, 0).
    /// </summary>
    void die() {
        player.transform.position = new Vector3(-66.0f, -5.0f, 0.0f);
        lives = startingLives;
        livesText.text = "lives: " + lives;
        points = 0;
        pointsText.text = "points: " + points;
    }

}
