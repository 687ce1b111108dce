/*
 * Converts between DateTime values and seconds counted from the Unix epoch. The epoch is first
 * converted to local time, so times in and out are local.
 */
using System;

namespace Utility.ConvertType
{
    public class TimeConverter
    {
        public static DateTime DoubleToTime(double d)
        {
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));//当地时区
            return startTime.AddSeconds(d);
        }
        public static DateTime StringToTime(string d)
        {
            try
            {
                // A null, non-numeric or out-of-range string yields the current time instead of
                // throwing.
                return DoubleToTime(double.Parse(d));
            }
            catch
            {
                return DateTime.Now;
            }
        }
        public static double TimeToDouble(DateTime time)
        {
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));//当地时区
            return (time - startTime).TotalSeconds;
        }
        public static string TimeToString(DateTime time)
        {
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));//当地时区
            // An empty format string formats the seconds the same way as ToString().
            return (time - startTime).TotalSeconds.ToString("");
        }
    }
}
