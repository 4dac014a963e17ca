/*
 * Loads a resource by ID asynchronously and instantiates it. A coroutine does the loading while
 * OnUpdate polls the m_Complete flag that the coroutine sets. The resource name comes from
 * GameController's dictionary. The instance is then parented, optionally renamed, positioned,
 * flipped if it has a SkeletonAnimation, and set active or inactive.
 */
using UnityEngine;
using System.Collections;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("Load Object or Resource")]
    public class LoadObject : Action
    {
        public struct Data
        {
            public int resourceID;
            public Vector3 pos;
            public bool flip;
            public bool active;
            public string parent;
            public string rename;
        }

        public Data data;

        /// <summary>
        /// m_Execute stops the load from starting twice, and m_Complete is set only by the
        /// coroutine after setup; neither is cleared on Success, so a rerun without OnAwake
        /// succeeds at once and loads nothing.
        /// </summary>
        private bool m_Execute;
        private bool m_Complete;

        public override void OnAwake()
        {
            m_Complete = false;
            m_Execute = false;
        }

        public override TaskStatus OnUpdate()
        {
            if (!m_Execute)
            {
                string resourceName = GameController.Get().GetObjectFromResourceDic(data.resourceID);
                // A null or empty name starts no coroutine, so m_Complete stays false and the task
                // remains Running.
                if (!(string.IsNullOrEmpty(resourceName)))
                {
                    StartCoroutine(LoadAsync(resourceName));
                }
                m_Execute = true;
            }

            if (m_Complete) 
            {
                return TaskStatus.Success;
            }
            return TaskStatus.Running;
        }

        IEnumerator LoadAsync(string resourceName)
        {
            ResourceRequest request = Resources.LoadAsync(resourceName);

            // Yields one frame at a time until the asynchronous request reports done.
            while (!request.isDone)
            {
                yield return null;
            }

            // The as cast yields null unless the loaded asset is a GameObject.
            GameObject obj = UnityEngine.Object.Instantiate(request.asset as GameObject) as GameObject;
            // Without a parent name, the object goes under a scene object named "Instances", which
            // must exist and be active for GameObject.Find to return it.
            if (string.IsNullOrEmpty(data.parent))
            {
                obj.transform.parent = GameObject.Find("Instances").transform;
            }
            else
            {
                obj.transform.parent = GameObject.Find(data.parent).transform;
            }

            if (!string.IsNullOrEmpty(data.rename))
            {
                obj.name = data.rename;
            }

            obj.transform.position = data.pos;

            if (obj.GetComponent<SkeletonAnimation>() != null)
            {
                obj.GetComponent<SkeletonAnimation>().skeleton.FlipX = data.flip;
            }

            // The active state is set last, so an object configured as inactive still receives its
            // parent, name, position and flip.
            obj.SetActive(data.active);

            m_Complete = true;
        }
    }
}
