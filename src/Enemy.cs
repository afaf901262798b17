/*
 * Tracks the health of a target hit by objects tagged "Miner". Each hit plays a sound, shakes the
 * camera, removes 10 health, flashes the sprite red and updates a fill bar. Reaching zero raises
 * the win event and destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour
{
    public float healthyMax=100;
    private float currentHealthy;
    public Image healthyBarImage;
    public GameObject healthyBar;
    public SpriteRenderer spriteRenderer;
    public AudioClip AudioClip;

 

    private void Start()
    {
        currentHealthy = healthyMax;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Destroy waits for the end of the frame, so triggers after the killing hit are ignored.
        if (currentHealthy<=0)
        {
            return;
        }
        if (collision.gameObject.CompareTag("Miner"))
        {
            SoundManager.instance.PlaySound(AudioClip);
            CameraShake.instance.Shake(3f, 0.5f, 80);
            // With the default maximum of 100, ten hits reach zero.
            currentHealthy-=10f;
            StartCoroutine(TurnRed());    
        }

        // The bar stays hidden until the first damage.
        if (currentHealthy< healthyMax)
        {
            healthyBar.SetActive(true);
        }

        healthyBarImage.fillAmount = currentHealthy / healthyMax;

        if (currentHealthy<=0)
        {
            EventHander.CallOnWinEvent();
            Destroy(gameObject);    
        }
    }
    IEnumerator TurnRed()
    {
        // Each hit starts its own coroutine, and each one sets the sprite back to white 0.3
        // seconds after its hit.
        spriteRenderer.color = Color.red;
        yield return new WaitForSeconds(0.3f);
        spriteRenderer.color = Color.white;

      
    }
}
