/*
 * Shows and edits the PL channel list of a Sienna device in a grid, decoding each pl_channel_data
 * record into a group letter, an address, a status byte and a mode. The caller sets pl_channels,
 * devView and owner before showing the form. Load renders the list it was given, while add,
 * delete, delete-all and refresh send commands through the device manager and then update the
 * grid. Deleting and refreshing rebuild the grid from the owner's own channel data, cast to
 * CSiennaRFE, so the owner must be of that type. Refresh runs the device manager's RefreshDevice
 * on a BackgroundWorker and re-enables the buttons when it completes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using WelsaTro;

namespace Sienna
{
	public class DetailsPLChannels : Form
	{
		/// <summary>
		/// Channel records shown in the grid, where row i lists element i, so the Index column
		/// (m_idx_offset + i) is how a selected row maps back to its record. RefreshGridView
		/// replaces it with the owner's data each time it runs.
		/// </summary>
		ArrayList m_pl_channels = null;
		CDeviceView m_DeviceView = null;
		CSiennaDevice m_owner = null;
		/// <summary>
		/// Offset between list positions and shown indexes, so the first channel shows as 1.
		/// </summary>
		static int m_idx_offset = 1;

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button buttonDeleteAll;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.DataGridView dataGridViewPL;
		private System.Windows.Forms.Button buttonRefresh;
		private System.ComponentModel.BackgroundWorker backgroundWorkerRefresh;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.DataGridViewTextBoxColumn Index;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataByte0;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataByte1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataByte2;
		private System.Windows.Forms.DataGridViewTextBoxColumn Mode;
		private System.ComponentModel.Container components = null;

		public DetailsPLChannels()
		{
			InitializeComponent();

			this.Icon = (Icon)ResourceHelper.GetAppIcon();

			this.Text = ResourceHelper.GetString("txt_pl_channel_details_caption");

			buttonDelete.Text = ResourceHelper.GetString("txt_btn_delete_channel");
			buttonDeleteAll.Text = ResourceHelper.GetString("txt_btn_delete_all_channels");
			buttonAdd.Text = ResourceHelper.GetString("txt_btn_assign_channel");
			buttonRefresh.Text = ResourceHelper.GetString("c_refresh_device_txt");

			toolStripStatusLabel1.Text = "";

			Index.HeaderText = ResourceHelper.GetString("txt_header_index");
			dataByte0.HeaderText = ResourceHelper.GetString("txt_header_pl_byte0");
			dataByte1.HeaderText = ResourceHelper.GetString("txt_header_pl_byte2");
			dataByte2.HeaderText = ResourceHelper.GetString("txt_header_pl_byte3");
		}

		/// <summary>
		/// Write-only, and it must be set before the form loads, because Load walks this list
		/// directly.
		/// </summary>
		public ArrayList pl_channels
		{
			set
			{
				m_pl_channels = value;
			}
		}

		public CDeviceView devView
		{
			get
			{
				return m_DeviceView;
			}

			set
			{
				m_DeviceView = value;
			}
		}

		public CSiennaDevice owner
		{
			get
			{
				return m_owner;
			}

			set
			{
				m_owner = value;
			}
		}

		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonRefresh = new System.Windows.Forms.Button();
			this.buttonDeleteAll = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.dataGridViewPL = new System.Windows.Forms.DataGridView();
			this.backgroundWorkerRefresh = new System.ComponentModel.BackgroundWorker();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.Index = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataByte0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataByte1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataByte2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Mode = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewPL)).BeginInit();
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.buttonRefresh);
			this.panel1.Controls.Add(this.buttonDeleteAll);
			this.panel1.Controls.Add(this.buttonDelete);
			this.panel1.Controls.Add(this.buttonAdd);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(699, 95);
			this.panel1.TabIndex = 0;
			// 
			// buttonRefresh
			// 
			this.buttonRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonRefresh.Location = new System.Drawing.Point(12, 19);
			this.buttonRefresh.Name = "buttonRefresh";
			this.buttonRefresh.Size = new System.Drawing.Size(139, 27);
			this.buttonRefresh.TabIndex = 3;
			this.buttonRefresh.Text = "Refresh device";
			this.buttonRefresh.UseVisualStyleBackColor = true;
			this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
			// 
			// buttonDeleteAll
			// 
			this.buttonDeleteAll.AutoSize = true;
			this.buttonDeleteAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonDeleteAll.Location = new System.Drawing.Point(175, 54);
			this.buttonDeleteAll.Name = "buttonDeleteAll";
			this.buttonDeleteAll.Size = new System.Drawing.Size(139, 27);
			this.buttonDeleteAll.TabIndex = 2;
			this.buttonDeleteAll.Text = "Delete all channels";
			this.buttonDeleteAll.UseVisualStyleBackColor = true;
			this.buttonDeleteAll.Click += new System.EventHandler(this.buttonDeleteAll_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonDelete.Location = new System.Drawing.Point(12, 54);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(139, 27);
			this.buttonDelete.TabIndex = 1;
			this.buttonDelete.Text = "Delete channel";
			this.buttonDelete.UseVisualStyleBackColor = true;
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// buttonAdd
			// 
			this.buttonAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonAdd.Location = new System.Drawing.Point(177, 19);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(139, 27);
			this.buttonAdd.TabIndex = 0;
			this.buttonAdd.Text = "Add channel";
			this.buttonAdd.UseVisualStyleBackColor = true;
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// dataGridViewPL
			// 
			this.dataGridViewPL.AllowUserToAddRows = false;
			this.dataGridViewPL.AllowUserToDeleteRows = false;
			this.dataGridViewPL.AllowUserToResizeColumns = false;
			this.dataGridViewPL.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewPL.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridViewPL.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewPL.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.Index,
			this.dataByte0,
			this.dataByte1,
			this.dataByte2,
			this.Mode});
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewPL.DefaultCellStyle = dataGridViewCellStyle2;
			this.dataGridViewPL.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridViewPL.Location = new System.Drawing.Point(0, 95);
			this.dataGridViewPL.MultiSelect = false;
			this.dataGridViewPL.Name = "dataGridViewPL";
			this.dataGridViewPL.ReadOnly = true;
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.dataGridViewPL.RowsDefaultCellStyle = dataGridViewCellStyle3;
			this.dataGridViewPL.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.dataGridViewPL.Size = new System.Drawing.Size(699, 272);
			this.dataGridViewPL.TabIndex = 1;
			// 
			// backgroundWorkerRefresh
			// 
			this.backgroundWorkerRefresh.WorkerReportsProgress = true;
			this.backgroundWorkerRefresh.WorkerSupportsCancellation = true;
			this.backgroundWorkerRefresh.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerRefresh_DoWork);
			this.backgroundWorkerRefresh.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerRefresh_ProgressChanged);
			this.backgroundWorkerRefresh.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerRefresh_RunWorkerCompleted);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripStatusLabel1});
			this.statusStrip1.Location = new System.Drawing.Point(0, 345);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(699, 22);
			this.statusStrip1.TabIndex = 2;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
			// 
			// Index
			// 
			this.Index.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Index.DefaultCellStyle = dataGridViewCellStyle4;
			this.Index.HeaderText = "Index";
			this.Index.Name = "Index";
			this.Index.ReadOnly = true;
			// 
			// dataByte0
			// 
			this.dataByte0.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.dataByte0.DefaultCellStyle = dataGridViewCellStyle5;
			this.dataByte0.HeaderText = "Byte0";
			this.dataByte0.Name = "dataByte0";
			this.dataByte0.ReadOnly = true;
			// 
			// dataByte1
			// 
			this.dataByte1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.dataByte1.DefaultCellStyle = dataGridViewCellStyle6;
			this.dataByte1.HeaderText = "Byte1";
			this.dataByte1.Name = "dataByte1";
			this.dataByte1.ReadOnly = true;
			// 
			// dataByte2
			// 
			this.dataByte2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.dataByte2.DefaultCellStyle = dataGridViewCellStyle7;
			this.dataByte2.HeaderText = "Byte2";
			this.dataByte2.Name = "dataByte2";
			this.dataByte2.ReadOnly = true;
			// 
			// Mode
			// 
			this.Mode.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Mode.DefaultCellStyle = dataGridViewCellStyle8;
			this.Mode.HeaderText = "Mode";
			this.Mode.MinimumWidth = 130;
			this.Mode.Name = "Mode";
			this.Mode.ReadOnly = true;
			// 
			// DetailsPLChannels
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(699, 367);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.dataGridViewPL);
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ForeColor = System.Drawing.Color.Black;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "DetailsPLChannels";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "DetailsPLChannels";
			this.Load += new System.EventHandler(this.DetailsPLChannels_Load);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewPL)).EndInit();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Fills the grid from the list passed in through pl_channels. byte2 packs the address in
		/// its low 7 bits and the mode in its top bit, so 0x85 shows address 5 in feedback mode.
		/// byte0 becomes a group letter, and a byte3 of 0xFF shows "Update!". Only two mode cases
		/// are needed, because a byte shifted right by 7 is always 0 or 1.
		/// </summary>
		private void DetailsPLChannels_Load(object sender, EventArgs e)
		{
			pl_channel_data pl_channel;
			DataGridViewRow dataGridViewRow;
			string Mode = null;
			int count;

			count = 0;

			while (count < m_pl_channels.Count)
			{
				int rowIdx;
				
				pl_channel = (pl_channel_data)m_pl_channels[count];

				rowIdx = this.dataGridViewPL.Rows.Add();

				dataGridViewRow = this.dataGridViewPL.Rows[rowIdx];

				byte readByte = pl_channel.byte2;
				int eaddr = readByte & 0x7F;

				int bytemode = readByte >> 7;
				string gaddr = ConvertGroupAddr(pl_channel.byte0);
				byte readByte2 = pl_channel.byte3;
				string readByte2Str;
				if (readByte2 == 0xFF)
				{
					readByte2Str = "Update!";
				}
				else
				{
					readByte2Str = Convert.ToString(readByte2);
				}
				if (bytemode == 0)
				{
					Mode = ResourceHelper.GetString("txt_pl_cmd_mode");
				}
				else if (bytemode == 1)
				{
					Mode = ResourceHelper.GetString("txt_pl_fb_mode");
				}
				dataGridViewRow.Cells[0].Value = Convert.ToString(m_idx_offset + count);
				dataGridViewRow.Cells[1].Value = gaddr;
				dataGridViewRow.Cells[2].Value = Convert.ToString(eaddr);
				dataGridViewRow.Cells[3].Value = readByte2Str;
				dataGridViewRow.Cells[4].Value = Mode;

				count = count + 1;
			}

			dataGridViewPL.AutoResizeColumns();

			// With no rows there is nothing to delete, so both delete buttons are disabled;
			// otherwise the first row is selected so Delete has a target.
			if (dataGridViewPL.Rows.Count == 0)
			{
				buttonDelete.Enabled = false;
				buttonDeleteAll.Enabled = false;
			}
			else
			{
				dataGridViewPL.Rows[0].Selected = true;
				buttonDelete.Enabled = true;
				buttonDeleteAll.Enabled = true;
			}
		}

		/// <summary>
		/// After confirmation, sends the fixed pair 0x90, 0x0a to the device, clears the owner's PL
		/// list and rebuilds the grid from it.
		/// </summary>
		private void buttonDeleteAll_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(ResourceHelper.GetString("c_delete_rfe_all_channels_confirm"), ResourceHelper.GetString("c_verify_reset_ch_caption"), MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
			{
				m_DeviceView.m_devMgr.SetRotarySwitches(m_owner, 0x90, 0x0a);
				((CSiennaRFE)m_owner).ClearPLChannelList();
				RefreshGridView();
			}
		}

		private void buttonDelete_Click(object sender, EventArgs e)
		{
			byte readByte, readByte2;
			string msg;
			pl_channel_data pl_channel;
			int count;

			int rowIndex = this.dataGridViewPL.CurrentCell.RowIndex;

			// The record is found through the shown index, not the row position: with offset 1, a
			// row showing "3" maps to m_pl_channels[2].
			count = Convert.ToInt16(dataGridViewPL.Rows[rowIndex].Cells[0].Value) - m_idx_offset;

			pl_channel = (pl_channel_data)m_pl_channels[count];

			readByte2 = pl_channel.byte0;
			readByte = pl_channel.byte2;

			// The confirmation text shows the group letter and the 7-bit address, without the mode
			// bit.
			msg = string.Format(ResourceHelper.GetString("c_delete_rfe_pl_channel_confirm"), ConvertGroupAddr(readByte2), readByte & 0x7F);
			msg += "\r\n" + ResourceHelper.GetString("c_refresh_rfe_data");
			if (MessageBox.Show(msg, ResourceHelper.GetString("c_verify_reset_ch_caption"), MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
			{
				// The delete command sets 0xA0 on the group number and passes the stored byte2
				// unchanged, mode bit included, so group 3 with byte2 0x85 sends 0xA3, 0x85.
				m_DeviceView.m_devMgr.SetRotarySwitches(m_owner,(byte)(readByte2 | 0xA0), readByte);
				((CSiennaRFE)m_owner).RemovePLChannel(pl_channel);
				RefreshGridView();
			}
		}

		/// <summary>
		/// Opens AssignChannelRFE for PL channels. On OK, it sends the assignment, appends a grid
		/// row and stores a new record on the owner.
		/// </summary>
		private void buttonAdd_Click(object sender, EventArgs e)
		{
			AssignChannelRFE AssignChannelFormRFE = new AssignChannelRFE();

			AssignChannelFormRFE.plChannel = true;
			AssignChannelFormRFE.rfChannel = false;
			if (AssignChannelFormRFE.ShowDialog() == DialogResult.OK)
			{
				DataGridViewRow dataGridViewRow;
				byte eaddr;
				int modeValue, row;

				eaddr = (byte)AssignChannelFormRFE.EAddr;

				modeValue = AssignChannelFormRFE.modeIndex;

				// Feedback mode (index 1) sets the top bit, which is the encoding Load decodes, so
				// address 5 becomes 0x85.
				if (modeValue == 1)
				{
					eaddr |= 0x80;
				}

				// The add command sets 0xE0 on the group number, so group 3 sends 0xE3 followed by
				// the encoded address.
				m_DeviceView.m_devMgr.SetRotarySwitches(m_owner, (byte)(AssignChannelFormRFE.GAddr | 0xe0), eaddr);
				MessageBox.Show(ResourceHelper.GetString("c_add_rfe_pl_channel"), ResourceHelper.GetString("txt_RF_channels_caption"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

				row = dataGridViewPL.Rows.Add();

				dataGridViewRow = dataGridViewPL.Rows[row];

				dataGridViewRow.Selected = true;
				this.dataGridViewPL.CurrentCell = dataGridViewPL[0, row];

				// The row count is taken after the row is added, so the new row gets a 1-based
				// index like the rows from Load.
				int idx =  this.dataGridViewPL.Rows.Count;

				dataGridViewRow.Cells[0].Value = Convert.ToString(idx);
				dataGridViewRow.Cells[1].Value = ConvertGroupAddr(AssignChannelFormRFE.GAddr);
				dataGridViewRow.Cells[2].Value = Convert.ToString(AssignChannelFormRFE.EAddr);
				dataGridViewRow.Cells[3].Value = "Update!";

				if (modeValue == 0)
				{
					dataGridViewRow.Cells[4].Value = ResourceHelper.GetString("txt_pl_cmd_mode");
				}
				else if (modeValue == 1)
				{
					dataGridViewRow.Cells[4].Value = ResourceHelper.GetString("txt_pl_fb_mode");
				}

				CSiennaRFE RFE = (CSiennaRFE)m_owner;

				pl_channel_data pl_channel = new pl_channel_data();

				pl_channel.byte0 = AssignChannelFormRFE.GAddr;
				pl_channel.byte1 = 0;
				pl_channel.byte2 = eaddr;
				// 0xFF marks a value not yet read back from the device; the grid shows it as
				// "Update!" until a refresh.
				pl_channel.byte3 = 0xff;

				// The grid row is written directly above; m_pl_channels is only re-read from the
				// owner by RefreshGridView.
				RFE.SetPLChannel(pl_channel);

				if (dataGridViewPL.Rows.Count > 0)
				{
					buttonDelete.Enabled = true;
					buttonDeleteAll.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Designer components are disposed only when called with disposing true; the finally makes
		/// sure base form disposal still runs if that throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					DisposeComponents();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		private void DisposeComponents()
		{
			if (this.components != null)
			{
				this.components.Dispose();
			}
		}

		/// <summary>
		/// Re-reads the list from the owner through GetChannelData, replacing m_pl_channels, then
		/// clears the grid and rebuilds its rows with the same decoding as Load. This keeps shown
		/// indexes aligned with list positions after a delete or refresh.
		/// </summary>
		private void RefreshGridView()
		{
			DataGridViewRow dataGridViewRow;
			string Mode = null;
			string readByte2Str;
			byte readByte2;
			int count;

			CSiennaRFE rfe = (CSiennaRFE)m_owner;
			m_pl_channels = rfe.GetChannelData();

			this.dataGridViewPL.Rows.Clear();

			count = 0;

			while (count < m_pl_channels.Count)
			{
				int rowIdx;
				pl_channel_data pl_channel;

				pl_channel = (pl_channel_data)m_pl_channels[count];

				rowIdx = this.dataGridViewPL.Rows.Add();

				dataGridViewRow = this.dataGridViewPL.Rows[rowIdx];

				byte readByte = pl_channel.byte2;
				int eaddr = readByte & 0x7F;

				int bytemode = readByte >> 7;
				string gaddr = ConvertGroupAddr(pl_channel.byte0);
				readByte2 = pl_channel.byte3;
				if (readByte2 == 0xFF)
				{
					readByte2Str = "Update!";
				}
				else
				{
					readByte2Str = Convert.ToString(readByte2);
				}
				if (bytemode == 0)
				{
					Mode = ResourceHelper.GetString("txt_pl_cmd_mode");
				}
				else if (bytemode == 1)
				{
					Mode = ResourceHelper.GetString("txt_pl_fb_mode");
				}
				dataGridViewRow.Cells[0].Value = Convert.ToString(m_idx_offset + count);
				dataGridViewRow.Cells[1].Value = gaddr;
				dataGridViewRow.Cells[2].Value = Convert.ToString(eaddr);
				dataGridViewRow.Cells[3].Value = readByte2Str;
				dataGridViewRow.Cells[4].Value = Mode;

				count = count + 1;
			}

			dataGridViewPL.AutoResizeColumns();

			if (this.dataGridViewPL.Rows.Count == 0)
			{
				buttonDelete.Enabled = false;
				buttonDeleteAll.Enabled = false;
			}
			else
			{
				dataGridViewPL.Rows[0].Selected = true;
				buttonDelete.Enabled = true;
				buttonDeleteAll.Enabled = true;
			}
		}

		/// <summary>
		/// Turns a group letter into its number, so "A" gives 1 and "C" gives 3; it is the inverse
		/// of the overload below. Convert.ToChar(string) needs a string of exactly one character.
		/// </summary>
		private byte ConvertGroupAddr(string gAddrStr)
		{
			char ch = Convert.ToChar(gAddrStr);

			char ch2 = Convert.ToChar("A");

			int i = Convert.ToByte(ch2);

			return (byte)((Convert.ToByte(ch) - i) + 1);
		}

		/// <summary>
		/// Turns a group number into its letter, so 1 gives "A" and 3 gives "C".
		/// </summary>
		private string ConvertGroupAddr(int gAddr)
		{
			char c;
			byte b;
			char ch = Convert.ToChar("A");

			b = (byte)(gAddr + Convert.ToByte(ch) - 1);

			c = Convert.ToChar(b);

			return Convert.ToString(c);
		}

		/// <summary>
		/// Shows progress messages reported during RefreshDevice; a null or empty message leaves
		/// the label unchanged.
		/// </summary>
		private void backgroundWorkerRefresh_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			string msg = (string)e.UserState;

			if (!string.IsNullOrEmpty(msg))
			{
				Color black = Color.Black;

				toolStripStatusLabel1.ForeColor = black;
				toolStripStatusLabel1.Text = msg;
			}
		}

		/// <summary>
		/// Runs on the worker thread, where e.Argument is the owner passed by buttonRefresh_Click,
		/// and it touches no controls.
		/// </summary>
		private void backgroundWorkerRefresh_DoWork(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker worker = (BackgroundWorker)sender;

			m_DeviceView.m_devMgr.RefreshDevice(worker, (CSiennaDevice)e.Argument);
		}

		/// <summary>
		/// After an error or a cancel, Delete is enabled only if rows remain. On success all
		/// buttons are enabled, and RefreshGridView then disables both delete buttons again if the
		/// refreshed list is empty.
		/// </summary>
		private void backgroundWorkerRefresh_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				MessageBox.Show(ResourceHelper.GetString("error_refresh"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);

				this.buttonDelete.Enabled = this.dataGridViewPL.Rows.Count > 0;
				this.buttonDeleteAll.Enabled = true;
				this.buttonAdd.Enabled = true;
				this.buttonRefresh.Enabled = true;
			}
			else if (e.Cancelled)
			{
				this.buttonDelete.Enabled = this.dataGridViewPL.Rows.Count > 0;
				this.buttonDeleteAll.Enabled = true;
				this.buttonAdd.Enabled = true;
				buttonRefresh.Enabled = true;
			}
			else
			{
				this.buttonDelete.Enabled = true;
				this.buttonDeleteAll.Enabled = true;
				this.buttonAdd.Enabled = true;
				buttonRefresh.Enabled = true;

				RefreshGridView();
			}
			Cursor = Cursors.Arrow;
		}

		private void buttonRefresh_Click(object sender, EventArgs e)
		{
			// A refresh starts only when no data read, no gateway refresh and no run of this
			// worker is active; the first two are static flags on CSiennaDeviceMgr. Otherwise an
			// error message is shown.
			if (!(CSiennaDeviceMgr.m_dataRead || CSiennaDeviceMgr.m_gateway_refresh_active || this.backgroundWorkerRefresh.IsBusy))
			{
				Cursor = Cursors.WaitCursor;

				// The buttons stay disabled while the refresh runs so no command is sent
				// meanwhile; RunWorkerCompleted enables them again.
				this.buttonDelete.Enabled = false;
				this.buttonDeleteAll.Enabled = false;
				this.buttonAdd.Enabled = false;
				this.buttonRefresh.Enabled = false;
				
				this.backgroundWorkerRefresh.RunWorkerAsync(m_owner);
			}
			else
			{
				MessageBox.Show(ResourceHelper.GetString("error_data_read_active"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
	}
}
