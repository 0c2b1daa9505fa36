/*
 * Shows a modal dialog listing follow-on timer choices in minutes, with the first entry,
 * continuous operation, replaced by its localized inactive label. The caller selects an entry by
 * its text through timerSetting and reads the chosen list position through timerValue.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Sienna
{
    public class TimerSetting : Form
    {
        private Label labelMinute;
        private Label labelTimerVal;
        private Button buttonOK;
        private Button buttonCancel;
        private ListBox listBox1;
        private System.ComponentModel.Container components;

        // Minuten je Listenposition: das Modul hält die Position (0 = inaktiv) im High-Nibble seines Zustands
        public static readonly string[] timerMinutes =
            {
                "Continuos operation", "1", "2", "3", "5", "8", "10", "12",
                "15", "20", "25", "30", "45", "60", "90",
                "120"
            };

        public TimerSetting()
        {
            InitializeComponent();
            Icon = (Icon) ResourceHelper.GetAppIcon();
            Text = ResourceHelper.GetString("txt_timer_val_caption");
            labelTimerVal.Text = ResourceHelper.GetString("c_timer_setting");
            labelMinute.Text = ResourceHelper.GetString("c_minutes");
            buttonCancel.Text = ResourceHelper.GetString("txt_btnCancel");
            buttonOK.Text = ResourceHelper.GetString("txt_btnOK");
            // Only entry 0 is localized; the numeric minute strings stay as in timerMinutes, so
            // list positions still match that array.
            listBox1.Items.RemoveAt(0);
            listBox1.Items.Insert(0, ResourceHelper.GetString("c_timer_inactive"));
        }

        public string timerSetting
        {
            set
            {
                int i;
                // Matches the displayed text exactly but without regard to case. An unknown value
                // leaves the selection unchanged, and selecting the inactive entry needs the
                // localized string.
                i = listBox1.FindStringExact(value);
                if (i != -1)
                {
                    listBox1.SetSelected(i, true);
                }
            }
        }

        public int timerValue
        {
            get
            {
                // Positions 0 to 15 follow timerMinutes, so "15" is 8. With nothing selected, OK
                // still closes the dialog and this returns -1.
                return listBox1.SelectedIndex;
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
            labelMinute = new Label();
            labelTimerVal = new Label();
            buttonOK = new Button();
            buttonCancel = new Button();
            listBox1 = new ListBox();
            SuspendLayout();
            labelMinute.AutoSize = true;
            labelMinute.BackColor = Color.Transparent;
            labelMinute.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte) (0));
            labelMinute.Location = new Point(164, 46);
            labelMinute.Name = "labelMinute";
            labelMinute.Size = new Size(63, 13);
            labelMinute.TabIndex = 2;
            labelMinute.Text = "Minute(n)";
            labelTimerVal.AutoSize = true;
            labelTimerVal.BackColor = Color.Transparent;
            labelTimerVal.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte) (0));
            labelTimerVal.Location = new Point(23, 20);
            labelTimerVal.Name = "labelTimerVal";
            labelTimerVal.Size = new Size(76, 13);
            labelTimerVal.TabIndex = 3;
            labelTimerVal.Text = "Nachlaufzeit";
            buttonOK.BackColor = Color.White;
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Location = new Point(23, 190);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 23);
            buttonOK.TabIndex = 4;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonCancel.BackColor = Color.White;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(160, 190);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 5;
            buttonCancel.Text = "Abbrechen";
            buttonCancel.UseVisualStyleBackColor = true;
            listBox1.BackColor = Color.White;
            listBox1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            listBox1.ForeColor = Color.Black;
            listBox1.FormattingEnabled = true;
            listBox1.Items.AddRange(timerMinutes);
            listBox1.Location = new Point(23, 47);
            listBox1.Name = "listBox1";
            listBox1.Size = new Size(120, 121);
            listBox1.TabIndex = 6;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.WhiteSmoke;
            ClientSize = new Size(251, 237);
            Controls.Add(listBox1);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Controls.Add(labelTimerVal);
            Controls.Add(labelMinute);
            Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            ForeColor = Color.Black;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TimerSetting";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Zeiteinstellung";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
