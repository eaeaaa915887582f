// Stand-in for UnityEngine's AndroidJavaObject/AndroidJavaClass and the Java side behind them: the ad bridge
// (rewarded video completes and calls back by name), the player activity, and billing that always answers unpaid.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        static readonly Dictionary<string, Dictionary<string, object>> s_Statics = new Dictionary<string, Dictionary<string, object>>();
        internal readonly string m_ClassName;

        internal AndroidJavaObject(string className) { m_ClassName = className; }

        internal static void ClearStatics() => s_Statics.Clear();

        Dictionary<string, object> Statics()
        {
            if (!s_Statics.TryGetValue(m_ClassName, out var statics)) s_Statics[m_ClassName] = statics = new Dictionary<string, object>();
            return statics;
        }

        public void Dispose() { }

        public void SetStatic<FieldType>(string fieldName, FieldType val) => Statics()[fieldName] = val;

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            var statics = Statics();
            if (m_ClassName == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && !statics.ContainsKey(fieldName))
                statics[fieldName] = new AndroidJavaObject("android.app.Activity");
            return statics.TryGetValue(fieldName, out var v) ? (FieldType)v : default;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            var statics = Statics();
            switch (m_ClassName + "." + methodName)
            {
                case "org.roid.sharp.ILBridge.setVideoCompleteCallback":
                    statics["callbackObject"] = args[0]; statics["callbackMethod"] = args[1]; statics["callbackArg"] = args[2];
                    break;
                case "org.roid.sharp.ILBridge.mediaLoadVideo":
                    Debug.Log("[ILBridge] rewarded video played to the end");
                    if (!statics.TryGetValue("callbackObject", out var target)) { Debug.Log("[ILBridge] no completion callback set"); break; }
                    var go = GameObject.Find((string)target);
                    if (go == null) Debug.LogError("[ILBridge] UnitySendMessage: no GameObject named " + target);
                    else go.SendMessage((string)statics["callbackMethod"], statics["callbackArg"]);
                    break;
                case "org.roid.sharp.ILBridge.mediaLoadBanner":
                    Debug.Log("[ILBridge] banner requested");
                    break;
                case "org.roid.sharp.ILBridge.exit":
                    Debug.Log("[ILBridge] exit");
                    Engine.RequestQuit();
                    break;
                case "org.roid.purchase.PurchaseHelper.addPurchase":
                    Debug.Log("[PurchaseHelper] no unfinished purchase");
                    break;
                case "org.roid.mio.billing.MioBillingManager.payNew":
                    Debug.Log("[MioBilling] payment for " + (args.Length > 0 ? args[0] : null) + " was not made");
                    break;
                default:
                    Debug.Log("[" + m_ClassName + "] " + methodName + "(" + string.Join(", ", args) + ")");
                    break;
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
