/*
 * Plays one of two metal sounds at this object's position, one per public method.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class Scene04_Listener : MonoBehaviour
{
	public void PlayGarbageFallDown()
	{
		AudioController.Play("metalbag_falldwon", transform.position);
	}

	public void PlayWellCoverPlace()
	{
		AudioController.Play("metaldoor_hit_metalbag", transform.position);
	}
}
