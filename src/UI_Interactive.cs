/*
 * Shows a pooled on-screen interaction prompt that follows a world object and, when tapped, drives
 * input for the current character. A SetData overload records who created the prompt (an
 * each-other field, a test field with an ID, or a jump controller), then the shared SetData sets
 * the sprite and tracking data and fades it in. LateUpdate keeps the prompt over its target in UI
 * space. OnClick walks the character to the interaction point, and CallBack then presses the
 * matching input and updates the hints of the other interactive objects. Remove and
 * RemoveImmediately return it to the "Interactive" pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_Interactive : MonoBehaviour {

	public UISprite sprite;

	public AnimationCurve curve_1;
	public AnimationCurve curve_2;
	public AnimationCurve curve_3;

	private Transform m_Target;

	private Transform m_InteractivePoint;

	private TweenScale m_Scale;
	private TweenAlpha m_Alpha;

	private bool m_Remove;
	private bool m_Click;

	/// <summary>
	/// When set, a successful tap makes the character face m_Flip instead of pressing the button,
	/// and a tap from the wrong facing is not treated as close enough to slow down.
	/// </summary>
	private bool m_JudgeFlip;

	private bool m_Flip;



	public enum Button
	{
		E,
		C,
		Jump,
		Up,
		Down,
		JumpLeft,
		JumpRight
	}

	private Button m_Button;

	private bool m_JudgePos;
	private Vector3 m_LastPos;

    private int m_ID;

    private Vector3 m_Offset;

	void Awake()
	{
		m_Scale = GetComponent<TweenScale>();
		m_Alpha = GetComponent<TweenAlpha>();
	}


    /// <summary>
    /// Only one of these three owner references is set at a time. CallBack picks its hint handling
    /// by checking them in this order.
    /// </summary>
    public InteractiveEachOtherField m_EachOther;
    public InteractiveFieldTest m_Test;
    public JumpController m_Jump;

	/// <summary>
	/// Pooled instances are reused, so the click and remove guards are cleared each time the prompt
	/// is enabled.
	/// </summary>
	void OnEnable()
	{
		m_Click = false;
        m_Remove = false;
	}

    public void SetData(InteractiveEachOtherField eachOther, Button button, string name, Transform target, Transform interactivePoint,bool judgeFlip,bool flip,bool judgePos,Vector3 spriteRotate, Vector3 offset)
    {
        m_EachOther = eachOther;
        // Only test fields carry an ID. Other owners use -1, which SetButton writes to
        // interactiveID for the E button.
        m_ID = -1;
        m_Test = null;
        m_Jump = null;
        SetData(button,name,target,interactivePoint,judgeFlip, flip, judgePos, spriteRotate, offset);
    }

    public void SetData(InteractiveFieldTest test, Button button, string name, Transform target, Transform interactivePoint,bool judgeFlip,bool flip,bool judgePos, Vector3 spriteRotate, Vector3 offset)
    {
        m_EachOther = null;
        m_Test = test;
        m_ID = test.ID;
        m_Jump = null;
        SetData(button, name, target, interactivePoint, judgeFlip, flip, judgePos, spriteRotate, offset);
    }

    public void SetData(JumpController jumpCtrl, Button button, string name, Transform target, Transform interactivePoint, bool judgeFlip, bool flip, bool judgePos, Vector3 spriteRotate, Vector3 offset)
    {
        m_EachOther = null;
        m_Test = null;
        m_Jump = jumpCtrl;
        m_ID = -1;
        SetData(button, name, target, interactivePoint, judgeFlip, flip, judgePos, spriteRotate, offset);
    }


	/// <summary>
	/// Shared setup for every owner type. LateUpdate is called directly so the prompt sits on its
	/// target before its first frame, and m_LastPos is seeded first so that call doesn't see a
	/// false jump. The fade-in scales from 0.8 to 1 and sets alpha from 0 to 0.8 over 0.1 s.
	/// </summary>
	public void SetData(Button button,string name,Transform target,Transform interactivePoint,bool judgeFlip,bool flip,bool judgePos, Vector3 spriteRotate, Vector3 offset)
	{
		sprite.spriteName = name;
		sprite.MakePixelPerfect();
		sprite.transform.rotation = Quaternion.Euler(spriteRotate);
		m_Target = target;
		m_InteractivePoint = interactivePoint;
		m_JudgeFlip = judgeFlip;
		m_Flip = flip;
		m_Button = button;
		m_JudgePos = judgePos;
        m_Offset = offset;

		if (m_Target)
		{
			m_LastPos = m_Target.position;
		}
		LateUpdate();

		m_Scale.from = new Vector3(0.8F,0.8F,1F);
		m_Scale.to = Vector3.one;
		m_Scale.animationCurve = curve_2;
		m_Scale.duration = 0.1F;
		m_Scale.ResetToBeginning();
		m_Scale.PlayForward();

		m_Alpha.from = 0F;
		m_Alpha.to = 0.8F;
		m_Alpha.animationCurve = curve_2;
		m_Alpha.duration = 0.1F;
		m_Alpha.ResetToBeginning();
		m_Alpha.PlayForward();
	}

	void LateUpdate()
	{
		if (m_Target != null)
		{
			if (m_JudgePos)
			{
				// With position judging on, a target moving more than 0.5 units between frames
				// despawns the prompt and releases its button. For example, a move from (0,0) to
				// (0.6,0) despawns it, and a move to (0.4,0) does not.
				if ((m_Target.position - m_LastPos).magnitude > 0.5F)
				{
					PathologicalGames.PoolManager.Pools["Interactive"].Despawn(transform);	
					SetButton(false);
				}
				m_LastPos = m_Target.position;
			}

			if (!Camera.main)
			{
				return;
			}

			// Projects the target through the main camera to screen space, then back into world
			// space through the camera that renders this layer, so the prompt follows the target
			// on screen. Depth is flattened to 0.
			Vector3 pos = Camera.main.WorldToScreenPoint(m_Target.position);
			Vector3 curPos = NGUITools.FindCameraForLayer(gameObject.layer).ScreenToWorldPoint(pos);
			curPos.z = 0F;
			transform.position = curPos;
			transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,0F);
		}
	}

	/// <summary>
	/// Runs only once per spawn. It reverses the fade-in (scale from 1 to 0.8, alpha from 0.8 to 0)
	/// and despawns after 0.1 s. An inactive object can't start coroutines, so in that case nothing
	/// is despawned here.
	/// </summary>
	public void Remove(bool resetEButton)
	{
		if (!m_Remove)
		{
			m_Remove = true;
			
			m_Scale.from = Vector3.one;
			m_Scale.to = new Vector3(0.8F,0.8F,1F);
			m_Scale.animationCurve = curve_3;
			m_Scale.duration = 0.1F;
			m_Scale.ResetToBeginning();
			m_Scale.PlayForward();
			
			m_Alpha.from = 0.8F;
			m_Alpha.to = 0F;
			m_Alpha.animationCurve = curve_3;
			m_Alpha.duration = 0.1F;
			m_Alpha.ResetToBeginning();
			m_Alpha.PlayForward();
			if (gameObject.activeSelf)
			{
				StartCoroutine(DespawnTrans(m_Scale.duration,resetEButton));
			}
		}
	}

	public void RemoveImmediately()
	{
		if (!m_Remove)
		{
			m_Remove = true;
			PathologicalGames.PoolManager.Pools["Interactive"].Despawn(transform);
			SetButton(false);
		}
	}

	/// <summary>
	/// When resetEButton is set, the button is pressed one frame after removal and held for the
	/// fade duration, then released after the despawn.
	/// </summary>
	IEnumerator DespawnTrans(float duration,bool resetEButton)
	{
		yield return new WaitForSeconds(0F);
		if (resetEButton)
		{
			SetButton(true);
		}
		yield return new WaitForSeconds(duration);
		PathologicalGames.PoolManager.Pools["Interactive"].Despawn(transform);
		if (resetEButton)
		{
			SetButton(false);
		}
	}

	void OnClick()
	{
		// A tap counts only once, only before removal, and only while the move controller allows
		// movement.
		if (!m_Remove && !m_Click && IOSMoveController.Get().WhetherMove())
		{
			m_Scale.from = Vector3.one;
			m_Scale.to = new Vector3(1.2F,1.2F,1F);
			m_Scale.animationCurve = curve_1;
			m_Scale.duration = 0.3F;
			m_Scale.ResetToBeginning();
			m_Scale.PlayForward();

			m_Alpha.from = 0.8F;
			m_Alpha.to = 1F;
			m_Alpha.animationCurve = curve_1;
			m_Alpha.duration = 0.3F;
			m_Alpha.ResetToBeginning();
			m_Alpha.PlayForward();

			if (m_InteractivePoint)
			{
				// The move is flagged to slow down when the character is already within 1.5 units
				// horizontally of the point, unless facing is judged and the character faces the
				// wrong way.
				bool needToSlow = Mathf.Abs(m_InteractivePoint.position.x - SceneController.Get().curCharacter.transform.position.x) < 1.5F
					&& !(m_JudgeFlip && SceneController.Get().curCharacter.ani.Skeleton.FlipX != m_Flip);
                if (m_Offset != Vector3.zero)
                {
                    // With a non-zero offset, the target side is picked by where the character
                    // stands. For a character at x=5, a point at x=2 and an offset of (1,0,0),
                    // FlipX becomes true and the target x is 2-1=1. From x=0, FlipX is false and
                    // the target x is 3.
                    if (SceneController.Get().curCharacter.transform.position.x > m_InteractivePoint.position.x)
                    {
                        SceneController.Get().curCharacter.ani.Skeleton.FlipX = true;
                        IOSMoveController.Get().SetTarget(m_InteractivePoint.position - m_Offset,needToSlow, CallBack);
                    }
                    else
                    {
                        SceneController.Get().curCharacter.ani.Skeleton.FlipX = false;
                        IOSMoveController.Get().SetTarget(m_InteractivePoint.position + m_Offset, needToSlow, CallBack);
                    }
                }
                else
                {
                    IOSMoveController.Get().SetTarget(m_InteractivePoint.position,needToSlow, CallBack);
                }
            }
			else
			{
				// With no interaction point, the tap completes at once as a success.
				CallBack(true);
			}
		}
	}

    /// <summary>
    /// Handed to IOSMoveController.SetTarget, or called directly. It always unlocks facing. On
    /// success it marks the prompt clicked and then either sets the facing or presses the button.
    /// It calls DisableHint(true) on the owner and DisableHint(false) on the other hint sources.
    /// </summary>
    void CallBack(bool success)
    {
        SceneController.Get().curCharacter.lockFlip = false;
        if (success)
        {
            m_Click = true;
            if (m_JudgeFlip)
            {
                SceneController.Get().curCharacter.ani.Skeleton.FlipX = m_Flip;
            }
            else
            {
				SetButton(true);
            }

            if (m_EachOther)
            {
                m_EachOther.DisableHint(true);
                if (SceneController.Get().GetCharacterByID(1).jumpCtrl)
                {
                    SceneController.Get().GetCharacterByID(1).jumpCtrl.DisableHint(false);

                }
                if (SceneController.Get().GetCharacterByID(2).jumpCtrl)
                {
                    SceneController.Get().GetCharacterByID(2).jumpCtrl.DisableHint(false);

                }
                Dictionary<int, InteractiveFieldTest> dic = SceneController.Get().GetInteractiveFieldDic();
                foreach (InteractiveFieldTest tmp in dic.Values)
                {
                    tmp.DisableHint(false);
                }
            }
            else if (m_Jump)
            {
                if (m_JudgeFlip)
                {
                    m_Jump.DelayJump(m_Button);
                }
                m_Jump.DisableHint(true);
                if (InteractiveEachOtherField.Get())
                {
                    InteractiveEachOtherField.Get().DisableHint(false);
                }
                Dictionary<int, InteractiveFieldTest> dic = SceneController.Get().GetInteractiveFieldDic();
                foreach (InteractiveFieldTest tmp in dic.Values)
                {
                    tmp.DisableHint(false);
                }
            }
            else 
            {
                if (InteractiveEachOtherField.Get())
                {
                    InteractiveEachOtherField.Get().DisableHint(false);
                }
                if (SceneController.Get().GetCharacterByID(1) && SceneController.Get().GetCharacterByID(1).jumpCtrl)
                {
                    SceneController.Get().GetCharacterByID(1).jumpCtrl.DisableHint(false);

                }
                if (SceneController.Get().GetCharacterByID(2) && SceneController.Get().GetCharacterByID(2).jumpCtrl)
                {
                    SceneController.Get().GetCharacterByID(2).jumpCtrl.DisableHint(false);

                }
                Dictionary<int, InteractiveFieldTest> dic = SceneController.Get().GetInteractiveFieldDic();
                foreach (InteractiveFieldTest tmp in dic.Values)
                {
                    // In the test-field branch, the dictionary also holds the owner itself, so it
                    // is singled out with true while every other entry gets false.
                    if (tmp != m_Test)
                    {
                        tmp.DisableHint(false);
                    }
                    else
                    {
                        tmp.DisableHint(true);
                    }
                }
            }
		}
	}

	/// <summary>
	/// Maps the prompt's button to InputController state. E also publishes this prompt's ID, or -1
	/// on release. Each jump variant stops tap-to-move first, and the left and right jumps also set
	/// a horizontal direction of -1 or 1. Up and Down write y only when pressed and leave it
	/// unchanged on release.
	/// </summary>
	void SetButton(bool pressed)
	{
		switch (m_Button)
		{
		    case Button.C:
			    InputController.Get().Cbutton = pressed;
			break;
		    case Button.E:
			    InputController.Get().Ebutton = pressed;
                SceneController.Get().interactiveID = pressed ? m_ID : -1;
			break;
		    case Button.Jump:
                IOSMoveController.Get().SetMoving(false);
                InputController.Get().jump = pressed;
			break;
		    case Button.JumpLeft:
                IOSMoveController.Get().SetMoving(false);
                InputController.Get().jump = pressed;
			    if (pressed)
			    {
				    InputController.Get().x = -1f;
			    }
			    else
			    {
				    InputController.Get().x = 0;
			    }
			    break;
		    case Button.JumpRight:
                IOSMoveController.Get().SetMoving(false);
                InputController.Get().jump = pressed;
			    if (pressed)
			    {
				    InputController.Get().x = 1f;
			    }
			    else
			    {
				    InputController.Get().x = 0;
			    }
			break;
		    case Button.Up:
			    if (pressed)
			    {
				    InputController.Get().y = 1f;
			    }
			break;
			case Button.Down:
				if (pressed)
				{
					InputController.Get().y = -1f;
				}
			break;
		}
	}
}
