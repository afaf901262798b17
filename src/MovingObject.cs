/*
 * Moves the object left at the shared game speed while playing. When it enters a trigger tagged
 * "ObstacleLayer", it gives a light shake, plays its optional clip and particle, and destroys
 * itself.
 */
using UnityEngine;

public class MovingObject : MonoBehaviour
{
    public GameObject partiacl;
    public AudioClip clips;

    void Update()
    {
        if (GameManager.Instance.currentState != GameState.Playing)
        {
            return;
        }


        // Stops when the state leaves Playing, so these objects freeze at game over.
        transform.Translate(Vector3.left * GameManager.Instance.gameSpeed * Time.deltaTime);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "ObstacleLayer")
        {
            CameraShake.instance.Shake(0.15f, 0.5f, 30);

            if (clips != null)
            {
                SoundManager.instance.PlaySound(clips);
            }
            if (partiacl!=null)
            {
                Instantiate(partiacl, transform.position, transform.rotation);
            }

           Destroy(gameObject);

        }
    }


}
