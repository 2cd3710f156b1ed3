/*
 * Enables visual styles, runs an update check, then runs the main window until it closes.
 */
using System;
using System.Windows.Forms;
using Scheduler;

namespace Sheduler
{
	internal static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Support.CheckForUpdate();
			Application.Run(new MainForm());
		}
	}
}
