/*
 * The tests check custom Behavior Designer tasks by hosting them in a tree named "SceneController"
 * and then looking at the outcome: task flags on the SceneController singleton, PlayerPrefs keys
 * and object transforms. Each test follows the same order: it builds the objects, calls
 * World.Tree, advances the engine with Engine.Step or Engine.Run, then asserts. A CompleteTask at
 * the end of a tree shows when the tree got that far. World.Reset clears static singletons between
 * tests, and the assembly attribute makes the tests run one at a time, so shared state is never
 * touched by two tests at once.
 */
using BehaviorDesigner.Runtime.Tasks.Custom;
using UnityEngine;
using Xunit;

public class TaskTests
{
    /// <summary>
    /// xUnit creates a new instance for each Fact, so every test starts from a reset world.
    /// </summary>
    public TaskTests() { World.Reset(); }

    static bool Done(int taskID) { return SceneController.Get().GetTaskComplete(taskID); }

    [Fact]
    public void J04_ASavedPointMarksTheEarlierTasksAndRunsItsBranchOnce()
    {
        // The save point is stored before the tree exists, so JudgeSavePoint sees 3 on its first
        // step and is expected to mark tasks 1 to 3 done, leaving 4 undone.
        PlayerPrefs.SetInt("SavePoint", 3);
        World.Tree("SceneController", new JudgeSavePoint { sceneID = 2 });
        World.Tree("SavePoint3", new SavePointOnce { savePointID = 3 }, new CompleteTask { taskID = 3 });
        Engine.Step();
        Assert.Equal(2, PlayerPrefs.GetInt("SceneID"));
        Assert.Equal(2, SceneController.Get().sceneID);
        Assert.True(Done(1) && Done(2) && Done(3));
        Assert.False(Done(4));
        Assert.True(SceneController.Get().startGame);

        // Clearing task 3 and then running for half a second checks that the SavePointOnce branch
        // does not run again and set task 3 a second time.
        SceneController.Get().SetTaskComplete(3, false);
        Engine.Run(0.5f);
        Assert.False(Done(3));
    }

    [Fact]
    public void J04_ANewGameStartsAtSavePointZero()
    {
        // No SavePoint key is set beforehand, and the read below uses a default of -1, so reading
        // 0 proves the tree wrote the key.
        World.Tree("SceneController", new JudgeSavePoint { sceneID = 1 }, new SavePointOnce { savePointID = 0 }, new CompleteTask { taskID = 1 });
        Engine.Step();
        Assert.Equal(0, PlayerPrefs.GetInt("SavePoint", -1));
        Assert.Equal(1, PlayerPrefs.GetInt("SceneID"));
        Assert.True(Done(1));
        Assert.False(Done(2));
    }

    [Fact]
    public void J04_CompleteTaskFailsWhenTheTaskIsNewAndSucceedsAfter()
    {
        // On the first step only task 5 gets marked, so the tree goes no further that step; task 6
        // is marked on the next step.
        World.Tree("SceneController", new CompleteTask { taskID = 5 }, new CompleteTask { taskID = 6 });
        Engine.Step();
        Assert.True(Done(5));
        Assert.False(Done(6));
        Engine.Step();
        Assert.True(Done(6));
    }

    [Fact]
    public void J05_LoadObjectPutsTheResourceUnderInstancesAsAsked()
    {
        GameObject prefab = Engine.Prefab("chapter1");
        prefab.AddComponent<SkeletonAnimation>();
        Engine.AddResource("Background/chapter1", prefab);
        World.Object("Instances");
        World.Object("Points", World.Object("Scene_02").transform);
        // Both loads use the one resource registered above. The renamed one has no parent and is
        // expected under "Instances"; the other follows its parent path and keeps the clone name.
        LoadObject hidden = new LoadObject();
        hidden.data = new LoadObject.Data { resourceID = 413, pos = new Vector3(3f, 1f, 0f), flip = true, active = false, rename = "Bg" };
        LoadObject shown = new LoadObject();
        shown.data = new LoadObject.Data { resourceID = 413, pos = new Vector3(-2f, 0f, 0f), active = true, parent = "Scene_02/Points" };
        World.Tree("SceneController", hidden, shown, new CompleteTask { taskID = 1 });
        Engine.Step();

        Transform bg = GameObject.Find("Instances").transform.Find("Bg");
        Assert.Equal(new Vector3(3f, 1f, 0f), bg.position);
        Assert.False(bg.gameObject.activeSelf);
        Assert.True(bg.GetComponent<SkeletonAnimation>().skeleton.FlipX);
        GameObject other = GameObject.Find("Scene_02/Points/chapter1(Clone)");
        Assert.Equal(new Vector3(-2f, 0f, 0f), other.transform.position);
        Assert.True(Done(1));
    }

    [Fact]
    public void J13_UpAtTheFootOfTheLadderClimbsIt()
    {
        ABI_Character02 abi = TaskScene.Scene02(new Vector3(10f, 0f, 0f));
        // ABI stands at the ladder's foot at x 10. The roof spans y 2 to 3, so its top matches the
        // ladder's top point at y 3.
        TaskScene.Ladder(0, 20, new Vector3(10f, 0f, 0f), new Vector3(10f, 3f, 0f));
        TaskScene.Box("Roof", null, new Vector3(11f, 2.5f, 0f), new Vector3(3f, 1f, 10f), "Floor");
        ABI_AnimationStateListener02 listener = abi.GetComponent<ABI_AnimationStateListener02>();
        listener.climbUpCurve = AnimationCurve.Linear(0f, 0f, 0.5f, 1f);
        Engine.DefineAnimation(abi.GetComponent<SkeletonAnimation>(), "ABI_climbUp1_3", 1f, (0.1f, "A_Abi_climbup"));
        TaskScene.LeftTouchArea();
        World.Tree("SceneController",
            new Scene02Condition { condition = Scene02Condition.Condition.ClimbLadder },
            new ClimbLadder2 { objectID = 1, climbType = ClimbLadder2.Type.Up, climbUp_1 = "ABI_climbUp1_1", climbUp_2 = "ABI_climbUp1_2", climbUp_3 = "ABI_climbUp1_3" },
            new CompleteTask { taskID = 7 });
        abi.gameObject.SetActive(true);
        // Without any drag, ABI is expected not to climb.
        Engine.Run(0.3f);
        Assert.False(abi.WhetherClimbLadder());

        // Dragging 100 pixels upward on the left touch area is the input that starts the climb.
        TaskScene.Drag(new Vector2(300f, 300f), new Vector2(300f, 400f));
        Engine.Step();
        Assert.True(abi.WhetherClimbLadder());
        Assert.Equal("ABI_climbUp1_3", listener.curState);
        // At 0.4 s the climb is only partway, so y lies between the ends and task 7 is not yet
        // done.
        Engine.Run(0.4f);
        Assert.InRange(abi.transform.position.y, 0.5f, 2.5f);
        Assert.False(Done(7));

        // After 1.1 s in total, the 1 s climb animation has ended: ABI stands at y 3, idle, and
        // the task is complete.
        Engine.Run(0.7f);
        Assert.Equal(3f, abi.transform.position.y, 3);
        Assert.False(abi.WhetherClimbLadder());
        Assert.Equal("ABI_stay1", listener.curState);
        Assert.True(Done(7));
    }

    [Fact]
    public void J14_MoveToPositionWalksTheCharacterToThePoint()
    {
        ABI_Character02 abi = TaskScene.Scene02(Vector3.zero);
        abi.gameObject.SetActive(true);
        World.Object("Door", World.Object("Points").transform).transform.position = new Vector3(5f, 0f, 0f);
        MoveToPosition move = new MoveToPosition();
        move.data = new MoveToPosition.Data { objectID = 1, positionName = "Points/Door", useSpeed = true };
        World.Tree("SceneController", move, new CompleteTask { taskID = 8 });
        Engine.Run(1f);
        // After 1 s ABI is expected between x 2 and 3, that is, walking at about 2 to 3 units per
        // second toward x 5.
        Assert.InRange(abi.transform.position.x, 2f, 3f);
        Assert.Equal("ABI_walk1", abi.aniStateListener.curState);
        Assert.False(Done(8));
        Engine.Run(1.2f);
        Assert.Equal(new Vector3(5f, 0f, 0f), abi.transform.position);
        Assert.True(Done(8));
    }

    [Fact]
    public void J14_MoveToPositionPutsAPropAtThePointAtOnce()
    {
        GameObject bulb = World.Object("Bulb");
        // The object stays inactive while globalID is set, so the component's Awake and OnEnable
        // run only after the ID is in place.
        bulb.SetActive(false);
        bulb.AddComponent<SkeletonAnimation>().globalID = 8;
        bulb.SetActive(true);
        World.Object("Lamp").transform.position = new Vector3(4f, 2f, 0f);
        MoveToPosition move = new MoveToPosition();
        // Even with a time of 3, the prop is expected at the point after a single step.
        move.data = new MoveToPosition.Data { objectID = 8, positionName = "Lamp", time = 3f };
        World.Tree("SceneController", move, new CompleteTask { taskID = 9 });
        Engine.Step();
        Assert.Equal(new Vector3(4f, 2f, 0f), bulb.transform.position);
        Assert.True(Done(9));
    }
}
