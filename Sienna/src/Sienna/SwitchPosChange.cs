/*
 * Modal dialog offering up to four radio buttons to choose a switch position or mode type, with an
 * optional info text above them. Before ShowDialog the caller sets the captions, hides button 2 or
 * 4, disables button 3, sets the info text and presets one ChkdBtn property, all through
 * write-only properties. After the dialog returns OK, the caller reads the ChkdBtn properties. All
 * four radio buttons sit directly on the form, so checking one clears the others.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

// *******************************************************
// dialog form for change switch position / mode type
// *******************************************************

namespace Sienna
{
    public class SwitchPosChange : Form
    {
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.ComponentModel.Container components;

        public SwitchPosChange()
        {
            InitializeComponent();
            Icon = (Icon) ResourceHelper.GetAppIcon();
            Text = ResourceHelper.GetString("c_changeswPos_txt");
            buttonCancel.Text = ResourceHelper.GetString("txt_btnCancel");
            buttonOK.Text = ResourceHelper.GetString("txt_btnOK");
        }

        /// <summary>
        /// labelInfo starts hidden in InitializeComponent, so text set through Label only shows
        /// after this is set to true.
        /// </summary>
        public bool LabelVisible
        {
            set
            {
                labelInfo.Visible = value;
            }
        }

        public string Label
        {
            set
            {
                labelInfo.Text = value;
            }
        }

        /// <summary>
        /// The radio buttons are AutoSize, so each button's width follows the caption given here.
        /// </summary>
        public string LabelBtn1
        {
            set
            {
                radioButton1.Text = value;
            }
        }

        public string LabelBtn2
        {
            set
            {
                radioButton2.Text = value;
            }
        }

        public string LabelBtn3
        {
            set
            {
                radioButton3.Text = value;
            }
        }

        public string LabelBtn4
        {
            set
            {
                radioButton4.Text = value;
            }
        }

        /// <summary>
        /// Button 3 is the only one that can be disabled. The other buttons can only be hidden (2
        /// and 4) or left as they are.
        /// </summary>
        public bool EnableBtn3
        {
            set
            {
                radioButton3.Enabled = value;
            }
        }

        public bool VisBtn2
        {
            set
            {
                radioButton2.Visible = value;
            }
        }

        public bool VisBtn4
        {
            set
            {
                radioButton4.Visible = value;
            }
        }

        /// <summary>
        /// Setting true unchecks the other three buttons. Setting false checks no other button, so
        /// all four getters can return false at once.
        /// </summary>
        public bool ChkdBtn1
        {
            get
            {
                return radioButton1.Checked;
            }
            set
            {
                radioButton1.Checked = value;
            }
        }

        public bool ChkdBtn2
        {
            get
            {
                return radioButton2.Checked;
            }
            set
            {
                radioButton2.Checked = value;
            }
        }

        public bool ChkdBtn3
        {
            get
            {
                return radioButton3.Checked;
            }
            set
            {
                radioButton3.Checked = value;
            }
        }

        public bool ChkdBtn4
        {
            get
            {
                return radioButton4.Checked;
            }
            set
            {
                radioButton4.Checked = value;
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

        /// <summary>
        /// labelInfo keeps a fixed 290x30 size instead of AutoSize, so longer info text wraps
        /// inside that box rather than widening the form.
        /// </summary>
        private void InitializeComponent()
        {
            buttonOK = new System.Windows.Forms.Button();
            buttonCancel = new System.Windows.Forms.Button();
            labelInfo = new System.Windows.Forms.Label();
            radioButton1 = new System.Windows.Forms.RadioButton();
            radioButton2 = new System.Windows.Forms.RadioButton();
            radioButton3 = new System.Windows.Forms.RadioButton();
            radioButton4 = new System.Windows.Forms.RadioButton();
            SuspendLayout();
            // OK first in tab order: a focused radio button would check itself
            buttonOK.BackColor = Color.White;
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Location = new Point(22, 196);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 23);
            buttonOK.TabIndex = 0;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonCancel.BackColor = Color.White;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(234, 196);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 1;
            buttonCancel.Text = "Abbrechen";
            buttonCancel.UseVisualStyleBackColor = true;
            labelInfo.BackColor = Color.Transparent;
            labelInfo.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte) (0));
            labelInfo.Location = new Point(20, 14);
            labelInfo.Name = "labelInfo";
            labelInfo.Size = new Size(290, 30);
            labelInfo.TabIndex = 2;
            labelInfo.Visible = false;
            radioButton1.AutoSize = true;
            radioButton1.Location = new Point(24, 54);
            radioButton1.Name = "radioButton1";
            radioButton1.TabIndex = 3;
            radioButton1.UseVisualStyleBackColor = true;
            radioButton2.AutoSize = true;
            radioButton2.Location = new Point(24, 84);
            radioButton2.Name = "radioButton2";
            radioButton2.TabIndex = 4;
            radioButton2.UseVisualStyleBackColor = true;
            radioButton3.AutoSize = true;
            radioButton3.Location = new Point(24, 114);
            radioButton3.Name = "radioButton3";
            radioButton3.TabIndex = 5;
            radioButton3.UseVisualStyleBackColor = true;
            radioButton4.AutoSize = true;
            radioButton4.Location = new Point(24, 144);
            radioButton4.Name = "radioButton4";
            radioButton4.TabIndex = 6;
            radioButton4.UseVisualStyleBackColor = true;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.WhiteSmoke;
            ClientSize = new Size(331, 236);
            Controls.Add(radioButton4);
            Controls.Add(radioButton3);
            Controls.Add(radioButton2);
            Controls.Add(radioButton1);
            Controls.Add(labelInfo);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            ForeColor = Color.Black;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SwitchPosChange";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Typ ändern";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
