/*
 * Shows a pooled button-C interaction hint while character 1 is inside this trigger and characters
 * 1 and 2 stand level at the same height, moving its anchor away from nearby jump or test buttons
 * so they do not overlap. Trigger enter and exit track presence; JudgeVisible, called from the
 * move controller and elsewhere, applies the level and lock checks and spawns the hint.
 * DisableHint, CloseHint and lockTrigger hide or suppress it, and Get returns the last instance to
 * run Awake.
 */
using UnityEngine;

public class InteractiveEachOtherField : MonoBehaviour
{
    private static InteractiveEachOtherField m_Instance;

    public Transform interactivePrefab;
    public string spriteName;
    /// <summary>
    /// Passed unchanged to UI_Interactive.SetData.
    /// </summary>
    public bool judgePos;
    /// <summary>
    /// Set by a positive-priority InteractiveFieldTest to block JudgeVisible; CompleteHint clears
    /// it.
    /// </summary>
    [HideInInspector]
    public bool lockTrigger;

    /// <summary>
    /// True while character 1's child collider named Collider is inside this trigger.
    /// </summary>
    private bool m_TriggerEnter;

    private PathologicalGames.SpawnPool m_Pool;

    private bool m_VisibleHint;
    private Transform m_Anchor;
    private Transform m_SpawnTrans;

    /// <summary>
    /// Original local anchor position; JudgePos restores it before each adjustment so offsets never
    /// accumulate.
    /// </summary>
    private Vector3 m_CurAnchorPos;

    public static InteractiveEachOtherField Get()
    {
        return m_Instance;
    }

    private void Awake()
    {
        m_Instance = this;

        m_TriggerEnter = false;

        m_VisibleHint = false;
        
        // A child named Anchor is required; the hint is attached to it.
        m_Anchor = transform.Find("Anchor");

        m_CurAnchorPos = m_Anchor.localPosition;
    }

    private void Start()
    {
        m_Pool = PathologicalGames.PoolManager.Pools["Interactive"];
    }

    public void JudgeVisible()
    {
        if (lockTrigger)
        {
            return;
        }

        if (!m_TriggerEnter)
        {
            return;
        }

        Character cha1 = SceneController.Get().GetCharacterByID(1);
        Character cha2 = SceneController.Get().GetCharacterByID(2);

        if (!cha1 || !cha2)
        {
            return;
        }

        if (cha1.specialState || cha2.specialState)
        {
            return;
        }

        // eulerAngles.z is 0 to 360, so values above 180 become negative; e.g. 359 turns into -1,
        // which passes the one-degree tilt check.
        float angle1 = cha1.transform.rotation.eulerAngles.z;
        float angle2 = cha2.transform.rotation.eulerAngles.z;

        if (angle1 > 180)
        {
            angle1 = angle1 - 360;
        }
        if (angle2 > 180)
        {
            angle2 = angle2 - 360;
        }

        // Both characters must be within 0.1 units in y and tilted by no more than 1 degree.
        if (Mathf.Abs(cha1.transform.position.y - cha2.transform.position.y) > 0.1f || Mathf.Abs(angle1) > 1 || Mathf.Abs(angle2) > 1)
        {
            return;
        }

        JudgePos();
        EnableHint();
    }



    /// <summary>
    /// Only character 1 counts, and only through its collider named Collider, so other colliders on
    /// the same character are ignored.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        Character jump = other.GetComponentInParent<Character>();
        if (jump && jump.ani.globalID == 1 && other.name == "Collider")
        {
            m_TriggerEnter = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        Character jump = other.GetComponentInParent<Character>();
        if (jump && jump.ani.globalID == 1 && other.name == "Collider")
        {
            m_TriggerEnter = false;
            if (m_VisibleHint)
            {
                DisableHint(false);
            }
        }
    }

    private void EnableHint()
    {
        if (!m_VisibleHint)
        {
            m_VisibleHint = true;

            // Spawned once per visible period; m_VisibleHint prevents a second spawn.
            m_SpawnTrans = m_Pool.Spawn(interactivePrefab);
            UI_Interactive script = m_SpawnTrans.GetComponent<UI_Interactive>();
            script.SetData(this, UI_Interactive.Button.C, spriteName, m_Anchor, null, false, false, judgePos, Vector3.zero, Vector3.zero);
        }
    }

    public void DisableHint(bool resetEButton)
    {
        if (m_VisibleHint)
        {
            m_VisibleHint = false;

            m_SpawnTrans.GetComponent<UI_Interactive>().Remove(resetEButton);
        }
    }

    public void CompleteHint()
    {
        lockTrigger = false;
        // While a walk is in progress the hint is left for IOSMoveController.Update to judge when
        // the walk ends.
        if (!IOSMoveController.Get().IsMoving())
        {
            JudgeVisible();
        }
    }

    /// <summary>
    /// Keeps the hint 0.34 UI units (the square root of 0.1156) from the average position of nearby
    /// test or jump buttons.
    /// </summary>
    public void JudgePos()
    {
        m_Anchor.localPosition = m_CurAnchorPos;
        if (!Camera.main)
        {
            return;
        }

        // Game world to screen, then to UI-camera world space flattened to z 0, so the anchor can
        // be compared with spawned UI buttons.
        Vector3 screenPos = Camera.main.WorldToScreenPoint(m_Anchor.position);
        Camera cam = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("UI"));
        if (cam)
        {
            screenPos = cam.ScreenToWorldPoint(screenPos);
            screenPos.z = 0;
        }

        System.Collections.Generic.List<Vector3> list = new System.Collections.Generic.List<Vector3>();

        if (m_Pool.prefabPools.ContainsKey("UI_Interactive"))
        {
            PathologicalGames.PrefabPool tPool = m_Pool.prefabPools["UI_Interactive"];
            for (int i1 = 0, length = tPool.spawned.Count; i1 < length; i1++)
            {
                UI_Interactive script = tPool.spawned[i1].GetComponent<UI_Interactive>();

                if (script)
                {
                    // Only test or jump buttons within 0.32 UI units are averaged.
                    if (script.m_Test || script.m_Jump)
                    {
                        if (((Vector2)tPool.spawned[i1].position - (Vector2)screenPos).magnitude < 0.32f)
                        {
                            list.Add(tPool.spawned[i1].position);
                        }
                    }
                }
            }
        }

        Vector3 sum = Vector3.zero;
        for (int i = 0, length = list.Count; i < length; i++)
        {
            sum = sum + list[i];
        }
        if (list.Count > 0)
        {
            sum = sum / list.Count;
        }

        // A zero sum means no neighbours, so the anchor keeps its original position; an average
        // landing exactly on the origin is treated the same way.
        if (sum != Vector3.zero)
        {
            Plane plane = new Plane(Vector3.forward, m_Anchor.position);
            Ray ray = new Ray(Camera.main.transform.position, Camera.main.transform.forward);
            // Distance along the main camera's forward ray to the anchor's z plane, used later as
            // the depth for ScreenToWorldPoint.
            float z = 0;
            plane.Raycast(ray, out z);
            Vector2 newPos = Vector2.zero;

            // With a vertical offset under 0.24 the hint goes above the neighbours on the 0.34
            // circle, otherwise to their left; e.g. offx 0.1 gives y = sum.y + sqrt(0.1156 -
            // 0.01), about sum.y + 0.325.
            float off = screenPos.y - sum.y;
            if (Mathf.Abs(off) < 0.24f)
            {
                float offx = screenPos.x - sum.x;
                newPos = new Vector2(screenPos.x, sum.y + Mathf.Sqrt(0.1156f - offx * offx));
            }
            else
            {
                newPos = new Vector2(sum.x - Mathf.Sqrt(0.1156f - off * off), screenPos.y);
            }
            Vector3 newPosition = new Vector3(newPos.x, newPos.y, z);

            newPosition = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("UI")).WorldToScreenPoint(newPosition);
            m_Anchor.position = Camera.main.ScreenToWorldPoint(newPosition);
            // If going above pushes the anchor's local y past 2, it is placed the same distance
            // below the neighbours instead.
            if (m_Anchor.localPosition.y > 2)
            {
                float offx = screenPos.x - sum.x;
                newPos = new Vector2(screenPos.x, sum.y - Mathf.Sqrt(0.1156f - offx * offx));
                newPosition = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("UI")).WorldToScreenPoint(new Vector3(newPos.x, newPos.y, z));
                m_Anchor.position = Camera.main.ScreenToWorldPoint(newPosition);
            }
            // Local z is zeroed so the anchor stays in its parent's plane.
            m_Anchor.localPosition = new Vector3(m_Anchor.localPosition.x, m_Anchor.localPosition.y, 0);
        }
    }

    /// <summary>
    /// Passes true for resetEButton, clears presence and disables the BoxCollider, so the hint
    /// cannot return until EnableEachOther.
    /// </summary>
    public void CloseHint()
    {
        DisableHint(true);
        m_TriggerEnter = false;
        GetComponent<BoxCollider>().enabled = false;
    }

    public void EnableEachOther()
    {
        GetComponent<BoxCollider>().enabled = true;
    }
}
