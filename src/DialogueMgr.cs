/*
 * Creates speech bubbles from a pool and tracks whether each one is finished. Each AddDialogue may
 * close the previous unfinished bubble, then spawns a new one and gives it an increasing genID. It
 * registers that genID as false in a dictionary, places the bubble over an actor's bone or a
 * viewport point, and picks the bubble corner from the screen quadrant or an explicit location.
 * SetContent is called only after the fields it reads are set. Bubbles report back through
 * SetDialogueComleteByGenID, which flags the entry true and despawns them, while
 * DialogueCompleteByGenID and CurDialogueComplete let other code poll. Start must run before any
 * Add call, since it sets the singleton and looks up the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine;
using PathologicalGames;

public class DialogueMgr : MonoBehaviour {
    /// <summary>
    /// Set in Start, so Get returns null until this component has started.
    /// </summary>
    private static DialogueMgr m_Instance;

    private SpawnPool m_Pool;
    public string poolName;
    public Transform dialoguePrefab;

    public SubtitleController subtitle;

    public AudioClip clip;

    public enum LocationType {
        None,
        LeftTop,
        RightTop,
        LeftBottom,
        RightBottom,
    }

    /// <summary>
    /// Maps genID to a completed flag. Entries are added for every bubble and subtitle and are only
    /// ever overwritten, never removed, so a genID can still be queried after its bubble is
    /// despawned.
    /// </summary>
    private Dictionary<int, bool> m_dialogueDic = new Dictionary<int, bool>();
    /// <summary>
    /// Latest bubble added with needClick. SetDialogueAngle acts on whichever bubble this holds
    /// when its wait ends.
    /// </summary>
    private DialogueController m_NeedClickDialogue;
    private DialogueController m_CurDialogue;    

    private int curID;	
	void Start () {
        m_Instance = this;
        m_Pool = PoolManager.Pools[poolName];
	}

    public static DialogueMgr Get() {
        return m_Instance;
    }

    /// <summary>
    /// IDs start at 1 and rise by one per bubble or subtitle, so the -1 returned by AddDialogue
    /// never matches a real ID.
    /// </summary>
    private int GenID() {
        curID++;
	    return curID;
	}

    /// <param name="objectID"> 角色的全局ID </param>
    /// <param name="dialogueID"> 说话的ID </param>
    /// <param name="needClick"> 点击才消失</param>
    /// <param name="type"> 显示的位置</param>
    /// <param name="fromDialogueID"> 从什么动画变化而来</param>
    /// <param name="boneName"> 绑定的骨骼 ＝ 无</param>
    public int AddDialogue(int objectID, int dialogueID, bool needClick = false, int fromDialogueID = 0, float changeTime = 0,
            string boneName = "", bool canSimu = false, LocationType locType = LocationType.None, bool checkFlip = false) {
        // If the skeleton is not found, the call plays no sound, creates no bubble and returns -1.
        SkeletonAnimation skeRence = SceneController.Get().GetSkeletonAnimationByID(objectID);
        if (skeRence != null) {
            NGUITools.PlaySound(clip);
            // An unfinished current bubble is closed at once unless canSimu is set and it belongs
            // to a different actor; the same actor's bubble is replaced even with canSimu. Its
            // coroutines are stopped first so its pending timed close cannot fire later.
            if (m_CurDialogue != null && !Get().DialogueCompleteByGenID(m_CurDialogue.genID)) {
                if (!canSimu || m_CurDialogue.followObjectID == objectID) {
                    m_CurDialogue.StopAllCoroutines();
                    Get().SetDialogueComleteByGenID(m_CurDialogue.genID, true, m_CurDialogue.transform);
                }
            }

            Transform spawnTrans = m_Pool.Spawn(dialoguePrefab);
            Bone bone = null;
            if (objectID == (int)SceneController.ActorType.ABI) {
                bone = skeRence.Skeleton.FindBone("ABIbone");
            }
            else if (objectID == (int)SceneController.ActorType.DD && string.IsNullOrEmpty(boneName)) {
                bone = skeRence.Skeleton.FindBone("DD");
            } else if (!string.IsNullOrEmpty(boneName)) {                
                bone = skeRence.Skeleton.FindBone(boneName);
            }

            Vector3 boneWorldPos;
            if (bone != null) {
                boneWorldPos = skeRence.transform.TransformPoint(new Vector3(bone.worldX, bone.worldY, 0));
            } else {
                boneWorldPos = skeRence.transform.position;
            }
            Vector3 screenPos = Camera.main.WorldToScreenPoint(boneWorldPos);
            Vector3 viewPos = NGUITools.FindCameraForLayer(gameObject.layer).ScreenToWorldPoint(screenPos);
            viewPos.z = 0;
            spawnTrans.position = viewPos;

            DialogueController controller = spawnTrans.GetComponent<DialogueController>();
            // These fields must be set before SetContent, which reads fromDialogueID and
            // changeTime to set up the resize. The genID is registered before anything can
            // complete it.
            controller.genID = GenID();
            controller.fromDialogueID = fromDialogueID;
            controller.changeTime = changeTime;
            controller.needClick = needClick;
            controller.followObjectID = objectID;
            controller.boneName = boneName;
            m_dialogueDic.Add(controller.genID, false);
            
            // Viewport coordinates run from 0 to 1 starting at the bottom-left, and the bubble is
            // turned toward the screen center. A bone at (0.7, 0.3), right and low, gets LeftTop
            // with offset (-70, 70). At exactly 0.5 the left or bottom layouts win.
            screenPos = Camera.main.WorldToViewportPoint(boneWorldPos);
            if (locType == LocationType.None) {
                if (screenPos.x >= 0.5f) {
                    if (screenPos.y >= 0.5f) {
                        controller.offset = new Vector3(-70, -70);
                        controller.SetContent(dialogueID, DialogueController.Type.LeftBottom);
                    } else {
                        controller.offset = new Vector3(-70, 70);
                        controller.SetContent(dialogueID, DialogueController.Type.LeftTop);
                    }
                } else {
                    if (screenPos.y >= 0.5f) {
                        controller.offset = new Vector3(70, -70);
                        controller.SetContent(dialogueID, DialogueController.Type.RightBottom);
                    } else {
                        controller.offset = new Vector3(70, 70);
                        controller.SetContent(dialogueID, DialogueController.Type.RightTop);
                    }
                }
            } else {
                // With checkFlip, the requested corner is mirrored to match the skeleton's flip
                // flags before the switch.
                if (checkFlip) {
                    locType = ProcessTypeByFlip(locType, skeRence.Skeleton.flipX, skeRence.Skeleton.flipY);
                }
                switch (locType) {
                    case LocationType.LeftBottom:
                        controller.offset = new Vector3(-70, -70);
                        controller.SetContent(dialogueID, DialogueController.Type.LeftBottom);
                        break;
                    case LocationType.LeftTop:
                        controller.offset = new Vector3(-70, 70);
                        controller.SetContent(dialogueID, DialogueController.Type.LeftTop);
                        break;
                    case LocationType.RightBottom:
                        controller.offset = new Vector3(70, -70);
                        controller.SetContent(dialogueID, DialogueController.Type.RightBottom);
                        break;
                    case LocationType.RightTop:
                        controller.offset = new Vector3(70, 70);
                        controller.SetContent(dialogueID, DialogueController.Type.RightTop);
                        break;
                }
            }
            // The offset is added in local space after SetContent, and DialogueController.Update
            // adds it again on every frame it follows the actor.
            spawnTrans.localPosition += controller.offset;
            if (needClick) {
                m_NeedClickDialogue = controller;
                string content = GameController.Get().GetContentByID(dialogueID);
                // The click indicator appears after 0.1 s per character plus 0.7 s, so a
                // 30-character line waits 3.7 s.
                float t = content.Length * 0.1f + 0.7f;
                StartCoroutine(SetDialogueAngle(t));
            }

            m_CurDialogue = controller;
            return controller.genID;
        }

        return -1;
    }

    /// <summary>
    /// Variant for a fixed viewport point with no actor, so nothing is followed. Any unfinished
    /// current bubble is closed unless canSimu is set.
    /// </summary>
    public int AddDialogue(Vector3 viewPos, int dialogueID, bool needClick = false, int fromDialogueID = 0, float changeTime = 0, bool canSimu = false) {
        NGUITools.PlaySound(clip);
        if (m_CurDialogue != null && !Get().DialogueCompleteByGenID(m_CurDialogue.genID) && !canSimu) {
            m_CurDialogue.StopAllCoroutines();
            Get().SetDialogueComleteByGenID(m_CurDialogue.genID, true, m_CurDialogue.transform);
        }

        Transform spawnTrans = m_Pool.Spawn(dialoguePrefab);
        // The viewport point is mapped to a 1920×1080 local space centered on the parent, so
        // (0.75, 0.5) lands at (480, 0).
        spawnTrans.localPosition = new Vector3((viewPos.x - 0.5f) * 1920, (viewPos.y - 0.5f) * 1080, 0);

        DialogueController controller = spawnTrans.GetComponent<DialogueController>();
        controller.genID = GenID();
        controller.fromDialogueID = fromDialogueID;
        controller.changeTime = changeTime;
        controller.needClick = needClick;
        controller.followObjectID = -1;
        controller.boneName = string.Empty;
        m_dialogueDic.Add(controller.genID, false);
        if (viewPos.x >= 0.5f) {
            if (viewPos.y >= 0.5f) {
                controller.offset = new Vector3(-70, -70);
                controller.SetContent(dialogueID, DialogueController.Type.LeftBottom);
            } else {
                controller.offset = new Vector3(-70, 70);
                controller.SetContent(dialogueID, DialogueController.Type.LeftTop);
            }
        } else {
            if (viewPos.y >= 0.5f) {
                controller.offset = new Vector3(70, -70);
                controller.SetContent(dialogueID, DialogueController.Type.RightBottom);
            } else {
                controller.offset = new Vector3(70, 70);
                controller.SetContent(dialogueID, DialogueController.Type.RightTop);
            }
        }
        spawnTrans.localPosition += controller.offset;
        if (needClick) {
            m_NeedClickDialogue = controller;
            string content = GameController.Get().GetContentByID(dialogueID);
            float t = content.Length * 0.1f + 0.7f;
            StartCoroutine(SetDialogueAngle(t));
        }

        m_CurDialogue = controller;
        return controller.genID;
    }

    /// <summary>
    /// Subtitles reuse the single SubtitleController. Each call gives it a fresh genID and
    /// registers that ID like a bubble, so completion polling works the same way.
    /// </summary>
    public int AddSubtitle(int objectID, int dialogueID) {        
        subtitle.genID = GenID();
        subtitle.SetContent(objectID, dialogueID);
        m_dialogueDic.Add(subtitle.genID, false);
        return subtitle.genID;
    }

    /// <summary>
    /// Runs SetContent once on a pooled bubble with content ID 1, then returns it to the pool
    /// immediately, leaving nothing on screen.
    /// </summary>
    public void InitDialogue() {
        Transform spawnTrans = m_Pool.Spawn(dialoguePrefab);
        DialogueController controller = spawnTrans.GetComponent<DialogueController>();
        controller.SetContent(1, DialogueController.Type.LeftTop);
        m_Pool.Despawn(spawnTrans);
    }

    IEnumerator SetDialogueAngle(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        m_NeedClickDialogue.SetAngle(true);
    }

    /// <summary>
    /// Closes the current bubble by hand. Stopping its coroutines cancels any timed close, the flag
    /// is set directly, and the despawn is skipped if the pool no longer has it spawned.
    /// </summary>
    public void SetCurDialogueComlete() {
        if (m_CurDialogue != null && !DialogueCompleteByGenID(m_CurDialogue.genID) && m_dialogueDic.ContainsKey(m_CurDialogue.genID)) {
            m_CurDialogue.StopAllCoroutines();
            m_dialogueDic[m_CurDialogue.genID] = true;
            if (m_Pool.IsSpawned(m_CurDialogue.transform)) {
                m_Pool.Despawn(m_CurDialogue.transform);
            }
        }
    }

    /// <summary>
    /// Unknown genIDs are ignored, including the despawn; for known ones the flag is set and trans
    /// is despawned.
    /// </summary>
    public void SetDialogueComleteByGenID(int genID, bool complete, Transform trans) {
        if (m_dialogueDic.ContainsKey(genID)) {
            m_dialogueDic[genID] = complete;
            m_Pool.Despawn(trans);
        }
    }

    /// <summary>
    /// Flag-only overload for entries with nothing to despawn.
    /// </summary>
    public void SetDialogueComleteByGenID(int genID, bool complete) {
        if (m_dialogueDic.ContainsKey(genID)) {
            m_dialogueDic[genID] = complete;
        }
    }

    /// <summary>
    /// Unknown IDs read as not complete, the same as a registered unfinished one.
    /// </summary>
    public bool DialogueCompleteByGenID(int genID) {
        if (m_dialogueDic.ContainsKey(genID)) {
            return m_dialogueDic[genID];
        }
        return false;
    }


    public DialogueController GetNeedClickDialogue() {
        return m_NeedClickDialogue;
    }

    public void SetNeedClickDialogue(DialogueController controller) {
        m_NeedClickDialogue = controller;
    }

    public DialogueController GetCurDialogue() {
        return m_CurDialogue;
    }
    /// <summary>
    /// Returns true when there is no current bubble or its flag is set.
    /// </summary>
    public bool CurDialogueComplete() {
        if (m_CurDialogue != null && !Get().DialogueCompleteByGenID(m_CurDialogue.genID)) {
            return false;
        }
        return true;
    }


    /// <summary>
    /// flipX swaps left and right, flipY swaps top and bottom, and both together move to the
    /// diagonal corner, so LeftBottom with both flips becomes RightTop. None passes through
    /// unchanged.
    /// </summary>
    public LocationType ProcessTypeByFlip(LocationType type, bool flipX, bool flipY) {
        switch (type) {
            case LocationType.LeftBottom:
                if (flipX) {
                    type = LocationType.RightBottom;
                    if (flipY)
                        type = LocationType.RightTop;
                } else if (flipY) {
                    type = LocationType.LeftTop;
                }
                break;
            case LocationType.LeftTop:
                if (flipX) {
                    type = LocationType.RightTop;
                    if (flipY)
                        type = LocationType.RightBottom;
                } else if (flipY) {
                    type = LocationType.LeftBottom;
                }
                break;
            case LocationType.RightBottom:
                if (flipX) {
                    type = LocationType.LeftBottom;
                    if (flipY)
                        type = LocationType.LeftTop;
                } else if (flipY) {
                    type = LocationType.RightTop;
                }
                break;
            case LocationType.RightTop:
                if (flipX) {
                    type = LocationType.LeftTop;
                    if (flipY)
                        type = LocationType.LeftBottom;
                } else if (flipY) {
                    type = LocationType.RightBottom;
                }
                break;
        }
        return type;
    }
}
