/*
 * On entering the trigger, raises the keeper collision flag and the flag for team 0 or for the
 * other team.
 */
using UnityEngine;

public class collision : MonoBehaviour {

    public int team;

    void OnTriggerEnter(Collider collision)
    {
        GlobalData.keeperCollision = true;
		if (team == 0) {
			GlobalData.keeperCollisionTeam1 = true; 	
		} else {
			GlobalData.keeperCollisionTeam2 = true; 
		}
    }
}
