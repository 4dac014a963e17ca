/*
 * Redraws a chain of sprites along a cubic Bézier curve from m_startPoint to m_endPoint every
 * frame. It reuses the children of content and instantiates the prefab only when there are too
 * few. Control points come from the optional transforms, or are derived from the endpoint
 * positions and the end point's z rotation. Children beyond this frame's sample count are
 * deactivated.
 */
using UnityEngine;

public class DrawBezierTube : MonoBehaviour
{
	public Transform m_startPoint;

	public Transform m_endPoint;

	public Transform content;

	public GameObject elementPrefab;

	public Transform firstControlPoint;

	public Transform secondControlPoint;

	private Vector3 endPos;

	private float recoverSpeed;

	private void Awake()
	{
		endPos = base.transform.Find("End").localPosition;
	}

	private void Update()
	{
		CreateBezier();
	}

	private void Start()
	{
		CreateBezier();
	}

	private GameObject GetChild(float t, int i)
	{
		Vector3 point = Vector3.zero;
		point = BezierUtil.BezierCurve(m_startPoint.position, GetFirstControlPoint(), GetSecondControlPoint(), m_endPoint.position, t);
		// Reuses the i-th child of content when there is one; otherwise it instantiates the
		// prefab, and CreateBezier parents it.
		if (i < content.childCount)
		{
			GameObject child = content.GetChild(i).gameObject;
			child.SetActive(value: true);
			child.transform.position = point;
			child.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			return content.GetChild(i).gameObject;
		}
		GameObject prefab = elementPrefab;
		return Object.Instantiate(prefab, point, Quaternion.identity);
	}

	private void CreateBezier()
	{
		int index = 0;
		// Steps of 0.05 below 1 give about 20 samples; accumulated float error decides whether a
		// sample very near 1 is included.
		for (float t = 0f; t < 1f; t += 0.05f)
		{
			GameObject child = GetChild(t, index);
			index++;
			child.transform.parent = content;
			float angle = BezierUtil.GetAngle(m_startPoint.position, GetFirstControlPoint(), GetSecondControlPoint(), m_endPoint.position, t, child.transform);
			// The angle is mirrored when the curve runs right to left.
			Quaternion rotation = Quaternion.Euler(0f, 0f, (m_startPoint.position.x > m_endPoint.position.x) ? (90f - angle) : (angle + 90f));
			child.transform.rotation = rotation;
			// Orders start at 22 and rise along the curve, so later segments draw over earlier
			// ones.
			child.transform.GetComponent<SpriteRenderer>().sortingOrder = 21 + index;
		}
		for (int i = index; i < content.childCount; i++)
		{
			content.GetChild(i).gameObject.SetActive(value: false);
		}
	}

	private Vector3 GetSecondControlPoint()
	{
		if (secondControlPoint)
		{
			return secondControlPoint.position;
		}
		// The derived control point sits |Δy| from the end, tilted by the end's z rotation (3.14
		// stands in for pi). With rotation 0, it lies directly above the end.
		float z = m_endPoint.rotation.eulerAngles.z;
		float height = Mathf.Abs(m_endPoint.position.y - m_startPoint.position.y);
		float x = m_endPoint.position.x - height * Mathf.Sin(z * 3.14f / 180f);
		float y = m_endPoint.position.y + Mathf.Abs(height * Mathf.Cos(z * 3.14f / 180f));
		return new Vector3(x, y, m_startPoint.position.z);
	}

	private Vector3 GetFirstControlPoint()
	{
		if (firstControlPoint)
		{
			return firstControlPoint.position;
		}
		// One third of the horizontal gap from the start, toward the end.
		float offsetX = (m_endPoint.position.x - m_startPoint.position.x) / 3f;
		return m_startPoint.position + new Vector3(offsetX, 0f, 0f);
	}
}
