namespace Sienna
{
	partial class DimmerSettings
	{
		/// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.mode2 = new System.Windows.Forms.RadioButton();
			this.mode3 = new System.Windows.Forms.RadioButton();
			this.mode4 = new System.Windows.Forms.RadioButton();
			this.groupMode = new System.Windows.Forms.GroupBox();
			this.groupCurve = new System.Windows.Forms.GroupBox();
			this.curve3 = new System.Windows.Forms.RadioButton();
			this.curve2 = new System.Windows.Forms.RadioButton();
			this.curve1 = new System.Windows.Forms.RadioButton();
			this.groupSpeedFactor = new System.Windows.Forms.GroupBox();
			this.speedFactor2 = new System.Windows.Forms.RadioButton();
			this.speedFactor1 = new System.Windows.Forms.RadioButton();
			this.groupSpeed = new System.Windows.Forms.GroupBox();
			this.labelSpeedValue = new System.Windows.Forms.Label();
			this.labelSlow = new System.Windows.Forms.Label();
			this.labelFast = new System.Windows.Forms.Label();
			this.trackBarSpeed = new System.Windows.Forms.TrackBar();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupMin = new System.Windows.Forms.GroupBox();
			this.labelMinValue = new System.Windows.Forms.Label();
			this.labelMaxLower = new System.Windows.Forms.Label();
			this.labelMinLower = new System.Windows.Forms.Label();
			this.trackBarMin = new System.Windows.Forms.TrackBar();
			this.groupMax = new System.Windows.Forms.GroupBox();
			this.labelMaxValue = new System.Windows.Forms.Label();
			this.labelMaxUpper = new System.Windows.Forms.Label();
			this.labelMinUpper = new System.Windows.Forms.Label();
			this.trackBarMax = new System.Windows.Forms.TrackBar();
			this.groupSwitch = new System.Windows.Forms.GroupBox();
			this.checkBoxOff = new System.Windows.Forms.CheckBox();
			this.checkBoxOn = new System.Windows.Forms.CheckBox();
			this.groupMode.SuspendLayout();
			this.groupCurve.SuspendLayout();
			this.groupSpeedFactor.SuspendLayout();
			this.groupSpeed.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBarSpeed)).BeginInit();
			this.groupMin.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBarMin)).BeginInit();
			this.groupMax.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBarMax)).BeginInit();
			this.groupSwitch.SuspendLayout();
			this.SuspendLayout();
			// 
			// mode2
			// 
			this.mode2.AutoSize = true;
			this.mode2.Location = new System.Drawing.Point(13, 30);
			this.mode2.Name = "mode2";
			this.mode2.Size = new System.Drawing.Size(62, 17);
			this.mode2.TabIndex = 2;
			this.mode2.TabStop = true;
			this.mode2.Text = "mode2";
			this.mode2.UseVisualStyleBackColor = true;
			// 
			// mode3
			// 
			this.mode3.AutoSize = true;
			this.mode3.Location = new System.Drawing.Point(13, 78);
			this.mode3.Name = "mode3";
			this.mode3.Size = new System.Drawing.Size(62, 17);
			this.mode3.TabIndex = 3;
			this.mode3.TabStop = true;
			this.mode3.Text = "mode3";
			this.mode3.UseVisualStyleBackColor = true;
			// 
			// mode4
			// 
			this.mode4.AutoSize = true;
			this.mode4.Location = new System.Drawing.Point(13, 127);
			this.mode4.Name = "mode4";
			this.mode4.Size = new System.Drawing.Size(62, 17);
			this.mode4.TabIndex = 4;
			this.mode4.Text = "mode4";
			this.mode4.UseVisualStyleBackColor = true;
			this.mode4.CheckedChanged += new System.EventHandler(mode4_CheckedChanged);
			// 
			// groupMode
			// 
			this.groupMode.BackColor = System.Drawing.Color.WhiteSmoke;
			this.groupMode.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.groupMode.Controls.Add(this.mode4);
			this.groupMode.Controls.Add(this.mode2);
			this.groupMode.Controls.Add(this.mode3);
			this.groupMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupMode.Location = new System.Drawing.Point(17, 33);
			this.groupMode.Name = "groupMode";
			this.groupMode.Size = new System.Drawing.Size(149, 163);
			this.groupMode.TabIndex = 5;
			this.groupMode.TabStop = false;
			this.groupMode.Text = "Operational mode:";
			// 
			// groupCurve
			// 
			this.groupCurve.BackColor = System.Drawing.Color.WhiteSmoke;
			this.groupCurve.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.groupCurve.Controls.Add(this.curve3);
			this.groupCurve.Controls.Add(this.curve2);
			this.groupCurve.Controls.Add(this.curve1);
			this.groupCurve.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupCurve.Location = new System.Drawing.Point(217, 33);
			this.groupCurve.Name = "groupCurve";
			this.groupCurve.Size = new System.Drawing.Size(149, 163);
			this.groupCurve.TabIndex = 6;
			this.groupCurve.TabStop = false;
			this.groupCurve.Text = "Dim curve:";
			// 
			// curve3
			// 
			this.curve3.AutoSize = true;
			this.curve3.Enabled = false;
			this.curve3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.curve3.Location = new System.Drawing.Point(13, 127);
			this.curve3.Name = "curve3";
			this.curve3.Size = new System.Drawing.Size(64, 17);
			this.curve3.TabIndex = 2;
			this.curve3.Text = "curve3";
			this.curve3.UseVisualStyleBackColor = true;
			// 
			// curve2
			// 
			this.curve2.AutoSize = true;
			this.curve2.Enabled = false;
			this.curve2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.curve2.Location = new System.Drawing.Point(13, 78);
			this.curve2.Name = "curve2";
			this.curve2.Size = new System.Drawing.Size(64, 17);
			this.curve2.TabIndex = 1;
			this.curve2.Text = "curve2";
			this.curve2.UseVisualStyleBackColor = true;
			// 
			// curve1
			// 
			this.curve1.AutoSize = true;
			this.curve1.Checked = true;
			this.curve1.Enabled = false;
			this.curve1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.curve1.Location = new System.Drawing.Point(13, 30);
			this.curve1.Name = "curve1";
			this.curve1.Size = new System.Drawing.Size(64, 17);
			this.curve1.TabIndex = 0;
			this.curve1.TabStop = true;
			this.curve1.Text = "curve1";
			this.curve1.UseVisualStyleBackColor = true;
			// 
			// groupSpeedFactor
			// 
			this.groupSpeedFactor.BackColor = System.Drawing.Color.WhiteSmoke;
			this.groupSpeedFactor.Controls.Add(this.speedFactor2);
			this.groupSpeedFactor.Controls.Add(this.speedFactor1);
			this.groupSpeedFactor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupSpeedFactor.Location = new System.Drawing.Point(17, 418);
			this.groupSpeedFactor.Name = "groupSpeedFactor";
			this.groupSpeedFactor.Size = new System.Drawing.Size(164, 163);
			this.groupSpeedFactor.TabIndex = 7;
			this.groupSpeedFactor.TabStop = false;
			this.groupSpeedFactor.Text = "Dim speed factor:";
			// 
			// speedFactor2
			// 
			this.speedFactor2.AutoSize = true;
			this.speedFactor2.Location = new System.Drawing.Point(13, 100);
			this.speedFactor2.Name = "speedFactor2";
			this.speedFactor2.Size = new System.Drawing.Size(66, 17);
			this.speedFactor2.TabIndex = 1;
			this.speedFactor2.TabStop = true;
			this.speedFactor2.Text = "speed2";
			this.speedFactor2.UseVisualStyleBackColor = true;
			// 
			// speedFactor1
			// 
			this.speedFactor1.AutoSize = true;
			this.speedFactor1.Checked = true;
			this.speedFactor1.Location = new System.Drawing.Point(13, 51);
			this.speedFactor1.Name = "speedFactor1";
			this.speedFactor1.Size = new System.Drawing.Size(66, 17);
			this.speedFactor1.TabIndex = 0;
			this.speedFactor1.TabStop = true;
			this.speedFactor1.Text = "speed1";
			this.speedFactor1.UseVisualStyleBackColor = true;
			// 
			// groupSpeed
			// 
			this.groupSpeed.BackColor = System.Drawing.Color.WhiteSmoke;
			this.groupSpeed.Controls.Add(this.labelSpeedValue);
			this.groupSpeed.Controls.Add(this.labelSlow);
			this.groupSpeed.Controls.Add(this.labelFast);
			this.groupSpeed.Controls.Add(this.trackBarSpeed);
			this.groupSpeed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupSpeed.Location = new System.Drawing.Point(244, 418);
			this.groupSpeed.Name = "groupSpeed";
			this.groupSpeed.Size = new System.Drawing.Size(325, 163);
			this.groupSpeed.TabIndex = 8;
			this.groupSpeed.TabStop = false;
			this.groupSpeed.Text = "Dim speed:";
			// 
			// labelSpeedValue
			// 
			this.labelSpeedValue.Location = new System.Drawing.Point(275, 45);
			this.labelSpeedValue.Name = "labelSpeedValue";
			this.labelSpeedValue.Size = new System.Drawing.Size(43, 21);
			this.labelSpeedValue.TabIndex = 3;
			this.labelSpeedValue.Text = "200";
			this.labelSpeedValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelSlow
			// 
			this.labelSlow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.labelSlow.AutoSize = true;
			this.labelSlow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelSlow.Location = new System.Drawing.Point(267, 99);
			this.labelSlow.Name = "labelSlow";
			this.labelSlow.Size = new System.Drawing.Size(34, 13);
			this.labelSlow.TabIndex = 2;
			this.labelSlow.Text = "Slow";
			this.labelSlow.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelFast
			// 
			this.labelFast.AutoSize = true;
			this.labelFast.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelFast.Location = new System.Drawing.Point(17, 99);
			this.labelFast.Name = "labelFast";
			this.labelFast.Size = new System.Drawing.Size(31, 13);
			this.labelFast.TabIndex = 1;
			this.labelFast.Text = "Fast";
			// 
			// trackBarSpeed
			// 
			this.trackBarSpeed.LargeChange = 20;
			this.trackBarSpeed.Location = new System.Drawing.Point(8, 62);
			this.trackBarSpeed.Maximum = 200;
			this.trackBarSpeed.Name = "trackBarSpeed";
			this.trackBarSpeed.Size = new System.Drawing.Size(310, 45);
			this.trackBarSpeed.SmallChange = 20;
			this.trackBarSpeed.TabIndex = 0;
			this.trackBarSpeed.TickFrequency = 20;
			this.trackBarSpeed.ValueChanged += new System.EventHandler(trackBarSpeed_ValueChanged);
			// 
			// buttonOK
			// 
			this.buttonOK.BackColor = System.Drawing.Color.WhiteSmoke;
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonOK.Location = new System.Drawing.Point(244, 613);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(87, 27);
			this.buttonOK.TabIndex = 9;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.BackColor = System.Drawing.Color.WhiteSmoke;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(482, 613);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(87, 27);
			this.buttonCancel.TabIndex = 10;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// groupMin
			// 
			this.groupMin.Controls.Add(this.labelMinValue);
			this.groupMin.Controls.Add(this.labelMaxLower);
			this.groupMin.Controls.Add(this.labelMinLower);
			this.groupMin.Controls.Add(this.trackBarMin);
			this.groupMin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupMin.Location = new System.Drawing.Point(17, 223);
			this.groupMin.Name = "groupMin";
			this.groupMin.Size = new System.Drawing.Size(261, 163);
			this.groupMin.TabIndex = 11;
			this.groupMin.TabStop = false;
			this.groupMin.Text = "Minimum dim level";
			// 
			// labelMinValue
			// 
			this.labelMinValue.Location = new System.Drawing.Point(213, 48);
			this.labelMinValue.Name = "labelMinValue";
			this.labelMinValue.Size = new System.Drawing.Size(35, 15);
			this.labelMinValue.TabIndex = 3;
			this.labelMinValue.Text = "10";
			this.labelMinValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelMaxLower
			// 
			this.labelMaxLower.AutoSize = true;
			this.labelMaxLower.Location = new System.Drawing.Point(227, 99);
			this.labelMaxLower.Name = "labelMaxLower";
			this.labelMaxLower.Size = new System.Drawing.Size(21, 13);
			this.labelMaxLower.TabIndex = 2;
			this.labelMaxLower.Text = "50";
			this.labelMaxLower.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelMinLower
			// 
			this.labelMinLower.AutoSize = true;
			this.labelMinLower.Location = new System.Drawing.Point(13, 99);
			this.labelMinLower.Name = "labelMinLower";
			this.labelMinLower.Size = new System.Drawing.Size(14, 13);
			this.labelMinLower.TabIndex = 1;
			this.labelMinLower.Text = "0";
			// 
			// trackBarMin
			// 
			this.trackBarMin.Location = new System.Drawing.Point(6, 63);
			this.trackBarMin.Maximum = 50;
			this.trackBarMin.Name = "trackBarMin";
			this.trackBarMin.Size = new System.Drawing.Size(248, 45);
			this.trackBarMin.SmallChange = 5;
			this.trackBarMin.TabIndex = 0;
			this.trackBarMin.TickFrequency = 5;
			this.trackBarMin.Value = 10;
			this.trackBarMin.ValueChanged += new System.EventHandler(trackBarMin_ValueChanged);
			// 
			// groupMax
			// 
			this.groupMax.Controls.Add(this.labelMaxValue);
			this.groupMax.Controls.Add(this.labelMaxUpper);
			this.groupMax.Controls.Add(this.labelMinUpper);
			this.groupMax.Controls.Add(this.trackBarMax);
			this.groupMax.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupMax.Location = new System.Drawing.Point(308, 223);
			this.groupMax.Name = "groupMax";
			this.groupMax.Size = new System.Drawing.Size(261, 163);
			this.groupMax.TabIndex = 12;
			this.groupMax.TabStop = false;
			this.groupMax.Text = "Maximum dim level";
			// 
			// labelMaxValue
			// 
			this.labelMaxValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelMaxValue.Location = new System.Drawing.Point(217, 48);
			this.labelMaxValue.Name = "labelMaxValue";
			this.labelMaxValue.Size = new System.Drawing.Size(35, 15);
			this.labelMaxValue.TabIndex = 3;
			this.labelMaxValue.Text = "100";
			this.labelMaxValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelMaxUpper
			// 
			this.labelMaxUpper.AutoSize = true;
			this.labelMaxUpper.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelMaxUpper.Location = new System.Drawing.Point(224, 99);
			this.labelMaxUpper.Name = "labelMaxUpper";
			this.labelMaxUpper.Size = new System.Drawing.Size(28, 13);
			this.labelMaxUpper.TabIndex = 2;
			this.labelMaxUpper.Text = "100";
			// 
			// labelMinUpper
			// 
			this.labelMinUpper.AutoSize = true;
			this.labelMinUpper.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelMinUpper.Location = new System.Drawing.Point(13, 99);
			this.labelMinUpper.Name = "labelMinUpper";
			this.labelMinUpper.Size = new System.Drawing.Size(21, 13);
			this.labelMinUpper.TabIndex = 1;
			this.labelMinUpper.Text = "50";
			// 
			// trackBarMax
			// 
			this.trackBarMax.Location = new System.Drawing.Point(6, 63);
			this.trackBarMax.Maximum = 100;
			this.trackBarMax.Minimum = 50;
			this.trackBarMax.Name = "trackBarMax";
			this.trackBarMax.Size = new System.Drawing.Size(248, 45);
			this.trackBarMax.SmallChange = 5;
			this.trackBarMax.TabIndex = 0;
			this.trackBarMax.TickFrequency = 5;
			this.trackBarMax.Value = 100;
			this.trackBarMax.ValueChanged += new System.EventHandler(trackBarMax_ValueChanged);
			// 
			// groupSwitch
			// 
			this.groupSwitch.Controls.Add(this.checkBoxOff);
			this.groupSwitch.Controls.Add(this.checkBoxOn);
			this.groupSwitch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupSwitch.Location = new System.Drawing.Point(416, 33);
			this.groupSwitch.Name = "groupSwitch";
			this.groupSwitch.Size = new System.Drawing.Size(149, 163);
			this.groupSwitch.TabIndex = 13;
			this.groupSwitch.TabStop = false;
			this.groupSwitch.Text = "Switching";
			// 
			// checkBoxOff
			// 
			this.checkBoxOff.AutoSize = true;
			this.checkBoxOff.Location = new System.Drawing.Point(12, 106);
			this.checkBoxOff.Name = "checkBoxOff";
			this.checkBoxOff.Size = new System.Drawing.Size(83, 17);
			this.checkBoxOff.TabIndex = 1;
			this.checkBoxOff.Text = "Aus sofort";
			this.checkBoxOff.UseVisualStyleBackColor = true;
			// 
			// checkBoxOn
			// 
			this.checkBoxOn.AutoSize = true;
			this.checkBoxOn.Location = new System.Drawing.Point(12, 44);
			this.checkBoxOn.Name = "checkBoxOn";
			this.checkBoxOn.Size = new System.Drawing.Size(80, 17);
			this.checkBoxOn.TabIndex = 0;
			this.checkBoxOn.Text = "Ein sofort";
			this.checkBoxOn.UseVisualStyleBackColor = true;
			// 
			// DimmerSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.ClientSize = new System.Drawing.Size(587, 661);
			this.Controls.Add(this.groupSwitch);
			this.Controls.Add(this.groupMax);
			this.Controls.Add(this.groupMin);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupSpeed);
			this.Controls.Add(this.groupSpeedFactor);
			this.Controls.Add(this.groupCurve);
			this.Controls.Add(this.groupMode);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ForeColor = System.Drawing.Color.Black;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DimmerSettings";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "DimmerSettings";
			this.groupMode.ResumeLayout(false);
			this.groupMode.PerformLayout();
			this.groupCurve.ResumeLayout(false);
			this.groupCurve.PerformLayout();
			this.groupSpeedFactor.ResumeLayout(false);
			this.groupSpeedFactor.PerformLayout();
			this.groupSpeed.ResumeLayout(false);
			this.groupSpeed.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBarSpeed)).EndInit();
			this.groupMin.ResumeLayout(false);
			this.groupMin.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBarMin)).EndInit();
			this.groupMax.ResumeLayout(false);
			this.groupMax.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBarMax)).EndInit();
			this.groupSwitch.ResumeLayout(false);
			this.groupSwitch.PerformLayout();
			this.ResumeLayout(false);
		
		}
		#endregion
	}
}
