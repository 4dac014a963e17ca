/*
 * Once start is set, adds a growing per-frame step scaled by gravity to the y position, then
 * clamps at finalHeight and stops.
 */
using UnityEngine;

public class GravitySimu : MonoBehaviour {

	public float finalHeight;
	public float gravity;
	public bool start = false;

	float m_Speed;

	void Update()
	{
		if(start)
		{
			m_Speed += Time.deltaTime * gravity;
			transform.position += new Vector3(0,m_Speed,0);
			// Only downward motion reaches this stop, so gravity must be negative.
			if(transform.position.y <= finalHeight)
			{
				transform.position = new Vector3(transform.position.x, finalHeight, transform.position.z);
				start = false;
			}
		}
	}
}
