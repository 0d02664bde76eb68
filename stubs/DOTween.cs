// Stand-in for the DOTween tweening library (DG.Tweening): tweens are registered while alive, and
// Kill/KillAll end them.
using System.Collections.Generic;

namespace DG.Tweening
{
    public class Tween
    {
        internal static readonly List<Tween> alive = new List<Tween>();
        internal bool killed;

        internal Tween() { alive.Add(this); }

        internal void End()
        {
            killed = true;
            alive.Remove(this);
        }
    }

    public sealed class Sequence : Tween { }

    public static class TweenExtensions
    {
        /// <summary>
        /// The complete argument is ignored here; DOTween, given true, first sends the tween to its
        /// end state before killing it.
        /// </summary>
        public static void Kill(this Tween t, bool complete = false) { if (t != null) t.End(); }

        public static bool IsActive(this Tween t) { return t != null && !t.killed; }
    }

    public static class DOTween
    {
        public static Sequence Sequence() { return new Sequence(); }

        public static int KillAll(bool complete = false)
        {
            int count = Tween.alive.Count;
            foreach (Tween t in Tween.alive.ToArray()) t.End();
            return count;
        }
    }
}
