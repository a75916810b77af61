/*
 * Moves a deer forward in world space at speed units per second once RunDeer starts its Run
 * animation. On hitting an object named Rock, it returns to its starting local pose and Idle.
 */
using UnityEngine;

public class DeerRun : MonoBehaviour
{

    public float speed;
    public bool Run;
    Animation anim;
    Vector3 loc;
    Quaternion rot;
    void Start()
    {
        anim = GetComponent<Animation>();
        loc = transform.localPosition;
        rot = transform.localRotation;
    }
    /// <summary>
    /// Needs Start to have cached the Animation first.
    /// </summary>
    public void RunDeer()
    {
        anim.CrossFade("Run");
        Run = true;

    }
    private void Update()
    {
        if (Run)
        {
            transform.position += transform.forward * Time.deltaTime * speed;
        }
    }

    private void OnCollisionEnter(Collision other)
    {

        if (other.gameObject.name.Equals("Rock"))
        {

            transform.localPosition = loc;
            transform.localRotation = rot;
            anim.CrossFade("Idle");
            Run = false;
            
        }
    }
    
}
