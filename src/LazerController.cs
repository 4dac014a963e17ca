/*
 * Runs a laser beam. Start finds character 2 and starts the blast and loop sounds. Each LateUpdate
 * stretches the beam to the nearest DDObstacle hit along +x, or shrinks it after DestroyLazer
 * until the object is destroyed. Update picks the outcome: while character 2 holds the tiny
 * object, a timer advances the dead turtle's stages until stage 3 breaks it; otherwise the
 * collector is told it hit once and a hint is shown. Both outcomes start DelayDestroy. cannotBreak
 * stops Update but not the beam drawing.
 */
using UnityEngine;
using System;
using Spine.Unity;
using Spine;
using System.Collections;
using WellFired.Shared;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using Karma.Spine.Unity.Examples;

public class LazerController : MonoBehaviour
{
	public Transform lazerTail;

	public Transform lazer;

	public GameObject lazerTail_1;

	public GameObject lazerTail_2;

	private DD_Character04 m_DD;

	/// <summary>
	/// Latched once the collector is told to hit, so the else branch cannot start a second
	/// DelayDestroy.
	/// </summary>
	private bool killCharacter;

	private DeadTurtle_AnimationStateListener m_TurtleCtrl;

	public bool cannotBreak;

	private float m_CurTime;

	/// <summary>
	/// Last measured beam length; the shrink step after DestroyLazer reuses it.
	/// </summary>
	private float length;

	private bool destroyLazer;

	private void Start()
	{
		m_DD = (SceneController.Get().GetCharacterByID(2) as DD_Character04);
		AudioController.Play("collector_laser_blast", transform.position);
		AudioController.Play("collector_laser_loop", transform.position);
	}

	private void Update()
	{
		if (cannotBreak)
		{
			return;
		}
		if (m_DD.holdTinyObject)
		{
			if (m_TurtleCtrl == null)
			{
				// Looked up on skeleton 6 and cached; if it is not found, the lookup is retried
				// the next frame.
				m_TurtleCtrl = SceneController.Get().GetSkeletonAnimationByID(6).GetComponent<DeadTurtle_AnimationStateListener>();
			}
			if (m_TurtleCtrl != null)
			{
				m_CurTime += Time.deltaTime;
				switch (m_TurtleCtrl.stage)
				{
				case 1:
				case 2:
					// Stages 1 and 2 each advance after five seconds; the timer resets only when a
					// step fires.
					if (m_CurTime >= 5f)
					{
						m_CurTime = 0f;
						m_TurtleCtrl.ChangeStage(false);
					}
					return;
				case 3:
					// After ten seconds in stage 3, the turtle breaks and is released.
					// holdTinyObject becomes false, and killCharacter being true keeps the else
					// branch from running afterwards.
					if (m_CurTime >= 10f)
					{
						m_CurTime = 0f;
						m_TurtleCtrl.ChangeToState("turtle_stage5", 0, false);
						m_TurtleCtrl.broken = true;
						m_TurtleCtrl.transform.Find("LazerObstacle").GetComponent<SphereCollider>().enabled = false;
						m_TurtleCtrl.transform.SetParent(GameObject.Find("Scene_04/DynamicObjects/Part3").transform);
						m_TurtleCtrl.GetComponent<BoneFollower>().enabled = false;
						m_DD.holdTinyObject = false;
						SceneController.Get().GetSkeletonAnimationByID(5).GetComponent<Collector_Controller>().hitCharacter = true;
						killCharacter = true;
						StartCoroutine(DelayDestroy());
					}
					break;
				}
			}
		}
		else if (!killCharacter)
		{
			SceneController.Get().GetSkeletonAnimationByID(5).GetComponent<Collector_Controller>().hitCharacter = true;
			killCharacter = true;
			StartCoroutine(DelayDestroy());
			List<int> list = new List<int>();
			list.Add(20);
			UIController.Instance.settingControl.StartHint(list);
		}
	}

	private void LateUpdate()
	{
		RefreshLazer();
	}

	private void RefreshLazer()
	{
		if (destroyLazer)
		{
			// Shrinks by a quarter of the last length per frame and moves the beam right by the
			// same step. Starting from scale 8 with length 8, the scale goes 8, 6, 4, 2; then 2 -
			// 2 = 0 is not above 0.001, so the object is destroyed.
			float step = length / 4f;
			if (lazer.localScale.x - step > 0.001f)
			{
				lazer.localScale = new Vector3(lazer.localScale.x - step, 1f, 1f);
				lazer.localPosition += Vector3.right * step;
			}
			else
			{
				UnityEngine.Object.Destroy(gameObject);
			}
		}
		else
		{
			RaycastHit hitInfo;
			// Casts 40 units along world +x against the DDObstacle layer only; on a miss, the beam
			// keeps its previous length and tail position.
			if (Physics.Raycast(transform.position, Vector3.right, out hitInfo, 40f, LayerMask.GetMask(new string[]
			{
				"DDObstacle"
			})))
			{
				length = hitInfo.point.x - lazer.position.x;
				lazer.localScale = new Vector3(length, 1f, 1f);
				lazerTail.localPosition = new Vector3(length, 0f, -0.1f);
			}
		}
	}

	private IEnumerator DelayDestroy()
	{
		lazerTail_1.SetActive(false);
		lazerTail_2.SetActive(true);
		yield return new WaitForSeconds(5f);
		UnityEngine.Object.Destroy(gameObject);
	}

	public void DestroyLazer()
	{
		destroyLazer = true;
		// Stops the loop sound by name; the shrinking happens in the LateUpdate frames that
		// follow.
		AudioController.Stop("collector_laser_loop");
	}
}
