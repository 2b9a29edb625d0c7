using UnityEngine;

/// <summary>
/// Plays the game's sounds, by index from its own list or as a clip; silent while the sound
/// setting is off. It is kept across scene loads.
/// </summary>
public class AudioManager : MonoBehaviour {
	public static AudioManager instance;
	public static bool comboenabled;
	public static bool settingenabled;

	public AudioClip[] sounds;
	public AudioClip[] starSounds;
	private AudioSource source;

	void Awake() {
		instance = this;
		source = GetComponent<AudioSource>();
		DontDestroyOnLoad(gameObject);
	}

	public void playSound(int i) {
		playSoundPitched(sounds[i]);
	}

	public void playSound(AudioClip clip) {
		play(clip, 1);
	}

	public void playSoundNoPitch(int i) {
		play(sounds[i], 1);
	}

	// A slight random pitch, so repeated sounds do not all sound the same.
	public void playSoundPitched(AudioClip clip) {
		play(clip, Random.Range(0.9f, 1.1f));
	}

	public void playStars(int star) {
		play(starSounds[star], 1);
	}

	void play(AudioClip clip, float pitch) {
		if (settingenabled && clip != null) {
			source.pitch = pitch;
			source.PlayOneShot(clip);
		}
	}
}
