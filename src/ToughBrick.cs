/*
 * A two-stage brick. Normal hits, with special 1 or less, first break the outline DestroyBrick.
 * soften then enables self and removes this component, leaving a plain brick. A special above 1
 * runs superDie, which breaks outline and self together.
 */
using UnityEngine;

public class ToughBrick : MonoBehaviour, IBrick {
    
	public DestroyBrick outline;

	public DestroyBrick self;

	private bool tough = true;

	private bool outlineIntact = true;

    public void Collide(Ball ball, int special) {
		if (special <= 1) {
			// The first normal hit only breaks the outline; 0.1 seconds later soften swaps in the
			// plain brick, and outlineIntact stops a repeat during that gap.
			if (tough) {
				if (outlineIntact) {
					outlineIntact = false;
					outline.brick = this;
					Invoke("soften", 0.1f);
					ParticleManager.instance.breakBrick (transform.position, 4);
					outline.b = self.b;
                    AudioManager.instance.playSound(1);
					Shake.instance.shake(.5f, 1);
				    outline.die();
                } 
				
			} else {
				ParticleManager.instance.breakBrick (transform.position, 1);
                AudioManager.instance.playSound(1);
				Shake.instance.shake(.5f, 1);
				self.die();
			}
		} else {
			superDie();
		}
	}

	public void superDie() {
		ParticleManager.instance.breakBrick (transform.position, 1);
		ParticleManager.instance.breakBrick (transform.position, 4);
        AudioManager.instance.playSound(1);
		Shake.instance.shake(.5f, 1);
		outline.die();
		// self is enabled before die here, as in soften, because a super hit can arrive while the
		// outline is still intact.
		this.self.enabled = true;
		self.die();
	}

	private void soften() {
		tough = false;
		this.self.enabled = true;
		self.brick = null;
		Destroy(this);
	}
}
