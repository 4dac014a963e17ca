/*
 * Runs a scanner's Spine callbacks. Starting a scan lights object 11 and plays the scan sound. A
 * failed scan counts attempts and sometimes adds a dialogue line. A successful scan clears trigger
 * 31, turns on object 5, moves the robot head on object 4, moves the camera, disables interactive
 * field 207, starts four machines, switches the ambience after two seconds, turns on a lab light
 * and starts hint 13.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine;
public sealed class Scanning_AnimationStateListener: AnimationStateListener
{
    [HideInInspector]
    public int interactNum;//和隔离带交互的次数，如果比10大，那么就让小黄机说一下。

    protected override void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);

        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "scanning_fail":
                SceneController.Get().PlayAnimation(11, "scanning_light", false, true, 1.0f);
                AudioController.Play("machine_scan", transform.position);
                break;

            case "scanning_success":
                SceneController.Get().PlayAnimation(11, "scanning_light", false, true, 1.0f);
                // Hint 12 is completed when the success animation starts; hint 13 is started when
                // it completes.
                UIController.Instance.settingControl.CompleteHint(12);
                AudioController.Play("machine_scan", transform.position);
                break;
        }
    }

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);

        switch (state.GetCurrent(trackIndex).animation.Name)
        {
            case "scanning_fail":
               interactNum++;
                //如果靠近了machine3，超过10次，就播放剧情。
                if (interactNum > 10 && interactNum % 3 == 2)
                    DialogueMgr.Get().AddDialogue(4, 30006);

                ChangeToState("scanning_stay", trackIndex, true);
                
                break;

            case "scanning_success":
                ChangeToState("scanning_success_stay", trackIndex, true);
                //================================修改标志位,打开角色结算门
                SceneController.Get().SetTriggerByID(31, false);
                //=========================================
                SceneController.Get().PlayAnimation(5, "on", true, true);
                SceneController.Get().GetSkeletonAnimationByID(4).
                    GetComponent<RobotHeadController>().Move();
                Camera.main.GetComponent<CameraOffsetYZController>().ChangeY(true, false, 18.5f);

                SceneController.Get().SetInteractiveFieldByID(207,false);

                //播放工厂的声音
                SceneController.Get().PlayAnimation(45, "start", false, true);
                SceneController.Get().PlayAnimation(46, "start", false, true);
                SceneController.Get().PlayAnimation(54, "start", false, true);
                SceneController.Get().PlayAnimation(55, "start", false, true);
                // Started by name; waits two seconds before switching the ambience to factory
                // noise.
                StartCoroutine("PlayFactoryNoise");

                //==========打开第五个场景的额外逻辑
                GameObject.Find("Scene_03/Lights/lab02").transform.Find("Light").gameObject.SetActive(true);

                // StartHint takes a list; only hint 13 is started here.
                List<int> ints = new List<int>();
                ints.Add(13);
                UIController.Instance.settingControl.StartHint(ints);
                break;
        }
    }

    protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        base.HandleEvent(state, trackIndex, e);

        switch (e.Data.Name)
        {
            // Each scan result event gives object 6 a dialogue line and plays its own sound.
            case "D_scan_success":
                DialogueMgr.Get().AddDialogue(6, 30097);
                AudioController.Play("machine_scan_confirm", transform.position);
                break;
            
            case "D_scan_fail":
                DialogueMgr.Get().AddDialogue(6, 30096);
                AudioController.Play("common_alarm_short", transform.position);
                break;
        }
    }

    IEnumerator PlayFactoryNoise()
    {
        yield return new WaitForSeconds(2.0f);

        AudioController.PlayAmbienceSound("amb_factory_noise", 1, 0, 0);
    }
}
