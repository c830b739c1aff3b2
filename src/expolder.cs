/*
 * Each time it is enabled, detonates three times, at 0, 4 and 8 seconds. Each blast pushes nearby
 * rigidbodies and arms nearby mines. A direct hit zeroes police, tank or player health.
 */
using UnityEngine;
using System.Collections;

public class expolder : MonoBehaviour {
	private float radius = 70f;
    private float power = 5000000f;	
	void OnEnable () {
		StartCoroutine(mltpl_expl());
	}

	IEnumerator mltpl_expl()
	{
		explode();
		yield return new WaitForSeconds(4);
		explode();
		yield return new WaitForSeconds(4);
		explode();

	}

	void OnCollisionEnter (Collision other) {

	// Police and tank share MOVER's health field, while the player is wrecked by emptying the
	// armor bar image.
	switch (other.gameObject.tag ) {

case "Police":
		other.gameObject.GetComponent<MOVER> ().current_health = 0;
		break;


case "tank":
	other.gameObject.GetComponent<MOVER> ().current_health = 0;
		break;

case "Player":
	other.gameObject.GetComponent<busted_wrecked_manager> ().armor_img.fillAmount = 0;
		break;

	}

	}

	void explode(){


    Vector3 pos = transform.position;
    // Layer mask 1 limits the query to the Default layer, and trigger colliders are included.
    Collider[] colliders = Physics.OverlapSphere(pos, radius,1,QueryTriggerInteraction.Collide);
    foreach (Collider coll in colliders)
    {
  if(coll.tag =="mines") {
      // The mine then detonates itself on its next LateUpdate.
      coll.gameObject.GetComponent<mines>().touched_bymissle =true;  }

if(coll.gameObject!= gameObject) {
        Rigidbody rb = coll.GetComponent<Rigidbody>();
// Traffic car colliders sit two levels below the object that carries their Rigidbody.
if(coll.tag =="traffic_car"){rb=coll.transform.parent.parent.GetComponent<Rigidbody>();}

        if(rb!= null)
		{
            rb.AddExplosionForce(power,pos, radius, 2f);
        }}
    }}

	// Update is called once per frame
	void Update () {
		
	}
}
