/*
 * Drives a drawn trampoline. A ball tagged circle scores a combo unless it is an Egg, then has its
 * velocity rescaled by how centrally it hit and by the trampoline's length. The velocity is
 * clamped and steered before the trampoline is removed. A near-centre hit (ratio above 0.65)
 * freezes the trampoline, boosts the ball and plays the strong bounce; other hits bounce weakly,
 * and both shrink the trampoline away. A brick snaps it. The decreased flag lowers the
 * remaining-trampoline count at most once, whichever removal path runs first.
 */
using System.Collections;
using UnityEngine;
using VolumetricLines;

public class Trampoline : MonoBehaviour {
    public static float THRESHOLD = 15;
    public static float lifetime = 3;
    public static float killspeed = 15;
    public Vector2 linestart;
    public Vector2 lineend;
    public Animation anim;
    private float life = 2;
    private float max = 0.8f;
    private bool decreased;
    public Rigidbody2D rigid;

    public float NormalVelocityMultiplier;
    public float NormalVelocityAdder;

    public float sizeCoefficient;

    public GameObject sweetspot;
    Vector2 middle;
    float dist;
    float maxdist;
    float ratio;

    public VolumetricLineBehavior left;
    public VolumetricLineBehavior right;

    // Use this for initialization
    void Start () {
        left.GetComponent<MeshRenderer>().sortingOrder = 100;
        right.GetComponent<MeshRenderer>().sortingOrder = 100;
        // A trampoline whose width is still zero 0.3 seconds after creation is removed.
        Invoke("fix", 0.3f);
	}

    void fix()
    {
        if(transform.localScale.x == 0)
        {
            Destroy(gameObject);
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        middle = Vector2.Lerp(linestart, lineend, 0.5f);
        dist = Vector2.Distance(middle, other.contacts[0].point);
        maxdist = Vector2.Distance(middle, linestart);
        // ratio measures how central the contact is, held between 0.3 and max. A contact 1 unit
        // from the centre of a 4-unit line (half length 2) gives 1 - 1/2 = 0.5.
        ratio = Mathf.Min(Mathf.Max(1 - (dist / maxdist), 0.3f), max);
        if (other.gameObject.CompareTag("circle"))
        {
            Ball otherBall = other.gameObject.GetComponent<Ball>();
            if (otherBall.ability.GetType() != typeof(Egg)) {
                GameplayManager.instance.combo(otherBall);
            }

            otherBall.resetGravity();

            // A ball hitting the trampoline still being drawn ends the stroke, so later finger
            // movement no longer changes it; Egg balls leave it attached.
            if (LineSpawn.instance.currentTram != null && LineSpawn.instance.currentTram.transform.Equals(transform) && otherBall.ability.GetType() != typeof(Egg))
            {
                LineSpawn.instance.currentTram = null;
            }

            if(otherBall.rigid.velocity.x == 0)
            {
                // A ball falling straight down gets a sideways push equal to its vertical speed:
                // rightward when the rotation angle is below 180, leftward otherwise.
                otherBall.rigid.velocity += new Vector2(Mathf.Abs(otherBall.rigid.velocity.y) *-Mathf.Sign(transform.rotation.eulerAngles.z - 180), 0);
            }
            // Longer trampolines bounce harder: at x-scale 4 the length term is 4/10 + 0.6 = 1.0.
            // NormalVelocityAdder is then added along the current direction, and the result is
            // capped at 30.
            otherBall.rigid.velocity = (otherBall.rigid.velocity * ratio * NormalVelocityMultiplier * otherBall.bounceCoefficient * ((transform.localScale.x / 10) + 0.6f))
                + otherBall.rigid.velocity.normalized * NormalVelocityAdder;
            otherBall.rigid.velocity = Vector2.ClampMagnitude(otherBall.rigid.velocity, 30);

            // Beyond ±3.3 in x, the ball is nudged 2 units per second back toward the middle.
            if(otherBall.transform.position.x > 3.3f)
            {
                otherBall.rigid.velocity -= new Vector2(2, 0);
            }
            else if (otherBall.transform.position.x < -3.3f)
            {
                otherBall.rigid.velocity += new Vector2(2, 0);
            }

            // A bounce that would go mostly sideways or downward is redirected along the
            // trampoline's normal at the same speed. The normal is flipped when the trampoline is
            // upside down (angle between 90 and 270).
            if (Mathf.Abs(otherBall.rigid.velocity.x) > Mathf.Abs(otherBall.rigid.velocity.y) || (otherBall.rigid.velocity.y < 0))
            {
                if (transform.rotation.eulerAngles.z > 90 && transform.rotation.eulerAngles.z < 270)
                {
                    otherBall.rigid.velocity = -transform.up * otherBall.rigid.velocity.magnitude;
                }
                else
                {
                    otherBall.rigid.velocity = transform.up * otherBall.rigid.velocity.magnitude;
                }
            }
            if (ratio > 0.65f)
            {
                rigid.isKinematic = true;
                otherBall.rigid.velocity = otherBall.rigid.velocity * 1.1f;
                anim.Play("trampolineBounce");

                AudioManager.instance.playSound(9);

                Shake.instance.shake(2, 1);
                otherBall.activate();
                StartCoroutine(firekill());
            }
            else
            {
                rigid.angularVelocity = rigid.angularVelocity * 5;
                AudioManager.instance.playSound(21);
                otherBall.activate();
                anim.Play("trampolinebounce2");
                StartCoroutine(kill());

            }

        }
        else if (other.gameObject.CompareTag("brick"))
        {
            BrickFalling bf = other.gameObject.GetComponent<BrickFalling>();
            // Only bricks with a BrickFalling component are hit and counted toward an achievement,
            // but any brick contact snaps the trampoline.
            if(bf != null)
            {
                bf.Collide(null, 2);
                Achievements.addToAchievement(22, 1);
            }
            fallingkill();

        }
    }

    public void timerKill()
    {
        // Unity's overloaded comparison makes this false for a destroyed trampoline, so none
        // starts the coroutine.
        if (this != null) {
            StartCoroutine(timedkill());
        }
    }

    public void publicKill()
    {
        StartCoroutine(kill());
    }

    public void blowup()
    {
        transform.GetChild(0).GetComponent<ParticleSystem>().Emit(30);
    }

    IEnumerator timedkill()
    {
        if (!decreased)
        {
            GameplayManager.instance.decreaseTrampolines();
            decreased = true;
        }
        // Timed removal waits lifetime seconds in all, jiggling for the last 0.5. It then shrinks
        // the width by killspeed × coeff per second, where coeff is at least 1 and grows with
        // width. A width-5 trampoline therefore shrinks at 15 × 3.5 = 52.5 units per second.
        yield return new WaitForSeconds(lifetime - 0.5f);
        anim.Play("trampolinejiggle");
        float coeff = Mathf.Max(1, transform.localScale.x * 0.7f);
        yield return new WaitForSeconds(0.5f);
        while (transform.localScale.x > 0.1f)
        {
            transform.localScale -= new Vector3(Time.deltaTime * killspeed * coeff, 0, 0);
            yield return null;
        }
        ParticleManager.instance.normalCollide(transform.position);
        Destroy(gameObject);
    }

    IEnumerator kill()
    {
        if (!decreased)
        {
            GameplayManager.instance.decreaseTrampolines();
            decreased = true;
        }
        float coeff = Mathf.Max(1, transform.localScale.x * 0.7f);
        yield return new WaitForSeconds(0.25f);
        while (transform.localScale.x > 0.1f)
        {
            transform.localScale -= new Vector3(Time.deltaTime * killspeed * coeff, 0, 0);
            yield return null;
        }
        ParticleManager.instance.normalCollide(transform.position);
        Destroy(gameObject);
    }

    void fallingkill()
    {
        snapkill();
       
    }

    public void snapkill()
    {
        // A snap lowers the count only once the level has started.
        if (!decreased && LevelManager.instance.start)
        {
            GameplayManager.instance.decreaseTrampolines();
            decreased = true;
        }
        AudioManager.instance.playSound(22);
        anim.Play("trampolineSnap");
        Destroy(gameObject, 0.3f);
    }

    IEnumerator firekill()
    {
        yield return new WaitForSeconds(0.25f);
        if (!decreased)
        {
            GameplayManager.instance.decreaseTrampolines();
            decreased = true;
        }
        float coeff = Mathf.Max(1, transform.localScale.x * 0.7f);
        while (transform.localScale.x > 0.1f)
        {
            transform.localScale -= new Vector3(Time.deltaTime * killspeed * coeff, 0, 0);
            yield return null;
        }
        ParticleManager.instance.normalCollide(transform.position);
        Destroy(gameObject);
    }
}
