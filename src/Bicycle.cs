/*
 * Keeps the bicycle and rider Animators in step with the brake value of the TSSimpleCar on the
 * same GameObject, firing stop triggers once when braking starts and start triggers once when it
 * ends.
 */
using UnityEngine;
public class Bicycle : MonoBehaviour {

    public Animator Bicycle_Anim;
    public Animator Character_Anim;

    TSSimpleCar TSSC;
    bool StartB;
    bool Stop;

	// Use this for initialization

    void OnEnable()
    {
        TSSC = GetComponent<TSSimpleCar>();
        Bicycle_Anim.SetTrigger("Run");
        Character_Anim.SetTrigger("Run");
    }
	// Update is called once per frame
	void Update () {

        // Stop makes this fire once per brake press, and StartB arms the release branch below.
        if (TSSC.brake.Equals(1) && Stop == false)
        {
            Bicycle_Anim.SetTrigger("Stop");
            Bicycle_Anim.SetTrigger("Idle");
            Character_Anim.SetTrigger("Stop");
            Character_Anim.SetTrigger("Idle");
            Stop = true;
            StartB = true;
        }

        if (TSSC.brake.Equals(0) && StartB)
        {
            Bicycle_Anim.SetTrigger("Start");
            Character_Anim.SetTrigger("Start");
            Bicycle_Anim.SetTrigger("Run");
            Character_Anim.SetTrigger("Run");
            Stop = false;
            StartB = false;
        }
	}
}
