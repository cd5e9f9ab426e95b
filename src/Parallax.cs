/*
 * Moves a row of child background tiles with the camera at a fraction of its speed, and recycles
 * the tiles so the row never ends. The tiles form a ring whose ends are leftIndex and rightIndex.
 * When the camera passes an end tile, the tile at the other end moves beyond it.
 */
using UnityEngine;

public class Parallax : MonoBehaviour
{
    private Transform[] bgImages;
    private int leftIndex;
    private int rightIndex;
    private Vector2 bgImageSize;
    private Transform cameraTransform;
    private float lastCameraX;
    private float deltaCameraX;

    [SerializeField]
    private float parallaxSpeed;
    void Start()
    {
        cameraTransform = Camera.main.transform;
        lastCameraX = cameraTransform.position.x;
        bgImages = new Transform[transform.childCount];
        for (int i = 0; i < bgImages.Length; i++)
        {
            bgImages[i] = transform.GetChild(i);
        }
        // This assumes the children are ordered left to right and are all as wide as the first
        // sprite found.
        rightIndex = bgImages.Length-1;
        bgImageSize = GetComponentInChildren<SpriteRenderer>().sprite.bounds.size;
    }

    void Update()
    {
        deltaCameraX = cameraTransform.position.x - lastCameraX;
        // A parallaxSpeed of 1 carries the layer fully with the camera, while 0 leaves it fixed in
        // the world.
        transform.position += Vector3.right * (deltaCameraX*parallaxSpeed);
        lastCameraX = cameraTransform.position.x;
        if(cameraTransform.position.x < bgImages[leftIndex].position.x)
        {
            ScrollLeft();
        }
        if (cameraTransform.position.x > bgImages[rightIndex].position.x)
        {
            ScrollRight();
        }
    }

    private void ScrollLeft()
    {
        bgImages[rightIndex].position = Vector2.right * (bgImages[leftIndex].position.x - bgImageSize.x);
        leftIndex = rightIndex;
        rightIndex--;
        if (rightIndex < 0)
        {
            rightIndex = bgImages.Length - 1;
        }
    }

    private void ScrollRight()
    {
        // With three tiles, left 0 and right 2, tile 0 moves one width past tile 2, then right
        // becomes 0 and left becomes 1.
        bgImages[leftIndex].position = Vector2.right * (bgImages[rightIndex].position.x + bgImageSize.x);
        rightIndex = leftIndex;
        leftIndex++;
        if (leftIndex == bgImages.Length)
        {
            leftIndex = 0;
        }
    }
}
