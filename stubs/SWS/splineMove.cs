// A small working replacement for Simple Waypoint System's splineMove: moves its object along straight
// lines between waypoints at speed units a second, turned to face along the path.
using System;
using DG.Tweening;
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public Vector3[] waypoints;
        public float speed = 5;
        public Tween tween;
        private float resumeIn;

        void Update()
        {
            if (resumeIn > 0 && (resumeIn -= Time.deltaTime) <= 0)
                Resume();
        }

        public void StartMove()
        {
            float length = 0;
            for (int i = 1; i < waypoints.Length; i++)
                length += Distance(waypoints[i - 1], waypoints[i]);
            tween = new Tween(length / speed, part => MoveTo(part * length));
        }

        // 0 pauses until Resume.
        public void Pause(float seconds)
        {
            tween.Pause();
            resumeIn = seconds;
        }

        public void Resume()
        {
            tween.Play();
        }

        void MoveTo(float distance)
        {
            for (int i = 1; i < waypoints.Length; i++)
            {
                Vector3 a = waypoints[i - 1], b = waypoints[i];
                float d = Distance(a, b);
                if (distance <= d || i == waypoints.Length - 1)
                {
                    float t = d > 0 ? Math.Min(distance / d, 1) : 1;
                    transform.position = new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
                    Vector3 angles = transform.localEulerAngles;
                    angles.y = (float)(Math.Atan2(b.x - a.x, b.z - a.z) * 180 / Math.PI);
                    transform.localEulerAngles = angles;
                    return;
                }
                distance -= d;
            }
        }

        static float Distance(Vector3 a, Vector3 b)
        {
            return (float)Math.Sqrt((b.x - a.x) * (b.x - a.x) + (b.y - a.y) * (b.y - a.y) + (b.z - a.z) * (b.z - a.z));
        }
    }
}
