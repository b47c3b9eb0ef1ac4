/*
 * Timer based on Time.realtimeSinceStartup. Reset starts a period and Remains counts down to zero.
 * Because _time starts at 0, a new Countdown(5) created 10 seconds after startup already reports
 * 0.
 */
using System;
using UnityEngine;

namespace Acme.Utils
{
    [Serializable]
    public class Countdown
    {
        private float _time;

        public Countdown( float period = 5)
        {
            Period = period;
            _time = 0f;
        }

        public float Period { get; set; }

        /// <summary>
        /// Uses a 0.01-second tolerance, so any remainder below that counts as finished.
        /// </summary>
        public bool Finished()
        {
            return Math.Abs(Remains()) < 0.01f;
        }

        public void Finish()
        {
            // Backdating the start by a full Period makes the elapsed time at least Period, so
            // Remains returns 0.
            _time = -Period;
        }

        public float Remains()
        {
            return Mathf.Max(Period - (Time.realtimeSinceStartup - _time), 0);
        }

        public void Reset()
        {
            _time = Time.realtimeSinceStartup;
        }
    }
}
