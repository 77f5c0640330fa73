/*
 * Builds a settings panel for one PLC node, with a station number spinner, a PLC number spinner, a
 * hidden model radio pair and an optional option dialog. The constructor hides the model controls
 * and shifts the remaining controls up. It then shrinks the panel and shows the option button only
 * when an INI file next to the assembly enables it. DoDataExchange validates on save, then moves
 * values through the base DDX helpers. It caches the last good numbers in iPlcNo and iStation,
 * which the handlers use to restore bad input.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using System.Runtime.InteropServices;



namespace BradeVel.Drivers.MIT_ALNK
{
	/// <summary>
	/// MachineControl の概要の説明です。
	/// </summary>
	public class MachineControl : DriverControl
	{
		private System.Windows.Forms.Button Default;
		private System.Windows.Forms.Label PLCNo;
		private System.Windows.Forms.NumericUpDown udPlcNo;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.RadioButton rdAnA;
		private System.Windows.Forms.Label lbPlcModel;
		private System.Windows.Forms.RadioButton rdAnN;
		private System.Windows.Forms.Label lStation;
		/// <summary>
		/// Last PLC number read by DoDataExchange; restores udPlcNo when its text is empty or
		/// invalid.
		/// </summary>
		private int iPlcNo;
		private System.Windows.Forms.NumericUpDown ndStation;
		private int iStation;
		private System.Windows.Forms.Button btOption;
		private uint uiSeries;
		private MachineControlOption clMachineControlOption;
		/// <summary>
		/// Set by UserOptionFileExists and then passed to GetPrivateProfileInt as the INI path.
		/// </summary>
		public string strUserOptionpFilePath;

		private string DefStation = "station";
		private string DefPlcNo = "plcno";
		private bool bEnableCpuCheckCommand = true;

		public MachineControl()
		{
			//
			// Windows.Forms クラス デザイナ サポートに必要なコンストラクタです。
			//
			InitializeComponent();

			// Title keys use the same "[node],name" format as the DDX property keys, so each key
			// pairs a stored property with its label text.
			m_TitleTbl[string.Format("[node],{0}", "model")] = lbPlcModel.Text;
			m_TitleTbl[string.Format("[node],{0}", DefPlcNo)] = PLCNo.Text;
			m_TitleTbl[string.Format("[node],{0}", DefStation)] = lStation.Text;
			ControlShow("panel1", false);
			ControlShow("lbPlcModel", false);
			ControlShow("rdAnA", false);
			ControlShow("rdAnN", false);

			// One dialog instance lives as long as this control and is disposed in Dispose;
			// btOption_Click restores its values on cancel.
			clMachineControlOption = new MachineControlOption();
			clMachineControlOption.cbSeries.SelectedIndex = ( int )uiSeries;
			clMachineControlOption.chEnableCpuCheckCommand.Checked = bEnableCpuCheckCommand;


			m_TitleTbl[string.Format("[node],{0}", "CpuCheckCmd")] = clMachineControlOption.chEnableCpuCheckCommand.Text;
			m_TitleTbl[string.Format("[node],{0}", "PlcSeries")] = clMachineControlOption.lbSeries.Text;

			// ユーザオプション
			ControlShow("btOption", false);
			if(UserOptionFileExists())
			{
				// GetPrivateProfileInt returns the default 0 when the key is missing, so the
				// button appears only for an explicit 1.
				if(GetPrivateProfileInt("PLC_SETTING", "CpuCheckControl", 0, strUserOptionpFilePath) == 1)
				{
					ControlShow("btOption", true);
				}
			}

			// 移動距離(Offset)を求める
			Point pntOffset;
			Control CntrlFirst = ControlGet("lbPlcModel");
			Control CntrlSecond = ControlGet("lStation");

			Point pnt = CntrlFirst.Location;

			pntOffset = CntrlSecond.Location;

			// The offset is lStation minus lbPlcModel; for example, the model at (10,10) and the
			// station at (10,40) gives (0,30), and each listed control moves up 30 into the hidden
			// model area.
			pntOffset.X -= pnt.X;
			pntOffset.Y -= pnt.Y;

			// NNスタンダードタイプのコントロールのセットアップ開始位置の設定
			string[] ctlName = {
									"lStation",
									"ndStation",
									"PLCNo",
									"udPlcNo",
									"btOption",
									"Default",
									null
							   };
			Control ctl;

			// The null entry ends the loop.
			for(int i=0; ctlName[i] != null; i++)
			{
				ctl = ControlGet(ctlName[i]);
				pnt = new Point(ctl.Location.X - pntOffset.X, ctl.Location.Y - pntOffset.Y);
				ctl.Location = pnt;
			}

			// ユーザオプションを使用しない場合はコントロールの位置と
			// コントロールの存在するサイズを変更する
			if(!btOption.Visible)
			{
				// Default is read before it takes btOption's place, and that gap is added to the
				// offset so the height shrinks further.
				pntOffset.Y += (Default.Location.Y - btOption.Location.Y);
				Default.Location = btOption.Location;
			}

			Size = new Size(this.Size.Width, this.Size.Height - pntOffset.Y);
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
				// The option dialog is owned here and is not in components, so it is disposed
				// separately.
				clMachineControlOption.Dispose();
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード 

		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容をコード エディタで 
		/// 変更しないでください。
		/// </summary>
		private void InitializeComponent() 
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( MachineControl ) );
			this.Default = new System.Windows.Forms.Button();
			this.PLCNo = new System.Windows.Forms.Label();
			this.udPlcNo = new System.Windows.Forms.NumericUpDown();
			this.panel1 = new System.Windows.Forms.Panel();
			this.rdAnA = new System.Windows.Forms.RadioButton();
			this.lbPlcModel = new System.Windows.Forms.Label();
			this.rdAnN = new System.Windows.Forms.RadioButton();
			this.lStation = new System.Windows.Forms.Label();
			this.ndStation = new System.Windows.Forms.NumericUpDown();
			this.btOption = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.udPlcNo)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ndStation)).BeginInit();
			this.SuspendLayout();
			// 
			// Default
			// 
			this.Default.AccessibleDescription = resources.GetString( "Default.AccessibleDescription" );
			this.Default.AccessibleName = resources.GetString( "Default.AccessibleName" );
			this.Default.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "Default.Anchor" ) ) );
			this.Default.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "Default.BackgroundImage" ) ) );
			this.Default.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "Default.Dock" ) ) );
			this.Default.Enabled = ( (bool)( resources.GetObject( "Default.Enabled" ) ) );
			this.Default.FlatStyle = ( (System.Windows.Forms.FlatStyle)( resources.GetObject( "Default.FlatStyle" ) ) );
			this.Default.Font = ( (System.Drawing.Font)( resources.GetObject( "Default.Font" ) ) );
			this.Default.Image = ( (System.Drawing.Image)( resources.GetObject( "Default.Image" ) ) );
			this.Default.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "Default.ImageAlign" ) ) );
			this.Default.ImageIndex = ( (int)( resources.GetObject( "Default.ImageIndex" ) ) );
			this.Default.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "Default.ImeMode" ) ) );
			this.Default.Location = ( (System.Drawing.Point)( resources.GetObject( "Default.Location" ) ) );
			this.Default.Name = "Default";
			this.Default.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "Default.RightToLeft" ) ) );
			this.Default.Size = ( (System.Drawing.Size)( resources.GetObject( "Default.Size" ) ) );
			this.Default.TabIndex = ( (int)( resources.GetObject( "Default.TabIndex" ) ) );
			this.Default.Text = resources.GetString( "Default.Text" );
			this.Default.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "Default.TextAlign" ) ) );
			this.Default.Visible = ( (bool)( resources.GetObject( "Default.Visible" ) ) );
			this.Default.Click += new System.EventHandler(this.Default_Click);
			// 
			// PLCNo
			// 
			this.PLCNo.AccessibleDescription = resources.GetString( "PLCNo.AccessibleDescription" );
			this.PLCNo.AccessibleName = resources.GetString( "PLCNo.AccessibleName" );
			this.PLCNo.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "PLCNo.Anchor" ) ) );
			this.PLCNo.AutoSize = ( (bool)( resources.GetObject( "PLCNo.AutoSize" ) ) );
			this.PLCNo.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "PLCNo.Dock" ) ) );
			this.PLCNo.Enabled = ( (bool)( resources.GetObject( "PLCNo.Enabled" ) ) );
			this.PLCNo.Font = ( (System.Drawing.Font)( resources.GetObject( "PLCNo.Font" ) ) );
			this.PLCNo.Image = ( (System.Drawing.Image)( resources.GetObject( "PLCNo.Image" ) ) );
			this.PLCNo.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "PLCNo.ImageAlign" ) ) );
			this.PLCNo.ImageIndex = ( (int)( resources.GetObject( "PLCNo.ImageIndex" ) ) );
			this.PLCNo.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "PLCNo.ImeMode" ) ) );
			this.PLCNo.Location = ( (System.Drawing.Point)( resources.GetObject( "PLCNo.Location" ) ) );
			this.PLCNo.Name = "PLCNo";
			this.PLCNo.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "PLCNo.RightToLeft" ) ) );
			this.PLCNo.Size = ( (System.Drawing.Size)( resources.GetObject( "PLCNo.Size" ) ) );
			this.PLCNo.TabIndex = ( (int)( resources.GetObject( "PLCNo.TabIndex" ) ) );
			this.PLCNo.Text = resources.GetString( "PLCNo.Text" );
			this.PLCNo.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "PLCNo.TextAlign" ) ) );
			this.PLCNo.Visible = ( (bool)( resources.GetObject( "PLCNo.Visible" ) ) );
			// 
			// udPlcNo
			// 
			this.udPlcNo.AccessibleDescription = resources.GetString( "udPlcNo.AccessibleDescription" );
			this.udPlcNo.AccessibleName = resources.GetString( "udPlcNo.AccessibleName" );
			this.udPlcNo.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "udPlcNo.Anchor" ) ) );
			this.udPlcNo.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "udPlcNo.Dock" ) ) );
			this.udPlcNo.Enabled = ( (bool)( resources.GetObject( "udPlcNo.Enabled" ) ) );
			this.udPlcNo.Font = ( (System.Drawing.Font)( resources.GetObject( "udPlcNo.Font" ) ) );
			this.udPlcNo.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "udPlcNo.ImeMode" ) ) );
			this.udPlcNo.Location = ( (System.Drawing.Point)( resources.GetObject( "udPlcNo.Location" ) ) );
			this.udPlcNo.Maximum = new decimal(new int[] {
															 255,
															 0,
															 0,
															 0});
			this.udPlcNo.Name = "udPlcNo";
			this.udPlcNo.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "udPlcNo.RightToLeft" ) ) );
			this.udPlcNo.Size = ( (System.Drawing.Size)( resources.GetObject( "udPlcNo.Size" ) ) );
			this.udPlcNo.TabIndex = ( (int)( resources.GetObject( "udPlcNo.TabIndex" ) ) );
			this.udPlcNo.TextAlign = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "udPlcNo.TextAlign" ) ) );
			this.udPlcNo.ThousandsSeparator = ( (bool)( resources.GetObject( "udPlcNo.ThousandsSeparator" ) ) );
			this.udPlcNo.UpDownAlign = ( (System.Windows.Forms.LeftRightAlignment)( resources.GetObject( "udPlcNo.UpDownAlign" ) ) );
			this.udPlcNo.Visible = ( (bool)( resources.GetObject( "udPlcNo.Visible" ) ) );
			this.udPlcNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.udPlcNo_KeyPress);
			this.udPlcNo.ValueChanged += new System.EventHandler(this.udPlcNo_ValueChanged);
			// 
			// panel1
			// 
			this.panel1.AccessibleDescription = resources.GetString( "panel1.AccessibleDescription" );
			this.panel1.AccessibleName = resources.GetString( "panel1.AccessibleName" );
			this.panel1.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "panel1.Anchor" ) ) );
			this.panel1.AutoScroll = ( (bool)( resources.GetObject( "panel1.AutoScroll" ) ) );
			this.panel1.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "panel1.AutoScrollMargin" ) ) );
			this.panel1.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "panel1.AutoScrollMinSize" ) ) );
			this.panel1.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "panel1.BackgroundImage" ) ) );
			this.panel1.Controls.Add(this.rdAnA);
			this.panel1.Controls.Add(this.lbPlcModel);
			this.panel1.Controls.Add(this.rdAnN);
			this.panel1.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "panel1.Dock" ) ) );
			this.panel1.Enabled = ( (bool)( resources.GetObject( "panel1.Enabled" ) ) );
			this.panel1.Font = ( (System.Drawing.Font)( resources.GetObject( "panel1.Font" ) ) );
			this.panel1.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "panel1.ImeMode" ) ) );
			this.panel1.Location = ( (System.Drawing.Point)( resources.GetObject( "panel1.Location" ) ) );
			this.panel1.Name = "panel1";
			this.panel1.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "panel1.RightToLeft" ) ) );
			this.panel1.Size = ( (System.Drawing.Size)( resources.GetObject( "panel1.Size" ) ) );
			this.panel1.TabIndex = ( (int)( resources.GetObject( "panel1.TabIndex" ) ) );
			this.panel1.Text = resources.GetString( "panel1.Text" );
			this.panel1.Visible = ( (bool)( resources.GetObject( "panel1.Visible" ) ) );
			// 
			// rdAnA
			// 
			this.rdAnA.AccessibleDescription = resources.GetString( "rdAnA.AccessibleDescription" );
			this.rdAnA.AccessibleName = resources.GetString( "rdAnA.AccessibleName" );
			this.rdAnA.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "rdAnA.Anchor" ) ) );
			this.rdAnA.Appearance = ( (System.Windows.Forms.Appearance)( resources.GetObject( "rdAnA.Appearance" ) ) );
			this.rdAnA.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "rdAnA.BackgroundImage" ) ) );
			this.rdAnA.CheckAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "rdAnA.CheckAlign" ) ) );
			this.rdAnA.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "rdAnA.Dock" ) ) );
			this.rdAnA.Enabled = ( (bool)( resources.GetObject( "rdAnA.Enabled" ) ) );
			this.rdAnA.FlatStyle = ( (System.Windows.Forms.FlatStyle)( resources.GetObject( "rdAnA.FlatStyle" ) ) );
			this.rdAnA.Font = ( (System.Drawing.Font)( resources.GetObject( "rdAnA.Font" ) ) );
			this.rdAnA.Image = ( (System.Drawing.Image)( resources.GetObject( "rdAnA.Image" ) ) );
			this.rdAnA.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "rdAnA.ImageAlign" ) ) );
			this.rdAnA.ImageIndex = ( (int)( resources.GetObject( "rdAnA.ImageIndex" ) ) );
			this.rdAnA.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "rdAnA.ImeMode" ) ) );
			this.rdAnA.Location = ( (System.Drawing.Point)( resources.GetObject( "rdAnA.Location" ) ) );
			this.rdAnA.Name = "rdAnA";
			this.rdAnA.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "rdAnA.RightToLeft" ) ) );
			this.rdAnA.Size = ( (System.Drawing.Size)( resources.GetObject( "rdAnA.Size" ) ) );
			this.rdAnA.TabIndex = ( (int)( resources.GetObject( "rdAnA.TabIndex" ) ) );
			this.rdAnA.Text = resources.GetString( "rdAnA.Text" );
			this.rdAnA.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "rdAnA.TextAlign" ) ) );
			this.rdAnA.Visible = ( (bool)( resources.GetObject( "rdAnA.Visible" ) ) );
			// 
			// lbPlcModel
			// 
			this.lbPlcModel.AccessibleDescription = resources.GetString( "lbPlcModel.AccessibleDescription" );
			this.lbPlcModel.AccessibleName = resources.GetString( "lbPlcModel.AccessibleName" );
			this.lbPlcModel.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "lbPlcModel.Anchor" ) ) );
			this.lbPlcModel.AutoSize = ( (bool)( resources.GetObject( "lbPlcModel.AutoSize" ) ) );
			this.lbPlcModel.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "lbPlcModel.Dock" ) ) );
			this.lbPlcModel.Enabled = ( (bool)( resources.GetObject( "lbPlcModel.Enabled" ) ) );
			this.lbPlcModel.Font = ( (System.Drawing.Font)( resources.GetObject( "lbPlcModel.Font" ) ) );
			this.lbPlcModel.Image = ( (System.Drawing.Image)( resources.GetObject( "lbPlcModel.Image" ) ) );
			this.lbPlcModel.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "lbPlcModel.ImageAlign" ) ) );
			this.lbPlcModel.ImageIndex = ( (int)( resources.GetObject( "lbPlcModel.ImageIndex" ) ) );
			this.lbPlcModel.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "lbPlcModel.ImeMode" ) ) );
			this.lbPlcModel.Location = ( (System.Drawing.Point)( resources.GetObject( "lbPlcModel.Location" ) ) );
			this.lbPlcModel.Name = "lbPlcModel";
			this.lbPlcModel.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "lbPlcModel.RightToLeft" ) ) );
			this.lbPlcModel.Size = ( (System.Drawing.Size)( resources.GetObject( "lbPlcModel.Size" ) ) );
			this.lbPlcModel.TabIndex = ( (int)( resources.GetObject( "lbPlcModel.TabIndex" ) ) );
			this.lbPlcModel.Text = resources.GetString( "lbPlcModel.Text" );
			this.lbPlcModel.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "lbPlcModel.TextAlign" ) ) );
			this.lbPlcModel.Visible = ( (bool)( resources.GetObject( "lbPlcModel.Visible" ) ) );
			// 
			// rdAnN
			// 
			this.rdAnN.AccessibleDescription = resources.GetString( "rdAnN.AccessibleDescription" );
			this.rdAnN.AccessibleName = resources.GetString( "rdAnN.AccessibleName" );
			this.rdAnN.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "rdAnN.Anchor" ) ) );
			this.rdAnN.Appearance = ( (System.Windows.Forms.Appearance)( resources.GetObject( "rdAnN.Appearance" ) ) );
			this.rdAnN.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "rdAnN.BackgroundImage" ) ) );
			this.rdAnN.CheckAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "rdAnN.CheckAlign" ) ) );
			this.rdAnN.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "rdAnN.Dock" ) ) );
			this.rdAnN.Enabled = ( (bool)( resources.GetObject( "rdAnN.Enabled" ) ) );
			this.rdAnN.FlatStyle = ( (System.Windows.Forms.FlatStyle)( resources.GetObject( "rdAnN.FlatStyle" ) ) );
			this.rdAnN.Font = ( (System.Drawing.Font)( resources.GetObject( "rdAnN.Font" ) ) );
			this.rdAnN.Image = ( (System.Drawing.Image)( resources.GetObject( "rdAnN.Image" ) ) );
			this.rdAnN.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "rdAnN.ImageAlign" ) ) );
			this.rdAnN.ImageIndex = ( (int)( resources.GetObject( "rdAnN.ImageIndex" ) ) );
			this.rdAnN.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "rdAnN.ImeMode" ) ) );
			this.rdAnN.Location = ( (System.Drawing.Point)( resources.GetObject( "rdAnN.Location" ) ) );
			this.rdAnN.Name = "rdAnN";
			this.rdAnN.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "rdAnN.RightToLeft" ) ) );
			this.rdAnN.Size = ( (System.Drawing.Size)( resources.GetObject( "rdAnN.Size" ) ) );
			this.rdAnN.TabIndex = ( (int)( resources.GetObject( "rdAnN.TabIndex" ) ) );
			this.rdAnN.Text = resources.GetString( "rdAnN.Text" );
			this.rdAnN.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "rdAnN.TextAlign" ) ) );
			this.rdAnN.Visible = ( (bool)( resources.GetObject( "rdAnN.Visible" ) ) );
			// 
			// lStation
			// 
			this.lStation.AccessibleDescription = resources.GetString( "lStation.AccessibleDescription" );
			this.lStation.AccessibleName = resources.GetString( "lStation.AccessibleName" );
			this.lStation.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "lStation.Anchor" ) ) );
			this.lStation.AutoSize = ( (bool)( resources.GetObject( "lStation.AutoSize" ) ) );
			this.lStation.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "lStation.Dock" ) ) );
			this.lStation.Enabled = ( (bool)( resources.GetObject( "lStation.Enabled" ) ) );
			this.lStation.Font = ( (System.Drawing.Font)( resources.GetObject( "lStation.Font" ) ) );
			this.lStation.Image = ( (System.Drawing.Image)( resources.GetObject( "lStation.Image" ) ) );
			this.lStation.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "lStation.ImageAlign" ) ) );
			this.lStation.ImageIndex = ( (int)( resources.GetObject( "lStation.ImageIndex" ) ) );
			this.lStation.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "lStation.ImeMode" ) ) );
			this.lStation.Location = ( (System.Drawing.Point)( resources.GetObject( "lStation.Location" ) ) );
			this.lStation.Name = "lStation";
			this.lStation.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "lStation.RightToLeft" ) ) );
			this.lStation.Size = ( (System.Drawing.Size)( resources.GetObject( "lStation.Size" ) ) );
			this.lStation.TabIndex = ( (int)( resources.GetObject( "lStation.TabIndex" ) ) );
			this.lStation.Text = resources.GetString( "lStation.Text" );
			this.lStation.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "lStation.TextAlign" ) ) );
			this.lStation.Visible = ( (bool)( resources.GetObject( "lStation.Visible" ) ) );
			// 
			// ndStation
			// 
			this.ndStation.AccessibleDescription = resources.GetString( "ndStation.AccessibleDescription" );
			this.ndStation.AccessibleName = resources.GetString( "ndStation.AccessibleName" );
			this.ndStation.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "ndStation.Anchor" ) ) );
			this.ndStation.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "ndStation.Dock" ) ) );
			this.ndStation.Enabled = ( (bool)( resources.GetObject( "ndStation.Enabled" ) ) );
			this.ndStation.Font = ( (System.Drawing.Font)( resources.GetObject( "ndStation.Font" ) ) );
			this.ndStation.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "ndStation.ImeMode" ) ) );
			this.ndStation.Location = ( (System.Drawing.Point)( resources.GetObject( "ndStation.Location" ) ) );
			this.ndStation.Maximum = new decimal(new int[] {
															   31,
															   0,
															   0,
															   0});
			this.ndStation.Name = "ndStation";
			this.ndStation.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "ndStation.RightToLeft" ) ) );
			this.ndStation.Size = ( (System.Drawing.Size)( resources.GetObject( "ndStation.Size" ) ) );
			this.ndStation.TabIndex = ( (int)( resources.GetObject( "ndStation.TabIndex" ) ) );
			this.ndStation.TextAlign = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "ndStation.TextAlign" ) ) );
			this.ndStation.ThousandsSeparator = ( (bool)( resources.GetObject( "ndStation.ThousandsSeparator" ) ) );
			this.ndStation.UpDownAlign = ( (System.Windows.Forms.LeftRightAlignment)( resources.GetObject( "ndStation.UpDownAlign" ) ) );
			this.ndStation.Visible = ( (bool)( resources.GetObject( "ndStation.Visible" ) ) );
			this.ndStation.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ndStation_KeyPress);
			this.ndStation.ValueChanged += new System.EventHandler(this.ndStation_ValueChanged);
			// 
			// btOption
			// 
			this.btOption.AccessibleDescription = resources.GetString( "btOption.AccessibleDescription" );
			this.btOption.AccessibleName = resources.GetString( "btOption.AccessibleName" );
			this.btOption.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "btOption.Anchor" ) ) );
			this.btOption.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "btOption.BackgroundImage" ) ) );
			this.btOption.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "btOption.Dock" ) ) );
			this.btOption.Enabled = ( (bool)( resources.GetObject( "btOption.Enabled" ) ) );
			this.btOption.FlatStyle = ( (System.Windows.Forms.FlatStyle)( resources.GetObject( "btOption.FlatStyle" ) ) );
			this.btOption.Font = ( (System.Drawing.Font)( resources.GetObject( "btOption.Font" ) ) );
			this.btOption.Image = ( (System.Drawing.Image)( resources.GetObject( "btOption.Image" ) ) );
			this.btOption.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "btOption.ImageAlign" ) ) );
			this.btOption.ImageIndex = ( (int)( resources.GetObject( "btOption.ImageIndex" ) ) );
			this.btOption.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "btOption.ImeMode" ) ) );
			this.btOption.Location = ( (System.Drawing.Point)( resources.GetObject( "btOption.Location" ) ) );
			this.btOption.Name = "btOption";
			this.btOption.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "btOption.RightToLeft" ) ) );
			this.btOption.Size = ( (System.Drawing.Size)( resources.GetObject( "btOption.Size" ) ) );
			this.btOption.TabIndex = ( (int)( resources.GetObject( "btOption.TabIndex" ) ) );
			this.btOption.Text = resources.GetString( "btOption.Text" );
			this.btOption.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "btOption.TextAlign" ) ) );
			this.btOption.Visible = ( (bool)( resources.GetObject( "btOption.Visible" ) ) );
			this.btOption.Click += new System.EventHandler(this.btOption_Click);
			// 
			// MachineControl
			// 
			this.AccessibleDescription = resources.GetString( "$this.AccessibleDescription" );
			this.AccessibleName = resources.GetString( "$this.AccessibleName" );
			this.AutoScroll = ( (bool)( resources.GetObject( "$this.AutoScroll" ) ) );
			this.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "$this.AutoScrollMargin" ) ) );
			this.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "$this.AutoScrollMinSize" ) ) );
			this.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "$this.BackgroundImage" ) ) );
			this.Controls.Add(this.btOption);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.udPlcNo);
			this.Controls.Add(this.Default);
			this.Controls.Add(this.PLCNo);
			this.Controls.Add(this.lStation);
			this.Controls.Add(this.ndStation);
			this.Enabled = ( (bool)( resources.GetObject( "$this.Enabled" ) ) );
			this.Font = ( (System.Drawing.Font)( resources.GetObject( "$this.Font" ) ) );
			this.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "$this.ImeMode" ) ) );
			this.Location = ( (System.Drawing.Point)( resources.GetObject( "$this.Location" ) ) );
			this.Name = "MachineControl";
			this.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "$this.RightToLeft" ) ) );
			this.Size = ( (System.Drawing.Size)( resources.GetObject( "$this.Size" ) ) );
			((System.ComponentModel.ISupportInitialize)(this.udPlcNo)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ndStation)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		//DataExcangeのメインロジック
		public override uint DoDataExchange(bool bSave)
		{
	
			if(bSave)
			{
				//PLCNO、局番の値チェック
				bool bError = false;
				uint uiValue;
				try
				{
					uiValue = uint.Parse(udPlcNo.Text);
					// Accepts 0 to 64 or exactly 255; for example, 100 resets the text to iPlcNo,
					// and a minus sign makes Parse throw into the catch.
					if((PLCNO_SPIN_RANGE_MAX < uiValue) && (PLCNO_SPIN_RANGE_EXCEPT != uiValue))
					{
						udPlcNo.Text = iPlcNo.ToString();
						bError = true;
					}
				}
				catch(Exception) 
				{
					udPlcNo.Text = iPlcNo.ToString();
					bError = true;
				}
				try
				{
					uiValue = uint.Parse(ndStation.Text);
					if( uiValue < ndStation.Minimum || ndStation.Maximum < uiValue)
					{
						ndStation.Text = iStation.ToString();
						bError = true;
					}
				}
				catch(Exception) 
				{
					ndStation.Text = iStation.ToString();
					bError = true;
				}
				// Both fields are checked and reset before returning, and no DDX runs while either
				// one is invalid.
				if(bError)
					return 65535u;
			}
			
			// Both radios share the "model" key, standing for "1" and "0".
			DDX_Radio(bSave, rdAnN, string.Format("[node],{0}", "model"), "1");
			DDX_Radio(bSave, rdAnA, string.Format("[node],{0}", "model"), "0");
			DDX_Text(bSave, ndStation	  ,string.Format("[node],{0}", DefStation));
			DDX_Text(bSave, udPlcNo, string.Format("[node],{0}", DefPlcNo));
		
			// Cached after DDX, so both loading and saving refresh the fallback values.
			iPlcNo = (int)udPlcNo.Value; 
			iStation = (int)ndStation.Value;

			// ユーザオプション
			DoDataExchangeUserOptionDialog(bSave);

			return 0;
		}

		private void Default_Click(object sender, System.EventArgs e)
		{
			SetDefaultValue(true);
		}


		private void udPlcNo_ValueChanged(object sender, System.EventArgs e)
		{

			if(0 == udPlcNo.Text.Length)
			{
				udPlcNo.Value = iPlcNo;
				udPlcNo.Text = iPlcNo.ToString();
			}
			else
			{
				// This start value is always replaced by Parse or left behind by the catch's
				// return.
				uint uiValue = (uint)udPlcNo.Maximum;

				try
				{
					uiValue = uint.Parse(udPlcNo.Text);
				}
				catch(Exception) 
				{
					udPlcNo.Value = iPlcNo;
					return;
				}

				// Compares the parsed text with Value; text 64 with Value 65 jumps to 255, so 65
				// to 254 is skipped going up.
				if( (PLCNO_SPIN_RANGE_MAX <= uiValue) && (uiValue < PLCNO_SPIN_RANGE_EXCEPT) && (uiValue < udPlcNo.Value))
				{
					udPlcNo.Value = PLCNO_SPIN_RANGE_EXCEPT;
					return;
				}

				// The reverse skip: text 255 with Value 254 drops to 64.
				if( (PLCNO_SPIN_RANGE_MAX < uiValue) && (uiValue <= PLCNO_SPIN_RANGE_EXCEPT) && (uiValue > udPlcNo.Value))
					udPlcNo.Value = PLCNO_SPIN_RANGE_MAX;
			}
		}

		private void ndStation_ValueChanged(object sender, System.EventArgs e)
		{
			if(0 == ndStation.Text.Length)
			{
				ndStation.Value = iStation;
			}
			else
			{
				uint uiValue;

				try
				{
					uiValue = uint.Parse(ndStation.Text);
				}
				catch(Exception) 
				{
					ndStation.Text = iStation.ToString();
					return;
				}
					
				// Clamps to the designer range 0 to 31; for example, 40 becomes 31.
				if((uint)ndStation.Maximum < uiValue )
					ndStation.Value = ndStation.Maximum;

				if(uiValue < (uint)ndStation.Minimum)
					ndStation.Value = ndStation.Minimum;
			}
		}

		private void udPlcNo_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Control characters such as backspace pass through; any other non-digit is swallowed,
			// so signs and decimal points cannot be typed.
			if (e.KeyChar < ' ')
				return;

			if ((e.KeyChar < '0') || (e.KeyChar > '9'))
				e.Handled = true;
		}

		private void ndStation_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar < ' ')
				return;

			if ((e.KeyChar < '0') || (e.KeyChar > '9'))
				e.Handled = true;
		}


		public override bool EventLeaveSpin(object sender)
		{
			// Handles only udPlcNo when m_Event has an entry for it; everything else goes to the
			// base check.
			if( (sender != this.udPlcNo) || ( null == m_Event[sender] ) )
				return( base.EventLeaveSpin( sender ) );

			bool	bErr = false;

			Control	ctrl = sender as Control;
			decimal	speValue;

			try
			{
				speValue = decimal.Parse( ctrl.Text );
				// Valid means 0 to 64 or exactly 255; for example, 100 and unparsable text both
				// set bErr.
				if( speValue < (PLCNO_SPIN_RANGE_MIN) || (PLCNO_SPIN_RANGE_MAX) < speValue )
				{
					if( speValue != (PLCNO_SPIN_RANGE_EXCEPT) )
					{
						bErr = true;
					}
				}
			}
			catch
			{
				bErr = true;
			}

			if(bErr)
			{
				try
				{
					// Extends the base range message with the single extra value, giving roughly
					// "0-64, 255".
					string	strValue = 
						string.Format( base.GetRangeFormat(), (PLCNO_SPIN_RANGE_MIN).ToString(), (PLCNO_SPIN_RANGE_MAX).ToString() ) +
						", " + (PLCNO_SPIN_RANGE_EXCEPT).ToString();
					ShowRangeError( strValue );
				}
				catch
				{
				}
				finally
				{
					// Runs even if showing the message throws, reloading the control from the
					// property named in m_Event.
					DDX_Text( false, ctrl, m_Event[sender].ToString() );
				}
			}

			// True means the value was valid.
			return( ! bErr );
		}

		#region 定数定義

		/// <summary>
		/// The allowed PLC number range is MIN to MAX, plus the single EXCEPT value.
		/// </summary>
		private const decimal PLCNO_SPIN_RANGE_MIN = 0;		// spinコントロールRange最小値
		private const decimal PLCNO_SPIN_RANGE_MAX = 64;		// spinコントロールRange最大値
		private const decimal PLCNO_SPIN_RANGE_EXCEPT = 255;	// spinコントロールRange例外値

		#endregion

		private void btOption_Click(object sender, System.EventArgs e)
		{
			// ダイアログを表示する前に値を保存しておき
			// キャンセルボタンが押された場合に，元に戻す

			// ダイアログ表示前の値を記録する
			int iSeriesIndex     = clMachineControlOption.cbSeries.SelectedIndex;
			// Saved before the modal dialog so cancel can restore both values.
			bool bWaitPlcReadyPC = clMachineControlOption.chEnableCpuCheckCommand.Checked;

			// CPUﾁｪｯｸﾚﾃﾞｨ処理応答有効ONの場合、PLC機種のコンボボックスをグレーアウトして
			// クリックできないように制御
			if(bWaitPlcReadyPC)
			{
				// The series choice is locked whenever the CPU check command is enabled.
				clMachineControlOption.cbSeries.Enabled = false;
			}
			else
			{
				clMachineControlOption.cbSeries.Enabled = true;
			}

			// ダイアログをモーダルで表示
			DialogResult result = clMachineControlOption.ShowDialog(this);
	
			// ダイアログのOKボタンが押されたかどうかを判定する
			if(result != DialogResult.OK)
			{
				// ダイアログ表示前の値に戻す
				clMachineControlOption.cbSeries.SelectedIndex      = iSeriesIndex;
				clMachineControlOption.chEnableCpuCheckCommand.Checked = bWaitPlcReadyPC;
			}
		}


		/// <summary>
		/// ユーザオプションのコントロールをDDX処理します
		/// </summary>
		/// <param name="bSave">
		/// true : コントロールの値を保存します
		/// false: コントロールの値を表示します
		/// </param>
		private void DoDataExchangeUserOptionDialog(bool bSave)
		{
			// CPUﾁｪｯｸﾚﾃﾞｨ処理応答有効ON
			DDX_Check_CpuCheckCommand(bSave, clMachineControlOption.chEnableCpuCheckCommand, string.Format("[node],{0}", "CpuCheckCmd"));

			// PLC機種：Select
			DDX_Combo(bSave, clMachineControlOption.cbSeries, string.Format("[node],{0}", "PlcSeries"), new String[]{"0", "1"});


			// Summaryに設定値を表示
			if((!bSave)                  &&
				m_IsSummary              &&
				btOption.Visible)
			{
				// Summary lines are added only when loading in summary mode with the button
				// visible; the series row appears only when the check is off.
				String strWaitPlcReadyPC = clMachineControlOption.chEnableCpuCheckCommand.Checked ? "ON" : "OFF";
				AddSummary( clMachineControlOption.chEnableCpuCheckCommand.Text, strWaitPlcReadyPC );
				if(!clMachineControlOption.chEnableCpuCheckCommand.Checked)
				{
					AddSummary( clMachineControlOption.lbSeries.Text, clMachineControlOption.cbSeries.SelectedItem.ToString() );
				}
			}
		}

		// 指定したドライバに対してUserOptionのファイルがインストール
		// されているか確認する
		private bool UserOptionFileExists()
		{
			Assembly a = Assembly.GetAssembly(this.GetType());
			// The file is looked up in the directory of the assembly that defines this control's
			// type.
			strUserOptionpFilePath  = string.Format("{0}{1}", Path.GetDirectoryName(a.Location), Path.DirectorySeparatorChar);
			strUserOptionpFilePath  += "MIT_ALNK.opt";

			return File.Exists(strUserOptionpFilePath);
		}


		/// <summary>
		/// CPU応答処理をDDX処理します
		/// ユーザオプションのOptionDialogのチェックボックスの値をSaveDataの値(0or1)に変換する
		/// </summary>
		/// <param name="bSave">
		/// true : コントロールの値を保存します
		/// false: コントロールの値を表示します
		/// </param>
		private void DDX_Check_CpuCheckCommand(bool bSave, Control ctl, string strPropertyName)
		{
			if(bSave)
			{
				// The stored value is inverted: unchecked stores "1" and checked stores "0".
				if(((CheckBox)ctl).Checked == false)
				{
					//  1:CPUﾁｪｯｸﾚﾃﾞｨ処理応答無効
					m_api[strPropertyName] = "1";
				}
				else
				{
					//  0:CPUﾁｪｯｸﾚﾃﾞｨ処理応答有効
					m_api[strPropertyName] = "0";
				}
			}
			else
			{
				if(m_api[strPropertyName] == null)
				{
					// A missing value defaults to "0", which checks the box.
					m_api[strPropertyName] = "0";			// 0:CPUﾁｪｯｸﾚﾃﾞｨ処理応答有効 0はDefault
				}

				if(m_api[strPropertyName] != null)
				{
					if(m_api[strPropertyName].ToString() == "1")
					{
						((CheckBox)ctl).Checked = false;
					}
					else
					{
						((CheckBox)ctl).Checked = true;
					}
				}
			}
		}

		/// <summary>
		/// Win32 INI reader that returns nDefault when the section or key is missing.
		/// </summary>
		[DllImport("KERNEL32.DLL")]
		public static extern uint GetPrivateProfileInt(
			string lpAppName,
			string lpKeyName,
			int nDefault,
			string lpFileName
		);

	}
}
