/*
 * Governs a shot projectile. The static flags explode and cactusMega are shared by every instance.
 * They decide whether a shot breaks metal bricks, hits at strength 2, and ends in an area
 * explosion through explodeF. Trigger contacts and solid collisions both look for a DestroyBrick
 * on the object or its parent, pass it the Ball cached at Start, and then remove the projectile.
 */
using UnityEngine;

public class DestroyOnCollision : MonoBehaviour {
    public static bool explode;

    public static bool cactusMega;

    public Ball b;

    private int wall;

	// Use this for initialization
	void Start () {
        b = Ball.instance;
        wall = LayerMask.NameToLayer("wall");
        // Explosive shots grow to double size and blow up after one second even if they hit
        // nothing. With smashy 3 and no mega flag, shots live only 0.15 seconds.
        if (explode) {
            transform.localScale = transform.localScale * 2;
            Invoke("explodeF", 1);
        } else if (GameManager.currentSmashy == 3 && !cactusMega){
            Destroy(gameObject, .15f);
        }
	}

    

    void OnTriggerEnter2D(Collider2D other) {
        ParticleManager.instance.fireBoom(transform.position);
        DestroyBrick brick = other.gameObject.GetComponent<DestroyBrick>();
        if (brick == null && other.transform.parent != null) {
            brick = other.transform.parent.GetComponent<DestroyBrick>();
        }
        // Metal bricks are skipped unless a flag is set. A brick that is already dead leaves the
        // projectile untouched, while finding no brick at all removes it, except with smashy 3.
        if (brick != null && (other.gameObject.tag != "metal" || explode || cactusMega)) {
            if (!brick.dead) {
                Destroy(gameObject);
                int strength = 1;
                if (cactusMega || explode) {
                    strength = 2;
                }
                brick.explode(b, strength);
                if (GameManager.currentSmashy == 5) {
                    SmashyCactus.cheevo();
                }
                if (explode) {
                    explodeF();
                }
            }
        } else if (GameManager.currentSmashy != 3) {
            ParticleManager.instance.fireBoom(transform.position);
            Destroy(gameObject);
        }
        

        
    }
	
	void OnCollisionEnter2D(Collision2D other) {
        if (other.gameObject.CompareTag("death")) {
            Destroy(gameObject);
        } else if (other.gameObject.layer == wall && !explode) {
            ParticleManager.instance.fireBoom(transform.position);
            Destroy(gameObject);
        } else if (cactusMega || explode) {
            DestroyBrick brick = other.gameObject.GetComponent<DestroyBrick>();
            if (brick == null && other.transform.parent != null) {
                brick = other.transform.parent.GetComponent<DestroyBrick>();
            }
            if (brick != null && !brick.dead) {
                ParticleManager.instance.fireBoom(transform.position);
                Destroy(gameObject);
                brick.explode(b, 2);
                if (explode) {
                    explodeF();
                }
            }
        } else if (other.gameObject.transform.parent != null) {
            OneSidedBrick oneSided = other.gameObject.transform.parent.GetComponent<OneSidedBrick>();
            if (oneSided != null) {
                oneSided.checkSide(transform.position);
            }
            ParticleManager.instance.fireBoom(transform.position);
            Destroy(gameObject);
        }
    }

    private void explodeF() {
        GameplayManager.instance.spawnExplosionQuick(transform.position, b);
        Destroy(gameObject );
    }
}
