/*
 * Makes the camera trail the player from a fixed offset and fades scenery that blocks the view.
 * Start lifts the camera to height 55 and records its offset from the player. LateUpdate then
 * lerps toward player plus offset, pitches toward the player and raycasts toward it. One blocking
 * object at a time gets the transparent material; regen restores the standard material two seconds
 * later and re-arms the check through can_react.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
public class CameraController : MonoBehaviour {
    GameObject player;
    public Material transparent_mat;
    public Material standard_mat;
     Vector3 offset;
    public EdgeDetection egd;
    public Color32 cc;
    RaycastHit hit;
    Vector3 direction;
    Transform tr;
    bool can_react;
    MeshRenderer mr;
	// Use this for initialization
	void Start () {
       
        Camera.main.fieldOfView = 178f;
        transform.position=new Vector3(transform.position.x,55f,transform.position.z);
        can_react = true;
        player = GameObject.FindGameObjectWithTag ("Player");
        offset = transform.position - player.transform.position;
        // Each channel is drawn separately, red from 180 to 249 and green and blue from 155 to
        // 249, since integer Random.Range excludes its maximum.
        cc = new Color32 ((byte)Random.Range (180, 250), (byte)Random.Range (155, 250), (byte)Random.Range (155, 250), 255);
        egd.edgesOnlyBgColor = cc;
    }
	
	// Update is called once per frame
   
	void LateUpdate () {
       
        transform.position = Vector3.Lerp (transform.position, player.transform.position + offset, Time.deltaTime*2f);
        rot ();
        direction=player.transform.position-transform.position;
        
        
        
        // Objects on layer 15, tagged objects and the object already faded are skipped. A hit
        // without a MeshRenderer returns early and leaves can_react true, so the next frame tries
        // again.
        if (can_react==true && Physics.Raycast (transform.position, direction, out hit, 100f) && hit.transform.gameObject.layer!=15 && hit.transform.gameObject.tag=="Untagged" && hit.transform!=tr) {
            mr=hit.transform.GetComponent<MeshRenderer>();
            if (mr!=null) {
                mr.material=transparent_mat;
            }else{return;}
            tr=hit.transform;                       
            can_react=false;            
            
           
            StartCoroutine(regen());
        }

	}
    void rot () {
        Vector3 pos = player.transform.position - transform.position;
        // Zeroing x drops the sideways offset, so the target rotation only tilts up or down within
        // the world's y-z plane.
        pos.x = 0f;
       Quaternion rotation = Quaternion.LookRotation (pos);
        transform.rotation = Quaternion.Slerp (transform.rotation, rotation, 0.5f*Time.deltaTime);
    }
    IEnumerator regen () {
        yield return new WaitForSeconds(2f);
            tr.GetComponent<MeshRenderer>().material=standard_mat;
            tr=null;
        can_react = true;
    }
    void OnDestroy () {
        Time.timeScale = 1.5f;
    }
}
