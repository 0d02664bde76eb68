/*
 * Forwards the start and end of 2D collisions on this object to the SpinWheel singleton, passing a
 * sprite renderer that falls back to the object's own when none is assigned in the Inspector.
 * SpinTurnTimer only declares timer fields, with a shared thirty-minute interval.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ObraNor
{
    public class PointCollider : MonoBehaviour
    {
        public SpriteRenderer pointSprite;

        void Start()
        {
            if (pointSprite == null)
            {
                pointSprite = GetComponent<SpriteRenderer>();
            }
        }

        void OnCollisionEnter2D(Collision2D coll)
        {
            SpinWheel.Instance.HitStart(pointSprite);
        }

        void OnCollisionExit2D(Collision2D collisionInfo)
        {
            SpinWheel.Instance.HitEnd(pointSprite);
        }
    }

    public class SpinTurnTimer : MonoBehaviour
    {
        public Text timerText;
        private TimeSpan remainingTime;
        public const string TIMER_KEY = "TIMER_KEY";
        private DateTime timeStamp;
        private static TimeSpan nextFreeTurn = new TimeSpan(0, 30, 0);
    }
}
