// Stand-in for the UpArpu ad SDK: a rewarded video loads after a short delay; shown, it plays start, end, reward, close.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace UpArpuAds.Api
{
    public interface UpArpuRewardedVideoListener
    {
        void onRewardedVideoAdLoaded(string unitId);
        void onRewardedVideoAdLoadFail(string unitId, string code, string message);
        void onRewardedVideoAdPlayStart(string unitId);
        void onRewardedVideoAdPlayEnd(string unitId);
        void onRewardedVideoAdPlayFail(string unitId, string code, string message);
        void onRewardedVideoAdPlayClosed(string unitId, bool isReward);
        void onRewardedVideoAdPlayClicked(string unitId);
        void onReward(string unitId);
    }
    public interface UpArpuInterstitialAdListener { }

    public class UpArpuRect
    {
        public int x, y, width, height;
        public UpArpuRect(int x, int y, int width, int height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class UpArpuSDKAPI
    {
        internal static bool s_initialized;
        public static void setChannel(string channel) { Debug.Log("[UpArpu] channel " + channel); }
        public static void initCustomMap(Dictionary<string, string> map) { }
        public static void setLogDebug(bool on) { }
        public static void initSDK(string appId, string appKey, UpArpuSDKInitListener listener)
        {
            s_initialized = true;
            Engine.AddTimer(0.1f, () => listener?.initSuccess());
        }
    }

    /// <summary>Loading takes LoadSeconds; a shown video plays for PlaySeconds before its reward and close.</summary>
    public class UpArpuRewardedVideo
    {
        public static readonly UpArpuRewardedVideo Instance = new UpArpuRewardedVideo();
        internal static float LoadSeconds = 1.5f, PlaySeconds = 3f;
        readonly HashSet<string> m_ready = new HashSet<string>(), m_loading = new HashSet<string>();
        UpArpuRewardedVideoListener m_listener;
        public void setListener(UpArpuRewardedVideoListener listener) { m_listener = listener; }
        public void addsetting(string unitId, Dictionary<string, object> settings) { }
        public bool hasAdReady(string unitId) { return m_ready.Contains(unitId); }
        public void loadVideoAd(string unitId, Dictionary<string, string> pairs)
        {
            if (m_ready.Contains(unitId) || !m_loading.Add(unitId)) return;
            Engine.AddTimer(LoadSeconds, () =>
            {
                m_loading.Remove(unitId);
                if (!UpArpuSDKAPI.s_initialized) { m_listener?.onRewardedVideoAdLoadFail(unitId, "1", "sdk not initialized"); return; }
                m_ready.Add(unitId);
                m_listener?.onRewardedVideoAdLoaded(unitId);
            });
        }
        public void showAd(string unitId)
        {
            var listener = m_listener;
            if (!m_ready.Remove(unitId)) { listener?.onRewardedVideoAdPlayFail(unitId, "2", "no ad ready"); return; }
            Debug.Log("[UpArpu] playing video " + unitId);
            listener?.onRewardedVideoAdPlayStart(unitId);
            Engine.AddTimer(PlaySeconds, () =>
            {
                listener?.onRewardedVideoAdPlayEnd(unitId);
                listener?.onReward(unitId);
                listener?.onRewardedVideoAdPlayClosed(unitId, true);
            });
        }
        internal void Reset() { m_ready.Clear(); m_loading.Clear(); m_listener = null; UpArpuSDKAPI.s_initialized = false; }
    }
}

namespace UpArpuAds.ThirdParty.MiniJSON
{
    public static class Json
    {
        /// <summary>JSON text of dictionaries, lists, strings, numbers, booleans and null.</summary>
        public static string Serialize(object obj)
        {
            var sb = new StringBuilder();
            Write(obj, sb);
            return sb.ToString();
        }
        static void Write(object o, StringBuilder sb)
        {
            switch (o)
            {
                case null: sb.Append("null"); break;
                case string s:
                    sb.Append('"');
                    foreach (var c in s)
                    {
                        if (c == '"' || c == '\\') sb.Append('\\').Append(c);
                        else if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                    }
                    sb.Append('"'); break;
                case bool b: sb.Append(b ? "true" : "false"); break;
                case IDictionary d:
                    sb.Append('{');
                    bool first = true;
                    foreach (DictionaryEntry e in d) { if (!first) sb.Append(','); first = false; Write(e.Key.ToString(), sb); sb.Append(':'); Write(e.Value, sb); }
                    sb.Append('}'); break;
                case IEnumerable list:
                    sb.Append('[');
                    bool f = true;
                    foreach (var x in list) { if (!f) sb.Append(','); f = false; Write(x, sb); }
                    sb.Append(']'); break;
                case IFormattable n: sb.Append(n.ToString(null, CultureInfo.InvariantCulture)); break;
                default: Write(o.ToString(), sb); break;
            }
        }
    }
}
