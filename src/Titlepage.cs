/*
 * Plays the title sequence on fixed timers from Start. At 0.5 s there is a shake and crumble
 * sound, at 3 s an explosion with music and a hidden sprite swap, and the new sprite shows at 3.2
 * s. The brick animation plays at 4.5 s, and at 5.5 s "worlds" loads. Start also loads the save
 * once and copies settings 0, 1 and 3 into the style and audio flags.
 */
using UnityEngine;

public class Titlepage : MonoBehaviour {
	public AudioClip crumble;
	public GameObject explosion;
	public AudioSource music;
	public Animation brickanim;
	public Sprite smashyBrick;
	// Use this for initialization
	void Start () {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			// On iOS, Mono is set to use its reflection-based serializer, which suits the
			// ahead-of-time runtime there.
			System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
		}
		BrickAnimation[] ba = FindObjectsOfType<BrickAnimation>();
		for (int i = 0; i < ba.Length; i++) {
			ba[i].Lerp();
		}
		
		Invoke("First",.5f);
		Invoke("boom",3);
		Invoke("boom2",3.2f);
		Invoke("Next",5.5f);
		Invoke("anim",4.5f);
		if (!GameManager.loaded) {
			GameManager.Load();
		}
		LevelStyle.simple = GameManager.settings[0];
		AudioManager.settingenabled = GameManager.settings[1];
		AudioManager.comboenabled = GameManager.settings[3];
		Music.instance.setVolume(1);
		Fade.skip = true;
	}

	void boom() {
		Instantiate(explosion, transform.position, Quaternion.Euler(0,0,Random.Range(0,360)));
		music.Play();
		AudioManager.instance.playSound(5);
		AudioManager.instance.playSound(4);
		// The sprite turns clear before the swap, so smashyBrick first appears when boom2 restores
		// full alpha 0.2 s later.
		GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
		GetComponent<SpriteRenderer>().sprite = smashyBrick;
	}

	void boom2() {
		GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
	}

	void OnCollisionStay2D(Collision2D other) {
		// Any body touching this one must carry a DestroyBrick component.
		other.gameObject.GetComponent<DestroyBrick>().die();
	}
	void First() {
		Shake.instance.shake(15, .5f);
		GetComponent<AudioSource>().PlayOneShot(crumble);
	}

	void Next() {
		GetComponent<Animation>().Play();
		// The destroy is scheduled just before the load, so it runs only if this object survives
		// the scene change.
		Invoke("deeeestroy", 1);
		Application.LoadLevel("worlds");
	}

	void anim() {
		brickanim.Play();
	}

	void deeeestroy() {
		Destroy(gameObject);
	}
}
