/*
 * Context-menu handlers for the device list view. Most handlers take the CSiennaDevice held in the
 * Tag of the first selected ListViewItem, check m_niConnected or m_programMode, and seed a
 * settings dialog from the device's cached state. When the dialog returns OK, they pass the chosen
 * value to m_DeviceView.m_devMgr and sometimes write it back into the device object. The refresh
 * handler instead starts bcgWorkerRefreshDevice, and for two device types it waits on a periodic
 * timer before rewriting the power line in the item's tooltip. The try/catch handlers report any
 * exception through a message box that names the throwing method; three handlers have empty
 * bodies.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using WelsaTro;
using SIClassLibrary;

namespace Sienna
{
	public partial class DeviceBlueprint : System.Windows.Forms.Form
	{
        /// <summary>
        /// Refresh works only outside demo mode, and only while no data read is running and none of
        /// the three background workers is busy. It starts the refresh worker with the selected
        /// device, then handles AM1C and AM1CN devices on the UI thread. For those it runs a 200 ms
        /// timer, waits up to 5 seconds, and recomputes the power shown in the tooltip from the
        /// device's current value.
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            ListViewItem item = null;
            CSiennaDevice device = null;
            decimal power;
            ushort current;
            AutoResetEvent threadDone = null;
            CSiennaTimer timer = null;
            TimerCallback tcb = null;
            System.Threading.Timer myTimer = null;
            CSiennaAM1C AM1C = null;
            CSiennaAM1CN AM1CN = null;
            string deviceType;
            string powerString;
            Type type = null;
            int index;
            string tooltip;
            string tmpString;
            Exception exc = null;
            try
            {
                // cancel operation in demo mode
                if (DeviceBlueprint.m_programMode == ProgramMode.DEMO)
                {
                    MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                else
                {
                    // All four conditions must hold. Besides avoiding overlap with other device
                    // traffic, the IsBusy check on bcgWorkerRefreshDevice keeps RunWorkerAsync
                    // below from throwing InvalidOperationException on a second start while it is
                    // still running.
                    if (!CSiennaDeviceMgr.m_dataRead && !bckgWorkerUpdateDevices.IsBusy && !bcgWorkerRefreshDevice.IsBusy && !bckgWorkerRefreshDimmer.IsBusy)
                    {
                        // get the selected device
                        item = listView1.SelectedItems[0];
                        // If no item is selected, SelectedItems[0] throws
                        // ArgumentOutOfRangeException, and the catch block reports it as
                        // error_refresh.
                        device = (CSiennaDevice)item.Tag;
                        // RunWorkerAsync returns at once, so the worker runs on its own thread
                        // while the code below continues on the UI thread.
                        bcgWorkerRefreshDevice.RunWorkerAsync(device);

                        // Matching uses the exact runtime class name, so a class derived from
                        // either type would not take the tooltip path.
                        type = device.GetType();
                        deviceType = type.Name;
                        if (deviceType.Equals("CSiennaAM1C") || deviceType.Equals("CSiennaAM1CN"))
                        {
                            threadDone = new AutoResetEvent(false);

                            // define and initialize timer
                            timer = new CSiennaTimer(10);
                            tcb = new TimerCallback(timer.ProcessCommand);
                            // Due time 0 and period 200 ms: ProcessCommand is first called at once
                            // on a thread-pool thread, then every 200 ms, each time with
                            // threadDone as its state object.
                            myTimer = new System.Threading.Timer(tcb, threadDone, 0, 200);

                            // This blocks the UI thread for at most 5000 ms. The bool returned by
                            // WaitOne is not checked, so the tooltip is rewritten whether the
                            // event was signalled or the wait timed out.
                            threadDone.WaitOne(5000, false);
                            // Disposing stops further callbacks. Without it the timer would keep
                            // firing every 200 ms after the handler returns.
                            myTimer.Dispose();

                            if (deviceType.Equals("CSiennaAM1C"))
                            {
                                AM1C = (CSiennaAM1C)device;
                                current = AM1C.current;
                                // Math.Round with no digits argument gives a whole number, and by
                                // default a midpoint rounds to the even neighbour, so 12.5 becomes
                                // 12 and 13.5 becomes 14.
                                power = Math.Round(SiennaDeviceUtils.GetPowerValue(current, false));
                                // Convert.ToString formats with the current culture.
                                powerString = Convert.ToString(power);

                                // testweise on the fly den tooltiptext verändern
                                tooltip = item.ToolTipText;
                                tmpString = ResourceHelper.GetString("c_power");
                                // IndexOf finds the first occurrence of the localized power label.
                                // For example, if the tooltip is "Name\r\nPower: 40W" and the
                                // label is "Power", everything from "Power" on is cut and "Power:
                                // 55W" is appended. Any text after the old power line is dropped
                                // with it. If the label is not found, the power line is appended
                                // after a new line instead.
                                index = tooltip.IndexOf(tmpString);
                                if (index >= 0)
                                {
                                    tooltip = tooltip.Substring(0, index);
                                    tooltip = tooltip + ResourceHelper.GetString("c_power") + ": " + powerString + "W";
                                }
                                else
                                {
                                    tooltip = tooltip + "\r\n" + ResourceHelper.GetString("c_power") + ": " + powerString + "W";
                                }
                                // Assigning ToolTipText is what makes the new text visible. The
                                // local string alone changes nothing on the item.
                                item.ToolTipText = tooltip;

                            }
                            else if (deviceType.Equals("CSiennaAM1CN"))
                            {
                                // Same tooltip update as the AM1C branch, reading current from the
                                // AM1CN object.
                                AM1CN = (CSiennaAM1CN)device;
                                current = AM1CN.current;
                                power = Math.Round(SiennaDeviceUtils.GetPowerValue(current, false));
                                powerString = Convert.ToString(power);
                                // testweise on the fly den tooltiptext verändern
                                tooltip = item.ToolTipText;
                                tmpString = ResourceHelper.GetString("c_power");
                                index = tooltip.IndexOf(tmpString);
                                if (index >= 0)
                                {
                                    tooltip = tooltip.Substring(0, index);
                                    tooltip = tooltip + ResourceHelper.GetString("c_power") + ": " + powerString + "W";
                                }
                                else
                                {
                                    tooltip = tooltip + "\r\n" + ResourceHelper.GetString("c_power") + ": " + powerString + "W";
                                }
                                item.ToolTipText = tooltip;

                            }

                        }
                    }
                    else
                    {
                        // Shown when a data read is flagged or any of the three workers is still
                        // busy.
                        MessageBox.Show(ResourceHelper.GetString("error_data_read_active"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }                
            }
            catch (Exception e2)
            {
                exc = e2;
                // TargetSite is the method in which the exception was thrown, which may be a
                // called method rather than this handler.
                MessageBox.Show(exc.TargetSite.Name + "::" + ResourceHelper.GetString("error_refresh"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

		/// <summary>
		/// Empty body: clicking this item has no effect.
		/// </summary>
		private void activateLearnModeToolStripMenuItem_Click(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Empty body: clicking this item has no effect.
		/// </summary>
		private void deactivateLearnModeToolStripMenuItem_Click(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Empty body: this handler does nothing when raised.
		/// </summary>
		private void ChannelReset(object sender, System.EventArgs e)
		{

        }

        /// <summary>
        /// The upper four bits of device_state hold a timer index, with 0 meaning inactive. The
        /// dialog is seeded with the matching entry of TimerSetting.timerMinutes. On OK, the new
        /// index is shifted into the upper nibble and combined with sw_switch before SetTimer sends
        /// it.
        /// </summary>
        private void timerValToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            byte temp;
            CSiennaDevice device = null;
            string value = null;
            Exception exc = null;
            TimerSetting form = null;
            ListViewItem item = null;
            try
            {
                if (this.m_niConnected)
                {
                    form = new TimerSetting();
                    item = this.listView1.SelectedItems[0];
                    device = (CSiennaDevice)item.Tag;
                    // Index 0 shows the inactive text; any other upper-nibble value (1 to 15 for a
                    // byte) is looked up in timerMinutes, so that array must have an entry at that
                    // index.
                    if (device.device_state >> 4 == 0)
                    {
                        value = ResourceHelper.GetString("c_timer_inactive");
                    }
                    else
                    {
                        // An index past the end of timerMinutes throws IndexOutOfRangeException,
                        // which the catch reports as error_sendCmd.
                        value = TimerSetting.timerMinutes[device.device_state >> 4];
                    }
                    form.timerSetting = value;
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        // The shift moves timerValue into bits 4 to 7, and the byte cast drops
                        // anything above bit 7. For example, timerValue 3 gives 0x30, so only
                        // values 0 to 15 survive intact.
                        temp = (byte)(((byte)form.timerValue) << 4);

                        // Bit 0 - 3 bleiben von den vorhandenen Wert erhalten
                        // damit der Schalterwert nicht verändert wird
                        byte helper = device.sw_switch;
                        // The OR merges the timer nibble with sw_switch. With temp 0x30 and
                        // sw_switch 0x05, SetTimer receives 0x35.
                        m_DeviceView.m_devMgr.SetTimer(device, (byte)(temp | helper));
                    }
                }
                else
                {
                    // Without a connection, demo mode gets an information message and any other
                    // mode gets an error.
                    if (DeviceBlueprint.m_programMode == ProgramMode.DEMO)
                    {
                        MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(ResourceHelper.GetString("status_ni_error"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
            }
            catch (Exception e2)
            {
                exc = e2;
                MessageBox.Show(exc.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Thermostat setpoint dialog for SMTMP and SMTMPN devices only. Any other selected type
        /// shows nothing. This handler has no try/catch of its own, so exceptions leave it and go
        /// to the WinForms event dispatch.
        /// </summary>
        private void tempValToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (this.m_niConnected)
            {
                TemperatureSetting form = new TemperatureSetting();
                ListViewItem item = this.listView1.SelectedItems[0];
                CSiennaDevice device = (CSiennaDevice)item.Tag;
                string deviceName = device.GetType().Name;
                if (deviceName.Equals("CSiennaSMTMP"))
                {
                    CSiennaSMTMP SMTMP = (CSiennaSMTMP)device;
                    // The dialog is seeded with the stored value clamped to 5 to 30. For example,
                    // 3 shows 5, 35 shows 30, and 21 shows 21.
                    if (SMTMP.device_state2 < 5u)
                    {
                        form.tempSetting = 5;
                    }
                    else
                    {
                        if (SMTMP.device_state2 > 30u)
                        {
                            form.tempSetting = 30;
                        }
                        else
                        {
                            form.tempSetting = SMTMP.device_state2;
                        }
                    }
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        // Only the command is sent here. device_state2 on the device object is not
                        // updated by this handler.
                        this.m_DeviceView.m_devMgr.SetThermostat(device, form.tempValue);
                    }
                }
                else
                {
                    if (deviceName.Equals("CSiennaSMTMPN"))
                    {
                        CSiennaSMTMPN SMTMPN = (CSiennaSMTMPN)device;
                        // Same 5 to 30 clamp as above, but read from setPoint. The newer type also
                        // uses SetThermostatNew rather than SetThermostat.
                        if (SMTMPN.setPoint < 5)
                        {
                            form.tempSetting = 5;
                        }
                        else
                        {
                            if (SMTMPN.setPoint > 30)
                            {
                                // max temp
                                form.tempSetting = 30;
                            }
                            else
                            {
                                form.tempSetting = SMTMPN.setPoint;
                            }
                        }
                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            m_DeviceView.m_devMgr.SetThermostatNew(device, form.tempValue);
                        }
                    }
                }
            }
            else if (m_programMode == ProgramMode.DEMO)
            {
                MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(ResourceHelper.GetString("status_ni_error"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Thermostat offset dialog for SMTMP and SMTMPN devices. SetThermostatOffset runs before
        /// the cached offset is changed. Since there is no catch here, a throwing send leaves the
        /// cached value untouched.
        /// </summary>
        private void offsetToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (this.m_niConnected)
            {
                Offset form = new Offset();
                ListViewItem item = this.listView1.SelectedItems[0];
                CSiennaDevice device = (CSiennaDevice)item.Tag;
                string deviceName = device.GetType().Name;
                if (deviceName.Equals("CSiennaSMTMP"))
                {
                    CSiennaSMTMP SMTMP = (CSiennaSMTMP)device;
                    // For SMTMP the dialog is not seeded, so it opens with whatever tempValue the
                    // Offset form starts with.
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        this.m_DeviceView.m_devMgr.SetThermostatOffset(device, form.tempValue);
                        SMTMP.offset = form.tempValue;
                    }
                }
                else
                {
                    if (deviceName.Equals("CSiennaSMTMPN"))
                    {
                        CSiennaSMTMPN SMTMPN = (CSiennaSMTMPN)device;
                        // Convert.ToInt32 turns the stored offset into the int the Offset form
                        // works with, so the SMTMPN dialog opens on the current value.
                        form.tempValue = Convert.ToInt32(SMTMPN.GetOffset());
                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            this.m_DeviceView.m_devMgr.SetThermostatOffset(device, form.tempValue);
                            // The device keeps the new offset through SetOffset rather than a
                            // field write as in the SMTMP branch.
                            SMTMPN.SetOffset(form.tempValue);
                        }
                    }
                }
            }
            else if (m_programMode == ProgramMode.DEMO)
            {
                MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(ResourceHelper.GetString("status_ni_error"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Rotary-switch address dialog. The form gets the channel's instance_id, its sibling
        /// count, grpCount and the current group and element addresses. On OK, the part of the
        /// address chosen by grpCount is shifted back by instance_id - 1 before SetRotarySwitches
        /// sends it.
        /// </summary>
        private void addrToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (this.m_niConnected)
            {
                AddressChange form = new AddressChange();
                ListViewItem item = this.listView1.SelectedItems[0];
                CSiennaDevice device = (CSiennaDevice)item.Tag;
                ushort instance_id = (ushort)device.instance_id;
                form.idx = (int)instance_id;
                byte gAddr;
                byte eAddr;
                int grpCount = device.grpCount;
                // Only the number of sibling devices is passed to the form, not the list itself.
                ArrayList siblingDevices = device.GetSiblingDevices();
                form.siblings = siblingDevices.Count;
                form.grpCount = grpCount;
                form.GAddr = device.group_addr;
                form.EAddr = device.element_addr;
                if (form.ShowDialog() == DialogResult.OK)
                {
                    gAddr = form.GAddr;
                    eAddr = form.EAddr;
                    // When grpCount is 0, the element address carries the channel offset.
                    // Otherwise the group address does, and the other address is sent unchanged.
                    if (grpCount == 0)
                    {
                        // For example, eAddr 7 with instance_id 3 sends 7 - 3 + 1 = 5. A negative
                        // result wraps in the byte cast, so eAddr 1 with instance_id 3 gives -1,
                        // which becomes 255.
                        this.m_DeviceView.m_devMgr.SetRotarySwitches(device, gAddr, (byte)((int)eAddr - (int)instance_id + 1));
                    }
                    else
                    {
                        // Same offset rule applied to the group address. For example, gAddr 4 with
                        // instance_id 2 sends 3.
                        this.m_DeviceView.m_devMgr.SetRotarySwitches(device, (byte)((int)gAddr - (int)instance_id + 1), eAddr);
                    }
                    // The status text is set only after SetRotarySwitches returns. An exception
                    // from it leaves this handler, since there is no catch here.
                    Color black = Color.Black;
                    this.toolStripStatusLabel1.ForeColor = black;
                    this.toolStripStatusLabel1.Text = ResourceHelper.GetString("status_cmd_complete");
                }
            }
            else if (m_programMode == ProgramMode.DEMO)
            {
                MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(ResourceHelper.GetString("status_ni_error"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Switch-position dialog with up to four option buttons. It first branches on the name of
        /// the device's direct base class (CSiennaSensor or CSiennaActuator), then on the exact
        /// class name. Each branch sets button labels, visibility and checked state from decoded
        /// switch bits. After OK, the first checked button is mapped to a switch value and sent
        /// with SetSlidingSwitch.
        /// </summary>
        private void swPosToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            SwitchPosChange form = null;
            int tempValue;
            string deviceName;
            CSiennaDevice device = null;
            byte sw;
            int sw_ver;
            string infoType;
            Type type = null;
            Type baseType;
            ListViewItem item = null;
            Exception exc = null;

            try
            {
                if (m_niConnected)
                {
                    // Test eine Instanz von SwitchPosChange und zeige Dialog
                    form = new SwitchPosChange();
                    item = this.listView1.SelectedItems[0];
                    device = (CSiennaDevice)item.Tag;
                    type = device.GetType();
                    deviceName = type.Name;
                    // BaseType is only the immediate parent. A class two levels below
                    // CSiennaSensor or CSiennaActuator matches neither branch, and the dialog then
                    // opens with its default labels and states.
                    baseType = type.BaseType;
                    infoType = baseType.Name;
                    // Most branches decode sw_switch. The SM1B branch replaces this value with
                    // cont_state.
                    tempValue = device.sw_switch;
                    sw = 0;

                    if (infoType.Equals("CSiennaSensor"))
                    {
                        if (deviceName.Equals("CSiennaSM1X"))
                        {
                            form.LabelBtn1 = ResourceHelper.GetString("c_sw_rvrs_on_label");
                            form.LabelBtn2 = ResourceHelper.GetString("c_sw_rvrs_off_label");
                            form.LabelBtn3 = ResourceHelper.GetString("c_sw_on_label");
                            form.LabelBtn4 = ResourceHelper.GetString("c_sw_off_label");

                            // The cast to CSiennaSensor is valid because the direct base class
                            // name was matched above. Button 3 is enabled only when the device
                            // allows a reversed switch position.
                            form.EnableBtn3 = ((CSiennaSensor)device).reverse_swPos_allowed;
                            form.VisBtn4 = true;
                            form.ChkdBtn1 = SiennaDeviceUtils.UnMarkedSwitch(tempValue);
                            form.ChkdBtn2 = SiennaDeviceUtils.RockerSwitch(tempValue);
                            form.ChkdBtn3 = SiennaDeviceUtils.ReverseSwitch(tempValue);
                            form.ChkdBtn4 = SiennaDeviceUtils.MarkedSwitch(tempValue);
                        }
                        else if (deviceName.Equals("CSiennaSM3"))
                        {
                            // SM3 decoding depends on sw_ver as well as the switch value. Button 2
                            // is shown only when SM3ManualMode reports the manual option for that
                            // sw_ver.
                            sw_ver = device.sw_ver;

                            form.LabelVisible = false;
                            form.LabelBtn1 = ResourceHelper.GetString("c_sm3_no_block_label");
                            form.LabelBtn2 = ResourceHelper.GetString("c_sm3_manual_label");
                            form.LabelBtn3 = ResourceHelper.GetString("c_sm3_block_label");

                            form.VisBtn2 = SiennaDeviceUtils.SM3ManualMode(sw_ver);
                            form.VisBtn4 = false;

                            form.ChkdBtn1 = SiennaDeviceUtils.StopSetting(sw_ver, tempValue);
                            form.ChkdBtn2 = SiennaDeviceUtils.SM3ManualSetting(sw_ver, tempValue);
                            form.ChkdBtn3 = SiennaDeviceUtils.BlockSetting(sw_ver, tempValue);
                        }
                        else if (deviceName.Equals("CSiennaSMTMP") || deviceName.Equals("CSiennaSMTMPN"))
                        {
                            // disable && rename reverseSwPosBtn
                            // set visibillity of switchPosChange Form
                            form.LabelBtn1 = ResourceHelper.GetString("c_sw_reverse_switch_label");
                            form.LabelBtn3 = ResourceHelper.GetString("c_sw_marked_switch_label");

                            form.VisBtn2 = false;
                            form.VisBtn4 = false;

                            // Thermostats offer two choices, reverse and normal, on buttons 1 and
                            // 3. Buttons 2 and 4 are hidden.
                            form.ChkdBtn1 = SiennaDeviceUtils.ThermostatReverseSetting(tempValue);
                            form.ChkdBtn3 = SiennaDeviceUtils.ThermostatNormalSetting(tempValue);
                        }
                        else if (deviceName.Equals("CSiennaSM1LT"))
                        {
                            form.LabelVisible = false;
                            form.LabelBtn1 = ResourceHelper.GetString("c_sw_rocker_label");
                            // When SwitchOffSignalActive is true, button 2 gets a warning label
                            // instead of the marked-switch label. It is still offered.
                            if (SiennaDeviceUtils.SwitchOffSignalActive(device) == true)
                            {
                                form.LabelBtn2 = ResourceHelper.GetString("c_sw_rocker_warning_label");
                            }
                            else
                            {
                                form.LabelBtn2 = ResourceHelper.GetString("c_sw_marked_switch_label");
                            }
                            form.LabelBtn3 = ResourceHelper.GetString("c_sw_reverse_switch_label");
                            form.LabelBtn4 = ResourceHelper.GetString("c_sw_unmarked_switch_label");
                            form.EnableBtn3 = ((CSiennaSensor)device).reverse_swPos_allowed;
                            form.VisBtn4 = true;

                            form.ChkdBtn1 = SiennaDeviceUtils.RockerSwitch(tempValue);
                            form.ChkdBtn2 = SiennaDeviceUtils.MarkedSwitch(tempValue);
                            form.ChkdBtn3 = SiennaDeviceUtils.ReverseSwitch(tempValue);
                            form.ChkdBtn4 = SiennaDeviceUtils.UnMarkedSwitch(tempValue);
                        }
                        else if (deviceName.Equals("CSiennaSM1B"))
                        {
                            // SM1B shows the continuous-function state, so cont_state replaces the
                            // sw_switch value read earlier.
                            tempValue = ((CSiennaSM1B)device).cont_state;

                            form.LabelVisible = false;
                            // disable && rename reverseSwPosBtn
                            form.LabelBtn1 = ResourceHelper.GetString("c_cont_inactive_label");
                            form.LabelBtn3 = ResourceHelper.GetString("c_cont_on_off_label");
                            form.VisBtn2 = false;
                            form.VisBtn4 = false;

                            form.ChkdBtn1 = SiennaDeviceUtils.ContFnctInactive(tempValue);
                            // Button 3 stands for both on/off and on modes, so it is checked when
                            // either check is true and cleared only when both are false.
                            if (SiennaDeviceUtils.ContFnctOnOff(tempValue) == false && SiennaDeviceUtils.ContFnctOn(tempValue) == false)
                            {
                                form.ChkdBtn3 = false;
                            }
                            else
                            {
                                form.ChkdBtn3 = true;
                            }
                        }
                        else
                        {
                            // Any other sensor class uses the generic rocker, marked, reverse and
                            // unmarked layout.
                            form.LabelBtn1 = ResourceHelper.GetString("c_sw_rocker_label");
                            form.LabelBtn2 = ResourceHelper.GetString("c_sw_marked_switch_label");
                            form.LabelBtn3 = ResourceHelper.GetString("c_sw_reverse_switch_label");
                            form.LabelBtn4 = ResourceHelper.GetString("c_sw_unmarked_switch_label");

                            form.EnableBtn3 = ((CSiennaSensor)device).reverse_swPos_allowed;
                            form.VisBtn4 = true;
                            form.ChkdBtn1 = SiennaDeviceUtils.RockerSwitch(tempValue);
                            form.ChkdBtn2 = SiennaDeviceUtils.MarkedSwitch(tempValue);
                            form.ChkdBtn3 = SiennaDeviceUtils.ReverseSwitch(tempValue);
                            form.ChkdBtn4 = SiennaDeviceUtils.UnMarkedSwitch(tempValue);
                        }
                    }
                    else if (infoType.Equals("CSiennaActuator"))
                    {
                        // Motor actuators (AM2, AM2POS, AM2POSN) offer auto, comfort and manual
                        // modes on buttons 1 to 3.
                        if (deviceName.Equals("CSiennaAM2") || deviceName.Equals("CSiennaAM2POS") || deviceName.Equals("CSiennaAM2POSN"))
                        {
                            form.LabelBtn1 = ResourceHelper.GetString("c_sw_motor_auto_label");
                            form.LabelBtn2 = ResourceHelper.GetString("c_sw_motor_comfort_label");
                            form.LabelBtn3 = ResourceHelper.GetString("c_sw_motor_manual_label");
                            form.VisBtn4 = false;

                            form.ChkdBtn1 = SiennaDeviceUtils.AutoSetting(tempValue);
                            form.ChkdBtn2 = SiennaDeviceUtils.ComfortSetting(tempValue);
                            form.ChkdBtn3 = SiennaDeviceUtils.ManualSetting(tempValue);
                        }
                        else if (deviceName.Equals("CSiennaAMD"))
                        {
                            // rename Buttons for Dimmer
                            form.LabelBtn1 = ResourceHelper.GetString("c_sw_dimmer_ohmic_label");
                            form.LabelBtn3 = ResourceHelper.GetString("c_sw_dimmer_universal_label");
                            form.VisBtn2 = false;
                            form.VisBtn4 = false;

                            form.ChkdBtn1 = SiennaDeviceUtils.DimmerOhmic(tempValue);
                            form.ChkdBtn3 = SiennaDeviceUtils.DimmerUniversal(tempValue);
                        }
                        else if (deviceName.Equals("CSiennaAMDN"))
                        {
                            // rename Buttons for Dimmer
                            form.LabelBtn1 = ResourceHelper.GetString("c_sw_dimmer_ohmic_label");
                            // The newer dimmer adds an LED option on button 2 and uses
                            // DimmerUniversalNew rather than DimmerUniversal for button 3.
                            form.LabelBtn2 = ResourceHelper.GetString("c_sw_led_label");
                            form.LabelBtn3 = ResourceHelper.GetString("c_sw_dimmer_universal_label");
                            form.VisBtn2 = true;
                            form.VisBtn4 = false;

                            form.ChkdBtn1 = SiennaDeviceUtils.DimmerOhmic(tempValue);
                            form.ChkdBtn2 = SiennaDeviceUtils.DimmerLED(tempValue);
                            form.ChkdBtn3 = SiennaDeviceUtils.DimmerUniversalNew(tempValue);
                        }
                        else if (deviceName.Equals("CSiennaAM1A") || deviceName.Equals("CSiennaAMXA"))
                        {
                            // rename Buttons for AM1A
                            form.LabelVisible = false;
                            form.LabelBtn1 = ResourceHelper.GetString("c_sw_am1a_alternate_label");
                            form.LabelBtn3 = ResourceHelper.GetString("c_sw_am1a_defined_on_label");
                            form.VisBtn2 = false;
                            form.VisBtn4 = false;

                            // AM1A and AMXA show alternate and definite modes on buttons 1 and 3.
                            form.ChkdBtn1 = SiennaDeviceUtils.AM1A_AlternateMode(tempValue);
                            form.ChkdBtn3 = SiennaDeviceUtils.AM1A_DefiniteMode(tempValue);
                        }
                    }

                    // The dialog opens even when no branch above matched, for example for another
                    // actuator class.
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        // starte Übergabe der Daten an devMgr um switch position zu setzen
                        if (form.ChkdBtn1)
                        {
                            sw = SiennaDeviceUtils.GetSWSwitchValue(device, 1);
                        }
                        else if (form.ChkdBtn2)
                        {
                            sw = SiennaDeviceUtils.GetSWSwitchValue(device, 2);
                        }
                        else if (form.ChkdBtn3)
                        {
                            sw = SiennaDeviceUtils.GetSWSwitchValue(device, 3);
                        }
                        else if (form.ChkdBtn4)
                        {
                            sw = SiennaDeviceUtils.GetSWSwitchValue(device, 4);
                        }
                        // 99 is the value GetSWSwitchValue yields when it rejects a choice. That
                        // value is never sent and is turned into an error instead.
                        if (sw != 99)
                        {
                            m_DeviceView.m_devMgr.SetSlidingSwitch(device, sw);

                            Color black = Color.Black;
                            this.toolStripStatusLabel1.ForeColor = black;
                            this.toolStripStatusLabel1.Text = ResourceHelper.GetString("status_cmd_complete");
                        }
                        else
                        {
                            // The thrown exception is caught just below and shown as error_sendCmd
                            // with this handler's name, since TargetSite is where it was thrown.
                            throw new Exception(ResourceHelper.GetString("error_invalid_sw_pos"));
                        }
                    }
                }
                else if (m_programMode == ProgramMode.DEMO)
                {
                    MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(ResourceHelper.GetString("status_ni_error"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
            catch (Exception e2)
            {
                exc = e2;
                MessageBox.Show(exc.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Sends a hello message to the selected device after a yes/no confirmation. A device whose
        /// domain_id_low is 0 is treated as a new installation (SendHelloMessage with true). Any
        /// other device extends an existing one (with false), and each case has its own
        /// confirmation text.
        /// </summary>
        private void wohnungAnlegenToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
			CSiennaDevice device = null;
			Exception exc = null;
			ListViewItem item = null;
			try
			{
				if (m_niConnected)
				{		
					// get selected SiennaDevice
					item = this.listView1.SelectedItems[0];
					device = (CSiennaDevice) item.Tag;
 
					DialogResult result;
					// domain_id_low picks the confirmation text here and is read again below to
					// pick the flag. Both choices rest on the same test, so the question shown
					// matches the message sent.
					if (device.domain_id_low == 0)
					{
						result = MessageBox.Show(ResourceHelper.GetString("c_verify_cfg_new"), ResourceHelper.GetString("c_verify_cfg_new_caption"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					}
					else
					{
						result = MessageBox.Show(ResourceHelper.GetString("c_verify_cfg_extend"), ResourceHelper.GetString("c_verify_cfg_extend_caption"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					}

					// new installation
					if (result == DialogResult.Yes)
					{
						// Answering No skips this block, so nothing is sent and the status label
						// is left unchanged.
						if (device.domain_id_low == 0)
						{
							m_DeviceView.m_devMgr.SendHelloMessage(device, true);
						}
						// extends existing installation
						else
						{
							m_DeviceView.m_devMgr.SendHelloMessage(device, false);
						}
						Color black = Color.Black;
						this.toolStripStatusLabel1.ForeColor = black;
                        this.toolStripStatusLabel1.Text = ResourceHelper.GetString("status_cmd_complete");
					}
				}
                else if (m_programMode == ProgramMode.DEMO)
				{
                    MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					MessageBox.Show(ResourceHelper.GetString("status_ni_error"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}
			catch(Exception e2)
			{
				exc = e2;
				MessageBox.Show(exc.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
        }

        /// <summary>
        /// Motor runtime dialog for AM2POS and AM2POSN only. It is seeded from device_state2, and
        /// on OK SetRuntime is sent before the new value is stored back into device_state2. For any
        /// other type no dialog is shown.
        /// </summary>
        private void setRuntimeToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            SetRuntime setRuntimeFrm = null;
			CSiennaDevice device = null;
			ListViewItem item = null;
            Type type = null;
            string deviceName;
            CSiennaAM2POS AM2POS;
            CSiennaAM2POSN AM2POSN;
            Exception exc = null;

            try
			{
				if (m_niConnected)
				{		
					// test eine Instanz von SetRuntimeFrm und zeige Dialog	
                    setRuntimeFrm = new SetRuntime();

                    // get selected SiennaDevice, SetRuntimeFrm, set value and show dialog
                    item = this.listView1.SelectedItems[0];
					device = (CSiennaDevice) item.Tag;

                    type = device.GetType();
                    deviceName = type.Name;

                    // check if device type is CSiennaAM2POS
                    if (deviceName.Equals("CSiennaAM2POS"))
                    {
                        AM2POS = (CSiennaAM2POS)device;
                        setRuntimeFrm.runTime = AM2POS.device_state2;

                        // show dialog SetRuntimeFrm
                        if (setRuntimeFrm.ShowDialog() == DialogResult.OK)
                        {
                            // The command is sent before the cached value changes. If SetRuntime
                            // throws, the catch runs and device_state2 keeps the old runtime.
                            m_DeviceView.m_devMgr.SetRuntime(device, setRuntimeFrm.runTime);
                            // set current runtime to new value
                            AM2POS.device_state2 = setRuntimeFrm.runTime;
                        }
                    }
                    else if (deviceName.Equals("CSiennaAM2POSN"))
                    {
                        AM2POSN = (CSiennaAM2POSN)device;
                        setRuntimeFrm.runTime = AM2POSN.device_state2;

                        // show dialog SetRuntimeFrm
                        if (setRuntimeFrm.ShowDialog() == DialogResult.OK)
                        {
                            m_DeviceView.m_devMgr.SetRuntime(device, setRuntimeFrm.runTime);
                            // set current runtime to new value
                            AM2POSN.device_state2 = setRuntimeFrm.runTime;
                        }
                    }
                    // A form shown with ShowDialog is not disposed when it closes, so it is
                    // disposed here. This line is skipped if an exception jumps to the catch.
                    setRuntimeFrm.Dispose();
				}
				else if (m_programMode == ProgramMode.DEMO)
				{
					MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					MessageBox.Show(ResourceHelper.GetString("status_ni_error"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}
			catch(Exception e2)
			{
				exc = e2;
				// Reports any failure, including an empty selection or a failing SetRuntime, as
				// error_sendCmd prefixed with the throwing method's name.
				MessageBox.Show(exc.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
        }


    }
}
