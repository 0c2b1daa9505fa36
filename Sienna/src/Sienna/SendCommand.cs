/*
 * Dialog that collects a command byte and a payload byte as decimal text, each limited by its mask
 * to three digits, and exposes them through the command and payload properties. Load seeds both
 * fields with 0 and marks the input valid. Each field's Validated handler then recomputes
 * validInputs from both fields through IsByteText, and rejected keystrokes clear it. OK closes the
 * dialog with DialogResult.OK only while the flag is set.
 */
#pragma warning disable 1591

using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Sienna
{
	/// <summary>
	/// Zusammenfassung für SendCommand.
	/// </summary>
	public class SendCommand : Form
	{
		private Button buttonOK;
		private Button buttonCancel;
		private Label labelCmd;
		private MaskedTextBox maskedTextBoxCmd;
		private bool validInputs;
		private Label labelPayload;
		private MaskedTextBox maskedTextBoxPayload;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components;

		public SendCommand()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			bool hasErrored = false;
			try {
			InitializeComponent();

			Icon = (System.Drawing.Icon) ResourceHelper.GetAppIcon();
			Text = ResourceHelper.GetString("c_send_cmd_txt");
			buttonCancel.Text = ResourceHelper.GetString("txt_btnCancel");
			buttonOK.Text = ResourceHelper.GetString("txt_btnOK");
			labelCmd.Text = ResourceHelper.GetString("txt_cmdVal");
				hasErrored = true;
			}
			finally {
				// Still false only if a step above threw; the form is disposed before the
				// exception propagates.
				if (!hasErrored) {
					base.Dispose(true);
				}
			}
		}

		public byte command
		{
			get {
				// With ExcludePromptAndLiterals the text holds only the typed digits, so "42"
				// gives 42; an empty field throws FormatException and "300" throws
				// OverflowException.
				return Convert.ToByte(maskedTextBoxCmd.Text);
			}
			set {
				// Writes the decimal form, e.g. 7 becomes "7"; every byte fits the three-digit
				// mask.
				maskedTextBoxCmd.Text = Convert.ToString(value);
			}
		}

		public byte payload
		{
			get {
				return Convert.ToByte(maskedTextBoxPayload.Text);
			}
			set {
				maskedTextBoxPayload.Text = Convert.ToString(value);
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
			buttonOK = new Button();
			buttonCancel = new Button();
			labelCmd = new Label();
			maskedTextBoxCmd = new MaskedTextBox();
			labelPayload = new Label();
			maskedTextBoxPayload = new MaskedTextBox();
			SuspendLayout();
			// 
			// buttonOK
			// 
			buttonOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			buttonOK.Location = new System.Drawing.Point(29, 176);
			buttonOK.Name = "buttonOK";
			buttonOK.Size = new System.Drawing.Size(75, 25);
			buttonOK.TabIndex = 2;
			buttonOK.Text = "OK";
			buttonOK.UseVisualStyleBackColor = true;
			buttonOK.Click += new EventHandler(buttonOK_Click);
			// 
			// buttonCancel
			// 
			buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			buttonCancel.Location = new System.Drawing.Point(147, 176);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Size = new System.Drawing.Size(75, 25);
			buttonCancel.TabIndex = 3;
			buttonCancel.Text = "Abbrechen";
			buttonCancel.UseVisualStyleBackColor = true;
			// 
			// labelCmd
			// 
			labelCmd.AutoSize = true;
			labelCmd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			labelCmd.Location = new System.Drawing.Point(26, 25);
			labelCmd.Name = "labelCmd";
			labelCmd.Size = new System.Drawing.Size(100, 13);
			labelCmd.TabIndex = 4;
			labelCmd.Text = "Command value:";
			// 
			// maskedTextBoxCmd
			// 
			maskedTextBoxCmd.Location = new System.Drawing.Point(29, 50);
			maskedTextBoxCmd.Mask = "000";
			maskedTextBoxCmd.Name = "maskedTextBoxCmd";
			maskedTextBoxCmd.Size = new System.Drawing.Size(98, 21);
			maskedTextBoxCmd.TabIndex = 0;
			maskedTextBoxCmd.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
			maskedTextBoxCmd.MaskInputRejected += new MaskInputRejectedEventHandler(maskedTextBoxCmd_MaskInputRejected);
			maskedTextBoxCmd.Validated += new EventHandler(maskedTextBoxCmd_Validated);
			// 
			// labelPayload
			// 
			labelPayload.AutoSize = true;
			labelPayload.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			labelPayload.Location = new System.Drawing.Point(29, 92);
			labelPayload.Name = "labelPayload";
			labelPayload.Size = new System.Drawing.Size(108, 13);
			labelPayload.TabIndex = 5;
			labelPayload.Text = "Payload [0...255]:";
			// 
			// maskedTextBoxPayload
			// 
			maskedTextBoxPayload.Location = new System.Drawing.Point(29, 120);
			maskedTextBoxPayload.Mask = "000";
			maskedTextBoxPayload.Name = "maskedTextBoxPayload";
			maskedTextBoxPayload.Size = new System.Drawing.Size(100, 21);
			maskedTextBoxPayload.TabIndex = 1;
			maskedTextBoxPayload.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
			maskedTextBoxPayload.MaskInputRejected += new MaskInputRejectedEventHandler(maskedTextBoxPayload_MaskInputRejected);
			maskedTextBoxPayload.Validated += new EventHandler(maskedTextBoxPayload_Validated);
			// 
			// SendCommand
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.Color.WhiteSmoke;
			ClientSize = new System.Drawing.Size(249, 223);
			Controls.Add(maskedTextBoxPayload);
			Controls.Add(labelPayload);
			Controls.Add(maskedTextBoxCmd);
			Controls.Add(labelCmd);
			Controls.Add(buttonCancel);
			Controls.Add(buttonOK);
			Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			ForeColor = System.Drawing.Color.Black;
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "SendCommand";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Send Command";
			Load += new EventHandler(SendCommand_Load);
			ResumeLayout(false);
			PerformLayout();
		}

		private void SendCommand_Load(object sender, EventArgs e)
		{
			maskedTextBoxCmd.Mask = "000";
			maskedTextBoxPayload.Mask = "000";
			payload = (byte) 0;
			command = (byte) 0;
			// Seeding both fields with 0 makes the starting state valid, so OK works without any
			// edits.
			validInputs = true;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			if (validInputs) {
				DialogResult = DialogResult.OK;
			}
			else {
				MessageBox.Show(ResourceHelper.GetString("error_invalid_command"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void maskedTextBoxCmd_MaskInputRejected(object sender, MaskInputRejectedEventArgs e)
		{
			MessageBox.Show(ResourceHelper.GetString("error_invalid_command"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
			validInputs = false;
		}

		private void maskedTextBoxCmd_Validated(object sender, EventArgs e)
		{
			if (IsByteText(maskedTextBoxCmd.Text)) {
				// A valid command alone is not enough; the flag also reflects the payload field,
				// so fixing one field cannot hide an error left in the other.
				validInputs = IsByteText(maskedTextBoxPayload.Text);
			} else {
				MessageBox.Show(ResourceHelper.GetString("error_invalid_command"), ResourceHelper.GetCaption(),
					            MessageBoxButtons.OK, MessageBoxIcon.Error);
				validInputs = false;
			}
		}

		private void maskedTextBoxPayload_MaskInputRejected(object sender, MaskInputRejectedEventArgs e)
		{
			MessageBox.Show(ResourceHelper.GetString("error_invalid_command"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
			validInputs = false;
		}

		private void maskedTextBoxPayload_Validated(object sender, EventArgs e)
		{
			if (IsByteText(maskedTextBoxPayload.Text)) {
				// Mirrors the command handler: the flag is true only when both fields hold 0 to
				// 255.
				validInputs = IsByteText(maskedTextBoxCmd.Text);
			} else {
				MessageBox.Show(ResourceHelper.GetString("error_invalid_command"), ResourceHelper.GetCaption(),
					            MessageBoxButtons.OK, MessageBoxIcon.Error);
				validInputs = false;
			}
		}

		private static bool IsByteText(string text)
		{
			short value;
			// Parsing as Int16 lets three-digit values up to 999 parse without overflow so the
			// range check can reject them; e.g. "300" parses to 300 and fails the upper bound, and
			// empty text fails TryParse.
			return Int16.TryParse(text, out value) && value >= 0 && value <= 255;
		}

		//
		// Bereinigung
		//
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{
				// Releases the designer container, then disposes the base form even if that
				// release throws.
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
