/*
 * Spine listener for a garbage box. When "open" completes, it drops either the cover plate
 * (wellCover) or a random garbage object, then loops stay1 with a close sound. Update pulls the
 * falling garbage down until local y reaches -13, and resets the plate once it falls below y -75.
 * WaitGarbageFall is polled to know when the drop has landed.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using System.Collections.Generic;

public sealed class GarbageBox_AnimationStateListener : AnimationStateListener
{
    public GameObject garbagePlate;

    /// <summary>
    /// Drop candidates. One is picked at random and reused, so the same object may fall many times.
    /// </summary>
    public List<GameObject> GarbageList;

    public bool wellCover;

    public float gravity;

    /// <summary>
    /// The garbage currently falling; Update moves it while it is non-null.
    /// </summary>
    GameObject m_CurGarbage;

    float m_CurSpeed;

    public void DropGarbage()
    {
        if (wellCover)
        {
            // Only a drop made while the plate is hidden activates it and changes fields 209 and
            // 208. Later drops do nothing until Update hides the plate again.
            if (garbagePlate.activeSelf == false)
            {
                garbagePlate.SetActive(true);

                SceneController.Get().GetInteractiveFieldByID(209).lockTrigger = true;

                SceneController.Get().SetInteractiveFieldByID(208, false);
            }
        }
        else
        {
            // Integer Random.Range excludes its max, giving an index from 0 to Count-1. An empty
            // list makes the indexing throw.
            var index = Random.Range(0, GarbageList.Count);
            m_CurGarbage = GarbageList[index];
            m_CurSpeed = 0;
            m_CurGarbage.transform.localPosition = Vector3.zero;
            m_CurGarbage.SetActive(true);
        }
    }

    protected override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);

        switch(state.GetCurrent(trackIndex).animation.Name)
        {
            case "open":
                DropGarbage();
                ChangeToState("stay1", trackIndex, true);
                AudioController.Play("machine_metalbox_close", transform.position, null);
                break;
        }
    }

    private void Update()
    {
        if (m_CurGarbage)
        {
            // Speed grows by gravity*deltaTime each frame, and the full speed is subtracted from y
            // each frame. For example, gravity 6 at 60 fps adds 0.1 per frame.
            m_CurSpeed += gravity * Time.deltaTime;
            m_CurGarbage.transform.position += new Vector3(0, -m_CurSpeed, 0);
            if (m_CurGarbage.transform.localPosition.y <= -13.0f)
            {
                m_CurGarbage.SetActive(false);
                m_CurGarbage = null;
            }
        }

        if (garbagePlate.activeSelf == true)
        {
            // Below y -75, the plate is hidden and restored to its start pose with zero velocity,
            // ready for the next drop.
            if (garbagePlate.transform.position.y < -75)
            {
                garbagePlate.SetActive(false);
                garbagePlate.transform.position = new Vector3(13.63f, -65.3f, -0.15f);
                garbagePlate.transform.rotation = Quaternion.identity;
                garbagePlate.GetComponent<Rigidbody>().velocity = Vector3.zero;
            }
        }
    }

    public bool WaitGarbageFall()
    {
        if (wellCover)
        {
            // Returns true once the plate passes y -67.7, and the sound plays on every call that
            // returns true.
            if (garbagePlate.transform.position.y < -67.7f)
            {
                AudioController.Play("metalbag_falldwon", transform.position, null);
                return true;
            }
            return false;
        }
        else
        {
            return true;
        }
    }

    protected override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        base.HandleEvent(state, trackIndex, e);

        switch(e.Data.Name)
        {
            case "S_OpenDoor":
                AudioController.Play("machine_metalbox_open", transform.position, null);
                break;
        }
    }
}
