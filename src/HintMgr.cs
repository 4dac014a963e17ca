/*
 * Spawns hint objects from a named pool, places them over a character's bone in the NGUI camera's
 * space, and records whether a hint has finished. AddHint spawns and positions a hint, then leaves
 * layout and timed removal to HintController.SetHint. RemoveHint despawns the hint and sets the
 * flag that CompleteHint reports. Start must run before AddHint, because it sets both the
 * singleton and the pool.
 */
using UnityEngine;
using PathologicalGames;

public class HintMgr : MonoBehaviour {

    static HintMgr m_Instance;
    SpawnPool m_Pool;
    public string poolName;
	public Transform hintPrefab;

	/// <summary>
	/// Cleared by each AddHint and set by any RemoveHint, so with overlapping hints it turns true
	/// when the first one ends.
	/// </summary>
	public bool m_CompleteHint = false;

    void Start()
    {
        m_Instance = this;
        m_Pool = PoolManager.Pools[poolName];
    }

    #region singleton
    public static HintMgr Get()
    {
        return m_Instance;
    }
    #endregion

    /// <summary>
    /// 添加指示
    /// </summary>
    /// <param name="objectID">ABI角色为1 DD角色为2</param>
	public bool AddHint(int objectID, string hintName, float duration)
    {
		// Returns false without spawning when no skeleton exists for the ID.
		SkeletonAnimation target = SceneController.Get().GetSkeletonAnimationByID(objectID);
		if (target != null)
        {
			Transform trans = m_Pool.Spawn(hintPrefab);
			m_CompleteHint = false;
			Spine.Bone bone = null;
			if (objectID == 1)
				bone = target.Skeleton.FindBone ("ABIbone");
			else if (objectID == 2)
				bone = target.Skeleton.FindBone ("DD");
			Vector3 objectPos;
			if (bone != null)
			{
				objectPos = target.transform.TransformPoint (new Vector3 (bone.worldX, bone.worldY, 0));
			}
			else
				objectPos = target.transform.position;

			Vector3 pos = Camera.main.WorldToScreenPoint (objectPos);
			pos = NGUITools.FindCameraForLayer(gameObject.layer).ScreenToWorldPoint(pos);
			pos.z = 0;
			trans.position = pos;
			HintController hintController = trans.GetComponent<HintController>();
			// Viewport position picks a branch, but every branch passes Type.RightTop, so the hint
			// gets the upper-right layout.
			pos = Camera.main.WorldToViewportPoint(target.transform.position);
            if (pos.x >= 0.5f)
            {
                if (pos.y >= 0.5f)
                {
					hintController.SetHint(hintName, duration, HintController.Type.RightTop, objectID);
                }
                else
                {
					hintController.SetHint(hintName, duration, HintController.Type.RightTop, objectID);
                }
            }
            else
            {
                if (pos.y >= 0.5f)
                {
					hintController.SetHint(hintName, duration, HintController.Type.RightTop, objectID);
                }
                else
                {
					hintController.SetHint(hintName, duration, HintController.Type.RightTop, objectID);
                }
            }
		    return true;
        }
		return false;
    }


	public void RemoveHint(Transform trans)
	{
		m_CompleteHint = true;
		m_Pool.Despawn (trans);
	}

	public bool CompleteHint()
	{
		return m_CompleteHint;
	}
}
