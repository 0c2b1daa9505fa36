using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sienna
{
	/// <summary>
	/// Dialog window for dimmer settings. A dimmer device has parameters mode, curve and speed.
	/// </summary>
	public partial class DimmerSettings : System.Windows.Forms.Form
	{
		#region controls
		private System.Windows.Forms.RadioButton mode2;
		private System.Windows.Forms.RadioButton mode3;
		private System.Windows.Forms.RadioButton mode4;
		private System.Windows.Forms.GroupBox groupMode;
		private System.Windows.Forms.GroupBox groupCurve;
		private System.Windows.Forms.RadioButton curve3;
		private System.Windows.Forms.RadioButton curve2;
		private System.Windows.Forms.RadioButton curve1;
		private System.Windows.Forms.GroupBox groupSpeedFactor;
		private System.Windows.Forms.RadioButton speedFactor2;
		private System.Windows.Forms.RadioButton speedFactor1;
		private System.Windows.Forms.GroupBox groupSpeed;
		private System.Windows.Forms.TrackBar trackBarSpeed;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label labelSlow;
		private System.Windows.Forms.Label labelFast;
		private System.Windows.Forms.Label labelSpeedValue;
		private System.Windows.Forms.GroupBox groupMin;
		private System.Windows.Forms.GroupBox groupMax;
		private System.Windows.Forms.Label labelMaxLower;
		private System.Windows.Forms.Label labelMinLower;
		private System.Windows.Forms.TrackBar trackBarMin;
		private System.Windows.Forms.TrackBar trackBarMax;
		private System.Windows.Forms.Label labelMaxUpper;
		private System.Windows.Forms.Label labelMinUpper;
		private System.Windows.Forms.Label labelMinValue;
		private System.Windows.Forms.Label labelMaxValue;
		private System.Windows.Forms.GroupBox groupSwitch;
		private System.Windows.Forms.CheckBox checkBoxOff;
		private System.Windows.Forms.CheckBox checkBoxOn;
		#endregion	// controls

		/// <summary>
		/// Constructor
		/// </summary>
		public DimmerSettings()
		{
			// If any resource lookup throws, the half-built form is disposed before the exception
			// is rethrown, so its window handles are released.
			try
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();

				Icon = (Icon) ResourceHelper.GetAppIcon();

				this.Text = ResourceHelper.GetString ("txt_dimmerSettings");
				this.buttonCancel.Text = ResourceHelper.GetString ("txt_btnCancel");
				this.buttonOK.Text = ResourceHelper.GetString ("txt_btnOK");

				this.groupMode.Text = ResourceHelper.GetString ("txt_opMode");
				this.groupCurve.Text = ResourceHelper.GetString ("txt_dimCurve");
				this.groupSpeedFactor.Text = ResourceHelper.GetString ("txt_dimSpeedFactor");
				this.groupSpeed.Text = ResourceHelper.GetString ("txt_dimSpeed");
				this.groupMin.Text = ResourceHelper.GetString ("txt_dimLevelMin");
				this.groupMax.Text = ResourceHelper.GetString ("txt_dimLevelMax");
				this.groupSwitch.Text = ResourceHelper.GetString ("txt_dimSwitch");

				this.groupMin.Text = ResourceHelper.GetString ("txt_dimMinLimit");
				this.groupMax.Text = ResourceHelper.GetString ("txt_dimMaxLimit");

				this.mode2.Text = ResourceHelper.GetString ("txt_opMode2");
				this.mode3.Text = ResourceHelper.GetString ("txt_opMode3");
				this.mode4.Text = ResourceHelper.GetString ("txt_opMode4");

				this.curve1.Text = ResourceHelper.GetString ("txt_dimCurve1");
				this.curve2.Text = ResourceHelper.GetString ("txt_dimCurve2");
				this.curve3.Text = ResourceHelper.GetString ("txt_dimCurve3");

				this.speedFactor1.Text = ResourceHelper.GetString ("txt_dimSpeedFactor1");
				this.speedFactor2.Text = ResourceHelper.GetString ("txt_dimSpeedFactor2");

				this.labelFast.Text = ResourceHelper.GetString ("txt_speedFast");
				this.labelSlow.Text = ResourceHelper.GetString ("txt_speedSlow");

				this.checkBoxOn.Text = ResourceHelper.GetString ("txt_dimOn_wo_curve");
				this.checkBoxOff.Text = ResourceHelper.GetString ("txt_dimOff_wo_curve");
			}
			catch
			{
				Dispose();
				throw;
			}
		}// DimmerSettings


		#region get/set properties
		/// <summary>
		/// Getter/setter for flag to indicate if mode 2 is selected.
		/// </summary>
		public bool ChkdMode2
		{
			// Mode buttons share one GroupBox, so checking one unchecks the others. None is
			// checked by default, so all three may read false until a caller sets one.
			set { mode2.Checked = value; }	// setter	
			get { return mode2.Checked; }	// getter
		}

		/// <summary>
		/// Getter/setter for flag to indicate if mode 3 is selected.
		/// </summary>
		public bool ChkdMode3
		{
			set { mode3.Checked = value; }	// setter	
			get { return mode3.Checked; }	// getter
		}

		/// <summary>
		/// Getter/setter for flag to indicate if mode 4 is selected.
		/// </summary>
		public bool ChkdMode4
		{
			set { mode4.Checked = value; }	// setter	
			get { return mode4.Checked; }	// getter
		}
		

		/// <summary>
		/// Getter/setter for flag to indicate if curve 1 is selected.
		/// </summary>
		public bool ChkdCurve1
		{
			set { curve1.Checked = value; }	// setter	
			get { return curve1.Checked; }	// getter
		}

		/// <summary>
		/// Getter/setter for flag to indicate if curve 2 is selected.
		/// </summary>
		public bool ChkdCurve2
		{
			set { curve2.Checked = value; }	// setter	
			get { return curve2.Checked; }	// getter
		}

		/// <summary>
		/// Getter/setter for flag to indicate if curve 3 is selected.
		/// </summary>
		public bool ChkdCurve3
		{
			set { curve3.Checked = value; }	// setter	
			get { return curve3.Checked; }	// getter
		}
		

		/// <summary>
		/// Getter/setter for flag to indicate if speed1 is selected.
		/// </summary>
		public bool ChkdSpeed1
		{
			set { speedFactor1.Checked = value; }	// setter	
			get { return speedFactor1.Checked; }	// getter
		}

		/// <summary>
		/// Getter/setter for flag to indicate if speed2 is selected.
		/// </summary>
		public bool ChkdSpeed2
		{
			set { speedFactor2.Checked = value; }	// setter	
			get { return speedFactor2.Checked; }	// getter
		}


		/// <summary>
		/// Getter/setter for flag to indicate if curve 1 can be enabled.
		/// </summary>
		public bool EnableCurve1
		{
			// These flags are overwritten by mode4_CheckedChanged the next time mode 4 changes.
			set { curve1.Enabled = value; }			// setter	
			get { return curve1.Enabled;  }			// getter
		}

		/// <summary>
		/// Getter/setter for flag to indicate if curve 2 can be enabled.
		/// </summary>
		public bool EnableCurve2
		{
			set { curve2.Enabled = value; }			// setter	
			get { return curve2.Enabled;  }			// getter
		}

		/// <summary>
		/// Getter/setter for flag to indicate if curve 3 can be enabled.
		/// </summary>
		public bool EnableCurve3
		{
			set { curve3.Enabled = value; }			// setter	
			get { return curve3.Enabled;  }			// getter
		}
		

		/// <summary>
		/// Getter/setter for trackBar for dim speed.
		/// </summary>
		public int dimSpeed
		{
			// TrackBar rejects values outside 0 to 200 with ArgumentOutOfRangeException. A value
			// that is not a multiple of 20 is snapped down by trackBarSpeed_ValueChanged.
			get {return trackBarSpeed.Value;}		// getter	
			set {trackBarSpeed.Value = value;}		// setter
		}

		/// <summary>
		/// Getter/setter for string to indicate dim speed value.
		/// </summary>
		public string txtSpeedValue
		{
			// The label is rewritten by trackBarSpeed_ValueChanged on every value change, so text
			// set here lasts only until the slider moves.
			get {return labelSpeedValue.Text;}									// getter	
			set {labelSpeedValue.Text = value;}								// setter
		}


		/// <summary>
		/// Getter/setter for trackBar for dim range's lower value.
		/// </summary>
		public int dimLowerLimit
		{
			// Allowed range is 0 to 50. The upper limit runs from 50 to 100, so lower never
			// exceeds upper.
			get {return trackBarMin.Value;}		// getter	
			set {trackBarMin.Value = value;}		// setter
		}

		/// <summary>
		/// Getter/setter for string to indicate dim range lower limit value.
		/// </summary>
		public string txtMinValue
		{
			get {return labelMinValue.Text;}									// getter	
			set {labelMinValue.Text = value;}								// setter
		}

		
		/// <summary>
		/// Getter/setter for trackBar for dim range's upper value.
		/// </summary>
		public int dimUpperLimit
		{
			// Allowed range is 50 to 100. Values outside it throw, and non-multiples of 5 snap
			// down.
			get {return trackBarMax.Value;}		// getter	
			set {trackBarMax.Value = value;}		// setter
		}

		/// <summary>
		/// Getter/setter for string to indicate dim range upper limit value.
		/// </summary>
		public string txtMaxValue
		{
			get {return labelMaxValue.Text;}									// getter	
			set {labelMaxValue.Text = value;}								// setter
		}


		/// <summary>
		/// Getter/setter for switch on without curve.
		/// </summary>
		public bool onWoCurve
		{
			// On and off are independent check boxes, so both, either or neither may be set.
			get { return checkBoxOn.Checked; }			// getter	
			set { checkBoxOn.Checked = value; }			// setter
		}

		/// <summary>
		/// Getter/setter for switch off without curve.
		/// </summary>
		public bool offWoCurve
		{
			get { return checkBoxOff.Checked; }			// getter	
			set { checkBoxOff.Checked = value; }		// setter
		}
		#endregion	// get/set properties


		#region event handling methods
		/// <summary>
		/// Enables or disables dim curves, when selecting dim mode 4.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mode4_CheckedChanged(object sender, System.EventArgs e)
		{
			// Curves are only selectable in mode 4. Each time mode 4 becomes checked the curve
			// resets to curve 1, so a caller must set ChkdMode4 before ChkdCurve2 or ChkdCurve3,
			// or the choice is lost.
			if( mode4.Checked )
			{
				curve1.Enabled = true;
				curve2.Enabled = true;
				curve3.Enabled = true;

				curve1.Checked = true;
				curve2.Checked = false;
				curve3.Checked = false;
			}
			else
			{
				// Leaving mode 4 disables and clears all curves, so every ChkdCurveN then reads
				// false.
				curve1.Enabled = false;
				curve2.Enabled = false;
				curve3.Enabled = false;

				curve1.Checked = false;
				curve2.Checked = false;
				curve3.Checked = false;
			}
		}

		/// <summary>
		/// Calculates dim speed value to a multiple of 20 for capableness to device.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void trackBarSpeed_ValueChanged(object sender, System.EventArgs e)
		{
			// Setting Value below re-raises ValueChanged. That nested call takes this branch and
			// writes the label, so the recursion stops after one level.
			if( trackBarSpeed.Value % 20 == 0 )
			{
				labelSpeedValue.Text = Convert.ToString(trackBarSpeed.Value);
			}
			else
			{
				// Integer division truncates before the cast, so the value always snaps down: 57 /
				// 20 * 20 = 40, and 199 gives 180. The range is 0 to 200, so the result never
				// leaves it.
				int val1 = Convert.ToInt32( Math.Round((double) (trackBarSpeed.Value / 20 * 20)) );

				trackBarSpeed.Value = val1;
				labelSpeedValue.Text = Convert.ToString(trackBarSpeed.Value);
			}
		}


		/// <summary>
		/// Calculates lower value of dim range to a multiple of 5.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void trackBarMin_ValueChanged(object sender, System.EventArgs e)
		{
			if( trackBarMin.Value % 5 == 0 )
			{
				labelMinValue.Text = Convert.ToString(trackBarMin.Value);
			}
			else
			{
				// Snaps down to a multiple of 5: 23 gives 20, and 49 gives 45. The range is 0 to
				// 50, so it stays in range.
				int val1 = Convert.ToInt32( Math.Round((double) (trackBarMin.Value / 5 * 5)) );

				trackBarMin.Value = val1;
				labelMinValue.Text = Convert.ToString(trackBarMin.Value);
			}
		}

		/// <summary>
		/// Calculates upper value of dim range to a multiple of 5.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void trackBarMax_ValueChanged(object sender, System.EventArgs e)
		{
			if( trackBarMax.Value % 5 == 0 )
			{
				labelMaxValue.Text = Convert.ToString(trackBarMax.Value);
			}
			else
			{
				// Snaps down to a multiple of 5: 97 gives 95. The minimum is 50, itself a multiple
				// of 5, so the result never drops below it.
				int val1 = Convert.ToInt32( Math.Round((double) (trackBarMax.Value / 5 * 5)) );

				trackBarMax.Value = val1;
				labelMaxValue.Text = Convert.ToString(trackBarMax.Value);
			}
		}
		#endregion	// event handling methods
	}// eof DimmerSettings
}// eof namespace Sienna
