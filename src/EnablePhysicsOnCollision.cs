/*
 * Makes the Rigidbody non-kinematic on any collision and turns it kinematic again two seconds
 * later; each new collision restarts the two-second timer.
 */
using UnityEngine;

public sealed class EnablePhysicsOnCollision : MonoBehaviour
{
    private Rigidbody body;
    private float rigidbodyTimer;

    private void Awake()
    {
        body = GetComponent<Rigidbody>();
    }

    private void OnCollisionEnter(Collision collsion)
    {
        Utility.Console.Log("collided");
        body.isKinematic = false;
        rigidbodyTimer = 2f;
    }

    private void Update()
    {
        if (rigidbodyTimer > 0f)
        {
            rigidbodyTimer -= Time.deltaTime;

            if (rigidbodyTimer <= 0f)
            {
                body.isKinematic = true;
            }
        }
    }
}
