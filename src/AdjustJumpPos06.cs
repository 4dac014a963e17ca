/*
 * From the first collision on, every frame zeroes the velocity of the Rigidbody on this object or
 * a parent.
 */
using UnityEngine;

public class AdjustJumpPos06 : MonoBehaviour
{
	public bool stayOnColliders;

	private void OnCollisionEnter(Collision collision)
	{
		stayOnColliders = true;
	}

	private void Update()
	{
		if (stayOnColliders)
		{
			Rigidbody body = GetComponentInParent<Rigidbody>();
			body.velocity = Vector3.zero;
		}
	}
}
