/*
 * Shows and hides a pooled jump prompt for the character that owns this object, and turns a
 * pressed prompt into a short jump input. JudgeVisible asks SceneController for a jump field
 * holding the current character. EnableHint spawns the prompt once and DisableHint removes it,
 * with m_VisibleHint keeping either from acting twice. While lockTrigger is set JudgeVisible does
 * nothing; CompleteHint clears it and judges again unless IOSMoveController reports movement.
 */
using System.Collections;
using UnityEngine;

public class JumpController : MonoBehaviour
{
	public Transform jumpPrefab;

	[HideInInspector]
	public bool lockTrigger;

	private PathologicalGames.SpawnPool m_Pool;

	private bool m_VisibleHint;

	private Transform m_SpawnTrans;

	private Character m_Cha;

	private void Awake()
	{
		m_VisibleHint = false;
		m_Cha = base.GetComponentInParent<Character>();
	}

	private void Start()
	{
		m_Pool = PathologicalGames.PoolManager.Pools["Interactive"];
	}

	private void Update()
	{
		// Hides the prompt as soon as control switches to another character.
		if (SceneController.Get().curCharacter != m_Cha)
		{
			DisableHint(false);
		}
	}

	public void JudgeVisible(int characterID)
	{
		if (!lockTrigger && SceneController.Get().curCharacter && SceneController.Get().curCharacter.ani.globalID == characterID)
		{
			JumpFieldTest jumpFieldTest = SceneController.Get().IntheJumpField(characterID, m_Cha.ani.Skeleton.FlipX);
			if (jumpFieldTest)
			{
				// Character 1 gets no prompt in a field that does not ignore Z while trigger 2 has
				// connected object 1.
				if (characterID == 1 && !jumpFieldTest.ignoreZ && SceneController.Get().GetTriggerByID(2).GetConnetObjectByID(1))
				{
					DisableHint(false);
				}
				else
				{
					EnableHint(jumpFieldTest);
				}
			}
			else
			{
				DisableHint(false);
			}
		}
	}

	private void EnableHint(JumpFieldTest jumpField)
	{
		if (!m_VisibleHint)
		{
			m_VisibleHint = true;
			m_SpawnTrans = m_Pool.Spawn(jumpPrefab);
			UI_Interactive component = m_SpawnTrans.GetComponent<UI_Interactive>();
			component.SetData(this, jumpField.button, jumpField.spriteName, base.transform, jumpField.interactivePoint, jumpField.judgeFlip, jumpField.finalFlip, false, Vector3.zero, Vector3.zero);
		}
	}

	public void DisableHint(bool resetEButton)
	{
		if (m_VisibleHint)
		{
			m_VisibleHint = false;
			if (m_SpawnTrans)
			{
				m_SpawnTrans.GetComponent<UI_Interactive>().Remove(resetEButton);
			}
		}
	}

	public void CompleteHint(int characterID)
	{
		lockTrigger = false;
		if (!IOSMoveController.Get().IsMoving())
		{
			JudgeVisible(characterID);
		}
	}

	/// <summary>
	/// JumpLeft sets x to -1 and JumpRight sets it to 1; any other button jumps with x unchanged.
	/// ResetJump releases both after 0.1 s.
	/// </summary>
	public void DelayJump(UI_Interactive.Button button)
	{
		InputController.Get().jump = true;
		switch (button)
		{
		case UI_Interactive.Button.JumpLeft:
			InputController.Get().x = -1f;
			break;
		case UI_Interactive.Button.JumpRight:
			InputController.Get().x = 1f;
			break;
		}
		StartCoroutine(ResetJump());
	}

	private IEnumerator ResetJump()
	{
		yield return new WaitForSeconds(0.1f);
		InputController.Get().jump = false;
		InputController.Get().x = 0f;
	}
}
