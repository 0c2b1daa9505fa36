/*
 * Dialog that lets the user enter a seven-character license key. When it opens, it shows the key
 * already stored under the current user's registry hive, and on OK it writes the upper-cased key
 * back to a registry value. Input passes two checks: the mask allows one alphanumeric character
 * between fixed hyphens, and the Validated handler further allows only hexadecimal digits. The
 * outcome of these checks is kept in validInputs, and the OK handler writes only while that flag
 * is set. It asks for confirmation before replacing an existing value.
 */
#pragma warning disable 1591

using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Sienna
{
	/// <summary>
	/// Zusammenfassung für LicenseKey.
	/// </summary>
	public class LicenseKey : Form
	{
		/// <summary>
		/// Set by the Validated and MaskInputRejected handlers and read by the OK handler. It is
		/// false until the text box first raises Validated, so OK pressed before then shows the
		/// invalid-license error.
		/// </summary>
		private bool validInputs;
		private MaskedTextBox LKeyMaskedTextBox;
		private Label label1;
		private Button button_OK;
		private Button button_Cancel;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components;

		public  LicenseKey()
			{
				//
				// Erforderlich für die Windows Form-Designerunterstützung
				//
				bool hasErrored = false;
				try {

				InitializeComponent();
				Text = ResourceHelper.GetString("txt_licenseKey_caption");
				label1.Text = ResourceHelper.GetString("txt_licenseKey");
				button_Cancel.Text = ResourceHelper.GetString("txt_btnCancel");
				button_OK.Text = ResourceHelper.GetString("txt_btnOK");
				Icon = (System.Drawing.Icon) ResourceHelper.GetAppIcon();
				hasErrored = true;
				}
				finally {
					// The flag is still false here only when a step above threw; the form is then
					// disposed before the exception leaves the constructor.
					if (!hasErrored) {
						base.Dispose(true);
					}
				}
			}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		private void ReleaseComponents()
		{
			if (components != null)
			{
				components.Dispose();
			}
		}

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			LKeyMaskedTextBox = new MaskedTextBox();
			label1 = new Label();
			button_OK = new Button();
			button_Cancel = new Button();
			SuspendLayout();
			// 
			// LKeyMaskedTextBox
			// 
			LKeyMaskedTextBox.BackColor = System.Drawing.Color.White;
			LKeyMaskedTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			LKeyMaskedTextBox.ForeColor = System.Drawing.Color.Black;
			LKeyMaskedTextBox.Location = new System.Drawing.Point(33, 38);
			LKeyMaskedTextBox.Mask = "A-A-A-A-A-A-A";
			LKeyMaskedTextBox.Name = "LKeyMaskedTextBox";
			LKeyMaskedTextBox.Size = new System.Drawing.Size(116, 20);
			LKeyMaskedTextBox.TabIndex = 0;
			LKeyMaskedTextBox.MaskInputRejected += new MaskInputRejectedEventHandler(LKeyMaskedTextBox_MaskInputRejected);
			LKeyMaskedTextBox.Validated += new EventHandler(LKeyMaskedTextBox_Validated);
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.BackColor = System.Drawing.Color.Transparent;
			label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			label1.ForeColor = System.Drawing.Color.Black;
			label1.Location = new System.Drawing.Point(33, 15);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(86, 13);
			label1.TabIndex = 3;
			label1.Text = "Lizenznummer";
			// 
			// button_OK
			// 
			button_OK.BackColor = System.Drawing.Color.White;
			button_OK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			button_OK.ForeColor = System.Drawing.Color.Black;
			button_OK.Location = new System.Drawing.Point(33, 87);
			button_OK.Name = "button_OK";
			button_OK.Size = new System.Drawing.Size(87, 27);
			button_OK.TabIndex = 1;
			button_OK.Text = "OK";
			button_OK.UseVisualStyleBackColor = true;
			button_OK.Click += new EventHandler(button_OK_Click);
			// 
			// button_Cancel
			// 
			button_Cancel.BackColor = System.Drawing.Color.White;
			button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			button_Cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			button_Cancel.ForeColor = System.Drawing.Color.Black;
			button_Cancel.Location = new System.Drawing.Point(190, 87);
			button_Cancel.Name = "button_Cancel";
			button_Cancel.Size = new System.Drawing.Size(87, 27);
			button_Cancel.TabIndex = 2;
			button_Cancel.Text = "Abbrechen";
			button_Cancel.UseVisualStyleBackColor = true;
			// 
			// LicenseKey
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.Color.WhiteSmoke;
			ClientSize = new System.Drawing.Size(310, 132);
			Controls.Add(button_Cancel);
			Controls.Add(button_OK);
			Controls.Add(label1);
			Controls.Add(LKeyMaskedTextBox);
			Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			ForeColor = System.Drawing.Color.Black;
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "LicenseKey";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Lizenznummer";
			Load += new EventHandler(LicenseKey_Load);
			ResumeLayout(false);
			PerformLayout();
		}

		private void button_OK_Click(object sender, EventArgs e)
		{
			// write license key to registry ...
			Microsoft.Win32.RegistryKey regkey = null;
			Exception except = null;
			string writevalue = null;
			string oldLicense = null;
			object regval = null;
			try {
				if (validInputs) {
					// Opened writable at the path from AppUtils.GetKeyBase, whereas
					// LicenseKey_Load reads a literal path.
					regkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(AppUtils.GetKeyBase(), true);
					//
					// Update value of NI_KEY
					//
					if (regkey != null) {
						// Write license key only, if changed
						regval = regkey.GetValue("NI_KEY");
						// An existing value is replaced only after the user confirms; choosing
						// Cancel leaves it unchanged, but the dialog still closes below.
						if (regval != null) {
							if (MessageBox.Show(ResourceHelper.GetString("txt_update_license"), ResourceHelper.GetCaption(), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK) {
								// yes, so replace it
								oldLicense = LKeyMaskedTextBox.Text;
								oldLicense = oldLicense.ToUpper();
								regkey.SetValue("NI_KEY", oldLicense);
								regkey.Close();
								MessageBox.Show(ResourceHelper.GetString("txt_update_license_ok"), ResourceHelper.GetCaption(),
								MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
						}
						// there is no other license yet, so create one...
						else {
							writevalue = LKeyMaskedTextBox.Text;
							// upper case all
							writevalue = writevalue.ToUpper();
							regkey.SetValue("NI_KEY", writevalue);
							// and close the subkey
							regkey.Close();
							MessageBox.Show(ResourceHelper.GetString("txt_update_license_ok"), ResourceHelper.GetCaption(),
							MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
					}
					// Set whenever the flag holds, even if the subkey was missing or the user
					// declined the replacement, so the dialog closes with OK in those cases too.
					DialogResult = DialogResult.OK;
				}
				else {
					MessageBox.Show(ResourceHelper.GetString("error_invalid_license"), ResourceHelper.GetCaption(),
					                MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (Exception ex) {
				except = ex;
				// The name of the method that threw is prefixed to the localized error text.
				MessageBox.Show(except.TargetSite.Name + "::" + ResourceHelper.GetString("error_write_regkey"), ResourceHelper.GetCaption(),
				                MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

		}

		private void LKeyMaskedTextBox_Validated(object sender, EventArgs e)
		{
			// Starts true, and any character other than a hex digit or hyphen clears it; e.g.
			// "1-a-2-b-3-c-4" upper-cases to "1-A-2-B-3-C-4" and passes, while a "G" in any
			// position fails.
			validInputs = true;
			string s = LKeyMaskedTextBox.Text;
			s = s.ToUpper();
			foreach (var values in s)
			{
				string s1 = Convert.ToString(values);
				if (!("0123456789ABCDEF-".Contains(s1)))
				{
					validInputs = false;
				}
			}

		}

		private void LKeyMaskedTextBox_MaskInputRejected(object sender, MaskInputRejectedEventArgs e)
		{
			MessageBox.Show(ResourceHelper.GetString("error_invalid_char"), ResourceHelper.GetCaption(),
			                MessageBoxButtons.OK, MessageBoxIcon.Error);
			// A rejected keystroke marks the key invalid until the next Validated pass recomputes
			// the flag.
			validInputs = false;
		}

		private void LicenseKey_Load(object sender, EventArgs e)
		{
			Microsoft.Win32.RegistryKey regkey = null;
			object o = null;
			System.Exception except = null;
			string s = null;

			// open key and read NI license key, if it exists...
			try {
				// Opened read-only; if the subkey or the value is missing, the box keeps its
				// designer default.
				regkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Velvedor\SIENNAV5");
				if (regkey != null)
				{
					o = regkey.GetValue("NI_KEY");
					if (o != null)
					{
						s = o.ToString();
						LKeyMaskedTextBox.Text = s.ToUpper();
					}
					regkey.Close();
				}
			}
			catch (Exception ex) {
				// The exception is swallowed, so the dialog still opens when the registry cannot
				// be read.
				except = ex;
				string value = except.TargetSite.Name;
			}
		}

		//
		// Bereinigung
		//
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{
				// Releases the designer container first; the finally disposes the base form even
				// if that release throws, while the finalizer path skips managed components.
				if (disposing) {
					try{
						this.ReleaseComponents();
					}
					finally {
						base.Dispose(true);
					}
				}
				else {
					base.Dispose(false);
				}
			}
	}
}
