/*
 * Plays one-shot clips through its AudioSource. At start it parents itself at zero offset to the
 * first Camera that FindObjectOfType returns, so it follows that camera.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundEffects : MonoBehaviour
{

    public AudioClip cashIn;
    AudioSource audioSfxPlayer;

    void Awake()
    {
        audioSfxPlayer = GetComponent<AudioSource>();
    }
    // Use this for initialization
    void Start()
    {
        transform.parent = FindObjectOfType<Camera>().transform;
        transform.localPosition = Vector3.zero;
    }

    public void Play(AudioClip clip)
    {
        audioSfxPlayer.PlayOneShot(clip);
    }
}
