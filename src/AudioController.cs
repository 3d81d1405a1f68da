using UnityEngine;

/// <summary>
/// The bike's sounds: the looped engine, and a source for one-shot effects.
/// </summary>
public class AudioController : MonoBehaviour
{
    public AudioSource engine;
    public AudioSource crashEnemy;
    public AudioClip refuelSound;
    public AudioClip coinSound;
}
