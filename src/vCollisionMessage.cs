/*
 * Forwards each collision on this object to the top of its hierarchy as an OnRagdollCollisionEnter
 * message carrying a vRagdollCollision snapshot.
 */
using UnityEngine;

/// <summary>
/// Simple callback for collisions
/// </summary>
public class vCollisionMessage : MonoBehaviour
{
    public Transform root;
    public bool sleeping;

    void Start()
    {
        root = transform.root;
    }

    void OnCollisionEnter(Collision other)
    {
        if (other != null && root)
        {
            // DontRequireReceiver means no error is raised when nothing on the root handles the
            // message.
            root.SendMessage("OnRagdollCollisionEnter", new vRagdollCollision(gameObject, other), SendMessageOptions.DontRequireReceiver);
        }
    }

    void Sleep()
    {
        sleeping = true;
    }
}

public class vRagdollCollision
{
    private GameObject sender;
    private Collision collision;
    private float impactForce;

    public vRagdollCollision(GameObject sender, Collision collision)
    {
        this.sender = sender;
        this.collision = collision;
        // Impact force is the relative speed, fixed at construction; for example, a relative
        // velocity of (3, 4, 0) gives 5.
        impactForce = collision.relativeVelocity.magnitude;
    }

    public GameObject Sender
    {
        get
        {
            return this.sender;
        }
    }

    public Collision Collision
    {
        get
        {
            return this.collision;
        }
    }

    public float ImpactForce
    {
        get
        {
            return this.impactForce;
        }
    }
}
