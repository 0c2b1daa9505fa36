/*
 * Learn-mode dialog that lists a gateway's existing channels and lets the user pick a group and
 * device set for a new one. The caller must set groups, channels and gatewayType before showing
 * the form, because the Load handler reads them. That handler labels the gateway kind, creates one
 * ListView group per group address, and lists each channel, numbered from 1, under its group.
 * GAddr and EAddr preset or read the selection, with the group combo index offset by the first
 * group address.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sienna
{
    // learn mode: group and device set of a new gateway channel; lists the channels in use
    public class AssignChannel : Form
    {
        /// <summary>
        /// Group addresses as ints; each one becomes the key of a ListView group on load.
        /// </summary>
        private ArrayList m_groups;
        /// <summary>
        /// channel_addr values in channel order; the position in this list gives the displayed
        /// channel number.
        /// </summary>
        private ArrayList m_channels;
        private string m_gatewayType;

        private Button buttonOK;
        private Button buttonCancel;
        private Label labelGateway;
        private Label labelGroup;
        private Label labelElement;
        private ComboBox comboBoxGroup;
        private NumericUpDown numericUpDownElement;
        private ListView listViewChannels;
        private ColumnHeader columnChannel;
        private ColumnHeader columnGroup;
        private ColumnHeader columnElement;
        private System.ComponentModel.Container components;

        public AssignChannel()
        {
            InitializeComponent();
            Icon = (Icon) ResourceHelper.GetAppIcon();
            Text = ResourceHelper.GetString("txt_btn_assign_channel");
            labelGroup.Text = ResourceHelper.GetGroupLabel();
            labelElement.Text = ResourceHelper.GetDeviceSetLabel();
            columnChannel.Text = ResourceHelper.GetString("txt_RF_channel");
            columnGroup.Text = ResourceHelper.GetString("c_group_str");
            columnElement.Text = ResourceHelper.GetString("c_deviceset_str");
            buttonCancel.Text = ResourceHelper.GetString("txt_btnCancel");
            buttonOK.Text = ResourceHelper.GetString("txt_btnOK");

            // The combo's item index equals the group address minus GetStartValueGAddr. For
            // example, if the start were 1, address 3 would sit at index 2. GAddr relies on this
            // mapping.
            for (int i = AppUtils.GetStartValueGAddr(); i <= AppUtils.GetUpperLimitGAddr(false); i++)
            {
                comboBoxGroup.Items.Add(AppUtils.GrpNameArray[i]);
            }
            numericUpDownElement.Maximum = AppUtils.GetUpperLimitEAddr();
        }

        public byte GAddr
        {
            get
            {
                // With no selection SelectedIndex is -1, which yields one below the first group
                // address.
                return (byte)(comboBoxGroup.SelectedIndex + AppUtils.GetStartValueGAddr());
            }
            set
            {
                // An address below the start, or beyond the last listed group, gives an index the
                // ComboBox rejects with ArgumentOutOfRangeException.
                comboBoxGroup.SelectedIndex = value - AppUtils.GetStartValueGAddr();
            }
        }

        public byte EAddr
        {
            get
            {
                return (byte)numericUpDownElement.Value;
            }
            set
            {
                // Throws if the value lies outside 0 to the Maximum set in the constructor.
                numericUpDownElement.Value = value;
            }
        }

        // group addresses (int) in use on the gateway
        public ArrayList groups
        {
            set
            {
                m_groups = value;
            }
        }

        // channel_addr of every channel of the gateway
        public ArrayList channels
        {
            set
            {
                m_channels = value;
            }
        }

        public string gatewayType
        {
            set
            {
                m_gatewayType = value;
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

        private void InitializeComponent()
        {
            buttonOK = new Button();
            buttonCancel = new Button();
            labelGateway = new Label();
            labelGroup = new Label();
            labelElement = new Label();
            comboBoxGroup = new ComboBox();
            numericUpDownElement = new NumericUpDown();
            listViewChannels = new ListView();
            columnChannel = new ColumnHeader();
            columnGroup = new ColumnHeader();
            columnElement = new ColumnHeader();
            ((ISupportInitialize) (numericUpDownElement)).BeginInit();
            SuspendLayout();
            labelGateway.AutoSize = true;
            labelGateway.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte) (0));
            labelGateway.Location = new Point(17, 15);
            labelGateway.Name = "labelGateway";
            labelGateway.Text = "Gateway";
            listViewChannels.Columns.AddRange(new ColumnHeader[] { columnChannel, columnGroup, columnElement });
            listViewChannels.FullRowSelect = true;
            listViewChannels.Location = new Point(17, 35);
            listViewChannels.Name = "listViewChannels";
            listViewChannels.Size = new Size(240, 160);
            listViewChannels.TabIndex = 4;
            listViewChannels.UseCompatibleStateImageBehavior = false;
            listViewChannels.View = View.Details;
            columnChannel.Text = "Kanal";
            columnChannel.Width = 60;
            columnGroup.Text = "Gruppe";
            columnGroup.TextAlign = HorizontalAlignment.Center;
            columnGroup.Width = 80;
            columnElement.Text = "Untergruppe";
            columnElement.TextAlign = HorizontalAlignment.Center;
            columnElement.Width = 90;
            labelGroup.AutoSize = true;
            labelGroup.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte) (0));
            labelGroup.Location = new Point(17, 210);
            labelGroup.Name = "labelGroup";
            labelGroup.Text = "Gruppe[A,B....Z]";
            comboBoxGroup.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxGroup.Location = new Point(17, 230);
            comboBoxGroup.Name = "comboBoxGroup";
            comboBoxGroup.Size = new Size(116, 23);
            comboBoxGroup.TabIndex = 0;
            labelElement.AutoSize = true;
            labelElement.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte) (0));
            labelElement.Location = new Point(17, 270);
            labelElement.Name = "labelElement";
            labelElement.Text = "Untergruppe [1,2.....128]";
            numericUpDownElement.Location = new Point(17, 290);
            numericUpDownElement.Name = "numericUpDownElement";
            numericUpDownElement.Size = new Size(116, 21);
            numericUpDownElement.TabIndex = 1;
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            buttonOK.Location = new Point(17, 335);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(87, 27);
            buttonOK.TabIndex = 2;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            buttonCancel.Location = new Point(170, 335);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(87, 27);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "Abbrechen";
            buttonCancel.UseVisualStyleBackColor = true;
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.WhiteSmoke;
            ClientSize = new Size(274, 380);
            Controls.Add(listViewChannels);
            Controls.Add(labelGateway);
            Controls.Add(numericUpDownElement);
            Controls.Add(labelElement);
            Controls.Add(comboBoxGroup);
            Controls.Add(labelGroup);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            ForeColor = Color.Black;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AssignChannel";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Kanal zuweisen";
            Load += new System.EventHandler(this.AssignChannel_Load);
            ((ISupportInitialize) (numericUpDownElement)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        // show the gateway's channels, one list group per group address in use
        private void AssignChannel_Load(object sender, EventArgs e)
        {
            // A null m_gatewayType throws NullReferenceException here. Any other type name leaves
            // the designer text "Gateway".
            if (m_gatewayType.Equals("CSiennaRF"))
            {
                labelGateway.Text = ResourceHelper.GetString("c_RF_gateways");
            }
            else if (m_gatewayType.Equals("CSiennaSerial"))
            {
                labelGateway.Text = ResourceHelper.GetString("c_SERIAL_gateways");
            }
            else if (m_gatewayType.Equals("CSiennaSMN"))
            {
                labelGateway.Text = ResourceHelper.GetString("c_SM8_baseModule");
            }

            foreach (int grp in m_groups)
            {
                // The group key is the address as a decimal string. The loop below looks groups up
                // by the same key.
                listViewChannels.Groups.Add(Convert.ToString(grp), ResourceHelper.GetString("c_group_str") + AppUtils.GrpNameArray[grp]);
            }
            for (int i = 0; i < m_channels.Count; i++)
            {
                channel_addr ch = (channel_addr)m_channels[i];
                // The channel number is the list position plus 1, so the third entry shows as
                // channel 3.
                ListViewItem item = new ListViewItem(new string[] { Convert.ToString(i + 1), AppUtils.GrpNameArray[ch.addr_g], Convert.ToString(ch.addr_e) });
                // If a channel's addr_g is not in m_groups, the lookup returns null and the item
                // stays outside the named groups.
                item.Group = listViewChannels.Groups[Convert.ToString(ch.addr_g)];
                listViewChannels.Items.Add(item);
            }
        }
    }
}
