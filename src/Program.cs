/*
 * Starts the program on an STA thread with visual styles and GDI text rendering, and runs MainForm
 * until it closes.
 */
#region Using directives

using System;
using System.Windows.Forms;

#endregion

namespace monitor
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm());
		}
	}
}
