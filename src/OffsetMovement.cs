/*
 * Scrolls the renderer's main texture on both axes at steady speeds based on elapsed time, with
 * the vertical offset running in the negative direction.
 */
using UnityEngine;

public class OffsetMovement : MonoBehaviour
{

    public float scrollSpeed;
    public float scrollSpeed2 = 0.9f;
    private Renderer rend;

    void Awake()
    {
        rend = GetComponent<Renderer>();
    }

    void FixedUpdate()
    {
        float offset = Time.time * scrollSpeed;
        float offset2 = Time.time * scrollSpeed2;
        rend.material.mainTextureOffset = new Vector2(offset2,-offset);
    }
}
