// Stand-in for the phone's Java side (AndroidJavaObject/AndroidJavaClass): calls are recorded; the store answers unpaid
// and video ads answer that none is available, through the UnitySendMessage-style callbacks the game handles.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>Every constructor and call, as "Class(args)" / "Class.method(args)".</summary>
        public static readonly List<string> Calls = new List<string>();
        /// <summary>Set by a test's own code only: the next purchases answer paid. Nothing else sets it.</summary>
        public static bool TestStorePaid;
        /// <summary>Object name the Java helpers call back when none was passed to them.</summary>
        public const string DefaultCallbackObject = "DataMgr";

        struct Callback { public string Object, Method, Arg; public int Frame; }
        static readonly List<Callback> s_Callbacks = new List<Callback>();
        static int s_Orders;

        readonly string m_Class;
        readonly object[] m_Args;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_Class = className;
            m_Args = args ?? new object[0];
            Record(className, null, m_Args);
        }

        public void Call(string methodName, params object[] args) { Invoke(methodName, args); }
        public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(Invoke(methodName, args)); }

        static T Answer<T>(object value) { return value is T ? (T)value : default(T); }

        object Invoke(string method, object[] args)
        {
            args = args ?? new object[0];
            Record(m_Class, method, args);
            switch (method)
            {
                case "purchase":
                    // the billing helper was made with (publicKey, callbackObject[, itemId]); it answers the purchase
                    string target = m_Args.Length > 1 && m_Args[1] is string ? (string)m_Args[1] : DefaultCallbackObject;
                    string pid = args.Length > 0 ? Convert.ToString(args[0]) : "";
                    string payload = args.Length > 2 ? Convert.ToString(args[2]) : "";
                    Queue(target, "BuyItemInfo_CallBack", PurchaseAnswer(pid, payload));
                    return null;
                case "isReady":
                    return false;
                case "show":
                    Queue(DefaultCallbackObject, "onAdUnavailable_CallBack", "No video ad available");
                    return null;
                case "getUUID":
                    return Engine.DeviceId;
                case "exit":
                    Application.Quit();
                    return null;
            }
            return null;
        }

        static string PurchaseAnswer(string pid, string payload)
        {
            if (!TestStorePaid)
                return "{\"ret\":\"false\",\"desc\":\"\",\"sign\":\"\",\"msg\":\"User canceled\"}";
            string desc = "{\"orderId\":\"TEST." + (++s_Orders) + "\",\"productId\":\"" + Esc(pid) + "\",\"purchaseState\":0,\"developerPayload\":\"" + Esc(payload) + "\"}";
            return "{\"ret\":\"true\",\"desc\":\"" + Esc(desc) + "\",\"sign\":\"TEST\",\"msg\":\"\"}";
        }
        static string Esc(string s) { return s.Replace("\\", "\\\\").Replace("\"", "\\\""); }

        static void Record(string cls, string method, object[] args)
        {
            StringBuilder b = new StringBuilder(cls);
            if (method != null) b.Append('.').Append(method);
            b.Append('(');
            if (args != null) for (int i = 0; i < args.Length; i++) b.Append(i > 0 ? "," : "").Append(args[i]);
            Calls.Add(b.Append(')').ToString());
        }

        /// <summary>UnitySendMessage: the Java side calls a method of a named object on a later frame.</summary>
        static void Queue(string obj, string method, string arg)
        {
            s_Callbacks.Add(new Callback { Object = obj, Method = method, Arg = arg, Frame = Time.s_FrameCount });
        }
        internal static void DeliverCallbacks()
        {
            foreach (Callback c in s_Callbacks.ToArray())
            {
                if (c.Frame >= Time.s_FrameCount) continue;
                s_Callbacks.Remove(c);
                GameObject go = GameObject.Find(c.Object);
                if (go != null) go.SendMessage(c.Method, c.Arg);
                else Debug.LogError("UnitySendMessage: object " + c.Object + " not found");
            }
        }
        internal static void Reset() { Calls.Clear(); s_Callbacks.Clear(); TestStorePaid = false; s_Orders = 0; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
