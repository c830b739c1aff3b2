/*
 * Runs a timed air strike on the player's position each time the object is enabled. Awake caches
 * the scope marker (first child), its explosion child, the player and the audio source, and Unity
 * runs it before OnEnable, so these are set before the aiming coroutine starts. The coroutine
 * plays a warning and fixes the target point, then waits seven seconds. It then fires the
 * explosion, the camera jitter and a ground decal. After nine more seconds it resets everything
 * and disables its own object, so a later enable repeats the whole sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Air_STRIKE : MonoBehaviour {

	public GameObject ground_texture;
    Transform scope;
    Transform player;
    Vector3 strike_pos;
    GameObject explosion_effect;
    AudioSource ad_src;
    public AudioClip explosion_sound,voice_warning;
 
    
    private void OnEnable () {
        StartCoroutine(aiming ());
    }
    // Use this for initialization
    void Awake () {
        scope = transform.GetChild (0).transform;
        scope.gameObject.SetActive (false);
        explosion_effect = scope.GetChild (0).gameObject;
        player = GameObject.FindGameObjectWithTag ("Player").transform;
        ad_src = GetComponent<AudioSource> ();
    }
   IEnumerator aiming () {
        ad_src.clip = voice_warning;
        ad_src.Play ();
        // The target is sampled once here, so a player who moves during the seven-second wait is
        // not followed by the blast.
        strike_pos=player.position;
        scope.position =strike_pos+Vector3.up*3f;
        scope.gameObject.SetActive (true);
        explosion_effect.transform.position = scope.position;
        yield return new WaitForSeconds (7f);
        Camera.main.GetComponent<Reaktion.JitterMotion> ().enabled = true;
        ad_src.clip = explosion_sound;
        ad_src.Play ();
        explosion_effect.SetActive (true);
        ground_effect ();
        for (int i = 0; i < explosion_effect.transform.childCount; i++) {
           explosion_effect.transform.GetChild (i).gameObject.SetActive (true); 
        }
        yield return new WaitForSeconds (9f);
        Camera.main.GetComponent<Reaktion.JitterMotion> ().enabled = false;
        ad_src.Stop ();
       explosion_effect.SetActive (false);
       scope.gameObject.SetActive (false);
        // Children are switched off again so the next strike starts from the same all-inactive
        // state.
        for (int i = 0; i < explosion_effect.transform.childCount; i++) {
           explosion_effect.transform.GetChild (i).gameObject.SetActive (false); 
        }
       
       this.gameObject.SetActive(false);
    }
    void ground_effect () {
        // The decal sits two units below the scope, which is one unit above the strike point. It
        // is parented to this object's grandparent, so it stays visible after this object disables
        // itself.
        GameObject g=Instantiate(ground_texture,scope.position-Vector3.up*2f,ground_texture.transform.rotation,transform.parent.parent);
        g.transform.localScale = new Vector3 (6f, 6f, 1f);
        int rnd = Random.Range (0, 5);
        SpriteRenderer sp = g.GetComponent<SpriteRenderer> ();
        switch (rnd) {
            case 0:
                sp.flipX = true;
                break;
            case 1:
                sp.flipX = false;
                break;
            case 2:
                sp.flipY = true;
                break;
            case 3:
                sp.flipY = false;
                break;
            case 4:
                sp.flipX = true;
                sp.flipY = true;
                break;
            case 5:
                sp.flipX = false;
                sp.flipY = false;
                break;
            default:
            break;
        }
        
    }
	
}
