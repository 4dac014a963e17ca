/*
 * Calls Android Java code through the current Unity activity and receives its replies. CallNative
 * invokes an activity method by name with one string argument and returns its string result.
 * Native code replies as JSON to CallCSharp, which passes the reply to a handler registered by
 * name in a static table shared by all instances.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// android native call method
/// </summary>
public class PlatformAsync : MonoBehaviour
{
    private const string JAVA_CLASS_NAME = "com.unity3d.player.UnityPlayer";

	/// <summary>
	/// Calls the native.
	/// </summary>
	public static string CallNative(string funcName, string args)
	{
		// Any exception from the JNI lookup or the call is only logged, so the caller gets an
		// empty string, the same as a native method that returned empty.
		try
		{
			AndroidJavaClass jcls = new AndroidJavaClass(JAVA_CLASS_NAME);
			AndroidJavaObject jobj = jcls.GetStatic<AndroidJavaObject>("currentActivity");
            
			return jobj.Call<string>(funcName, args);
		}
		catch (Exception ex)
		{
			Debug.Log("CallNative error:" + ex.Message);
		}

		return string.Empty;
	}

	private static readonly Dictionary<string, Action<string>> NativeCallbacks = new Dictionary<string, Action<string>>();

	/// <summary>
	/// Expects a JSON object with string entries "method" and "data"; the data string goes to the
	/// handler registered under that method, and a reply for an unregistered method is dropped.
	/// </summary>
	public void CallCSharp(string param)
	{
		Debug.Log("CallCSharp" + param);
		Dictionary<string, string> data = JsonConvert.DeserializeObject<Dictionary<string, string>>(param);

		string method = data["method"];
		string d = data["data"];
	    if (NativeCallbacks.ContainsKey(method))
	    {
	        NativeCallbacks[method].Invoke(d);
	    }
	}

    /// <summary>
    /// The first registration wins: a second callback under the same name is ignored until
    /// UnregisterNativeCallback removes the first.
    /// </summary>
    public static void RegisterNativeCallback(string method, Action<string> callback)
    {
        if (!NativeCallbacks.ContainsKey(method))
        {
            NativeCallbacks.Add(method, callback);
        }
    }

    public static void UnregisterNativeCallback(string method)
    {
        if (NativeCallbacks.ContainsKey(method))
        {
            NativeCallbacks.Remove(method);
        }
    }

    public static string GetChannel()
    {
        return CallNative("getChannel", string.Empty);
    }

    public static bool CheckChinaChannel()
    {
        var channel = GetChannel();
        // A failed native call yields an empty string, which is not "google", so this also returns
        // true then.
        return channel != "google";
    }
}
