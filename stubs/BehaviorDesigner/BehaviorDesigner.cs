// Stand-in for Opsive's Behavior Designer runtime: tasks, and a BehaviorTree that runs the tasks the host gives it as a
// repeating sequence (Running stays on the task, Failure starts the sequence again next frame, Success goes on to the next
// task, and after the last one the sequence starts again). The trees themselves were editor assets, like scenes.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus { Inactive, Failure, Success, Running }

    [AttributeUsage(AttributeTargets.Class)]
    public class TaskCategoryAttribute : Attribute { public TaskCategoryAttribute(string category) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public class TaskDescriptionAttribute : Attribute { public TaskDescriptionAttribute(string description) { } }

    public abstract class Task
    {
        internal BehaviorTree m_Owner;
        public GameObject gameObject { get { return m_Owner.gameObject; } }
        public Transform transform { get { return m_Owner.transform; } }
        public Coroutine StartCoroutine(System.Collections.IEnumerator routine) { return m_Owner.StartCoroutine(routine); }
        public virtual void OnAwake() { }
        public virtual void OnStart() { }
        public virtual TaskStatus OnUpdate() { return TaskStatus.Success; }
        public virtual void OnEnd() { }
    }

    public abstract class Action : Task { }
    public abstract class Conditional : Task { }
}

namespace BehaviorDesigner.Runtime
{
    using BehaviorDesigner.Runtime.Tasks;

    public abstract class SharedVariable { }

    [Serializable]
    public class SharedInt : SharedVariable
    {
        public int Value;
        public static implicit operator SharedInt(int value) { return new SharedInt { Value = value }; }
    }

    public class BehaviorTree : MonoBehaviour
    {
        public List<Task> tasks = new List<Task>();
        bool m_Running;
        bool m_Awoken;
        int m_Index;
        bool m_TaskStarted;

        void OnEnable() { EnableBehavior(); }
        void OnDisable() { DisableBehavior(); }

        public void EnableBehavior()
        {
            if (!enabled) enabled = true;
            if (m_Running) return;
            m_Running = true;
            m_Index = 0;
            m_TaskStarted = false;
        }

        public void DisableBehavior()
        {
            if (m_Running && m_TaskStarted && m_Index < tasks.Count) tasks[m_Index].OnEnd();
            m_Running = false;
            m_TaskStarted = false;
            m_Awoken = false;
        }

        void Update()
        {
            if (!m_Running || tasks.Count == 0) return;
            if (!m_Awoken)
            {
                m_Awoken = true;
                foreach (Task t in tasks) { t.m_Owner = this; t.OnAwake(); }
            }
            // run tasks until one is Running or Fails, at most one pass a frame
            for (int steps = 0; steps < tasks.Count && m_Running; steps++)
            {
                Task task = tasks[m_Index];
                task.m_Owner = this;
                if (!m_TaskStarted) { m_TaskStarted = true; task.OnStart(); }
                TaskStatus status = task.OnUpdate();
                if (status == TaskStatus.Running) return;
                task.OnEnd();
                m_TaskStarted = false;
                if (status == TaskStatus.Failure) { m_Index = 0; return; }
                m_Index = (m_Index + 1) % tasks.Count;
                if (m_Index == 0) return;
            }
        }
    }
}
