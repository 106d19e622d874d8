/*
 * Plays clips through the object's own AudioSource, fetched in Awake; PlayOneShot lets overlapping
 * hits sound together.
 */
using UnityEngine;
public class AudioManager : MonoBehaviour
{
    private AudioSource audioSource;

    public AudioSource _AudioSource
    {
        get { return audioSource; }
    }

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void PlayClip(AudioClip clip)
    {
        audioSource.PlayOneShot(clip);
    }
}
