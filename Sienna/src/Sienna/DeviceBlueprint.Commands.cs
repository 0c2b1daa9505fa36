using System;
using System.Text;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WelsaTro;
namespace Sienna
{
    /// <summary>
    /// Design view of the deployed devices
    /// </summary>
    public partial class DeviceBlueprint: Form
    {
        #region Menu item handlers

        /// <summary>
        /// Communicate and update the threshold value in actual devices
        /// </summary>
        /// <param name="sender">System.Object. Not used.</param>
        /// <param name="e">Event-specific data handled by event handler. Not used.</param>
        private void setThresholdToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AlarmThreshold alarmThreshold = null;
            CSiennaDevice device = null;
            Type deviceType = null;
            String deviceTypeStr = null;
            short intVal;
            int threshInt;
            CSiennaAM1C d1c = null;
            CSiennaAM1CN d1cn = null;
            CSiennaAM2LC d2lc = null;
            ushort threshVal;
            Exception exception = null;
            ListViewItem itm = null;
            try
            {
                if (m_niConnected)
                {
                    alarmThreshold = new AlarmThreshold();
                    itm = listView1.SelectedItems[0];
                    device = (CSiennaDevice)itm.Tag;
                    deviceType = device.GetType();
                    deviceTypeStr = deviceType.Name;
                    if (deviceTypeStr.Equals("CSiennaAM1C"))
                    {
                        d1c = (CSiennaAM1C)device;
                        intVal = (Convert.ToInt16(SiennaDeviceUtils.GetPowerValue(d1c.threshold, true)));
                        if (intVal < 5)
                        {
                            alarmThreshold.thresholdSetting = 5;
                        }
                        else if (intVal > 2300)
                        {
                            alarmThreshold.thresholdSetting = 2300;
                        }
                        else
                        {
                            alarmThreshold.thresholdSetting = intVal;
                        }

                        if (alarmThreshold.ShowDialog() == DialogResult.OK)
                        {
                            threshVal = (ushort)SiennaDeviceUtils.GetCurrentValue(Convert.ToDecimal(alarmThreshold.thresholdValue));
                            m_DeviceView.m_devMgr.SetAlarmThreshold(device, threshVal);
                            d1c.threshold = threshVal;
                        }
                    }
                    else if (deviceTypeStr.Equals("CSiennaAM1CN"))
                    {
                        d1cn = (CSiennaAM1CN)device;
                        intVal = (Convert.ToInt16(SiennaDeviceUtils.GetPowerValue(d1cn.threshold, true)));

                        if (intVal < 5)
                        {
                            alarmThreshold.thresholdSetting = 5;
                            //whole number of Watt in device(the maximum is 2300 Watt)
                        }
                        else if (intVal > 2300)
                        {
                            alarmThreshold.thresholdSetting = 2300;
                        }
                        else
                        {
                            alarmThreshold.thresholdSetting = intVal;
                        }

                        if (alarmThreshold.ShowDialog() == DialogResult.OK)
                        {
                            threshVal = (ushort)SiennaDeviceUtils.GetCurrentValue(Convert.ToDecimal(alarmThreshold.thresholdValue));
                            m_DeviceView.m_devMgr.SetAlarmThreshold(device, threshVal);
                            d1cn.threshold = threshVal;
                        }
                    }
                    else if (deviceTypeStr.Equals("CSiennaAM2LC"))
                    {
                        d2lc = (CSiennaAM2LC)device;
                        threshInt = d2lc.threshold;
                        if (threshInt < 5)
                        {
                            alarmThreshold.thresholdSetting = 5;
                        }
                        else if (threshInt > 2300)
                        {
                            alarmThreshold.thresholdSetting = 2300;
                        }
                        else
                        {
                            alarmThreshold.thresholdSetting = threshInt;
                        }

                        if (alarmThreshold.ShowDialog() == DialogResult.OK)
                        {
                            threshVal = (ushort)Convert.ToInt16(alarmThreshold.thresholdValue);
                            m_DeviceView.m_devMgr.SetAlarmThreshold(device, threshVal);
                            d2lc.threshold = threshVal;
                        }
                    }
                }
                else
                {
                    if (m_programMode == ProgramMode.DEMO)
                    {
                        MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(ResourceHelper.GetString("status_ni_error"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception Ex)
            {
                exception = Ex;
                MessageBox.Show(exception.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reset trigger progress on devices of inline boxes type 
        /// </summary>
        /// <param name="sender">System.Object.Not used.</param>
        /// <param name="e">Event-specific data handled by event handler. Not used.</param>
        private void CalibrateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_niConnected)
            {
                byte ip;
                byte controlByte;

                AddressChange addrDlg = new AddressChange();
                ListViewItem lpItem = listView1.SelectedItems[0];
                CSiennaDevice device = (CSiennaDevice)lpItem.Tag;
                ushort instanceId = (ushort)device.instance_id;
                int grpCount = device.grpCount;
                controlByte = device.group_addr;
                ip = device.element_addr;

                if (grpCount == 0)
                {
                    m_DeviceView.m_devMgr.SetRotarySwitches(device, controlByte, (byte)(ip - instanceId + 1));
                }
                else
                {
                    m_DeviceView.m_devMgr.SetRotarySwitches(device, (byte)(controlByte - instanceId + 1), ip);
                }
                MessageBox.Show(ResourceHelper.GetString("c_trigger_calibrate"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                if (m_programMode == ProgramMode.DEMO)
                {
                    MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(ResourceHelper.GetString("status_ni_error"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Device is switched on.
        /// </summary>
        /// <param name="sender">System.Object. Not used.</param>
        /// <param name="e">Event-specific data handled by event handler. Not used.</param>
        private void einToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListViewItem itm = listView1.SelectedItems[0];
            CSiennaDevice device = (CSiennaDevice)itm.Tag;
            bool ok = m_DeviceView.m_devMgr.SendCommand(device, (byte)SiennaDeviceUtils.GetCmdValue("ON"));
            if (ok)
            {
                m_DeviceView.RefreshDisplay();
                m_DeviceView.RefreshBlueprint(listView1, listView2);
            }
        }

        /// <summary>
        /// Device is switched off.
        /// </summary>
        /// <param name="sender">System.Object. Not used.</param>
        /// <param name="e">Event-specific data handled by event handler. Not used.</param>
        private void ausToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListViewItem itm = listView1.SelectedItems[0];
            CSiennaDevice device = (CSiennaDevice)itm.Tag;
            bool ok = m_DeviceView.m_devMgr.SendCommand(device, (byte)SiennaDeviceUtils.GetCmdValue("OFF"));
            if (ok)
            {
                m_DeviceView.RefreshDisplay();
                m_DeviceView.RefreshBlueprint(listView1, listView2);
            }
        }

        /// <summary>
        /// Shutter goes up.
        /// </summary>
        /// <param name="sender">System.Object. Not used.</param>
        /// <param name="e">Event-specific data handled by event handler. Not used.</param>
        private void aufToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListViewItem itm = listView1.SelectedItems[0];
            CSiennaDevice device = (CSiennaDevice)itm.Tag;
            bool ok = m_DeviceView.m_devMgr.SendCommand(device, (byte)SiennaDeviceUtils.GetCmdValue("GO_UP"));
            if (ok)
            {
                m_DeviceView.RefreshDisplay();
                m_DeviceView.RefreshBlueprint(listView1, listView2);
            }
        }

        /// <summary>
        /// Shutter goes down
        /// </summary>
        /// <param name="sender">System.Object. Not used.</param>
        /// <param name="e">Event-specific data handled by event handler. Not used.</param>
        private void abToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListViewItem itm = listView1.SelectedItems[0];
            CSiennaDevice device = (CSiennaDevice)itm.Tag;
            bool ok = m_DeviceView.m_devMgr.SendCommand(device, (byte)SiennaDeviceUtils.GetCmdValue("GO_DOWN"));
            if (ok)
            {
                m_DeviceView.RefreshDisplay();
                m_DeviceView.RefreshBlueprint(listView1, listView2);
            }
        }

        /// <summary>
        /// Stop the current operation (Increase/Decrease...) of the device.
        /// </summary>
        /// <param name="sender">System.Object. Not used.</param>
        /// <param name="e">Event-specific data handled by event handler. Not used.</param>
        private void stopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListViewItem itm = listView1.SelectedItems[0];
            CSiennaDevice device = (CSiennaDevice)itm.Tag;
            bool ok = m_DeviceView.m_devMgr.SendCommand(device, (byte)SiennaDeviceUtils.GetCmdValue("STOP"));
            if (ok)
            {
                m_DeviceView.RefreshDisplay();
                m_DeviceView.RefreshBlueprint(listView1, listView2);
            }
        }

        /// <summary>
        /// Menu item for setting the brightness values on the actuators.
        /// </summary>
        /// <param name="sender">System.Object. Not used.</param>
        /// <param name="e">Event-specific data handled by event handler. Not used.</param>
        private void dimValueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DimmerValue dimmerValue = new DimmerValue();
            ListViewItem itm = listView1.SelectedItems[0];
            CSiennaDevice device = (CSiennaDevice)itm.Tag;
            int val;
            string deviceType = device.GetType().Name;
             val = 0;
             bool newDimmer = false;
            if (deviceType.Equals("CSiennaAMDR"))
            {
                CSiennaAMDR d = (CSiennaAMDR)device;
                dimmerValue.dimValue = d.brightness;
                val = d.brightness;
            }
            else if (deviceType.Equals("CSiennaAMDU"))
            {
                CSiennaAMDU d = (CSiennaAMDU)device;
                dimmerValue.dimValue = d.brightness;
                val = d.brightness;
            }
            else if (deviceType.Equals("CSiennaAMD"))
            {
                CSiennaAMD d = (CSiennaAMD)device;
                dimmerValue.dimValue = d.brightness;
                val = d.brightness;
            }
            else if (deviceType.Equals("CSiennaAMDN"))
            {
                CSiennaAMDN d = (CSiennaAMDN)device;
                dimmerValue.dimValue = d.brightness;
                val = d.brightness;
                newDimmer = true;
            }
            else if (deviceType.Equals("CSiennaAMD10V"))
            {
                CSiennaAMD10V d = (CSiennaAMD10V)device;
                dimmerValue.dimValue = d.brightness;
                val = d.brightness;
            }
            else if (deviceType.Equals("CSiennaAMD10VN"))
            {
                CSiennaAMD10VN d = (CSiennaAMD10VN)device;
                dimmerValue.dimValue = d.brightness;
                val = d.brightness;
                newDimmer = true;
            }
            if (dimmerValue.ShowDialog() == DialogResult.OK)
            {
                byte controlByte;
                if (dimmerValue.dimValue > val)
                {
                    controlByte = 0;
                }
                else
                {
                    controlByte = 1;
                }
                bool success;
                if (newDimmer)
                {
                    success = m_DeviceView.m_devMgr.SetDimmerNew(device, dimmerValue.dimValue);
                }
                else
                {
                    success = m_DeviceView.m_devMgr.SetDimmer(device, dimmerValue.dimValue, controlByte);
                }
                if (success)
                {
                    m_DeviceView.RefreshDisplay();
                    m_DeviceView.RefreshBlueprint(listView1, listView2);
                }
            }
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Updates the brightness label while moving the dimming slider
        /// </summary>
        /// <param name="sender">System.Object. Not used.</param>
        /// <param name="e">Event-specific data handled by event handler. Not used.</param>
        private void dimValueSlider_ValueChanged(object sender, EventArgs e)
        {
            int move;
            labelDimValue.Text = Convert.ToString(dimValueSlider.Value) + "%";
            Rectangle tLabel = labelDimValue.Bounds;
            Rectangle tSlider = dimValueSlider.Bounds;
            move = dimValueSlider.Width - labelDimValue.Width;
            labelDimValue.SetBounds(tSlider.X + move, tLabel.Y, labelDimValue.Width, labelDimValue.Height);
        }

        /// <summary>
        /// Command sent after the value of the brightness slider is set.
        /// </summary>
        /// <param name="sender">System.Object. Not used.</param>
        /// <param name="e">Event-specific data handled by event handler. Not used.</param>
        private void dimValueSlider_MouseUp(object sender, MouseEventArgs e)
        {
            if (listView1.SelectedItems.Count > 0)
            {
                ListViewItem lpItem = listView1.SelectedItems[0];
                if (lpItem != null)
                {
                    int val = 0;
                    string deviceType;
                    CSiennaDevice device = (CSiennaDevice)lpItem.Tag;
                    deviceType = device.GetType().Name;
                    bool newDimmer = false;
                    if (deviceType.Equals("CSiennaAMDR"))
                    {
                        val = ((CSiennaAMDR)lpItem.Tag).brightness;
                    }
                    else if (deviceType.Equals("CSiennaAMDU"))
                    {
                        val = ((CSiennaAMDU)lpItem.Tag).brightness;
                    }
                    else if (deviceType.Equals("CSiennaAMD"))
                    {
                        val = ((CSiennaAMD)lpItem.Tag).brightness;
                    }
                    else if (deviceType.Equals("CSiennaAMDN"))
                    {
                        val = ((CSiennaAMDN)lpItem.Tag).brightness;
                        newDimmer = true;
                    }
                    else if (deviceType.Equals("CSiennaAMD10V"))
                    {
                        val = ((CSiennaAMD10V)lpItem.Tag).brightness;
                    }
                    else if (deviceType.Equals("CSiennaAMD10VN"))
                    {
                        val = ((CSiennaAMD10VN)lpItem.Tag).brightness;
                        newDimmer = true;
                    }
                    if (deviceType.Equals("CSiennaAMDU") && dimValueSlider.Value < 34)
                    {
                        dimValueSlider.Value = 0;
                    }
                    else if (deviceType.Equals("CSiennaAMD") && SiennaDeviceUtils.DimmerUniversal((int)device.sw_switch) && dimValueSlider.Value < 34)
                    {
                        dimValueSlider.Value = 0;
                    }
                    bool success;
                    byte controlByte;
                    if (dimValueSlider.Value > val)
                    {
                        controlByte = 0;
                    }
                    else
                    {
                        controlByte = 1;
                    }
                    if (newDimmer)
                    {
                        success = m_DeviceView.m_devMgr.SetDimmerNew(device, dimValueSlider.Value);
                    }
                    else
                    {
                        success = m_DeviceView.m_devMgr.SetDimmer(device, dimValueSlider.Value, controlByte);
                    }
                    if (success)
                    {
                        m_DeviceView.RefreshDisplay();
                        m_DeviceView.RefreshBlueprint(listView1, listView2);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the slider to set/adjust the brightness value according to the device state.
        /// </summary>
        /// <param name="xPos">x = 0</param>
        /// <param name="yPos">yPos = same as for listview item.</param>
        /// <param name="device">The dimming actuator.</param>

        private void ShowDimValueSlider(int xPos, int yPos, CSiennaActuator device)
        {
            string deviceType = device.GetType().Name;
            int move;
            if (deviceType.Equals("CSiennaAMDR"))
            {
                //actuator
                CSiennaAMDR d = (CSiennaAMDR)device;
                dimValueSlider.Value = d.brightness;
            }
            else if (deviceType.Equals("CSiennaAMDU"))
            {
                //actuator
                CSiennaAMDU d = (CSiennaAMDU)device;
                dimValueSlider.Value = d.brightness;
            }
            else if (deviceType.Equals("CSiennaAMD"))
            {
                //actuator
                CSiennaAMD d = (CSiennaAMD)device;
                dimValueSlider.Value = d.brightness;
            }
            else if (deviceType.Equals("CSiennaAMDN"))
            {
                //actuator
                CSiennaAMDN d = (CSiennaAMDN)device;
                dimValueSlider.Value = d.brightness;
            }
            else if (deviceType.Equals("CSiennaAMD10V"))
            {
                //actuator
                CSiennaAMD10V d = (CSiennaAMD10V)device;
                dimValueSlider.Value = d.brightness;
            }
            else if (deviceType.Equals("CSiennaAMD10VN"))
            {
                //actuator
                CSiennaAMD10VN d = (CSiennaAMD10VN)device;
                dimValueSlider.Value = d.brightness;
            }
            labelDimValue.Text = Convert.ToString(dimValueSlider.Value) + "%";
            dimValueSlider.SetBounds(xPos + 10, yPos + 10, dimValueSlider.Width, dimValueSlider.Height);
            move = xPos - labelDimValue.Width;
            labelDimValue.SetBounds(move + dimValueSlider.Width + 10, yPos - labelDimValue.Height + 10, labelDimValue.Width, labelDimValue.Height);
            dimValueSlider.Enabled = true;
            dimValueSlider.Visible = true;
            labelDimValue.Visible = true;
        }

        /// <summary>
        /// Updates the temperature label while moving the temperature slider
        /// </summary>
        /// <param name="sender">System.Object. Not used.</param>
        /// <param name="e">Event-specific data handled by event handler. Not used.</param>
        private void tempValueSlider_ValueChanged(object sender, EventArgs e)
        {
            int move;
            labelTempValue.Text = Convert.ToString(tempValueSlider.Value) + ResourceHelper.GetString("c_centigrade");
            Rectangle tLabel = labelTempValue.Bounds;
            Rectangle tSlider = tempValueSlider.Bounds;
            move = tempValueSlider.Width - labelTempValue.Width;
            labelTempValue.SetBounds(tSlider.X + move, tLabel.Y, labelTempValue.Width, labelTempValue.Height);
        }

        /// <summary>
        /// Command to set/reset the temperature value after the temperature slider is set
        /// by the user.
        /// </summary>
        /// <param name="sender">System.Object. Not used.</param>
        /// <param name="e">Event-specific data handled by event handler. Not used.</param>
        private void tempValueSlider_MouseUp(object sender, MouseEventArgs e)
        {
            if (listView1.SelectedItems.Count > 0)
            {
                CSiennaDevice device;
                ListViewItem lpItem = listView1.SelectedItems[0];
                if (lpItem != null)
                {
                    device = (CSiennaDevice)lpItem.Tag;
                    string devType = device.GetType().Name;
                    if (devType.Equals("CSiennaSMTMP"))
                    {
                        m_DeviceView.m_devMgr.SetThermostat(device, tempValueSlider.Value);
                    }
                    else if (devType.Equals("CSiennaSMTMPN"))
                    {
                        m_DeviceView.m_devMgr.SetThermostatNew(device, tempValueSlider.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the slider to set/adjust the temperature value according to the device state.
        /// </summary>
        /// <param name="xPos">x = 0</param>
        /// <param name="yPos">yPos = same as for listview item.</param>
        /// <param name="device">The temperature sensor.</param>
        private void ShowTempValueSlider(int xPos, int yPos, CSiennaSensor device)
        {
            string deviceType = device.GetType().Name;
            CSiennaSMTMP d;
            if (deviceType.Equals("CSiennaSMTMP"))
            {
                d = (CSiennaSMTMP)device;
                if (d.device_state2 < 5)
                {
                    tempValueSlider.Value = 5;
                }
                else if (d.device_state2 > 30)
                {
                    tempValueSlider.Value = 30;
                }
                else
                {
                    tempValueSlider.Value = (int)d.device_state2;
                }
            }
            else if (deviceType.Equals("CSiennaSMTMPN"))
            {
                CSiennaSMTMPN b = (CSiennaSMTMPN)device;
                if (b.setPoint < 5)
                {
                    tempValueSlider.Value = 5;
                }
                else if (b.setPoint > 30)
                {
                    tempValueSlider.Value = 30;
                }
                else
                {
                    tempValueSlider.Value = (int)b.setPoint;
                }
            }
            labelTempValue.Text = Convert.ToString(tempValueSlider.Value) + ResourceHelper.GetString("c_centigrade");
            tempValueSlider.SetBounds(xPos + 10, yPos + 10, tempValueSlider.Width, tempValueSlider.Height);
            int move = xPos - labelTempValue.Width;
            labelTempValue.SetBounds(move + tempValueSlider.Width + 10, yPos - labelTempValue.Height + 10, labelTempValue.Width, labelTempValue.Height);
            tempValueSlider.Enabled = true;
            tempValueSlider.Visible = true;
            labelTempValue.Visible = true;
        }

        /// <summary>
        /// Communicate and update the switch on the actual device
        /// </summary>
        private void SendSwitchCommand()
        {
            ListViewItem itm = listView1.SelectedItems[0];
            CSiennaDevice device = (CSiennaDevice)itm.Tag;
            bool ok = m_DeviceView.m_devMgr.SendCommand(device,
            (byte)SiennaDeviceUtils.GetCmdValue("SWITCH"));//SWITCH
            if (ok)
            {
                m_DeviceView.RefreshDisplay();
                m_DeviceView.RefreshBlueprint(listView1, listView2);
            }

        }

        /// <summary>
        /// Communicate to actual device to decrease the current value.
        /// </summary>
        /// <param name="sender">System.Object. Not used.</param>
        /// <param name="e">Event-specific data handled by event handler. Not used.</param>
        private void dimValueDown_MouseDown(object sender, MouseEventArgs e)
        {
            abToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Communicate to actual device to stop the decreasing of the current value.
        /// </summary>
        /// <param name="sender">System.Object. Not used.</param>
        /// <param name="e">Event-specific data handled by event handler. Not used.</param>
        private void dimValueDown_MouseUp(object sender, MouseEventArgs e)
        {
            ListViewItem itm = listView1.SelectedItems[0];
            CSiennaDevice device = (CSiennaDevice)itm.Tag;
            bool ok = m_DeviceView.m_devMgr.SendCommand(device, (byte)SiennaDeviceUtils.GetCmdValue("STOP_GO"));
            if (ok)
            {
                m_DeviceView.RefreshDisplay();
                m_DeviceView.RefreshBlueprint(listView1, listView2);
            }
        }

        /// <summary>
        /// Communicate to actual device to increase the current value.
        /// </summary>
        /// <param name="sender">System.Object. Not used.</param>
        /// <param name="e">Event-specific data handled by event handler. Not used.</param>
        private void dimValueUp_MouseDown(object sender, MouseEventArgs e)
        {
            aufToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Communicate to actual device to stop the increasing of the current value.
        /// </summary>
        /// <param name="sender">System.Object. Not used.</param>
        /// <param name="e">Event-specific data handled by event handler. Not used.</param>
        private void dimValueUp_MouseUp(object sender, MouseEventArgs e)
        {
            ListViewItem itm = listView1.SelectedItems[0];
            CSiennaDevice device = (CSiennaDevice)itm.Tag;
            bool ok = m_DeviceView.m_devMgr.SendCommand(device, (byte)SiennaDeviceUtils.GetCmdValue("STOP_GO"));
            if (ok)
            {
                m_DeviceView.RefreshDisplay();
                m_DeviceView.RefreshBlueprint(listView1, listView2);
            }
        }

        /// <summary>
        /// Shows the trackbar to set the shutter 0 - 100%
        /// </summary>
        /// <param name="sender">System.Object. Not used.</param>
        /// <param name="e">Event-specific data handled by event handler. Not used.</param>
        private void setPositionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ListViewItem itm = listView1.SelectedItems[0];
                CSiennaActuator device = (CSiennaActuator)itm.Tag;
                Rectangle tSlider = itm.Bounds;
                ShowPositionTrackbar(tSlider.X, tSlider.Y, device);
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Shows the trackbar to set/adjust the shutter position according to the device state.
        /// </summary>
        /// <param name="xPos">x = 0</param>
        /// <param name="yPos">yPos = same as for listview item.</param>
        /// <param name="device">The shutter actuator.</param>
        private void ShowPositionTrackbar(int xPos, int yPos, CSiennaActuator device)
        {
            int pos;
            string deviceType = device.GetType().Name;
            if (deviceType.Equals("CSiennaAM2POS"))
            {
                //actuator
                pos = ((CSiennaAM2POS)device).position;
                pos = (pos <= 100) ? pos : 100;
                positionTrackBar.Value = pos;
            }
            else if (deviceType.Equals("CSiennaAM2POSN"))
            {
                //actuator
                pos = ((CSiennaAM2POSN)device).position;
                pos = (pos <= 100) ? pos : 100;
                positionTrackBar.Value = pos;
            }
            labelPos.Text = Convert.ToString(positionTrackBar.Value) + "%";
            positionTrackBar.SetBounds(xPos + 120, yPos + 60, positionTrackBar.Width, positionTrackBar.Height);
            int move = xPos - labelPos.Width;
            labelPos.SetBounds(move + positionTrackBar.Width + 120, yPos - labelPos.Height + 60, labelPos.Width, labelPos.Height);
            positionTrackBar.Enabled = true;
            positionTrackBar.Visible = true;
            labelPos.Visible = true;
        }

        /// <summary>
        /// Communicate to actual device to set the shutter 0 - 100%
        /// </summary>
        /// <param name="sender">System.Object. Not used.</param>
        /// <param name="e">Event-specific data handled by event handler. Not used.</param>
        private void positionTrackBar_MouseUp(object sender, MouseEventArgs e)
        {
            ListViewItem lpItem = listView1.SelectedItems[0];
            CSiennaDevice device = (CSiennaDevice)lpItem.Tag;
            string devType = device.GetType().Name;
            if (devType.Equals("CSiennaAM2POS"))
            {
                m_DeviceView.m_devMgr.SetShadePosition(device, (int)positionTrackBar.Value);
            }
            else if (devType.Equals("CSiennaAM2POSN"))
            {
                m_DeviceView.m_devMgr.SetShadePositionNew(device, (int)positionTrackBar.Value);
            }
        }

        /// <summary>
        /// Updates the position label while moving the shutter trackbar
        /// </summary>
        /// <param name="sender">System.Object. Not used.</param>
        /// <param name="e">Event-specific data handled by event handler. Not used.</param>
        private void positionTrackBar_ValueChanged(object sender, EventArgs e)
        {
            int move;
            labelPos.Text = Convert.ToString(positionTrackBar.Value) + "%";
            Rectangle tLabel = labelPos.Bounds;
            Rectangle tSlider = positionTrackBar.Bounds;
            move = positionTrackBar.Width - labelPos.Width;
            labelPos.SetBounds(tSlider.X + move, tLabel.Y, labelPos.Width, labelPos.Height);
        }

        /// <summary>
        /// This event handler is where the actual work is done
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An object that contains the event data.</param>
        private void bckgWorkerUpdateDevices_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            m_DeviceView.m_devMgr.RefreshAllDevices(worker);
        }

        /// <summary>
        /// This event handler deals with the results of the background operation.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An object that contains the event data.</param>
        private void bckgWorkerUpdateDevices_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // This event handler updates the progress bar.
            if (e.ProgressPercentage > 0)
            {
                toolStripProgressBar1.Value = e.ProgressPercentage;
            }
            string message = (string)e.UserState;
            if (!String.IsNullOrEmpty(message))
            {
                this.toolStripStatusLabel1.ForeColor = Color.Black;
                toolStripStatusLabel1.Text = message;
            }
        }

        /// <summary>
        /// when the work is done, re-enable the form fields and hide the progress bar
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An object that contains the event data.</param>
        private void bckgWorkerUpdateDevices_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(ResourceHelper.GetString("error_refresh"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (e.Cancelled)
            {
                // Next, handle the case where the user cancels the  operation.  
                // After acknowledging the user request to cancel, the worker 
                // thread stopped all processing and reset its state. 
                toolStripStatusLabel1.Text = ResourceHelper.GetString("status_refresh_cancelled");
            }
            else
            {
                //displays all devices in the list
                m_DeviceView.RefreshDisplay();
                m_DeviceView.RefreshBlueprint(listView1, listView2);
                m_refreshReqd = false;
                this.toolStripStatusLabel1.ForeColor = Color.Black;
                toolStripStatusLabel1.Text = ResourceHelper.GetString("status_refresh_done");
            }
            toolStripProgressBar1.Enabled = false;
            toolStripProgressBar1.Visible = false;
            button1.Enabled = true;
            button1.ForeColor = SystemColors.ControlText;
            this.Cursor = Cursors.Arrow;
        }
        /// <summary>
        /// This event handler is where the actual work is done
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An object that contains the event data.</param>
        private void bcgWorkerRefreshDevice_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            m_DeviceView.m_devMgr.RefreshDevice(worker, (CSiennaDevice)e.Argument);
        }

        /// <summary>
        /// This event handler deals with the results of the background operation.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An object that contains the event data.</param>
        private void bcgWorkerRefreshDevice_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // This event handler shows the progress message in the status bar.
            string message = (string)e.UserState;
            if (!String.IsNullOrEmpty(message))
            {
                this.toolStripStatusLabel1.ForeColor = Color.Black;
                toolStripStatusLabel1.Text = message;
            }
        }

        /// <summary>
        /// when the work is done, refresh the display and show the status
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An object that contains the event data.</param>
        private void bcgWorkerRefreshDevice_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(ResourceHelper.GetString("error_refresh"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (e.Cancelled)
            {
                // Next, handle the case where the user cancels the  operation.  
                // After acknowledging the user request to cancel, the worker 
                // thread stopped all processing and reset its state. 
                toolStripStatusLabel1.Text = ResourceHelper.GetString("status_refresh_cancelled");
            }
            else
            {
                m_DeviceView.RefreshDisplay();
                m_DeviceView.RefreshBlueprint(listView1, listView2);
                this.toolStripStatusLabel1.ForeColor = Color.Black;
                toolStripStatusLabel1.Text = ResourceHelper.GetString("status_refresh_done");
            }
        }

        /// <summary>
        /// This event handler is where the actual work is done
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An object that contains the event data.</param>
        private void bckgWorkerRefreshDimmer_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            m_DeviceView.m_devMgr.RefreshDevice(worker, (CSiennaDevice)e.Argument);
        }

        /// <summary>
        /// This event handler deals with the results of the background operation.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An object that contains the event data.</param>
        private void bckgWorkerRefreshDimmer_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // This event handler updates the progress. Not used.
        }

        /// <summary>
        /// when the work is done, update the dimming slider with the refreshed brightness
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An object that contains the event data.</param>
        private void bckgWorkerRefreshDimmer_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(ResourceHelper.GetString("error_refresh"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (e.Cancelled)
            {
                // Next, handle the case where the user cancels the  operation.  
                // After acknowledging the user request to cancel, the worker 
                // thread stopped all processing and reset its state. 
                toolStripStatusLabel1.Text = ResourceHelper.GetString("status_refresh_cancelled");
            }
            else if (dimValueSlider.Visible)
            {
                // This is a dimmer. Update the slider value with the off/on state           
                CSiennaAMDU d = m_dimmer;
                if (d != null)
                {
                    dimValueSlider.Value = d.brightness;
                    m_dimmer = null;
                }
            }
        }
        #endregion


    }
}
