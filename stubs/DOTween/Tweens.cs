// Stands for the DOTween tweening library (namespace DG.Tweening): the tween types. A Tween has a
// timeline of Duration seconds per loop; a Tweener moves one value along it, a Sequence drives the
// tweens nested in it. Top-level tweens are ticked by DOTween; nested ones are moved by their
// parent to the parent's time less their slot start, with callbacks fired as boundaries are crossed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        /// <summary>Where a nested tween stands in its parent: before it, inside it, or past it.</summary>
        internal enum NestedState
        {
            AtStart,
            Running,
            AtEnd
        }

        internal bool killed;
        internal bool playing = true;
        internal bool backwards;
        internal bool autoKill = true;
        internal bool started;
        internal float delay;
        internal float delayElapsed;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal TweenCallback onStart;
        internal TweenCallback onComplete;
        internal TweenCallback onRewind;
        internal Sequence parent;
        internal NestedState state = NestedState.AtStart;

        // Position: the loop being played and the time inside it.
        internal int loopIndex;
        internal float loopTime;

        // Pause, PlayBackwards and Kill bump controlVersion; a tick stops moving once it differs
        // from the value it had when the tick began.
        internal int controlVersion;
        int runVersion;

        internal Tween()
        {
            DOTween.Register(this);
        }

        /// <summary>Length of one loop, in seconds.</summary>
        internal abstract float Duration { get; }

        /// <summary>Number of loops, -1 for endless. A nested tween plays endless loops once.</summary>
        internal int EffectiveLoops
        {
            get
            {
                if (loops < 0)
                {
                    return parent == null ? -1 : 1;
                }
                return Math.Max(loops, 1);
            }
        }

        internal float FullDuration
        {
            get
            {
                int n = EffectiveLoops;
                return n < 0 ? float.PositiveInfinity : Duration * n;
            }
        }

        internal Tween Root
        {
            get
            {
                Tween t = this;
                while (t.parent != null)
                {
                    t = t.parent;
                }
                return t;
            }
        }

        internal bool AtZero
        {
            get { return loopIndex <= 0 && loopTime <= 0; }
        }

        internal bool AtFullEnd
        {
            get
            {
                int n = EffectiveLoops;
                return n >= 0 && loopIndex >= n - 1 && loopTime >= Duration;
            }
        }

        /// <summary>True once this tween or its top-level owner was killed, paused or turned around
        /// since the current run began.</summary>
        internal bool Interrupted()
        {
            if (killed)
            {
                return true;
            }
            Tween root = Root;
            return root.killed || root.controlVersion != root.runVersion;
        }

        internal void BeginRun()
        {
            runVersion = controlVersion;
        }

        internal static void Fire(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        /// <summary>Marks the tween started, captures its start values, fires OnStart. False if it
        /// could not start (its target is gone) or a callback killed it.</summary>
        internal bool Begin()
        {
            started = true;
            if (!CaptureStart())
            {
                KillSilently();
                return false;
            }
            Fire(onStart);
            return !killed;
        }

        internal virtual bool CaptureStart()
        {
            return true;
        }

        /// <summary>The incremental offset of the current loop, in whole changes, given the offset the
        /// parent passes down.</summary>
        internal int LoopIncrement(int parentIncrement)
        {
            if (loopType != LoopType.Incremental)
            {
                return parentIncrement;
            }
            return parentIncrement * Math.Max(EffectiveLoops, 1) + loopIndex;
        }

        /// <summary>Moves the content of the current loop from one loop time to another. Returns
        /// false if interrupted.</summary>
        bool MoveSegment(float from, float to, bool forward, int parentIncrement)
        {
            loopTime = MoveContent(from, to, forward, LoopIncrement(parentIncrement));
            return !Interrupted();
        }

        /// <summary>Moves the content (value or nested tweens) between two content times; returns
        /// the time reached (earlier than the target only if interrupted).</summary>
        internal abstract float MoveContent(float from, float to, bool forward, int increment);

        /// <summary>Puts the content at the start or end of a new loop without callbacks.</summary>
        internal virtual void OnLoopWrap(bool forward, int parentIncrement)
        {
        }

        /// <summary>Moves forward by an amount, through loops, stopping at the end of the last
        /// loop. The duration is read again after each step, so a sequence that grew during its
        /// callbacks goes on into its new part.</summary>
        internal void TraverseForward(float amount, int parentIncrement)
        {
            while (true)
            {
                float d = Duration;
                float room = Math.Max(d - loopTime, 0);
                if (amount < room)
                {
                    MoveSegment(loopTime, loopTime + amount, true, parentIncrement);
                    return;
                }
                if (!MoveSegment(loopTime, Math.Max(d, loopTime), true, parentIncrement))
                {
                    return;
                }
                amount -= room;
                if (Duration > d)
                {
                    continue;
                }
                int n = EffectiveLoops;
                if (n >= 0 && loopIndex >= n - 1)
                {
                    return;
                }
                if (d <= 0 && n < 0)
                {
                    // Endless loops of nothing: no time would ever be consumed.
                    return;
                }
                loopIndex++;
                loopTime = 0;
                OnLoopWrap(true, parentIncrement);
                if (Interrupted())
                {
                    return;
                }
            }
        }

        /// <summary>Moves backward by an amount, through loops, stopping at time 0 of loop 0.</summary>
        internal void TraverseBackward(float amount, int parentIncrement)
        {
            while (true)
            {
                if (amount < loopTime)
                {
                    MoveSegment(loopTime, loopTime - amount, false, parentIncrement);
                    return;
                }
                float used = loopTime;
                if (!MoveSegment(loopTime, 0, false, parentIncrement))
                {
                    return;
                }
                amount -= used;
                if (loopIndex <= 0)
                {
                    return;
                }
                loopIndex--;
                loopTime = Duration;
                OnLoopWrap(false, parentIncrement);
                if (Interrupted())
                {
                    return;
                }
            }
        }

        /// <summary>One frame of a top-level tween: delay, start, then forward or backward.</summary>
        internal void Tick(float deltaTime)
        {
            if (killed || !playing || parent != null)
            {
                return;
            }
            if (!(deltaTime > 0))
            {
                deltaTime = 0;
            }
            BeginRun();
            if (backwards)
            {
                TraverseBackward(deltaTime, 0);
                if (!Interrupted() && AtZero)
                {
                    playing = false;
                    Fire(onRewind);
                }
                return;
            }
            if (delayElapsed < delay)
            {
                delayElapsed += deltaTime;
                if (delayElapsed < delay)
                {
                    return;
                }
                deltaTime = delayElapsed - delay;
                delayElapsed = delay;
            }
            if (!started)
            {
                if (!Begin() || Interrupted())
                {
                    return;
                }
            }
            TraverseForward(deltaTime, 0);
            if (!Interrupted() && AtFullEnd)
            {
                Finish();
            }
        }

        /// <summary>Reached the end going forward: stop, call back, then auto-kill unless the
        /// callback turned it around.</summary>
        void Finish()
        {
            playing = false;
            Fire(onComplete);
            if (!killed && autoKill && !(backwards && playing))
            {
                KillSilently();
            }
        }

        /// <summary>Brings a nested tween to time t of its own timeline (its delay excluded), as
        /// its parent moves forward or backward.</summary>
        internal void GotoNested(float t, bool forward, int parentIncrement)
        {
            if (killed)
            {
                return;
            }
            float position = loopIndex * Duration + loopTime;
            if (forward)
            {
                if (t < 0 || state == NestedState.AtEnd)
                {
                    return;
                }
                if (!started && !Begin())
                {
                    return;
                }
                state = NestedState.Running;
                float full = FullDuration;
                TraverseForward(t >= full ? float.PositiveInfinity : Math.Max(t - position, 0), parentIncrement);
                if (killed || Root.killed)
                {
                    return;
                }
                if (AtFullEnd)
                {
                    state = NestedState.AtEnd;
                    Fire(onComplete);
                }
            }
            else
            {
                if (state == NestedState.AtStart)
                {
                    return;
                }
                if (state == NestedState.AtEnd && t >= FullDuration)
                {
                    return;
                }
                state = NestedState.Running;
                TraverseBackward(t <= 0 ? float.PositiveInfinity : Math.Max(position - t, 0), parentIncrement);
                if (killed || Root.killed)
                {
                    return;
                }
                if (t <= 0 && AtZero)
                {
                    state = NestedState.AtStart;
                    if (started)
                    {
                        Fire(onRewind);
                    }
                }
            }
        }

        /// <summary>Puts a nested tween at its start or end without callbacks, writing its values
        /// only if asked (a restarting loop) and if it ever started.</summary>
        internal void SetSilently(bool toEnd, int parentIncrement, bool applyValues)
        {
            if (killed)
            {
                return;
            }
            if (toEnd)
            {
                loopIndex = Math.Max(EffectiveLoops, 1) - 1;
                loopTime = Duration;
                state = NestedState.AtEnd;
            }
            else
            {
                loopIndex = 0;
                loopTime = 0;
                state = NestedState.AtStart;
            }
            PlaceContent(toEnd, LoopIncrement(parentIncrement), applyValues);
        }

        /// <summary>Puts the content at its start or end (content-wise) without callbacks.</summary>
        internal abstract void PlaceContent(bool atEnd, int increment, bool applyValues);

        /// <summary>Marks the tween (and what is nested in it) dead, without callbacks.</summary>
        internal virtual void KillSilently()
        {
            if (killed)
            {
                return;
            }
            killed = true;
            playing = false;
            controlVersion++;
        }

        /// <summary>Kill(true): a top-level tween first jumps to its end, calling back as it goes.</summary>
        internal void KillTween(bool complete)
        {
            if (killed)
            {
                return;
            }
            if (complete && parent == null && EffectiveLoops >= 0 && !AtFullEnd)
            {
                controlVersion++;
                BeginRun();
                backwards = false;
                if (started || Begin())
                {
                    TraverseForward(float.PositiveInfinity, 0);
                    if (!killed)
                    {
                        playing = false;
                        Fire(onComplete);
                    }
                }
            }
            KillSilently();
        }

        internal void PauseTween()
        {
            if (killed || parent != null)
            {
                return;
            }
            playing = false;
            controlVersion++;
        }

        internal void PlayTweenBackwards()
        {
            if (killed || parent != null)
            {
                return;
            }
            if (backwards && playing)
            {
                return;
            }
            if (AtZero)
            {
                return;
            }
            backwards = true;
            playing = true;
            controlVersion++;
        }

        internal bool PlayingNow
        {
            get
            {
                if (killed)
                {
                    return false;
                }
                if (parent != null)
                {
                    return state == NestedState.Running && Root.PlayingNow;
                }
                return playing;
            }
        }
    }

    /// <summary>A tween of one value of one target, from its value when the tween starts.</summary>
    public sealed class Tweener : Tween
    {
        readonly float duration;
        readonly UnityEngine.Object target;
        readonly Action capture;
        readonly Action<float> apply;

        /// <param name="capture">Reads the start value(s) from the target.</param>
        /// <param name="apply">Writes the value at a progress: 0 is the start, 1 the end, and each
        /// whole number past 1 one more change (incremental loops).</param>
        internal Tweener(UnityEngine.Object target, float duration, Action capture, Action<float> apply)
        {
            this.target = target;
            this.duration = duration > 0 ? duration : 0;
            this.capture = capture;
            this.apply = apply;
        }

        internal override float Duration
        {
            get { return duration; }
        }

        bool TargetAlive()
        {
            return target != null;
        }

        internal override bool CaptureStart()
        {
            if (!TargetAlive())
            {
                return false;
            }
            try
            {
                capture();
                return true;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
        }

        internal override float MoveContent(float from, float to, bool forward, int increment)
        {
            float progress = duration > 0 ? to / duration : (forward ? 1 : 0);
            Apply(progress, increment);
            return to;
        }

        internal override void PlaceContent(bool atEnd, int increment, bool applyValues)
        {
            if (applyValues)
            {
                Apply(atEnd ? 1 : 0, increment);
            }
        }

        void Apply(float progress, int increment)
        {
            if (!started || killed)
            {
                return;
            }
            if (!TargetAlive())
            {
                // The target was destroyed: the tween dies quietly, as with DOTween's safe mode.
                KillSilently();
                return;
            }
            if (progress < 0)
            {
                progress = 0;
            }
            else if (progress > 1)
            {
                progress = 1;
            }
            try
            {
                apply(increment + progress);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                KillSilently();
            }
        }
    }

    /// <summary>A timeline of nested tweens, each in a slot starting at a given time.</summary>
    public sealed class Sequence : Tween
    {
        sealed class Slot
        {
            internal Tween tween;
            internal float at;
            internal int order;

            /// <summary>Where the nested tween starts animating: its slot plus its delay.</summary>
            internal float Start
            {
                get { return at + tween.delay; }
            }

            internal float End
            {
                get { return Start + tween.FullDuration; }
            }
        }

        readonly List<Slot> slots = new List<Slot>();
        int nextOrder;

        internal Sequence()
        {
        }

        /// <summary>The latest end of the nested tweens; 0 when empty.</summary>
        internal override float Duration
        {
            get
            {
                float d = 0;
                foreach (Slot slot in slots)
                {
                    float end = slot.End;
                    if (end > d)
                    {
                        d = end;
                    }
                }
                return d;
            }
        }

        internal void Nest(float at, Tween tween)
        {
            if (killed || tween == null || tween.killed || tween.parent != null || tween == this)
            {
                return;
            }
            for (Tween t = this; t != null; t = t.parent)
            {
                if (t == tween)
                {
                    return;
                }
            }
            tween.parent = this;
            tween.playing = true;
            tween.backwards = false;
            tween.state = NestedState.AtStart;
            tween.loopIndex = 0;
            tween.loopTime = 0;
            DOTween.Unregister(tween);
            slots.Add(new Slot { tween = tween, at = at, order = nextOrder++ });
        }

        /// <summary>The slots by start time (ties in the order they were added), or the reverse.</summary>
        Slot[] Ordered(bool forward)
        {
            Slot[] ordered = slots.ToArray();
            Array.Sort(ordered, (a, b) =>
            {
                int c = a.Start.CompareTo(b.Start);
                return c != 0 ? c : a.order.CompareTo(b.order);
            });
            if (!forward)
            {
                Array.Reverse(ordered);
            }
            return ordered;
        }

        /// <summary>
        /// Moves the nested tweens in steps, one per start or end crossed, so that every crossed
        /// callback fires in time order (reverse order going backward) and every crossed value is
        /// set to its end (or start).
        /// </summary>
        internal override float MoveContent(float from, float to, bool forward, int increment)
        {
            float current = from;
            while (true)
            {
                Slot[] ordered = Ordered(forward);
                float next = to;
                foreach (Slot slot in ordered)
                {
                    next = NearerBoundary(slot.Start, current, next, forward);
                    next = NearerBoundary(slot.End, current, next, forward);
                }
                foreach (Slot slot in ordered)
                {
                    float start = slot.Start;
                    float t;
                    if (next >= slot.End)
                    {
                        t = Math.Max(next - start, slot.tween.FullDuration);
                    }
                    else
                    {
                        t = next - start;
                    }
                    slot.tween.GotoNested(t, forward, increment);
                    if (Interrupted())
                    {
                        return next;
                    }
                }
                current = next;
                if (current == to)
                {
                    return current;
                }
            }
        }

        static float NearerBoundary(float boundary, float current, float next, bool forward)
        {
            if (forward)
            {
                return boundary > current && boundary < next ? boundary : next;
            }
            return boundary < current && boundary > next ? boundary : next;
        }

        internal override void OnLoopWrap(bool forward, int parentIncrement)
        {
            // Restart puts every nested value back at its start; Incremental leaves them where the
            // last loop ended, which is where the next one begins.
            bool applyValues = loopType == LoopType.Restart;
            int increment = LoopIncrement(parentIncrement);
            foreach (Slot slot in Ordered(!forward))
            {
                slot.tween.SetSilently(!forward, increment, applyValues);
            }
        }

        internal override void PlaceContent(bool atEnd, int increment, bool applyValues)
        {
            foreach (Slot slot in Ordered(atEnd))
            {
                slot.tween.SetSilently(atEnd, increment, applyValues);
            }
        }

        internal override void KillSilently()
        {
            if (killed)
            {
                return;
            }
            base.KillSilently();
            foreach (Slot slot in slots.ToArray())
            {
                slot.tween.KillSilently();
            }
        }
    }
}
