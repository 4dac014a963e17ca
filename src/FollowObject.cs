/*
 * Moves a CharacterController-driven character along the x axis toward a target skeleton. It
 * starts walking when the gap reaches a randomly drawn follow distance and stops inside a randomly
 * drawn stop distance. While following, Update sets horizontal velocity toward the target, applies
 * gravity and flips the skeleton to face the way it moves. While not following, it walks only when
 * the target character overlaps a trigger and the scene's trigger checks pass. Before following,
 * it may roll to lose mind when the two skeletons face opposite ways, then waits LostMindTime
 * before catching up. Horizontal and vertical velocity live on the Character component.
 */
using UnityEngine;

public class FollowObject : MonoBehaviour {
    public float walkSpeed = 4f;
    public float runSpeed = 5f;
    public float gravity = 65;
    public float followDistanceMin;
    public float followDistanceMax;
    public float stopDistanceMin;
    public float stopDistanceMax;
    public float LostMindPer;
    public float LostMindTime;

    public bool fixCharacterBug = false; //由于跳跃与之前计算的不匹配导致的BUG
    public Vector3 fixVector; //修复的坐标

    public SkeletonAnimation m_Target;
    Character m_TargetCharacter;
    CharacterController m_Controller;
    SkeletonAnimation m_Ani;
    protected Character m_Cha;
    /// <summary>
    /// Both distances are redrawn on every StartFollow and StopFollow, so each approach stops at a
    /// different gap.
    /// </summary>
    float m_FollowDistance;
    float m_StopDistance;
    bool m_StartFollow = false;
    float m_Flip;
    bool m_LostMindState;
    bool m_RunState;
    float m_TempLostMindTime;
    public bool forbidFollowed = false; //禁止跟随

    void Start()
    {
        m_Controller = GetComponent<CharacterController>();
        m_Ani = GetComponent<SkeletonAnimation>();
        m_Cha = GetComponent<Character>();
        // Seeding the stop distance with followDistanceMin makes the first StopFollow draw the
        // follow distance between followDistanceMin and followDistanceMax.
        m_StopDistance = followDistanceMin;
        StopFollow();
    }

    public virtual void Update()
    {
        if (m_Target == null)
        {
            return;
        }

        float dis = m_Target.transform.position.x - transform.position.x;
        float absDis = Mathf.Abs(dis);

		// The lose-mind check and StartFollow run only while not already following and not
		// mid-jump.
		if (absDis >= m_FollowDistance && !m_StartFollow && !m_Cha.jump)
		{
			//是否丢失意识
			if(m_LostMindState)
			{
				if(m_TempLostMindTime > LostMindTime)
				{
					m_LostMindState = false;
					StartFollow(true, Mathf.Sign(dis));
				}
				else
				{
					m_TempLostMindTime += Time.deltaTime;
				}
			}else if(LostMindPer > 0 && m_Ani.Skeleton.FlipX != m_Target.Skeleton.FlipX && Random.Range(0.0f, 1.0f) < LostMindPer)//是否丢失意识
			{
				m_TempLostMindTime = 0.0f;
				m_LostMindState = true;
			}
			else
			{	
				StartFollow(false, Mathf.Sign(dis));
                if (m_Cha.specialState)
                {
                    m_Cha.specialState = false;
                }

                if (m_Cha.dontChangeState) { m_Cha.dontChangeState = false; m_Cha.aniStateListener.ChangeToState(m_Cha.RandomIdleState(), 0, false); }
			}
		        
		}

        if (m_StartFollow) //开始跟踪
        {


            // Stopping returns early, so on that frame the ground raycast below is skipped.
            if (absDis <= m_StopDistance)
            {
                StopFollow();
                return;
            }
            else
            {
                //是否奔跑状态
                if (m_RunState && absDis <= m_FollowDistance)
                {
                    m_RunState = false;
                }
                m_Flip = Mathf.Sign(dis);
                m_Cha.velocity.x = m_Flip * (m_RunState ? runSpeed : walkSpeed);
				// Vertical velocity accumulates gravity every frame and is reset to a single
				// frame's worth once grounded.
				m_Cha.velocity.y -= gravity * Time.deltaTime;

				// In a special state or with following forbidden, the character still falls but
				// does not move horizontally.
				if(m_Cha.specialState || forbidFollowed)
				{
                    m_Cha.velocity.x = 0.0f;
					m_Controller.Move (new Vector3(0.0f, m_Cha.velocity.y, 0) * Time.deltaTime);
				}
				else
				{
					m_Controller.Move(new Vector3(m_Cha.velocity.x, m_Cha.velocity.y, 0) * Time.deltaTime);
				}

				if(!m_Cha.dontChangeState  && !m_Cha.lockFlip )
				{	
					if(m_Flip>0)
					{
						m_Ani.Skeleton.FlipX = false;
					}else if(m_Flip<0)
					{
						m_Ani.Skeleton.FlipX = true;
					}
				}

               
            }
        }
        else //不开始跟踪 用于触发器unit
        {
            if (!m_Cha.jump)
            {
				if (m_TargetCharacter != null && m_TargetCharacter.curOverlayTrigger != null && !m_Cha.dontChangeState)
				{	
					if (!m_Cha.specialState && ((m_Controller.velocity.x != 0 && SceneController.Get().GetTriggerByID(0).GetConnetObjectByID(1)) || (m_Controller.velocity.x == 0 && SceneController.Get().GetTriggerByID(2).GetConnetObjectByID(1))))
					{
						if (m_Cha.velocity.x == 0)
						{
							// When it stands still, it faces by the target's side. A target to the
							// right sets FlipX true, and the velocity line below then gives it a
							// negative x speed.
							m_Ani.Skeleton.FlipX = (m_TargetCharacter.transform.position.x - transform.position.x) > 0 ? true : false;
						}	
                        if (m_Cha.velocity.x != 0)
                        {
                            // If it was meant to move but the controller reports no horizontal
                            // motion, for example when blocked, it turns around.
                            if (m_Cha.controller.velocity.x == 0)
                            {
                                m_Ani.Skeleton.FlipX = !m_Ani.Skeleton.FlipX;
                            }
                        }
						m_Cha.velocity.x = m_Cha.walkSpeed * ((m_Ani.Skeleton.FlipX ? -1 : 1));
					}
					else
					{
						m_Cha.velocity.x = 0;
					}
				}
                else
                {   
                    m_Cha.velocity.x = 0;
                }

                
            }
			
			m_Cha.velocity.y -= gravity * Time.deltaTime;
			m_Controller.Move(new Vector3(m_Cha.velocity.x, m_Cha.velocity.y, 0) * Time.deltaTime);

			//当角色卡住的状况下修正角色的位置
			if(fixCharacterBug)
			{
				// One-shot teleport to fixVector, after which the flag clears itself.
				transform.position = fixVector;
				fixCharacterBug = false;
			}

        }

        // Grounding is tested against these named layers; once grounded, vertical velocity is
        // reset to a single gravity step.
        int layer = LayerMask.GetMask("Floor", "Platform","Head","Platform2","Platform3","Ground");
        m_Cha.isGrounded = Character.RayCast(m_Controller, layer);

        if (m_Cha.isGrounded)
        {
            m_Cha.velocity.y = -gravity * Time.deltaTime;
        }
    }

    public void SetTarget(SkeletonAnimation target)
    {
        enabled = true;
        if (m_Controller == null)
        {
            m_Controller = GetComponent<CharacterController>();
        }
        m_Controller.enabled = true;
        m_Target = target;
        if (m_Target != null)
        {
            m_TargetCharacter = m_Target.GetComponent<Character>();
        }
        else
        {
            m_TargetCharacter = null;
        }
        if (m_Cha == null)
        {
            m_Cha = GetComponent<Character>();
        }
        // Following restarts from the idle branch, so the next Update re-evaluates the distance
        // before moving.
        m_Cha.startFollow = target != null;
        m_StartFollow = false;

        if (m_Cha.specialState)
        {
            // In a special state the follow distance is fixed at 10 until StopFollow redraws it.
            m_FollowDistance = 10.0f;
        }
        
    }

    public SkeletonAnimation GetTarget()
    {
        return m_Target;
    }

    void StartFollow(bool runState, float flip)
    {
        m_StartFollow = true;
        m_Flip = flip;
        // Example: stopDistanceMin 1 and stopDistanceMax 3 with follow distance 5 give a stop
        // between 1 and 3. With follow distance 2, the stop is drawn between 1 and 2 instead.
        if (m_FollowDistance > stopDistanceMax)
        {
            m_StopDistance = Random.Range(stopDistanceMin, stopDistanceMax);
        }
        else
        {
            m_StopDistance = Random.Range(stopDistanceMin, m_FollowDistance);
        }
    }

    public void StopFollow()
    {
        m_StartFollow = false;
        m_Cha.velocity = new Vector3(0, m_Cha.velocity.y, 0);
        // Example: stop distance 3 with followDistanceMin 2 and followDistanceMax 6 gives a follow
        // distance between 3 and 6, so it won't restart before the gap grows past where it
        // stopped.
        if (Mathf.Abs(m_StopDistance) > followDistanceMin)
        {
            m_FollowDistance = Random.Range(Mathf.Abs(m_StopDistance), followDistanceMax);
        }
        else
        {
            m_FollowDistance = Random.Range(followDistanceMin, followDistanceMax);
        }
    }

    public bool IsFollow()
    {
        return m_StartFollow;
    }

    public void SetFollowDistance()
    {
        m_FollowDistance = Random.Range(followDistanceMin, followDistanceMax);
    }
}
