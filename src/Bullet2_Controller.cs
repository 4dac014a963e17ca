/*
 * Moves a bullet in a straight line toward a bone on skeleton animation 5. When the bullet's y
 * reaches the target's y, it hides itself, reports Injured with its size flag to that object's
 * Collector_Controller2, and returns to its Awake position for reuse.
 */
using UnityEngine;
using Spine;

/// <summary>
/// Bullet_2
/// </summary>
public class Bullet2_Controller : MonoBehaviour {
	/// <summary>
	/// 目标点(鲸鱼嘴巴)
	/// </summary>
	private Vector3 m_Target;
	/// <summary>
	/// 运动方向
	/// </summary>
	private Vector3 m_Velocity;
	/// <summary>
	/// 速度
	/// </summary>
	public float speed;
	/// <summary>
	/// 是否大子弹
	/// </summary>
	public bool big;
	/// <summary>
	/// 子弹初始坐标
	/// </summary>
	private Vector3 m_InitPos;

	public bool startUp;

	void Awake ()
	{
		m_InitPos = transform.position;
	}

	public void Init ()
	{
		var whale = SceneController.Get ().GetSkeletonAnimationByID (5);
		Bone bone = whale.Skeleton.FindBone ("bone6");
		// The target is the skeleton object's position plus the bone's world coordinates, with z
		// fixed at -0.11.
		m_Target = whale.transform.position + new Vector3 (bone.WorldX, bone.WorldY, -0.11f);
		//生成子弹初始化移动速度和方向(鲸鱼)
		m_Velocity = (m_Target - transform.position).normalized * speed;
		startUp = true;
	}

	void Update ()
	{
		if (startUp)
		{
			transform.position += m_Velocity * Time.deltaTime;
			// Only height is compared, so the flight ends once y reaches the target's y.
			if (transform.position.y >= m_Target.y)
			{
				gameObject.SetActive (false);
				SceneController.Get ().GetSkeletonAnimationByID (5).GetComponent<Collector_Controller2> ().Injured (big);
				transform.position = m_InitPos;
				startUp = false;
			}
		}
	}
}
