/*
 * Plays a random birth sound when the particle count rises. Once the level has started and not
 * ended, it stops emitting and destroys its object one second later.
 */
using UnityEngine;

public class LoveParticle : MonoBehaviour {

    public AudioClip[] OnBirthSound;

    private ParticleSystem particle;

    private int numberOfParticles;

    private bool kill;
    // Use this for initialization
    void Start () {
        particle = GetComponent<ParticleSystem>();
    }
	
	// Update is called once per frame
	void Update () {
        int now = particle.particleCount;
        // Only the count from the previous frame is compared, so several particles born in one
        // frame play a single sound.
        if (now > numberOfParticles)
        {
            AudioManager.instance.playSound(OnBirthSound[Random.Range(0, OnBirthSound.Length)]);
        }
        numberOfParticles = now;
        if(LevelManager.instance.start && !LevelManager.instance.end && !kill) {
            particle.Stop();
            // The kill flag makes Stop and the delayed Destroy happen only once.
            kill = true;
            Destroy(gameObject, 1f);
        }
    }
}
