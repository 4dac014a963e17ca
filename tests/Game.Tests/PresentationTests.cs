/*
 * Checks presentation features through the harness: Spine-driven sounds, collision sounds,
 * effects, wind, full-screen video, Bezier math and the tube drawn along a curve, and the debug
 * jump to a section. Skeleton builds a skeleton inactive so its id is set before activation.
 * DoorWithSounds adds one audio entry for each kind of skeleton event. The tests then play
 * animations or run time and compare the harness's record of played audio, positions or scene
 * state.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks.Custom;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using Xunit;

public class PresentationTests
{
    public PresentationTests() { World.Reset(); }

    static SkeletonAnimation Skeleton(string name, int id, Vector3 pos)
    {
        GameObject go = World.Object(name);
        // The object stays inactive until globalID is set, so its activation code sees the id.
        go.SetActive(false);
        go.transform.position = pos;
        SkeletonAnimation ani = go.AddComponent<SkeletonAnimation>();
        ani.globalID = id;
        go.SetActive(true);
        return ani;
    }

    static PlayAudioBySkeleton.TriggerAudioItem Item(PlayAudioBySkeleton.TriggerSkeletonEvent type, string animation, string audioID, PlayAudio.SoundType sound, PlayAudio.PlayPosition position)
    {
        return new PlayAudioBySkeleton.TriggerAudioItem { eventType = type, animation = animation, audioID = audioID, soundType = sound, position = position };
    }

    static PlayAudioBySkeleton DoorWithSounds()
    {
        SkeletonAnimation door = Skeleton("Door", 77, new Vector3(2f, 0f, 0f));
        // The 0.5-second door animation carries one event at 0.2, which the EVENT entry below
        // listens for.
        Engine.DefineAnimation(door, "door_open", 0.5f, (0.2f, "S_door_bang"));
        PlayAudioBySkeleton sounds = door.gameObject.AddComponent<PlayAudioBySkeleton>();
        // An empty section list is given to the component; the section test below replaces it with
        // {2}.
        sounds.sections = new List<int>();
        sounds.itemList = new List<PlayAudioBySkeleton.TriggerAudioItem>
        {
            Item(PlayAudioBySkeleton.TriggerSkeletonEvent.START, "door_open", "door_creak", PlayAudio.SoundType.SFX, PlayAudio.PlayPosition.ChildObject),
            Item(PlayAudioBySkeleton.TriggerSkeletonEvent.EVENT, "S_door_bang", "door_bang", PlayAudio.SoundType.SFX, PlayAudio.PlayPosition.ObjectPosition),
            Item(PlayAudioBySkeleton.TriggerSkeletonEvent.COMPLETE, "door_open", "BGM_Town", PlayAudio.SoundType.Music, PlayAudio.PlayPosition.Global),
        };
        return sounds;
    }

    [Fact]
    public void J27_SpineStartEventAndCompletePlayTheirAudio()
    {
        // One step before playing lets the audio component take effect.
        DoorWithSounds();
        Engine.Step();
        SceneController.Get().PlayAnimation(77, "door_open");
        Engine.Step();
        // The START entry sounds on the step the animation begins; the event and complete sounds
        // follow within 0.6 seconds, in that order.
        Assert.Equal(new[] { "door_creak" }, Engine.audioPlayed);
        Engine.Run(0.6f);
        Assert.Equal(new[] { "door_creak", "door_bang", "BGM_Town" }, Engine.audioPlayed);
        Assert.True(AudioController.IsPlaying("BGM_Town"));
    }

    [Fact]
    public void J27_SoundsOfAnotherSectionStaySilent()
    {
        // The sounds belong to section 2 while the scene plays section 1, so none of the three
        // entries plays.
        DoorWithSounds().sections = new List<int> { 2 };
        SceneController.Get().soundSection = 1;
        Engine.Step();
        SceneController.Get().PlayAnimation(77, "door_open");
        Engine.Run(0.6f);
        Assert.Empty(Engine.audioPlayed);
    }

    [Fact]
    public void J27_ALandingFasterThanAStagePlaysTheNextStagesSound()
    {
        TaskScene.Box("Ground", null, new Vector3(0f, -0.5f, 0f), new Vector3(10f, 1f, 10f), "Floor");
        // The crate's bottom starts 2 units above the ground's top, so it falls and lands.
        GameObject crate = TaskScene.Box("Crate", null, new Vector3(0f, 2.5f, 0f), Vector3.one);
        crate.AddComponent<Rigidbody>();
        CollisionSound sound = crate.AddComponent<CollisionSound>();
        sound.sections = new List<int>();
        sound.defaultAudioId = "crate_crash";
        // Stages are listed by rising speed. The landing is expected to play "crate_hard", the
        // entry after the 3 stage, rather than "crate_soft" or the default, and the floor collider
        // then adds its own sound.
        sound.stageList = new List<CollisionSound.StageItem>
        {
            new CollisionSound.StageItem { speed = 3f, audioID = "crate_soft" },
            new CollisionSound.StageItem { speed = 10f, audioID = "crate_hard" },
        };
        FloorCollider floor = crate.AddComponent<FloorCollider>();
        floor.sections = new List<int>();
        floor.audioSound = "crate_floor";
        Engine.Run(1.5f);
        Assert.Equal(new[] { "crate_hard", "crate_floor" }, Engine.audioPlayed);
    }

    [Fact]
    public void J28_AnEffectIsAddedByItsIdAndDeleted()
    {
        GameObject dust = Engine.Prefab("dust");
        dust.AddComponent<ParticleSystem>();
        // The prefab is registered under "Effect/dust"; the test expects effect id 10001 to load
        // it.
        Engine.AddResource("Effect/dust", dust);
        EffectMgr mgr = World.Object("EffectMgr").AddComponent<EffectMgr>();
        int id = EffectMgr.Get().AddEffect(10001, new Vector3(1f, 2f, 0f));
        // An unknown effect id gives -1 rather than an effect.
        Assert.Equal(-1, mgr.AddEffect(99999, Vector3.zero));
        Engine.Step();
        GameObject effect = mgr.GetEffectByID(id);
        // The effect hangs under the manager, at the given position as its local position, with
        // its particles playing.
        Assert.Equal(mgr.transform, effect.transform.parent);
        Assert.Equal(new Vector3(1f, 2f, 0f), effect.transform.localPosition);
        Assert.True(effect.GetComponent<ParticleSystem>().isPlaying);

        mgr.DeleteEffectByID(id);
        Engine.Step();
        // Unity's overloaded bool reports a destroyed object as false; after one step the effect
        // is gone and its id no longer resolves.
        Assert.False(effect);
        Assert.Null(mgr.GetEffectByID(id));
    }

    [Fact]
    public void J28_AnEffectOnABoneFollowsTheSkeletonAndLeavesAfterItsDuration()
    {
        GameObject hit = Engine.Prefab("hit");
        hit.AddComponent<EffectDestroy>().duration = 0.5f;
        Engine.AddResource("Effect/dust", hit);
        EffectMgr mgr = World.Object("EffectMgr").AddComponent<EffectMgr>();
        SkeletonAnimation collector = Skeleton("Collector", 30, new Vector3(5f, 1f, 0f));
        collector.skeleton.FindBone("bone8").x = 0.5f;
        collector.skeleton.FlipX = true;
        int id = mgr.AddEffect(10001, Vector3.zero, 30, "bone8");
        Engine.Step();
        GameObject effect = mgr.GetEffectByID(id);
        // The collector stands at (5, 1) and is flipped, so bone8's offset of 0.5 counts leftward:
        // 5 − 0.5 gives x = 4.5.
        Assert.Equal(new Vector3(4.5f, 1f, 0f), effect.transform.position);
        Engine.Run(0.5f);
        // EffectDestroy removes the effect once its 0.5 seconds have passed.
        Assert.False(effect);
    }

    [Fact]
    public void J28_WindDrivesParticlesAndAnimations()
    {
        WindZone zone = World.Object("WindZone").AddComponent<WindZone>();
        GameObject comes = World.Object("WindComes");
        // The particle children and the windcomes component are added while inactive, so the
        // component sees both children when activated.
        comes.SetActive(false);
        ParticleSystem dirt = World.Object("Dirt_land", comes.transform).AddComponent<ParticleSystem>();
        ParticleSystem leaves = World.Object("Leaves", comes.transform).AddComponent<ParticleSystem>();
        leaves.startSpeed = 4f;
        comes.AddComponent<windcomes>();
        comes.SetActive(true);
        GameObject calm = World.Object("Calm");
        ParticleSystem smoke = World.Object("Smoke", calm.transform).AddComponent<ParticleSystem>();
        calm.AddComponent<nowind>();
        SkeletonAnimation grass = Skeleton("Grass", 500, Vector3.zero);
        windscale scale = grass.gameObject.AddComponent<windscale>();
        scale.objectID = 500;
        scale.stopAnimation = "grass_stay";
        scale.playAnimations = "grass_breeze";
        scale.playAnimationb = "grass_gale";
        // Wind of 0.5 selects the breeze animation and 2 the gale; a wind of 2 below therefore
        // plays "grass_gale".
        scale.swind = 0.5f;
        scale.bwind = 2f;
        scale.playLoop = true;
        Engine.Step();
        Assert.False(leaves.isPlaying);

        // Starting wind at strength 2 sets the zone's main wind to 5, starts the leaves and
        // doubles their start speed from 4 to 8. It also hides the calm smoke and runs the grass
        // gale at time scale 2.
        WindMgr.DoStartWind(2f);
        Assert.Equal(5f, zone.windMain);
        Assert.True(leaves.isPlaying);
        Assert.Equal(8f, leaves.startSpeed);
        Assert.False(smoke.gameObject.activeSelf);
        Assert.Equal("grass_gale", grass.state.GetCurrent(0).Animation.Name);
        Assert.Equal(2f, grass.state.TimeScale);
        Engine.Step();
        // The dust's gravity modifier is only set on the next step.
        Assert.Equal(-0.4f, dirt.gravityModifier, 4);

        // Stopping the wind undoes each change: the zone calms, the leaves stop at their old speed
        // of 4, the smoke returns and the grass stays still.
        WindMgr.DoStopWind();
        Assert.Equal(0f, zone.windMain);
        Assert.False(leaves.isPlaying);
        Assert.Equal(4f, leaves.startSpeed);
        Assert.True(smoke.isPlaying && smoke.gameObject.activeSelf);
        Assert.Equal("grass_stay", grass.state.GetCurrent(0).Animation.Name);
    }

    [Fact]
    public void J28_TheVideoEndsWhenItHasPlayed()
    {
        GameObject screen = World.Object("Video");
        screen.SetActive(false);
        VideoPlayer player = screen.AddComponent<VideoPlayer>();
        // The clip lasts 2 seconds; end must still be false at 1.5 seconds and true by 2.1.
        player.length = 2.0;
        FullScreenVideoContrller video = screen.AddComponent<FullScreenVideoContrller>();
        video.mediaSource = player;
        screen.SetActive(true);
        Engine.Run(1.5f);
        Assert.False(video.end);
        Engine.Run(0.6f);
        Assert.True(video.end);
    }

    [Fact]
    public void J31_BezierPointsAndTangents()
    {
        Vector3 p0 = Vector3.zero, p1 = new Vector3(2f, 0f, 0f), p2 = new Vector3(6f, 0f, 0f), p3 = new Vector3(6f, -3f, 0f);
        // Linear at t = 0.5 is the midpoint (1, 0). Quadratic weights 0.25, 0.5, 0.25 give x = 1 +
        // 1.5 = 2.5. Cubic weights 0.125, 0.375, 0.375, 0.125 give x = 0.75 + 2.25 + 0.75 = 3.75
        // and y = 0.125 × −3 = −0.375.
        Assert.Equal(new Vector3(1f, 0f, 0f), BezierUtil.BezierCurve(p0, p1, 0.5f));
        Assert.Equal(new Vector3(2.5f, 0f, 0f), BezierUtil.BezierCurve(p0, p1, p2, 0.5f));
        Assert.Equal(new Vector3(3.75f, -0.375f, 0f), BezierUtil.BezierCurve(p0, p1, p2, p3, 0.5f));
        Assert.Equal(BezierUtil.BezierCurve(p0, p1, p2, p3, 0.3f), BezierUtil.BezierCurve(new List<Vector3> { p0, p1, p2, p3 }, 0.3f));
        // The cubic derivative is 3(p1 − p0) = (6, 0) at t = 0 and 3(p3 − p2) = (0, −9) at t = 1;
        // the quadratic one at t = 1 is 2(p2 − p1) = (8, 0).
        Assert.Equal(new Vector3(6f, 0f, 0f), BezierUtil.GetDerivative(p0, p1, p2, p3, 0f));
        Assert.Equal(new Vector3(0f, -9f, 0f), BezierUtil.GetDerivative(p0, p1, p2, p3, 1f));
        Assert.Equal(new Vector3(8f, 0f, 0f), BezierUtil.GetDerivative(p0, p1, p2, 1f));
        Transform t = World.Object("Element").transform;
        // A tangent along +x gives an angle of 90 and one along −y gives 0.
        Assert.Equal(90f, BezierUtil.GetAngle(p0, p1, p2, p3, 0f, t), 3);
        Assert.Equal(0f, BezierUtil.GetAngle(p0, p1, p2, p3, 1f, t), 3);
    }

    [Fact]
    public void J31_TheTubeLaysItsElementsAlongTheCurve()
    {
        GameObject element = Engine.Prefab("Element");
        element.AddComponent<SpriteRenderer>();
        GameObject pipe = World.Object("Tube");
        // The tube is inactive while its ends, content parent and element prefab are assigned.
        pipe.SetActive(false);
        Transform start = World.Object("Start", pipe.transform).transform;
        Transform end = World.Object("End", pipe.transform).transform;
        end.position = new Vector3(6f, -3f, 0f);
        DrawBezierTube tube = pipe.AddComponent<DrawBezierTube>();
        tube.m_startPoint = start;
        tube.m_endPoint = end;
        tube.content = World.Object("Content", pipe.transform).transform;
        tube.elementPrefab = element;
        pipe.SetActive(true);
        Engine.Step();

        Transform content = tube.content;
        // Twenty elements are laid out, so child i sits at t = i / 20: child 0 at the start point,
        // turned 180 and sorted at 22, and child 10 at the curve's point for t = 0.5.
        Assert.Equal(20, content.childCount);
        Assert.Equal(Vector3.zero, content.GetChild(0).position);
        Assert.Equal(180f, content.GetChild(0).eulerAngles.z, 3);
        Assert.Equal(22, content.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder);
        // This is the curve from the Bezier test, with controls (2, 0) and (6, 0), for start (0,
        // 0) and end (6, −3).
        Vector3 mid = BezierUtil.BezierCurve(Vector3.zero, new Vector3(2f, 0f, 0f), new Vector3(6f, 0f, 0f), new Vector3(6f, -3f, 0f), 0.5f);
        Assert.True(Vector3.Distance(mid, content.GetChild(10).position) < 1E-4f);

        end.position = new Vector3(9f, 0f, 0f);
        Engine.Step();
        Assert.Equal(20, content.childCount);
        // After the end moves the element count stays 20. Child 5 is at t = 0.25, where the
        // weights 0.421875, 0.421875, 0.140625, 0.015625 with controls (3, 0) and (9, 0) give x =
        // 1.265625 + 1.265625 + 0.140625 = 2.671875.
        Assert.Equal(new Vector3(2.671875f, 0f, 0f), content.GetChild(5).position);
    }

    [Fact]
    public void J06_DebugPanelJumpsToTheChosenSection()
    {
        // These are the scene names the harness knows as built in; Scene_03 is among them.
        Engine.scenesInBuild.AddRange(new[] { "MainScene", "Scene_00", "Opening", "Scene_02", "Scene_03" });
        Camera cam = World.MainCamera(Vector3.zero);
        SceneSplash splash = cam.gameObject.AddComponent<SceneSplash>();
        splash._SceneStartCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        splash._SceneEndCurve = AnimationCurve.Linear(0f, 1f, 1f, 0f);
        splash.blackMask = World.Object("BlackMask").AddComponent<UISprite>();
        // Completing task 4 before the jump lets the test show below that the jump clears it.
        World.Tree("Behaviours", new CompleteTask { taskID = 4 });
        GameObject panel = World.Object("DebugPanel");
        Engine.Step();
        Assert.True(SceneController.Get().GetTaskComplete(4));

        // The section string "3-5-4" leads to scene 3, SceneID 3 and save point 5. The panel hides
        // itself straight away.
        panel.AddComponent<DebugPanel>().SelecSection("3-5-4");
        Assert.False(panel.activeSelf);
        // The fade and load take place within 1.5 seconds. After them the game has not started and
        // task 4 is no longer complete.
        Engine.Run(1.5f);
        Assert.Equal("Scene_03", SceneManager.GetActiveScene().name);
        Assert.Equal(3, PlayerPrefs.GetInt("SceneID"));
        Assert.Equal(5, PlayerPrefs.GetInt("SavePoint"));
        Assert.False(SceneController.Get().startGame);
        Assert.False(SceneController.Get().GetTaskComplete(4));
    }
}
