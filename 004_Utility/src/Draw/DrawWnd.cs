/*
 * Draws lines and arrows on a Graphics. An arrow is the line itself plus two wing lines that run
 * from points beside the line, near its end, to the end point. Line holds two integer points and
 * computes their Euclidean length.
 */
using System;
using System.Drawing;

namespace Utility.Draw
{
    public class DrawWnd
    {
        public static void DrawLine(Graphics g, Line line, Pen pen)
        {
            g.DrawLine(pen, line.SPoint, line.EPoint);
        }

        public static void DrawArrow(Graphics g, Line line, Pen pen)
        {
            Line outLine1, outLine2;
            // Head length and head width are both fixed at 10 pixels.
            GetArrowLines(line, 10, 10, out outLine1, out outLine2);
            DrawLine(g, line, pen);
            DrawLine(g, outLine1, pen);
            DrawLine(g, outLine2, pen);
        }

        /// <summary>
        /// 根据源直线和想要的出来的箭头的大小获取箭头直线的位置
        /// </summary>
        /// <param name="line">源直线</param>
        /// <param name="headLenght">箭头两条直线长度(一般以x轴方向来绘制吧)</param>
        /// <param name="headWidth">箭头宽度</param>
        /// <param name="outLine1">箭头直线1输出</param>
        /// <param name="outLine2">箭头直线2输出</param>
        public static void GetArrowLines(Line line, double headLenght, double headWidth, out Line outLine1, out Line outLine2)
        {
            // u is the unit direction. Each wing starts headLenght back from the end and
            // headWidth/2 to one side along the perpendicular (uy, -ux). Example: (0,0) to (100,0)
            // with 10 and 10 gives a base at (90,0) and wings starting at (90,-5) and (90,5). With
            // equal end points the length is 0 and the unit components are NaN.
            double length = line.Length;
            double x_unitLength = (line.EPoint.X - line.SPoint.X) / length;
            double y_unitLength = (line.EPoint.Y - line.SPoint.Y) / length;
            double E1 = line.SPoint.X + (length - headLenght) * x_unitLength + headWidth / 2.0 * y_unitLength;
            double E2 = line.SPoint.Y + (length - headLenght) * y_unitLength - headWidth / 2.0 * x_unitLength;
            double T1 = line.SPoint.X + (length - headLenght) * x_unitLength - headWidth / 2.0 * y_unitLength;
            double T2 = line.SPoint.Y + (length - headLenght) * y_unitLength + headWidth / 2.0 * x_unitLength;
            // The int casts truncate the wing coordinates toward zero.
            outLine1 = new Line
            {
                SPoint = new Point((int)E1, (int)E2),
                EPoint = line.EPoint
            };
            outLine2 = new Line
            {
                SPoint = new Point((int)T1, (int)T2),
                EPoint = line.EPoint
            };
        }
    }

    public class Line
    {
        Point _sPoint;
        Point _ePoint;
        public Point SPoint
        {
            get { return _sPoint; }
            set { _sPoint = value; }
        }
        public Point EPoint
        {
            get { return _ePoint; }
            set { _ePoint = value; }
        }

        public Line()
        {
            // A new Line runs from (0,0) to (100,100) until its points are set.
            SPoint = new Point(0, 0);
            EPoint = new Point(100, 100);
        }

        /// <summary>
        /// 线的长度
        /// </summary>
        public double Length
        {
            get
            {
                return Math.Sqrt((SPoint.X-EPoint.X)*(SPoint.X-EPoint.X)+(SPoint.Y-EPoint.Y)*(SPoint.Y-EPoint.Y));
            }
        }
    }

}
