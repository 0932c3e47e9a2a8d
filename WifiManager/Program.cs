/*
 * Starts the application: if the folder C:\SBGuidance exists, it only shows an upgrade warning and
 * exits; otherwise it runs the main form with a Controller whose mode depends on whether a
 * -selvodex argument was passed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using WifiManager.Forms;

namespace WifiManager
{
	static class Program
	{
		private const string ARG_SELVODEX = "-selvodex";
		
		[STAThread]
		static void Main(string[] args)
		{
			if (Directory.Exists(@"C:\SBGuidance"))
				MessageBox.Show("Upgrade your system to SBGuidance 4.x!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			else
			{
				bool selvodexMode = Array.Find(args, selvodexArg) != null;
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
				Application.Run(new frmMain(new Controller(selvodexMode)));
			}
		}
		
		static bool selvodexArg(String s)
		{
			// The argument is lowercased first, so "-SELVODEX" also turns the mode on.
			return s.ToLower().Equals(ARG_SELVODEX);
		}
	}
}
