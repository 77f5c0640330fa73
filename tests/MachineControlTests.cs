/*
 * Drives MachineControl without showing it and checks it through controls found by name and
 * through its fields. Reflection reaches the private option dialog field and the protected event
 * raisers. Loaded seeds m_api and loads the controls, which is the state most tests start from.
 * Option tests write the option file only while their body runs, and build the control inside that
 * body.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BradeVel.Drivers.MIT_ALNK;
using Xunit;

public class MachineControlTests
{
	/// <summary>
	/// Find searches nested children too, and [0] throws if no control has the name.
	/// </summary>
	static T Get<T>(MachineControl c, string name) where T : Control
	{
		return (T)c.Controls.Find(name, true)[0];
	}

	static MachineControlOption Option(MachineControl c)
	{
		// The field is read by name, so renaming it breaks these tests at run time rather than at
		// compile time.
		return (MachineControlOption)typeof(MachineControl).GetField("clMachineControlOption", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c);
	}

	static MachineControl Loaded(params string[] keyValues)
	{
		MachineControl c = new MachineControl();
		// Arguments alternate key and value, so an odd count throws on the missing value.
		for(int i = 0; i < keyValues.Length; i += 2)
			c.m_api[keyValues[i]] = keyValues[i + 1];
		c.DoDataExchange(false);
		return c;
	}

	static void Raise(Control ctl, string method, EventArgs e)
	{
		// Calls a protected On method so its event fires as if the user acted.
		typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ctl, new object[] { e });
	}

	// Writes MIT_ALNK.opt beside MIT_ALNK.dll while body runs.
	static void WithOptionFile(string text, Action body)
	{
		// The path is taken beside the loaded assembly, not in the working directory.
		string path = Path.Combine(Path.GetDirectoryName(typeof(MachineControl).Assembly.Location), "MIT_ALNK.opt");
		File.WriteAllText(path, text);
		try
		{
			body();
		}
		finally
		{
			// Deleted in finally so that a failed assertion does not leave the option on for later
			// tests.
			File.Delete(path);
		}
	}

	const string OptionOn = "[PLC_SETTING]\nCpuCheckControl=1\n";

	[Fact]
	public void OpensWithModelRowHiddenAndRowsMovedUp()
	{
		MachineControl c = new MachineControl();
		Assert.False(Get<Panel>(c, "panel1").Visible);
		Assert.Equal(new Point(8, 8), Get<Label>(c, "lStation").Location);
		Assert.Equal(new Point(104, 38), Get<NumericUpDown>(c, "udPlcNo").Location);
		Assert.False(Get<Button>(c, "btOption").Visible);
		Assert.Equal(new Point(8, 72), Get<Button>(c, "Default").Location);
		// Each hidden row is expected to remove 32 pixels: two rows here, one when the option
		// button shows (168 - 32, with Default moved from 72 to 104).
		Assert.Equal(168 - 64, c.Height);
	}

	[Fact]
	public void LoadsAndSavesStationPlcNoAndModel()
	{
		MachineControl c = Loaded("[node],station", "5", "[node],plcno", "12", "[node],model", "1");
		Assert.Equal("5", Get<NumericUpDown>(c, "ndStation").Text);
		Assert.Equal("12", Get<NumericUpDown>(c, "udPlcNo").Text);
		Assert.True(Get<RadioButton>(c, "rdAnN").Checked);

		Get<NumericUpDown>(c, "ndStation").Value = 31;
		Get<NumericUpDown>(c, "udPlcNo").Value = 255;
		Assert.Equal(0u, c.DoDataExchange(true));
		Assert.Equal("31", c.m_api["[node],station"]);
		Assert.Equal("255", c.m_api["[node],plcno"]);
		Assert.Equal("1", c.m_api["[node],model"]);
	}

	[Theory]
	[InlineData("65", "5")]
	[InlineData("x", "5")]
	[InlineData("12", "32")]
	[InlineData("12", "x")]
	public void SavingRefusesValuesOutOfRange(string plcNo, string station)
	{
		MachineControl c = Loaded("[node],station", "5", "[node],plcno", "12");
		// Cleared so that the empty check proves a refused save stores nothing, not even the value
		// that was valid.
		c.m_api.Clear();
		Get<NumericUpDown>(c, "udPlcNo").Text = plcNo;
		Get<NumericUpDown>(c, "ndStation").Text = station;
		// Even when only one spin is bad, both are expected to return to their loaded text.
		Assert.Equal(65535u, c.DoDataExchange(true));
		Assert.Equal("12", Get<NumericUpDown>(c, "udPlcNo").Text);
		Assert.Equal("5", Get<NumericUpDown>(c, "ndStation").Text);
		Assert.Empty(c.m_api);
	}

	[Fact]
	public void SpinningPlcNoSkipsTheGap()
	{
		// PLC numbers 65 to 254 are skipped: up from 64 lands on 255, and down from 255 lands on
		// 64.
		MachineControl c = Loaded("[node],plcno", "64");
		NumericUpDown spin = Get<NumericUpDown>(c, "udPlcNo");
		spin.UpButton();
		Assert.Equal(255m, spin.Value);
		spin.DownButton();
		Assert.Equal(64m, spin.Value);

		spin.Text = "";
		spin.UpButton();
		Assert.Equal("64", spin.Text);
	}

	[Fact]
	public void TypingLetsOnlyDigitsAndControlCharactersThrough()
	{
		MachineControl c = new MachineControl();
		foreach(string name in new string[] { "udPlcNo", "ndStation" })
		{
			foreach(char key in "7\b-a")
			{
				KeyPressEventArgs e = new KeyPressEventArgs(key);
				Raise(Get<NumericUpDown>(c, name), "OnKeyPress", e);
				// Digits and backspace pass, while '-' and letters are expected to be marked
				// handled.
				Assert.Equal(!char.IsDigit(key) && !char.IsControl(key), e.Handled);
			}
		}
	}

	[Fact]
	public void LeavingASpinOutOfRangeShowsTheRangeAndRestores()
	{
		MachineControl c = Loaded("[node],station", "5", "[node],plcno", "12");
		NumericUpDown plcNo = Get<NumericUpDown>(c, "udPlcNo");
		NumericUpDown station = Get<NumericUpDown>(c, "ndStation");
		TextWriter error = Console.Error;
		StringWriter written = new StringWriter();
		Console.SetError(written);
		try
		{
			plcNo.Text = "255";
			// 255 is in range and 100 falls in the gap, so only the second leave fails.
			Assert.True(c.EventLeaveSpin(plcNo));
			plcNo.Text = "100";
			Assert.False(c.EventLeaveSpin(plcNo));
			station.Text = "40";
			// Raising Leave checks that the handler is wired, not only that EventLeaveSpin works.
			Raise(station, "OnLeave", EventArgs.Empty);
		}
		finally
		{
			Console.SetError(error);
		}
		// The PLC range names both parts, "0 - 64" and "255".
		Assert.Contains("0 - 64, 255", written.ToString());
		Assert.Contains("0 - 31", written.ToString());
		// Both are restored through DDX_Text from m_api, which still holds the loaded values.
		Assert.Equal("12", plcNo.Text);
		Assert.Equal("5", station.Text);
	}

	[Fact]
	public void DefaultButtonStoresAndShowsTheDefaults()
	{
		MachineControl c = Loaded("[node],station", "5", "[node],plcno", "12");
		// Defaults are set after loading, since the button reads m_DefaultTbl only when clicked.
		c.m_DefaultTbl["[node],station"] = "0";
		c.m_DefaultTbl["[node],plcno"] = "255";
		Get<Button>(c, "Default").PerformClick();
		Assert.Equal("255", c.m_api["[node],plcno"]);
		Assert.Equal("0", Get<NumericUpDown>(c, "ndStation").Text);
		Assert.Equal("255", Get<NumericUpDown>(c, "udPlcNo").Text);
	}

	[Fact]
	public void SummaryListsStationAndPlcNo()
	{
		MachineControl c = new MachineControl();
		c.m_api["[node],station"] = "5";
		c.m_api["[node],plcno"] = "12";
		c.m_IsSummary = true;
		c.DoDataExchange(false);
		Assert.Equal(new ArrayList { "Station No: 5", "PLC No: 12" }, c.m_Summary);
	}

	[Theory]
	[InlineData("CpuCheckControl=1", true)]
	[InlineData("CpuCheckControl=0", false)]
	[InlineData("Other=1", false)]
	public void OptionFileShowsTheOptionButton(string line, bool shown)
	{
		WithOptionFile("[PLC_SETTING]\n" + line + "\n", delegate
		{
			MachineControl c = new MachineControl();
			// Only CpuCheckControl=1 under the section shows the button.
			Assert.Equal(shown, Get<Button>(c, "btOption").Visible);
			if(shown)
			{
				Assert.Equal(new Point(8, 72), Get<Button>(c, "btOption").Location);
				Assert.Equal(new Point(8, 104), Get<Button>(c, "Default").Location);
				Assert.Equal(168 - 32, c.Height);
			}
		});
	}

	// Clicks the Option button; while the dialog is open, changes both values and closes it with the named button.
	static MachineControlOption ChangeInDialog(MachineControl c, string button, out bool seriesEnabled)
	{
		MachineControlOption dialog = Option(c);
		bool enabled = true;
		// ShowDialog blocks, so a Windows Forms timer ticks inside its message loop to act on the
		// open dialog.
		Timer timer = new Timer();
		timer.Interval = 100;
		timer.Tick += delegate
		{
			timer.Stop();
			// Read before unchecking, so it reports the state the dialog opened with.
			enabled = dialog.cbSeries.Enabled;
			dialog.chEnableCpuCheckCommand.Checked = false;
			dialog.cbSeries.SelectedIndex = 1;
			((Button)dialog.Controls[button]).PerformClick();
		};
		timer.Start();
		// Returns only after the timer's button click has closed the dialog.
		Get<Button>(c, "btOption").PerformClick();
		seriesEnabled = enabled;
		return dialog;
	}

	[Fact]
	public void OptionDialogKeepsValuesOnOkOnly()
	{
		WithOptionFile(OptionOn, delegate
		{
			MachineControl c = Loaded();
			bool seriesEnabled;
			MachineControlOption dialog = ChangeInDialog(c, "btCancel", out seriesEnabled);
			// Cancel is expected to put back the values that were in effect before the dialog
			// opened.
			Assert.False(seriesEnabled);
			Assert.True(dialog.chEnableCpuCheckCommand.Checked);
			Assert.Equal(0, dialog.cbSeries.SelectedIndex);

			ChangeInDialog(c, "btOK", out seriesEnabled);
			// The same dialog instance serves every click, so OK keeps the changes in it.
			Assert.False(dialog.chEnableCpuCheckCommand.Checked);
			Assert.Equal(1, dialog.cbSeries.SelectedIndex);
		});
	}

	[Fact]
	public void SavesAndLoadsTheUserOptions()
	{
		WithOptionFile(OptionOn, delegate
		{
			MachineControl c = Loaded();
			Assert.True(Option(c).chEnableCpuCheckCommand.Checked);
			c.DoDataExchange(true);
			// A save of the checked box stores "0", and a loaded "1" unchecks it, so "0" means
			// checked.
			Assert.Equal("0", c.m_api["[node],CpuCheckCmd"]);
			Assert.Equal("0", c.m_api["[node],PlcSeries"]);

			c = Loaded("[node],CpuCheckCmd", "1", "[node],PlcSeries", "1");
			Assert.False(Option(c).chEnableCpuCheckCommand.Checked);
			Assert.Equal(1, Option(c).cbSeries.SelectedIndex);
			c.DoDataExchange(true);
			Assert.Equal("1", c.m_api["[node],CpuCheckCmd"]);
			Assert.Equal("1", c.m_api["[node],PlcSeries"]);
		});
	}

	[Fact]
	public void SummaryHasTheSeriesOnlyWhenTheCpuCheckIsOff()
	{
		WithOptionFile(OptionOn, delegate
		{
			foreach(string cpuCheck in new string[] { "0", "1" })
			{
				MachineControl c = new MachineControl();
				c.m_api["[node],CpuCheckCmd"] = cpuCheck;
				c.m_api["[node],PlcSeries"] = "1";
				c.m_IsSummary = true;
				c.DoDataExchange(false);
				// "0" shows as ON and ends the summary, while "1" shows OFF followed by the
				// series, in line with the series being greyed while checked.
				if(cpuCheck == "0")
					Assert.Equal("CPU check command: ON", c.m_Summary[c.m_Summary.Count - 1]);
				else
					Assert.Equal(new object[] { "CPU check command: OFF", "PLC series: QnA series" }, c.m_Summary.GetRange(c.m_Summary.Count - 2, 2).ToArray());
			}
		});
	}
}
