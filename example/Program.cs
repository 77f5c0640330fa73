// Does the driver editor's part for MachineControl: loads a node's settings from a file of
// key=value lines, shows the control in a dialog, writes the settings back on OK and prints
// the summary of what is stored.
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BradeVel.Drivers.MIT_ALNK;

namespace BradeVel.Drivers.MIT_ALNK.Example
{
	/// <summary>
	/// Runs MachineControl outside its host by parsing key=value lines into the Hashtable the
	/// control uses as m_api, and by seeding the node defaults that SetDefaultValue copies. The
	/// loaded control is hosted in a fixed dialog with OK and Cancel beneath it. OK closes the
	/// dialog only when DoDataExchange(true) returns 0, and only then is the file rewritten. A
	/// second control in summary mode then reads the same table and prints its lines whether the
	/// dialog was accepted or not.
	/// </summary>
	class Program
	{
		[STAThread]
		static int Main(string[] args)
		{
			// The one path is both read and rewritten, and exit code 2 marks a wrong argument
			// count.
			if(args.Length != 1)
			{
				Console.Error.WriteLine("usage: mono Example.exe <settings file>");
				return 2;
			}

			Hashtable settings = new Hashtable();
			foreach(string line in File.ReadAllLines(args[0]))
			{
				// Only the first '=' splits, so "a=b=c" gives key "a" and value "b=c". Lines
				// without '=', or starting with it, are skipped, and a repeated key keeps its last
				// value.
				int i = line.IndexOf('=');
				if(i > 0)
					settings[line.Substring(0, i)] = line.Substring(i + 1);
			}

			MachineControl control = new MachineControl();
			// The control reads and writes this same table, so an accepted save changes settings
			// in place.
			control.m_api = settings;
			// The defaults of the driver definition.
			control.m_DefaultTbl["[node],station"] = "0";
			control.m_DefaultTbl["[node],plcno"] = "255";
			control.m_DefaultTbl["[node],CpuCheckCmd"] = "0";
			control.m_DefaultTbl["[node],PlcSeries"] = "0";
			// Keys missing from the file leave each control at its own initial value, because
			// DDX_Text only sets text when the key is present.
			control.DoDataExchange(false);

			Form dialog = new Form();
			Button btOK = new Button();
			Button btCancel = new Button();
			btOK.Text = "OK";
			btOK.Location = new Point(control.Width - 168, control.Height + 8);
			btOK.Click += delegate
			{
				// Any nonzero result leaves DialogResult unset, so a refused save keeps the dialog
				// open.
				if(control.DoDataExchange(true) == 0)
					dialog.DialogResult = DialogResult.OK;
			};
			btCancel.Text = "Cancel";
			btCancel.DialogResult = DialogResult.Cancel;
			btCancel.Location = new Point(control.Width - 84, control.Height + 8);
			dialog.Text = "MIT_ALNK";
			dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
			dialog.ClientSize = new Size(control.Width, control.Height + 40);
			dialog.Controls.Add(control);
			dialog.Controls.Add(btOK);
			dialog.Controls.Add(btCancel);
			// Enter takes the same checked path as clicking OK.
			dialog.AcceptButton = btOK;
			dialog.CancelButton = btCancel;

			if(dialog.ShowDialog() == DialogResult.OK)
			{
				ArrayList lines = new ArrayList();
				foreach(DictionaryEntry entry in settings)
					lines.Add(entry.Key + "=" + entry.Value);
				// Sorting gives a stable file order, since Hashtable enumeration order is
				// unspecified.
				lines.Sort();
				File.WriteAllLines(args[0], (string[])lines.ToArray(typeof(string)));
			}

			// After Cancel this prints the file's content, because edits in the dialog were never
			// saved into settings.
			MachineControl summary = new MachineControl();
			summary.m_api = settings;
			summary.m_IsSummary = true;
			summary.DoDataExchange(false);
			foreach(string line in summary.m_Summary)
				Console.WriteLine(line);
			return 0;
		}
	}
}
