/*
 * On the level start event, waits waitExtraTime seconds, then plays any legacy Animation, sets the
 * offset parameter and start trigger on any Animator, and removes only this component.
 */
using UnityEngine;

public class DelayAnimation : MonoBehaviour {

    public float waitExtraTime;
    public float offset;

	// Use this for initialization
	void Start () {
        GameplayManager.instance.levelStart += play;
	}

    private void play()
    {
        // Invoke looks the method up by its string name, so Delay must keep exactly that name.
        Invoke("Delay", waitExtraTime);
    }
	
    public void Delay()
    {
        Animation anim = GetComponent<Animation>();
        Animator anim2 = GetComponent<Animator>();
        if(anim != null) {
            anim.Play();
        }
        if(anim2 != null) {
            anim2.SetFloat("offset", offset);
            anim2.SetTrigger("start");
        }
        Destroy(this); 
    }
}
