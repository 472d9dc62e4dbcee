using UnityEngine;

/// <summary>
/// Plays the game's sound cues. One-shots may sound over each other; each looping cue keeps its own
/// AudioSource, so stopping one loop leaves the others playing.
/// </summary>
public class SoundManager : MonoBehaviour {

	public enum ESoundTypes
	{
		AFFONDOPUGNALECARNE,
		BERECANNUCCIA,
		EDIFICIOCROLLA,
		FOLLAESULTANTE,
		FOLLASPAVENTATA,
		GOCCIAEVAPORA,
		LIQUIDOSTRISCIANTE,
		RUGGITO,
		ZANZARA
	}

	// One clip for each cue, in the order of ESoundTypes.
	public AudioClip[] soundClips;

	private AudioSource oneShotSource;
	private AudioSource[] loopSources;

	void Awake ()
	{
		this.oneShotSource = gameObject.AddComponent<AudioSource>();
		this.loopSources = new AudioSource[this.soundClips.Length];
	}

	public void PlayOneShotSound(ESoundTypes sound, float volume)
	{
		this.oneShotSource.PlayOneShot(this.soundClips[(int)sound], volume);
	}

	/// <summary>
	/// Loops the cue; called again while that loop plays, it does nothing.
	/// </summary>
	public void StartBGM(ESoundTypes sound, float volume)
	{
		AudioSource source = this.loopSources[(int)sound];
		if (source == null)
		{
			source = gameObject.AddComponent<AudioSource>();
			source.clip = this.soundClips[(int)sound];
			source.loop = true;
			this.loopSources[(int)sound] = source;
		}
		if (!source.isPlaying)
		{
			source.volume = volume;
			source.Play();
		}
	}

	public void StopBGM(ESoundTypes sound)
	{
		AudioSource source = this.loopSources[(int)sound];
		if (source != null && source.isPlaying)
		{
			source.Stop();
		}
	}
}
