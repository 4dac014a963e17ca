/*
 * Spawns prefabs by resource ID without blocking. GameController maps the ID to a Resources path,
 * a coroutine loads it asynchronously, and the result is instantiated and configured before the
 * optional callback runs. A single instance is reachable through Get() between Awake and
 * OnDestroy.
 */
using System.Collections;
using UnityEngine;

public class LoadAsynObject : MonoBehaviour
{
	public delegate void OnCallbackWhenFinish();

	public OnCallbackWhenFinish callbackWhenFinish;

	private static LoadAsynObject m_Instance;

	public static LoadAsynObject Get()
	{
		return m_Instance;
	}

	private void Awake()
	{
		m_Instance = this;
	}

	private void OnDestroy()
	{
		m_Instance = null;
	}

	public void LoadObject(int resourceID, Vector3 pos, bool flip, bool active = true)
	{
		LoadObject(resourceID, pos, flip, active, null, null);
	}

	public void LoadObject(int resourceID, Vector3 pos, bool flip, bool active, string parent, string rename, OnCallbackWhenFinish callBack = null)
	{
		string objectFromResourceDic = GameController.Get().GetObjectFromResourceDic(resourceID);
		// IDs with no mapped name are ignored, and no callback fires for them.
		if (!string.IsNullOrEmpty(objectFromResourceDic))
		{
			StartCoroutine(LoadAsync(objectFromResourceDic, pos, flip, active, parent, rename, callBack));
		}
	}

	private IEnumerator LoadAsync(string resourceName, Vector3 pos, bool flip, bool active, string parent, string rename, OnCallbackWhenFinish callBack = null)
	{
		ResourceRequest request = Resources.LoadAsync(resourceName);
		while (!request.isDone)
		{
			yield return null;
		}
		GameObject loaded = Object.Instantiate(request.asset as GameObject);
		if (string.IsNullOrEmpty(parent))
		{
			// Without a parent name, the object goes under the scene object named "Instances".
			loaded.transform.parent = GameObject.Find("Instances").transform;
		}
		else
		{
			loaded.transform.parent = GameObject.Find(parent).transform;
		}
		if (!string.IsNullOrEmpty(rename))
		{
			loaded.name = rename;
		}
		loaded.transform.position = pos;
		if (loaded.GetComponent<SkeletonAnimation>() != null)
		{
			// Only Spine objects get the flip; others just take position and active state.
			loaded.GetComponent<SkeletonAnimation>().skeleton.FlipX = flip;
		}
		loaded.SetActive(active);
		if (callBack != null)
		{
			callBack();
		}
	}
}
