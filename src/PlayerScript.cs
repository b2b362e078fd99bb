/*
 * Handles the player's hold-to-fly movement, death and jump sound. Gravity starts at 0, so the
 * player floats until the first press turns gravity on and hides the hint. Hitting an obstacle
 * raises gravity so the player falls, leaving the ±6 vertical band marks it dead, and on the first
 * dead frame it is frozen and moved far below.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    public GameRestartScript gmRestartScript;
    private Rigidbody2D myRigidBody;
    private Animator myAnimator;
    public GameObject startMenuCanvas;
    public GameObject tapToJump;
    private float jumpForce;
    public bool hitObstacle, isAlive, isGravity, once;
    
    void Start() {
        once=false;

        myRigidBody = this.gameObject.GetComponent<Rigidbody2D>();
        myAnimator = this.gameObject.GetComponent<Animator>();

        Time.timeScale = 1;
        
        isGravity = false;
        hitObstacle = false;
        isAlive = true;
          
        jumpForce = 10f;
        myRigidBody.gravityScale = 0;
    }

    void Update() {

        if(isAlive && !hitObstacle) {         
            // GetMouseButton is true every frame the button is held, so holding keeps resetting
            // upward velocity. The sound uses GetMouseButtonDown, so it plays once per press and
            // not while paused.
            if(Input.GetMouseButton(0)) { 
                if(isGravity == false) {
                    
                    myRigidBody.gravityScale = 5;
                    isGravity = true;

                    tapToJump.SetActive(false);
                }
                Jump();
            }

            if(Input.GetMouseButtonDown(0)) {
                if(!gmRestartScript.isPaused) {
                    JumpSound();
                }
            }

            CheckIfPlayerVisibleOnScreen();
        }

        // After a collision, input is ignored and gravity 15 pulls the player out of the band,
        // where it dies.
        if(hitObstacle && isAlive) {
            myRigidBody.gravityScale = 15;
        }

        // The once flag limits the freeze and move to the first dead frame.
        if(isAlive==false && !once) {
                Debug.Log("DEAD");
                myRigidBody.bodyType = RigidbodyType2D.Static;
                this.gameObject.transform.position = new Vector2(0, -100);
                Debug.Log("STATIC & 100 POSITION");
                once = true;
        }

        CheckIfPlayerVisibleOnScreen();

    }

    void Jump () {
        myRigidBody.velocity = new Vector2(0, jumpForce);
    }

    void JumpSound () {
        FindObjectOfType<AudioManager>().Play("JumpSound");
    }
    
    void OnCollisionEnter2D(Collision2D target) {
        if(target.gameObject.tag == "Obstacles") {
            hitObstacle = true;
            
        }
    }

    void CheckIfPlayerVisibleOnScreen() {
        if( Mathf.Abs(this.gameObject.transform.position.y) > 6 || Mathf.Abs(this.gameObject.transform.position.y) < -6) {
            isAlive = false;
        }
    }
}
