/*
 * Defines EventArgs payloads for the application's events and cross-thread helpers: a bitmap with
 * a source id, a plain message, a status-strip item update, a textbox paired with a message, a
 * control recoloring, an x/y/angle reading and a list of data objects. Nofify builds or consumes
 * ShowStatusStripEventArgs, AsyControlShowArg, KeyDataEventArgs and DataArriveArgs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace obroTia
{
    public class ImageEventArgs : EventArgs
    {
        public Bitmap Image { get; private set; }
        public int ImageSourceId { get; private set; }
        public ImageEventArgs(Bitmap bmp)
        {
            this.Image = bmp;
            // A single-argument construction tags the image with source id 0.
            ImageSourceId = 0;
        }
        public ImageEventArgs(Bitmap bmp,int id)
        {
            this.Image = bmp;
            ImageSourceId = id;
        }

    }

    public class ShowInforEventArgs:EventArgs
    {
        public static readonly String CompanyName="示例企业";
        public static readonly string CompanyAddress = "示例市示例路1号";
        private string message;
        /// <summary>
        /// The message is only readable through GetMessage; there is no property.
        /// </summary>
        public ShowInforEventArgs(string msg)
        {
            this.message = msg;
        }

        public string GetMessage()
        {
            return this.message;
        }
    }
    public class ShowStatusStripEventArgs:EventArgs
    {
        /// <summary>
        /// Index selects the status-strip item, and Param supplies its text through ToString.
        /// </summary>
        public Object Param { set; get; }
        public int Index { set; get; }
        public Color BackColor { set; get; }
        public ShowStatusStripEventArgs(int index,Object param,Color color)
        {
            this.Param = param;
            this.Index = index;
            this.BackColor = color;
        }
        public ShowStatusStripEventArgs(int index,Object param)
        {
            this.Param = param;
            this.Index = index;
            // When no color is given, the item is painted AntiqueWhite.
            this.BackColor = Color.AntiqueWhite;
        }
    }
    public class MyShowEventArg:EventArgs
    {
        public string msg;
        public TextBox textControl;
        public MyShowEventArg(TextBox obj,string msgtemp)
        {
            this.textControl = obj;
            this.msg = msgtemp;
        }
    }
    public class AsyControlShowArg:EventArgs
    {
        public Control Ctrl { set; get; }
        public Color BackColor { set; get; }
        public Color FrontColor { set; get; }
        public string Text { set; get; }

        /// <summary>
        /// The text default of "" tells OnAsyControlShow to leave the control's existing text
        /// unchanged.
        /// </summary>
        public AsyControlShowArg(Control ctrl, Color backColor, Color frontColor, string text="")
        {
            this.Ctrl = ctrl;
            this.BackColor = backColor;
            this.FrontColor = frontColor;
            this.Text = text;
        }
    }
    public class KeyDataEventArgs:EventArgs
    {
        /// <summary>
        /// The setters are private, so X, Y and Angle are fixed at construction.
        /// </summary>
        public double X { private set; get; }
        public double Y { private set; get; }
        public double Angle { private set; get; }
        public KeyDataEventArgs(double x,double y,double angle)
        {
            this.X = x;
            this.Y = y;
            this.Angle = angle;
        }
    }
    public class DataArriveArgs:EventArgs
    {
        public List<object> Objs { set; get; }
        public DataArriveArgs(List<object> temp)
        {
            // Stores the caller's list reference as given; later changes to that list show through
            // Objs.
            this.Objs = temp;
        }
    }
}
