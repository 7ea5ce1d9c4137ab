/*
 * Moves a sprite layer by a fraction of the camera's position each frame to give a depth effect.
 * On the tiled axes, it shifts its anchor by one sprite size once the camera has passed it, which
 * gives endless tiling. Awake caches the camera, the start position and the sprite size, and
 * Update reuses them every frame.
 */
using UnityEngine;

public class Parallax : MonoBehaviour
{
    /// <summary>
    /// With 1 the layer moves as far as the camera does; with 0 it stays at its anchor.
    /// </summary>
    public float parallaxEffect=1f;
    public enum Axis{ Horizontal,Vertical,Both }

    public Axis tileAxis;
    public Axis parallaxAxis;

    float height, width;
    Vector2 startPos;
    Transform cam;


    void Awake()
    {
        cam = Camera.main.transform;
        startPos = transform.localPosition;
        // Sprite size comes from the first SpriteRenderer on this object or its children, and it
        // is the step used when re-tiling.
        width = GetComponentInChildren<SpriteRenderer>().bounds.size.x;
        height = GetComponentInChildren<SpriteRenderer>().bounds.size.y;
    }

    void Update()
    {
        if (parallaxAxis == Axis.Horizontal)
        {
            // temp is the camera travel the layer did not follow; once it lies more than one width
            // past the anchor, the anchor moves one width. Example: effect 0.5, width 10, anchor 0
            // and camera at 22 give temp 11, so the anchor becomes 10.
            float temp = (cam.position.x * (1 - parallaxEffect));
            float dist = (cam.position.x * parallaxEffect);

            // Horizontal mode forces local y and z to 0, which discards any starting offset on y.
            transform.localPosition = new Vector3(startPos.x + dist, 0, 0);

            if (tileAxis == Axis.Horizontal || tileAxis == Axis.Both)
            {
                if (temp > startPos.x + width)
                {
                    startPos.x += width;
                }
                else if (temp < startPos.x - width)
                {
                    startPos.x -= width;
                }
            }
        }
        else if (parallaxAxis == Axis.Vertical)
        {
            float temp = (cam.position.y * (1 - parallaxEffect));
            float dist = (cam.position.y * parallaxEffect);

            transform.localPosition = new Vector3(0, startPos.y + dist, 0);

            if (tileAxis == Axis.Vertical || tileAxis == Axis.Both)
            {
                if (temp > startPos.y + height)
                {
                    startPos.y += height;
                }
                else if (temp < startPos.y - height)
                {
                    startPos.y -= height;
                }
            }
        }
        else
        {
            float tempX = (cam.position.x * (1 - parallaxEffect));
            float distX = (cam.position.x * parallaxEffect);
            float tempY = (cam.position.y * (1 - parallaxEffect));
            float distY = (cam.position.y * parallaxEffect);

            transform.localPosition = new Vector3(startPos.x + distX, startPos.y + distY, 0);

            if (tileAxis == Axis.Horizontal || tileAxis == Axis.Both)
            {
                if (tempX > startPos.x + width)
                {
                    startPos.x += width;
                }
                else if (tempX < startPos.x - width)
                {
                    startPos.x -= width;
                }
            }

            if (tileAxis == Axis.Vertical || tileAxis == Axis.Both)
            {
                if (tempY > startPos.y + height)
                {
                    startPos.y += height;
                }
                else if (tempY < startPos.y - height)
                {
                    startPos.y -= height;
                }
            }
        }
    }
}
