/*
 * Start-up dialog asking for the network interface name. The combo is editable and starts with the
 * single entry "Demo Version", and networkDevice returns the trimmed text, whether typed or
 * picked. The static m_activated is computed once, before the class is first used, by checking the
 * current user's registry for an NI_KEY value under the key from AppUtils.GetKeyBase.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

// *******************************************************
// dialog form to choose the network interface at start
// *******************************************************

namespace Sienna
{
    public class ChooseNetworkInterface : Form
    {
        // true if a licence key is stored
        public static bool m_activated = IsLicenseKeyStored();

        private Button buttonOK;
        private Button buttonCancel;
        private Label labelNetworkInterface;
        private ComboBox comboBoxNetworkInterface;
        private System.ComponentModel.Container components;

        public ChooseNetworkInterface()
        {
            InitializeComponent();
            Icon = (Icon) ResourceHelper.GetAppIcon();
            Text = ResourceHelper.GetCaption();
            buttonCancel.Text = ResourceHelper.GetString("txt_btnCancel");
            buttonOK.Text = ResourceHelper.GetString("txt_btnOK");
            labelNetworkInterface.Text = ResourceHelper.GetString("txt_network_interface");
        }

        public string networkDevice
        {
            get
            {
                // Returns an empty string when the user clears the box.
                return comboBoxNetworkInterface.Text.Trim();
            }
        }

        private static bool IsLicenseKeyStored()
        {
            bool stored = false;
            try
            {
                // OpenSubKey returns null for a missing key, which leaves the result false. Any
                // exception in this block is caught and also gives false. Only the presence of the
                // value is tested, not its content.
                RegistryKey regkey = Registry.CurrentUser.OpenSubKey(AppUtils.GetKeyBase());
                if (regkey != null)
                {
                    stored = (regkey.GetValue("NI_KEY") != null);
                    regkey.Close();
                }
            }
            catch (Exception exc)
            {
                string sSite = exc.TargetSite.Name;
            }
            return stored;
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
            labelNetworkInterface = new Label();
            comboBoxNetworkInterface = new ComboBox();
            SuspendLayout();
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            buttonOK.Location = new Point(24, 112);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 25);
            buttonOK.TabIndex = 2;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            buttonCancel.Location = new Point(172, 112);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 25);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "Abbrechen";
            buttonCancel.UseVisualStyleBackColor = true;
            labelNetworkInterface.AutoSize = true;
            labelNetworkInterface.BackColor = Color.Transparent;
            labelNetworkInterface.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte) (0));
            labelNetworkInterface.Location = new Point(24, 14);
            labelNetworkInterface.Name = "labelNetworkInterface";
            labelNetworkInterface.Size = new Size(168, 13);
            labelNetworkInterface.TabIndex = 0;
            labelNetworkInterface.Text = "Netzwerkschnittstelle:";
            comboBoxNetworkInterface.Items.AddRange(new object[] { "Demo Version" });
            comboBoxNetworkInterface.Location = new Point(27, 57);
            comboBoxNetworkInterface.Name = "comboBoxNetworkInterface";
            comboBoxNetworkInterface.Size = new Size(220, 21);
            comboBoxNetworkInterface.TabIndex = 1;
            comboBoxNetworkInterface.Text = "Demo Version";
            AcceptButton = buttonOK;
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.WhiteSmoke;
            CancelButton = buttonCancel;
            ClientSize = new Size(274, 160);
            Controls.Add(comboBoxNetworkInterface);
            Controls.Add(labelNetworkInterface);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            ForeColor = Color.Black;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ChooseNetworkInterface";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Netzwerkschnittstelle";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
