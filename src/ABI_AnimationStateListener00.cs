/*
 * Reacts to Spine animation callbacks on the ABI character. It switches on the name of the
 * animation that starts, completes or ends on a track, or on the name of a fired event, and then
 * plays sounds, spawns effects, flips the skeleton, chains into the next state or sets flags on
 * the sibling ABI_Character00. State flows both ways: ABI_Character00.Update picks states through
 * aniStateListener, and these handlers write back flags such as jump, canControl and
 * dontChangeState that gate that Update logic. Awake must run before any callback, because the
 * handlers reach the character only through the cached m_Cha.
 */
using Spine;
using UnityEngine;

public sealed class ABI_AnimationStateListener00 : AnimationStateListener
{
    /// <summary>
    /// Cached in Awake from the same GameObject; the handlers read its skeleton, jump effect and
    /// state names through it and write its control flags.
    /// </summary>
    private ABI_Character00 m_Cha;

    private void Awake()
    {
        m_Cha = this.GetComponent<ABI_Character00>();
    }

    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);

        // Switches on the name of the animation currently on trackIndex, which is the one whose
        // start triggered this call.
        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "ABI_rescue1_1":
                // Turns the skeleton to face the other way as the rescue animation begins; nothing
                // in this handler sets it back.
                m_Cha.ani.Skeleton.FlipX = true;
                break;

            case "ABI_jump1_1":
                AudioController.Play("ABI_jump1_1", this.transform.position);
                break;

            case "ABI_jump1_3":
                // Start of the landing phase of the jump: a copy of the character's jumpEffect
                // prefab is placed at the character's position, then the landing sound plays.
                GameObject go_Effect = Instantiate(m_Cha.jumpEffect);
                go_Effect.transform.position = m_Cha.transform.position;
                AudioController.Play("ABI_jump1_3", this.transform.position);
                break;

            case "ABI_playstove":
                AudioController.Play("ABI_playstove", this.transform.position);
                break;

            case "ABI_walkplayfence":
                // The fence sound starts only if it is not already playing, so repeated starts
                // don't stack copies; the plain move sound plays on every start, bound to the
                // transform instead of a fixed position.
                if (!AudioController.IsPlaying("ABI_walkplayfence"))
                {
                    AudioController.Play("ABI_walkplayfence", this.transform.position);
                }
                AudioController.Play("ABI_move", this.transform);
                break;

            case "ABI_walk1":
                // isOnHead comes from ABI_Character00.Update's raycast against the Head layer, so
                // walking on top of the other character picks the metal footstep sound.
                if (m_Cha.isOnHead)
                {
                    AudioController.Play("ABI_move_metal", this.transform);
                }
                else
                {
                    AudioController.Play("ABI_move", this.transform);
                }
                break;

            case "ABI_pushtube":
                AudioController.Play("ABI_cantpush", this.transform);
                break;

            case "ABI_interactwithdd":
                AudioController.Play("interact", this.transform.position);
                break;
        }
    }

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);

        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "ABI_stay1":
            case "ABI_stay2":
            case "ABI_stay3":
            case "ABI_stay4":
                // When any of the four idle animations finishes, a new random idle is forced onto
                // the same track, so the idle keeps cycling instead of looping one animation.
                string newIdleState = m_Cha.RandomIdleState();
                this.ForceChangeToState(newIdleState, trackIndex);
                break;

            case "ABI_jump1_1":
                // End of the first jump phase: sets jump and calls SetFinishJumpState1(true)
                // before switching to jumpState2; Update drops prepareJump once the state has left
                // jumpState1 while finishJumpState1 is false.
                m_Cha.jump = true;
                m_Cha.SetFinishJumpState1(true);
                this.ChangeToState(m_Cha.jumpState2, trackIndex);
                break;

            case "ABI_switchcharacter":
                // The character-switch animation has finished, so control returns to this
                // character and changeComplete is set on the listener.
                m_Cha.canControl = true;
                this.changeComplete = true;
                break;

            case "ABI_interactwithdd":
                // Releases the state lock and moves ABI up by 3.089925 and sideways by 0.90495
                // toward its facing side (x shift is -0.90495 when FlipX is true). It then idles
                // and enables the head platform collider of character 2, which is cast to
                // DD_Character00.
                m_Cha.dontChangeState = false;
                this.transform.position += new Vector3(0.90495f * ( m_Cha.ani.Skeleton.FlipX?-1:1), 3.089925f, 0);
                ChangeToState("ABI_stay1", trackIndex);
                (SceneController.Get().GetCharacterByID(2) as DD_Character00).SetHeadPlatform(true);
                break;

            case "ABI_interactwithdd2":
                m_Cha.dontChangeState = false;
                break;

			case "ABI_fall5":
				// GameObject.Find takes the full hierarchy path of an active object, while
				// Transform.Find can also return an inactive child, which is how the hidden
				// Introduction1 is reached and shown.
				Transform go_Introduce1 = GameObject.Find("Scene_00/InDoor/Introductions").transform.Find("Introduction1");
				if (go_Introduce1)
				{
					go_Introduce1.gameObject.SetActive(true);
				}
				break;
			case "ABI_unableclimbup1_1":
				// The first part of the failed climb chains into unableWalk2; Update won't restart
				// unableWalk1 while unableWalk2 is current.
				this.ChangeToState(m_Cha.unableWalk2, trackIndex, true);
				break;
			case "ABI_unabletomove":
				m_Cha.dontChangeState = false;
				// Once the blocked animation completes, releases the state lock and re-enables
				// movement through IOSMoveController.
				IOSMoveController.Get().CanMove(true);
				break;
		}
    }

    protected override void HandleEnd(Spine.AnimationState state, int trackIndex)
    {
        base.HandleEnd(state, trackIndex);

        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "ABI_jump1_3":
                // The landing phase has ended, so the prepare-jump flag is cleared to let Update
                // start a new jump, and the character returns to a random idle.
                m_Cha.SetPrepareJump(false);
                string newIdleState = m_Cha.RandomIdleState();
                this.ChangeToState(newIdleState, trackIndex);
                break;

            case "ABI_walkplayfence":
                // Stops the looping sounds that HandleStart began for this same animation.
                AudioController.Stop("ABI_walkplayfence");
                AudioController.Stop("ABI_move");
                break;

            case "ABI_walk1":
                AudioController.Stop("ABI_move_metal");
                AudioController.Stop("ABI_move");
                break;
        }
    }

    protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        base.HandleEvent(state, trackIndex, e);

        // Keyed by event name: D_ events add a subtitle or dialogue entry (most with a voice
        // sound), E_ spawns an effect and A_ flips the skeleton.
        switch (e.Data.Name)
        {
            case "A_ABI_flip":
                m_Cha.ani.Skeleton.FlipX = true;
                break;
            case "D_ABI_10002":
                DialogueMgr.Get().AddSubtitle(1, 2);
                AudioController.Play("ABI_talk", this.transform);
                break;
            case "D_ABI_10003":
                DialogueMgr.Get().AddSubtitle(1, 3);
                AudioController.Play("ABI_talk", this.transform);
                break;
            case "D_ABI_10004":
                DialogueMgr.Get().AddSubtitle(1, 4);
                AudioController.Play("ABI_laugh", this.transform);
                break;
            case "D_ABI_10005":
                DialogueMgr.Get().AddSubtitle(1, 5);
                AudioController.Play("ABI_talk", this.transform);
                break;
            case "D_ABI_10006":
                DialogueMgr.Get().AddSubtitle(1, 6);
                AudioController.Play("ABI_talk", this.transform);
                break;
            case "D_ABI_10007":
                DialogueMgr.Get().AddSubtitle(1, 7);
                AudioController.Play("ABI_talk", this.transform);
                break;
            case "D_ABI_10008":
                DialogueMgr.Get().AddSubtitle(1, 8);
                AudioController.Play("ABI_talk", this.transform);
                break;
            case "D_ABI_10025":
                DialogueMgr.Get().AddDialogue(1, 25);
                break;
            case "E_ABI_dust":
                EffectMgr.Get().AddEffect(10001, Vector3.zero);
                break;
        }
    }
}
