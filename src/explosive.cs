/*
 * On any collision, pushes every rigidbody whose collider lies within expl_radius outward with
 * expl_power, and switches off each one's NavMeshAgent around the push.
 */
using UnityEngine;


public class explosive: MonoBehaviour
{
public short expl_power;
public short expl_radius;

	void Start()
	{
	
	
	}

void Update () {	
}

void OnCollisionEnter(Collision collision)
{
  Vector3 pos = transform.position;
  Collider[] colliders = Physics.OverlapSphere(pos, expl_radius);
  foreach (Collider coll in colliders)
  {
     if (coll.attachedRigidbody != null) {
        var rb=coll.GetComponent<Rigidbody>();
        var agnt= rb != null ? rb.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>() : null;
        if(rb != null)
        {
            if(agnt!=null)
            {
                // An enabled agent keeps driving the transform, so it is turned off before the
                // force is applied.
                agnt.enabled =false;
            }
            rb.AddExplosionForce(expl_power, pos, expl_radius);
            // The agent comes back on only if the body is already asleep at this point.
            if(rb.IsSleeping() && agnt!=null )
            {
                agnt.enabled=true;
            }
        }
}
  }

}
   
}
