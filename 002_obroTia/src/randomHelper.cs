/*
 * Random helpers: integers, doubles, digit and letter codes, in-place shuffles, subset picks, IPv4
 * strings, GUID strings and made-up surnames. Nearly every method builds a fresh Random from
 * RndSeed for each call, so no generator state is shared between calls. The surname method instead
 * seeds its own Random from a GUID hash. Ranges follow System.Random: most upper bounds are
 * exclusive, and getRndInt adds one to make its own bound inclusive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.Serialization.Formatters.Binary;

namespace obroTia
{
    /// <summary>
    /// 随机获取的类
    /// </summary>
    public static class randomHelper
    {
        #region  获取指定范围的一个随机数
        /// <summary>
        /// 获取指定范围的一个随机数
        /// </summary>
        /// <param name="minNum">最小数</param>
        /// <param name="maxNum">最大数</param>
        /// <returns></returns>
        public static int GetRandomInt(int minNum, int maxNum)
        {
            try
            {
                // Next(min, max) excludes maxNum, and min greater than max raises
                // ArgumentOutOfRangeException, which is rethrown.
                return RndSeed().Next(minNum, maxNum);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
        #endregion
        #region 获取随机数的数组
        /// <summary>
        /// 获取随机数的数组
        /// </summary>
        /// <typeparam name="T">支持任意类型的数组</typeparam>
        /// <param name="arr"></param>
        public static void GetRandomArray<T>(T[] arr)
        {
            int arrayLength = arr.Length;
            System.Random rnd = RndSeed();
            for (int i = 0; i < arrayLength; i++)
            {
                // In this Fisher-Yates shuffle, position i swaps with a random index from i to the
                // end. For length 3, i=0 picks from 0..2, i=1 from 1..2, and i=2 only swaps with
                // itself.
                int k = rnd.Next(i, arr.Length);
                T temp = arr[i];
                arr[i] = arr[k];
                arr[k] = temp;
            }
        }
        #endregion
        #region  获取随机的IP
        /// <summary>
        /// 获取随机的IP
        /// </summary>
        /// <returns></returns>
        public static string GetRandomIP()
        {
            Func<int, string> ipIntToString = (ip) =>
            {
                int[] b = new int[4];
                b[0] = (ip >> 24) & 0xFF;
                b[1] = (ip >> 16) & 0xFF;
                b[2] = (ip >> 8) & 0xFF;
                b[3] = ip & 0xFF;
                return Convert.ToString(b[0]) + "." + Convert.ToString(b[1]) + "." + Convert.ToString(b[2]) + "." + Convert.ToString(b[3]);
            };
            System.Random rnd = RndSeed();
            int[][] array = { new int[] { 607649792, 608174079 },//36.56.0.0
                                        new int[] { 1038614528,1039007743 },//61.232.0.0
                                        new int[] { 1783627776, 1784676351 },//106.80.0.0
                                        new int[] { 2035023872, 2035154943 },//121.76.0.0
                                        new int[] { 2078801920, 2079064063 },//123.232.0.0
                                        new int[] { -1950089216, -1948778497 },//139.196.0.0
                                        new int[] { -1425539072,-1425014785 },//171.8.0.0
                                        new int[] { -1236271104,-1235419137 },//182.80.0.0
                                        new int[] { -770113536,-768606209 },//210.25.0.0
                                        new int[] { -569376768,-564133889 }};//222.16.0.0
            int n = rnd.Next(10);
            // One of the ten rows is picked, and an offset below that row's span is added to its
            // start. The result is never the row's end value.
            return ipIntToString(array[n][0] + new System.Random().Next(array[n][1] - array[n][0]));
        }
        #endregion

        #region 随机生成姓氏
        /// <summary>
        /// 随机生成姓氏
        /// </summary>
        /// <returns></returns>
        public static string generatesurname()
        {
            string w = string.Empty;
            string[] p;
            string[] vowel = "a,a,a,a,a,e,e,e,e,e,e,e,e,e,e,e,i,i,i,o,o,o,u,y,ee,ee,ea,ea,ey,eau,eigh,oa,oo,ou,ough,ay".Split(',');
            string[] valid2 = "s,s,s,s,t,t,t,t,t,n,n,r,l,d,sm,sl,sh,sh,th,th,th".Split(',');
            string[] valid1 = "sh,sh,st,st,b,c,f,g,h,k,l,m,p,p,ph,wh".Split(',');
            string[] modifier = "x,ss,ss,ch,ch,ck,ck,dd,kn,rt,gh,mm,nd,nd,nn,pp,ps,tt,ff,rr,rk,mp,ll".Split(',');
            string[] exotic = "j,j,j,v,v,w,w,w,z,qu,qu".Split(',');
            Random rnd = new Random(Guid.NewGuid().GetHashCode());
            int[] num = new int[] { 2, 2, 2, 2, 2, 2, 3, 3, 3, 4 };
            // Picking from the weighted table gives two syllables six times in ten, three
            // syllables three times and four syllables once.
            int sy = num[rnd.Next(num.Length)];
            for (int i = 0; i < sy; i++)
            {
                int j = rnd.Next(1000);
                // On the first syllable, draws from 775 to 874 skip modifier and fall through to
                // valid1, so a name never starts with a doubled cluster.
                if (j < 775) p = valid2;
                else if (j < 875 && i > 0) p = modifier;
                else if (j < 985) p = valid1;
                else p = exotic;
                w += p[rnd.Next(p.Length)];
                w += vowel[rnd.Next(vowel.Length)];

                // These checks stop the loop early as the name grows. Past 4 characters it stops
                // 80% of the time, past 6 it stops 95%, and past 7 it always stops.
                if (w.Length > 4 && rnd.Next(1000) < 800) { break; }
                if (w.Length > 6 && rnd.Next(1000) < 950) { break; }
                if (w.Length > 7) { break; }
            }

            int n = rnd.Next(1000);
            // Length shifts the ending draw. An 8-character name subtracts 200, pushing it toward
            // no ending. A 4-character name adds 40, pushing it toward the ending branches.
            if (w.Length > 6) n -= w.Length * 25;
            else n += w.Length * 10;

            if (n < 400) { }// 40% of people don't get an ending at all. (no modification)
            else if (n < 775) w += valid2[rnd.Next(valid2.Length)];//37.5% of people get a valid2 ending
            else if (n < 825) w += valid1[rnd.Next(valid1.Length)];// 5% of people get a valid1 ending
            else if (n < 840) w += "ski";// 1.5% of people get a -ski ending
            else if (n < 860) w += "son";// 2% of people get a -son ending
            else
            {
                // Names ending in one of these vowel groups, or shorter than five characters, get
                // a "mc" prefix instead of "ez".
                if (Regex.IsMatch(w, "(.+)(ay|e|ee|ea|oo)$") || w.Length < 5)
                {
                    // Returning here skips the final capitalisation, so "mc" stays lowercase and
                    // only the letter after it is upper case.
                    w = "mc" + w.Substring(0, 1).ToUpper() + w.Substring(1);
                    return w;
                }
                else
                    w += "ez";
            }
            w = w.Substring(0, 1).ToUpper() + w.Substring(1);
            return w;
        }
        #endregion

        #region  生成32GUID
        /// <summary>
        /// 生成32GUID
        /// </summary>
        /// <returns>字符串</returns>
        public static string getGuid()
        {
            // The separator dashes are removed, leaving 32 upper-case hexadecimal characters.
            return Guid.NewGuid().ToString().Replace("-", "").ToUpper();
        }
        #endregion

        #region 从IEnumerable中随机的提取几个值
        /// <summary>
        /// 从IEnumerable中随机的提取几个值
        /// </summary>
        /// <typeparam name="T">IEnumerable中类型</typeparam>
        /// <param name="input">IEnumerable</param>
        /// <param name="outputSize">提取的值个数</param>
        /// <returns>提取的值集合</returns>
        public static IEnumerable<T> RandomSelect<T>(this IEnumerable<T> input, int outputSize)
        {
            // Count and ElementAt may each walk the sequence again, so a source that changes
            // between enumerations gives inconsistent picks.
            int totalSize = input.Count();

            if (outputSize < 0) { outputSize = 0; }
            // The requested size is clamped to between zero and the element count.
            if (outputSize > totalSize) { outputSize = totalSize; }

            List<int> idxs = new List<int>();
            for (int i = 0; i < totalSize; i++) { idxs.Add(i); }

            IList<T> outputs = new List<T>();

            System.Random rnd = RndSeed();
            for (int size = 0; size < outputSize; size++)
            {
                // Next() is never negative, so the modulo yields a valid slot among the indexes
                // not yet used.
                int idx = rnd.Next() % (totalSize - size);
                outputs.Add(input.ElementAt(idxs[idx]));

                // The used slot is overwritten with the last live index, so each element is picked
                // at most once. For example, with 5 items, picking slot 1 copies idxs[4] into it
                // and shrinks the live range to 4.
                idxs[idx] = idxs[totalSize - size - 1]; // remove number
            }
            return outputs;
        }
        #endregion

        #region 指定随机数个数的随机数
        /// <summary>
        /// 指定随机数个数的随机数
        /// </summary>
        /// <param name="min">需随机数最小值</param>
        /// <param name="max">需随机数最大值</param>
        /// <param name="sum">随机数个数</param>
        /// <returns>集合</returns>
        public static List<int> getRndInt(int min, int max, int sum = 1)
        {
            List<int> array = new List<int>();
            Random rnd = RndSeed();
            for (int i = 0; i < sum; i++)
            {
                // Adding one makes max inclusive. A sum of zero or less returns an empty list.
                array.Add(rnd.Next(min, max + 1));
            }
            return array;

        }
        #endregion

        #region 随机取指定范围内的小数
        /// <summary>
        /// 随机取指定范围内的小数 
        /// </summary>
        /// <param name="miniDouble">最小值</param>
        /// <param name="maxiDouble">最大值</param>
        /// <returns>double</returns>
        public static double getRangeDouble(double miniDouble, double maxiDouble)
        {
            // When both bounds are zero, the result is 0 and no generator is built.
            if (miniDouble == 0 && maxiDouble == 0) return 0;
            System.Random random = RndSeed();
            // The result is scaled into [min, max). For example, min 2, max 5 and a draw of 0.5
            // give 3.5.
            return random.NextDouble() * (maxiDouble - miniDouble) + miniDouble;
        }
        #endregion

        #region  增强的随机种子
        /// <summary>
        /// 增强的随机种子
        /// </summary>
        /// <returns></returns>
        public static Random RndSeed()
        {
            long tick = DateTime.Now.Ticks;
            // The 64-bit tick count is folded to 32 bits by OR-ing its halves. XOR with a GUID
            // hash then separates seeds for generators created in the same tick.
            return new Random(((int)(tick & 0xffffffffL) | (int)(tick >> 32)) ^ Guid.NewGuid().GetHashCode());
        }
        #endregion

        #region  生成随机数字(无字母))
        /// <summary>
        /// 生成随机数字(无字母)
        /// </summary>
        /// <param name="codeCount">位数</param>
        /// <returns></returns>
        public static string GenerateRndNum(int codeCount)
        {
            StringBuilder sb = new StringBuilder();
            Random rnd = RndSeed();
            for (int i = 0; i < codeCount; i++)
            {
                int ti = rnd.Next();
                // Next() is non-negative, so ti % 10 always maps to '0' through '9'. Leading zeros
                // can occur, and a count of zero or less gives an empty string.
                sb.Append((char)('0' + ti % 10));
            }
            return sb.ToString();
        }
        #endregion

        #region  生成随机数字字母(前面肯定有字母))
        /// <summary>
        /// 生成随机数字字母(前面肯定有字母)
        /// </summary>
        /// <param name="codeCount">位数</param>
        /// <returns></returns>
        public static string GenerateRndNumLetter(int codeCount)
        {
            StringBuilder sb = new StringBuilder();
            Random rnd = RndSeed();
            for (int i = 0; i < codeCount; i++)
            {
                char ch;
                int ti = rnd.Next();
                // Forcing an odd value on the first position guarantees a letter A–Z there. Later
                // positions choose a digit or a letter by the parity of a fresh draw.
                if (i == 0) ti = 5;
                if ((ti % 2) == 0)
                {
                    ch = (char)('0' + rnd.Next(10));
                }
                else
                {
                    ch = (char)('A' + rnd.Next(26));
                }
                sb.Append(ch);
            }
            return sb.ToString();
        }
        #endregion

        #region 生成随机0转1之间的Double值
        /// <summary>
        /// 生成随机0转1之间的Double值
        /// </summary>
        /// <returns></returns>
        public static double GetRandomDouble()
        {
            // The value falls in [0, 1) and comes from a generator made only for this call.
            return RndSeed().NextDouble();
        }
        #endregion
    }
}
