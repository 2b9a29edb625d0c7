/*
 * Handles a brick's first hit: it plays sound 1, hides the first child, tells DestroyBrick to
 * remove the brick after 0.35 s, and spawns a quick explosion at 0.3 s that is credited to the
 * ball that hit it.
 */
using UnityEngine;

public class ExplodeBrick : MonoBehaviour, IBrick
{
	private DestroyBrick brick;

    private MeshRenderer mesh;


    private bool dead = false;

    private Ball ball;

    // Use this for initialization
    void Start()
    {
        brick = GetComponent<DestroyBrick>();
        mesh = GetComponent<MeshRenderer>();
    }

    public void Collide(Ball b, int special)
    {
        // The dead flag makes every later hit do nothing, so one brick produces only one
        // explosion.
        if(!dead) {
            ball = b;

            dead = true;

            AudioManager.instance.playSound(1);

            transform.GetChild(0).gameObject.SetActive(false);

            brick.dieTime(.35f);
            // The explosion fires at 0.3 s, before the 0.35 s removal, so the object still exists
            // when splode reads its position.
            Invoke("splode", .3f);
        }
    }

    private void splode()
    {
        GameplayManager.instance.spawnExplosionQuick(transform.position, ball);
    }
}
