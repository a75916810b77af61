using UnityEngine;
/// <summary>
/// Casts a ray forward from the left ray point while an untagged collider stays inside the trigger.
/// </summary>
public class Detector : MonoBehaviour {
    public Transform Player;
    public Collider Player_Col;
    double Distance;
    Vector3 tmpDirection;
    Vector3 tmpContactPoint;

    public Transform LeftRay;
    public Transform RightRay;
    RaycastHit hit;
    public int range = 80;

    void Start () {
		
	}

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerStay(Collider Other)
    {
        if (Other.CompareTag("Untagged"))
        {
            // The ray starts one unit ahead of the left ray point, in world space.
            if(Physics.Raycast(LeftRay.position+transform.forward, transform.forward, out hit))
            {
                Debug.Log(hit.point);
            }
            Debug.DrawRay(LeftRay.position + transform.forward, transform.forward * 20, Color.red);
        }
        
    }
    void Calculate()
    {
        // Subtracts a fixed 4.05 from the stored distance on each call.
        Distance = Distance - 4.050f;
    }

  
    
}
