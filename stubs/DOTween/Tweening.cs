// Small working replacement for the DOTween tween library, written from the calls in DeleteBall.cs: tweens that
// move and turn a transform at an even pace over their time, after their delay, advancing with the Unity
// stand-in's frames, then run their OnComplete; a tween dies with its linked object and with its target's scene.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum PathType
    {
        Linear
    }

    public enum PathMode
    {
        Full3D
    }

    public enum RotateMode
    {
        /// <summary>
        /// The shorter way round on each axis.
        /// </summary>
        Fast,

        /// <summary>
        /// The whole difference, so a change of 360 degrees is a full turn.
        /// </summary>
        FastBeyond360
    }

    public delegate void TweenCallback();

    public class Tweener
    {
        private readonly float duration;

        /// <summary>
        /// Reads the start values when the delay is over and gives the step for a share of the time from 0 to 1.
        /// </summary>
        private readonly Func<Action<float>> begin;

        private float delay;

        private TweenCallback onComplete;

        private GameObject link;

        internal Tweener(Transform target, float duration, Func<Action<float>> begin)
        {
            this.duration = duration;
            this.begin = begin;
            Engine.Schedule(target.gameObject, Run(), false);
        }

        public Tweener SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public Tweener SetLink(GameObject gameObject)
        {
            link = gameObject;
            return this;
        }

        private IEnumerator Run()
        {
            // Waits a frame first, so the calls chained after creation are set before it starts.
            yield return null;
            if (delay > 0f)
                yield return new WaitForSeconds(delay);
            Action<float> step = begin();
            int frames = Math.Max(1, (int)Math.Round(duration / Time.deltaTime));
            for (int i = 1; i <= frames; i++)
            {
                if (link != null && link.destroyed)
                    yield break;
                step((float)i / frames);
                if (i < frames)
                    yield return null;
            }
            if (onComplete != null)
                onComplete();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, delegate
            {
                Vector3 start = target.position;
                return delegate (float t) { target.position = Vector3.Lerp(start, endValue, t); };
            });
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new Tweener(target, duration, delegate
            {
                Vector3 start = target.localEulerAngles;
                Vector3 change = endValue - start;
                if (mode == RotateMode.Fast)
                    change = new Vector3(Shorter(change.x), Shorter(change.y), Shorter(change.z));
                return delegate (float t) { target.localEulerAngles = start + change * t; };
            });
        }

        /// <summary>
        /// Moves along straight lines from the current position through the points, at an even speed.
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            return new Tweener(target, duration, delegate
            {
                List<Vector3> points = new List<Vector3> { target.position };
                points.AddRange(path);
                float[] parts = new float[points.Count];
                float length = 0f;
                for (int i = 1; i < points.Count; i++)
                {
                    parts[i] = Vector3.Distance(points[i - 1], points[i]);
                    length += parts[i];
                }
                return delegate (float t)
                {
                    float left = t * length;
                    for (int i = 1; i < points.Count; i++)
                    {
                        if (parts[i] > 0f && left <= parts[i])
                        {
                            target.position = Vector3.Lerp(points[i - 1], points[i], left / parts[i]);
                            return;
                        }
                        left -= parts[i];
                    }
                    target.position = points[points.Count - 1];
                };
            });
        }

        private static float Shorter(float degrees)
        {
            degrees %= 360f;
            if (degrees > 180f)
                return degrees - 360f;
            if (degrees < -180f)
                return degrees + 360f;
            return degrees;
        }
    }
}
