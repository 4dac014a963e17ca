/*
 * Drives a scripted attacker through three periods selected by `period`, and only while `startUp`
 * is set. In period 0 it walks right. Each time its x passes the next `attackPosX` entry it starts
 * an attack animation. Warning sprites fade in as character 2 nears them and fade out as the
 * attacker passes them. `PlayHitAni` then judges whether character 2 was caught. In period 1 it
 * trails the current character and every `attackInterval2` seconds picks four x targets in
 * `Attack2`; callers must then run `Alarm` before `Shoot`, which pairs one pooled bullet with each
 * alarm. Period 2 slides it to a fixed point, and `Reset`/`Reset_2` restore periods 0 and 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class Collector_Controller2 : MonoBehaviour 
{
    public enum CollectorState
    {
        Idle,
        Move,
        Attack,
        Animator
    }

    /// <summary>
    /// X thresholds read in index order through `targetField`. Only the current entry is checked,
    /// so later entries are never reached until earlier ones are passed.
    /// </summary>
    public List<float> attackPosX;
    /// <summary>
    /// Shown and hidden in list order by the two warning cursors. `PlayHitAni` indexes 9 and 10
    /// directly, so the list needs at least 11 entries once `targetField` reaches 5.
    /// </summary>
    public List<GameObject> warningList = new List<GameObject>();
    public CollectorState state;

    public bool startUp;
    /// <summary>
    /// 0 and 1 select the first two behaviours in `Update`; any other value (`ChangeToPeriod3` sets
    /// 2) runs the final slide to `m_Target`.
    /// </summary>
    public int period;

    /// <summary>
    /// `Attack` runs with the current value and the field is then incremented. Afterwards it equals
    /// the number of attacks triggered, which is what `PlayHitAni` and `JudgeHit` switch on.
    /// </summary>
    public int targetField;
    public int warningActiveField;
    public int warningDisActiveField;

    public float speed;
    public float attackInterval2;

    public bool hit;
    public bool hit_2;
    public bool injured;
    /// <summary>
    /// Set by `Shoot` and cleared only by `Reset_2`; while true, `Injured` does nothing.
    /// </summary>
    public bool hasShoot;

    public Transform alarmPrefab;
    public List<Transform> bulletPrefabList;
    public float bulletSpeed;
    /// <summary>
    /// True while period 1 is chasing and timing. `Update` clears it when `Attack2` fires, and only
    /// `Injured` or `Reset_2` set it again.
    /// </summary>
    public bool attack;
    /// <summary>
    /// Period 1 attack timer in seconds. `Injured` can push it below zero to delay the next attack.
    /// </summary>
    public float m_MoveTime;

    private Transform m_DDPos;
    private Vector3 m_Velocity;
    private AnimationStateListener m_AniStateListener;
    private SkeletonAnimation m_Ani;
    /// <summary>
    /// Four x positions written by `Attack2` and read by `Alarm`.
    /// </summary>
    private List<float> m_HitPointList = new List<float>();
    private Vector3 m_Target;
    private Vector3 m_Velocity_1;
    private SpawnPool m_BulletPool;
    private SpawnPool m_AlarmPool;
    /// <summary>
    /// Alarms from the latest `Alarm` call. `Shoot` reads its first four, and `Reset_2`, `Injured`
    /// and `ChangeToPeriod3` despawn whichever are still spawned.
    /// </summary>
    private List<Alarm_Controller> m_AlarmList = new List<Alarm_Controller>();
    private float m_TalkTime;
    private int m_TalkCount;

    /// <summary>
    /// Restores period 0. `state` becomes `Attack` so the opening attack plays on the first active
    /// frame. The objects that `PlayHitAni` can disable are re-enabled through `transform.Find`,
    /// because `GameObject.Find` does not return inactive objects. `startUp` is left false, so the
    /// caller must start it again.
    /// </summary>
    public void Reset()
    {
        for (int i = 0, c = warningList.Count; i < c; ++i)
        {
            warningList[i].SetActive(false);
        }

        state = CollectorState.Attack;
        period = 0;
        startUp = false;

        targetField = 0;
        warningActiveField = 0;
        warningDisActiveField = 0;

        hit = false;

        GameObject.Find("Scene_04/Obstacles/Part6").transform.Find("p6").gameObject.SetActive(true);
        Transform tran = GameObject.Find("Scene_04/DynamicObjects/Part6").transform;
        tran.Find("Warning").gameObject.SetActive(true);
        GameObject.Find("Scene_04/StaticObjects/Part7").transform.Find("effect_scence04_end_light").gameObject.SetActive(true);
    }

    /// <summary>
    /// Restores period 1: `attack` re-arms the timer from zero and leftover alarms are despawned.
    /// The `IsSpawned` check skips alarms that `DestroyBullet` already returned to the pool.
    /// </summary>
    public void Reset_2()
    {
        state = CollectorState.Move;
        period = 1;
        startUp = false;

        hit_2 = false;
        injured = false;
        hasShoot = false;
        attack = true;

        m_MoveTime = 0;

        Transform tran = GameObject.Find("Scene_04/DynamicObjects/Part6").transform;
        Transform small2 = tran.Find("laji_small02");
        small2.gameObject.SetActive(true);
        Transform small3 = tran.Find("laji_small03");
        small3.gameObject.SetActive(true);

        if (m_AlarmList.Count > 0)
        {
            for (int i = 0, c = m_AlarmList.Count; i < c; ++i)
            {
                if (m_AlarmPool.IsSpawned(m_AlarmList[i].transform))
                {
                    m_AlarmPool.Despawn(m_AlarmList[i].transform);
                }
            }
        }

        m_TalkTime = 0;
        m_TalkCount = 0;
    }

    void Awake()
    {
        startUp = false;
        // Starting in `Attack` makes the first active period 0 frame request the opening attack.
        state = CollectorState.Attack;

        m_Ani = GetComponent<SkeletonAnimation>();
        m_AniStateListener = GetComponent<AnimationStateListener>();
    }

    void Start()
    {
        // Pools are looked up in `Start`, so `Alarm`, `Shoot` and the despawn paths must not run
        // before the first frame.
        m_AlarmPool = PoolManager.Pools["AlarmPool"];
        m_BulletPool = PoolManager.Pools["BulletPool"];
    }

    void Update()
    {
        //state machine
        if (startUp)
        {
            if (period == 0)
            {
                // Character 2 is fetched on the first active period 0 frame and cached; period 0
                // and `JudgeHit` read it.
                if (m_DDPos == null)
                {
                    m_DDPos = SceneController.Get().GetCharacterByID(2).transform;
                }

                switch (state)
                {
                    case CollectorState.Move:

                        transform.position += new Vector3(speed * Time.deltaTime, 0, 0);

                        // At most one threshold is consumed per frame. With `attackPosX` = [470,
                        // 480], crossing x = 470 calls `Attack(0)` and `targetField` becomes 1.
                        if (targetField < attackPosX.Count)
                        {
                            if (transform.position.x >= attackPosX[targetField])
                            {
                                Attack(targetField);
                                ++targetField;
                            }
                        }

                        if (m_AniStateListener.curState == "collector_awesomewalk")
                        {
                            // True when character 2 is behind the attacker or less than 7 units
                            // ahead. With the attacker at 500 and character 2 at 506, 506 < 507
                            // switches the walk to attack5.
                            if (m_DDPos.position.x < transform.position.x + 7f)
                            {
                                m_AniStateListener.ChangeToState("collector_awesomeattack5", 0, false);
                            }
                        }

                        break;

                    case CollectorState.Attack:

                        // Requested every frame while `state` is `Attack`. Inside this class,
                        // `state` only changes to `Idle` (on a hit) or to `Move` (in `Reset_2`).
                        m_AniStateListener.ChangeToState("collector_awesomeattack_first", 0, false);

                        break;

                    case CollectorState.Idle:

                        m_AniStateListener.ChangeToState("collector_awesomestay", 0, false);
                        break;
                }

                //warning renderer
                if (warningActiveField < warningList.Count)
                {
                    // A warning fades in once character 2 is within 3 units of it. For a warning
                    // at x 480 this happens when character 2 passes 477. The rate 0.5 takes 1.4 s
                    // to reach alpha 0.7.
                    if (m_DDPos.position.x > warningList[warningActiveField].transform.position.x - 3f)
                    {
                        ActiveWarning(warningList[warningActiveField], true, 0.5f);
                        ++warningActiveField;
                    }
                }

                if (warningDisActiveField < warningList.Count)
                {
                    // A warning fades out once the attacker's own x is within 6 units of it, for
                    // example past 474 for a warning at 480. The rate 2 takes 0.35 s.
                    if (transform.position.x > warningList[warningDisActiveField].transform.position.x - 6f)
                    {
                        ActiveWarning(warningList[warningDisActiveField], false, 2f);
                        ++warningDisActiveField;
                    }
                }
            }
            else if (period == 1)
            {
                if (attack)
                {
                    m_MoveTime += Time.deltaTime;

                    if (m_MoveTime >= attackInterval2)
                    {
                        m_MoveTime = 0;

                        attack = false;
                        Attack2();
                    }
                    else
                    {
                        m_AniStateListener.ChangeToState("collector_awesomewalk_up", 0, true);

                        // The chase target is 13 units behind the current character on x, reached
                        // with `SmoothDamp` (0.3 s smoothing, capped at 5.5 units per second).
                        Vector3 target = new Vector3(SceneController.Get().curCharacter.transform.position.x - 13f, transform.position.y, transform.position.z);
                        transform.position = Vector3.SmoothDamp(transform.position, target, ref m_Velocity, 0.3f, 5.5f);
                    }
                }

                // Every 5 s, until `hit_2` is set, the next of four dialogue lines is queued with
                // its voice clip. Counts above 4 match no case and add nothing.
                m_TalkTime += Time.deltaTime;

                if (m_TalkTime > 5f && hit_2 == false)
                {
                    m_TalkTime = 0;
                    m_TalkCount += 1;
                    switch (m_TalkCount)
                    {
                        case 1:
                            DialogueMgr.Get().AddDialogue(1, 40144, false, 0, 0, string.Empty, false, DialogueMgr.LocationType.None);
							AudioController.Play("ABI_talk", SceneController.Get().GetSkeletonAnimationByID(1).transform.position);
                            break;
                        case 2:
                            DialogueMgr.Get().AddDialogue(20, 40145, false, 0, 0, string.Empty, false, DialogueMgr.LocationType.None);
							AudioController.Play("jamie_talk", SceneController.Get().GetSkeletonAnimationByID(20).transform.position);
                            break;
                        case 3:
                            DialogueMgr.Get().AddDialogue(1, 40146, false, 0, 0, string.Empty, false, DialogueMgr.LocationType.None);
							AudioController.Play("ABI_talk", SceneController.Get().GetSkeletonAnimationByID(1).transform.position);
                            break;
                        case 4:
                            DialogueMgr.Get().AddDialogue(20, 40147, false, 0, 0, string.Empty, false, DialogueMgr.LocationType.None);
							AudioController.Play("jamie_talk", SceneController.Get().GetSkeletonAnimationByID(20).transform.position);
                            break;
                    }
                }
            }
            else
            {
                // Moves only while x is more than 0.001 to the right of `m_Target`. If it starts
                // at or left of the target, it finishes at once: the stay animation plays and
                // updates stop.
                if (transform.position.x - m_Target.x > 0.001f)
                {
                    transform.position = Vector3.SmoothDamp(transform.position, m_Target, ref m_Velocity_1, 0.1f, 5.5f);
                }
                else
                {
                    SceneController.Get().PlayAnimation(5, "collector_awesomestay_up", true, true);
                    startUp = false;
                }
            }
        }
    }

    /// <summary>
    /// Maps the field index to an attack animation. Several indices share attack3 or attack5, and
    /// indices above 9 play nothing, but `Update` still advances `targetField`.
    /// </summary>
    void Attack(int field)
    {
        switch (field)
        {
            case 0:
                m_AniStateListener.ChangeToState("collector_awesomeattack", 0, false); 
                break;

            case 1:
                m_AniStateListener.ChangeToState("collector_awesomeattack2", 0, false); 
                break;

            case 2:
                m_AniStateListener.ChangeToState("collector_awesomeattack3", 0, false); 
                break;

            case 3:
                m_AniStateListener.ChangeToState("collector_awesomeattack3", 0, false); 
                break;

            case 4:
                m_AniStateListener.ChangeToState("collector_awesomeattack_4", 0, false); 
                break;

            case 5:
                m_AniStateListener.ChangeToState("collector_awesomeattack3", 0, false); 
                break;

            case 6:
                m_AniStateListener.ChangeToState("collector_awesomeattack3", 0, false);
                break;

            case 7:
                m_AniStateListener.ChangeToState("collector_awesomeattack5", 0, false);
                break;

            case 8:
                m_AniStateListener.ChangeToState("collector_awesomeattack5", 0, false);
                break;

            case 9:
                m_AniStateListener.ChangeToState("collector_awesomeattack5", 0, false);
                break;
        }
    }

    /// <summary>
    /// Picks one of three four-point patterns around the current character's x (`Random.Range` with
    /// int bounds gives 0 to 2). For x = 500: pattern 0 gives 504, 496, 493, 490; pattern 1 gives
    /// 504, 501, 493, 490; pattern 2 gives 504, 501, 498, 490.
    /// </summary>
    void Attack2()
    {
        m_AniStateListener.ChangeToState("collector_awesomeattack_up", 0, false);

        m_HitPointList.Clear();

        float ddPosX = SceneController.Get().curCharacter.transform.position.x;

        int type = Random.Range(0, 3);

        switch (type)
        {
            case 0:

                m_HitPointList.Add(ddPosX + 4);

                for (int i = 0; i < 3; i++)
                {
                    m_HitPointList.Add(ddPosX - 4 - i * 3);
                }

                break;

            case 1:

                for (int i = 0; i < 2; i++)
                {
                    m_HitPointList.Add(ddPosX + 4 - i * 3);
                }

                for (int i = 0; i < 2; i++)
                {
                    m_HitPointList.Add(ddPosX - 7 - i * 3);
                }

                break;

            case 2:

                for (int i = 0; i < 3; i++)
                {
                    m_HitPointList.Add(ddPosX + 4 - i * 3);
                }

                m_HitPointList.Add(ddPosX - 10);

                break;
        }
    }

    /// <summary>
    /// Must follow `Attack2`, because it reads exactly four entries of `m_HitPointList`. Each alarm
    /// is spawned at y -6.25 and initialised with `Init(1)`.
    /// </summary>
    public void Alarm()
    {
        m_AlarmList.Clear();

        for (int i = 0; i < 4; ++i)
        {
            Vector3 pos = new Vector3(m_HitPointList[i], -6.25f, -0.7f);

            Transform trans = m_AlarmPool.Spawn(alarmPrefab);
            trans.position = pos;

            Alarm_Controller script = trans.GetComponent<Alarm_Controller>();
            script.Init(1);

            m_AlarmList.Add(script);
        }
    }

    public void Shoot()
    {
        hasShoot = true;

        Vector3 pos = Vector3.zero;
        Vector3 from = Vector3.zero;

        Alarm_Controller alarm = null;

        // One random prefab is dropped from a copy of the list, and each of the four bullets then
        // takes a different remaining prefab. With five prefabs, one is left out and each of the
        // other four is used once. At least five prefabs are needed.
        int r = Random.Range(0, bulletPrefabList.Count);

        List<Transform> list = new List<Transform>(bulletPrefabList);
        list.RemoveAt(r);

        for (int i = 0; i < 4; ++i)
        {
            alarm = m_AlarmList[i];
            pos = new Vector3(alarm.transform.position.x, -7.5f, -0.7f);
            // Spine bone world coordinates are relative to the skeleton, so they are added to the
            // object position. The spawn point is 1 unit above bone7.
            from = transform.position + new Vector3(m_Ani.Skeleton.FindBone("bone7").WorldX, m_Ani.Skeleton.FindBone("bone7").WorldY + 1f, -0.7f);

            r = Random.Range(0, list.Count);
            Transform bulletTrans = m_BulletPool.Spawn(list[r]);

            list.RemoveAt(r);

            bulletTrans.position = from;

            // Each bullet lands at its alarm's x at y -7.5. It gets a 5.7-unit span centred on
            // that alarm, and this controller is passed in so the bullet can call `DestroyBullet`
            // later.
            bulletTrans.GetComponent<Bullet3_Controller>().Init(pos, from, bulletSpeed, this, alarm, new Vector2(alarm.transform.position.x - 2.85f, alarm.transform.position.x + 2.85f));
        }
    }

    /// <summary>
    /// Returns a bullet and its alarm to their pools. The `IsSpawned` checks make a repeated call,
    /// or one after another despawn path, do nothing.
    /// </summary>
    public void DestroyBullet(Transform bulletTrans, Transform alarmTrans)
    {
        if (m_BulletPool.IsSpawned(bulletTrans))
        {
            m_BulletPool.Despawn(bulletTrans);
        }

        if (m_AlarmPool.IsSpawned(alarmTrans))
        {
            m_AlarmPool.Despawn(alarmTrans);
        }
    }

    void ActiveWarning(GameObject warning, bool active, float time)
    {
		// Acts only when the requested state differs from `activeSelf`. A warning stays active
		// until its fade-out finishes, so a second hide request made during the fade is ignored.
		if (warning.activeSelf != active) 
		{
			SpriteRenderer renderer = warning.GetComponent<SpriteRenderer>();

			if (active) 
			{
				// Alpha is set to 0 before activation so the sprite appears fully transparent and
				// then fades in.
				renderer.color = new Color(1, 1, 1, 0);
				warning.SetActive(true);
			} 
			else 
			{
				renderer.color = new Color(1, 1, 1, 0.7f);
			}

			StartCoroutine(ActiveWarningIEnumerator(warning, active, time));
		}
    }

    /// <summary>
    /// Alpha moves by `deltaTime` × `time` per frame and is clamped, so the exact comparison with
    /// 0.7 or 0 is reached and the loop ends. At `time` 2 a full fade takes 0.35 s. The object is
    /// deactivated only after a fade-out completes.
    /// </summary>
    IEnumerator ActiveWarningIEnumerator(GameObject warning, bool active, float time)
    {
        SpriteRenderer renderer = warning.GetComponent<SpriteRenderer>();

        if (active)
        {
            float alpha = 0;

            while (alpha != 0.7f)
            {
                alpha += Time.deltaTime * time;

                if (alpha > 0.7f)
                {
                    alpha = 0.7f;
                }

                renderer.color = new Color(1, 1, 1, alpha);

                yield return null;
            }
        }
        else
        {
            float alpha = 0.7f;

            while (alpha != 0)
            {
                alpha -= Time.deltaTime * time;

                if (alpha < 0)
                {
                    alpha = 0;
                }

                renderer.color = new Color(1, 1, 1, alpha);

                yield return null;
            }

            warning.SetActive(false);
        }
    }

    public void PlayHitAni()
    {
		AudioController.Play("collector_hit_ground", transform.position);

        // The hit test uses the incremented `targetField`. A hit switches to `Idle`, whose stay
        // animation `Update` then requests every frame. The animations and effects below play
        // whether or not the attack hit.
        hit = JudgeHit(targetField);
        
        if (hit)
            state = CollectorState.Idle;

        switch (targetField)
        {
            case 1:

                SceneController.Get().PlayAnimation(31, "attack 1", false, true, 1, 0);
                SceneController.Get().PlayAnimation(32, "attack 1", false, true, 1, 0);
                EffectMgr.Get().AddEffect(40002, Vector3.zero);

                break;

            case 2:

                SceneController.Get().PlayAnimation(31, "attack 2", false, true, 1, 0);
                SceneController.Get().PlayAnimation(32, "attack 2", false, true, 1, 0);
                EffectMgr.Get().AddEffect(40003, Vector3.zero);

                break;

            case 3:

                SceneController.Get().PlayAnimation(31, "attack 3", false, true, 1, 0);
                SceneController.Get().PlayAnimation(32, "attack 3", false, true, 1, 0);
                EffectMgr.Get().AddEffect(40004, Vector3.zero);

                break;

            case 4:

                SceneController.Get().PlayAnimation(31, "attack 4", false, true, 1, 0);
                SceneController.Get().PlayAnimation(32, "attack 4", false, true, 1, 0);
                EffectMgr.Get().AddEffect(40005, Vector3.zero);

                break;

            case 5:

                SceneController.Get().PlayAnimation(31, "dd", false, true, 1, 0);
                SceneController.Get().PlayAnimation(32, "dd", false, true, 1, 0);
                GameObject.Find("Scene_04/Obstacles/Part6/p6").SetActive(false);
                EffectMgr.Get().AddEffect(40018, Vector3.zero);

                // A rate of 10 fades these two warnings out in 0.07 s.
                ActiveWarning(warningList[9], false, 10);
                ActiveWarning(warningList[10], false, 10);

                break;


            case 6:

                SceneController.Get().PlayAnimation(31, "attack 5", false, true, 1, 0);
                SceneController.Get().PlayAnimation(32, "attack 5", false, true, 1, 0);
                EffectMgr.Get().AddEffect(40006, Vector3.zero);

                break;

            case 7:

                SceneController.Get().PlayAnimation(31, "attack 6", false, true, 1, 0);
                SceneController.Get().PlayAnimation(32, "attack 6", false, true, 1, 0);
                EffectMgr.Get().AddEffect(40007, Vector3.zero);
                
				break;
		}
    }

    /// <summary>
    /// Character 2 counts as caught when its x is below the field's threshold. For example, field 3
    /// with x = 490 is a hit because 490 &lt; 492.8. A miss on field 0 also queues a line from the
    /// attacker. Fields above 11 always miss.
    /// </summary>
    bool JudgeHit(int field)
    {
        float ddPosx = m_DDPos.position.x;

        switch (field)
        {
            case 0:

                if (ddPosx < 475.7f)
                {
                    return true;
                }
                else
                {
                    DialogueMgr.Get().AddDialogue(5, 40166, false, 0, 0, "bone7", false, DialogueMgr.LocationType.None);
					AudioController.Play("Collector_talk", transform.position);

                    return false;
                }

            case 1:

                return ddPosx < 485.3f;

            case 2:

                return ddPosx < 488.8f;

            case 3:

                return ddPosx < 492.8f;

            case 4:

                return ddPosx < 496.9f;

            case 5:

                return ddPosx < 502.1f;

            case 6:

                return ddPosx < 507;

            case 7:

                return ddPosx < 514.4f;

            case 8:

                return ddPosx < 518;

            case 9:

                return ddPosx < 522.5f;

            case 10:

                return ddPosx < 527;

            case 11:

                return ddPosx < 531.5f;
        }

        return false;
    }

    /// <summary>
    /// Ignored once `Shoot` has fired. Otherwise it plays a hit animation, despawns the alarms and
    /// halts `Update`, which must be restarted from outside. If the chase timer is running, it is
    /// set back 1 s (big) or 2 s (small). If `Attack2` already fired, the chase is re-armed from -1
    /// or 0. For example, with `attackInterval2` 3 and `m_MoveTime` 2.5, a big hit leaves 1.5 s
    /// until the next attack.
    /// </summary>
    public void Injured(bool big)
    {
        if (!hasShoot)
        {
            injured = true;

            if (big)
            {
                m_AniStateListener.ChangeToState("collector_awesomehit1", 0, false);
            }
            else
            {
                m_AniStateListener.ChangeToState("collector_awesomehit2", 0, false);
            }

            if (m_AlarmList.Count > 0)
            {
                for (int i = 0, c = m_AlarmList.Count; i < c; ++i)
                {
                    if (m_AlarmPool.IsSpawned(m_AlarmList[i].transform))
                    {
                        m_AlarmPool.Despawn(m_AlarmList[i].transform);
                    }
                }
            }

            startUp = false;

            if (attack)
            {
                if (big)
                {
                    m_MoveTime -= 1f;
                }
                else
                {
                    m_MoveTime -= 2f;
                }
            }
            else
            {
                attack = true;

                if (big)
                {
                    m_MoveTime = -1f;
                }
                else
                {
                    m_MoveTime = 0;
                }
            }
        }
    }

    /// <summary>
    /// Switches to the final slide. It despawns alarms and every spawned child of the bullet pool.
    /// `startUp` is not touched, so the slide runs only if updates are still on.
    /// </summary>
    public void ChangeToPeriod3()
    {
        SceneController.Get().PlayAnimation(5, "collector_awesomewalk_up", true, true);

        period = 2;

        m_Target = new Vector3(489f, -7.499f, 0);

        if (m_AlarmList.Count > 0)
        {
            for (int i = 0, c = m_AlarmList.Count; i < c; ++i)
            {
                if (m_AlarmPool.IsSpawned(m_AlarmList[i].transform))
                {
                    m_AlarmPool.Despawn(m_AlarmList[i].transform);
                }
            }
        }

        for (int i = 0, c = m_BulletPool.transform.childCount; i < c; ++i)
        {
            if (m_BulletPool.IsSpawned(m_BulletPool.transform.GetChild(i)))
            {
                m_BulletPool.Despawn(m_BulletPool.transform.GetChild(i));
            }
        }
    }
}
