/*
 * Modal dialog for switching a group's periodic communication test on or off and setting its ON
 * period and OFF delay in minutes. The properties pass straight through to the checkbox and the
 * two spinners, so the form keeps no state of its own. A caller sets them, shows the form, and
 * reads them back once the dialog closes. Setting active to false locks the group box and the OK
 * button, but Cancel can still close the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

// *******************************************************
// dialog form for the periodical communication test of a group
// *******************************************************

namespace Sienna
{
    public class CommTest : Form
    {
        private Button buttonOK;
        private Button buttonCancel;
        private GroupBox groupBoxGroup;
        private CheckBox checkBoxStatus;
        private Label labelOnPeriod;
        private Label labelOffPeriod;
        private NumericUpDown numericUpDownOn;
        private NumericUpDown numericUpDownOff;
        private Label labelMinOn;
        private Label labelMinOff;
        private System.ComponentModel.Container components;

        public CommTest()
        {
            // InitializeComponent must run first because it creates the controls; the resource
            // texts below then replace its fixed captions.
            InitializeComponent();
            Icon = (Icon) ResourceHelper.GetAppIcon();
            Text = ResourceHelper.GetString("txt_comm_test_caption");
            checkBoxStatus.Text = ResourceHelper.GetString("txt_comm_test_active");
            labelOnPeriod.Text = ResourceHelper.GetString("txt_comm_test_on");
            labelOffPeriod.Text = ResourceHelper.GetString("txt_comm_test_off");
            labelMinOn.Text = ResourceHelper.GetString("c_minutes");
            labelMinOff.Text = labelMinOn.Text;
            buttonCancel.Text = ResourceHelper.GetString("txt_btnCancel");
            buttonOK.Text = ResourceHelper.GetString("txt_btnOK");
        }

        // false: the test of another group is running, this group can't be changed
        public bool active
        {
            // Write-only. Cancel is left enabled, so a locked dialog can still be dismissed.
            set
            {
                groupBoxGroup.Enabled = value;
                buttonOK.Enabled = value;
            }
        }

        public string groupLabel
        {
            set
            {
                // Write-only; the group name becomes the group box caption.
                groupBoxGroup.Text = value;
            }
        }

        // period of the ON command in minutes
        public int OnPeriod
        {
            get
            {
                // The spinner only allows 1 to 1440, which is up to one day in minutes; its
                // starting value is 2.
                return Convert.ToInt32(numericUpDownOn.Value);
            }
            set
            {
                // NumericUpDown throws ArgumentOutOfRangeException for a value outside 1..1440, so
                // callers must pass a value within that range.
                numericUpDownOn.Value = value;
            }
        }

        // delay of the OFF command after ON in minutes
        public int OffPeriod
        {
            get
            {
                // Same 1 to 1440 range as the ON spinner; its starting value is 1.
                return Convert.ToInt32(numericUpDownOff.Value);
            }
            set
            {
                numericUpDownOff.Value = value;
            }
        }

        public bool status
        {
            get
            {
                // The checkbox state says whether the test is switched on for this group.
                return checkBoxStatus.Checked;
            }
            set
            {
                checkBoxStatus.Checked = value;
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
            groupBoxGroup = new GroupBox();
            checkBoxStatus = new CheckBox();
            labelOnPeriod = new Label();
            labelOffPeriod = new Label();
            numericUpDownOn = new NumericUpDown();
            numericUpDownOff = new NumericUpDown();
            labelMinOn = new Label();
            labelMinOff = new Label();
            groupBoxGroup.SuspendLayout();
            ((ISupportInitialize) numericUpDownOn).BeginInit();
            ((ISupportInitialize) numericUpDownOff).BeginInit();
            SuspendLayout();
            buttonOK.BackColor = Color.White;
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Location = new Point(22, 176);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 23);
            buttonOK.TabIndex = 1;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonCancel.BackColor = Color.White;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(196, 176);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 2;
            buttonCancel.Text = "Abbrechen";
            buttonCancel.UseVisualStyleBackColor = true;
            groupBoxGroup.Controls.Add(labelMinOff);
            groupBoxGroup.Controls.Add(labelMinOn);
            groupBoxGroup.Controls.Add(numericUpDownOff);
            groupBoxGroup.Controls.Add(numericUpDownOn);
            groupBoxGroup.Controls.Add(labelOffPeriod);
            groupBoxGroup.Controls.Add(labelOnPeriod);
            groupBoxGroup.Controls.Add(checkBoxStatus);
            groupBoxGroup.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte) (0));
            groupBoxGroup.Location = new Point(16, 12);
            groupBoxGroup.Name = "groupBoxGroup";
            groupBoxGroup.Size = new Size(261, 146);
            groupBoxGroup.TabIndex = 0;
            groupBoxGroup.TabStop = false;
            groupBoxGroup.Text = "Gruppe";
            checkBoxStatus.AutoSize = true;
            checkBoxStatus.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            checkBoxStatus.Location = new Point(14, 26);
            checkBoxStatus.Name = "checkBoxStatus";
            checkBoxStatus.TabIndex = 0;
            checkBoxStatus.Text = "Test aktiv";
            checkBoxStatus.UseVisualStyleBackColor = true;
            labelOnPeriod.AutoSize = true;
            labelOnPeriod.Location = new Point(12, 64);
            labelOnPeriod.Name = "labelOnPeriod";
            labelOnPeriod.TabIndex = 5;
            labelOnPeriod.Text = "Einschalten alle";
            labelOffPeriod.AutoSize = true;
            labelOffPeriod.Location = new Point(12, 104);
            labelOffPeriod.Name = "labelOffPeriod";
            labelOffPeriod.TabIndex = 6;
            labelOffPeriod.Text = "Ausschalten nach";
            numericUpDownOn.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            numericUpDownOn.Location = new Point(132, 62);
            numericUpDownOn.Maximum = 1440;
            numericUpDownOn.Minimum = 1;
            numericUpDownOn.Name = "numericUpDownOn";
            numericUpDownOn.Size = new Size(60, 21);
            numericUpDownOn.TabIndex = 1;
            numericUpDownOn.Value = 2;
            numericUpDownOff.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            numericUpDownOff.Location = new Point(132, 102);
            numericUpDownOff.Maximum = 1440;
            numericUpDownOff.Minimum = 1;
            numericUpDownOff.Name = "numericUpDownOff";
            numericUpDownOff.Size = new Size(60, 21);
            numericUpDownOff.TabIndex = 2;
            numericUpDownOff.Value = 1;
            labelMinOn.AutoSize = true;
            labelMinOn.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            labelMinOn.Location = new Point(198, 65);
            labelMinOn.Name = "labelMinOn";
            labelMinOn.TabIndex = 3;
            labelMinOn.Text = "Minute(n)";
            labelMinOff.AutoSize = true;
            labelMinOff.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            labelMinOff.Location = new Point(198, 105);
            labelMinOff.Name = "labelMinOff";
            labelMinOff.TabIndex = 4;
            labelMinOff.Text = "Minute(n)";
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.WhiteSmoke;
            ClientSize = new Size(293, 216);
            Controls.Add(groupBoxGroup);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            ForeColor = Color.Black;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CommTest";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Kommunikations Test";
            groupBoxGroup.ResumeLayout(false);
            groupBoxGroup.PerformLayout();
            ((ISupportInitialize) numericUpDownOn).EndInit();
            ((ISupportInitialize) numericUpDownOff).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
