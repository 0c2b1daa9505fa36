/*
 * A modal dialog that reads one brightness value in percent from a number box. The constructor
 * swaps the designer's fixed captions for localized strings. A caller assigns dimValue, shows the
 * dialog and reads dimValue back. The OK and Cancel buttons carry their DialogResult, so either
 * one closes the dialog with that result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Sienna
{
    public class DimmerValue : Form
    {
        private Button buttonOK;
        private Button buttonCancel;
        private Label labelDimValue;
        private NumericUpDown numericUpDownDimValue;
        private Label labelPercent;
        private System.ComponentModel.Container components;

        public DimmerValue()
        {
            // Must run first: the resource texts below overwrite the captions the designer code
            // has just set.
            InitializeComponent();
            Icon = (Icon) ResourceHelper.GetAppIcon();
            Text = ResourceHelper.GetString("c_dim_value_txt");
            labelDimValue.Text = ResourceHelper.GetString("c_brightness");
            buttonCancel.Text = ResourceHelper.GetString("txt_btnCancel");
            buttonOK.Text = ResourceHelper.GetString("txt_btnOK");
        }

        // brightness in percent
        public decimal dimValue
        {
            get
            {
                return numericUpDownDimValue.Value;
            }
            // NumericUpDown throws ArgumentOutOfRangeException for a value outside
            // Minimum..Maximum, so the value is clamped first; with the designer's default range
            // 0..100, 120 becomes 100 and -5 becomes 0.
            set
            {
                // a device state beyond the dim range reads as more than 100 %
                numericUpDownDimValue.Value = Math.Max(numericUpDownDimValue.Minimum, Math.Min(numericUpDownDimValue.Maximum, value));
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
            labelDimValue = new Label();
            numericUpDownDimValue = new NumericUpDown();
            labelPercent = new Label();
            ((ISupportInitialize) numericUpDownDimValue).BeginInit();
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
            labelDimValue.AutoSize = true;
            labelDimValue.BackColor = Color.Transparent;
            labelDimValue.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte) (0));
            labelDimValue.Location = new Point(20, 18);
            labelDimValue.Name = "labelDimValue";
            labelDimValue.TabIndex = 3;
            labelDimValue.Text = "Helligkeit";
            numericUpDownDimValue.Location = new Point(23, 52);
            numericUpDownDimValue.Name = "numericUpDownDimValue";
            numericUpDownDimValue.Size = new Size(80, 21);
            numericUpDownDimValue.TabIndex = 0;
            labelPercent.AutoSize = true;
            labelPercent.BackColor = Color.Transparent;
            labelPercent.Location = new Point(112, 55);
            labelPercent.Name = "labelPercent";
            labelPercent.TabIndex = 4;
            labelPercent.Text = "%";
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.WhiteSmoke;
            ClientSize = new Size(273, 146);
            Controls.Add(labelPercent);
            Controls.Add(numericUpDownDimValue);
            Controls.Add(labelDimValue);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            ForeColor = Color.Black;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DimmerValue";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Dimmwert setzen";
            ((ISupportInitialize) numericUpDownDimValue).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
