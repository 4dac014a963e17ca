/*
 * Records sceneID in SceneController and in PlayerPrefs, then checks the stored SavePoint. Success
 * means there is no save point to resume from. Failure means a later save point exists, and the
 * tasks before it have been marked complete.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("Start Game At Point N and set SceneNum")]

    public class JudgeSavePoint : Action
    {
        public int sceneID;

        public override TaskStatus OnUpdate()
        {
            SceneController.Get().sceneID = sceneID;
            PlayerPrefs.SetInt("SceneID", sceneID);

            if (PlayerPrefs.HasKey("SavePoint"))
            {
                int savePoint = PlayerPrefs.GetInt("SavePoint");
                if (savePoint == 0)
                {
                    return TaskStatus.Success;
                }
                // Marks tasks 1 through savePoint − 1 complete; savePoint 4, for instance,
                // completes tasks 1, 2 and 3. With savePoint 1 the loop runs zero times but the
                // task still returns Failure.
                for (int i = 1; i < savePoint; ++i)
                {
                    SceneController.Get().SetTaskComplete(i, true);
                }
                return TaskStatus.Failure;
            }
            else
            {
                // On the first run there is no key, so 0 is stored and saved; later runs then take
                // the savePoint == 0 branch.
                PlayerPrefs.SetInt("SavePoint", 0);
                PlayerPrefs.Save();
                return TaskStatus.Success;
            }
        }
    }
}
