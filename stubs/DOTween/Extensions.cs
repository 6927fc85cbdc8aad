// Stands for the DOTween tweening library (namespace DG.Tweening): the chained settings and
// controls on tweens and sequences, and the shortcut methods on engine types that create tweens.
// Every call on a null or killed tween does nothing.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            if (t != null && !t.killed)
            {
                t.autoKill = autoKillOnCompletion;
            }
            return t;
        }

        /// <summary>Top-level: waits this long before starting. Nested: the wait is part of its slot.</summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && !t.killed)
            {
                t.delay = delay > 0 ? delay : 0;
            }
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            return t == null ? t : t.SetLoops(loops, t.loopType);
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null && !t.killed)
            {
                t.loops = loops < 0 ? -1 : (loops == 0 ? 1 : loops);
                t.loopType = loopType;
            }
            return t;
        }

        /// <summary>This stand-in always moves linearly, so the ease changes nothing.</summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            return t;
        }

        /// <summary>Nothing is pooled here, so this changes nothing.</summary>
        public static T SetRecyclable<T>(this T t, bool recyclable = true) where T : Tween
        {
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && !t.killed)
            {
                t.onStart = action;
            }
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && !t.killed)
            {
                t.onComplete = action;
            }
            return t;
        }

        public static T OnRewind<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && !t.killed)
            {
                t.onRewind = action;
            }
            return t;
        }

        /// <summary>Nests the tween at the sequence's current end.</summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s != null && !s.killed)
            {
                s.Nest(s.Duration, t);
            }
            return s;
        }

        /// <summary>Nests the tween with its slot starting at the given time.</summary>
        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            if (s != null && !s.killed)
            {
                s.Nest(atPosition > 0 ? atPosition : 0, t);
            }
            return s;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Stops the tween where it is. Ignored on nested tweens (their sequence drives them).</summary>
        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null)
            {
                t.PauseTween();
            }
            return t;
        }

        /// <summary>Plays back towards the start; nothing if already there or already going back.</summary>
        public static void PlayBackwards(this Tween t)
        {
            if (t != null)
            {
                t.PlayTweenBackwards();
            }
        }

        /// <summary>Kills the tween; with complete, a top-level finite tween first jumps to its end.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null)
            {
                t.KillTween(complete);
            }
        }

        public static bool IsActive(this Tween t)
        {
            return t != null && !t.killed;
        }

        /// <summary>Reached its end going forward and still stands there.</summary>
        public static bool IsComplete(this Tween t)
        {
            return t != null && !t.killed && t.started && !t.backwards && t.AtFullEnd;
        }

        /// <summary>Active, not paused and not complete.</summary>
        public static bool IsPlaying(this Tween t)
        {
            return t != null && t.PlayingNow;
        }
    }

    /// <summary>Tweens started from engine objects. Each reads its start value when it starts.</summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration,
                () => start = target.localScale,
                s => target.localScale = Progress(start, endValue, s));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration,
                () => start = target.localPosition,
                s => target.localPosition = Progress(start, endValue, s));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float start = 0;
            return new Tweener(target, duration,
                () => start = target.localPosition.x,
                s =>
                {
                    Vector3 position = target.localPosition;
                    position.x = Progress(start, endValue, s);
                    target.localPosition = position;
                });
        }

        /// <summary>
        /// Turns localEulerAngles from their value at the start. FastBeyond360 turns by the whole
        /// difference to the given angles; Fast takes the shorter way round on each axis and ends
        /// on the given angles.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = Vector3.zero;
            Vector3 change = Vector3.zero;
            Vector3 end = endValue;
            return new Tweener(target, duration,
                () =>
                {
                    start = target.localEulerAngles;
                    switch (mode)
                    {
                        case RotateMode.FastBeyond360:
                            end = endValue;
                            change = endValue - start;
                            break;
                        default:
                            end = endValue;
                            change = new Vector3(ShortAngle(endValue.x - start.x), ShortAngle(endValue.y - start.y), ShortAngle(endValue.z - start.z));
                            break;
                    }
                },
                s =>
                {
                    if (s == 0)
                    {
                        target.localEulerAngles = start;
                    }
                    else if (s == 1)
                    {
                        target.localEulerAngles = end;
                    }
                    else
                    {
                        target.localEulerAngles = start + change * s;
                    }
                });
        }

        /// <summary>
        /// Punches the scale towards start + punch and back, swinging past the start by elasticity
        /// times as much, vibrato times, fading out, and ending exactly on the start scale.
        /// </summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            Vector3 start = Vector3.zero;
            int swings = Math.Max(vibrato, 1);
            float bounce = Math.Max(0, Math.Min(elasticity, 1));
            return new Tweener(target, duration,
                () => start = target.localScale,
                s =>
                {
                    float u = Cycle(s);
                    if (u <= 0)
                    {
                        target.localScale = start;
                        return;
                    }
                    float wave = (float)Math.Sin(2 * Math.PI * swings * u);
                    if (wave < 0)
                    {
                        wave *= bounce;
                    }
                    target.localScale = start + punch * (wave * (1 - u));
                });
        }

        /// <summary>
        /// Shakes the scale around its start: vibrato offsets of up to strength on every axis,
        /// fading out, ending exactly on the start scale. Offsets alternate in sign; randomness
        /// (0 to 180) mixes in the engine's Random, which is read only when randomness is above 0.
        /// </summary>
        public static Tweener DOShakeScale(this Transform target, float duration, float strength, int vibrato = 10, float randomness = 90)
        {
            Vector3 start = Vector3.zero;
            int count = Math.Max(vibrato, 1);
            float mix = Math.Max(0, Math.Min(randomness, 180)) / 180f;
            Vector3[] offsets = new Vector3[count];
            return new Tweener(target, duration,
                () =>
                {
                    start = target.localScale;
                    for (int i = 0; i < count; i++)
                    {
                        float sign = i % 2 == 0 ? 1 : -1;
                        float size = strength * (1 - (float)i / count);
                        offsets[i] = new Vector3(ShakeAxis(sign, mix), ShakeAxis(sign, mix), ShakeAxis(sign, mix)) * size;
                    }
                },
                s =>
                {
                    float u = Cycle(s);
                    if (u <= 0)
                    {
                        target.localScale = start;
                        return;
                    }
                    // Offsets sit at even steps between the start (u = 0) and the end (u = 1).
                    float step = u * (count + 1);
                    int index = (int)Math.Floor(step);
                    float within = step - index;
                    Vector3 from = index == 0 ? Vector3.zero : offsets[Math.Min(index, count) - 1];
                    Vector3 to = index >= count ? Vector3.zero : offsets[index];
                    target.localScale = start + from + (to - from) * within;
                });
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float start = 0;
            return new Tweener(target, duration,
                () => start = target.alpha,
                s => target.alpha = Progress(start, endValue, s));
        }

        public static Tweener DOFade(this UnityEngine.UI.Image target, float endValue, float duration)
        {
            float start = 0;
            return new Tweener(target, duration,
                () => start = target.color.a,
                s =>
                {
                    Color color = target.color;
                    color.a = Progress(start, endValue, s);
                    target.color = color;
                });
        }

        /// <summary>The value at progress s: exactly the start at 0 and the end at 1.</summary>
        static Vector3 Progress(Vector3 start, Vector3 end, float s)
        {
            return new Vector3(Progress(start.x, end.x, s), Progress(start.y, end.y, s), Progress(start.z, end.z, s));
        }

        static float Progress(float start, float end, float s)
        {
            if (s == 0)
            {
                return start;
            }
            if (s == 1)
            {
                return end;
            }
            return start + (end - start) * s;
        }

        /// <summary>The part of a punch or shake done, 0 at every loop's start and end.</summary>
        static float Cycle(float s)
        {
            float u = s - (float)Math.Floor(s);
            return u;
        }

        static float ShortAngle(float degrees)
        {
            degrees %= 360f;
            if (degrees > 180)
            {
                degrees -= 360;
            }
            else if (degrees < -180)
            {
                degrees += 360;
            }
            return degrees;
        }

        static float ShakeAxis(float sign, float mix)
        {
            float value = sign * (1 - mix);
            if (mix > 0)
            {
                value += UnityEngine.Random.Range(-1f, 1f) * mix;
            }
            return value;
        }
    }
}
