/*
 * A dialog lists gateway RF channels 1 through m_max_gateway_channels in a details ListView. Each
 * row is marked assigned, with group name and device set, or free. Rows are matched against the
 * shared static m_channels list by event_id. The static fields are only read here. The list is
 * rebuilt each time the form is activated. The constructor localizes the captions and disposes the
 * form if setup throws.
 */
using System;
using System.Collections;
using System.IO.Ports;
using System.Timers;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Sienna
{
	public class ChannelData : System.Windows.Forms.Form 
	{
		/// <summary>
		/// Each element is cast to channel_data when rows are built, so any other type stored here
		/// throws InvalidCastException.
		/// </summary>
		public static ArrayList m_channels = new ArrayList();
		/// <summary>
		/// Sets how many channel rows appear; zero or less leaves the list empty.
		/// </summary>
		public static int m_max_gateway_channels = 0;
		/// <summary>
		/// When true, a match for channel k also fills row k+1 with the same group and device set.
		/// </summary>
		public static bool m_dual_channel_mode = false;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnChannel;
		private System.Windows.Forms.ColumnHeader columnGroup;
		private System.Windows.Forms.ColumnHeader columnElement;
		private System.Windows.Forms.ColumnHeader columnStatus;
		
		private System.ComponentModel.Container components = null;
		
		public ChannelData()
		{
			// Stays false if anything below throws, so the finally block releases the half-built
			// form before the exception propagates.
			bool initialized = false;
			try
			{
				this.InitializeComponent();
				
				this.Icon = (Icon)ResourceHelper.GetAppIcon();
				this.Text = ResourceHelper.GetString("txt_RF_channels_caption");
				columnChannel.Text = ResourceHelper.GetString("txt_RF_channel");
				columnGroup.Text = ResourceHelper.GetString("c_group_str");
				columnElement.Text = ResourceHelper.GetString("c_deviceset_str");
				columnStatus.Text = ResourceHelper.GetString("txt_RF_channel_status");
				initialized = true;
			}
			finally
			{
				if (!initialized)
				{
					base.Dispose(true);
				}
			}
		}
		
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			try
			{
				if (disposing)
				{
					if (this.components != null)
					{
						((IDisposable)this.components).Dispose();
					}
				}
			}
			finally
			{
				// Runs even if disposing the components throws, so the base form is always
				// released.
				base.Dispose(disposing);
			}
		}
		
		private void InitializeComponent()
		{
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnChannel = new System.Windows.Forms.ColumnHeader();
			this.columnGroup = new System.Windows.Forms.ColumnHeader();
			this.columnElement = new System.Windows.Forms.ColumnHeader();
			this.columnStatus = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			//
			// listView1
			//
			this.listView1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnChannel,
				this.columnGroup,
				this.columnElement,
				this.columnStatus});
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listView1.ForeColor = System.Drawing.Color.Black;
			this.listView1.Location = new System.Drawing.Point(0, 0);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(442, 328);
			this.listView1.TabIndex = 1;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			//
			// columnChannel
			//
			this.columnChannel.Text = "Channel";
			this.columnChannel.Width = 76;
			//
			// columnGroup
			//
			this.columnGroup.Text = "Group";
			this.columnGroup.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnGroup.Width = 100;
			//
			// columnElement
			//
			this.columnElement.Text = "Device set";
			this.columnElement.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnElement.Width = 100;
			//
			// columnStatus
			//
			this.columnStatus.Text = "Status";
			this.columnStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnStatus.Width = 100;
			//
			// ChannelData
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(442, 328);
			this.Controls.Add(this.listView1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ForeColor = System.Drawing.Color.Black;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChannelData";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Channel Data";
			this.Activated += new System.EventHandler(this.ChannelData_Activated);
			this.Load += new System.EventHandler(this.ChannelData_Load);
			this.ResumeLayout(false);

		}
		
		private void ChannelData_Load(object sender, EventArgs e)
		{
			
		}
		
		/// <summary>
		/// Rebuilds the rows on every activation, so the view reflects the static fields as they
		/// are at that moment.
		/// </summary>
		private void ChannelData_Activated(object sender, EventArgs e)
		{
            string s;
            string chStr;
            int i, k;
            bool assigned;

            // Clearing first keeps repeated activations from duplicating rows.
            listView1.Items.Clear();
            for (k = 1; k <= m_max_gateway_channels; k++)
            {
                chStr = Convert.ToString(k);
                assigned = false;
                if (m_channels.Count > 0)
                {
                    i = 0;
                    // The loop stops at the first entry whose event_id equals k; later duplicates
                    // are ignored.
                    do
                    {
                        channel_data ch_d = (channel_data)m_channels[i];
                        if (ch_d.event_id == k)
                        {
                            // addr_g is used directly as an index, so an out-of-range group
                            // throws.
                            s = AppUtils.GrpNameArray[ch_d.addr_g];
                            string s2 = Convert.ToString(ch_d.addr_e);
                            assigned = true;
                            string[] row = { chStr, s, s2, ResourceHelper.GetString("txt_RF_channel_assigned") };
                            System.Windows.Forms.ListViewItem items = new System.Windows.Forms.ListViewItem(row);
                            listView1.Items.Add(items);
                            // display both channels on dual channel mode.
                            if (m_dual_channel_mode)
                            {
                                // Advancing k makes the outer loop skip the paired channel. For
                                // example, with max 4 and an entry whose event_id is 1, rows 1 and
                                // 2 show as assigned and the loop resumes at 3.
                                k++;
                                chStr = Convert.ToString(k);
                                string[] row2 = { chStr, s, s2, ResourceHelper.GetString("txt_RF_channel_assigned") };
                                System.Windows.Forms.ListViewItem items2 = new System.Windows.Forms.ListViewItem(row2);
                                listView1.Items.Add(items2);
                            }
                        }
                        i++;
                    } while ((i < m_channels.Count) && (!assigned)); 
                }
                // No entry matched, so the row shows "--" for group and device set.
                if (!assigned)
                {
                    string[] row = { chStr, "--", "--", ResourceHelper.GetString("txt_RF_channel_free") };
                    System.Windows.Forms.ListViewItem lv_item = new System.Windows.Forms.ListViewItem(row);
                    listView1.Items.Add(lv_item);
                }
            }
		}
	
	}
}
