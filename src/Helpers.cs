/*
 * Static utilities for converting degrees, turning a transform toward a point in the XY plane,
 * picking a random orbit direction and shuffling shapes.
 */
using System;
using UnityEngine;

public class Helpers : MonoBehaviour {
    public static float DegToRad(float degrees)
    {
        return degrees / 180F * Mathf.PI;
    }
    
    public static bool TurnToPos(Transform transform,Vector3 lookAtPosition, float rotationSpeed){
	
	    // A zero target is treated as having no target.
	    if (lookAtPosition != Vector3.zero) {
		

                   Vector3 difference = lookAtPosition-transform.position;
                   difference.z = 0;
                   difference.Normalize();
                   
                   float angle = Vector2.Angle(Vector2.up, difference);
                   
                   // Vector2.Angle gives only 0 to 180, and cross.z equals -difference.x. A target
                   // to the right therefore maps to 360 minus the angle, matching Unity's
                   // counterclockwise z rotation; for example, (1,0) gives 90 and then 270.
                   Vector3 cross = Vector3.Cross(Vector3.up, difference);
                  // Fix for 360 angle in (-X,0) direction
                   if(cross.z<0){
                      angle= 360-angle;
                   }

			// DeltaAngle counts 0 and 360 as the same angle, so a target on the seam is met within 1°
			if (Mathf.Abs(Mathf.DeltaAngle(transform.eulerAngles.z, angle)) <= 1) {
				return false;
			}
		
			// Rotate the player towards the target
			float smoothZ = Mathf.MoveTowardsAngle (transform.eulerAngles.z, angle, rotationSpeed * Time.deltaTime);

	
			transform.eulerAngles = new Vector3 (0, 0, smoothZ);
		    // Returns true while still turning, by at most rotationSpeed * deltaTime degrees per
		    // call.
		    return true;
		} else {
		   return false;
		}
	}

	public static Orbit.RotDirection RandomRotDirection() {
		 return UnityEngine.Random.Range(0, 2) == 0 ? Orbit.RotDirection.Right : Orbit.RotDirection.Left;
	}
    
     public static Shape[] Shuffle(Shape[] l) {
        for (int i = 0; i < l.Length; ++i)
        {
            Shape temp = l[i];
            // The int Range excludes its upper bound, so the pick runs from i to Length-1 and
            // includes i. The array is shuffled in place and the same array is returned.
            int randomIndex = UnityEngine.Random.Range(i, l.Length);
            l[i] = l[randomIndex];
            l[randomIndex] = temp;
        }

        return l;
    }
	
}
