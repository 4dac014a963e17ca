/*
 * Two seconds after Start, moves the bird each frame to p1's position. A Lerp with t = 1 returns
 * the end point.
 */
using UnityEngine;

public class WFTest : MonoBehaviour 
{
	public float speed;
	public GameObject bird;
	public GameObject p1;

	private Vector3 m_V ;
	private bool m_Flag;

	private Vector3 m_OPos;
	public float time;
	private float m_Time;

	void Start ()
	{
		Invoke("Begin",2f);
		m_OPos = bird.transform.position;

	}

	void Begin()
	{
		m_Flag = true;
	}

	void Update ()
	{
		if (!m_Flag)
		{
			return;

		}

		m_Time += Time.deltaTime;
		bird.transform.position = Vector3.Lerp(m_OPos, p1.transform.position, 1f);
	}
}
