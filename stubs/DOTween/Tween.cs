// A small working replacement for the DOTween tweening library: linear tweens that the engine stand-in
// advances by Time.deltaTime every frame, looping from the start.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear
    }

    public enum RotateMode
    {
        LocalAxisAdd
    }

    public class Tween
    {
        internal static readonly List<Tween> all = new List<Tween>();
        private readonly float duration;
        private readonly Action<float> apply;
        private int loops = 1;
        private bool playing = true;
        private float position;

        // apply takes the part of one loop done, 0 to 1.
        internal Tween(float duration, Action<float> apply)
        {
            this.duration = duration;
            this.apply = apply;
            all.Add(this);
            Apply();
        }

        public float fullPosition
        {
            get { return position; }
            set
            {
                position = value;
                Apply();
            }
        }

        public bool IsPlaying()
        {
            return playing;
        }

        public float Duration(bool includeLoops)
        {
            return !includeLoops ? duration : loops < 0 ? float.PositiveInfinity : duration * loops;
        }

        // -1 loops for ever.
        public Tween SetLoops(int loops)
        {
            this.loops = loops;
            return this;
        }

        // Linear is the one ease this stand-in has, and what every tween does.
        public Tween SetEase(Ease ease)
        {
            return this;
        }

        public void Pause()
        {
            playing = false;
        }

        public void Play()
        {
            playing = true;
        }

        internal static void UpdateAll(float deltaTime)
        {
            foreach (Tween t in all.FindAll(t => t.playing))
            {
                t.position += deltaTime;
                if (t.position >= t.Duration(true))
                {
                    t.position = t.Duration(true);
                    t.playing = false;
                }
                t.Apply();
            }
        }

        void Apply()
        {
            bool ended = loops >= 0 && position >= Duration(true);
            apply(ended ? 1 : position % duration / duration);
        }
    }

    public static class ShortcutExtensions
    {
        // Adds the angles to the start angles over the duration, each loop again from the start.
        public static Tween DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Vector3 start = target.localEulerAngles;
            return new Tween(duration, part => target.localEulerAngles = new Vector3(start.x + endValue.x * part, start.y + endValue.y * part, start.z + endValue.z * part));
        }
    }
}
