using UnityEngine;

public class SecondBackgroundScrollScript : MonoBehaviour
{
    public float speed = 0.25f;

    // Update is called once per frame
    void Update()
    {

        // The offset grows with total time, so speed is in texture units per second, vertical
        // only.
        Vector2 offset = new Vector2(0, Time.time * speed);
        GetComponent<Renderer>().material.mainTextureOffset = offset;
    }
}
