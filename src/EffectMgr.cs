/*
 * Spawns visual effect prefabs on request and tracks each one by a runtime handle so it can be
 * looked up or destroyed later. AddEffect turns a configured effect ID into a resource path
 * through GameController, reserves a handle from a counter, and starts a coroutine. That coroutine
 * loads the asset asynchronously and instantiates it either under a given transform or on a named
 * bone of a skeleton from SceneController. The instance enters the dictionary only when loading
 * finishes, so until then GetEffectByID returns null for the handle and DeleteEffectByID ignores
 * it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

//这是一个新的Effec管理系统
public class EffectMgr : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so Get returns null until an instance has woken; a later instance replaces the
    /// earlier one.
    /// </summary>
    static EffectMgr m_Instance;

    Dictionary<int, GameObject> m_EffectDic = new Dictionary<int, GameObject>();
    /// <summary>
    /// Handles start at 1 because GenID increments before returning, which keeps them apart from
    /// the -1 that AddEffect returns when the effect ID has no path.
    /// </summary>
    int curID = 0; //当前特效的ID

    #region Singleton
    public static EffectMgr Get()
    {
        return m_Instance;
    }
    #endregion

    void Awake()
    {
        m_Instance = this;
    }

    /// <summary>
    /// 生成一个特效ID
    /// </summary>
    /// <returns></returns>
    int GenID()
    {
        curID++; //加1之后就是唯一的了
        return curID;
    }

    public int AddEffect(int effectID, Vector3 pos)
    {
        return AddEffect(effectID, pos, transform);
    }

    public int AddEffect(int effectID, Vector3 pos, Transform parent)
    {
        string path = GameController.Get().GetEffectByID(effectID);
        if (!string.IsNullOrEmpty(path))
        {
            int id = GenID();
            // The handle is returned at once, before the coroutine has loaded or instantiated
            // anything.
            StartCoroutine(LoadAsync(id, path, pos, parent));
            return id;
        }
        return -1;
    }

    public int AddEffect(int effectID, Vector3 pos, int objectID, string boneName)
    {
        string path = GameController.Get().GetEffectByID(effectID);
        if (!string.IsNullOrEmpty(path))
        {
            int id = GenID();
            StartCoroutine(LoadAsync(id, path, pos, objectID, boneName));
            return id;
        }
        return -1;
    }

    IEnumerator LoadAsync(int id, string effectPath, Vector3 pos, Transform parent)
    {
        ResourceRequest request = Resources.LoadAsync(effectPath);
        while (!request.isDone)
        {
            yield return null;
        }

        GameObject obj = (GameObject)Instantiate(request.asset as GameObject);
        //设置他的父节点
        obj.transform.parent = parent;
        obj.transform.localPosition = pos;
        m_EffectDic.Add(id, obj);
    }

    IEnumerator LoadAsync(int id, string effectPath, Vector3 pos, int objectID, string boneName)
    {
        ResourceRequest request = Resources.LoadAsync(effectPath);
        while (!request.isDone)
        {
            yield return null;
        }

        GameObject obj = (GameObject)Instantiate(request.asset as GameObject);
        // The effect is parented to the skeleton's transform, and the added BoneFollower moves it
        // along the named bone and copies that bone's rotation.
        SkeletonAnimation ani = SceneController.Get().GetSkeletonAnimationByID(objectID);
        BoneFollower follower = obj.AddComponent<BoneFollower>();
        follower.boneName = boneName;
        follower.SkeletonRenderer = ani;
        follower.followBoneRotation = true;

        //设置他的父节点
        obj.transform.parent = ani.transform;
        obj.transform.localPosition = pos;
        obj.transform.localRotation = Quaternion.identity;
        m_EffectDic.Add(id, obj);
    }

    /// <summary>
    /// 根据ID查找对应的特效
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public GameObject GetEffectByID(int id)
    {
        if (m_EffectDic.ContainsKey(id))
        {
            return m_EffectDic[id];
        }
        return null;
    }

    /// <summary>
    /// 删除特效根据ID
    /// </summary>
    /// <param name="id"></param>
    public void DeleteEffectByID(int id)
    {
        if (m_EffectDic.ContainsKey(id))
        {
            Destroy(m_EffectDic[id]);
            m_EffectDic.Remove(id);
        }
    }

    /// <summary>
    /// 删除所有的特效
    /// </summary>
    public void DeleteEffectAll()
    {
        // Keys are copied first, because removing entries while enumerating the dictionary's own
        // key collection would throw.
        List<int> tmp = new List<int>(m_EffectDic.Keys);
        for (int i = 0, max = tmp.Count; i < max; ++i)
        {
            Destroy(m_EffectDic[tmp[i]]);
            m_EffectDic.Remove(tmp[i]);
        }
    }
}
