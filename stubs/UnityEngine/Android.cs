// Stand-in for Unity's Android bridge (AndroidJavaClass/AndroidJavaObject). Off Android they throw, as Unity does.
// On Android (a test sets the platform) the device answers a native call with what Engine.nativeAnswers holds for that
// method, else an empty answer; every call is recorded in Engine.nativeCalls. The store behind a payment call is not
// rebuilt: it answers nothing, i.e. unpaid.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            Check();
            m_ClassName = className;
        }

        internal static void Check()
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                throw new Exception("JNI: Unable to find the Java runtime; AndroidJavaObject works on Android only");
            }
        }

        public void Call(string methodName, params object[] args) { Engine.NativeCall(m_ClassName, methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return Answer<T>(Engine.NativeCall(m_ClassName, methodName, args)); }
        public T GetStatic<T>(string fieldName) { return Answer<T>(Engine.NativeCall(m_ClassName, fieldName, new object[0])); }
        public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(Engine.NativeCall(m_ClassName, methodName, args)); }
        public void CallStatic(string methodName, params object[] args) { Engine.NativeCall(m_ClassName, methodName, args); }

        T Answer<T>(object answer)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(m_ClassName);
            if (answer is T) return (T)answer;
            if (typeof(T) == typeof(string)) return (T)(object)(answer == null ? string.Empty : answer.ToString());
            return default(T);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

}
