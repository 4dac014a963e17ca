/*
 * Offers a static handle, set in Awake, through which other code can check or set the
 * fall-finished flag, play Animation clips by name and run the bird-fly-away step.
 */
using UnityEngine;
using Spine.Unity;

public class AniFallToRuins : MonoBehaviour
{
    /// <summary>
    /// Holds the component that ran Awake most recently.
    /// </summary>
    private static AniFallToRuins m_Instance;

    private Animation m_Ani;

    // DAN渠掉落完成
    private bool m_HasFallToRuns;
    
    public static AniFallToRuins Get()
    {
        return m_Instance;
    }

    void Awake()
    {
        m_Instance = this;
        m_Ani = GetComponent<Animation>();
    }

    // DAN渠掉落完成
    public bool CheckComplete()
    {
        // Stays false until SetComplete is called; nothing in this class clears it again.
        return m_HasFallToRuns;
    }

    public void SetComplete()
    {
        m_HasFallToRuns = true;
    }
    
    public void BirdFlyAway()
    {
        // The bird is destroyed only if it is found. ABI then moves 11.2513 to the right, and
        // Jamie is reparented under Instances with its special state cleared.
        SkeletonAnimation sa = SceneController.Get().GetSkeletonAnimationByID(T_Scene5.globalID_Bird2);
        if (sa)
        {
            Destroy(sa.gameObject);
        }
        Character cha = SceneController.Get().GetCharacterByID(ID.globalID_ABI10);
        cha.transform.position += new Vector3(11.2513f, 0, 0);
        Transform tf = SceneController.Get().GetSkeletonAnimationByID(ID.globalID_Jamie10).transform;
        tf.SetParent(GameObject.Find("Instances").transform);
        tf.GetComponent<Jamie_Character10>().specialState = false;
    }

    public void PlayAnimation(string aniName)
    {
        // Uses the Animation component cached in Awake.
        m_Ani.Play(aniName);
    }
}
