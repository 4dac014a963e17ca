/*
 * Handles Spine callbacks for the DD character: the start, completion and end of named animations,
 * plus named events, drive jump phases, sounds, camera shake, effects and scene objects, and write
 * back flags on the sibling DD_Character00. Its jump chain mirrors ABI's but also carries
 * horizontal speed, which jumpState1's completion restores from the value stored when the jump was
 * requested. An event in DD's interaction animation starts ABI's matching interaction, and the
 * door event fades the screen and then loads build index 2.
 */
using Spine;
using UnityEngine;
using UnityEngine.SceneManagement;

public sealed class DD_AnimationStateListener00 : AnimationStateListener
{
    private DD_Character00 m_Cha;

    private void Awake()
    {
        m_Cha = this.GetComponent<DD_Character00>();
    }

    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);

        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "DD_jump1_1":
                // Movement stays locked during the jump windup; the landing phase's HandleEnd, or
                // Update dropping a stale windup, turns it back on.
                m_Cha.canMoveWhenPrepareJump = false;
                break;

            case "DD_jump1_3":
                GameObject go_Effect = Instantiate(m_Cha.jumpEffect);
                go_Effect.transform.position = m_Cha.transform.position;
                break;

            case "DD_interactwithabi":
                AudioController.Play("DD_handup", this.transform.position);
                break;
        }
    }

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);

        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "DD_stay":
                string newIdleState = m_Cha.RandomIdleState();
                this.ForceChangeToState(newIdleState, trackIndex);
                break;

            case "DD_jump1_1":
                m_Cha.jump = true;
                // Restores the speed DD_Character00 stored in m_PrepareJumpSpeed when it zeroed
                // velocity.x for the windup, so the jump keeps the run; walking at 3 gives a jump
                // at 3.
                m_Cha.velocity.x = m_Cha.GetPrepareJumpSpeed();
                m_Cha.SetFinishJumpState1(true);
                this.ChangeToState(m_Cha.jumpState2, trackIndex);
                break;

            case "DD_switchcharacter":
                m_Cha.canControl = true;
                this.changeComplete = true;
                break;

            case "DD_interactwithabi":
                m_Cha.dontChangeState = false;
                break;

            case "DD_interactwithabi2":
                m_Cha.dontChangeState = false;
                break;

			case "DD_pickupbrick":
				// Found by absolute hierarchy path; GameObject.Find returns only active objects.
				// After the pickup the obstacle is deactivated and DD goes back to its idle.
				GameObject wallObstables = GameObject.Find("Scene_00/InDoor/Obstacles/TubeObstacle");
				wallObstables.SetActive(false);
				string newIdle = "DD_stay";
				this.ChangeToState(newIdle, trackIndex);
				break;
		}
    }

    protected override void HandleEnd(Spine.AnimationState state, int trackIndex)
    {
        base.HandleEnd(state, trackIndex);

        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "DD_jump1_3":
                m_Cha.SetPrepareJump(false);
                m_Cha.canMoveWhenPrepareJump = true;
                string newIdleState = m_Cha.RandomIdleState();
                this.ChangeToState(newIdleState, trackIndex);
                break;
        }
    }

    protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        base.HandleEvent(state, trackIndex, e);

        switch (e.Data.Name)
        {
            case "A_DD_interact":
                // Starts ABI's interaction animation on object 1 at this point in DD's animation;
                // ABI's listener finishes that sequence by lifting ABI onto DD's head.
                SceneController.Get().PlayAnimation(1, "ABI_interactwithdd", false, true, 1f, 0);
                break;
			case "DD_shaketheground":
				Camera.main.GetComponent<CameraController>().StartShake(1f, 1f);
                AudioController.Play("DD_jump1_3", this.transform.position);
				break;
			case "DD_opendoor":
                // Fades in SceneEnd mode with ChangeScene as the callback, and switches on the
                // "lights 3" child under the scene's Light object.
                Camera.main.GetComponent<SceneSplash>().StartSplash(SceneSplash.FadeMode.SceneEnd, false, ChangeScene);
                GameObject go_Light = GameObject.Find("Scene_00/InDoor/Light");
                Transform go_Light3 = go_Light.transform.Find("lights 3");
                go_Light3.gameObject.SetActive(true);
				break;
            case "E_DD_dust":
                EffectMgr.Get().AddEffect(10002, Vector3.zero);
                break;
            case "S_DD_walk":
                AudioController.Play("DD_move", this.transform.position);
                break;
            case "S_DD_carryup":
                AudioController.Play("DD_handup", this.transform.position);
                break;
            case "S_DD_putdown1":
                AudioController.Play("Metal_drop_a", this.transform.position);
                break;
            case "S_DD_putdown2":
                AudioController.Play("Metal_drop_b", this.transform.position);
                break;
            case "S_DD_hitdoor":
                AudioController.Play("DD_opendoor", this.transform.position);
                break;
        }
    }

	private void ChangeScene()
	{
		// Clears SceneController first, then loads the scene at build index 2.
		SceneController.Get().Clear();
		SceneManager.LoadScene(2);
	}
}
