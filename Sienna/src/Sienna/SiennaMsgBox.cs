/*
 * Modal message dialog whose title and text come from the public caption and message fields. The
 * caller must set these before the form loads, because Load copies them once. The label and form
 * auto-size to fit the text, and the single button closes the form.
 */
#pragma warning disable 1591

using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Sienna
{
	/// <summary>
	/// Zusammenfassung für MsgBox.
	/// </summary>
	public class SiennaMsgBox : Form
	{
		private Button btn_OK;
		private Label msgText;
		/// <summary>
		/// Read only in SiennaMsgBox_Load; changes made after the form has loaded are not shown.
		/// </summary>
		public string caption;
		public string message;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components;

		public  SiennaMsgBox()
			{
				//
				// Erforderlich für die Windows Form-Designerunterstützung
				//
				bool hasErrored = false;
				try {

				InitializeComponent();
				btn_OK.Text = ResourceHelper.GetString("txt_btnOK");

				Icon = (System.Drawing.Icon) ResourceHelper.GetAppIcon();
				hasErrored = true;
				}
				finally {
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
			btn_OK = new Button();
			msgText = new Label();
			SuspendLayout();
			// 
			// btn_OK
			// 
			btn_OK.AutoSize = true;
			btn_OK.BackColor = System.Drawing.Color.White;
			btn_OK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btn_OK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			btn_OK.Location = new System.Drawing.Point(211, 93);
			btn_OK.Name = "btn_OK";
			btn_OK.Size = new System.Drawing.Size(86, 27);
			btn_OK.TabIndex = 0;
			btn_OK.Text = "OK";
			btn_OK.UseVisualStyleBackColor = true;
			btn_OK.Click += new EventHandler(btn_OK_Click);
			// 
			// msgText
			// 
			msgText.AutoSize = true;
			msgText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			msgText.Location = new System.Drawing.Point(14, 24);
			msgText.Name = "msgText";
			msgText.Size = new System.Drawing.Size(50, 13);
			msgText.TabIndex = 1;
			msgText.Text = "Message";
			// 
			// SiennaMsgBox
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			AutoSize = true;
			BackColor = System.Drawing.SystemColors.Control;
			ClientSize = new System.Drawing.Size(311, 134);
			Controls.Add(msgText);
			Controls.Add(btn_OK);
			Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			ForeColor = System.Drawing.Color.Black;
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "SiennaMsgBox";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "SIENNA";
			Load += new EventHandler(SiennaMsgBox_Load);
			ResumeLayout(false);
			PerformLayout();
		}

		private void SiennaMsgBox_Load(object sender, EventArgs e)
		{
			Text = caption;
			msgText.Text = message;
		}

		private void btn_OK_Click(object sender, EventArgs e)
		{
			// The button's DialogResult is Cancel, so a modal caller receives Cancel; Close also
			// ends a modeless display.
			Close();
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
