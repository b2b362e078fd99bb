/*
 * Moves an energy point left at a fixed speed and removes it once it is far off to the left. When
 * anything not tagged Obstacles touches it, it destroys itself and adds one point to the saved
 * total.
 */
using UnityEngine;

public class EnergyPointsScript : MonoBehaviour
{
    public Rigidbody2D pointRigidbody;
    public GameObject obstacle;
    GameManagerScript gameManager;
    public SaveManager saveManager;



    void Start()
    {

        saveManager = FindObjectOfType<SaveManager>();

        pointRigidbody = gameObject.GetComponent<Rigidbody2D>();
        obstacle = GameObject.Find("Light Obstacle Top");
        gameManager = GameObject.Find("GameManager").GetComponent<GameManagerScript>();
        Vector3 obstaclePos = pointRigidbody.transform.position;
        obstaclePos.x.Equals(obstacle);
    
        // The velocity is set only once, and no code here changes it later.
        pointRigidbody.velocity = new Vector2(-2.5f, 0f);
    }

    void Update()
    {
        // Points spawn at x = 11, so this happens after 23 units of travel, about 9.2 s at 2.5
        // units/s.
        if (transform.position.x <= -12)
        {
            Destroy(gameObject);
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag != "Obstacles")
        {
            // Destroy takes effect at the end of the frame, so the lines below still run.
            Destroy(gameObject);

            saveManager.AddEnergyPoint();

            Debug.Log("Point Destroyed");

        }
    }
}
