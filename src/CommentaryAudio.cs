using UnityEngine;

// This class defines all commentary audio. 
public class CommentaryAudio : MonoBehaviour {
	
	public AudioSource[] holeInOne;
	public AudioSource[] goodShootInHole;
	public AudioSource[] goodShootCloseToHole;
	
	private AudioSource lastAudioPlayed;
	
	private System.Random random = new System.Random();
	
	/// <summary>
	/// Plays the random audio from a list of audios
	/// </summary>
	/// <returns> The clip length in seconds. </returns>
	/// <param name="audios">the array of audio sources.</param>
	public float playRandomAudio(AudioSource[] audios) 
	{
		// Never overlaps commentary: returns 0 while the last clip still plays.
		if (lastAudioPlayed != null && lastAudioPlayed.isPlaying)
		{
			return 0;
		}
		
		
		if (MinigolfSettings.CommentaryVolume > 0) {
			// Throws if the array is empty; the same clip may repeat.
			lastAudioPlayed = audios[random.Next(audios.Length)];
			lastAudioPlayed.Play();
			return lastAudioPlayed.clip.length;
		}
		return 0;
	}
	
	public float PlayHoleInOne() 
	{
		return playRandomAudio(holeInOne);
	}
	
	public float PlayCloseToHole() 
	{
		return playRandomAudio(goodShootCloseToHole);
	}
	
	public float PlayGoodShootInHole()
	{
		return playRandomAudio(goodShootInHole);
	}
}
