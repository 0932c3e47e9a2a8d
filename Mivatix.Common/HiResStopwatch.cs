/*
 * Measures elapsed time in microseconds on two independent stopwatch slots, selected by instance
 * number 1 or 2. Start resets and starts a slot, and Stop halts it and converts its ticks to
 * microseconds. Any other instance number throws ArgumentOutOfRangeException.
 */
using System;
using System.Diagnostics;

namespace Mivatix.Common
{
    public class HiResStopwatch
    {
        private readonly Stopwatch sw1, sw2;
        /// <summary>
        /// Microseconds per tick. With a Frequency of 10,000,000 ticks per second this is 0.1, so
        /// 2,500 elapsed ticks become 250 µs.
        /// </summary>
        private readonly double ticks_to_usec = (1000000.0 / Stopwatch.Frequency);

        public HiResStopwatch()
        {
            sw1 = new Stopwatch();
            sw2 = new Stopwatch();
        }

        public void Start(byte instance)
        {
            if (instance < 1 || instance > 2)
            {
                throw new ArgumentOutOfRangeException();
            }

            if (instance == 1)
            {
                // Reset comes first, so each measurement starts from zero instead of adding to the
                // previous one.
                sw1.Reset();
                sw1.Start();
            }
            else
            {
                sw2.Reset();
                sw2.Start();
            }
        }

        public double Stop(byte instance)
        {
            if (instance < 1 || instance > 2)
            {
                throw new ArgumentOutOfRangeException();
            }

            if (instance == 1)
            {
                sw1.Stop();
                return sw1.ElapsedTicks * ticks_to_usec;
            }
            else
            {
                sw2.Stop();
                return sw2.ElapsedTicks * ticks_to_usec;
            }
        }
    }
}
