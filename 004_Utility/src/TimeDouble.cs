using System;

namespace Utility
{
	/// <summary>
	/// 时间戳（Unix时间戳）
	/// </summary>
	public class TimeDouble
	{
		#region
		/// <summary>
		/// 获取唯一标识码
		/// </summary>
        public static string GetUUID
		{
            get { return UUID.GetUUID; }
		}
		#endregion
		#region 时间和时间戳的相互转换
		/// <summary>
		/// 将时间戳转换为时间格式
		/// </summary>
		/// <param name="d">时间戳，格式如：1435645961.2046322</param>
		/// <returns></returns>
		public static DateTime ConvertDoubleDateTime(double d)
		{
            // The epoch is shifted to local time, so results are local wall-clock times; for
            // example, in UTC+8, d = 0 gives 1970-01-01 08:00.
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
			return startTime.AddSeconds(d);
		}
		/// <summary>
		/// 将时间戳转换为时间格式
		/// </summary>
		/// <param name="d">时间戳，格式如：1435645961</param>
		/// <returns></returns>
		public static DateTime ConvertIntDateTime(string d)
		{
			try
			{
				// Fractions are accepted, since the text is parsed as a double.
				return ConvertDoubleDateTime(double.Parse(d));
			}
			catch
			{
				// Null or unparsable input returns the current time rather than throwing, so
				// callers cannot tell a failure from a real value.
				return DateTime.Now;
			}
		}

		/// <summary>
		/// 将时间格式转换为时间戳
		/// </summary>
		/// <param name="time">时间格式，格式如：2015/6/30 14:46:01</param>
		/// <returns></returns>
		public static double ConvertDateTimeDouble(DateTime time)
		{
            // Uses the same local epoch as ConvertDoubleDateTime, so the two methods invert each
            // other for a local DateTime.
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
			return (time - startTime).TotalSeconds;
		}

		/// <summary>
		/// 将时间格式转换为时间戳
		/// </summary>
		/// <param name="time">时间格式，格式如：2015/6/30 14:46:01</param>
		/// <returns></returns>
		public static string ConvertDateTimeInt(DateTime time)
		{
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
			double result = (time - startTime).TotalSeconds;
			// "f0" rounds to whole seconds; for example, 1435645961.6 becomes "1435645962".
			return result.ToString("f0");
		}
		#endregion
	}
}
