/*
 * Extension helpers for List<T>, arrays and nested double lists. They reshape a flat list into a
 * fixed-width grid and read back one row or column, and they split, average and find extremes by
 * parsing each element's ToString() as a double. They also convert between List<List<double>> and
 * queues, and transpose a nested list. Every numeric helper needs element text that double.Parse
 * accepts, or the parse exception reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace obroTia
{
    /// <summary>
    /// 輔助類別
    /// </summary>
    public static class listHelper
    {
        /// <summary>
        /// 依據直行數(count)分割list後以二維陣列返回
        /// </summary> 
        public static T[,] listToArray2<T>(this List<T> data,int columns)
        {
            // Ceiling division gives the row count, e.g. 7 items with 3 columns gives (7+2)/3 = 3
            // rows. An empty list gives 0 rows, and a columns value of 0 throws
            // DivideByZeroException.
            int rows = (data.Count + columns - 1) / columns;

            T[,] newData = new T[rows, columns];
            int i=0;
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < columns; c++)
                { 
                    // Cells past the end of the data are padded. With 7 items and 3 columns, row 2
                    // holds item 6, then default(T), then default(T).
                    if(i < data.Count)
                        newData[r, c] = data[i];
                    else
                        newData[r, c] = default(T);
                    i++;
                }
            } 
            return newData;
        }
        
        /// <summary>
        /// 取得陣列的指定直行資料
        /// </summary>
        public static List<T> getColumnData<T>(this List<T> data, int columns ,int selColNo)
        {
            // The grid is rebuilt on every call, so padding cells appear in the result. With 7
            // items, 3 columns and selColNo 1, the result is items 1, 4 and default(T).
            T[,] newData = data.listToArray2(columns); //轉成二維陣列
             int rows = newData.GetLength(0);   //橫行數
             int count = newData.GetLength(1);
             // An out-of-range column index returns null rather than an empty list.
             if (selColNo >= count || selColNo < 0)
                return null;

             List<T> list = new List<T>();
             for (int j = 0; j < rows; j++)
                 list.Add(newData[j, selColNo]);
             return list;
        }

        /// <summary>
        /// 取得陣列的指定橫行資料
        /// </summary>
        public static List<T> getRowData<T>(this List<T> data, int columns, int selRowNo)
        {
            T[,] newData = data.listToArray2(columns); //轉成二維陣列
            int rows = newData.GetLength(0);   //橫行數
            int count = newData.GetLength(1);
            // A selRowNo that passes this guard but matches no row, such as a negative value,
            // falls through the loop and yields an empty list, not null.
            if (selRowNo > rows || rows < 0)
                return null;
            List<T> list = new List<T>();

            for (int j = 0; j < rows; j++)
            {
                if (j == selRowNo)
                {
                    for (int i = 0; i < count; i++)
                        list.Add(newData[j, i]);
                    break;
                }
            }
            return list;
        }
        
        /// <summary>
        /// 以中間值分類成兩個list
        /// </summary> 
        public static Tuple<List<T>, List<T>> classifyDataByMidValue<T>(this List<T> list,double midData)
        {
            try
            {
                List<T> lowList = new List<T>();
                List<T> highList = new List<T>();
                foreach (T d in list)
                {
                    // The comparison is strict, so values equal to midData go to the low list.
                    // With mid 5, [3,5,7] gives low [3,5] and high [7].
                    if (double.Parse(d.ToString()) > midData)
                        highList.Add(d);
                    else
                        lowList.Add(d);
                }
                // Item1 is the low list (at or below midData) and Item2 is the high list.
                return new Tuple<List<T>, List<T>>(lowList, highList);
            }
            catch (System.Exception ex)
            {
                throw ex;
            } 
        }
        /// <summary>
        /// 平均值
        /// </summary> 
        public static double avg<T>(this List<T> data)
        {
            try
            {
                double avgValue = 0;
                foreach (T t in data)
                {
                    avgValue = avgValue + double.Parse(t.ToString());
                }
                // An empty list gives 0/0, which is NaN for double rather than an exception.
                return avgValue / data.Count;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 最大值
        /// </summary> 
        public static T max<T>(this List<T> data)
        {
            try
            {
                // Seeding from the first element makes an empty list throw. The strict comparison
                // keeps the first of equal maxima, and the original element is returned, not its
                // parsed value.
                T maxData = data[0];
                foreach (T d in data)
                {
                    if (double.Parse(d.ToString()) > double.Parse(maxData.ToString()))
                        maxData = d;
                }
                return maxData;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        public static List<T> toList<T>(this T[] data)
        {
            return data.ToList();
        }
        /// <summary>
        /// 最大值
        /// </summary> 
        public static T max<T>(this T[] data)
        {
            try
            {
                // Same rule as the list overload, but an empty array throws
                // IndexOutOfRangeException at this index.
                T max = data[0];
                foreach (T d in data)
                {
                    if (double.Parse(d.ToString()) > double.Parse(max.ToString()))
                        max = d;
                }
                return max;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 最小值
        /// </summary> 
        public static T min<T>(this List<T> data)
        {
            try
            {
                // The strict less-than keeps the earliest of equal minima, and an empty list
                // throws at this index.
                T min = data[0];
                foreach (T d in data)
                {
                    if (double.Parse(d.ToString()) < double.Parse(min.ToString()))
                        min = d;
                }
                return min;
            }
            catch (System.Exception ex)
            {
                throw ex;
            } 
        }
        /// <summary>
        /// 最小值
        /// </summary> 
        public static T min<T>(this T[] data)
        {
            try
            {
                T min = data[0];
                foreach (T d in data)
                {
                    if (double.Parse(d.ToString()) < double.Parse(min.ToString()))
                        min = d;
                }
                return min;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 值使用逗點分隔
        /// </summary>
        public static string getCommaString<T>(this List<T> data)
        {
            StringBuilder sbr = new StringBuilder();
            for (int i = 0; i < data.Count; i++)
            {
                // Each element is appended through its string form, so [1,2,3] becomes "1,2,3". An
                // empty list gives an empty string.
                sbr.Append(data[i]);
                if (i < data.Count - 1)
                    sbr.Append(",");
            } 
            return sbr.ToString();
        }

        /// <summary>
        /// List<List<double>> -> IList<Queue<double>>
        /// </summary>
        public static IList<Queue<double>> ListToQueue(this List<List<double>> data)
        {
            List<Queue<double>> result = new List<Queue<double>>();
            foreach (var d in data)
            {
                // Each queue is presized to its source list and filled in list order, so the
                // list's first element is dequeued first.
                Queue<double> queue = new Queue<double>(d.Count);
                foreach (var dd in d)
                {
                    queue.Enqueue(dd);
                }
                result.Add(queue);
            }
            return result;
        }

        /// <summary>
        /// 取List<List<double>> 的最大值
        /// </summary>
        public static double getMax(this List<List<double>> data)
        {
            List<double> listMax = new List<double>();
            // Enumerable.Max throws InvalidOperationException on an empty sequence, so any empty
            // inner list, or an empty outer list, makes this throw.
            data.ForEach(d => listMax.Add(d.Max()));
            return listMax.Max();
        }

        /// <summary>
        /// 取List<List<double>> 的最小值
        /// </summary>
        public static double getMin(this List<List<double>> data)
        {
            List<double> listMin = new List<double>();
            // As with getMax, an empty inner or outer list throws InvalidOperationException.
            data.ForEach(d => listMin.Add(d.Min()));
            return listMin.Min();
        }

        /// <summary>
        /// 將List的直行橫列調換 
        /// 直轉橫或橫轉直
        /// </summary>
        public static List<List<double>> GetVerticalData(this List<List<double>> data)
        { 
            // The width of data[0] decides the result, so data[0] must exist. Every other row
            // needs at least that many items, or indexing throws; longer rows are cut to that
            // width. For example, 2 rows of 3 become 3 rows of 2.
            List<List<double>> listDoubles = new List<List<double>>();
            //轉置法需要
            foreach (var item in data[0])
            {
                listDoubles.Add(new List<double>());
            }

            //橫轉直
            for (int j = 0; j < data[0].Count; j++)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    listDoubles[j].Add(data[i][j]);
                }
            }
            return listDoubles;

        }
        /// <summary>
        /// IList<Queue<double>> -> List<List<double>>
        /// </summary>
        public static List<List<double>> QueueToList(this IList<Queue<double>> data)
        {
            List<List<double>> result = new List<List<double>>();
            foreach (var d in data)
            {
                List<double> list = new List<double>();
                // Enumerating a Queue does not dequeue, so the source queues keep their items,
                // read front to back.
                foreach (var dd in d)
                {
                    list.Add(dd);
                }
                result.Add(list);
            }
            return result;
        }
    }
}
