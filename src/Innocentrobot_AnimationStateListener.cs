/*
 * Moves a robot along a sine-shaped path between leftX and rightX, alternating upward and downward
 * half-waves of random length and height. Update advances m_TempLength by speed each frame, and
 * once it passes the current wavelength ResetWave rolls a new half-wave; direction is reversed
 * only at that moment, if the target has crossed a border. The transform is eased toward the
 * computed target rather than set directly, and interact animations return to looping walk.
 */
using System;
using UnityEngine;
using Spine;
using AnimationState = Spine.AnimationState;

public sealed class Innocentrobot_AnimationStateListener : AnimationStateListener
{
    public bool chat;
    public float leftX;
    public float rightX;
    public float speed;
    public float minWavelength;
    public float maxWavelength;
    public float maxUpAmplitude;
    public float maxDownAmplitude;
    //正弦波的中心高度
    public float center;
    //向右跑
    bool flip;

    //是否是奇数个波
    bool odd;

    //当前波长
    float m_CurWavelength;

    //振幅
    float m_Amplitude;

    //这段波长走了多少了
    float m_TempLength;

    //正弦波方程y=Asin((x/T)(PI))+h

    //动画
    SkeletonAnimation m_Ani;

    //目标
    Vector3 m_Target;

    //速度
    Vector3 m_Velocity;

    private void Awake()
    {
        chat = false;
        flip = true;
        odd = true;
        m_TempLength = 0;
        m_Ani = GetComponent<SkeletonAnimation>();
        // Because ResetWave toggles odd first, starting with odd true makes the first half-wave a
        // downward dip.
        ResetWave();
        // The target starts at the current position, so the path's x continues from wherever the
        // robot was placed.
        m_Target = transform.position;
    }

    private void Update()
    {
        if (!chat)
        {
            m_TempLength += speed * Time.deltaTime;
            if (m_TempLength > m_CurWavelength)
            {
                // The leftover distance carries into the next wave. For example, a wavelength of 4
                // and a run of 4.3 start the next wave at 0.3.
                m_TempLength -= m_CurWavelength;
                ResetWave();
                // Borders are checked only at wave ends, so the target can pass a border by up to
                // one wavelength before it turns.
                if (m_Target.x > rightX)
                {
                    flip = false;
                    m_Ani.Skeleton.FlipX = true;
                }
                else if (m_Target.x < leftX)
                {
                    flip = true;
                    m_Ani.Skeleton.FlipX = false;
                }
            }

            var x = m_Target.x + (flip ? speed : -speed) * Time.deltaTime;
            // Over one wave the sine argument runs from 0 to π, tracing half an arch that is 0 at
            // both ends and reaches m_Amplitude at the middle. For example, wavelength 4 and
            // m_TempLength 2 give sin(π/2), which is 1. Consecutive waves meet at center, so the
            // path stays continuous.
            var tempY = m_Amplitude * Mathf.Sin(m_TempLength / m_CurWavelength * Mathf.PI); 
            var y = center + (odd ? tempY : -tempY);
            m_Target = new Vector3(x, y, m_Target.z);
            m_Ani.Skeleton.FlipX = !flip;
            // With a smooth time of 1 second the robot trails the target and softens the corners
            // between waves. m_Velocity holds SmoothDamp's state from frame to frame.
            transform.position = Vector3.SmoothDamp(transform.position, m_Target, ref m_Velocity, 1f);
        }
    }

    private void ResetWave()
    {
        odd = !odd;
        m_CurWavelength = UnityEngine.Random.Range(minWavelength, maxWavelength);
        // Odd waves rise above center up to maxUpAmplitude; even waves dip below it up to
        // maxDownAmplitude.
        m_Amplitude = UnityEngine.Random.Range(0, odd ? maxUpAmplitude : maxDownAmplitude);
    }

    protected override void HandleComplete(AnimationState state, int trackIndex, int loopCount)
    {
        base.HandleComplete(state, trackIndex, loopCount);
        switch (state.GetCurrent(trackIndex).Animation.Name)
        {
            case "innocent_interact":
            case "innocent_interact2":
            case "innocent_interact3":
                ChangeToState("innocent_walk", trackIndex, true);
                break;
        }
    }

    protected override void HandleStart(AnimationState state, int trackIndex)
    {
        base.HandleStart(state, trackIndex);
        switch (state.GetCurrent(trackIndex).Animation.Name)
        {
            case "innocent_interact":
            case "innocent_interact2":
            case "innocent_interact3":
                AudioController.Play("innocentrobot_talk", transform.position);
                break;
        }
    }
}
