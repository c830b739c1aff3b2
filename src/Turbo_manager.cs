/*
 * Runs the player car's drift scoring, gear and speed readout, nitro gauge and damage effects each
 * frame. Start tunes the VehicleController from the saved car choice, and Update then calls
 * drifting, speed_vitesse, nitro_calcul and expl_particle in that order. Drifting fills the nitro
 * image, whose fill amount serves as the nitro reserve. start_nitro and stop_nitro toggle
 * VehicleNitro and its effects, and nitro_calcul switches nitro off when the reserve runs out. The
 * busted_wrecked_manager flags stop drift scoring and nitro and trigger extra drag and particles.
 */
using UnityEngine;
using UnityEngine.UI;
using EVP;
public class Turbo_manager : MonoBehaviour {
    public GameObject explosion_particle;
    public float expl_radius,expl_power;
    public GameObject front_smoke_particle;
    public GameObject drift_props;
    public long total_drift;
   busted_wrecked_manager busted_wrecked_script;
    public int first_gear_max,second_gear_max,third_gear_max,foorth_gear_max,five_gear_max,six_gear_max;
    public Text car_vitesse_text,car_drift_text,speed_text;
    public Image nitro_fill_img;
    Color newcolor;
    float drift;
    public Transform mobile_input_manager;
    bool is_drifting;
    public int vitesse;
    public GameObject turbo_particle,nitro_start_sound,nitro_loop_sound;
    Rigidbody rb;
    public int car_speed;
    public bool turbo_on;
    VehicleNitro vehicule_nitro;
    VehicleController vc;
	// Use this for initialization
	void Start () {
		rb=GetComponent<Rigidbody>();
        vehicule_nitro=GetComponent<VehicleNitro>();
        vc=GetComponent<VehicleController> ();
        busted_wrecked_script = GetComponent<busted_wrecked_manager>();
        turbo_on = false;
       newcolor = car_drift_text.color;
        is_drifting=false;
        // Cars numbered 5 and above get a heavier body and a stronger drive force. Cars 1 to 3 get
        // fixed top speeds, and others keep the controller's own value.
        if (PlayerPrefs.GetInt("selected_car")>=5)
        {
		rb.mass=5000;
		vc.maxDriveForce=21000f;	
        }
		switch (PlayerPrefs.GetInt ("selected_car")) {
			case 1:
			vc.maxSpeedForward=30f;
            break;
			case 2:
			vc.maxSpeedForward=35f;
            break;
			case 3:
			vc.maxSpeedForward=38f;
            break;
			default:
			
            break;
		}
		
		// Reverse top speed is half the forward one, so 35 forward gives 17.5 reverse.
		vc.maxSpeedReverse=vc.maxSpeedForward/2f;
		vc.maxBrakeForce=15000f;     
    }  
	// Update is called once per frame
	void Update () {
        drifting();
        speed_vitesse();
        nitro_calcul();
        expl_particle();
        
    }
    void drifting () {
        Vector3 _forward = transform.forward;
        _forward.y = 0f;
        Vector3 velocity = rb.velocity;
        velocity.y = 0f;
       float angle = Vector3.Angle(_forward, velocity);

        
        // A drift needs over 35 km/h and an angle of 15 to 80 degrees between heading and
        // horizontal velocity. The speed used is last frame's car_speed.
        if  (car_speed>35 && angle>15f && angle <80f && busted_wrecked_script.is_busted==false&& busted_wrecked_script.is_wrecked==false )       
        {
            is_drifting=true;
            drift_props.gameObject.SetActive(true);
            drift+=2.3f;
            newcolor.a=100f;
            car_drift_text.color=newcolor;
            car_drift_text.gameObject.SetActive(true);
            // drift grows by 2.3 each frame and its truncated value is added every frame, so three
            // drifting frames add 2, 4 and 6 for 12 points.
            total_drift += (int)drift;
            car_drift_text.text="+"+drift.ToString("0.000") +" PTS";
        }else
        {
            is_drifting=false;
            drift=0f;
            drift_props.gameObject.SetActive(false);
             // Alpha falls by one per frame from 100, so the text is switched off about 80 frames
             // after a drift ends.
             newcolor.a--;
            car_drift_text.color=newcolor;
        
            if (newcolor.a < 20f)
        {
        car_drift_text.gameObject.SetActive(false);
        }
        }

        
    }
    void speed_vitesse () {
        
        // Gears come from the previous frame's speed, since car_speed is updated at the end. A
        // speed exactly equal to a threshold matches no branch and keeps the old gear.
        if (car_speed < 2)
        {
            vitesse = 0;
        }
        if(car_speed>2 && car_speed<first_gear_max)
        {
            vitesse=1;
        }
         if(car_speed>first_gear_max && car_speed<second_gear_max)
        {
            vitesse=2;
        }
         if(car_speed>second_gear_max && car_speed<third_gear_max)
        {
            vitesse=3;
        }
        if(car_speed>third_gear_max && car_speed<foorth_gear_max)
        {
            vitesse=4;
        }
        if(car_speed>foorth_gear_max && car_speed<five_gear_max)
        {
            vitesse=5;
        }
        if(car_speed>five_gear_max && car_speed<six_gear_max)
        {
            vitesse=6;
        }
        car_vitesse_text.text=vitesse.ToString("0");
    
      
      // Velocity in units per second times 3.6 gives km/h when a unit is a metre; for example, 10
      // becomes 36.
      car_speed=(int)(rb.velocity.magnitude*3.6f);
      speed_text.text=car_speed.ToString("00");
    }
    void nitro_calcul () {
        // The fill rises 0.001 per drifting frame and falls 0.002 per turbo frame. Below 50 km/h a
        // further 0.00005 drains each frame.
        if (is_drifting && turbo_on==false)
        {
            nitro_fill_img.fillAmount+=0.001f;
        }
        if (turbo_on ==true)
        {
        nitro_fill_img.fillAmount-=0.002f;
        }
        if (car_speed<50)
        {
            nitro_fill_img.fillAmount-=0.00005f;
        }
        if (Camera.main!=null)
        {
            // start_nitro and the empty-reserve branch nudge the field of view by 0.1, and this
            // clamp keeps it within 60 to 70.
            Camera.main.fieldOfView = Mathf.Clamp(Camera.main.fieldOfView, 60f, 70f);
        }
        

        if (nitro_fill_img.fillAmount<=0.01f)
        {
            if (Camera.main!=null )
            {
                 Camera.main.fieldOfView-=0.1f;
            }
           turbo_on = false;
            turbo_particle.gameObject.SetActive(false);
            if (vehicule_nitro!=null)
            {
                vehicule_nitro.enabled=false;
            }
            nitro_loop_sound.gameObject.SetActive(false);
        }
    }

    void expl_particle () {
        if (busted_wrecked_script.is_wrecked || busted_wrecked_script.is_busted)
        {
            // Drag grows by 0.5 every frame while busted or wrecked, so the car is brought to a
            // stop.
            rb.drag+=0.5f;
        }
        if (busted_wrecked_script.is_wrecked)
        {
            explosion_particle.gameObject.SetActive(true);
        }
        if (busted_wrecked_script.is_aprx_wrecked)
        {
            front_smoke_particle.gameObject.SetActive(true);
        }else
        {
            front_smoke_particle.gameObject.SetActive(false);
        }

    }
    public void start_nitro () {

        // Nitro starts only with at least 0.01 fill, the same level at which nitro_calcul shuts it
        // off.
        if (nitro_fill_img.fillAmount>=0.01f && busted_wrecked_script.is_busted==false&& busted_wrecked_script.is_wrecked==false)
        {
            Camera.main.fieldOfView+=0.1f;
            nitro_start_sound.gameObject.SetActive(true);
            turbo_particle.gameObject.SetActive(true);
            nitro_loop_sound.gameObject.SetActive(true);
       vehicule_nitro.enabled=true;
       turbo_on=true;
        
        }
        
    }
    public void stop_nitro () {
        Camera.main.fieldOfView-=0.1f;
        nitro_start_sound.gameObject.SetActive(false);
         nitro_loop_sound.gameObject.SetActive(false);
        vehicule_nitro.enabled=false;
        turbo_particle.gameObject.SetActive(false);
        turbo_on=false;
    }
}
