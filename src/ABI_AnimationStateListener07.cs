/*
 * Reacts to Spine animation callbacks on the character: it plays sounds, chains follow-up
 * animation states, moves the transform to where an animation left the skeleton, and attaches held
 * items to a hand bone or releases them. The start, complete and end handlers switch on the name
 * of the animation on the given track. The event handler switches on keyframe event names. Some
 * events only set climb flags, m_CurTime and m_Duration, which Update then uses each frame to move
 * the transform between climb points along a curve. Update also runs a slide to the bottom point,
 * a horizontal move to a target x, a surface-sound check every 0.1 seconds, and the gravity step
 * behind Jump and JumpComplete.
 */
using UnityEngine;
using Spine;
using System.Collections.Generic;

public sealed class ABI_AnimationStateListener07 : AnimationStateListener 
{
	/// <summary>
	/// Taken from the same GameObject in Awake. Every handler dereferences it without a check, so
	/// an ABI_Character07 must sit beside this listener.
	/// </summary>
	private ABI_Character07 	m_Cha;
	/// <summary>
	/// Set by the "A_Abi_climbup" event and cleared by Update once m_CurTime passes m_Duration.
	/// While it is true, Update overwrites the position every frame.
	/// </summary>
	private bool 				m_ClimbUp 		= false;
	[HideInInspector] public
		bool m_ClimbDown = false;
	[HideInInspector] public
		bool m_ClimbDownSlide = false;
	/// <summary>
	/// Both climb directions share this timer, and each climb event resets it to zero.
	/// </summary>
	private float 				m_CurTime 		= 0.0f;		//当前时间
	/// <summary>
	/// Holds the time of the last key of the active curve, so a climb lasts exactly as long as its
	/// curve.
	/// </summary>
	private float 				m_Duration;					//曲线持续时间

	/// <summary>
	/// Keys are ladder indices 0 to 3. An index gets an entry only if a GameObject named "Ladder"
	/// plus that index exists and has at least one child. Reading a missing key through the indexer
	/// throws.
	/// </summary>
	public Dictionary<int, List<Transform>> ladderDic;
	/// <summary>
	/// Evaluated against elapsed time to give the fraction of the way from point curFloor - 1 to
	/// point curFloor. A value of 0.5 puts the character halfway between them.
	/// </summary>
	public	AnimationCurve		climbUpCurve;
	public	AnimationCurve		climbDownCurve;

	/// <summary>
	/// Index into m_ClimbPointArray. Climbing up reads curFloor - 1, so it must be at least 1.
	/// Climbing down reads curFloor + 1, so it must be at most Count - 2.
	/// </summary>
	public int curFloor = 0;				//当前的楼层，爬的时候有用
	/// <summary>
	/// Its value minus one is the index of the top point. For example, with 4 points the top is
	/// reached when curFloor is 3.
	/// </summary>
	public int floorCount;					//有多少个楼层点
	/// <summary>
	/// Index 0 is the bottom point where the slide ends. The climb code steps one index at a time
	/// between neighbouring points.
	/// </summary>
	public List<Transform> m_ClimbPointArray;
	public bool canLeaveLadder;

	/// <summary>
	/// While true, Update moves right at m_ChangeXPerSecond. It stops only after x exceeds
	/// m_TargetX, so the move ends only when heading in +x.
	/// </summary>
	private bool m_ChangeX = false;
	private float m_ChangeXPerSecond;
	private float m_TargetX;

	/// <summary>
	/// Update subtracts 0.1 instead of zeroing this value, so leftover time carries into the next
	/// interval.
	/// </summary>
	private float m_RaycastTime;		//射线检测ABI脚下是否是金属的间隔时间

	/// <summary>
	/// Set through SimulationGravity. Update integrates m_jumpVelocity only while this is true.
	/// </summary>
	private bool useGravity = false;
	private Vector2 m_jumpVelocity;
	private Vector3 m_jumpTarget;
	private bool m_JumpStart = false;
	/// <summary>
	/// True from Jump until Update detects landing.
	/// </summary>
	private bool m_JumpCantControl = false;
	/// <summary>
	/// Set by Update on landing and cleared by the next Jump. JumpComplete reports it.
	/// </summary>
	private bool m_JumpComplete = false;

	/// <summary>
	/// Caches the character, resets the climb state and builds ladderDic by looking up scene
	/// objects by name. The ladder objects must therefore exist when Awake runs.
	/// </summary>
	void Awake()
	{
		m_Cha = GetComponent<ABI_Character07>();

		m_ClimbUp = false;
		m_ClimbDown = false;
		m_ClimbDownSlide = false;
		canLeaveLadder = true;
		curFloor = 0;

		ladderDic = new Dictionary<int, List<Transform>>();
		// For example, if "Ladder2" has three children, ladderDic[2] holds those three transforms
		// in child order. "Ladder0" with no children is skipped.
		for (int i = 0; i < 4; i++) {
			GameObject go = GameObject.Find ("Ladder" + i);
			if (go != null) {
				int childCount = go.transform.childCount;
				if (childCount > 0) {
					List<Transform> tmpList = new List<Transform>();
					for (int j = 0; j < childCount; j++) {
						tmpList.Add (go.transform.GetChild(j));
					}
					ladderDic.Add (i, tmpList);
				}
			}
		}
	}

	/// <summary>
	/// Runs when an animation begins on a track. The base handler runs first, then the switch
	/// reacts to the starting animation's name.
	/// </summary>
	protected override void HandleStart (Spine.AnimationState state, int trackIndex) 
	{
		base.HandleStart (state, trackIndex);
		switch(state.GetCurrent(trackIndex).animation.Name)
		{
		case "ABI_climboffcliff_complete":
			// Clears any rotation as this animation starts. Its completion handler later clears
			// localRotation again after repositioning.
			m_Cha.transform.rotation = Quaternion.Euler(Vector3.zero);
			break;
		case "ABI_withlightbulb_hightest_stay":
			// Set when the top-of-ladder pose starts. HandleComplete enters that pose when the top
			// climb point is reached.
			m_Cha.enableTinyObject = true;
				if(m_Cha.holdTinyObject)
				{
					Transform lightbulb = SceneController.Get().GetSkeletonAnimationByID(8).transform;
				}
			break;
		case "ABI_greetings":
			AudioController.Play("ABI_greetings", base.transform.position);
			break;
		case "ABI_interactwithdd3":
			AudioController.Play("ABI_laugh", base.transform.position);
			break;
		case "ABI_jump1_1":
			AudioController.Play("ABI_jump1_1", base.transform.position);
			break;
		// Chooses the landing sound from a 0.5-unit downward raycast, checking Sound1 first, then
		// Sound2, then falling back to the default. The jump effect spawns at the character's
		// position in every case.
		case "ABI_jump1_3":
			// Sound: Jump on soft ground
			if(Physics.Raycast(base.transform.position, Vector3.down, 0.5f, LayerMask.GetMask("Sound1")))
			{
				AudioController.Play("ABIJumpSoft", base.transform.position);
			}
			// Sound: Jump on Metal
			else if(Physics.Raycast(base.transform.position, Vector3.down, 0.5f, LayerMask.GetMask("Sound2")))
			{
				AudioController.Play("ABI_jump_metal", base.transform.position);
			}
			else // DEFAULT
			{
				AudioController.Play("ABI_jump_sand", base.transform.position);
			}

			// Effect
			GameObject effect = GameObject.Instantiate(m_Cha.jumpEffect);
			// The instance is not parented, so it stays where it was spawned.
			effect.transform.position = m_Cha.transform.position;
			break;
		case "ABI_toohighwontjump":
			AudioController.Play("ABI_fear", base.transform.position);
			break;
		case "ABI_run":
		case "ABI_walk1":
		// For walking and running, metal (Sound2) or standing on a head takes priority over
		// Sound1, the reverse of the jump landing order. HandleEnd stops all three loops when
		// these animations end.
		case "ABI_walk1_body4":
			// Sound: Walk on Metal
			if(m_Cha.isOnHead || Physics.Raycast(base.transform.position, Vector3.down, 0.5f, LayerMask.GetMask("Sound2")))
			{
				AudioController.Play("ABI_move_metal", base.transform);
			}
			// Sound: Walk on surface
			else if(Physics.Raycast(base.transform.position, Vector3.down, 0.5f, LayerMask.GetMask("Sound1")))
			{
				AudioController.Play("ABI_move_grass", base.transform);
			}
			// Sound: DEFAULT
			else
			{
				AudioController.Play("ABI_move", base.transform);
			}
			break;
		case "ABI_talk1":
		case "ABI_talk1_raise":
		case "ABI_talk2":
		case "ABI_talk3":
		case "ABI_talk4":
			AudioController.Play("ABI_ask", base.transform);
			break;
		case "ABI_talk5":
		case "ABI_talk5_raise":
			AudioController.Play("ABI_laugh", base.transform);
			break;
		case "ABI_talk6":
			AudioController.Play("ABI_depressed", base.transform);
			break;
		case "ABI_interactwithdd":
			AudioController.Play("interact", base.transform.position);
			break;
		case "ABI_putdown2":
		case "ABI_throwobject":
			// Near the left border the skeleton is made to face unflipped. A_Abi_throw and
			// A_Abi_putdown then push the item with +50 on x instead of -50.
			if(m_Cha.nearLeftBorder)
			{
				m_Cha.ani.skeleton.flipX = false;
			}
			break;
		case "ABI_pickup":
		case "ABI_pickup2":
		case "ABI_pickup3":
		case "ABI_pickup5":
			// The trigger is a child of the item, so the item root is the trigger's parent. The
			// character turns to face it. GetTriggerByID's result is used without a check, so
			// pickUpItemTriggerID must name an existing trigger.
			SceneTrigger st = SceneController.Get().GetTriggerByID(m_Cha.pickUpItemTriggerID);
			Transform itemTran = st.transform.parent;
			m_Cha.CheckFlipX(itemTran.position);
			break;
		}
	}

	/// <summary>
	/// Runs when an animation finishes a loop. Most cases pick the next state. Several first move
	/// the transform to a bone's world position so the idle pose starts where the animation ended.
	/// </summary>
	protected override void HandleComplete (Spine.AnimationState state, int trackIndex, int loopCount)
	{
		base.HandleComplete (state, trackIndex, loopCount);
		switch( state.GetCurrent(trackIndex).animation.Name )
		{
		case "ABI_stay1":
		case "ABI_stay2":
		case "ABI_stay3":
		case "ABI_stay4":
			// Each finished stay animation picks the next idle through RandomIdleState and forces
			// it, which keeps the idle cycle going.
			string idleState = m_Cha.RandomIdleState();
			ForceChangeToState(idleState, trackIndex);
			break;
		case "ABI_jump1_1":
			// Flags the jump and the end of its first phase before handing over to jumpState2.
			m_Cha.jump = true;
			m_Cha.SetFinishJumpState1(true);
			ChangeToState(m_Cha.jumpState2, trackIndex);
			break;
		case "ABI_climbUp1_3":
			m_Cha.ClimbLadder(false);
			ChangeToState(m_Cha.idleState[0], trackIndex);
			break;
		case "ABI_climbUp2_1":
		case "ABI_climbUp2_2":
			// These climb phases leave the ladder only at the bottom point. Higher up, the next
			// climb animation continues instead.
			if(curFloor == 0)
			{
				m_Cha.ClimbLadder(false);
				ChangeToState(m_Cha.idleState[0], trackIndex);

				if(m_Cha.holdTinyObject && SceneController.Get().GetSkeletonAnimationByID(8))
				{
					Transform lightbulb = SceneController.Get().GetSkeletonAnimationByID(8).transform;
				}

				// Clears the shared vertical input value once the climb ends.
				InputController.Get().y = 0;

				// Completes the hints on every interactive field, on the shared field, and on the
				// jump controls of characters 1 and 2 where they exist.
				Dictionary<int, InteractiveFieldTest> interactiveFields = SceneController.Get().GetInteractiveFieldDic();
				foreach(InteractiveFieldTest i in interactiveFields.Values)
				{
					i.CompleteHint();
				}
				if(InteractiveEachOtherField.Get())
				{
					InteractiveEachOtherField.Get().CompleteHint();
				}

				if (SceneController.Get ().GetCharacterByID (1) && SceneController.Get ().GetCharacterByID (1).jumpCtrl)
					SceneController.Get ().GetCharacterByID (1).jumpCtrl.CompleteHint (1);
				if (SceneController.Get ().GetCharacterByID (2) && SceneController.Get ().GetCharacterByID (2).jumpCtrl)
					SceneController.Get ().GetCharacterByID (2).jumpCtrl.CompleteHint (2);
			}
			break;
		case "ABI_climbUp1_1":
		case "ABI_climbUp1_2":
			// At the top point the top stay pose is entered, and its start handler sets
			// enableTinyObject. A footstep sounds on every completion of these climb steps.
			if(curFloor == floorCount - 1)
			{
				ChangeToState("ABI_withlightbulb_hightest_stay", trackIndex, true);
			}

			AudioController.Play("ABI_footstep", base.transform.position);
			break;
		case "ABI_unableclimbup1_1":
			ChangeToState(m_Cha.unableWalk2, trackIndex, true);
			break;
		case "ABI_talk1":
		case "ABI_talk2":
		case "ABI_talk3":
		case "ABI_talk4":
		case "ABI_talk5":
			ChangeToState(m_Cha.idleState[0], trackIndex, false);
			break;
		case "ABI_switchcharacter":
			m_Cha.canControl = true;
			// changeComplete is inherited from AnimationStateListener.
			changeComplete = true;
			break;
		case"ABI_jump4":
		{
			// Shifts the transform 2.7942 units toward -x before idling.
			base.transform.position = base.transform.position + new Vector3(-2.7942f, 0f, 0f);
			ChangeToState("ABI_stay1",trackIndex, false);
		}
			break;
		case"ABI_interactwithdd":
		{
			// Clearing dontChangeState lets state changes through again. Several completions below
			// do the same.
			m_Cha.dontChangeState = false;
			float tmp = m_Cha.transform.localScale.x;
			float tmpFlip = m_Cha.ani.skeleton.FlipX ? -1 : 1;
			// The offset scales with the character and mirrors with facing. For example, with
			// scale 0.5 and FlipX set, the move is (-0.45, 1.54, 0).
			base.transform.position = base.transform.position + new Vector3(0.9f * tmp * tmpFlip, 3.08f * tmp, 0f);
			ChangeToState("ABI_stay1",trackIndex, false);
			(SceneController.Get().GetCharacterByID(2) as DD_Character07).SetHeadPlatform(true);
		}
			break;
		case"ABI_interactwithdd2":
		{
			m_Cha.dontChangeState = false;
		}
			break;
		case"ABI_interactwithdd3":
		{
			m_Cha.dontChangeState = false;
		}
			break;
		case"ABI_unabletomove":
			{
				m_Cha.dontChangeState = false;
				// Also gives movement back to the move controller.
				IOSMoveController.Get().CanMove(true);
			}
			break;
		case"ABI_toohighwontjump":
			{
				m_Cha.dontChangeState = false;
				IOSMoveController.Get().CanMove(true);
			}
			break;
		case"ABI_stayup":
			ChangeToState("ABI_stay1",trackIndex, false);
			break;
		case"ABI_climbontocliff":
		{
			// Bone world coordinates are relative to the skeleton's transform, so TransformPoint
			// turns them into a world position. For example, with an unscaled, unrotated transform
			// at the origin and the bone at (1, 2), the result is (1, 1.625, originalZ) after the
			// 0.375 drop.
			Bone b = m_Cha.ani.skeleton.FindBone("ABIbone");
			Vector3 pos = base.transform.TransformPoint(new Vector3(b.WorldX, b.WorldY, 0f));
			pos.z = m_Cha.GetComponent<ChangeZIndexItem>().originalZ;
			pos.y -= 0.375f;
			base.transform.position = pos;
			base.transform.localRotation = Quaternion.Euler(Vector3.zero);
			ChangeToState("ABI_stay1",trackIndex, false);
		}
			break;
		case"ABI_climboffcliff_start":
		{
			// Uses the body bone, applies no vertical drop and keeps the rotation, then continues
			// into the middle phase.
			Bone b = m_Cha.ani.skeleton.FindBone("ABIbody");
			Vector3 pos = base.transform.TransformPoint(new Vector3(b.WorldX, b.WorldY, 0f));
			pos.z = m_Cha.GetComponent<ChangeZIndexItem>().originalZ;
			base.transform.position = pos;
			ChangeToState("ABI_climboffcliff_mid",trackIndex, false);
		}
			break;
		case"ABI_climboffcliff_complete":
		{
			Bone b = m_Cha.ani.skeleton.FindBone("ABIbone");
			Vector3 pos = base.transform.TransformPoint(new Vector3(b.WorldX, b.WorldY, 0f));
			pos.z = m_Cha.GetComponent<ChangeZIndexItem>().originalZ;
			pos.y -= 0.375f;
			base.transform.position = pos;
			base.transform.localRotation = Quaternion.Euler(Vector3.zero);
			ChangeToState("ABI_stay1",trackIndex, false);
			// Re-enables camera following on the main camera's CameraController.
			Camera.main.GetComponent<CameraController>().followEnable = true;
		}
			break;
		case"ABI_climboffcliff_end":
			ChangeToState("ABI_stay1",trackIndex, false);
			break;
		case"ABI_reachJamie_successful":
		{
			// The follow controller is used only to reach the listener on skeleton 20's object.
			SkeletonAnimation skeleAnim = SceneController.Get().GetSkeletonAnimationByID(20);
			JamieFollowController followCtrl = skeleAnim.GetComponent<JamieFollowController>();
			Bone b = m_Cha.ani.skeleton.FindBone("ABIbone");
			Vector3 pos = base.transform.TransformPoint(new Vector3(b.WorldX, b.WorldY, 0f));
			pos.z = m_Cha.GetComponent<ChangeZIndexItem>().originalZ;
			pos.y -= 0.375f;
			base.transform.position = pos;
			base.transform.localRotation = Quaternion.Euler(Vector3.zero);
			ABI_Character07 abiCha = SceneController.Get().GetCharacterByID(1) as ABI_Character07;
			// Replaces character 1's idle list with a single "ABI_stay1" entry of weight 10, then
			// recomputes the idle weights.
			abiCha.idleState.Clear();
			abiCha.idleState.Add("ABI_stay1");
			abiCha.Weight.Clear();
			abiCha.Weight.Add(10);
			abiCha.CaculateIdleWight();
			ChangeToState("ABI_stay1",trackIndex, false);
			followCtrl.GetComponent<Jamie_AnimationStateListener07>().ChangeToState("jamie_sleep_stay",0 , false);
			}
			break;
		case"ABI_reachJamie_fail":
			{
			// Repositions like the success path but leaves the rotation unchanged.
			Bone b = m_Cha.ani.skeleton.FindBone("ABIbone");
			Vector3 pos = base.transform.TransformPoint(new Vector3(b.WorldX, b.WorldY, 0f));
			pos.z = m_Cha.GetComponent<ChangeZIndexItem>().originalZ;
			pos.y -= 0.375f;
			base.transform.position = pos;
			ChangeToState("ABI_stay1",trackIndex, false);
			}
			break;
		// HandleEnd runs the same two steps for this animation.
		case "ABI_jump1_3":
			m_Cha.SetPrepareJump(false);
			ChangeToState(m_Cha.idleState [0], trackIndex, false);
			break;
		}
	}

	/// <summary>
	/// Runs when an entry stops being applied. This includes being interrupted, so the move loops
	/// stop even if a walk never completes.
	/// </summary>
	protected override void HandleEnd (Spine.AnimationState state, int trackIndex) 
	{
		base.HandleEnd (state, trackIndex);
		switch(state.GetCurrent(trackIndex).animation.Name)
		{
		case "ABI_jump1_3":
			m_Cha.SetPrepareJump(false);
			ChangeToState(m_Cha.idleState [0], trackIndex, false);
			break;
		case "ABI_run":
		case "ABI_walk1":
		case "ABI_walk1_body4":
			AudioController.Stop("ABI_move_metal");
			AudioController.Stop("ABI_move_grass");
			AudioController.Stop("ABI_move");
			break;
		}
	}

	/// <summary>
	/// Runs for keyframe events. Cases starting with "S_" only play or stop sounds. The others also
	/// change state or scene objects.
	/// </summary>
	protected override void HandleEvent (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		base.HandleEvent (state, trackIndex, e);
		switch(e.Data.Name)
		{
		case "A_Abi_climbup":
			m_ClimbUp = true;
			m_CurTime = 0.0f;
			// The duration is the last key's time. For example, keys at 0 and 0.6 give a
			// 0.6-second climb. A curve with no keys would index -1 and throw.
			m_Duration = climbUpCurve[climbUpCurve.length - 1].time;
			break;
		case "A_Abi_climbdown":
			m_ClimbDown = true;
			m_CurTime = 0.0f;
			m_Duration = climbDownCurve[climbDownCurve.length - 1].time;
			break;
		case "A_Abi_pushbuttons":
			// Only the first matching trigger plays its animation. The button sound plays either
			// way.
			if(SceneController.Get().GetTriggerByID(4) && SceneController.Get().GetTriggerByID(4).GetConnetObjectByID(1))
				SceneController.Get().PlayAnimation(9, "push", false, true);
			else if(SceneController.Get().GetTriggerByID(37) && SceneController.Get().GetTriggerByID(37).GetConnetObjectByID(1))
				SceneController.Get().PlayAnimation(16, "happyrobothome_click", false, true);
			AudioController.Play("abi_button", base.transform.position);
			break;
		case "A_Abi_turnaround_changehand":
			{
				Transform bulb = SceneController.Get().GetSkeletonAnimationByID(8).transform;
				BoneFollower bf = bulb.transform.GetComponent<BoneFollower>();
				// Clearing the cached bone lets the follower look up the bone again by its new
				// name.
				bf.bone = null;
				bf.boneName = "left_hand";
			}
			break;
		case"S_Abi_climbdown1":
			AudioController.Play("ABI_footstep", base.transform.position);
			break;
		case"S_Abi_happy":
			AudioController.Play("ABI_laugh", base.transform.position);
			break;
		case"S_Abi_stop":
			AudioController.Stop("ABI_move");
			break;
		case"S_Abi_adboard":
			AudioController.Play("ABI_jump_metal", base.transform.position);
			break;
		case "S_ABI_sandjump2":
			AudioController.Play("ABI_wavebody", base.transform.position);
			break;
		case "S_ABI_sandjump":
			AudioController.Play("ABI_surfsand", base.transform.position);
			break;
		case "A_Abi_pickup":
		{
			// If something is already held, this event places held item 7108 and returns, so no
			// new pickup happens.
			if(m_Cha.holdTinyObject)
			{
				SceneTrigger st = m_Cha.tinyObject.GetComponentInChildren<SceneTrigger>();
				Transform realLightbulb = st.transform.parent;
				if(realLightbulb && st.triggerID == 7108)
				{
					// Moves the item under the Items container with local z 0 and removes its
					// BoneFollower so it no longer tracks the hand.
					realLightbulb.SetParent(GameObject.Find("Scene/DynamicObjects/Items").transform);
					Vector3 tmpLocalPos = realLightbulb.localPosition;
					tmpLocalPos.z = 0;
					BoneFollower bg = realLightbulb.GetComponent<BoneFollower>();
					if(bg)
					{
						Destroy(bg);
					}
					realLightbulb.localPosition = tmpLocalPos;
					Transform targetPoint;
					// The target point depends on pipeState. For any other state the item stays
					// where it was reparented.
					if(m_Cha.pipeState == CarriageHomePipeState.WaterState)
					{
						targetPoint = GameObject.Find("Scene/Puzzles/Puzzle-1/Points/LinkWaterPoint").transform;;
						realLightbulb.position = targetPoint.position;
						realLightbulb.rotation = Quaternion.Euler(Vector3.zero);
					}
					else if(m_Cha.pipeState == CarriageHomePipeState.LightState)
					{
						targetPoint = GameObject.Find("Scene/Puzzles/Puzzle-1/Points/LinkLightPoint").transform;;
						realLightbulb.position = targetPoint.position;
						realLightbulb.rotation = Quaternion.Euler(Vector3.zero);
					}
					m_Cha.holdTinyObject = false;
					SceneController.Get().SetInteractiveFieldByID(st.triggerID, true);
					SceneController.Get().GetInteractiveFieldByID(st.triggerID).hasTaken = false;
					SceneController.Get().SetInteractiveFieldByID(7109, false);
					SceneController.Get().SetInteractiveFieldByID(7110, false);
					SceneController.Get().SetInteractiveFieldByID(7105, true);
				}
			
				return;
			}
		
			SceneTrigger sceneTrigger = SceneController.Get().GetTriggerByID(m_Cha.pickUpItemTriggerID);
			Transform t = sceneTrigger.transform.parent;
			// The three cases attach the item the same way: parent it under tinyObject, follow the
			// "left_hand" bone with flip, make its Rigidbody kinematic, mark it held and taken,
			// and disable its field. They differ in offsets, rotation following, local z and other
			// field toggles.
			switch(m_Cha.pickUpItemTriggerID)
			{
				case 7106:
				case 7102:
				{
					t.SetParent(m_Cha.tinyObject);
					BoneFollower bone = t.GetComponent<BoneFollower>();
					if(!bone)
					{
						bone = t.gameObject.AddComponent<BoneFollower>();
					}
					bone.SkeletonRenderer = m_Cha.ani;
					bone.boneName = "left_hand";
					bone.followBoneRotation = false;
					bone.followZPosition = false;
					bone.followFlip = true;
					bone.flipX = m_Cha.ani.Skeleton.FlipX;
					bone.initRotation = Vector3.zero;
					bone.offset = new Vector3(0f, 0.8f, 0f);
					t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, 0.01f);
					bone.enabled = true;
					if(sceneTrigger.triggerID == 7102)
					{
						// Overrides the shared (0, 0.8, 0) offset, so item 7102 ends at (0, 0.5,
						// 0).
						bone.offset = new Vector3(0f, 0.5f, 0f);
						SceneController.Get().SetInteractiveFieldByID(7104, false);
						AudioController.Play("SeedPicked", transform.position);
					}
					else if(sceneTrigger.triggerID == 7106)
					{
						bone.offset = new Vector3(0f, 0.6f, 0f);
						t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, 0.015f);
						SceneController.Get().SetInteractiveFieldByID(7107, true);
						SceneController.Get().SetInteractiveFieldByID(7105, false);
						AudioController.Play("FaucetPicked", transform.position);
					}
					sceneTrigger.GetComponentInParent<Rigidbody>().isKinematic = true;
					m_Cha.holdTinyObject = true;
					SceneController.Get().SetInteractiveFieldByID(sceneTrigger.triggerID, false);
					SceneController.Get().GetInteractiveFieldByID(sceneTrigger.triggerID).hasTaken = true;
					break;
				}
				case 7108:
				{
					t.SetParent(m_Cha.tinyObject);
					BoneFollower bone = t.GetComponent<BoneFollower>();
					if(!bone)
					{
						bone = t.gameObject.AddComponent<BoneFollower>();
					}
					bone.SkeletonRenderer = m_Cha.ani;
					bone.boneName = "left_hand";
					bone.followBoneRotation = true;
					bone.followZPosition = false;
					bone.followFlip = true;
					bone.flipX = m_Cha.ani.Skeleton.FlipX;
					bone.offset = new Vector3(-0.48f, 0.8f, 0f);
					t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, -0.01f);
					bone.enabled = true;
					sceneTrigger.GetComponentInParent<Rigidbody>().isKinematic = true;
					m_Cha.holdTinyObject = true;
					SceneController.Get().SetInteractiveFieldByID(sceneTrigger.triggerID, false);
					SceneController.Get().GetInteractiveFieldByID(sceneTrigger.triggerID).hasTaken = true;
					AudioController.Play("PipePicked", transform.position);
					// Resets pipeState to its enum's zero value.
					m_Cha.pipeState = 0;
					m_Cha.waterPipeLunched = false;
					SceneController.Get().PlayAnimation(7111, "stay", false, true);
					SceneController.Get().SetInteractiveFieldByID(7109, true);
					SceneController.Get().SetInteractiveFieldByID(7110, true);
					SceneController.Get().SetInteractiveFieldByID(7105, false);
					break;
				}
				case 7302:
				{
					t.SetParent(m_Cha.tinyObject);
					BoneFollower bone = t.GetComponent<BoneFollower>();
					if(!bone)
					{
						bone = t.gameObject.AddComponent<BoneFollower>();
					}
					bone.SkeletonRenderer = m_Cha.ani;
					bone.boneName = "left_hand";
					bone.followBoneRotation = true;
					bone.followZPosition = false;
					bone.followFlip = true;
					bone.flipX = m_Cha.ani.Skeleton.FlipX;
					t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, -0.01f);
					bone.enabled = true;
					// The kinematic flag is read before it is forced to true, and it decides which
					// sound plays.
					bool isHint = sceneTrigger.GetComponentInParent<Rigidbody>().isKinematic;
					if(isHint)
					{
						AudioController.Play("LeafTaked", transform.position);
					}
					else
					{
						AudioController.Play("LeafPicked", transform.position);
					}
					sceneTrigger.GetComponentInParent<Rigidbody>().isKinematic = true;
					m_Cha.holdTinyObject = true;

					SceneController.Get().SetInteractiveFieldByID(sceneTrigger.triggerID, false);
					SceneController.Get().GetInteractiveFieldByID(sceneTrigger.triggerID).hasTaken = true;
					break;
				}
			}
			break;
		}
		// Only item 7108 is thrown. Any other held item stays in hand, and return leaves the
		// handler just as break would.
		case"A_Abi_throw":
		{
			if(!m_Cha.holdTinyObject)
			{
				return;
			}
			SceneTrigger str = m_Cha.tinyObject.GetComponentInChildren<SceneTrigger>();
			Transform realLightbulbT = str.transform.parent;
			if(str.triggerID == 7108)
			{
				realLightbulbT.SetParent(GameObject.Find("Scene/DynamicObjects/Items").transform);
				Vector3 tmpLocalPos = realLightbulbT.localPosition;
				BoneFollower bg = realLightbulbT.GetComponent<BoneFollower>();
				if(bg)
				{
					Destroy(bg);
				}
				// Places the item 0.01 units in front of the character on z before physics takes
				// over.
				realLightbulbT.position = new Vector3(realLightbulbT.position.x, realLightbulbT.position.y, m_Cha.transform.position.z - 0.01f);
				Rigidbody rigid = str.GetComponentInParent<Rigidbody>();
				rigid.isKinematic = false;
				rigid.useGravity = true;
				// Pushes 50 units on x toward the facing side and spins it about z.
				rigid.AddForce(new Vector3(m_Cha.ani.Skeleton.FlipX? - 50: 50, 0f, 0f));
				rigid.AddTorque(Vector3.forward * 100);
				m_Cha.holdTinyObject = false;
				SceneController.Get().SetInteractiveFieldByID(str.triggerID, true);
				SceneController.Get().GetInteractiveFieldByID(str.triggerID).hasTaken = false;
				SceneController.Get().SetInteractiveFieldByID(7105, true);
			}

			return;
		}
		// Items 7102 and 7302 drop with the same facing-based push as a throw but leave the
		// gravity flag unchanged. Item 7106 goes under the Tube container with no push. Other
		// items stay held.
		case"A_Abi_putdown":
			if(!m_Cha.holdTinyObject)
			{
				return;
			}
			SceneTrigger striggert = m_Cha.tinyObject.GetComponentInChildren<SceneTrigger>();
			Transform realLightbulbTt = striggert.transform.parent;
			switch(striggert.triggerID)
			{
				case 7102:
				case 7302:
				{
					realLightbulbTt.SetParent(GameObject.Find("Scene/DynamicObjects/Items").transform);
					Vector3 tmpVector = realLightbulbTt.localPosition;
					BoneFollower bfService = realLightbulbTt.GetComponent<BoneFollower>();
					if(bfService)
					{
						Destroy(bfService);
					}
					if(striggert.triggerID == 7102)
					{
						// Only item 7102 is snapped to the character's depth and re-enables field
						// 7104.
						realLightbulbTt.position = new Vector3(realLightbulbTt.position.x, realLightbulbTt.position.y, m_Cha.transform.position.z);
						SceneController.Get().SetInteractiveFieldByID(7104, true);
					}
					Rigidbody rigid = striggert.GetComponentInParent<Rigidbody>();
					rigid.isKinematic = false;
					rigid.AddForce(new Vector3(m_Cha.ani.Skeleton.FlipX? - 50: 50, 0f, 0f));
					m_Cha.holdTinyObject = false;
					SceneController.Get().SetInteractiveFieldByID(striggert.triggerID, true);
					SceneController.Get().GetInteractiveFieldByID(striggert.triggerID).hasTaken = false;
					break;
				}
				case 7106:
				{
					realLightbulbTt.SetParent(GameObject.Find("Scene/DynamicObjects/Items/Tube").transform);
					Vector3 tmpLocalPos = realLightbulbTt.localPosition;
					BoneFollower bg = realLightbulbTt.GetComponent<BoneFollower>();
					if(bg)
					{
						Destroy(bg);
					}
					Rigidbody rigid = striggert.GetComponentInParent<Rigidbody>();
					rigid.isKinematic = false;
					realLightbulbTt.localPosition = new Vector3(realLightbulbTt.localPosition.x, realLightbulbTt.localPosition.y, 0);
					m_Cha.holdTinyObject = false;
					SceneController.Get().SetInteractiveFieldByID(striggert.triggerID, true);
					SceneController.Get().GetInteractiveFieldByID(striggert.triggerID).hasTaken = false;
					SceneController.Get().SetInteractiveFieldByID(7107, false);
					SceneController.Get().SetInteractiveFieldByID(7105, true);
					break;
				}
				default:
					break;
			}
			break;
		// Starts the finishing sequence on objects 7301, 20 and 7201 in one step.
		case"A_Abi_tinyhousejamie":
			SkeletonAnimation sa = SceneController.Get().GetSkeletonAnimationByID(7301);
			sa.GetComponent<LeafAnimationStateListener>().FlyAaway();
			SkeletonAnimation jamie = SceneController.Get().GetSkeletonAnimationByID(20);
			jamie.GetComponent<Jamie_AnimationStateListener07>().ChangeToState("jamie_sleep_rescue", 0, false);
			SceneController.Get().PlayAnimation(7201, "final", false, true);
			break;

		}
	}

	/// <summary>
	/// Sets only the upward velocity, leaving the horizontal component as it was. Nothing moves
	/// unless SimulationGravity(true) has been called.
	/// </summary>
	public void Jump()
	{
		m_jumpVelocity.y = m_Cha.jumpSpeed;
		m_JumpComplete = false;
		m_JumpCantControl = true;
	}

	/// <summary>
	/// True from landing until the next Jump call.
	/// </summary>
	public bool JumpComplete()
	{
		return m_JumpComplete;
	}

	public void SimulationGravity(bool gravity)
	{
		useGravity = gravity;
	}

	/// <summary>
	/// Runs the climb-up, climb-down, slide, x-move, surface-sound and gravity steps in that order
	/// each frame.
	/// </summary>
	void Update()
	{
		if(m_ClimbUp)
		{
			// Position is the lower point plus the curve value times the gap. For example, with
			// points at y 0 and 2 and a curve value of 0.25, y becomes 0.5.
			transform.position = m_ClimbPointArray[curFloor - 1].position + climbUpCurve.Evaluate(m_CurTime) * (m_ClimbPointArray[curFloor].position - m_ClimbPointArray[curFloor - 1].position);
			m_CurTime += Time.deltaTime;
				if(m_CurTime > m_Duration)
				{
				// Snaps to the exact target after the duration, even if the curve does not end at
				// 1.
				transform.position = m_ClimbPointArray[curFloor].position;
				m_ClimbUp=false;
				}
		}

		if(m_ClimbDown)
		{
			// Mirrors the climb-up step, starting at curFloor + 1 and moving toward curFloor.
			transform.position = m_ClimbPointArray[curFloor + 1].position - climbDownCurve.Evaluate(m_CurTime) * (m_ClimbPointArray[curFloor + 1].position - m_ClimbPointArray[curFloor].position);
			m_CurTime += Time.deltaTime;
			if(m_CurTime > m_Duration)
			{
				transform.position = m_ClimbPointArray[curFloor].position;
				m_ClimbDown=false;
			}
		}

		if(m_ClimbDownSlide)
		{
			// Moves at 3 units per second but checks only y to finish, then snaps to the bottom
			// point.
			Vector3 moveDir = (m_ClimbPointArray[0].position - transform.position).normalized;
			transform.position += moveDir * Time.deltaTime * 3f;
			if(transform.position.y <= m_ClimbPointArray[0].position.y)
			{
				transform.position = m_ClimbPointArray[0].position;
				m_ClimbDownSlide = false;
				m_Cha.ClimbLadder(false);
				ChangeToState("ABI_stay1", 0);
				curFloor = 0;
				if(m_Cha.holdTinyObject)
				{
					Transform lightbulb = SceneController.Get().GetSkeletonAnimationByID(8).transform;
				}
			}
		}

		if(m_ChangeX)
		{
			transform.position += new Vector3(m_ChangeXPerSecond * Time.deltaTime, 0f, 0f);
			if(transform.position.x > m_TargetX)
			{
				transform.position = new Vector3(m_TargetX, transform.position.y, transform.position.z);
				ChangeToState("ABI_stay1", 0);
				m_ChangeX = false;
			}
		}

		m_RaycastTime += Time.deltaTime;
		// Every 0.1 seconds during "ABI_walk1", the default move loop is swapped for the metal
		// loop over Sound2 ground, and swapped back after leaving it.
		if(m_RaycastTime > 0.1f)
		{
			m_RaycastTime -= 0.1f;
					
			// Sound: Walk on Metal
			if(curState == "ABI_walk1" &&
			   Physics.Raycast(base.transform.position, Vector3.down, 0.5f, LayerMask.GetMask("Sound2")))
			{
				if(!AudioController.IsPlaying("ABI_move_metal"))
				{
					AudioController.Stop("ABI_move", 0.1f);
					AudioController.Play("ABI_move_metal", base.transform);
				}
			}
			else if(curState == "ABI_walk1" && AudioController.IsPlaying("ABI_move_metal"))
			{
				AudioController.Stop("ABI_move_metal", 0.1f);
				AudioController.Play("ABI_move", base.transform);
			}
		}

		if(useGravity)
		{
			// Moves with the current velocity first, then lowers it by gravity. For example, with
			// jumpSpeed 10, gravity 20 and dt 0.02, the first frame rises 0.2 and velocity drops
			// to 9.6.
			m_Cha.controller.Move(new Vector3(m_jumpVelocity.x, m_jumpVelocity.y, 0) * Time.deltaTime);
			m_jumpVelocity.y -= m_Cha.gravity * Time.deltaTime;
			bool isGround = m_Cha.CheckIsGround();

			// Landing counts only while falling, so the take-off frame, still grounded, is
			// ignored.
			if(isGround && m_jumpVelocity.y < 0)
			{
				// Keeps a small downward velocity, -0.4 with gravity 20 and dt 0.02, so the
				// controller keeps pressing into the ground.
				m_jumpVelocity.y = -m_Cha.gravity * Time.deltaTime;
				m_JumpComplete = true;
				m_JumpCantControl = false;
			}
		}
	}
}
