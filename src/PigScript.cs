/*
 * Kills a pig when any rigidbody hits it faster than 1 unit per second. It plays a death sound,
 * counts the pig off at once, and 0.2 s later replaces it with an explosion that lasts one second;
 * dying stops repeat hits from counting twice.
 */
using UnityEngine;

public class PigScript : MonoBehaviour
{
    private GameManager manager;
    public GameObject explosion;
    private AudioManager audio;
    private bool dying;
    private void Start()
    {
        manager = GameManager.instance;
        audio = AudioManager.instance;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        Rigidbody2D rb = collision.gameObject.GetComponent<Rigidbody2D>();
        if(rb != null && !dying)
        {
            if (rb.velocity.magnitude > 1f)
            {
                dying = true;
                audio.Die();
                Invoke("Die", 0.2f);
                manager.RemovePig();
            }
        }
    }

    private void Die()
    {
        GameObject obj = Instantiate(explosion, transform.position, Quaternion.identity);
        Destroy(obj, 1.0f);
        Destroy(gameObject);
    }
}
