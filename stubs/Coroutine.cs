// Stand-in for UnityEngine's YieldInstruction, WaitForSeconds and Coroutine: what a coroutine may yield.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal bool m_Done, m_Waiting;
        internal int m_ResumeFrame;
        internal double m_ResumeTime;
        internal readonly List<Coroutine> m_Waiters = new List<Coroutine>();
    }
}
