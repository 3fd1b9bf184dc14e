/*
 * Plays sounds on this object's single AudioSource, from the clip array by index or from a given
 * clip; each call replaces what was playing. Callers use index 0 on scene load, 1 on a lost game,
 * 2 on a win or last task and 3 on a match.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    [SerializeField] AudioClip[] audioClips;
    AudioSource audioSource;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void PlaySound(int clipNumber)
    {
        audioSource.clip = audioClips[clipNumber];
        audioSource.Play();
    }

    public void PlaySelectedClip(AudioClip clip)
    {
        audioSource.clip = clip;
        audioSource.Play();
    }
}
