using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.ExceptionServices;

// *******************************************************
// dialog form for change group and device set address
// *******************************************************

namespace Sienna
{
	/// <summary>
	/// Dialog for a group address (a letter) and a device set address (a number). For a device with
	/// several channels, the limits depend on m_idx, m_siblings and m_group_count, and these must
	/// be set before the form loads.
	/// </summary>
	public class AddressChange : System.Windows.Forms.Form
	{
		// application declare variable

		int m_idx;			// index: for address char or addition number
		int m_siblings;		// multi channel device
		int m_group_count;
		bool m_RFEDevice;

		// form controls
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label labelGruppe;
		private System.Windows.Forms.Label labelUntergruppe;
		private System.Windows.Forms.MaskedTextBox maskedTextBoxGruppe;
		private System.Windows.Forms.MaskedTextBox maskedTextBoxUntergruppe;
		private System.Windows.Forms.Label labelMultiChannel;
		private System.Windows.Forms.ToolTip toolTipError;
		private System.ComponentModel.IContainer components;

		// form-property ***************************************************
	
		// get/set group address slot
		public byte GAddr
		{
			get
			{
				// convert group address char to int
				return ConvertGroupAddr(maskedTextBoxGruppe.Text);
			}

			set
			{
				string str;
				// convert address int value to char
				char cVal = System.Convert.ToChar("A");
				// The address is 1-based and maps to a letter counted from 'A': 1 gives 65, which
				// is "A", and 3 gives "C".
				byte bVal = (byte)(value + System.Convert.ToByte(cVal) - 1);
				// convert to string
				str = System.Convert.ToString(System.Convert.ToChar(bVal));
				maskedTextBoxGruppe.Text = str;
			}
		}

		// get/set device set address slot
		public byte EAddr
		{
			get
			{
				// Convert.ToByte throws a FormatException on an empty field and an
				// OverflowException above 255, and the mask accepts up to 999.
				return System.Convert.ToByte(maskedTextBoxUntergruppe.Text);
			}

			set
			{
				maskedTextBoxUntergruppe.Text = System.Convert.ToString(value);
			}
		}

		public int idx
		{
			set
			{
				m_idx = value;
			}
		}

		public int siblings
		{
			set
			{
				m_siblings = value;
			}
		}

		public int grpCount
		{
			set
			{
				m_group_count = value;
			}
		}

		public bool RFEDevice
		{
			set
			{
				m_RFEDevice = value;
			}
		}


		// constructor
		public AddressChange()
		{
			// Load language ressource text
			// and designed form fields
			InitializeComponent();
			// masks before the caller's address: Mono drops a text set before the mask
			maskedTextBoxGruppe.Mask = ">L";	// upper case string input
			// The mask takes one required digit and two optional ones, so the field holds 0 to
			// 999.
			maskedTextBoxUntergruppe.Mask = "099";

			// load values of language resources
			AddressChange owner = this;
			owner.Icon = (Icon)ResourceHelper.GetAppIcon();
			owner.Text = ResourceHelper.GetString("txt_address_change_caption");
			buttonCancel.Text = ResourceHelper.GetString("txt_btnCancel");
			labelGruppe.Text = ResourceHelper.GetGroupLabel();
			labelUntergruppe.Text = ResourceHelper.GetDeviceSetLabel();
			labelMultiChannel.Text = ResourceHelper.GetString("txt_multiChannel");
		}


		// generated code by visiual studio ***************************************
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			// components is disposed inside try, so base.Dispose still runs if that call throws.
			if (disposing)
			{
				try
				{
					if (components != null)
					{
						components.Dispose();
					}
				}
				finally
				{
					base.Dispose(disposing);
				}
			}
			else base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.labelGruppe = new System.Windows.Forms.Label();
			this.labelUntergruppe = new System.Windows.Forms.Label();
			this.maskedTextBoxGruppe = new System.Windows.Forms.MaskedTextBox();
			this.maskedTextBoxUntergruppe = new System.Windows.Forms.MaskedTextBox();
			this.labelMultiChannel = new System.Windows.Forms.Label();
			this.toolTipError = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.BackColor = System.Drawing.Color.White;
			this.buttonOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonOK.Location = new System.Drawing.Point(17, 242);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(87, 27);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.BackColor = System.Drawing.Color.White;
			this.buttonCancel.CausesValidation = false;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonCancel.Location = new System.Drawing.Point(170, 242);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(87, 27);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Abbrechen";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// labelGruppe
			// 
			this.labelGruppe.AutoSize = true;
			this.labelGruppe.BackColor = System.Drawing.Color.Transparent;
			this.labelGruppe.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelGruppe.Location = new System.Drawing.Point(17, 63);
			this.labelGruppe.Name = "labelGruppe";
			this.labelGruppe.Size = new System.Drawing.Size(100, 13);
			this.labelGruppe.TabIndex = 5;
			this.labelGruppe.Text = "Gruppe[A,B....Z]";
			// 
			// labelUntergruppe
			// 
			this.labelUntergruppe.AutoSize = true;
			this.labelUntergruppe.BackColor = System.Drawing.Color.Transparent;
			this.labelUntergruppe.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelUntergruppe.Location = new System.Drawing.Point(17, 150);
			this.labelUntergruppe.Name = "labelUntergruppe";
			this.labelUntergruppe.Size = new System.Drawing.Size(148, 13);
			this.labelUntergruppe.TabIndex = 6;
			this.labelUntergruppe.Text = "Untergruppe [1,2.....128]";
			// 
			// maskedTextBoxGruppe
			// 
			this.maskedTextBoxGruppe.AllowPromptAsInput = false;
			this.maskedTextBoxGruppe.AsciiOnly = true;
			this.maskedTextBoxGruppe.BackColor = System.Drawing.Color.White;
			this.maskedTextBoxGruppe.CutCopyMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
			this.maskedTextBoxGruppe.ForeColor = System.Drawing.Color.Black;
			this.maskedTextBoxGruppe.Location = new System.Drawing.Point(17, 95);
			this.maskedTextBoxGruppe.Name = "maskedTextBoxGruppe";
			this.maskedTextBoxGruppe.Size = new System.Drawing.Size(116, 21);
			this.maskedTextBoxGruppe.TabIndex = 0;
			this.maskedTextBoxGruppe.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
			this.maskedTextBoxGruppe.TypeValidationCompleted += new System.Windows.Forms.TypeValidationEventHandler(this.maskedTextBoxGruppe_TypeValidationCompleted);
			this.maskedTextBoxGruppe.KeyDown += new System.Windows.Forms.KeyEventHandler(this.maskedTextBoxGruppe_KeyDown);
			// 
			// maskedTextBoxUntergruppe
			// 
			this.maskedTextBoxUntergruppe.AllowPromptAsInput = false;
			this.maskedTextBoxUntergruppe.BackColor = System.Drawing.Color.White;
			this.maskedTextBoxUntergruppe.CutCopyMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
			this.maskedTextBoxUntergruppe.ForeColor = System.Drawing.Color.Black;
			this.maskedTextBoxUntergruppe.Location = new System.Drawing.Point(17, 182);
			this.maskedTextBoxUntergruppe.Name = "maskedTextBoxUntergruppe";
			this.maskedTextBoxUntergruppe.ResetOnSpace = false;
			this.maskedTextBoxUntergruppe.Size = new System.Drawing.Size(116, 21);
			this.maskedTextBoxUntergruppe.TabIndex = 1;
			this.maskedTextBoxUntergruppe.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
			this.maskedTextBoxUntergruppe.TypeValidationCompleted += new System.Windows.Forms.TypeValidationEventHandler(this.maskedTextBoxUntergruppe_TypeValidationCompleted);
			this.maskedTextBoxUntergruppe.KeyDown += new System.Windows.Forms.KeyEventHandler(this.maskedTextBoxUntergruppe_KeyDown);
			// 
			// labelMultiChannel
			// 
			this.labelMultiChannel.BackColor = System.Drawing.Color.Transparent;
			this.labelMultiChannel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelMultiChannel.Location = new System.Drawing.Point(17, 15);
			this.labelMultiChannel.Name = "labelMultiChannel";
			this.labelMultiChannel.Size = new System.Drawing.Size(240, 36);
			this.labelMultiChannel.TabIndex = 4;
			this.labelMultiChannel.Text = "2-Kanal Modul: Addressänderung wird für beide Kanäle durchgeführt.";
			this.labelMultiChannel.Visible = false;
			// 
			// toolTipError
			// 
			this.toolTipError.IsBalloon = true;
			// 
			// AddressChange
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(272, 291);
			this.Controls.Add(this.labelMultiChannel);
			this.Controls.Add(this.maskedTextBoxUntergruppe);
			this.Controls.Add(this.maskedTextBoxGruppe);
			this.Controls.Add(this.labelUntergruppe);
			this.Controls.Add(this.labelGruppe);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ForeColor = System.Drawing.Color.Black;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddressChange";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Adressänderung";
			this.Load += new System.EventHandler(this.AddressChange_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		//*** modify load component ***
		private void AddressChange_Load(object sender, EventArgs e)
		{
			// ValidatingType is set here and not in the designer. ValidateAddress parses with the
			// same type, so the OK check depends on this step.
			maskedTextBoxUntergruppe.ValidatingType = typeof(int);
			maskedTextBoxGruppe.ValidatingType = typeof(string);

			// - modify group and device set label 
			// - if multi channel device
			if (m_siblings > 1)
			{
				// A device with several groups gets the multi-group note instead of the
				// multi-channel one.
				if(m_group_count > 0)
				{
					labelMultiChannel.Text = ResourceHelper.GetString("txt_multiGroup");
				}
				else
				{
					labelMultiChannel.Text = ResourceHelper.GetString("txt_multiChannel");
				}
				labelMultiChannel.Visible = true;
			}
			else labelMultiChannel.Visible = false;
	
			//--- modify group and device set label, if multi channel 
			string deviceSetLabel = null;
			string groupLabel = null;
			// set group address limit
			int channel_idx, channel_idx_pre, grp_lIdx;
			int grp_rIdx;
			//index for current child-channel
			channel_idx = m_idx;
			// minimum of start index
			channel_idx_pre = channel_idx-1;
			// grp_rIdx holds the device set upper limit and grp_lIdx the group upper limit.
			// Subtracting m_siblings and adding m_idx leaves room for the channels after this one:
			// with 2 siblings and a limit U, channel 1 ends at U-1 and channel 2 at U.
			if(m_group_count == 0)
			{
				// - multi channel devices: only one group
				grp_rIdx = AppUtils.GetUpperLimitEAddr()-m_siblings+m_idx;
				// - limited number of groupAddr
				grp_lIdx = AppUtils.GetUpperLimitGAddr(m_RFEDevice);
			}
			else
			{
				// - multi group device: 128 group address
				grp_rIdx = AppUtils.GetUpperLimitEAddr();
				// - limited number of subGroupAddr
				// - multi group device: only 16 sub-group address
				grp_lIdx = AppUtils.GetUpperLimitGAddr(m_RFEDevice)-m_siblings+m_idx;
			}

			// for multi device
			if(m_siblings>1)
			{
				if(m_group_count == 0)
				{
					// - group-address is consistitent
					// -only device-address is changed
					// create label-text
					deviceSetLabel = ResourceHelper.GetString("c_channel");
					deviceSetLabel += " " + System.Convert.ToString(m_idx) + ": ";
					deviceSetLabel += ResourceHelper.GetString("txt_eLabel_start");
					deviceSetLabel += System.Convert.ToString(channel_idx_pre);
					deviceSetLabel += ResourceHelper.GetString("txt_eLabel_middle");
					deviceSetLabel +=System.Convert.ToString(grp_rIdx);
					deviceSetLabel +=ResourceHelper.GetString("txt_eLabel_end");
					groupLabel =ResourceHelper.GetString("c_channel");
					groupLabel +=" " + System.Convert.ToString(m_idx) + ": ";
					// labelGruppe still holds the resource text set in the constructor, so the
					// channel prefix is added to that text.
					groupLabel +=labelGruppe.Text;
				}
				else
				{
					deviceSetLabel = ResourceHelper.GetString("c_channel");
					deviceSetLabel += " " + System.Convert.ToString(m_idx) + ": ";
					deviceSetLabel += labelUntergruppe.Text;
					groupLabel = ResourceHelper.GetString("c_channel");
					groupLabel += " " + System.Convert.ToString(m_idx) + ": ";
					groupLabel += ResourceHelper.GetString("txt_gLabel_start");
					// The lower group letter is the letter of m_idx, matching sMin in the group
					// validation.
					groupLabel += ConvertGroupAddr(channel_idx);
					groupLabel += ResourceHelper.GetString("txt_gLabel_middle");
					groupLabel += ConvertGroupAddr(grp_lIdx);
					groupLabel += ResourceHelper.GetString("txt_gLabel_end");
				}
				labelUntergruppe.Text = deviceSetLabel;
				labelGruppe.Text = groupLabel;
			}
			else
			{
				// single: no multi group/device: restore old label
				labelUntergruppe.Text = ResourceHelper.GetDeviceSetLabel();
				labelGruppe.Text = ResourceHelper.GetGroupLabel();
			}
		}

		private void maskedTextBoxGruppe_Validated(object sender, EventArgs e)
		{
		}

		private void maskedTextBoxUntergruppe_Validated(object sender, EventArgs e)
		{
		}

		private void maskedTextBoxUntergruppe_MaskInputRejected(object sender, MaskInputRejectedEventArgs e)
		{
		}

		private void maskedTextBoxGruppe_TypeValidationCompleted(object sender, TypeValidationEventArgs e)
		{
			string errorString;					//error-message: range for group address
			int sMin, sMax;						//interval: minimum <= address-range <= maximum
			int gAddrRangeLimit;				//range for warning-message: maximum-range <= address <= maximum 
			int intValue;						//current value of address-range
			string strValue;			

			// A value inside the allowed range but at or above this limit is accepted with a
			// warning only, without cancelling.
			gAddrRangeLimit = AppUtils.GetRangeLimitGAddr();
			// set group address limit
			if(m_siblings>1)
			{
				if(m_group_count == 0)
				{
					// only for single group on device
					sMin = AppUtils.GetStartValueGAddr();
					// - limited number of groupAddr
					sMax = AppUtils.GetUpperLimitGAddr(m_RFEDevice);
				}
				else
				{
					// for multiple group devices
					// - multi group devices: only one sub-group
					// - test group in dependet on index
					sMin = m_idx;
					// For example, with an upper limit G, 3 siblings and m_idx 1, channel 1 may
					// use groups 1 to G-2.
					sMax = AppUtils.GetUpperLimitGAddr(m_RFEDevice)-m_siblings+m_idx;
				}
			}
			else
			{
				// only for single group on device
				sMin = AppUtils.GetStartValueGAddr();
				// - limited number of groupAddr
				sMax = AppUtils.GetUpperLimitGAddr(m_RFEDevice);
			}
			errorString =ResourceHelper.GetString("error_invalid_group_start");
			// - format: using ASCII code [65 ... 90]
			errorString += ConvertGroupAddr(sMin);
			errorString +=  ResourceHelper.GetString("error_invalid_group_middle");
			errorString += ConvertGroupAddr(sMax);
			errorString +=  ResourceHelper.GetString("error_invalid_group_end");
		
			// test and handle error_string
			// invalid type: not string
			if (!e.IsValidInput)
			{
				toolTipError.ToolTipTitle = ResourceHelper.GetString("error_invalid_entry");
				toolTipError.Show(errorString, maskedTextBoxGruppe, 0, -20, 3000);
				e.Cancel = true;
			}
			else
			{
				// - validation is ok: convert group address char (A,B, ...) value to int
				strValue = (string)e.ReturnValue;
				intValue = ConvertGroupAddr(strValue);

				if( intValue >= sMin && intValue <= sMax )
				{
					// gAddrRangeLimit: range limit of group address, that ensures the communication to general post office
					// if group address exceeds this allowed group address, then warning is given.
					if( intValue >= gAddrRangeLimit)
					{
						errorString = ResourceHelper.GetString("error_gaddr_rangeLimit");
						toolTipError.ToolTipTitle = ResourceHelper.GetString("error_warning");
						toolTipError.Show(errorString, maskedTextBoxGruppe, 0, -20, 3000);
					}
				}
				else
				{
					// error: group address value is out of range
					toolTipError.ToolTipTitle = ResourceHelper.GetString("error_invalid_entry");
					toolTipError.Show(errorString, maskedTextBoxGruppe, 0, -20, 3000);
					// cancel: keep focus on the invalid entry
                    e.Cancel = true;
				}	// if range.
			}	// if else (valid input).
		}	// maskedTextBoxGruppe_TypeValidationCompleted

		private void maskedTextBoxUntergruppe_TypeValidationCompleted(object sender, TypeValidationEventArgs e)
		{
			string errorString;		// target-string
			int minlimit, maxlimit;					// range for device set address
			// set device address range
			if(m_siblings>1)
			{
				if(m_group_count == 0)
				{
					// Channel n may not go below n-1, so the channels before it still have an
					// address below it.
					minlimit = m_idx-1;
					maxlimit = AppUtils.GetUpperLimitEAddr() -m_siblings+m_idx;
				}
				else
				{
					// - multi group device: one sub-group: set device set range depens on sub-group
					minlimit = 0;
					maxlimit = AppUtils.GetUpperLimitEAddr();
				}
			}
			else
			{
				// single: no multi group/device
				minlimit = 0;
				maxlimit = AppUtils.GetUpperLimitEAddr() ;
			}

			// first modify error-Message
			errorString =ResourceHelper.GetString("error_invalid_element_start");
			errorString += System.Convert.ToString(minlimit);
			errorString +=  ResourceHelper.GetString("error_invalid_element_middle");
			errorString += System.Convert.ToString(maxlimit);
			errorString += ResourceHelper.GetString("error_invalid_element_end");
		
			// errorString: prepared modificated error_text

			if (!e.IsValidInput)
			{
				// error Invalid Type: not int
				toolTipError.ToolTipTitle = ResourceHelper.GetString("error_invalid_entry");
				toolTipError.Show(errorString, maskedTextBoxUntergruppe, 0, -20, 3000);
				e.Cancel = true;
			}
			else
			{
				// ReturnValue is an int because ValidatingType is typeof(int).
				int val = (int)e.ReturnValue;
				if( val < minlimit || val > maxlimit )
				{
					// error device set address value is out of range
					toolTipError.ToolTipTitle = ResourceHelper.GetString("error_invalid_entry");
					toolTipError.Show(errorString, maskedTextBoxUntergruppe, 0, -20, 3000);
					e.Cancel = true;
				}	// if range
			}	// if else (valid input)
		}

		// OK: the fields' type validation runs once more (Mono's MaskedTextBox raises no TypeValidationCompleted
		// when it loses the focus); an out-of-range address keeps the dialog open
		private void buttonOK_Click(object sender, EventArgs e)
		{
			// && stops at the first failing field, so only one tooltip is shown and the dialog
			// stays open.
			if (ValidateAddress(maskedTextBoxGruppe, maskedTextBoxGruppe_TypeValidationCompleted) &&
				ValidateAddress(maskedTextBoxUntergruppe, maskedTextBoxUntergruppe_TypeValidationCompleted))
			{
				DialogResult = DialogResult.OK;
			}
		}

		// the field's text parsed to its ValidatingType, as the MaskedTextBox hands it to the handler
		// returns false if the handler cancelled
		private bool ValidateAddress(MaskedTextBox field, TypeValidationEventHandler handler)
		{
			object value = null;
			// An incomplete mask leaves value null. The handler then sees invalid input, shows the
			// range message and cancels.
			if (field.MaskCompleted)
			{
				try
				{
					// ChangeType to string cannot fail, and to int it cannot overflow with at most
					// three digits.
					value = System.Convert.ChangeType(field.Text, field.ValidatingType);
				}
				catch (FormatException)
				{
				}
			}
			// Input counts as valid only when parsing gave a value.
			TypeValidationEventArgs args = new TypeValidationEventArgs(field.ValidatingType, value != null, value, null);
			handler(field, args);
			// The handler reports a rejection only through args.Cancel.
			return !args.Cancel;
		}

		// Event-behavior Key mouseclick on Gruppe
		// dismiss Error in case of Key (Tat) Mouseclick
		private void maskedTextBoxGruppe_KeyDown(object sender, KeyEventArgs e)
		{
			// Hide aktuellen tooltip-Fenster
			toolTipError.Hide(maskedTextBoxGruppe);
		}	//end maskedTextBoxGruppe_KeyDown

		// Event-behavior Key mouseclick on Untergruppe
		// dismiss Error in case of Key (Tat) Mouseclick
		private void maskedTextBoxUntergruppe_KeyDown(object sender, KeyEventArgs e)
		{
			// Hide aktuellen tooltip-Fenster
			toolTipError.Hide(maskedTextBoxUntergruppe);
		}	//end maskedTextBoxUntergruppe_KeyDown

		// convert char to int
		// return 1-based index
		private byte ConvertGroupAddr(string gAddrStr)
		{
			// Convert.ToChar throws unless the string has exactly one character, so an empty field
			// throws here.
			char cVal = System.Convert.ToChar(gAddrStr);
			char caStart = System.Convert.ToChar("A");
			// Inverse of the int overload: 'A' gives 1 and 'C' gives 3.
			byte tVal = (byte)(System.Convert.ToByte(cVal) - System.Convert.ToByte(caStart) + 1);
			return tVal;
		}

		// convert int to char
		// gAddr: 1-based index
		private string ConvertGroupAddr(int gAddr)
		{
			// convert int to char address
			char cVal = System.Convert.ToChar("A");
			// 1 gives "A" and 26 gives "Z".
			byte bVal = (byte)(gAddr + System.Convert.ToByte(cVal) - 1);
			return System.Convert.ToString(System.Convert.ToChar(bVal));
		}
	}
}
