/*
 * Turns a one-finger swipe into a trampoline. A touch that begins at or below the dotted line
 * spawns a trampoline and slows time, but only while trampolines remain and the level is active.
 * Each finger movement then stretches, centres and rotates the trampoline between the start point
 * and the finger. Lifting the finger restores time and either destroys a too-short trampoline or
 * starts its timed removal. The trampoline being drawn is kept in public fields that Trampoline
 * also reads and clears.
 */
using UnityEngine;

public class LineSpawn : MonoBehaviour {

    /// <summary>
    /// Set in Awake; Trampoline and PaddleControl reach this component through it.
    /// </summary>
    public static LineSpawn instance;

    public GameObject trampoline;
    public GameObject tap;
    public AudioSource source;
    GameObject currentLine;

    public float slow;

    LineRenderer currentLineRenderer;
    [HideInInspector]
    public GameObject currentTram;
    [HideInInspector]
    public Trampoline tramComponent;
    Transform fire;

    [HideInInspector]
    public Vector2 linestart;
    [HideInInspector]
    public Vector2 lineend;

    [HideInInspector]
    public Transform dottedline;
    [HideInInspector]
    public Ball firstball;


    Vector3 v3;

    void Awake()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.touchCount > 0)
        {
            if(Input.GetTouch(0).phase == TouchPhase.Began && GameplayManager.instance.trampolinesLeft > 0 && LevelManager.instance.active)
            {
                // The z of 12 is the distance in front of the camera at which the touch point is
                // projected into the world.
                v3 = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 12f));
                if(v3.y <= dottedline.position.y) //extra layer of safety for hittin the ground when a trampoline is spawned
                 touchDown();
            }
            // Moved and Ended are still handled after a rejected touch-down, but touchOn only
            // changes a trampoline when currentTram is set.
            if(Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                v3 = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 12f));
                touchOn();
            }
            else if(Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                touchUp();
            }
        }
    }

    void touchDown()
    {
        source.Play();
        linestart = v3;
        lineend = v3;

        Time.timeScale = slow;

        currentTram = Instantiate(trampoline, new Vector3(0, -3, 0), Quaternion.identity) as GameObject;
        tramComponent = currentTram.GetComponent<Trampoline>();
        // The first grandchild of the trampoline is the fire effect whose scale touchOn adjusts.
        fire = currentTram.transform.GetChild(0).GetChild(0);

        touchOn();
    }

    void touchOn()
    {
        float dist = Vector3.Distance(linestart, v3);
        lineend = v3;

        // The end point is clamped to the dotted line's height, so the trampoline never reaches
        // above it.
        if(lineend.y > dottedline.position.y)
        {
            lineend = new Vector2(lineend.x, dottedline.position.y);
        }

        Vector3 middle = Vector3.Lerp(linestart, lineend, 0.5f);
        float angle = Mathf.Atan2(lineend.y - linestart.y, lineend.x - linestart.x);
        dist = Vector3.Distance(linestart, lineend);
        // Pitch rises with length: a 2-unit line plays at 0.3 + 0.4 = 0.7.
        source.pitch = 0.3f + (dist / 5);
        if (currentTram != null)
        {
            currentTram.transform.localScale = new Vector3(dist * 0.8f, 1, 1);
            // The fire shrinks as the line grows: at length 1 it is 0.7 / 1.5 ≈ 0.47 wide.
            fire.localScale = new Vector3(0.7f / (dist + 0.5f), 0.2f, 0.2f);
            currentTram.transform.position = middle;
            currentTram.transform.rotation = Quaternion.Euler(0, 0, angle * Mathf.Rad2Deg);
            tramComponent.linestart = linestart;
            tramComponent.lineend = lineend;
        }
    }

    void touchUp()
    {
        Time.timeScale = 1;
        lineend = v3;
        source.Stop();
        float dist = Vector3.Distance(linestart, lineend);
        // Strokes shorter than 0.7 world units are discarded instead of kept.
        if(dist < 0.7f)
        {
            Destroy(currentTram);
        }
        else if(tramComponent != null)
        {
            tramComponent.timerKill();

            start();
        }
        // The stroke is over: a later touch whose touch-down is rejected must not reach this trampoline.
        currentTram = null;
        tramComponent = null;
    }

    // Only the first real trampoline (or the paddle's first tap) before the level starts launches
    // the first ball and removes the instruction object.
    public void start()
    {
        if (!LevelManager.instance.start && firstball != null)
        {
            firstball.firstBall();
            GameObject instruction = GameObject.Find("ChangeSmashyButton");
            if(instruction != null)
            Destroy(instruction);
        }
    }


}
