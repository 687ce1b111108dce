/*
 * Sets the Windows local clock from a DateTime, and builds a DateTime from the text of a web
 * response. GetBeijingTime parses the response body into a DateTime, and SetDate hands any
 * DateTime, including that result, to SetLocalTime. The two methods share no state.
 */
using System;
using System.IO;
using System.Text;
using System.Net;
using System.Runtime.InteropServices;
namespace Utility.NetTime
{
    public class UpdataTime
    {
        [DllImport("kernel32.dll")]
        private static extern bool SetLocalTime(ref SYSTEMTIME sysTime);

        /// <summary>
        /// The field order and 16-bit widths mirror the Win32 SYSTEMTIME layout, because
        /// SetLocalTime reads the struct by position; reordering fields would set the wrong
        /// components.
        /// </summary>
        private struct SYSTEMTIME
        {
            public short year;
            public short month;
            public short dayOfWeek;
            public short day;
            public short hour;
            public short minute;
            public short second;
            public short millisecond;
        }


        /// <summary>
        /// Returns false when Windows rejects the change, for example when the process lacks the
        /// right to set the clock.
        /// </summary>
        public static bool SetDate(DateTime dt)
        {
            SYSTEMTIME st;
            st.year = (short)dt.Year;
            st.month = (short)dt.Month;
            // DayOfWeek counts Sunday as 0, which matches the numbering of the Win32 field.
            st.dayOfWeek = (short)dt.DayOfWeek;
            st.day = (short)dt.Day;
            st.hour = (short)dt.Hour;
            st.minute = (short)dt.Minute;
            st.second = (short)dt.Second;
            st.millisecond = (short)dt.Millisecond;
            //调用SetLocalTime函数设置系统时间
            return SetLocalTime(ref st);
        }

        public static DateTime GetBeijingTime()
        {
            DateTime dt;
            WebRequest wrt = null;
            WebResponse wrp = null;
            try
            {
                wrt = WebRequest.Create(ObfuscatedStrings.GetString(853016));
                wrp = wrt.GetResponse();
                string html = string.Empty;
                using (Stream stream = wrp.GetResponseStream())
                {
                    if (stream != null)
                        using (StreamReader sr = new StreamReader(stream, Encoding.UTF8))
                            html = sr.ReadToEnd();
                }
                // The body is treated as ';'-separated name=value pairs, and a looked-up substring
                // is stripped from every pair before any value after '=' is taken.
                string[] items = html.Split(';');
                for (int i = 0; i < items.Length; i++)
                    items[i] = items[i].Replace(ObfuscatedStrings.GetString(853186), "");
                // Only items 1, 2, 3, 5, 6 and 7 are read, named as day, month, year, hour, minute
                // and second; items 0 and 4 are skipped. A body with fewer than eight items, or an
                // item without '=', throws IndexOutOfRangeException, which the general catch below
                // handles.
                string dateitem = items[1];
                string dstr = dateitem.Split('=')[1];
                string mitem = items[2];
                string mstr = mitem.Split('=')[1];
                string yitem = items[3];
                string ystr = yitem.Split('=')[1];
                string hitem = items[5];
                string hstr = hitem.Split('=')[1];
                string nitem = items[6];
                string nstr = nitem.Split('=')[1];
                string sitem = items[7];
                string sstr = sitem.Split('=')[1];
                // The six values are joined with fixed separators into one string for
                // DateTime.Parse, so the result follows the current culture's parsing rules.
                dt = DateTime.Parse(dstr + ObfuscatedStrings.GetString(853192) + mstr + ObfuscatedStrings.GetString(853201) + ystr + ObfuscatedStrings.GetString(853210) + hstr + ObfuscatedStrings.GetString(853222) + nstr + ObfuscatedStrings.GetString(853234) + sstr);
            }
            catch (WebException)
            {
                // A network failure returns one fixed parsed value, and any other failure,
                // including malformed text, returns a second one, so the request and parsing never
                // surface an exception to the caller.
                return DateTime.Parse(ObfuscatedStrings.GetString(853247));
            }
            catch (Exception)
            {
                return DateTime.Parse(ObfuscatedStrings.GetString(853273));
            }
            finally
            {
                // Runs on every path, so the response is closed and the request aborted even after
                // a return from a catch block.
                if (wrp != null)
                    wrp.Close();
                if (wrt != null)
                    wrt.Abort();
            }
            return dt;
        }
    }
}
