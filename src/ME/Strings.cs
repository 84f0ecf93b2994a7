/*
 * Formats a count of seconds or milliseconds as a clock-style string and drops the day and hour
 * fields while they are zero. Each method splits the value with TimeSpan, then picks one of four
 * format templates according to which leading fields are nonzero.
 */
using UnityEngine;
using System;

namespace ME
{
    public static class Strings
    {
        /// <summary>
        /// The placeholders are numbered seconds-first, so seconds is always argument 0. For
        /// example, 45 gives "00:45", 3725 gives "01:02:05" and 90061 gives "1d 01:01:01".
        /// </summary>
        public static string SecondsToTime(int value)
        {
            TimeSpan time = TimeSpan.FromSeconds(value);

            string d = "{3}d ";
            string h = "{2:D2}:";
            string m = "{1:D2}:";
            string s = "{0:D2}";
            
            int days    = time.Days;
            int hours   = time.Hours;
            int minutes = time.Minutes;
            int seconds = time.Seconds;

            if (days == 0 && hours == 0 && minutes == 0)
            {
                // The literal 0 fills the minutes slot, which is already zero in this branch.
                return string.Format(m + s, seconds, 0);
            }
            else if (days == 0 && hours == 0 && minutes != 0)
            {
                return string.Format(m + s, seconds, minutes);
            }
            else if (days == 0 && hours != 0)
            {
                return string.Format(h + m + s, seconds, minutes, hours);
            }
            else
            {
                return string.Format(d + h + m + s, seconds, minutes, hours, days);
            }
        }

        /// <summary>
        /// Uses the same scheme, with milliseconds as argument 0 after an apostrophe. D2 pads to at
        /// least two digits, so 61250 gives "01:01'250" and 5050 gives "00:05'50".
        /// </summary>
        public static string MilisecondsToTime(int value)
        {
            TimeSpan time = TimeSpan.FromMilliseconds(value);
            
            string d = "{4}d ";
            string h = "{3:D2}:";
            string m = "{2:D2}:";
            string s = "{1:D2}'";
            string f = "{0:D2}";
            
            int days    = time.Days;
            int hours   = time.Hours;
            int minutes = time.Minutes;
            int seconds = time.Seconds;
            int milliseconds = time.Milliseconds;

            if (days == 0 && hours == 0 && minutes == 0)
            {
                return string.Format(m + s + f, milliseconds, seconds, 0);
            }
            else if (days == 0 && hours == 0 && minutes != 0)
            {
                return string.Format(m + s + f, milliseconds, seconds, minutes);
            }
            else if (days == 0 && hours != 0)
            {
                return string.Format(h + m + s + f, milliseconds, seconds, minutes, hours);
            }
            else
            {
                return string.Format(d + h + m + s + f, milliseconds, seconds, minutes, hours, days);
            }
        }
    }
}
