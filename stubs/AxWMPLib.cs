// Stand-in for the Windows Media Player ActiveX control (AxWMPLib). Playing a file is a renderer's
// work, so this plain control only keeps the file it is given and shows that file's name.
using System.ComponentModel;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : Label, ISupportInitialize
    {
        private string url = "";

        public AxWindowsMediaPlayer()
        {
            BackColor = Color.Black;
            ForeColor = Color.White;
            TextAlign = ContentAlignment.MiddleCenter;
        }

        public string URL
        {
            get { return url; }
            set { url = value; Text = Path.GetFileName(value); }
        }

        public AxHost.State OcxState { get; set; }

        public WMPControls Ctlcontrols { get; } = new WMPControls();

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }

    public class WMPControls
    {
        // Nothing is played, so there is nothing to stop.
        public void stop() { }
    }
}
