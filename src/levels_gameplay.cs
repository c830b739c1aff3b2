/*
 * Leads the player through wayPoints in order, with only the current one active and the bousole
 * object pointing at it. Reaching it within distance pays out by its tag, activates the chase
 * group and advances. Once the last waypoint is destroyed, the compass is hidden and this object
 * removes itself.
 */
using UnityEngine;

public class levels_gameplay : MonoBehaviour {
  public GameObject chase_group;
 public int currentPoint ;
public GameObject[] wayPoints;
Vector3 targetPosition;
	public float distance;
	Transform player;
	public GameObject money_manager;
	money money_script;
    public GameObject bousole;

	// Use this for initialization
	void Start () {
player=GameObject.FindGameObjectWithTag("Player").transform;
		targetPosition = wayPoints[currentPoint].transform.position;
	wayPoints[currentPoint].SetActive(true);
	  money_script= money_manager.GetComponent<money>();
      bousole.gameObject.SetActive(true);
	}

void LateUpdate()
	{     bousole.transform.LookAt(targetPosition);

// A destroyed object compares equal to null, so this fires the frame after nextPoint destroys the
// final waypoint.
if(wayPoints[wayPoints.Length-1]==null)
      {
           bousole.gameObject.SetActive(false);
            Destroy(gameObject);
            return;
        }
	

		if (Vector3.Distance(player.position, targetPosition) < distance)
		{ 	
		if(wayPoints[currentPoint].gameObject.tag!="Untagged" ) {
		
money_script.transactions(wayPoints[currentPoint].gameObject.tag);
		}
      chase_group.SetActive(true);
			nextPoint();
			

		}


	}

	void nextPoint()
	{		if(wayPoints[wayPoints.Length-1]!=null)
{
   		Destroy(wayPoints[currentPoint] );
        // At the last index the waypoint is destroyed without advancing, which the null check in
        // LateUpdate then picks up.
        if(currentPoint==wayPoints.Length-1) { return; }
        currentPoint++;
    targetPosition = wayPoints[currentPoint].transform.position;
	 wayPoints[currentPoint].SetActive(true);
	
	}
       

   }


}
