/*
 * Each frame, sets the camera's x to the player's x plus a fixed offset, leaving the camera's own
 * y and z unchanged.
 */
using UnityEngine;
public class CameraFollow : MonoBehaviour
{
    [SerializeField]
    private Character playerChar;
    [SerializeField]
    private float xOffset;
    void Start()
    {

    }
    void Update()
    {
        transform.position = new Vector3(playerChar.transform.position.x+xOffset, transform.position.y, transform.position.z);
    }
}
