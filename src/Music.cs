/*
 * Plays background music from this object's AudioSource and a jingle from a child's source, and
 * both persist across scene loads. Start applies the stored music volume, capped. UpdateMusic
 * records that level and starts or stops playback to match. PlayJingle then uses the recorded
 * level to fade the music around the jingle.
 */
using UnityEngine;
using System.Collections;

public class Music : MonoBehaviour {

    public const float DEFAULT_VOLUME = 0.65f;
    const float JINGLE_VOLUME = 0.75f;
    const float JINGLE_LENGTH = 6.5f;
    public const float COMMENTARY_VOLUME = 0.8f;

    private AudioSource audioSource;
    /// <summary>
    /// The last level passed to UpdateMusic; the jingle fades scale from it, and at zero the music
    /// is left off.
    /// </summary>
    float volume = 0.0f;

    AudioSource jingleSource;

    void Awake() {
        audioSource = audio;
    }

	void Start () {
        DontDestroyOnLoad(gameObject);

        // children
        foreach(Transform child in transform) {
            DontDestroyOnLoad(gameObject);
            // With several children, the last one visited becomes the jingle source.
            jingleSource = child.gameObject.audio;
            jingleSource.volume = JINGLE_VOLUME;
        }

        // Stored volumes above the default are capped, so 0.9 becomes 0.65.
        float musicVolume = Mathf.Min(MinigolfSettings.MusicVolume, DEFAULT_VOLUME);
        UpdateMusic(musicVolume);
  	}

    public void UpdateMusic(float volume) {
        this.volume = volume;

        if (volume > 0) {
            audioSource.volume = volume;
            if (!audioSource.isPlaying) {
                audioSource.Play();
            }
        }
        else {
            if (audioSource.isPlaying) {
                audioSource.Stop();
            }
        }
    }

    /// <summary>
    /// Fades out over 1 s, plays the jingle, waits 7.5 s, then fades in over 1 s. Both ramps scale
    /// the music volume, e.g. halfway through a ramp at 0.65 the volume is 0.325.
    /// </summary>
    IEnumerator PlayJingleCoroutine() {
        // Fade to zero during 1s
        if (volume > 0f) {
            float time = 0;
            while (time < 1f) {
                audioSource.volume = (1f - time) * volume;
                // Waits one frame; time is advanced after the wait, so the first frame still plays
                // at full volume.
                yield return 0;
                time += Time.deltaTime;
            }
            audioSource.Stop();
        }
        else {
            
            yield return new WaitForSeconds(1f);
        }
        
        // Play jingle
        if (volume > 0f || MinigolfSettings.SoundFxVolume > 0f) {
            jingleSource.Play();
        }
        
        yield return new WaitForSeconds(7.5f);

        // Revive music volume
        if (volume > 0f) {
            audioSource.volume = 0f;
            audioSource.Play();
            float time = 0;
            while (time < 1f) {
                audioSource.volume = time * volume;
                yield return 0;
                time += Time.deltaTime;
            }
            audioSource.volume = volume;
        }

        yield return 0; 
    }

    public void PlayJingle() {
        StartCoroutine(PlayJingleCoroutine());
    }
}
