/*
 * Shows a modal dialog in which a track bar picks a temperature setpoint, 5 to 30 by default, with
 * a label that follows the bar. The caller may raise the upper bound through maxTemp and
 * maxTempText, presets the position through tempSetting and reads tempValue after the dialog
 * closes. The OK and Cancel buttons close it without further checks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Sienna
{
    public class TemperatureSetting : Form
    {
        private Button buttonOK;
        private Button buttonCancel;
        private Label labelTempVal;
        private TrackBar trackBar1;
        private Label lowerLimitLabel;
        private Label upperLimitLabel;
        private Label tempValueLabel;
        private System.ComponentModel.Container components;

        public TemperatureSetting()
        {
            InitializeComponent();
            Icon = (Icon) ResourceHelper.GetAppIcon();
            Text = ResourceHelper.GetString("txt_temp_val_caption");
            labelTempVal.Text = ResourceHelper.GetString("c_tmp_setpoint");
            upperLimitLabel.Text = ResourceHelper.GetString("c_temp_limit_upper");
            lowerLimitLabel.Text = ResourceHelper.GetString("c_temp_limit_lower");
            buttonCancel.Text = ResourceHelper.GetString("txt_btnCancel");
            buttonOK.Text = ResourceHelper.GetString("txt_btnOK");
        }

        /// <summary>
        /// TrackBar.Value throws ArgumentOutOfRangeException outside Minimum..Maximum, so a setting
        /// above 30 needs maxTemp assigned first.
        /// </summary>
        public int tempSetting
        {
            set
            {
                trackBar1.Value = value;
            }
        }

        public int tempValue
        {
            get
            {
                return trackBar1.Value;
            }
        }

        public int maxTemp
        {
            set
            {
                trackBar1.Maximum = value;
            }
        }

        /// <summary>
        /// Changes only the label text; the bar's range comes from maxTemp alone.
        /// </summary>
        public string maxTempText
        {
            set
            {
                upperLimitLabel.Text = value;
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
            labelTempVal = new Label();
            trackBar1 = new TrackBar();
            lowerLimitLabel = new Label();
            upperLimitLabel = new Label();
            tempValueLabel = new Label();
            ((ISupportInitialize) trackBar1).BeginInit();
            SuspendLayout();
            buttonOK.BackColor = Color.White;
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.ForeColor = Color.Black;
            buttonOK.Location = new Point(22, 136);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 23);
            buttonOK.TabIndex = 0;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonCancel.BackColor = Color.White;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.ForeColor = Color.Black;
            buttonCancel.Location = new Point(304, 136);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 1;
            buttonCancel.Text = "Abbrechen";
            buttonCancel.UseVisualStyleBackColor = true;
            labelTempVal.AutoSize = true;
            labelTempVal.BackColor = Color.Transparent;
            labelTempVal.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte) (0));
            labelTempVal.ForeColor = Color.Black;
            labelTempVal.Location = new Point(20, 18);
            labelTempVal.Name = "labelTempVal";
            labelTempVal.Size = new Size(127, 13);
            labelTempVal.TabIndex = 2;
            labelTempVal.Text = "Temperatur: Sollwert";
            trackBar1.BackColor = Color.WhiteSmoke;
            trackBar1.Location = new Point(21, 56);
            trackBar1.Maximum = 30;
            trackBar1.Minimum = 5;
            trackBar1.Name = "trackBar1";
            trackBar1.Size = new Size(358, 45);
            trackBar1.TabIndex = 3;
            trackBar1.Value = 5;
            trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
            lowerLimitLabel.AutoSize = true;
            lowerLimitLabel.BackColor = Color.Transparent;
            lowerLimitLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte) (0));
            lowerLimitLabel.Location = new Point(23, 100);
            lowerLimitLabel.Name = "lowerLimitLabel";
            lowerLimitLabel.Size = new Size(27, 13);
            lowerLimitLabel.TabIndex = 4;
            lowerLimitLabel.Text = "5°C";
            upperLimitLabel.AutoSize = true;
            upperLimitLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte) (0));
            upperLimitLabel.Location = new Point(345, 100);
            upperLimitLabel.Name = "upperLimitLabel";
            upperLimitLabel.Size = new Size(34, 13);
            upperLimitLabel.TabIndex = 5;
            upperLimitLabel.Text = "30°C";
            tempValueLabel.AutoSize = true;
            tempValueLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte) (0));
            tempValueLabel.Location = new Point(352, 40);
            tempValueLabel.Name = "tempValueLabel";
            tempValueLabel.Size = new Size(27, 13);
            tempValueLabel.TabIndex = 6;
            tempValueLabel.Text = "5°C";
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.WhiteSmoke;
            ClientSize = new Size(401, 174);
            Controls.Add(tempValueLabel);
            Controls.Add(upperLimitLabel);
            Controls.Add(lowerLimitLabel);
            Controls.Add(trackBar1);
            Controls.Add(labelTempVal);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            ForeColor = Color.Black;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TemperatureSetting";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Temperatureinstellung";
            Load += new System.EventHandler(this.TemperatureSetting_Load);
            ((ISupportInitialize) trackBar1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Replaces the designer's fixed "5°C" with the localized suffix, so 21 becomes "21" plus
        /// c_centigrade. This also covers a preset equal to 5, which raises no ValueChanged.
        /// </summary>
        private void TemperatureSetting_Load(object sender, System.EventArgs e)
        {
            string value;
            value = Convert.ToString(trackBar1.Value);
            tempValueLabel.Text = value + ResourceHelper.GetString("c_centigrade");
        }

        private void trackBar1_ValueChanged(object sender, System.EventArgs e)
        {
            string value;

            value = Convert.ToString(trackBar1.Value);
            tempValueLabel.Text = value + ResourceHelper.GetString("c_centigrade");
        }
    }
}
