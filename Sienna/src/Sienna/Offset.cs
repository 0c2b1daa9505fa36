/*
 * Modal dialog for picking a whole-number temperature offset from -15 to 15, which the caller
 * reads back through tempValue. OK and Cancel close it with DialogResult.OK or
 * DialogResult.Cancel. The constructor builds the controls first and then overwrites the designer
 * captions with looked-up strings, so the German texts set in InitializeComponent are only
 * placeholders.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Sienna
{
    public class Offset : Form
    {
        private Button buttonOK;
        private Button buttonCancel;
        private Label labelOffset;
        private NumericUpDown numericUpDownOffset;
        private Label labelUnit;
        private System.ComponentModel.Container components;

        public Offset()
        {
            InitializeComponent();
            Icon = (Icon) ResourceHelper.GetAppIcon();
            Text = ResourceHelper.GetString("c_offset_val_txt");
            labelOffset.Text = ResourceHelper.GetString("c_tmp_offset");
            labelUnit.Text = ResourceHelper.GetString("c_centigrade");
            buttonCancel.Text = ResourceHelper.GetString("txt_btnCancel");
            buttonOK.Text = ResourceHelper.GetString("txt_btnOK");
        }

        // thermostat offset in K: sign bit + 4 bit value (CSiennaSMTMPN.SetOffset)
        public int tempValue
        {
            get
            {
                // NumericUpDown.Value is a decimal. With no decimal places configured it holds
                // whole numbers, so the conversion gives an int from -15 to 15.
                return Convert.ToInt32(numericUpDownOffset.Value);
            }
            // Assigning a Value outside Minimum..Maximum makes NumericUpDown throw
            // ArgumentOutOfRangeException, so the value is clamped first: 16 becomes 15 and -20
            // becomes -15.
            set
            {
                // GetOffset() may round to one past the limit
                numericUpDownOffset.Value = Math.Max(numericUpDownOffset.Minimum, Math.Min(numericUpDownOffset.Maximum, value));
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
            labelOffset = new Label();
            numericUpDownOffset = new NumericUpDown();
            labelUnit = new Label();
            ((ISupportInitialize) numericUpDownOffset).BeginInit();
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
            labelOffset.AutoSize = true;
            labelOffset.BackColor = Color.Transparent;
            labelOffset.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte) (0));
            labelOffset.Location = new Point(20, 18);
            labelOffset.Name = "labelOffset";
            labelOffset.TabIndex = 3;
            labelOffset.Text = "Temperatur: Offset";
            numericUpDownOffset.Location = new Point(23, 52);
            numericUpDownOffset.Maximum = 15;
            numericUpDownOffset.Minimum = -15;
            numericUpDownOffset.Name = "numericUpDownOffset";
            numericUpDownOffset.Size = new Size(80, 21);
            numericUpDownOffset.TabIndex = 0;
            labelUnit.AutoSize = true;
            labelUnit.BackColor = Color.Transparent;
            labelUnit.Location = new Point(112, 55);
            labelUnit.Name = "labelUnit";
            labelUnit.TabIndex = 4;
            labelUnit.Text = "°C";
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.WhiteSmoke;
            ClientSize = new Size(273, 146);
            Controls.Add(labelUnit);
            Controls.Add(numericUpDownOffset);
            Controls.Add(labelOffset);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            ForeColor = Color.Black;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Offset";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Temperatur offset einstellen";
            ((ISupportInitialize) numericUpDownOffset).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
