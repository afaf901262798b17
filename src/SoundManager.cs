/*
 * Plays clips as one-shots on a single audio source, reached through the static instance set in
 * Start, and plays a random fail clip on game over.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    [SerializeField] private AudioSource audioSource;
    public AudioClip[] failAudio;
    public static SoundManager instance { get; set; }

    private void Start()
    {
        instance = this;

        EventHander.OnGameOverEvent += EventHander_OnGameOverEvent;

    }

    private void OnDestroy()
    {
        EventHander.OnGameOverEvent -= EventHander_OnGameOverEvent;
    }
    private void EventHander_OnGameOverEvent()
    {
        PlaySound(failAudio[Random.Range(0, failAudio.Length)]);
    }

    /// <summary>
    /// PlayOneShot lets clips overlap on the one source instead of cutting each other off.
    /// </summary>
    public void PlaySound(AudioClip audioClip, float volume = 1.0f)
    {
        audioSource.PlayOneShot(audioClip, volume);
    }

}
