/*
 * Each frame, negates the local x scale whenever the world x scale is negative, which turns the
 * world x scale positive again.
 */
using UnityEngine;

public class FixBoxColliderNegative : MonoBehaviour {

	void Update () {
		if(transform.lossyScale.x < 0)
			transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z); 
	}
}
