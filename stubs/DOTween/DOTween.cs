// Stands for the DOTween tweening library (namespace DG.Tweening) in builds of the game that run
// outside Unity. Only what the game's scripts call is here, written from those calls: the DOTween
// entry point, the enums the game names, and the engine component that ticks every tween once per
// frame. The tweens themselves are in Tweens.cs, the chained settings and shortcuts in
// Extensions.cs.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening
{
    /// <summary>A callback with no arguments, as given to OnStart, OnComplete and OnRewind.</summary>
    public delegate void TweenCallback();

    public enum LogBehaviour
    {
        Default,
        Verbose,
        ErrorsOnly
    }

    /// <summary>Ease names the game uses. This stand-in moves every tween linearly.</summary>
    public enum Ease
    {
        Linear,
        InOutSine
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    public enum LoopType
    {
        Restart,
        Incremental
    }

    /// <summary>
    /// The entry point: set-up, and the list of top-level tweens that the [DOTween] object ticks.
    /// Nested tweens are not in the list; their sequence drives them.
    /// </summary>
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static GameObject holder;
        static DOTweenComponent ticker;

        /// <summary>Kept only so the settings can be read back; nothing here depends on them.</summary>
        internal static bool recycleAllByDefault;
        internal static bool useSafeMode = true;
        internal static LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly;

        /// <summary>
        /// Puts the ticking object "[DOTween]" in the scene, kept across scene loads. A second call
        /// while that object exists adds nothing; if it was destroyed, a new one is made.
        /// </summary>
        public static void Init(bool recycleAllByDefault = false, bool useSafeMode = true, LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly)
        {
            DOTween.recycleAllByDefault = recycleAllByDefault;
            DOTween.useSafeMode = useSafeMode;
            DOTween.logBehaviour = logBehaviour;
            EnsureTicker();
        }

        /// <summary>Pools are not used here, so capacities change nothing.</summary>
        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity)
        {
        }

        /// <summary>A new empty sequence, playing from the next tick unless paused.</summary>
        public static Sequence Sequence()
        {
            return new DG.Tweening.Sequence();
        }

        internal static void Register(Tween tween)
        {
            EnsureTicker();
            tweens.Add(tween);
        }

        internal static void Unregister(Tween tween)
        {
            tweens.Remove(tween);
        }

        /// <summary>
        /// Makes sure a live ticker exists. When the previous [DOTween] object was destroyed (the
        /// application quit), the tweens of that run are dropped with it: nothing ticked them since,
        /// and their targets and callbacks belong to a world that is gone.
        /// </summary>
        static void EnsureTicker()
        {
            if (holder != null && ticker != null)
            {
                return;
            }
            if (!ReferenceEquals(holder, null) && holder == null)
            {
                DropAll();
                holder = null;
            }
            if (holder == null)
            {
                holder = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(holder);
            }
            ticker = holder.AddComponent<DOTweenComponent>();
        }

        internal static bool IsTicker(DOTweenComponent component)
        {
            return ReferenceEquals(component, ticker);
        }

        /// <summary>Kills every tween without calling back.</summary>
        internal static void DropAll()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                tween.KillSilently();
            }
            tweens.Clear();
        }

        /// <summary>
        /// Advances every top-level tween by the frame time. The list is copied first: tweens made
        /// during this tick start on the next one, and callbacks may kill, pause or nest any tween.
        /// </summary>
        internal static void Tick(float deltaTime)
        {
            Tween[] current = tweens.ToArray();
            foreach (Tween tween in current)
            {
                if (tween.killed || tween.parent != null)
                {
                    continue;
                }
                try
                {
                    tween.Tick(deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            tweens.RemoveAll(t => t.killed || t.parent != null);
        }
    }
}

namespace DG.Tweening.Core
{
    /// <summary>The component on "[DOTween]" whose Update ticks all tweens by Time.deltaTime.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            if (DOTween.IsTicker(this))
            {
                DOTween.Tick(Time.deltaTime);
            }
        }

        void OnApplicationQuit()
        {
            if (DOTween.IsTicker(this))
            {
                DOTween.DropAll();
            }
        }
    }
}
