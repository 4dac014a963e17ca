/*
 * Tracks whether an object named "garbage" is inside this trigger; while it is, pickup is blocked
 * and SceneController disables interactive field 208, and leaving restores both.
 */
using UnityEngine;

public class Well_Controller : MonoBehaviour 
{
	public bool canPickup;
	public bool canPutDownRight;
	void Awake () 
	{
		canPickup = true;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.name == "garbage")
		{
			canPickup = false;
			SceneController.Get().SetInteractiveFieldByID(208, false);
		}
	}
	void OnTriggerExit(Collider other)
	{
		if(other.name == "garbage")
		{
			canPickup = true;
			SceneController.Get().SetInteractiveFieldByID(208, true);
		}
	}
}
