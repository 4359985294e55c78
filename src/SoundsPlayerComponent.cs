/*
 * Plays one sound at a time through static fields shared by all callers. A new clip stops the
 * current one. Tapping a source that is still the remembered previous one stops it instead, so a
 * second tap on a playing sound silences it. Update forgets the previous source once playback
 * ends, so a finished sound plays again on the next tap.
 */
using UnityEngine;
using Festi;

public class SoundsPlayerComponent : SceneComponent {
	private static AudioSource _audioSource;
    private static AudioSource _previousAudioSource;
    
    public static void PlayAudioClip(AudioSource audioSource)
    {
        if(_audioSource != null)
        {
            Debug.Log("AudioSourceNotNull Stop");
            _audioSource.Stop();
        }
        _audioSource = audioSource;
        if(_previousAudioSource != null)
        {

            Debug.Log ("_previousAudioSource not null");            
            //Avoid playing same sound twice in a row
            if(_previousAudioSource.GetHashCode() == audioSource.GetHashCode())
            {
                Debug.Log ("Same HASH disable play");
                _audioSource.Stop();
                _previousAudioSource = null;
                return;
            }
        }

        Debug.Log ("Play new sound");
        _previousAudioSource = _audioSource;
        _audioSource.Play();  
    }

    public static void ResetAudioSource()
    {
        if(_audioSource != null)
        {
            if(_audioSource.isPlaying)
            {
                return;
            }
        }
        // Skipped while a sound plays, so a second tap on it still stops it.
        _previousAudioSource = null;   
    }

    void Update()
    {
        if(_audioSource != null)
        {            
            if (!_audioSource.isPlaying)
            {
                _previousAudioSource = null;
            }
        }        
    }
}
