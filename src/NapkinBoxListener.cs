using UnityEngine;
using Spine;

public sealed class NapkinBoxListener : AnimationStateListener
{
	// empty when no napkin is left in it: a napkin still in the box is there, held still (kinematic) and not taken
	public bool CheckEmpty()
	{
		for (int id = 6407; id <= 6409; id++)
		{
			SceneTrigger napkin = SceneController.Get().GetTriggerByID(id);
			if (napkin == null)
			{
				continue;
			}
			Transform item = napkin.transform.parent;
			InteractiveFieldTest field = SceneController.Get().GetInteractiveFieldByID(id);
			if (item.gameObject.activeInHierarchy && item.GetComponent<Rigidbody>().isKinematic && !(field && field.hasTaken))
			{
				return false;
			}
		}
		return true;
	}
}
