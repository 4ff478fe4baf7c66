/*
 * Menu item that carries a culture, a directory string and an integer image index alongside the
 * standard text, image and click handler. These values are set in the constructor and can be
 * replaced through the properties; the item itself does nothing with them.
 */
using System;
using System.Windows.Forms;

namespace monitor
{
    internal class MyToolStripItem : ToolStripMenuItem
    {
        private System.Globalization.CultureInfo cultureInfo;
        public System.Globalization.CultureInfo CultureInfo
        {
            get { return cultureInfo; }
            set { cultureInfo = value; }
        }

        private string dir;
        public string Dir
        {
            get { return dir; }
            set { dir = value; }
        }

        private int myImageIndex;
        public int MyImageIndex
        {
            get { return myImageIndex; }
            set { myImageIndex = value; }
        }

        public MyToolStripItem(string text, System.Drawing.Image image, EventHandler onClick,
            System.Globalization.CultureInfo cultureInfo, string dir, int myImageIndex)
            : base(text, image, onClick)
        {
            this.cultureInfo = cultureInfo;
            this.dir = dir;
            this.myImageIndex = myImageIndex;
        }
    }
}
