/*
 * These are the handlers behind a device's settings menu. Most of them take the first selected
 * list view item, whose Tag is a TreeNode whose own Tag is the CSiennaDevice. They check
 * m_niConnected, optionally collect a value in a modal dialog, and then pass the request to
 * m_DeviceView.m_devMgr. When not connected they show either a demo-mode notice or an interface
 * error, depending on m_programMode. Some handlers copy the value they sent back into the device
 * object, so the next dialog opens with it, or refresh the views afterwards. Any exception is
 * reported in a message box prefixed with the name of the method that threw it.
 */
using SIClassLibrary;
using WelsaTro;
using System;
using System.CodeDom.Compiler;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Sienna
{
  public partial class Form1 : Form
  {
    /// <summary>
    /// Sends the learn-mode deactivation for the selected device and reports completion in the
    /// status bar. If no item is selected, SelectedItems[0] throws and the catch block shows the
    /// error instead.
    /// </summary>
    private void DeactivateLearnMode(object sender, EventArgs e)
    {
      try
      {
        // The connection flag gates every device command here. Demo mode gets an information icon,
        // while a real missing connection gets an error icon.
        if (this.m_niConnected)
        {
          this.m_DeviceView.m_devMgr.DeactivateLearnMode((CSiennaDevice) ((TreeNode) this.listView1.SelectedItems[0].Tag).Tag);
          this.toolStripStatusLabelMessages.ForeColor = Color.Black;
          this.toolStripStatusLabelMessages.Text = ResourceHelper.GetString("status_cmd_complete");
        }
        else if (this.m_programMode == ProgramMode.DEMO)
          MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        else
          MessageBox.Show(ResourceHelper.GetString("status_ni_error"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
      catch (Exception ex)
      {
        // TargetSite is the method where the exception was raised, so the user sees which call
        // failed ahead of the localized send-error text.
        MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    /// <summary>
    /// Resets one gateway channel after a Yes/No confirmation, then refreshes the device's owner in
    /// the background so the views pick up the new state.
    /// </summary>
    private void ChannelReset(object sender, EventArgs e)
    {
      try
      {
        if (this.m_niConnected)
        {
          CSiennaDevice tag = (CSiennaDevice) ((TreeNode) this.listView1.SelectedItems[0].Tag).Tag;
          // Answering No leaves the device untouched and shows no further message.
          if (MessageBox.Show(ResourceHelper.GetString("c_verify_reset_channel"), ResourceHelper.GetString("c_verify_reset_ch_caption"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
          {
            // The channel is identified by the device's own group and element addresses.
            this.m_DeviceView.m_devMgr.ResetGatewayChannel(tag, tag.group_addr, tag.element_addr);
            // RunWorkerAsync throws if the worker is already running, so a refresh in progress
            // makes this handler skip its own refresh rather than fail after the reset has been
            // sent.
            if (this.bcgWorkerRefreshDevice.IsBusy)
              return;
            this.bcgWorkerRefreshDevice.RunWorkerAsync((object) tag.GetOwner());
          }
        }
        else if (this.m_programMode == ProgramMode.DEMO)
          MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        else
          MessageBox.Show(ResourceHelper.GetString("status_ni_error"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    /// <summary>
    /// Lets the user pick a timer value and sends it combined with the device's current switch
    /// setting in a single byte.
    /// </summary>
    private void timerValToolStripMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        if (this.m_niConnected)
        {
          TimerSetting timerDialog = new TimerSetting();
          CSiennaDevice tag = (CSiennaDevice) ((TreeNode) this.listView1.SelectedItems[0].Tag).Tag;
          // Only an exact CSiennaSM1LT type pre-fills the dialog, because the comparison is on the
          // runtime type name. Other device types open the dialog with its default text.
          if (tag.GetType().Name.Equals("CSiennaSM1LT"))
          {
            int currentTimer = ((CSiennaSM1LT) tag).timer_setting;
            string str;
            // A stored timer of 0 is shown as the localized "inactive" text. Any other value
            // indexes TimerSetting.timerMinutes; for example, 3 shows timerMinutes[3].
            if (currentTimer == 0)
            {
              str = ResourceHelper.GetString("c_timer_inactive");
            }
            else
            {
              str = TimerSetting.timerMinutes[currentTimer];
            }
            timerDialog.timerSetting = str;
          }
          // Cancelling the dialog sends nothing and leaves the status bar unchanged.
          if (timerDialog.ShowDialog() != DialogResult.OK)
            return;
          byte timerValue = (byte) timerDialog.timerValue;
          byte switchValue = tag.sw_switch;
          // The timer goes into the high nibble and the switch value into the low nibble. For
          // example, timer 3 and sw_switch 5 give 0x35 = 53. The result is unambiguous only while
          // both values stay within 0–15, because higher timer bits are lost in the byte cast and
          // a wider switch value overlaps the timer bits.
          this.m_DeviceView.m_devMgr.SetTimer(tag, (byte) ((int) timerValue << 4 | (int) switchValue));
          this.toolStripStatusLabelMessages.ForeColor = Color.Black;
          this.toolStripStatusLabelMessages.Text = ResourceHelper.GetString("status_cmd_complete");
        }
        else if (this.m_programMode == ProgramMode.DEMO)
          MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        else
          MessageBox.Show(ResourceHelper.GetString("status_ni_error"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    /// <summary>
    /// Opens a dimmer dialog pre-filled with the device's brightness, sends the chosen level, and
    /// refreshes the tree and list views on success. Unlike the other handlers, it does not check
    /// m_niConnected before calling the device manager.
    /// </summary>
    private void dimValueToolStripMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        DimmerValue dimmerValue = new DimmerValue();
        TreeNode tag = (TreeNode) this.listView1.SelectedItems[0].Tag;
        string name = ((object) (CSiennaDevice) tag.Tag).GetType().Name;
        // Three types (CSiennaAMDN, CSiennaAMD10VN, CSiennaAMDRU) take the absolute-level command.
        // The rest need the older command, which also carries a direction. An unrecognized type
        // leaves the dialog at its default and the current brightness at 0.
        bool useNewCommand = false;
        int currentBrightness = 0;
        if (name.Equals("CSiennaAMDR"))
        {
          CSiennaAMDR csiennaAmdr = (CSiennaAMDR) tag.Tag;
          dimmerValue.dimValue = (decimal) csiennaAmdr.brightness;
          currentBrightness = (int) csiennaAmdr.brightness;
        }
        else if (name.Equals("CSiennaAMDU"))
        {
          CSiennaAMDU csiennaAmdu = (CSiennaAMDU) tag.Tag;
          dimmerValue.dimValue = (decimal) csiennaAmdu.brightness;
          currentBrightness = (int) csiennaAmdu.brightness;
        }
        else if (name.Equals("CSiennaAMD"))
        {
          CSiennaAMD csiennaAmd = (CSiennaAMD) tag.Tag;
          dimmerValue.dimValue = (decimal) csiennaAmd.brightness;
          currentBrightness = (int) csiennaAmd.brightness;
        }
        else if (name.Equals("CSiennaAMDN"))
        {
          CSiennaAMDN csiennaAmdn = (CSiennaAMDN) tag.Tag;
          dimmerValue.dimValue = (decimal) csiennaAmdn.brightness;
          currentBrightness = (int) csiennaAmdn.brightness;
          useNewCommand = true;
        }
        else if (name.Equals("CSiennaAMD10V"))
        {
          CSiennaAMD10V csiennaAmD10V = (CSiennaAMD10V) tag.Tag;
          dimmerValue.dimValue = (decimal) csiennaAmD10V.brightness;
          currentBrightness = (int) csiennaAmD10V.brightness;
        }
        else if (name.Equals("CSiennaAMD10VN"))
        {
          CSiennaAMD10VN csiennaAmD10Vn = (CSiennaAMD10VN) tag.Tag;
          dimmerValue.dimValue = (decimal) csiennaAmD10Vn.brightness;
          currentBrightness = (int) csiennaAmD10Vn.brightness;
          useNewCommand = true;
        }
        else if (name.Equals("CSiennaAMDRU"))
        {
          CSiennaAMDRU csiennaAmdru = (CSiennaAMDRU) tag.Tag;
          dimmerValue.dimValue = (decimal) csiennaAmdru.brightness;
          currentBrightness = (int) csiennaAmdru.brightness;
          useNewCommand = true;
        }
        if (dimmerValue.ShowDialog() != DialogResult.OK)
          return;
        // The comparison uses the brightness read before the dialog opened, not anything the
        // dialog changed.
        decimal currentValue = (decimal) currentBrightness;
        // The direction is 0 when the new level is above the current one and 1 otherwise,
        // including when they are equal. For example, current 40 and chosen 60 gives 0, while
        // chosen 40 or 20 gives 1.
        byte dimDown = !(dimmerValue.dimValue > currentValue) ? (byte) 1 : (byte) 0;
        bool success = false;
        if (useNewCommand)
        {
          decimal newValue = dimmerValue.dimValue;
          success = this.m_DeviceView.m_devMgr.SetDimmerNew((CSiennaDevice) tag.Tag, newValue);
        }
        else
        {
          decimal newValue = dimmerValue.dimValue;
          int direction = (int) dimDown;
          success = this.m_DeviceView.m_devMgr.SetDimmer((CSiennaDevice) tag.Tag, newValue, (byte)direction);
        }
        // The views are only rebuilt when the manager reports success. Both are refreshed from the
        // parent node, so sibling devices are redrawn too.
        if (!success)
          return;
        this.m_DeviceView.RefreshTreeView(tag.Parent);
        this.m_DeviceView.RefreshListView(tag.Parent);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    /// <summary>
    /// Sets a thermostat set point. The old model reads its current value from device_state2 and
    /// uses SetThermostat, while the newer model reads setPoint and uses SetThermostatNew. Any
    /// other device type returns without a message.
    /// </summary>
    private void tempValToolStripMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        if (this.m_niConnected)
        {
          TemperatureSetting temperatureSetting = new TemperatureSetting();
          CSiennaDevice tag = (CSiennaDevice) ((TreeNode) this.listView1.SelectedItems[0].Tag).Tag;
          string name = ((object) tag).GetType().Name;
          if (name.Equals("CSiennaSMTMP"))
          {
            CSiennaSMTMP csiennaSmtmp = (CSiennaSMTMP) tag;
            // The starting value is clamped to 5–30 using unsigned comparisons. For example, a
            // device_state2 of 3 shows 5, 42 shows 30, and 21 shows 21.
            temperatureSetting.tempSetting = ((CSiennaDevice) csiennaSmtmp).device_state2 >= 5U ? (((CSiennaDevice) csiennaSmtmp).device_state2 <= 30U ? (int) ((CSiennaDevice) csiennaSmtmp).device_state2 : 30) : 5;
            // Only this branch caps the dialog's maximum explicitly. The other branch leaves
            // maxTemp and maxTempText at the dialog's own defaults.
            temperatureSetting.maxTemp = 30;
            temperatureSetting.maxTempText = "30°C";
            if (temperatureSetting.ShowDialog() != DialogResult.OK)
              return;
            this.m_DeviceView.m_devMgr.SetThermostat(tag, temperatureSetting.tempValue);
          }
          else
          {
            if (!name.Equals("CSiennaSMTMPN"))
              return;
            CSiennaSMTMPN csiennaSmtmpn = (CSiennaSMTMPN) tag;
            // The same 5–30 clamp is applied to the signed setPoint, so negative values also start
            // at 5.
            temperatureSetting.tempSetting = csiennaSmtmpn.setPoint >= 5 ? (csiennaSmtmpn.setPoint <= 30 ? csiennaSmtmpn.setPoint : 30) : 5;
            if (temperatureSetting.ShowDialog() != DialogResult.OK)
              return;
            this.m_DeviceView.m_devMgr.SetThermostatNew(tag, temperatureSetting.tempValue);
          }
        }
        else if (this.m_programMode == ProgramMode.DEMO)
          MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        else
          MessageBox.Show(ResourceHelper.GetString("status_ni_error"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    /// <summary>
    /// Sends a temperature offset to either thermostat type and stores it in the device object
    /// after sending. The old type opens the dialog at its default value, while the newer type is
    /// pre-filled with its current offset.
    /// </summary>
    private void OffsetToolStripMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        if (this.m_niConnected)
        {
          Offset offset = new Offset();
          CSiennaDevice tag = (CSiennaDevice) ((TreeNode) this.listView1.SelectedItems[0].Tag).Tag;
          string name = ((object) tag).GetType().Name;
          if (name.Equals("CSiennaSMTMP"))
          {
            CSiennaSMTMP csiennaSmtmp = (CSiennaSMTMP) tag;
            if (offset.ShowDialog() != DialogResult.OK)
              return;
            this.m_DeviceView.m_devMgr.SetThermostatOffset(tag, offset.tempValue);
            // The offset is written to the object only after SetThermostatOffset returns. If the
            // call throws, the stored value keeps its previous setting.
            csiennaSmtmp.offset = offset.tempValue;
          }
          else
          {
            if (!name.Equals("CSiennaSMTMPN"))
              return;
            CSiennaSMTMPN csiennaSmtmpn = (CSiennaSMTMPN) tag;
            // GetOffset is rounded to the nearest whole degree. Math.Round uses banker's rounding
            // by default, so 2.5 becomes 2 and 3.5 becomes 4.
            offset.tempValue = Convert.ToInt32(Math.Round((double) csiennaSmtmpn.GetOffset()));
            if (offset.ShowDialog() != DialogResult.OK)
              return;
            this.m_DeviceView.m_devMgr.SetThermostatOffset(tag, offset.tempValue);
            csiennaSmtmpn.SetOffset(offset.tempValue);
          }
        }
        else if (this.m_programMode == ProgramMode.DEMO)
          MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        else
          MessageBox.Show(ResourceHelper.GetString("status_ni_error"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    /// <summary>
    /// Edits the runtime of the two position-actuator types. For both, the runtime is held in
    /// device_state2: it pre-fills the dialog and is written back after sending. The using block
    /// disposes the dialog on every path, including the early returns.
    /// </summary>
    private void setRuntimeToolStripMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        if (this.m_niConnected)
        {
          using (SetRuntime setRuntime = new SetRuntime())
          {
            CSiennaDevice tag = (CSiennaDevice) ((TreeNode) this.listView1.SelectedItems[0].Tag).Tag;
            string name = ((object) tag).GetType().Name;
            if (name.Equals("CSiennaAM2POS"))
            {
              CSiennaAM2POS csiennaAm2Pos = (CSiennaAM2POS) tag;
              setRuntime.runTime = ((CSiennaDevice) csiennaAm2Pos).device_state2;
              if (setRuntime.ShowDialog() != DialogResult.OK)
                return;
              this.m_DeviceView.m_devMgr.SetRuntime(tag, setRuntime.runTime);
              ((CSiennaDevice) csiennaAm2Pos).device_state2 = setRuntime.runTime;
            }
            else
            {
              // Device types other than these two return silently, and the dialog is still
              // disposed by the using block.
              if (!name.Equals("CSiennaAM2POSN"))
                return;
              CSiennaAM2POSN csiennaAm2Posn = (CSiennaAM2POSN) tag;
              setRuntime.runTime = ((CSiennaDevice) csiennaAm2Posn).device_state2;
              if (setRuntime.ShowDialog() != DialogResult.OK)
                return;
              this.m_DeviceView.m_devMgr.SetRuntime(tag, setRuntime.runTime);
              ((CSiennaDevice) csiennaAm2Posn).device_state2 = setRuntime.runTime;
            }
          }
        }
        else if (this.m_programMode == ProgramMode.DEMO)
          MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        else
          MessageBox.Show(ResourceHelper.GetString("status_ni_error"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    /// <summary>
    /// Sends whatever command and payload the user enters in the dialog, with no type check on the
    /// selected device and no status-bar update afterwards.
    /// </summary>
    private void sendCmdToolStripMenuItem1_Click(object sender, EventArgs e)
    {
      try
      {
        if (this.m_niConnected)
        {
          SendCommand sendCommand = new SendCommand();
          CSiennaDevice tag = (CSiennaDevice) ((TreeNode) this.listView1.SelectedItems[0].Tag).Tag;
          if (sendCommand.ShowDialog() != DialogResult.OK)
            return;
          this.m_DeviceView.m_devMgr.SendCommand(tag, sendCommand.command, sendCommand.payload);
        }
        else if (this.m_programMode == ProgramMode.DEMO)
          MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        else
          MessageBox.Show(ResourceHelper.GetString("status_ni_error"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    /// <summary>
    /// Sets an alarm threshold. The CSiennaAM1C and CSiennaAM1CN types store it as a current value,
    /// which is converted to power for display and back to current for sending. CSiennaAM2LC stores
    /// the threshold directly. Unlisted types return without a message.
    /// </summary>
    private void setThresholdToolStripMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        if (this.m_niConnected)
        {
          AlarmThreshold alarmThreshold = new AlarmThreshold();
          CSiennaDevice tag = (CSiennaDevice) ((TreeNode) this.listView1.SelectedItems[0].Tag).Tag;
          string name = ((object) tag).GetType().Name;
          if (name.Equals("CSiennaAM1C"))
          {
            CSiennaAM1C csiennaAm1C = (CSiennaAM1C) tag;
            // The stored current is converted to a power figure, and the dialog is pre-filled with
            // it clamped to 5–2300. For example, a computed 3000 shows 2300 and 2 shows 5.
            // Convert.ToInt16 throws for values outside the short range, which lands in the catch
            // block.
            int powerValue = Convert.ToInt16(SiennaDeviceUtils.GetPowerValue(csiennaAm1C.threshold, true));
            alarmThreshold.thresholdSetting = powerValue >= 5 ? (powerValue <= 2300 ? powerValue : 2300) : 5;
            if (alarmThreshold.ShowDialog() != DialogResult.OK)
              return;
            // The user's power value is converted back to a current and sent. The same current
            // value is then stored, so the next opening converts it to power again.
            ushort currentValue = (ushort) SiennaDeviceUtils.GetCurrentValue(Convert.ToDecimal(alarmThreshold.thresholdValue));
            this.m_DeviceView.m_devMgr.SetAlarmThreshold(tag, currentValue);
            csiennaAm1C.threshold = currentValue;
          }
          else if (name.Equals("CSiennaAM1CN"))
          {
            CSiennaAM1CN csiennaAm1Cn = (CSiennaAM1CN) tag;
            int powerValue = (int) Convert.ToInt16(SiennaDeviceUtils.GetPowerValue(csiennaAm1Cn.threshold, true));
            alarmThreshold.thresholdSetting = powerValue >= 5 ? (powerValue <= 2300 ? powerValue : 2300) : 5;
            if (alarmThreshold.ShowDialog() != DialogResult.OK)
              return;
            ushort currentValue = (ushort) SiennaDeviceUtils.GetCurrentValue(Convert.ToDecimal(alarmThreshold.thresholdValue));
            this.m_DeviceView.m_devMgr.SetAlarmThreshold(tag, currentValue);
            csiennaAm1Cn.threshold = currentValue;
          }
          else
          {
            if (!name.Equals("CSiennaAM2LC"))
              return;
            CSiennaAM2LC csiennaAm2Lc = (CSiennaAM2LC) tag;
            int threshold = csiennaAm2Lc.threshold;
            // This type's threshold is clamped to the same 5–2300 range, but it is displayed
            // without any power/current conversion.
            alarmThreshold.thresholdSetting = threshold >= 5 ? (threshold <= 2300 ? threshold : 2300) : 5;
            if (alarmThreshold.ShowDialog() != DialogResult.OK)
              return;
            // Going through Int16 makes an entry above 32767 throw rather than wrap.
            ushort val = (ushort) Convert.ToInt16(alarmThreshold.thresholdValue);
            this.m_DeviceView.m_devMgr.SetAlarmThreshold(tag, val);
            csiennaAm2Lc.threshold = val;
          }
        }
        else if (this.m_programMode == ProgramMode.DEMO)
          MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        else
          MessageBox.Show(ResourceHelper.GetString("status_ni_error"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    /// <summary>
    /// Recalculates the device's base rotary-switch position from its instance number and sends it.
    /// The user then gets a message about the calibration step. The base is taken from the element
    /// address when the device has no groups and from the group address otherwise.
    /// </summary>
    private void CalibrateToolStripMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        if (this.m_niConnected)
        {
          CSiennaDevice tag = (CSiennaDevice) ((TreeNode) this.listView1.SelectedItems[0].Tag).Tag;
          ushort instanceId = (ushort) tag.instance_id;
          int grpCount = tag.grpCount;
          byte grpAddr = tag.group_addr;
          byte elementAddr = tag.element_addr;
          // The formula is address − instance_id + 1. For example, element_addr 7 with instance_id
          // 3 gives 5. The byte cast wraps if instance_id exceeds the address plus one.
          if (grpCount == 0)
            this.m_DeviceView.m_devMgr.SetRotarySwitches(tag, grpAddr, (byte) ((uint) elementAddr - (uint) instanceId + 1U));
          else
            this.m_DeviceView.m_devMgr.SetRotarySwitches(tag, (byte) ((uint) grpAddr - (uint) instanceId + 1U), elementAddr);
          MessageBox.Show(ResourceHelper.GetString("c_trigger_calibrate"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        else if (this.m_programMode == ProgramMode.DEMO)
          MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        else
          MessageBox.Show(ResourceHelper.GetString("status_ni_error"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    /// <summary>
    /// Requests a PT1000 data read for the selected device. It is refused in demo mode, and also
    /// while the static data-read flag is set or any of the five background workers is busy, so the
    /// read never starts alongside them. Unlike most handlers, it does not test m_niConnected.
    /// </summary>
    private void pT1000ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      TreeNode node = (TreeNode) null;
      CSiennaPT1000 csiennaPT1000 = (CSiennaPT1000) null;
      Exception ex = (Exception) null;
      try
      {
        if (this.m_programMode == ProgramMode.DEMO)
          MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        else if (!CSiennaDeviceMgr.m_dataRead && !this.bckgWorkerUpdateDevices.IsBusy && (!this.bckgWorkerFindDevices.IsBusy && !this.bckgWorkerAddDevices.IsBusy) && (!this.bcgWorkerRefreshDevice.IsBusy && !this.bckgWorkerRefreshDimmer.IsBusy))
        {
          ListViewItem listViewItem = this.listView1.SelectedItems[0];
          node = (TreeNode) listViewItem.Tag;
          // The cast assumes the selected device is a CSiennaPT1000. Any other type throws
          // InvalidCastException and is reported through the catch block.
          csiennaPT1000 = (CSiennaPT1000) node.Tag;
          this.m_DeviceView.m_devMgr.GetPT1000Data(csiennaPT1000);
        }
        else
          MessageBox.Show(ResourceHelper.GetString("error_data_read_active"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
      catch (Exception caught)
      {
        ex = caught;
        // This handler uses the refresh error text rather than the send-command text used
        // elsewhere.
        MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_refresh"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    /// <summary>
    /// Sends a fixed PT1000 configuration with the arguments 0, 250 and 4 to the selected device,
    /// with no dialog and no confirmation, then reports completion in the status bar.
    /// </summary>
    private void pt1000ParameterToolStripMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        if (this.m_niConnected)
        {
          CSiennaDevice tag = (CSiennaDevice) ((TreeNode) this.listView1.SelectedItems[0].Tag).Tag;
          this.m_DeviceView.m_devMgr.SetPT1000Cfg(tag, (byte) 0, (byte) 250, (byte) 4);
          this.toolStripStatusLabelMessages.ForeColor = Color.Black;
          this.toolStripStatusLabelMessages.Text = ResourceHelper.GetString("status_cmd_complete");
        }
        else if (this.m_programMode == ProgramMode.DEMO)
          MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        else
          MessageBox.Show(ResourceHelper.GetString("status_ni_error"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }
  }
}
