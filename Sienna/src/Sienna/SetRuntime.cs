/*
 * Shows a modal dialog that takes a motor run time in seconds through a three-digit masked box and
 * returns it as a byte. The caller sets runTime before showing the form and reads it back after a
 * DialogResult of OK. Input that the mask rejects, or a value outside 5 to 240, clears the shared
 * validInputs flag. The OK handler closes the dialog only while that flag is true.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Sienna
{
    public class SetRuntime : Form
    {
        private Button buttonOK;
        private Button buttonCancel;
        private Label labelRuntime;
        private MaskedTextBox maskedTextBoxRuntime;
        private Label labelSec;
        /// <summary>
        /// Set true on Load so that an untouched preset value can be confirmed. Any rejected
        /// keystroke or failed range check sets it false, and it becomes true again only once
        /// Validated sees a value from 5 to 240.
        /// </summary>
        private bool validInputs;
        private System.ComponentModel.Container components;

        public SetRuntime()
        {
            InitializeComponent();
            maskedTextBoxRuntime.Mask = "000";  // before the caller's run time: Mono drops a text set before the mask
            Icon = (Icon) ResourceHelper.GetAppIcon();
            Text = ResourceHelper.GetString("txt_set_runtime_caption");
            buttonCancel.Text = ResourceHelper.GetString("txt_btnCancel");
            buttonOK.Text = ResourceHelper.GetString("txt_btnOK");
            labelRuntime.Text = ResourceHelper.GetString("txt_runtime_motor");
            labelSec.Text = ResourceHelper.GetString("txt_seconds");
        }

        public byte runTime
        {
            get
            {
                // Text holds digits only because of ExcludePromptAndLiterals, so "120" gives 120;
                // Convert.ToByte throws on empty text or on values above 255.
                byte result;
                result = Convert.ToByte(maskedTextBoxRuntime.Text);
                return result;
            }
            set
            {
                maskedTextBoxRuntime.Text = Convert.ToString(value);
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
            labelRuntime = new Label();
            maskedTextBoxRuntime = new MaskedTextBox();
            labelSec = new Label();
            SuspendLayout();
            buttonOK.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            buttonOK.Location = new Point(24, 112);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 25);
            buttonOK.TabIndex = 0;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            buttonCancel.Location = new Point(172, 112);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 25);
            buttonCancel.TabIndex = 1;
            buttonCancel.Text = "Abbrechen";
            buttonCancel.UseVisualStyleBackColor = true;
            labelRuntime.AutoSize = true;
            labelRuntime.BackColor = Color.Transparent;
            labelRuntime.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte) (0));
            labelRuntime.Location = new Point(24, 14);
            labelRuntime.Name = "labelRuntime";
            labelRuntime.Size = new Size(168, 13);
            labelRuntime.TabIndex = 2;
            labelRuntime.Text = "Gesamt Laufzeit (5....240s) :";
            maskedTextBoxRuntime.ForeColor = Color.Black;
            maskedTextBoxRuntime.Location = new Point(27, 57);
            maskedTextBoxRuntime.Name = "maskedTextBoxRuntime";
            maskedTextBoxRuntime.Size = new Size(131, 21);
            maskedTextBoxRuntime.TabIndex = 3;
            maskedTextBoxRuntime.TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            maskedTextBoxRuntime.MaskInputRejected += new System.Windows.Forms.MaskInputRejectedEventHandler(this.maskedTextBoxRuntime_MaskInputRejected);
            maskedTextBoxRuntime.Validated += new System.EventHandler(this.maskedTextBoxRuntime_Validated);
            labelSec.AutoSize = true;
            labelSec.BackColor = Color.Transparent;
            labelSec.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte) (0));
            labelSec.Location = new Point(172, 62);
            labelSec.Name = "labelSec";
            labelSec.Size = new Size(33, 13);
            labelSec.TabIndex = 4;
            labelSec.Text = "Sek.";
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.WhiteSmoke;
            ClientSize = new Size(274, 160);
            Controls.Add(labelSec);
            Controls.Add(maskedTextBoxRuntime);
            Controls.Add(labelRuntime);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            ForeColor = Color.Black;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SetRuntime";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Set runtime";
            Load += new System.EventHandler(this.SetRuntime_Load);
            ResumeLayout(false);
            PerformLayout();
        }

        private void SetRuntime_Load(object sender, System.EventArgs e)
        {
            validInputs = true;
        }

        private void maskedTextBoxRuntime_MaskInputRejected(object sender,
                                                            MaskInputRejectedEventArgs e)
        {
            // Fires for keystrokes the "000" mask refuses, such as a letter or a fourth digit; the
            // flag stays false until the box is validated again.
            MessageBox.Show(ResourceHelper.GetString("error_invalid_runtime"),
                            ResourceHelper.GetCaption(), MessageBoxButtons.OK,
                            MessageBoxIcon.Hand);
            validInputs = false;
        }

        private void maskedTextBoxRuntime_Validated(object sender, System.EventArgs e)
        {
            if (String.IsNullOrEmpty(maskedTextBoxRuntime.Text))
            {
                MessageBox.Show(ResourceHelper.GetString("error_invalid_runtime"),
                                ResourceHelper.GetCaption(), MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
                validInputs = false;
            }
            else
            {
                // The bounds are inclusive: 4 and 241 fail, while 5 and 240 pass.
                if ((Convert.ToInt16(maskedTextBoxRuntime.Text) >= 5) &&
                    (Convert.ToInt16(maskedTextBoxRuntime.Text) <= 240))
                {
                    validInputs = true;
                }
                else
                {
                    MessageBox.Show(ResourceHelper.GetString("error_invalid_runtime"),
                                    ResourceHelper.GetCaption(), MessageBoxButtons.OK,
                                    MessageBoxIcon.Hand);
                    validInputs = false;
                }
            }
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // Clicking OK takes focus from the box, so its Validated handler runs before this one.
            // OK has no designer DialogResult, so only this assignment closes the dialog.
            if (validInputs)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(ResourceHelper.GetString("error_invalid_runtime"),
                                ResourceHelper.GetCaption(), MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
            }
        }
    }
}
