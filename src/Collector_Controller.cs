/*
 * Runs the first stages of the collector fight: timed attacks, alarm markers, and bullets aimed at
 * those markers. Update works from flags. While attack is set, a timer counts up to attackInterval
 * and calls Attack, which requests an attack animation. That animation's events then call Alarm,
 * which adds markers to m_AlarmList, and Shoot, which spawns bullets at those markers, indexed by
 * m_AlarmCount and m_BulletCount. m_Period selects the pattern: period 0 uses two fixed alarm
 * spots, period 1 four spots from m_HitPointList around the player. ChangePeriod moves between
 * stages, and ResetParam restores period 0.
 */
using PathologicalGames;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Collector_Controller : MonoBehaviour
{
	/// <summary>
	/// Signature of the one-shot action run when the m_Move walk reaches its target.
	/// </summary>
	private delegate void OnCallbackWhenMoveFinish();

	public float bullet1Speed;

	public float bullet2Speed;

	public List<Transform> bulletPrefabList1;

	public List<Transform> bulletPrefabList2;

	public Transform alarmPrefab;

	public float attackInterval;

	/// <summary>
	/// While true, Update advances m_CurTime toward attackInterval. Attack firing clears it, and
	/// the animation listener sets it again.
	/// </summary>
	public bool attack;

	public bool hitTurtle;

	public bool bigBullet;

	public bool turtleBroken;

	public bool hitCharacter;

	private SpawnPool m_BulletPool;

	private SpawnPool m_AlarmPool;

	/// <summary>
	/// Seconds accumulated toward attackInterval; reset to zero each time Attack fires.
	/// </summary>
	public float m_CurTime;

	private AnimationStateListener m_AniStateListener;

	private SkeletonAnimation m_Ani;

	/// <summary>
	/// Index of the next alarm to shoot at: cycles 0–1 in period 0 and 0–3 in period 1.
	/// </summary>
	private int m_BulletCount;

	/// <summary>
	/// Index of the next alarm slot: cycles 0–1 in period 0 and 0–3 in period 1.
	/// </summary>
	private int m_AlarmCount;

	/// <summary>
	/// Stage used by Update, Attack, Shoot and Alarm. Set to 1 when the ChangePeriod(1) walk
	/// finishes, and back to 0 by ResetParam.
	/// </summary>
	private int m_Period;

	/// <summary>
	/// Walk toward m_MoveTargetX in progress; the walk only moves in the +x direction.
	/// </summary>
	private bool m_Move;

	private float m_MoveTargetX;

	private float m_MoveSpeed;

	/// <summary>
	/// While true and neither attack nor m_Move is set, Update tracks the player horizontally.
	/// </summary>
	public bool attackMove;

	/// <summary>
	/// Alarms of the current volley. Shoot targets m_AlarmList[m_BulletCount], so alarm and bullet
	/// indexes must stay in step.
	/// </summary>
	private List<Alarm_Controller> m_AlarmList = new List<Alarm_Controller>();

	/// <summary>
	/// Four x positions for period-1 alarms, rebuilt on each period-1 attack.
	/// </summary>
	private List<float> m_HitPointList = new List<float>();

	private Collector_Controller.OnCallbackWhenMoveFinish callbackWhenMoveFinish;

	/// <summary>
	/// SmoothDamp velocity, shared by both player-tracking paths in Update.
	/// </summary>
	private Vector3 m_Velocity;

	private void Start()
	{
		// Pools are looked up by name; Alarm, Shoot, DestroyBullet and the period changes all use
		// them.
		this.m_BulletPool = PoolManager.Pools["BulletPool"];
		this.m_AlarmPool = PoolManager.Pools["AlarmPool"];
		this.m_Ani = base.GetComponent<SkeletonAnimation>();
		this.m_AniStateListener = base.GetComponent<AnimationStateListener>();
	}

	private void Update()
	{
		// The branches are exclusive and checked in order: attack, then m_Move, then attackMove.
		if (this.attack)
		{
			this.m_CurTime += Time.deltaTime;
			if (this.m_CurTime >= this.attackInterval)
			{
				this.m_CurTime = 0f;
				this.attack = false;
				this.Attack();
			}
			else if (this.m_Period == 1)
			{
				// The target is 5.5 units left of the player, clamped to 184.5–206.5: a player at
				// 195 gives 189.5, one at 220 gives 206.5. Within 0.1 units the collector idles;
				// otherwise it walks there with SmoothDamp (0.2 s smoothing, top speed 5.5).
				float targetX = Mathf.Clamp(SceneController.Get().curCharacter.transform.position.x - 5.5f, 184.5f, 206.5f);
				if (Mathf.Abs(base.transform.position.x - targetX) < 0.1f)
				{
					this.m_AniStateListener.ChangeToState("collector_upstay", 0, true);
				}
				else
				{
					this.m_AniStateListener.ChangeToState("collector_upwalk", 0, true);
					Vector3 target = new Vector3(targetX, base.transform.position.y, base.transform.position.z);
					base.transform.position = Vector3.SmoothDamp(base.transform.position, target, ref this.m_Velocity, 0.2f, 5.5f);
				}
			}
		}
		else if (this.m_Move)
		{
			// Moves only rightward. Once x reaches the target, it stops and runs the callback,
			// which clears itself.
			if (this.m_MoveTargetX > base.transform.position.x)
			{
				base.transform.position += new Vector3(this.m_MoveSpeed * Time.deltaTime, 0f, 0f);
			}
			else
			{
				this.m_Move = false;
				if (this.callbackWhenMoveFinish != null)
				{
					this.callbackWhenMoveFinish();
				}
			}
		}
		else if (this.attackMove)
		{
			// Same tracking as the period-1 attack wait, but with no animation change. It is used
			// while the period-1 attack animation plays.
			float targetX = Mathf.Clamp(SceneController.Get().curCharacter.transform.position.x - 5.5f, 184.5f, 206.5f);
			Vector3 target = new Vector3(targetX, base.transform.position.y, base.transform.position.z);
			base.transform.position = Vector3.SmoothDamp(base.transform.position, target, ref this.m_Velocity, 0.2f, 5.5f);
		}
	}

	private void Attack()
	{
		switch (this.m_Period)
		{
			case 0:
			{
				this.m_AniStateListener.ChangeToState("collector_attack", 0, false);
				break;
			}
			case 1:
			{
				this.attackMove = true;
				this.m_AniStateListener.ChangeToState("collector_attack2", 0, false);
				this.m_HitPointList.Clear();
				// Alarm spots are built around the player's x clamped to 190–208. Each of the
				// three random patterns yields exactly four points, matching Alarm's period-1
				// cycle of four. With b = 200: pattern 0 gives 196, 204, 207, 210; pattern 1 gives
				// 196, 199, 207, 210; pattern 2 gives 196, 199, 202, 210.
				float b = Mathf.Clamp(SceneController.Get().curCharacter.transform.position.x, 190f, 208f);
				// Integer Random.Range excludes the upper bound, so this picks 0, 1 or 2.
				switch (UnityEngine.Random.Range(0, 3))
				{
					case 0:
					{
						this.m_HitPointList.Add(b - 4f);
						for (int i = 0; i < 3; i++)
						{
							this.m_HitPointList.Add(b + 4f + (float)i * 3f);
						}
						break;
					}
					case 1:
					{
						for (int j = 0; j < 2; j++)
						{
							this.m_HitPointList.Add(b - 4f + (float)j * 3f);
						}
						for (int k = 0; k < 2; k++)
						{
							this.m_HitPointList.Add(b + 7f + (float)k * 3f);
						}
						break;
					}
					case 2:
					{
						for (int l = 0; l < 3; l++)
						{
							this.m_HitPointList.Add(b - 4f + (float)l * 3f);
						}
						this.m_HitPointList.Add(b + 10f);
						break;
					}
				}
				break;
			}
			case 2:
			{
				this.m_AniStateListener.ChangeToState("collector_attack3", 0, false);
				break;
			}
		}
	}

	public void Shoot()
	{
		Vector3 bulletPos = Vector3.zero;
		Vector3 bulletAppearPos = Vector3.zero;
		Alarm_Controller alarm_Controller = null;
		switch (this.m_Period)
		{
			case 0:
			{
				Vector2 restrictX = Vector2.zero;
				// Two shots alternate. The first comes from bone65 toward alarm 0, with target y
				// 8.06 and restrictX (0, 200). The second comes from bone94 toward alarm 1, with
				// target y 1.5 and restrictX (161.5, 167.5).
				switch (this.m_BulletCount)
				{
					case 0:
					{
						alarm_Controller = this.m_AlarmList[this.m_BulletCount];
						bulletPos = new Vector3(alarm_Controller.transform.position.x, 8.06f, 0f);
						bulletAppearPos = base.transform.position + new Vector3(this.m_Ani.Skeleton.FindBone("bone65").WorldX, this.m_Ani.Skeleton.FindBone("bone65").WorldY, 0f);
						restrictX = new Vector2(0f, 200f);
						this.m_BulletCount = 1;
						break;
					}
					case 1:
					{
						alarm_Controller = this.m_AlarmList[this.m_BulletCount];
						bulletPos = new Vector3(alarm_Controller.transform.position.x, 1.5f, 0f);
						bulletAppearPos = base.transform.position + new Vector3(this.m_Ani.Skeleton.FindBone("bone94").WorldX, this.m_Ani.Skeleton.FindBone("bone94").WorldY, 0f);
						restrictX = new Vector2(161.5f, 167.5f);
						this.m_BulletCount = 0;
						break;
					}
				}
				// A random prefab from bulletPrefabList1 is spawned at the bone position. It is
				// initialised with its target, speed, this controller and the alarm it belongs to.
				int index = UnityEngine.Random.Range(0, this.bulletPrefabList1.Count);
				Transform bullet = this.m_BulletPool.Spawn(this.bulletPrefabList1[index]);
				bullet.position = bulletAppearPos;
				bullet.GetComponent<Bullet_Controller>().Init(bulletPos, bulletAppearPos, this.bullet1Speed, this, alarm_Controller, true, restrictX);
				break;
			}
			case 1:
			{
				// Four shots in turn, from bones 43, 96, 74 and 66, each aimed at the matching
				// alarm at y 1.5.
				switch (this.m_BulletCount)
				{
					case 0:
					{
						alarm_Controller = this.m_AlarmList[this.m_BulletCount];
						bulletPos = new Vector3(alarm_Controller.transform.position.x, 1.5f, 0f);
						bulletAppearPos = base.transform.position + new Vector3(this.m_Ani.Skeleton.FindBone("bone43").WorldX, this.m_Ani.Skeleton.FindBone("bone43").WorldY, 0f);
						this.m_BulletCount = 1;
						break;
					}
					case 1:
					{
						alarm_Controller = this.m_AlarmList[this.m_BulletCount];
						bulletPos = new Vector3(alarm_Controller.transform.position.x, 1.5f, 0f);
						bulletAppearPos = base.transform.position + new Vector3(this.m_Ani.Skeleton.FindBone("bone96").WorldX, this.m_Ani.Skeleton.FindBone("bone96").WorldY, 0f);
						this.m_BulletCount = 2;
						break;
					}
					case 2:
					{
						alarm_Controller = this.m_AlarmList[this.m_BulletCount];
						bulletPos = new Vector3(alarm_Controller.transform.position.x, 1.5f, 0f);
						bulletAppearPos = base.transform.position + new Vector3(this.m_Ani.Skeleton.FindBone("bone74").WorldX, this.m_Ani.Skeleton.FindBone("bone74").WorldY, 0f);
						this.m_BulletCount = 3;
						break;
					}
					case 3:
					{
						alarm_Controller = this.m_AlarmList[this.m_BulletCount];
						bulletPos = new Vector3(alarm_Controller.transform.position.x, 1.5f, 0f);
						bulletAppearPos = base.transform.position + new Vector3(this.m_Ani.Skeleton.FindBone("bone66").WorldX, this.m_Ani.Skeleton.FindBone("bone66").WorldY, 0f);
						this.m_BulletCount = 0;
						break;
					}
				}
				int index2 = UnityEngine.Random.Range(0, this.bulletPrefabList2.Count);
				Transform bullet = this.m_BulletPool.Spawn(this.bulletPrefabList2[index2]);
				bullet.position = bulletAppearPos;
				// restrictX is a window 2.75 units either side of the alarm; an alarm at 204 gives
				// 201.25–206.75.
				bullet.GetComponent<Bullet_Controller>().Init(bulletPos, bulletAppearPos, this.bullet2Speed, this, alarm_Controller, false, new Vector2(alarm_Controller.transform.position.x - 2.75f, alarm_Controller.transform.position.x + 2.75f));
				break;
			}
		}
	}

	public void Alarm()
	{
		Vector3 appearPos = Vector3.zero;
		Quaternion identity = Quaternion.identity;
		switch (this.m_Period)
		{
			case 0:
			{
				// The first alarm of a volley clears m_AlarmList and sits at a fixed spot tilted
				// 10 degrees; the second sits at another fixed spot unrotated. Clearing only drops
				// list entries and does not despawn them.
				switch (this.m_AlarmCount)
				{
					case 0:
					{
						appearPos = new Vector3(170.724f, 8.512f, 0f);
						identity = Quaternion.Euler(new Vector3(0f, 0f, 10f));
						this.m_AlarmList.Clear();
						this.m_AlarmCount = 1;
						break;
					}
					case 1:
					{
						appearPos = new Vector3(164.5f, 1.38f, 0f);
						this.m_AlarmCount = 0;
						break;
					}
				}
				break;
			}
			case 1:
			{
				// Uses the hit point for the current slot, then advances. The first slot clears
				// the list for a new volley, and after the fourth the slot wraps to 0.
				appearPos = new Vector3(this.m_HitPointList[this.m_AlarmCount], 1.38f, 0f);
				this.m_AlarmCount++;
				if (this.m_AlarmCount == 1)
				{
					this.m_AlarmList.Clear();
				}
				else if (this.m_AlarmCount == 4)
				{
					this.m_AlarmCount = 0;
				}
				break;
			}
		}
		// The spawned alarm gets the current period and joins the list that Shoot indexes.
		Transform alarmTrans = this.m_AlarmPool.Spawn(this.alarmPrefab);
		alarmTrans.position = appearPos;
		alarmTrans.rotation = identity;
		Alarm_Controller alarm = alarmTrans.GetComponent<Alarm_Controller>();
		alarm.Init(this.m_Period);
		this.m_AlarmList.Add(alarm);
	}

	/// <summary>
	/// Despawns the bullet and its alarm, each only if the pool still has it spawned, so a
	/// transform already returned is skipped.
	/// </summary>
	public void DestroyBullet(Transform bulletTrans, Transform alarmTrans)
	{
		if (this.m_BulletPool.IsSpawned(bulletTrans))
		{
			this.m_BulletPool.Despawn(bulletTrans);
		}
		if (this.m_AlarmPool.IsSpawned(alarmTrans))
		{
			this.m_AlarmPool.Despawn(alarmTrans);
		}
	}

	public bool HitTurtle()
	{
		// True only while hitTurtle is set and the turtle has not been broken.
		return this.hitTurtle && !this.turtleBroken;
	}

	public void ResetParam()
	{
		this.attack = false;
		this.hitTurtle = false;
		this.turtleBroken = false;
		this.hitCharacter = false;
		this.m_Period = 0;
		this.m_AlarmCount = 0;
		this.m_BulletCount = 0;
		this.attackMove = false;
		// Returns the collector to its start spot, re-enables scene trigger 18 and despawns any
		// listed alarms still spawned.
		base.transform.position = new Vector3(159.5f, 1.26f, 0f);
		SceneController.Get().SetTriggerByID(18, true);
		for (int i = 0, count = this.m_AlarmList.Count; i < count; i++)
		{
			if (this.m_AlarmPool.IsSpawned(this.m_AlarmList[i].transform))
			{
				this.m_AlarmPool.Despawn(this.m_AlarmList[i].transform);
			}
		}
	}

	public void ChangePeriod(int period)
	{
		switch (period)
		{
			case 1:
			{
				this.m_AniStateListener.ChangeToState("collector_upwalk", 0, true);
				// Leaving period 0 despawns and clears the alarms, resets both counters and stops
				// attacking. Update then runs the walk to x 184.5 at 5.5 units per second.
				for (int i = 0, count = this.m_AlarmList.Count; i < count; i++)
				{
					if (this.m_AlarmPool.IsSpawned(this.m_AlarmList[i].transform))
					{
						this.m_AlarmPool.Despawn(this.m_AlarmList[i].transform);
					}
				}
				this.m_AlarmList.Clear();
				this.m_AlarmCount = 0;
				this.m_BulletCount = 0;
				this.attack = false;
				this.m_Move = true;
				this.m_MoveTargetX = 184.5f;
				this.m_MoveSpeed = 5.5f;
				// m_Period becomes 1 only after the walk ends. The callback re-arms the attack and
				// clears itself, so it runs once.
				this.callbackWhenMoveFinish = delegate
				{
					this.m_Period = 1;
					this.attack = true;
					this.m_AniStateListener.ChangeToState("collector_upstay", 0, true);
					this.callbackWhenMoveFinish = null;
				};
				break;
			}
			case 2:
			{
				this.attackMove = false;
				// Stage two lets the camera move left again and enables the Part3 camera point
				// before attack4 is requested.
				Camera.main.GetComponent<CameraController>().SetCameraDontGoLeft(false);
				GameObject.Find("Scene_04/DynamicObjects/Points/Part3Point").GetComponent<CameraPointController>().enabled = true;
				this.m_AniStateListener.ChangeToState("collector_attack4", 0, false);
				for (int j = 0, count2 = this.m_AlarmList.Count; j < count2; j++)
				{
					if (this.m_AlarmPool.IsSpawned(this.m_AlarmList[j].transform))
					{
						this.m_AlarmPool.Despawn(this.m_AlarmList[j].transform);
					}
				}
				this.attack = false;
				DD_Character04 dD_Character = SceneController.Get().GetCharacterByID(2) as DD_Character04;
				// If character 2 is holding a small object, it is switched to holding the turtle
				// with its flip locked.
				if (dD_Character.holdTinyObject)
				{
					dD_Character.holdTurtle = true;
					dD_Character.lockFlip = true;
				}
				break;
			}
		}
	}
}
