/*
 * A mine that detonates when the player, police or a tank touches it, or when expolder sets
 * touched_bymissle. Detonation pushes nearby rigidbodies and shows the first child. If the player
 * is near, it also shakes the camera and plays sound. After 1.5 seconds it hides the mine, leaves
 * a ground decal and turns the shake and sound off.
 */
using System.Collections;
using Reaktion;
using UnityEngine;

public class mines : MonoBehaviour
{ private float radius = 100f;
    private float power = 10000000f;	
	public GameObject ground_texture;
	Transform player;
AudioSource ads;

bool exploded;
public bool touched_bymissle;

	void Start () {
	 touched_bymissle=false;
	 exploded=false;ads=GetComponent<AudioSource>();
	player=GameObject.FindGameObjectWithTag("Player").transform;
	}
	void LateUpdate () {
		if(touched_bymissle){explode_manager();}
	}
	void OnCollisionEnter (Collision collision) {

	// exploded blocks repeat detonations from further collisions until clean_up resets it.
	if(!exploded) {
		if(collision.gameObject.tag=="Player" ||collision.gameObject.tag == "Police"|| collision.gameObject.tag == "tank")
		{explode_manager();}
	}
	}

void explode_manager()	{
	// Clearing the flag stops LateUpdate from detonating again on the next frame.
	exploded=true; touched_bymissle=false;

		// Camera shake and sound happen only within 50 units of the player.
		float distance = Vector3.Distance(transform.position, player.position);
		explode();
	if(distance < 50){
	Camera.main.GetComponent<JitterMotion>().enabled = true;
	
	ads.Play();}
	

		 // The first child shows during the blast and is hidden along with the mine in clean_up.
		 transform.GetChild(0).gameObject.SetActive(true);
		StartCoroutine(clean_up());
	}
	IEnumerator clean_up()
	{
		yield return new WaitForSeconds(1.5f);
		gameObject.SetActive(false);
		ground_effect();

exploded=false;
Camera.main.GetComponent<JitterMotion>().enabled = false;
ads.Stop();	}
		/// <summary>
		/// The decal sits 1 unit above the mine under the mine's grandparent, so it stays visible
		/// after the mine is hidden.
		/// </summary>
		void ground_effect(){   GameObject g=Instantiate(ground_texture, (transform.position+Vector3.up), ground_texture.transform.rotation, transform.parent.parent);
               

    // A random pick sets flips on the decal sprite to vary its look.
    int rng = Random.Range(0,5);
   SpriteRenderer spr= g.GetComponent<SpriteRenderer>();

switch (rng)
{
    case 0:
        spr.flipX=true ;
        break;
    case 1:
        spr.flipX = false;
             break;
    case 2:
        spr.flipY = true;
        break;
    case 3:
        spr.flipY = false;
        break;
    case 4:
        spr.flipX = true;
        spr.flipY = true;
        break;
    case 5:
        spr.flipX = false;
        spr.flipY = false;
        break;
}        
}




	void explode(){
    Vector3 pos = transform.position;
    // Layer mask 1 keeps the query to the Default layer, and trigger colliders count too.
    Collider[] colliders = Physics.OverlapSphere(pos, radius,1,QueryTriggerInteraction.Collide);
    foreach (Collider coll in colliders)
    {
      

Rigidbody rb = coll.GetComponent<Rigidbody>();
// Traffic cars carry their Rigidbody two levels above the collider.
if(coll.tag =="traffic_car"){rb=coll.transform.parent.parent.GetComponent<Rigidbody>();}

        if(rb!= null)
		{
            // Upward modifier 2 lifts bodies as they are pushed.
            rb.AddExplosionForce(power,pos, radius, 2f);
        }}}

	void Update () {
		
	}
}
