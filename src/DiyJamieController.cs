/*
 * Runs a piece-by-piece assembly sequence on a Spine skeleton. Start hides the assembly pieces and
 * deactivates the object. PlayAnimation reactivates it, and a coroutine picks an animation for
 * skeleton 21 from the trigger ID of the item that character 1 holds. HandleComplete chains the
 * follow-up states. A correct piece is used up and its trigger removed, a part is shown on
 * skeleton 20, and progress is counted in process. A wrong piece is handed back to the throw UI
 * and a failure animation plays. Complete reports whether the latest run has reached its end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine;
using AnimationState = Spine.AnimationState;
public sealed class DiyJamieController : AnimationStateListener {
    /// <summary>
    /// Incremented once each time "jamie_diysuccess" finishes. Values 1 to 3 each trigger their own
    /// follow-up; higher values trigger nothing.
    /// </summary>
    public int process;
    public bool hasRevive;
    /// <summary>
    /// Cleared by PlayAnimation and set when the success or failure animation finishes; callers
    /// poll it through Complete.
    /// </summary>
    bool m_Complete;
    protected override void Start() {
        base.Start();
        Slot[] slots = m_Animation.Skeleton.Slots.Items;
        for(int i = 0, count = slots.Length; i < count; i++) {
            // Only slots whose data name starts with "Jamie1" are examined. Of those, every
            // attachment except the four named base pieces is cleared, so the skeleton starts
            // showing only the base.
            if(slots[i].Data.Name.StartsWith("Jamie1") && slots[i].Attachment.Name != "Jamie_brain" &&
                slots[i].Attachment.Name != "Jamie_cover" && slots[i].Attachment.Name != "Jamie_line" &&
                slots[i].Attachment.Name != "Jamie_newbase")
                slots[i].Attachment = null;
        }
        // Runs after base.Start, so the listener setup is done before the object is hidden until
        // PlayAnimation.
        gameObject.SetActive(false);
    }
    public void PlayAnimation() {
        m_Complete = false;
        gameObject.SetActive(true);
        // The object must be active before StartCoroutine, because Unity cannot start a coroutine
        // on an inactive GameObject.
        StartCoroutine(Assemble());
    }
    IEnumerator Assemble() {
        yield return new WaitForSeconds(0.1f);
        ABI_Character03 tempABI = SceneController.Get().GetCharacterByID(1) as ABI_Character03;
        // 44 plays "jamie_diyupon2", 45 plays "jamie_diyupon3", 46 plays "jamie_diyupon", and 90
        // to 92 play the three wrong variants. Any other ID plays nothing, so m_Complete stays
        // false.
        switch(tempABI.pickUpItemTriggerID) {
            case 44:
                SceneController.Get().PlayAnimation(21, "jamie_diyupon2", false);
                break;
            case 45:
                SceneController.Get().PlayAnimation(21, "jamie_diyupon3", false);
                break;
            case 46:
                SceneController.Get().PlayAnimation(21, "jamie_diyupon", false);
                break;
            case 90:
                SceneController.Get().PlayAnimation(21, "jamie_diyupon_wrong", false);
                break;
            case 91:
                SceneController.Get().PlayAnimation(21, "jamie_diyupon_wrong2", false);
                break;
            case 92:
                SceneController.Get().PlayAnimation(21, "jamie_diyupon_wrong3", false);
                break;
        }
    }
    public bool Complete() {
        return m_Complete;
    }
    protected override void HandleComplete(AnimationState state, int trackIndex, int loopCount) {
        base.HandleComplete(state, trackIndex, loopCount);
        // Each correct variant has its own trigger and part index: "jamie_diyupon" removes trigger
        // 46 and shows part 1, "jamie_diyupon2" removes 44 and shows part 3, and "jamie_diyupon3"
        // removes 45 and shows part 2.
        switch(state.GetCurrent(trackIndex).animation.Name) {
            case "jamie_diyupon":
                ABI_Character03 tempABI = SceneController.Get().GetCharacterByID(1) as ABI_Character03;
                // Destroys the carried piece, the first child of tinyObject, and clears the
                // holding flag so character 1 no longer counts as carrying it.
                Destroy(tempABI.tinyObject.GetChild(0).gameObject);
                tempABI.holdTinyObject = false;
                SceneController.Get().RemoveTriggerByID(46);
                SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieoutController>().Visible(1);
                // Every correct piece ends in the shared "jamie_diysuccess" state, and its
                // completion is handled below.
                ChangeToState("jamie_diysuccess", trackIndex, false);
                break;
            case "jamie_diyupon2":
                tempABI = SceneController.Get().GetCharacterByID(1) as ABI_Character03;
                Destroy(tempABI.tinyObject.GetChild(0).gameObject);
                tempABI.holdTinyObject = false;
                SceneController.Get().RemoveTriggerByID(44);
                SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieoutController>().Visible(3);
                ChangeToState("jamie_diysuccess", trackIndex, false);
                break;
            case "jamie_diyupon3":
                tempABI = SceneController.Get().GetCharacterByID(1) as ABI_Character03;
                Destroy(tempABI.tinyObject.GetChild(0).gameObject);
                tempABI.holdTinyObject = false;
                SceneController.Get().RemoveTriggerByID(45);
                SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<JamieoutController>().Visible(2);
                ChangeToState("jamie_diysuccess", trackIndex, false);
                break;
            case "jamie_diysuccess":
                // set process var complete.
                process++;
                m_Complete = true;
                ChangeToState("jamie_diystay", trackIndex, false);
                // Uses the new count. For example, the third success takes case 3 and disables
                // triggers 47 and 48 and interactive field 218 instead of queueing dialogue.
                switch(process) {
                    case 1:
                        DialogueMgr.Get().AddDialogue(20, 30128, false);
                        AudioController.Play("jamie_talk", transform.position);
                        break;
                    case 2:
                        DialogueMgr.Get().AddDialogue(20, 30130, false);
                        AudioController.Play("jamie_talk", transform.position);
                        break;
                    case 3:
                        SceneController.Get().SetTriggerByID(48, false);
                        SceneController.Get().SetTriggerByID(47, false);
                        SceneController.Get().SetInteractiveFieldByID(218, false);
                        break;
                }
                // Hidden again only after the state change, ready for the next PlayAnimation.
                gameObject.SetActive(false);
                break;
            case "jamie_diyupon_wrong":
            case "jamie_diyupon_wrong2":
            case "jamie_diyupon_wrong3":
                // The wrong piece goes back to whichever character is current, 1 or 2. That
                // character's carried object is reactivated and the throw control is shown, but
                // only if a throw control exists.
                if(UIController.Instance.throwCtrl) {
                    switch(SceneController.Get().curCharacter.ani.globalID) {
                        case 1:
                            UIController.Instance.throwCtrl.ABIPickUp = true;
                            (SceneController.Get().GetCharacterByID(1) as ABI_Character03).tinyObject.GetChild(0).gameObject.SetActive(true);
                            break;
                        case 2:
                            UIController.Instance.throwCtrl.DDPickUp = true;
                            (SceneController.Get().GetCharacterByID(2) as DD_Character03).tinyObject.GetChild(0).gameObject.SetActive(true);
                            break;
                    }
                    UIController.Instance.throwCtrl.Visible(true);
                }
                // The failure animation's own completion sets m_Complete, so a wrong piece still
                // ends the run.
                ChangeToState("jamie_diyfail", trackIndex, false);
                DialogueMgr.Get().AddDialogue(1, 30127, false);
                break;
            case "jamie_diyfail":
                m_Complete = true;
                ChangeToState("jamie_diystay", trackIndex, false);
                gameObject.SetActive(false);
                break;
        }
    }
    protected override void HandleEvent(AnimationState state, int trackIndex, Spine.Event e) {
        base.HandleEvent(state, trackIndex, e);
        // Maps the install events fired by the skeleton to separate sound effects played at this
        // object's position.
        switch(e.Data.Name) {
            case "S_jamie2_install":
                AudioController.Play("jamie_body", transform.position);
                break;
            case "S_jamie2_install2":
                AudioController.Play("jamie_spring", transform.position);
                break;
            case "S_jamie2_install3":
                AudioController.Play("jamie_leg", transform.position);
                break;
        }
    }
}
