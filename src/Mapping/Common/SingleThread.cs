/*
 * Hands out one process-wide System.Timers.Timer, created lazily under a lock so that concurrent
 * first callers share the same instance.
 */
using System;


namespace MIDENIA.App.BMC.UI.Mapping.Common
{
    public class SingleThread
    {
        private static System.Timers.Timer timer = null;
        private static readonly Object locker = new Object();
        private SingleThread()
        {

        }

        public static System.Timers.Timer GetInstance()
        {

            lock (locker)
            {
                if (timer == null)
                {
                    // The interval is 60 × 1000 × 60 = 3,600,000 ms, one hour; the timer is
                    // neither started nor given handlers here.
                    timer = new System.Timers.Timer(60 * 1000 * 60);
                }
            }
            return timer;
        }
    }
}
