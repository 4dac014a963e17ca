using UnityEngine;

// on the steel bridge (item 6302): once the bridge has landed on solid colliders it stays where it lies
// until DD picks it up again (stayOnColliders = false)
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
