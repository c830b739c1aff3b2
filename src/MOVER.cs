/*
 * Drives a pursuing police vehicle through the EVP VehicleController, steering toward a random
 * point near the player and taking damage from collisions. Start caches components, starts a
 * random siren and lowers top speed by 20 for the first minute. Each frame Update steers and
 * throttles unless a collision has paused steering. health_care then explodes and deactivates the
 * car when its health is gone, or deactivates it when it is over 200 units away. OnEnable and
 * OnDisable keep the static count of active cars, and OnDisable resets the car to its start
 * position and state so the object can be enabled again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EVP;

public class MOVER : MonoBehaviour {
	bool forward=true;
	public float health=100f;
	public GameObject explosion_particles;
	money money_script;
	Vector3 chase_offset;
	public float rot_speed,distance;
	public float current_health;
	private Vector3 start_pos;
	bool can_rotate=true;
	VehicleController vc;
	GameObject player;
	/// <summary>
	/// This field is static, so all police cars share it: OnEnable adds one and OnDisable removes
	/// one.
	/// </summary>
	public static int in_game_police_num=0;
	int hit_damage;
	Rigidbody rb;
	AudioSource ads;
	public AudioClip[] sirens;
	int siren;
	bool acted;

	public int get(){return in_game_police_num;}
	void Start () {
		acted=false;
		rb=GetComponent<Rigidbody>();
		explosion_particles.SetActive(false);
		money_script=GameObject.Find("Money").GetComponent<money>();
		vc=GetComponent<EVP.VehicleController>();
		current_health=health;
		start_pos=transform.position;
		// The cast applies to health before dividing, so a health of 100 gives 10 damage per hit,
		// which is ten hits to destroy.
		hit_damage=(int)health/10;
		
		player=GameObject.FindGameObjectWithTag("Player");
		random_pos();
		vc.maxSpeedForward=vc.maxSpeedForward-20f;
		StartCoroutine(speed_adder());
		if (sirens.Length!=0) {
			ads=GetComponent<AudioSource>();
			siren=Random.Range(0,sirens.Length);
			ads.clip=sirens[siren];
			ads.Play();

		}
		
	}
	private void Update() {
		// A car that is fully at rest loses twice its health at once and explodes in this frame's
		// health_care.
		if (rb.velocity==Vector3.zero) {
			current_health-=health*2;
		}
		if(can_rotate==true)
		{
		rot();
		move_on();
		}
		distance = (int)Vector3.Distance(transform.position, player.transform.position);
		health_care();
	}
    private void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag=="train") {
			current_health-=health*2;
		}
	}
	private void OnCollisionEnter(Collision collision) {
		// A slow bump into anything but the ground reverses the car for four seconds and holds
		// steering for two, letting it back away from the obstacle.
		if (collision.gameObject.tag!="ground" && vc.speed<3)
		{
		StartCoroutine(changer());
		StartCoroutine(rot_changer());
		}

		if (collision.gameObject.tag!="ground") {
			acted=true;
		}
		switch (collision.gameObject.tag)
		{
			case "Player":
			current_health-=hit_damage;
			StartCoroutine(rot_changer());
			break;
			case "Police":
			current_health-=hit_damage;
			break;
			case "Player_Bullet":
			current_health-=hit_damage;
			break;
			case "Untagged":
			current_health-=hit_damage;
			break;
			case "tank":
			current_health-=hit_damage;
			break;
			case "train":
			current_health-=health;
			break;
			case "mines":
			current_health-=health;
			break;
			default:
			break;
		}
		
		
	}
	IEnumerator changer () {
		
		forward=false;
		yield return new WaitForSeconds(4f);
		forward=true;
	}
	IEnumerator rot_changer () {

		can_rotate=false;
		yield return new WaitForSeconds(2f);

		can_rotate=true;
	}

	Vector3 random_pos () {
		switch (Random.Range (0, 7))
		{
		case 0:
			chase_offset = Vector3.zero;
			break;
		case 1:
			chase_offset = new Vector3 (0f, 0f, 3f);
			break;
		case 2:
			chase_offset = new Vector3 (0f, 0f, -2f);
			break;
		case 3:
			chase_offset = new Vector3 (3f, 0f, 0f);
			break;
		case 4:
			chase_offset = new Vector3 (-3f, 0f, 0f);
			break;
		case 5:
			chase_offset = new Vector3 (3f, 0f, 5f);
			break;
		case 6:
			chase_offset = Vector3.zero;
			break;
		}
		return chase_offset;
	}
    void move_on () {
		if (forward==true)
		{
			vc.throttleInput=250;
			}else
			{
				vc.throttleInput=-250;
			}
	}
	void health_care () {
		if (current_health <= 0f)
		{
			StartCoroutine(die_manager());
		}
		if (distance > 200f)
		{
			gameObject.SetActive(false);
		}
	}
	IEnumerator die_manager () {
		explosion_particles.SetActive(true);
        yield return new WaitForSeconds(1f);
        explosion_particles.SetActive(false);
		gameObject.SetActive(false);
	}
	void rot () {
		Vector3 pos = player.transform.position+chase_offset - transform.position;
		pos.y = 0f;
		Quaternion rotation = Quaternion.LookRotation(pos);
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, rot_speed * Time.deltaTime);
	}
	IEnumerator speed_adder () {
		float reduced=vc.maxSpeedForward;
		// Loops until the speed changes: after 60 seconds the 20 units removed in Start are
		// restored and the loop ends.
		while (vc.maxSpeedForward==reduced)
		{
		yield return new WaitForSeconds(60f);
		vc.maxSpeedForward=vc.maxSpeedForward+20f;
	}
	}
	private void OnDisable() {
		current_health=health;
		transform.position=start_pos;
		// Money is paid only for a car disabled within 50 units of the player after it touched
		// something other than the ground.
		if (distance<50 && money_script!=null && acted==true){
		money_script.transactions("police_car");
		}
		distance=0f;
		can_rotate=true;
		forward=true;
		acted=false;
		
		in_game_police_num--;
	}
	private void OnEnable() {
		in_game_police_num++;
	}

}
