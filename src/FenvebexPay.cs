/*
 * Gates progress behind a one-time payment. On Android, when PlatformAsync.CheckChinaChannel() is
 * true, payObstacle stays active until PlayerPrefs "hasPay" is 1; elsewhere it is hidden. Entry of
 * a collider named "Collider" opens a confirm dialog whose confirm button calls native
 * "fenvebexPay". The reply comes back through "OnPayResult", which is registered only while this
 * is enabled, and code 0 saves the flag and hides the obstacle.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class FenvebexPay : MonoBehaviour
{
	public Transform payObstacle;

	public CommonDialog dialog;

	private static System.Action dh;

	private void Start()
	{
		if (Application.platform == RuntimePlatform.Android && PlatformAsync.CheckChinaChannel())
		{
			// GetInt yields 0 for a missing key, so the obstacle shows until a payment is
			// recorded.
			int @int = PlayerPrefs.GetInt("hasPay");
			if ((bool)payObstacle)
			{
				payObstacle.gameObject.SetActive(@int != 1);
			}
		}
		else if ((bool)payObstacle)
		{
			payObstacle.gameObject.SetActive(false);
		}
	}

	private void OnEnable()
	{
		PlatformAsync.RegisterNativeCallback("OnPayResult", OnPayResult);
	}

	private void OnDisable()
	{
		PlatformAsync.UnregisterNativeCallback("OnPayResult");
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.name.Equals("Collider"))
		{
			dialog.init("请付费解锁剩余关卡", delegate
			{
				PlatformAsync.CallNative("fenvebexPay", string.Empty);
			}, delegate
			{
				dialog.Close();
			}, "确定", "取消");
			dialog.Open();
		}
	}

	private void OnPayResult(string param)
	{
		if (JsonConvert.DeserializeObject<JObject>(param).Value<int>("code") == 0)
		{
			PlayerPrefs.SetInt("hasPay", 1);
			if ((bool)payObstacle)
			{
				payObstacle.gameObject.SetActive(false);
			}
		}
	}
}
