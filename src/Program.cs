using System;
using System.Windows.Forms;

namespace Draw2
{
	/// <summary>
	/// Starts the editor with an empty drawing.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new MainForm());
		}
	}
}
