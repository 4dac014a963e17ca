/*
 * Forces a jump when a chosen character walks in: isDD selects character 2, otherwise character 1.
 * Entry by that character's "Collider" stops scripted movement and sets jump, which
 * SetJumpButtonState clears after one coroutine yield.
 */
using System.Collections;
using UnityEngine;

public class JumpTrigger : MonoBehaviour
{
	public bool isDD;

	public virtual void OnTriggerEnter(Collider other)
	{
		Character character = ((!isDD) ? SceneController.Get().GetCharacterByID(1) : SceneController.Get().GetCharacterByID(2));
		if (other.name == "Collider" && other.GetComponentInParent<SkeletonAnimation>() && other.GetComponentInParent<SkeletonAnimation>().globalID == character.ani.globalID)
		{
			IOSMoveController.Get().SetMoving(false);
			InputController.Get().jump = true;
			StartCoroutine(SetJumpButtonState());
		}
	}

	private IEnumerator SetJumpButtonState()
	{
		yield return new WaitForSeconds(0f);
		InputController.Get().jump = false;
	}
}
