/*
 * Plays looped audio on this object's AudioSource. PlayAudio stops the current clip only once
 * DataManager finishes loading the keyed one, so the old clip keeps playing until then.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    void Awake()
    {
        instance = this;
    }
    public void PlayAudio(string Key)
    {
        DataManager.Current.GetAudioClip(Key).Completed +=
        (handle) =>
        {
            AudioSource audioSrc = GetComponent<AudioSource>();
            audioSrc.Stop();

            
            audioSrc.clip = handle.Result;
            audioSrc.loop = true;
            audioSrc.Play();
        };
    }
    public void StopAudio()
    {
        AudioSource audioSrc = GetComponent<AudioSource>();
        audioSrc.Stop();
    }
}
