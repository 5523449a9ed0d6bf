/*
 * Pushes each rigidbody inside its trigger to the right with an impulse of force every physics
 * step, tracking the bodies through trigger enter and exit.
 */
using System.Collections.Generic;
using UnityEngine;

public class Wind : MonoBehaviour
{
    private List<Rigidbody2D> things;
    public float force;


    private void Start()
    {
        things = new List<Rigidbody2D>();
    }

    private void FixedUpdate()
    {
        // Entries whose objects were destroyed compare equal to null and are dropped before forces
        // are applied.
        things.RemoveAll(thing => thing == null);
        foreach (Rigidbody2D thing in things)
        {
            thing.AddForce(Vector3.right * force, ForceMode2D.Impulse);
        }

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.transform.GetComponent<Rigidbody2D>() != null)
            things.Add(collision.transform.GetComponent<Rigidbody2D>());
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.transform.GetComponent<Rigidbody2D>() != null)
            things.Remove(collision.transform.GetComponent<Rigidbody2D>());
    }
}
