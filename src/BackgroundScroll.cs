/*
 * Scrolls this renderer's texture sideways, with the offset growing steadily over elapsed game
 * time.
 */
using UnityEngine;

public class BackgroundScroll : MonoBehaviour
{
    public float speed = 0.25f;
    void Update()
    {
        Vector2 offset = new Vector2(Time.time * speed, 0f);

        GetComponent<Renderer>().material.mainTextureOffset = offset;
    }
}
