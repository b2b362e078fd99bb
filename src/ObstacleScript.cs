/*
 * Moves an obstacle left at a fixed speed and awards one point when it passes the player's x
 * position. Once the player dies, it drives the obstacle vertically off-screen with growing speed,
 * then destroys it past the ±12 bounds.
 */
using UnityEngine;

public class ObstacleScript : MonoBehaviour
{
    public GameObject thePlayer;
    private Rigidbody2D myRigidBody;
    private float lightXposition;
    private bool isScoreAdded;
    private GameManagerScript gameManager;
    private PlayerScript playerScript;
    public bool topObst;
    float verticalSpeed = 1f;
    
    void Start() {
        thePlayer = GameObject.Find("Player Light");
        myRigidBody = this.gameObject.GetComponent<Rigidbody2D>();
        gameManager = GameObject.Find("GameManager").GetComponent<GameManagerScript>();
        playerScript = thePlayer.GetComponent<PlayerScript>();

        lightXposition = thePlayer.transform.position.x;

        myRigidBody.velocity = new Vector2(-2.5f, 0);
    }

    void FixedUpdate() {
        if(playerScript.isAlive) {

            // The player's x is read once in Start. Scoring fires when the obstacle's centre is
            // 0.5 units past it, and isScoreAdded limits it to one point.
            if(this.transform.position.x + 0.5 <= lightXposition && !isScoreAdded) {
                AddScore();
                isScoreAdded = true;
            }
        }
        else {
            if(topObst) {
                myRigidBody.velocity = new Vector2(-2.5f, verticalSpeed);
            }
            else {
                myRigidBody.velocity = new Vector2(-2.5f, -verticalSpeed);
            }

            // Grows 5% per physics step (1, 1.05, 1.1025…), sending top obstacles up and the
            // others down.
            verticalSpeed *= 1.05f;
        }

        if(this.transform.position.x <= -12f || this.transform.position.y <= -12f || this.transform.position.y >= 12f) {
            Destroy(this.gameObject);
        }
    }

    void AddScore() {
        gameManager.GmAddScore();
    }
}
