/*
 * Moves left like other moving objects. When a "Player" collides with it, it shakes the camera,
 * launches the player upward, plays its clip, spawns effects and destroys itself.
 */
using UnityEngine;

public class Miner : MovingObject
{
    public GameObject boomEffect;
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {

            CameraShake.instance.Shake(3f, 0.5f, 80);
            collision.gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.up*500, ForceMode2D.Impulse);
            if (clips != null)
            {
                SoundManager.instance.PlaySound(clips);
            }
            if (partiacl != null)
            {
                Instantiate(partiacl, transform.position, transform.rotation);
                // The boom effect also depends on the particle check and lasts 0.4 seconds.
                Destroy(Instantiate(boomEffect, transform.position, transform.rotation), 0.4f);
            }
            Destroy(gameObject);
        }

    }
}
