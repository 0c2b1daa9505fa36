/*
 * Dialog that lists a gateway's radio channels in a grid and lets the user add, delete or re-read
 * them. The rf_channels, devView and owner properties must be set before the form is shown: Load
 * fills the grid from rf_channels, and the buttons use devView's device manager and cast owner to
 * CSiennaRFE. Adding or deleting writes one channel record to the device, updates owner's channel
 * list, and rebuilds the grid from owner's data. Refresh runs RefreshDevice on a BackgroundWorker
 * and rebuilds the grid only if the run finished without error or cancellation.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WelsaTro;

namespace Sienna
{
	// radio channels of the EnOcean gateway (RFE). rfe_channel_data is laid out like pl_channel_data:
	// byte0 = group, byte2 = device set, byte3 = status (0xFF until reported), byte4..7 = EnOcean id
	public class DetailsRFChannels : Form
	{
		/// <summary>
		/// The list shown in the grid; it is replaced by owner's data after every add, delete or
		/// successful refresh.
		/// </summary>
		ArrayList m_rf_channels = null;
		CDeviceView m_DeviceView = null;
		CSiennaDevice m_owner = null;
		/// <summary>
		/// Offset between a list position and the shown index: list item 0 appears as row "1", and
		/// the delete handler subtracts the offset again.
		/// </summary>
		static int m_idx_offset = 1;

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Button buttonRefresh;
		private System.Windows.Forms.DataGridView dataGridViewRF;
		private System.ComponentModel.BackgroundWorker backgroundWorkerRefresh;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.DataGridViewTextBoxColumn Index;
		private System.Windows.Forms.DataGridViewTextBoxColumn rfId;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataByte0;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataByte2;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataByte3;
		private System.ComponentModel.Container components = null;

		public DetailsRFChannels()
		{
			InitializeComponent();

			this.Icon = (Icon)ResourceHelper.GetAppIcon();

			this.Text = ResourceHelper.GetString("txt_RF_channels_caption");

			buttonDelete.Text = ResourceHelper.GetString("c_delete_RF_channel");
			buttonAdd.Text = ResourceHelper.GetString("txt_btn_assign_channel");
			buttonRefresh.Text = ResourceHelper.GetString("c_refresh_device_txt");

			toolStripStatusLabel1.Text = "";

			Index.HeaderText = ResourceHelper.GetString("txt_header_index");
			rfId.HeaderText = ResourceHelper.GetString("txt_header_rf_id");
			dataByte0.HeaderText = ResourceHelper.GetString("txt_header_pl_byte0");
			dataByte2.HeaderText = ResourceHelper.GetString("txt_header_pl_byte2");
			dataByte3.HeaderText = ResourceHelper.GetString("txt_header_pl_byte3");
		}

		public ArrayList rf_channels
		{
			set
			{
				m_rf_channels = value;
			}
		}

		public CDeviceView devView
		{
			set
			{
				m_DeviceView = value;
			}
		}

		public CSiennaDevice owner
		{
			set
			{
				m_owner = value;
			}
		}

		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonRefresh = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.dataGridViewRF = new System.Windows.Forms.DataGridView();
			this.backgroundWorkerRefresh = new System.ComponentModel.BackgroundWorker();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.Index = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.rfId = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataByte0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataByte2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataByte3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewRF)).BeginInit();
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.buttonRefresh);
			this.panel1.Controls.Add(this.buttonDelete);
			this.panel1.Controls.Add(this.buttonAdd);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(599, 95);
			this.panel1.TabIndex = 0;
			// 
			// buttonRefresh
			// 
			this.buttonRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonRefresh.Location = new System.Drawing.Point(12, 19);
			this.buttonRefresh.Name = "buttonRefresh";
			this.buttonRefresh.Size = new System.Drawing.Size(139, 27);
			this.buttonRefresh.TabIndex = 2;
			this.buttonRefresh.Text = "Refresh device";
			this.buttonRefresh.UseVisualStyleBackColor = true;
			this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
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
			// dataGridViewRF
			// 
			this.dataGridViewRF.AllowUserToAddRows = false;
			this.dataGridViewRF.AllowUserToDeleteRows = false;
			this.dataGridViewRF.AllowUserToResizeColumns = false;
			this.dataGridViewRF.AllowUserToResizeRows = false;
			this.dataGridViewRF.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dataGridViewRF.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewRF.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.Index,
			this.rfId,
			this.dataByte0,
			this.dataByte2,
			this.dataByte3});
			this.dataGridViewRF.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.dataGridViewRF.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridViewRF.Location = new System.Drawing.Point(0, 95);
			this.dataGridViewRF.MultiSelect = false;
			this.dataGridViewRF.Name = "dataGridViewRF";
			this.dataGridViewRF.ReadOnly = true;
			this.dataGridViewRF.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewRF.Size = new System.Drawing.Size(599, 250);
			this.dataGridViewRF.TabIndex = 1;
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
			this.statusStrip1.Size = new System.Drawing.Size(599, 22);
			this.statusStrip1.TabIndex = 2;
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
			// 
			// columns
			// 
			this.Index.HeaderText = "Index";
			this.Index.Name = "Index";
			this.rfId.HeaderText = "EnOcean-ID";
			this.rfId.MinimumWidth = 100;
			this.rfId.Name = "rfId";
			this.dataByte0.HeaderText = "Byte0";
			this.dataByte0.Name = "dataByte0";
			this.dataByte2.HeaderText = "Byte2";
			this.dataByte2.Name = "dataByte2";
			this.dataByte3.HeaderText = "Byte3";
			this.dataByte3.Name = "dataByte3";
			// 
			// DetailsRFChannels
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(599, 367);
			this.Controls.Add(this.dataGridViewRF);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ForeColor = System.Drawing.Color.Black;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "DetailsRFChannels";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "DetailsRFChannels";
			this.Load += new System.EventHandler(this.DetailsRFChannels_Load);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewRF)).EndInit();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void DetailsRFChannels_Load(object sender, EventArgs e)
		{
			FillGridView();
		}

		private void buttonDelete_Click(object sender, EventArgs e)
		{
			rfe_channel_data rf_channel, freed;
			string msg;
			int count;

			// Turns the index cell back into a list position, so row text "3" minus offset 1 gives
			// item 2. CurrentRow exists only while the grid has rows, which is why FillGridView
			// disables this button on an empty grid.
			count = Convert.ToInt16(dataGridViewRF.CurrentRow.Cells[0].Value) - m_idx_offset;

			rf_channel = (rfe_channel_data)m_rf_channels[count];

			// byte0 selects the group name from AppUtils.GrpNameArray, and byte2 is the device set
			// shown in the confirmation text.
			msg = string.Format(ResourceHelper.GetString("c_delete_rfe_rf_channel_confirm"), AppUtils.GrpNameArray[rf_channel.byte0], rf_channel.byte2);
			msg += "\r\n" + ResourceHelper.GetString("c_refresh_rfe_data");
			if (MessageBox.Show(msg, ResourceHelper.GetString("c_verify_reset_ch_caption"), MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
			{
				// the same transmitter written with group 0 frees its slot in the gateway
				freed = rf_channel;
				freed.byte0 = 0;
				// The freed record is written to the device first, then the channel is removed
				// from owner's list. The grid is then rebuilt from owner rather than from the old
				// m_rf_channels.
				m_DeviceView.m_devMgr.WriteRFChannel(m_owner, freed);
				((CSiennaRFE)m_owner).RemoveRFChannel(rf_channel);
				RefreshGridView();
			}
		}

		private void buttonAdd_Click(object sender, EventArgs e)
		{
			AssignChannelRFE AssignChannelFormRFE = new AssignChannelRFE();

			// Limits the assignment dialog to a radio channel; its GAddr and EAddr become byte0
			// (group) and byte2 (device set).
			AssignChannelFormRFE.plChannel = false;
			AssignChannelFormRFE.rfChannel = true;
			if (AssignChannelFormRFE.ShowDialog() == DialogResult.OK)
			{
				rfe_channel_data rf_channel = new rfe_channel_data();

				rf_channel.byte0 = AssignChannelFormRFE.GAddr;
				rf_channel.byte2 = AssignChannelFormRFE.EAddr;
				// FillGridView shows 0xFF as "Update!" until a refresh reads the real status.
				rf_channel.byte3 = 0xff;

				m_DeviceView.m_devMgr.WriteRFChannel(m_owner, rf_channel);
				MessageBox.Show(ResourceHelper.GetString("c_add_rfe_rf_channel"), ResourceHelper.GetString("txt_RF_channels_caption"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

				((CSiennaRFE)m_owner).SetRFChannel(rf_channel);
				RefreshGridView();
				// After the rebuild, the selection moves to the last row.
				this.dataGridViewRF.CurrentCell = dataGridViewRF[0, dataGridViewRF.Rows.Count - 1];
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void RefreshGridView()
		{
			// Fetches the list from owner again before redrawing, so the grid shows owner's
			// current data rather than the list first passed in.
			m_rf_channels = ((CSiennaRFE)m_owner).GetRFChannelData();
			FillGridView();
		}

		/// <summary>
		/// Rebuilds every row from m_rf_channels, which must already be set. Column 1 shows bytes
		/// 4..7 as eight hex digits, so 0x01, 0xA2, 0x3F, 0x10 gives "01A23F10". Columns 2 to 4
		/// show the group name, the device set and the status.
		/// </summary>
		private void FillGridView()
		{
			DataGridViewRow dataGridViewRow;
			rfe_channel_data rf_channel;
			int count;

			this.dataGridViewRF.Rows.Clear();

			for (count = 0; count < m_rf_channels.Count; count++)
			{
				rf_channel = (rfe_channel_data)m_rf_channels[count];

				dataGridViewRow = this.dataGridViewRF.Rows[this.dataGridViewRF.Rows.Add()];

				dataGridViewRow.Cells[0].Value = Convert.ToString(m_idx_offset + count);
				dataGridViewRow.Cells[1].Value = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", rf_channel.byte4, rf_channel.byte5, rf_channel.byte6, rf_channel.byte7);
				dataGridViewRow.Cells[2].Value = AppUtils.GrpNameArray[rf_channel.byte0];
				dataGridViewRow.Cells[3].Value = Convert.ToString(rf_channel.byte2);
				dataGridViewRow.Cells[4].Value = (rf_channel.byte3 == 0xFF) ? "Update!" : Convert.ToString(rf_channel.byte3);
			}

			// Delete needs a current row, so it is enabled only when at least one row exists.
			buttonDelete.Enabled = (dataGridViewRF.Rows.Count > 0);
		}

		private void backgroundWorkerRefresh_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			string msg = (string)e.UserState;

			// Only non-empty progress messages replace the status text; an empty one leaves the
			// last message in place.
			if (!string.IsNullOrEmpty(msg))
			{
				toolStripStatusLabel1.Text = msg;
			}
		}

		private void backgroundWorkerRefresh_DoWork(object sender, DoWorkEventArgs e)
		{
			// Runs on the worker thread. The device is the RunWorkerAsync argument (owner), and
			// the worker itself is passed on, so progress reported on it arrives in
			// backgroundWorkerRefresh_ProgressChanged.
			m_DeviceView.m_devMgr.RefreshDevice((BackgroundWorker)sender, (CSiennaDevice)e.Argument);
		}

		private void backgroundWorkerRefresh_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Runs on the UI thread. The panel is re-enabled and the cursor reset in every
			// outcome, but the grid is reloaded only on success.
			this.panel1.Enabled = true;

			if (e.Error != null)
			{
				MessageBox.Show(ResourceHelper.GetString("error_refresh"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else if (!e.Cancelled)
			{
				RefreshGridView();
			}
			Cursor = Cursors.Arrow;
		}

		private void buttonRefresh_Click(object sender, EventArgs e)
		{
			// Starts only if no data read, no gateway refresh and no earlier run of this worker is
			// active; otherwise an error is shown and nothing starts.
			if (!(CSiennaDeviceMgr.m_dataRead || CSiennaDeviceMgr.m_gateway_refresh_active || this.backgroundWorkerRefresh.IsBusy))
			{
				Cursor = Cursors.WaitCursor;
				// Disabling the panel blocks add, delete and a second refresh until
				// RunWorkerCompleted enables it again.
				this.panel1.Enabled = false;
				this.backgroundWorkerRefresh.RunWorkerAsync(m_owner);
			}
			else
			{
				MessageBox.Show(ResourceHelper.GetString("error_data_read_active"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
	}
}
