/*
 * Closes through the DialogResult of its OK and Cancel buttons, which are also bound to Enter and
 * Escape. cbSeries is a drop-down list, so it can only hold one of its two items, and checking the
 * box disables it.
 */
using System;
using System.Windows.Forms;

namespace BradeVel.Drivers.MIT_ALNK
{
	/// <summary>
	/// User option dialog of MachineControl: the CPU check command and the PLC series.
	/// </summary>
	public class MachineControlOption : Form
	{
		public System.Windows.Forms.Label lbSeries;
		public System.Windows.Forms.ComboBox cbSeries;
		public System.Windows.Forms.CheckBox chEnableCpuCheckCommand;
		private System.Windows.Forms.Button btOK;
		private System.Windows.Forms.Button btCancel;

		public MachineControlOption()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lbSeries = new System.Windows.Forms.Label();
			this.cbSeries = new System.Windows.Forms.ComboBox();
			this.chEnableCpuCheckCommand = new System.Windows.Forms.CheckBox();
			this.btOK = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// chEnableCpuCheckCommand
			// 
			this.chEnableCpuCheckCommand.Location = new System.Drawing.Point(8, 8);
			this.chEnableCpuCheckCommand.Name = "chEnableCpuCheckCommand";
			this.chEnableCpuCheckCommand.Size = new System.Drawing.Size(224, 24);
			this.chEnableCpuCheckCommand.TabIndex = 0;
			this.chEnableCpuCheckCommand.Text = "CPU check command";
			this.chEnableCpuCheckCommand.CheckedChanged += new System.EventHandler(this.chEnableCpuCheckCommand_CheckedChanged);
			// 
			// lbSeries
			// 
			this.lbSeries.Location = new System.Drawing.Point(8, 43);
			this.lbSeries.Name = "lbSeries";
			this.lbSeries.Size = new System.Drawing.Size(88, 16);
			this.lbSeries.TabIndex = 1;
			this.lbSeries.Text = "PLC series";
			// 
			// cbSeries
			// 
			this.cbSeries.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSeries.Items.AddRange(new object[] {
														  "A series",
														  "QnA series"});
			this.cbSeries.Location = new System.Drawing.Point(104, 40);
			this.cbSeries.Name = "cbSeries";
			this.cbSeries.Size = new System.Drawing.Size(128, 20);
			this.cbSeries.TabIndex = 2;
			// 
			// btOK
			// 
			this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btOK.Location = new System.Drawing.Point(72, 72);
			this.btOK.Name = "btOK";
			this.btOK.Size = new System.Drawing.Size(75, 23);
			this.btOK.TabIndex = 3;
			this.btOK.Text = "OK";
			// 
			// btCancel
			// 
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(157, 72);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(75, 23);
			this.btCancel.TabIndex = 4;
			this.btCancel.Text = "Cancel";
			// 
			// MachineControlOption
			// 
			this.AcceptButton = this.btOK;
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(240, 104);
			this.Controls.Add(this.chEnableCpuCheckCommand);
			this.Controls.Add(this.lbSeries);
			this.Controls.Add(this.cbSeries);
			this.Controls.Add(this.btOK);
			this.Controls.Add(this.btCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MachineControlOption";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Option";
			this.ResumeLayout(false);
		}

		// While the CPU check command is on, the series has no effect and is not editable.
		private void chEnableCpuCheckCommand_CheckedChanged(object sender, System.EventArgs e)
		{
			cbSeries.Enabled = !chEnableCpuCheckCommand.Checked;
		}
	}
}
