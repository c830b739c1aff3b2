/*
 * Moves a traffic car around a looping waypoint list by setting its rigidbody velocity every
 * physics step. Start spawns a random model as a child and moves the box colliders of its children
 * that lack a rigidbody onto this object. A stop trigger's flag halts the car, and contact with
 * the player stops it for good. A coroutine hides or shows the model every five seconds, depending
 * on whether the player is beyond draw_dst.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TRAFFIC_lerp : MonoBehaviour {
 
	public GameObject[] wayPoints;
	public int currentPoint;
	Vector3 targetPosition;
	public int spd;
	public float distance;
	Rigidbody rb;
	public float draw_dst;
	GameObject player;
	public GameObject[] traffic_cars_prefabs;
	int rnd_car;
	GameObject model;
	public float rotation_speed;
	stop_car_traffic stop_script;
	public GameObject stop_trigger_collider;
	bool colided;
	int n_spd;
	void Start () {
		player=GameObject.FindGameObjectWithTag("Player");
		rb=GetComponent<Rigidbody>();
		targetPosition = wayPoints[currentPoint].transform.position;
		// Integer Random.Range excludes 13, so indices 0 to 12 are drawn and traffic_cars_prefabs
		// needs at least 13 entries.
		rnd_car=Random.Range(0,13);
		
		model=Instantiate(traffic_cars_prefabs[rnd_car],transform.position,transform.rotation,transform);
		model.gameObject.tag="traffic_car";
		colided=false;
		stop_script=stop_trigger_collider.GetComponent<stop_car_traffic>();
		
		foreach (Transform t in model.transform)
		{
			if (t.gameObject.GetComponent<BoxCollider>()!=null && t.gameObject.GetComponent<Rigidbody>()==null)
			{
			BoxCollider old_col=t.GetComponent<BoxCollider> ();
			BoxCollider boxcol=gameObject.AddComponent<BoxCollider>();
			boxcol.size=old_col.size;
			DestroyImmediate(old_col);
			boxcol.center=new Vector3(boxcol.center.x,boxcol.center.y+1f,boxcol.center.z);
			}
		}
		spd=250;
		n_spd=spd;
		StartCoroutine(dst());

	}
	void FixedUpdate () {
		spd=Mathf.Clamp(spd,0,n_spd);
		if (stop_script.stop==true)
		{
			spd=0;
		}else
		{
			spd=n_spd;
		}
		if (Vector3.Distance(transform.position, targetPosition) < distance)
		{
			nextPoint();
		}else
		{	
		
		if (colided==false)
		{
			Vector3 pos=targetPosition-transform.position;
			pos.y=0f;
			Quaternion rotation=Quaternion.LookRotation(pos);
			transform.rotation=Quaternion.Slerp(transform.rotation,rotation,rotation_speed*Time.deltaTime);
			// Speed is scaled by the fixed timestep: spd 250 at a 0.02 step gives a velocity of 5
			// units per second.
			rb.velocity = transform.forward *spd*Time.deltaTime;
			
		}	
		
		
		}
		
	}
	void nextPoint () {
		
		// Past the last waypoint the index wraps to 0, so the route is a closed loop.
		if (currentPoint >= wayPoints.Length-1)
		{
			currentPoint=0;
		}else
		{
			currentPoint++;
		}
	
		targetPosition = wayPoints[currentPoint].transform.position;
		
	}
	
	private void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.tag=="Player")
		{
			spd=0;
			colided=true;
		}
	}
	IEnumerator dst () {
		while (enabled)
		{
		
		if (Vector3.Distance(player.transform.position,transform.position) > draw_dst)
		{
			model.SetActive(false);
		}else
		{
			model.SetActive(true);
		}

		 yield return new WaitForSeconds(5f);
		}
	}
  
     
}
