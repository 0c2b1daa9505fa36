/*
 * Modal dialog for an alarm power threshold. The caller sets thresholdSetting, shows the form, and
 * after OK reads thresholdValue. The OK and Cancel buttons close the form through their
 * DialogResult. The designer texts are replaced with resource strings once InitializeComponent has
 * created the controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Sienna
{
    public class AlarmThreshold : Form
    {
        private Button buttonOK;
        private Button buttonCancel;
        private Label labelThreshold;
        private NumericUpDown numericUpDownThreshold;
        private Label labelWatt;
        private System.ComponentModel.Container components;

        public AlarmThreshold()
        {
            // Must run first, because the resource texts below are written into controls that this
            // call creates.
            InitializeComponent();
            Icon = (Icon) ResourceHelper.GetAppIcon();
            Text = ResourceHelper.GetString("c_threshold_txt");
            labelThreshold.Text = ResourceHelper.GetString("c_power");
            buttonCancel.Text = ResourceHelper.GetString("txt_btnCancel");
            buttonOK.Text = ResourceHelper.GetString("txt_btnOK");
        }

        // alarm threshold power in W (5...2300)
        public int thresholdSetting
        {
            set
            {
                // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum 5 and
                // Maximum 2300, so callers must pass a value in that range.
                numericUpDownThreshold.Value = value;
            }
        }

        public decimal thresholdValue
        {
            get
            {
                return numericUpDownThreshold.Value;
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
            labelThreshold = new Label();
            numericUpDownThreshold = new NumericUpDown();
            labelWatt = new Label();
            ((ISupportInitialize) numericUpDownThreshold).BeginInit();
            SuspendLayout();
            buttonOK.BackColor = Color.White;
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Location = new Point(22, 104);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 23);
            buttonOK.TabIndex = 1;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonCancel.BackColor = Color.White;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(176, 104);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 2;
            buttonCancel.Text = "Abbrechen";
            buttonCancel.UseVisualStyleBackColor = true;
            labelThreshold.AutoSize = true;
            labelThreshold.BackColor = Color.Transparent;
            labelThreshold.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte) (0));
            labelThreshold.Location = new Point(20, 18);
            labelThreshold.Name = "labelThreshold";
            labelThreshold.TabIndex = 3;
            labelThreshold.Text = "Leistung";
            numericUpDownThreshold.Location = new Point(23, 52);
            numericUpDownThreshold.Maximum = 2300;
            numericUpDownThreshold.Minimum = 5;
            numericUpDownThreshold.Name = "numericUpDownThreshold";
            numericUpDownThreshold.Size = new Size(80, 21);
            numericUpDownThreshold.TabIndex = 0;
            numericUpDownThreshold.Value = 5;
            labelWatt.AutoSize = true;
            labelWatt.BackColor = Color.Transparent;
            labelWatt.Location = new Point(112, 55);
            labelWatt.Name = "labelWatt";
            labelWatt.TabIndex = 4;
            labelWatt.Text = "W";
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.WhiteSmoke;
            ClientSize = new Size(273, 146);
            Controls.Add(labelWatt);
            Controls.Add(numericUpDownThreshold);
            Controls.Add(labelThreshold);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            ForeColor = Color.Black;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AlarmThreshold";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Alarmschwelle setzen";
            ((ISupportInitialize) numericUpDownThreshold).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
