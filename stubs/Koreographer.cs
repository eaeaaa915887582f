// Stand-in for Koreographer (SonicBloom.Koreo), the music-event library: a track of events (one-off or span, with an
// optional two-value curve) played at 44100 samples a second, calling the callbacks registered for their event IDs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SonicBloom.Koreo
{
    public delegate void KoreographyEventCallback(KoreographyEvent koreoEvent);
    public delegate void KoreographyEventCallbackWithTime(KoreographyEvent koreoEvent, int sampleTime, int sampleDelta, DeltaSlice deltaSlice);

    public struct DeltaSlice
    {
        public float deltaOffset;
        public float deltaLength;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class EventIDAttribute : Attribute { }

    public class KoreographyEvent
    {
        bool m_HasCurve;
        float m_StartValue, m_EndValue;

        // host-settable.
        public string EventID { get; set; }
        public int StartSample { get; set; }
        public int EndSample { get; set; }

        // host: a curve payload, linear from startValue at StartSample to endValue at EndSample.
        public void SetCurve(float startValue, float endValue) { m_HasCurve = true; m_StartValue = startValue; m_EndValue = endValue; }
        public bool HasCurvePayload() => m_HasCurve;

        public float GetValueOfCurveAtTime(int sampleTime)
        {
            if (!m_HasCurve) return 0f;
            if (EndSample <= StartSample) return sampleTime < StartSample ? m_StartValue : m_EndValue;
            float t = Mathf.Clamp01((sampleTime - StartSample) / (float)(EndSample - StartSample));
            return m_StartValue + (m_EndValue - m_StartValue) * t;
        }
    }

    public class Koreographer : MonoBehaviour
    {
        /// <summary>
        /// This rate is fixed here; real Koreographer takes the sample rate from the audio being
        /// played.
        /// </summary>
        public const int SampleRate = 44100;
        public static Koreographer Instance { get; private set; }

        // host: the events of the playing track.
        public List<KoreographyEvent> track = new List<KoreographyEvent>();

        int m_Position;
        List<(string id, Delegate callback)> m_Callbacks = new List<(string, Delegate)>();

        void Awake() => Instance = this;
        void OnDestroy() { if (Instance == this) Instance = null; }

        public void RegisterForEvents(string eventID, KoreographyEventCallback callback) => m_Callbacks.Add((eventID, callback));
        public void RegisterForEventsWithTime(string eventID, KoreographyEventCallbackWithTime callback) => m_Callbacks.Add((eventID, callback));
        public void UnregisterForAllEvents(object obj) => m_Callbacks.RemoveAll(c => ReferenceEquals(c.callback.Target, obj));

        void Update()
        {
            // The position moves on by Time.deltaTime each frame, which is a fixed 0.02 s, so 882
            // samples. Real Koreographer reads the position from a playing audio source instead.
            int prev = m_Position, cur = prev + (int)Math.Round(Time.deltaTime * SampleRate);
            m_Position = cur;
            foreach (var evt in track.ToArray())
            {
                bool oneOff = evt.EndSample == evt.StartSample;
                bool reached = prev < evt.StartSample && evt.StartSample <= cur;
                bool inside = !oneOff && evt.StartSample <= cur && evt.EndSample > prev;
                if (!reached && !inside) continue;
                int sampleTime = oneOff ? cur : Math.Clamp(cur, evt.StartSample, evt.EndSample);
                foreach (var (id, callback) in m_Callbacks.ToArray())
                {
                    if (id != evt.EventID) continue;
                    if (callback is KoreographyEventCallback plain) { if (reached) plain(evt); }
                    else if (oneOff || inside)
                        ((KoreographyEventCallbackWithTime)callback)(evt, sampleTime, cur - prev, new DeltaSlice { deltaOffset = 0f, deltaLength = 1f });
                }
            }
        }
    }
}
