/*
 * Gives the ball a shrapnel shot: Activate or SuperActivate arms it, and Shoot fires it once,
 * using up the charge. A normal shot throws 8 shards in one ring. A super shot sets ball.special
 * to 2 and the shared DestroyOnCollision.cactusMega flag, so shards hit harder and break metal. It
 * fires 30 shards over about 0.9 seconds, and end clears both values after one second.
 */
using UnityEngine;
using System.Collections;

public class SmashyCactus : MonoBehaviour, IAbility {
	private Ball ball;
	public GameObject shrapnel;
	private bool loaded;
	private Transform dottedline;
	private bool super;
	private Vector3 v1;
	private Vector3 v2;
	public SpriteRenderer aura;
	public static int achievement;
	public AudioClip[] shootFX;
	public AudioClip megaFX;

	void Start() {
		ball = GetComponent<Ball>();
		dottedline = GameObject.Find("dottedline").transform;
		// These flags are static and persist across scene loads, so they start cleared each time
		// this component starts.
		DestroyOnCollision.explode = false;
		DestroyOnCollision.cactusMega = false;
	}

	public void Activate() {
		loaded = true;
		aura.enabled = true;
	}

	public void SuperActivate() {
		loaded = true;
		aura.enabled = true;
		super = true;
	}

	public bool Shoot() {
		if (loaded) {
			aura.GetComponent<Animation>().Play();
			if (super) {
				ball.superEnd();
				ball.special = 2;
				AudioManager.instance.playSound(megaFX);
				super = false;
				DestroyOnCollision.cactusMega = true;
				StartCoroutine(cactusBlast());
				Invoke("end", 1);
			} else {
				Invoke("sound", 0.3f);
				DestroyOnCollision.cactusMega = false;
				cactus();
			}
		}
		return false;
	}

	void sound() {
		AudioManager.instance.playSound(shootFX[Random.Range(0, shootFX.Length)]);
	}

	IEnumerator cactusBlast() {
		achievement = 0;
		loaded = false;
		int count = 15;
		for (int i = 0; i < count * 2; i++) {
			GameObject shard = Instantiate(shrapnel, transform.position, Quaternion.identity) as GameObject;
			AudioManager.instance.playSound(6);
			Rigidbody2D rb = shard.GetComponent<Rigidbody2D>();
			// Integer math gives i*24 degrees, so the 30 shards trace the 15-point ring twice; the
			// normal shot uses i*45 for its 8 shards.
			float sin = Mathf.Sin(i * 360 / count * Mathf.Deg2Rad);
			float cos = Mathf.Cos(i * 360 / count * Mathf.Deg2Rad);
			rb.velocity = new Vector2(cos, sin) * 24;
			yield return new WaitForSeconds(0.03f);
		}
	}

	void cactus() {
		achievement = 0;
		loaded = false;
		AudioManager.instance.playSound(6);
		for (int count = 8, i = 0; i < count; i++) {
			GameObject shard = Instantiate(shrapnel, transform.position, Quaternion.identity) as GameObject;
			Rigidbody2D rb = shard.GetComponent<Rigidbody2D>();
			float sin = Mathf.Sin(i * 360 / count * Mathf.Deg2Rad);
			float cos = Mathf.Cos(i * 360 / count * Mathf.Deg2Rad);
			rb.velocity = new Vector2(cos, sin) * 24;
		}
	}

	public static void cheevo() {
		achievement++;
		// achievement restarts at 0 on every shot, so the award call repeats for each hit from the
		// eighth onward after the last shot.
		if (achievement >= 8) {
			Achievements.addToAchievement(18, 1);
		}
	}

	void end() {
		ball.special = 0;
		DestroyOnCollision.cactusMega = false;
	}
}
