/*
 * Sets one sound-effect volume on the AudioSource of each direct child, starting from the stored
 * setting on Awake. A volume of exactly 0 mutes the sources instead of changing their volume.
 */
using UnityEngine;

public class SoundGroup : MonoBehaviour {

	public SoundGroup() {
	}
	// Use this for initialization
	void Awake () {
        UpdateSoundEffectVolume(MinigolfSettings.SoundFxVolume);
    }

    public void UpdateSoundEffectVolume(float soundEffectVolume) {
        foreach (Transform child in transform) {
			AudioSource audioSource = child.audio;
			if (audioSource) {
				if (soundEffectVolume == 0) {
                    audioSource.mute = true;
                }
                else {
                    audioSource.mute = false;
                    audioSource.volume = soundEffectVolume;
                }
			}
		}
	}
}
