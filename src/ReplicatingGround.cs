/*
 * Extends the ground ahead of the camera by cloning this object one collider width further along
 * each time the camera nears the current end.
 */
using UnityEngine;

public class ReplicatingGround : MonoBehaviour
{
    private BoxCollider2D boxCol;
    private int replicInstances;
    private GameObject mainCamera;
    private float cameraX;
    private float boxSizeAdd;
    void Start()
    {
        boxCol = GetComponent<BoxCollider2D>();
        replicInstances = 1;
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
    }

    void Update()
    {
        cameraX = mainCamera.transform.position.x;
        // With a width of 10 and nothing added yet, the first clone at x+10 appears once the
        // camera reaches x+3.75. boxSizeAdd then moves the next trigger to x+13.75.
        if(cameraX >= transform.position.x + boxCol.size.x/2*replicInstances - (boxCol.size.x/8) + boxSizeAdd)
        {
            Replicate();
            if(replicInstances > 2)
            {
                boxSizeAdd = boxCol.size.x;
            }
            else
            {
                boxSizeAdd = boxCol.size.x/2;
            }
        }
    }

    private void Replicate()
    {
        Vector3 replicPos = new Vector3((transform.position.x + (boxCol.size.x * replicInstances)), transform.position.y, 0);
        ReplicatingGround newClone = (Instantiate(this, replicPos, Quaternion.identity)).GetComponent<ReplicatingGround>();
        // Only the script is removed from the clone, so the clone keeps its collider but does not
        // replicate itself.
        Destroy(newClone);
        replicInstances++;
    }
}
