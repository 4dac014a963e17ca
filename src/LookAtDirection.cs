/*
 * Turns the character whose skeleton ID is id to face a set direction once it has crossed a border
 * on the x axis.
 */
using System;
using UnityEngine;

public class LookAtDirection : MonoBehaviour
{
	public enum Condition
	{
		Less = 0,
		Greater = 1
	}

	public int id;

	public Transform border;

	public Condition condition;

	public bool flipx;

	private Func<bool> m_CustomCheck;

	private SkeletonAnimation m_Ani;

	public bool Check()
	{
		SkeletonAnimation aniComponent = SceneController.Get().GetSkeletonAnimationByID(id);
		switch (condition)
		{
		case Condition.Less:
			// Less means the character is left of border and Greater means right; equal x passes
			// neither.
			return aniComponent.transform.position.x < border.transform.position.x;
		case Condition.Greater:
			return aniComponent.transform.position.x > border.transform.position.x;
		default:
			return false;
		}
	}

	public void LookAt()
	{
		bool canLook = Check();
		// When set, m_CustomCheck must also pass.
		if (m_CustomCheck != null)
		{
			canLook &= m_CustomCheck();
		}
		if (canLook)
		{
			SceneController.Get().GetSkeletonAnimationByID(id).skeleton.flipX = flipx;
		}
	}
}
