/*
 * Positions and shows one on-screen hint sprite beside a tracked character's bone in NGUI space,
 * and hands itself back to HintMgr once its duration ends. SetHint picks the sprite, applies a
 * corner layout, places the hint once, plays the scale tween and starts the removal timer. Update
 * then keeps the hint over the character every frame while followObjectID isn't -1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HintController : MonoBehaviour {

	public enum Type
	{
		LeftTop,
		RightTop,
		LeftBottom,
		RightBottom
	}

	public Transform border;
	public UISprite content;
    public Transform anchor;
	public Vector3 offset;

	public int followObjectID = -1;
	TweenScale tweenScale;
	Type m_Type;

	void Awake()
	{
		tweenScale = GetComponent<TweenScale> ();
	}

	public void SetHint(string hintName, float duration, Type type, int followObject = -1)
	{
		followObjectID = followObject;
		content.spriteName = hintName;
		// Only LeftTop and RightTop set a layout; other types keep whatever the previous use of
		// this pooled object left.
		switch (type)
		{
			case Type.LeftTop :
				anchor.localPosition = new Vector3(-8.0f, 38.0f, 0);
				border.localScale = new Vector3(-1.0f, 1f, 1f);
				content.transform.localPosition = new Vector3(0, 8.0f, 0);
				offset = new Vector3(-70, 70);
				break;
			case Type.RightTop :
				anchor.localPosition = new Vector3(8.0f, 38.0f, 0);
				border.localScale = new Vector3(1.0f, 1f, 1f);
				content.transform.localPosition = new Vector3(0, 8.0f, 0);
				offset = new Vector3(70, 70);
				break;
			default :
				break;
		}

        Update();
		tweenScale.ResetToBeginning();
		tweenScale.PlayForward ();
		StartCoroutine (DestroyHint (duration));
	}

    void Update()
    {
		if (followObjectID != -1)
		{
			SkeletonAnimation target = SceneController.Get().GetSkeletonAnimationByID(followObjectID);
			Spine.Bone bone = null;
			// ID 1 uses bone "ABIbone" and ID 2 uses "DD"; any other ID finds no bone and leaves
			// the position unchanged.
			if (followObjectID == 1)
				bone = target.Skeleton.FindBone ("ABIbone");
			else if (followObjectID == 2)
				bone = target.Skeleton.FindBone ("DD");
			if (bone == null)
				return;
			Vector3 objectPos = target.transform.TransformPoint(new Vector3(bone.worldX, bone.worldY, 0.0f));
			// Bone position goes to screen space through the main camera, back to world space
			// through the NGUI camera for this layer, and then gets the local offset.
			Vector3 pos = Camera.main.WorldToScreenPoint (objectPos);
            pos = NGUITools.FindCameraForLayer(gameObject.layer).ScreenToWorldPoint(pos);
            pos.z = 0;
            transform.position = pos;
            transform.localPosition += offset;
		}

    }

    IEnumerator DestroyHint(float time)
	{	
        yield return new WaitForSeconds(time);
		// HintMgr despawns this object back into the pool and marks the hint complete.
		HintMgr.Get ().RemoveHint (transform);
	}
}
