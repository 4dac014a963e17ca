/*
 * Drives DD's Spine animation chain and its scripted jumps. The Handle* callbacks react to
 * animation start, completion, end and timeline events: they play sounds, set flags on the
 * DD_Character02 cached in Awake, move the transform and queue the next state. Scripted jumps from
 * JumpToTarget or Jump begin with "DD_jump1_1". When that animation completes, m_StartJump lets
 * Update fly a fixed arc instead of the character's own physics. m_CantControlJump marks this
 * scripted mode from the call until Update lands, and callers poll CompleteJump to learn when the
 * arc has ended.
 */
using UnityEngine;
using Spine;

public sealed class DD_AnimationStateListener02 : AnimationStateListener
{
    private DD_Character02 m_Cha;

    /// <summary>
    /// Scripted-jump velocity in units per second. Update lowers y by gravity + 30 per second and
    /// moves by this velocity every frame.
    /// </summary>
    private Vector2 m_Velocity;
    /// <summary>
    /// Landing point of a scripted jump. An x of 1000, set by Jump, tells Update not to snap onto
    /// it.
    /// </summary>
    private Vector3 m_Target;
    /// <summary>
    /// Set when the "DD_jump1_1" wind-up completes in scripted mode; while it is true, Update moves
    /// the character along the arc.
    /// </summary>
    private bool m_StartJump;
    /// <summary>
    /// True from JumpToTarget or Jump until Update lands. It keeps the wind-up from freezing
    /// movement and keeps the normal jump velocity from being applied.
    /// </summary>
    private bool m_CantControlJump;
    /// <summary>
    /// Returned by CompleteJump; false from the start of a scripted jump until it lands.
    /// </summary>
    private bool m_CompleteJump;
    /// <summary>
    /// Animation played on scene skeleton 12 after a scripted landing; null or empty plays nothing.
    /// </summary>
    private string m_SeesawChangeState;

    /// <summary>
    /// Caches the DD_Character02 on the same GameObject, which every handler and the jump math
    /// read.
    /// </summary>
    void Awake()
    {
        m_Cha = this.GetComponent<DD_Character02>();
        m_StartJump = false;
        m_CantControlJump = false;
    }

    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);

        switch (state.GetCurrent(trackIndex).Animation.Name)
        {
            case "DD_jump1_1":
            case "DD_jump1_1_body":
                // During a player jump, the wind-up blocks walking until the landing animation
                // ends or DD_Character02 cancels the prepared jump. Scripted jumps skip this.
                if (!m_CantControlJump)
                {
                    m_Cha.canMoveWhenPrepareJump = false;
                }
                AudioController.Play("DD_jump1_1", this.transform.position);
                break;
            case "DD_talk_body":
                m_Cha.lockBody = true;
                break;
            case "DD_button_shopfirstfloor":
                AudioController.Play("DD_light_powerup", this.transform.position);
                break;
            case "DD_jump1_3":
            case "DD_jump1_3_body":
                AudioController.Play("DD_jump1_3", this.transform.position);

                // Landing spawns a copy of the character's jumpEffect prefab at the character's
                // position; the copy is not kept in any field.
                GameObject effect = GameObject.Instantiate(m_Cha.jumpEffect) as GameObject;
                effect.transform.position = m_Cha.transform.position;
                break;
            case "DD_greetings":
                AudioController.Play("DD_greetings", this.transform.position);
                break;
            case "DD_interactwithabi":
                AudioController.Play("DD_handup", this.transform.position);
                break;
            case "DD_jumpdowntoseesaw2":
                AudioController.Play("DD_jump1_3", this.transform.position);
                break;
        }
    }

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);

        switch (state.GetCurrent(trackIndex).Animation.Name)
        {
            // Each time the plain idle finishes, a randomly chosen idle from the character
            // replaces it.
            case "DD_stay":
                string ranState = m_Cha.RandomIdleState();
                ForceChangeToState(ranState, trackIndex, false);
                break;
            case "DD_jump1_1":
                // Scripted jumps hand the flight to Update. Player jumps set the character's jump
                // flag and restore the horizontal speed it had when the jump was prepared, which
                // DD_Character02.Update stored in m_PrepareJumpSpeed before zeroing velocity.x.
                if (m_CantControlJump)
                {
                    m_StartJump = true;
                }
                else
                {
                    m_Cha.jump = true;
                    m_Cha.velocity.x = m_Cha.GetPrepareJumpSpeed();
                }
                // Both paths mark the wind-up as finished, so DD_Character02.Update does not treat
                // the jump as interrupted, then move on to the airborne state.
                m_Cha.SetFinishJumpState1(true);
                ChangeToState(m_Cha.jumpState2, trackIndex);
                break;
            case "DD_jump1_1_body":
                if (m_CantControlJump)
                {
                    m_StartJump = true;
                }
                else
                {
                    m_Cha.jump = true;
                    m_Cha.velocity.x = m_Cha.GetPrepareJumpSpeed();
                }
                m_Cha.SetFinishJumpState1(true);
                // The split-body rig moves its body on this track and its feet on track 1.
                ChangeToState("DD_jump1_2_body", trackIndex);
                ChangeToState("DD_jump1_2_feet", 1);
                break;
            case "DD_switchcharacter":
                // The end of the switch animation returns control and sets the inherited
                // changeComplete flag.
                m_Cha.canControl = true;
                changeComplete = true;
                break;
            case "DD_jumpdownfromseesaw":
                // Leaving the seesaw places the character at a fixed x (the revert case uses a
                // different one), keeping y and z, before returning to idle.
                this.transform.position = new Vector3(298.7413f, this.transform.position.y, this.transform.position.z);
                ChangeToState("DD_stay", trackIndex);
                break;
            case "DD_jumpdownfromseesaw_revert":
                this.transform.position = new Vector3(302.9756f, this.transform.position.y, this.transform.position.z);
                ChangeToState("DD_stay", trackIndex);
                break;
            case "DD_interactwithabi":
                m_Cha.dontChangeState = false;
                break;
            case "DD_interactwithabi2":
                m_Cha.dontChangeState = false;
                break;
            case "DD_interactwithabi3":
                m_Cha.dontChangeState = false;
                // The third interaction also asks LoadAsynObject to load object 104 at a fixed
                // position.
                LoadAsynObject.Get().LoadObject(104, new Vector3(310.8f, 114.1738f, 0.03f), true, true);
                break;
            case "DD_button_shopfirstfloor":
                // Finishing the first-floor button turns on the shop lights, ends bulb carrying
                // and destroys the attached "Bulb(Clone)" child. It then writes save point 5 to
                // PlayerPrefs and flushes it at once.
                GameObject.Find("Light/shop1F_light").transform.Find("Lights").gameObject.SetActive(true);
                m_Cha.holdBulb = false;
                GameObject.Destroy(m_Cha.transform.Find("Bulb(Clone)").gameObject);

                PlayerPrefs.SetInt("SavePoint", 5);
                PlayerPrefs.Save();
                AudioController.Play("light_on");
                break;
            case "DD_trytoopenshipgate":
                // Each gate stage moves the transform right by a fixed step before chaining; the
                // second stage then settles into the stay pose.
                this.transform.position += new Vector3(1.283175f, 0f, 0f);
                ChangeToState("DD_trytoopenshipgate2", trackIndex);
                break;
            case "DD_trytoopenshipgate2":
                ChangeToState("DD_trytoopenshipgate_stay", trackIndex, true);
                break;
            case "DD_trytoopenshipgate_getup":
                ChangeToState("DD_stay", trackIndex, false);
                break;
            case "DD_walk4":
                // After the fourth walk, the character moves right by 3.213 and goes idle, and the
                // main camera's Animation plays "CameraAnimation1".
                this.transform.position += new Vector3(3.213f, 0f, 0f);
                ChangeToState("DD_stay", trackIndex, false);
                Camera.main.GetComponent<Animation>().Play("CameraAnimation1");
                break;
            case "DD_talk_body":
                // Pairs with HandleStart, which set lockBody; while lockBody is true,
                // DD_Character02 leaves the body track alone.
                m_Cha.lockBody = false;
                break;
            case "DD_jumpdowntoseesaw":
                AudioController.Play("DD_jumpdownfromseesaw", this.transform.position);
                break;
        }
    }

    protected override void HandleEnd(Spine.AnimationState state, int trackIndex)
    {
        base.HandleEnd(state, trackIndex);

        switch (state.GetCurrent(trackIndex).Animation.Name)
        {
            // When the landing animation ends, the jump cycle is cleared and walking is allowed
            // again. Whole-body rigs pick a random idle; split-body rigs return the body to
            // "DD_stay_body".
            case "DD_jump1_3":
                m_Cha.SetPrepareJump(false);
                m_Cha.canMoveWhenPrepareJump = true;

                string randomState = m_Cha.RandomIdleState();
                ChangeToState(randomState, trackIndex);
                break;
            case "DD_jump1_3_body":
                m_Cha.SetPrepareJump(false);
                m_Cha.canMoveWhenPrepareJump = true;

                ChangeToState("DD_stay_body", trackIndex);
                break;
        }
    }

    protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        base.HandleEvent(state, trackIndex, e);

        // Dispatches on the Spine event name from the animation timeline. Here the "S_" events
        // only play sounds, while the "A_" events act on the scene.
        switch (e.Data.Name)
        {
            case "A_DD_pushbuttons":
                // Triggers are tested in the order 4, 39, 37, 63, and only the first whose
                // connected object 2 is found fires, so one push presses at most one button.
                if (SceneController.Get().GetTriggerByID(4) && SceneController.Get().GetTriggerByID(4).GetConnetObjectByID(2))
                {
                    SceneController.Get().PlayAnimation(9, "push", false, true, 1f, 0);
                    AudioController.Play("DD_pushbutton", this.transform.position);
                }
                else if (SceneController.Get().GetTriggerByID(39) && SceneController.Get().GetTriggerByID(39).GetConnetObjectByID(2))
                {
                    SceneController.Get().PlayAnimation(18, "buttonshopfirstfloor_open", false, true, 1f, 0);
                    AudioController.Play("DD_handle", this.transform.position);
                }
                else if (SceneController.Get().GetTriggerByID(37) && SceneController.Get().GetTriggerByID(37).GetConnetObjectByID(2))
                {
                    SceneController.Get().PlayAnimation(16, "happyrobothome_click", false, true, 1f, 0);
                    AudioController.Play("abi_button", this.transform.position);
                }
                else if (SceneController.Get().GetTriggerByID(63) && SceneController.Get().GetTriggerByID(63).GetConnetObjectByID(2))
                {
                    SceneController.Get().PlayAnimation(19, "buttonshopfinaldoor_press", false, true, 1f, 0);
                    SceneController.Get().PlayAnimation(20, "door_open", false, true, 1f, 0);

                    GameObject.Find("Scene_02/Light/shop2F_light").transform.Find("Light4").gameObject.SetActive(true);
                    AudioController.Play("DD_rollinggate_button", this.transform.position);
                    EffectMgr.Get().AddEffect(20001, Vector3.zero);
                }
                break;
            case "A_DD_falltoseesaw":
                // Snaps x and y to scene skeleton 12 while keeping this object's z.
                Vector3 playerPos = SceneController.Get().GetSkeletonAnimationByID(12).transform.position;
                this.transform.position = new Vector3(playerPos.x, playerPos.y, this.transform.position.z);
                break;
            case "A_DD_interact":
                SceneController.Get().PlayAnimation(1, "ABI_interactwithdd", false, true, 1f, 0);
                break;
            case "S_DD_sit":
                AudioController.Play("DD_sitdwon", this.transform.position);
                break;
            case "S_DD_knockdoor":
                AudioController.Play("DD_trytoopenshipgate", this.transform.position);
                break;
            case "S_DD_walk":
                AudioController.Play("DD_move", this.transform.position);
                break;
            case "S_DD_hitseesaw":
                AudioController.Play("DD_touchseesaw", this.transform.position);
                break;
            case "S_DD_seesaw":
            case "S_DD_ground":
                AudioController.Play("DD_jump1_3", this.transform.position);
                break;
            case "S_DD_sandjump":
                AudioController.Play("DD_surfsand", this.transform.position);
                break;
        }
    }

    /// <summary>
    /// Precomputes a ballistic arc to the target. With g = gravity + 30 and upward speed v =
    /// jumpSpeed, needTime is the later root of y0 + v·t − g·t²/2 = target.y, the moment the
    /// falling arc reaches the target height. Example: v = 10 and gravity = 20 give g = 50; equal
    /// heights give (10 + 10) / 50 = 0.4 s, so a target 4 units right needs an x speed of 10. The
    /// square root needs v² + 2g(y0 − target.y) ≥ 0, so the target must not be above the apex.
    /// </summary>
    public void JumpToTarget(Vector3 target, string SeesawChangeState)
    {
        float needTime = (m_Cha.jumpSpeed + Mathf.Sqrt(m_Cha.jumpSpeed * m_Cha.jumpSpeed + 2 * (m_Cha.gravity + 30) * (this.transform.position.y - target.y))) / (m_Cha.gravity + 30);

        m_Velocity = new Vector2((target.x - this.transform.position.x) / needTime, m_Cha.jumpSpeed);
        m_Target = target;
        m_CompleteJump = false;
        m_CantControlJump = true;
        m_SeesawChangeState = SeesawChangeState;

        ChangeToState("DD_jump1_1");
    }

    /// <summary>
    /// Starts a fixed scripted jump at 8 units per second in x. The 1000 x target means Update ends
    /// it when y falls to 2.501 or x reaches 1000, then leaves the character where it is.
    /// </summary>
    public void Jump()
    {
        m_Velocity = new Vector2(8f, m_Cha.jumpSpeed);
        m_Target = new Vector3(1000f, 2.501f);
        m_CompleteJump = false;
        m_CantControlJump = true;
        ChangeToState("DD_jump1_1");
    }

    public bool CompleteJump()
    {
        return m_CompleteJump;
    }

    void Update()
    {
        if (m_StartJump)
        {
            // Apply gravity
            m_Velocity.y -= (m_Cha.gravity + 30) * Time.deltaTime;

            // Move always!
            m_Cha.controller.Move(new Vector3(m_Velocity.x, m_Velocity.y, 0) * Time.deltaTime);

            // Either reaching the target column or dropping to the target height ends the flight.
            // The x check uses >=, so it fits jumps toward larger x.
            if (this.transform.position.x >= m_Target.x || this.transform.position.y <= m_Target.y)
            {
                // Snapping removes any overshoot from the last frame's step.
                if (m_Target.x != 1000f)
                {
                    this.transform.position = new Vector3(m_Target.x, m_Target.y, this.transform.position.z);
                }

                if (!string.IsNullOrEmpty(m_SeesawChangeState))
                {
                    SceneController.Get().PlayAnimation(12, m_SeesawChangeState, false, true, 1f, 0);
                }

                // Clearing the flags ends the flight, reports completion to CompleteJump and lets
                // later wind-ups behave as player jumps again.
                m_StartJump = false;
                m_CompleteJump = true;
                m_CantControlJump = false;
            }
        }
    }
}
