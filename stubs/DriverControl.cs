// Stand-in for the driver editor's base class DriverControl. The editor program that hosts
// driver controls can't be had; this plain replacement gives MachineControl the members it
// uses and the fields the host fills and reads.
using System;
using System.Collections;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	public class DriverControl : UserControl
	{
		public Hashtable m_api = new Hashtable();			// property key -> string value
		public Hashtable m_TitleTbl = new Hashtable();		// property key -> caption
		public Hashtable m_Event = new Hashtable();			// control -> property key of its last DDX_Text
		public Hashtable m_DefaultTbl = new Hashtable();	// defaults of the host's driver definition
		public bool m_IsSummary;
		public ArrayList m_Summary = new ArrayList();

		public virtual uint DoDataExchange(bool bSave)
		{
			return 0;
		}

		protected Control ControlGet(string name)
		{
			Control[] found = Controls.Find(name, true);
			return found.Length == 0 ? null : found[0];
		}

		protected void ControlShow(string name, bool bShow)
		{
			ControlGet(name).Visible = bShow;
		}

		protected void DDX_Text(bool bSave, Control ctl, string key)
		{
			m_Event[ctl] = key;
			if(bSave)
			{
				m_api[key] = ctl.Text;
				return;
			}
			if(m_api[key] != null)
			{
				ctl.Text = m_api[key].ToString();
				NumericUpDown spin = ctl as NumericUpDown;
				decimal value;
				if(spin != null && InRange(spin, out value))
					spin.Value = value;
			}
			AddControlSummary(ctl, key, ctl.Text);
		}

		protected void DDX_Radio(bool bSave, RadioButton radio, string key, string value)
		{
			if(bSave)
			{
				if(radio.Checked)
					m_api[key] = value;
				return;
			}
			if(m_api[key] != null && m_api[key].ToString() == value)
				radio.Checked = true;
			if(radio.Checked)
				AddControlSummary(radio, key, radio.Text);
		}

		protected void DDX_Combo(bool bSave, ComboBox combo, string key, string[] values)
		{
			if(bSave)
			{
				m_api[key] = values[combo.SelectedIndex];
				return;
			}
			int index = m_api[key] == null ? -1 : Array.IndexOf(values, m_api[key].ToString());
			if(index >= 0)
				combo.SelectedIndex = index;
			AddControlSummary(combo, key, combo.Text);
		}

		private void AddControlSummary(Control ctl, string key, string value)
		{
			if(ctl.Visible)
				AddSummary(m_TitleTbl[key] as string, value);
		}

		protected void AddSummary(string title, string value)
		{
			if(m_IsSummary)
				m_Summary.Add(string.Format("{0}: {1}", title, value));
		}

		// The editor checks a spin control when it loses focus.
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if(e.Control is NumericUpDown)
				e.Control.Leave += delegate(object sender, EventArgs args) { EventLeaveSpin(sender); };
		}

		public virtual bool EventLeaveSpin(object sender)
		{
			NumericUpDown spin = sender as NumericUpDown;
			decimal value;
			if(spin == null || InRange(spin, out value))
				return true;
			ShowRangeError(string.Format(GetRangeFormat(), spin.Minimum, spin.Maximum));
			if(m_Event[sender] != null)
				DDX_Text(false, spin, m_Event[sender].ToString());
			return false;
		}

		// Whether the spin's text is a number from its Minimum to its Maximum.
		private static bool InRange(NumericUpDown spin, out decimal value)
		{
			return decimal.TryParse(spin.Text, out value) && spin.Minimum <= value && value <= spin.Maximum;
		}

		protected string GetRangeFormat()
		{
			return "{0} - {1}";
		}

		protected void ShowRangeError(string range)
		{
			Console.Error.WriteLine("Enter a value in the range {0}.", range);
		}

		protected void SetDefaultValue(bool bShow)
		{
			foreach(DictionaryEntry entry in m_DefaultTbl)
				m_api[entry.Key] = entry.Value;
			if(bShow)
				DoDataExchange(false);
		}
	}
}
