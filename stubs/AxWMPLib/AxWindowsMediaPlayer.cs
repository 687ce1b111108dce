// Stand-in for the Windows Media Player ActiveX control (AxWMPLib.AxWindowsMediaPlayer), a host
// program this machine lacks. It keeps the URL it is handed and shows it; it plays nothing.
using System.ComponentModel;
using System.Windows.Forms;

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : Control, ISupportInitialize
    {
        private string url;

        /// <summary>The media the player is pointed at.</summary>
        public string URL
        {
            get { return url; }
            set { url = value; Text = value; Invalidate(); }
        }

        /// <summary>The control's saved state, as the designer hands it in from the form's resources.</summary>
        public AxHost.State OcxState { get; set; }

        public void BeginInit() { }

        public void EndInit() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
}
