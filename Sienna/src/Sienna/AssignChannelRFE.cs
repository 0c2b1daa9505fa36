/*
 * Dialog for choosing the group, device set and operating mode of a new RFE channel. The
 * constructor fills the group list only up to GetUpperLimitGAddr(true) and builds the group label
 * from the first and last names. The caller then sets plChannel and rfChannel, shows the form, and
 * reads GAddr, EAddr and modeIndex afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sienna
{
    // group, device set and mode of a new EnOcean gateway (RFE) channel
    public class AssignChannelRFE : Form
    {
        private Button buttonOK;
        private Button buttonCancel;
        private Label labelGroup;
        private Label labelElement;
        private Label labelMode;
        private ComboBox comboBoxGroup;
        private NumericUpDown numericUpDownElement;
        private ComboBox comboBoxMode;
        /// <summary>
        /// Defaults to true, so the mode controls are shown and read unless the caller sets
        /// plChannel to false.
        /// </summary>
        private bool m_plChannel = true;
        private System.ComponentModel.Container components;

        public AssignChannelRFE()
        {
            // The same upper bound feeds both the label text and the inclusive loop limit, so the
            // label and the list agree.
            int last = AppUtils.GetUpperLimitGAddr(true);

            InitializeComponent();
            Icon = (Icon) ResourceHelper.GetAppIcon();
            Text = ResourceHelper.GetString("txt_btn_assign_channel");
            // the RFE takes the group in the low nibble of the command: A ... O
            labelGroup.Text = ResourceHelper.GetString("txt_gLabel_start") + AppUtils.GrpNameArray[1]
                + ResourceHelper.GetString("txt_gLabel_middle") + AppUtils.GrpNameArray[last]
                + ResourceHelper.GetString("txt_gLabel_end");
            labelElement.Text = ResourceHelper.GetDeviceSetLabel();
            labelMode.Text = ResourceHelper.GetString("txt_opMode");
            buttonCancel.Text = ResourceHelper.GetString("txt_btnCancel");
            buttonOK.Text = ResourceHelper.GetString("txt_btnOK");

            // Index 0 holds the first group address. GAddr adds GetStartValueGAddr back to the
            // selected index.
            for (int i = AppUtils.GetStartValueGAddr(); i <= last; i++)
            {
                comboBoxGroup.Items.Add(AppUtils.GrpNameArray[i]);
            }
            // Preselecting the first group means GAddr never sees index -1.
            comboBoxGroup.SelectedIndex = 0;
            numericUpDownElement.Maximum = AppUtils.GetUpperLimitEAddr();
            comboBoxMode.Items.Add(ResourceHelper.GetString("txt_pl_cmd_mode"));
            comboBoxMode.Items.Add(ResourceHelper.GetString("txt_pl_fb_mode"));
            // Index 0, command mode, is the default.
            comboBoxMode.SelectedIndex = 0;
        }

        // only PL channels have command / feedback mode
        public bool plChannel
        {
            set
            {
                m_plChannel = value;
                // Hiding the mode controls goes together with modeIndex returning 0, so a hidden
                // combo's selection is ignored.
                labelMode.Visible = value;
                comboBoxMode.Visible = value;
            }
        }

        public bool rfChannel
        {
            set
            {
                // Setting false leaves the caption unchanged; it does not restore the earlier
                // text.
                if (value)
                {
                    Text = ResourceHelper.GetString("txt_RF_channels_caption");
                }
            }
        }

        public byte GAddr
        {
            get
            {
                return (byte)(comboBoxGroup.SelectedIndex + AppUtils.GetStartValueGAddr());
            }
        }

        public byte EAddr
        {
            get
            {
                return (byte)numericUpDownElement.Value;
            }
        }

        // 0 = command mode, 1 = feedback mode
        public int modeIndex
        {
            get
            {
                // For non-PL channels this is always 0, whatever the combo shows.
                return m_plChannel ? comboBoxMode.SelectedIndex : 0;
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
            labelGroup = new Label();
            labelElement = new Label();
            labelMode = new Label();
            comboBoxGroup = new ComboBox();
            numericUpDownElement = new NumericUpDown();
            comboBoxMode = new ComboBox();
            ((ISupportInitialize) (numericUpDownElement)).BeginInit();
            SuspendLayout();
            labelGroup.AutoSize = true;
            labelGroup.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte) (0));
            labelGroup.Location = new Point(17, 15);
            labelGroup.Name = "labelGroup";
            labelGroup.Text = "Gruppe [A,B....O]";
            comboBoxGroup.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxGroup.Location = new Point(17, 35);
            comboBoxGroup.Name = "comboBoxGroup";
            comboBoxGroup.Size = new Size(116, 23);
            comboBoxGroup.TabIndex = 0;
            labelElement.AutoSize = true;
            labelElement.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte) (0));
            labelElement.Location = new Point(17, 75);
            labelElement.Name = "labelElement";
            labelElement.Text = "Untergruppe";
            numericUpDownElement.Location = new Point(17, 95);
            numericUpDownElement.Name = "numericUpDownElement";
            numericUpDownElement.Size = new Size(116, 21);
            numericUpDownElement.TabIndex = 1;
            labelMode.AutoSize = true;
            labelMode.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte) (0));
            labelMode.Location = new Point(17, 135);
            labelMode.Name = "labelMode";
            labelMode.Text = "Betriebsart:";
            comboBoxMode.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxMode.Location = new Point(17, 155);
            comboBoxMode.Name = "comboBoxMode";
            comboBoxMode.Size = new Size(240, 23);
            comboBoxMode.TabIndex = 2;
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            buttonOK.Location = new Point(17, 200);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(87, 27);
            buttonOK.TabIndex = 3;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            buttonCancel.Location = new Point(170, 200);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(87, 27);
            buttonCancel.TabIndex = 4;
            buttonCancel.Text = "Abbrechen";
            buttonCancel.UseVisualStyleBackColor = true;
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.WhiteSmoke;
            ClientSize = new Size(274, 245);
            Controls.Add(comboBoxMode);
            Controls.Add(labelMode);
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
            Name = "AssignChannelRFE";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Kanal zuweisen";
            ((ISupportInitialize) (numericUpDownElement)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
