/*
 * Destroys the rock after four seconds of scaled game time, so pausing stops the count.
 */
using UnityEngine;

public class Rock : MonoBehaviour
{
    private float deathTimer;
    void Start()
    {

    }

    void Update()
    {
        deathTimer += Time.deltaTime;
        if(deathTimer >= 4.0f)
        {
            Destroy(gameObject);
        }
    }
}
