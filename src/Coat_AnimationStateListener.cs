/*
 * Drives a coat's Spine animations. When "coat_onDD" completes, the coat attaches to the
 * "DD_screen" bone of skeleton 2; after "coat_change" it tracks the Rigidbody of skeleton 20
 * instead. Update then plays "coat_walk" or "stay" from that owner's motion. Animation events
 * release a bear object into physics and set its depth, and the passby animations play a pickup
 * sound.
 */
using UnityEngine;
using Spine;

public sealed class Coat_AnimationStateListener : AnimationStateListener {

	/// <summary>
	/// Update checks onDD before onJamie; coat_change clears onDD so the Jamie branch is reached.
	/// </summary>
	public bool	onDD;
	public bool	onJamie;

	Character m_DD;
	Rigidbody m_JamieRigid;

	protected override void HandleComplete (Spine.AnimationState state, int trackIndex, int loopCount) {
		base.HandleComplete (state, trackIndex, loopCount);

		switch(state.GetCurrent(trackIndex).animation.Name) {
		case "coat_onDD":
			{
				BoneFollower bf		=	gameObject.AddComponent<BoneFollower>();
				bf.boneName			=	"DD_screen";
				bf.SkeletonRenderer	=	SceneController.Get().GetSkeletonAnimationByID(2);
				bf.followBoneRotation	=	false;
				// Z is not taken from the bone, so it is set to -1.24 by hand below.
				bf.followZPosition	=	false;
				bf.followFlip		=	true;
				bf.offset			=	new Vector3(0.01f, -1.68f, 0f);

				transform.position	=	new Vector3(transform.position.x, transform.position.y, -1.24f);

	            onDD				=	true;
				m_DD				=	SceneController.Get().GetCharacterByID(2);

				ChangeToState("stay", trackIndex, true);
			}
			break;
		case "coat_change":
			onDD	=	false;
			onJamie	=	true;
			// Cached once here because Update reads it every frame.
			m_JamieRigid	=	SceneController.Get().GetSkeletonAnimationByID(20).GetComponent<Rigidbody>();

			ChangeToState("stay", trackIndex, true);
			break;
		}
	}

	protected override void HandleEvent (Spine.AnimationState state, int trackIndex, Spine.Event e) {
		base.HandleEvent (state, trackIndex, e);

		switch(e.Data.Name) {
		case "A_coat_startdropping":
			{
				GameObject bearObj	=	GameObject.Find("Scene_03/DynamicObjects/Part4/obj_bear");
				bearObj.GetComponent<BoneFollower>().enabled	=	false;

				// With its BoneFollower off and physics enabled, the bear falls on its own.
				Rigidbody rigid			=	bearObj.GetComponent<Rigidbody>();
				rigid.isKinematic		=	false;
			}
			break;
		case "A_coat_dropbear":
			{
				Transform bearT			=	GameObject.Find("Scene_03/DynamicObjects/Part4/obj_bear").transform;
				bearT.position			=	new Vector3(bearT.position.x, bearT.position.y, -1.27f);
			}
			break;
		}
	}

	protected override void HandleStart(Spine.AnimationState state, int trackIndex) {
		base.HandleStart(state, trackIndex);

		switch(state.GetCurrent(trackIndex).animation.Name) {
		case "coat_passby_lefttoright":
			AudioController.Play("common_pickup_textile", transform.position);
			break;
		case "coat_passby_righttoleft":
			AudioController.Play("common_pickup_textile", transform.position);
			break;
		}
	}

	void Update() {
		if (onDD) {
			// Uses the owner's velocity field, not the coat's own movement.
			if (m_DD.velocity.x != 0) {
				ChangeToState("coat_walk", 0, true);
			}
			else {
				ChangeToState("stay", 0, true);
			}
		}
		else if (onJamie) {
			// Any nonzero Rigidbody velocity, vertical included, counts as walking.
			if (m_JamieRigid.velocity != Vector3.zero) {
				ChangeToState("coat_walk", 0, true);
			}
			else {
				ChangeToState("stay", 0, true);
			}
		}
	}
}
