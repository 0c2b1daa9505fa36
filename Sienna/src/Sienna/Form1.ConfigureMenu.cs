/*
 * Menu handlers on the main form that configure the device or domain chosen in the list view or
 * tree view. Each handler takes the CSiennaDevice (or CSiennaNode) from the Tag of the TreeNode
 * stored in the selected list item's Tag, fills a dialog from the device's fields, and passes the
 * user's choice to m_DeviceView.m_devMgr. Most handlers first check m_niConnected and otherwise
 * show a demo-mode or interface-error message, depending on m_programMode. On success the status
 * label is set to black with the command-complete text. Any exception is caught and shown together
 * with the name of the method that threw it. Refresh hands the device to a background worker and,
 * for two meter types, waits up to five seconds before writing a power reading into the tooltip.
 */
using System;
using System.Collections;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using WelsaTro;
namespace Sienna
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Lets the user change the rotary-switch address of the selected device through the
        /// AddressChange dialog. The dialog starts with the device's current group and element
        /// addresses, and the result is sent to the device manager only when the dialog ends with
        /// OK.
        /// </summary>
        private void addrToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_niConnected)
                {
                    AddressChange addrWindow = new AddressChange();

                    // The device is reached through two Tag hops: the list item's Tag holds a
                    // TreeNode, and that node's Tag holds the device. If no item is selected,
                    // SelectedItems[0] throws, and the catch block below shows the error message.
                    CSiennaDevice device = (CSiennaDevice)((TreeNode)listView1.SelectedItems[0].Tag).Tag;
                    string obj_type = device.GetType().Name;

                    // instance_id is cut to 16 bits here. It is used below as the base that turns
                    // an absolute address from the dialog into the switch value that gets sent.
                    ushort addr = (UInt16)device.instance_id;
                    byte gAddr, eAddr;
                    int grpCount = device.grpCount;
                    // Only the number of sibling devices goes to the dialog. The list itself is
                    // not used again in this handler.
                    ArrayList removeArray = device.GetSiblingDevices();
                    addrWindow.siblings = removeArray.Count;
                    addrWindow.idx = addr;
                    addrWindow.grpCount = grpCount;
                    addrWindow.GAddr = device.group_addr;
                    addrWindow.EAddr = device.element_addr;
                    // The RFE flag depends on the exact runtime type name, so a subclass with
                    // another name is treated as a non-RFE device.
                    if (obj_type.Equals("CSiennaRFE"))
                    {
                        addrWindow.RFEDevice = true;
                    }
                    else
                    {
                        addrWindow.RFEDevice = false;
                    }

                    // Any result other than OK leaves both the device and the status label
                    // unchanged.
                    if (addrWindow.ShowDialog() == DialogResult.OK)
                    {
                        // The dialog returns absolute addresses. The branch below converts one of
                        // them into an offset from the device's instance address before it is
                        // sent.
                        gAddr = addrWindow.GAddr;
                        eAddr = addrWindow.EAddr;

                        // Which address is converted depends on grpCount. With grpCount 0 the
                        // element address is made relative, so eAddr 5 with addr 3 sends 5 - 3 + 1
                        // = 3 and sends gAddr unchanged. Otherwise the group address is made
                        // relative in the same way and eAddr is sent as it is.
                        if (grpCount == 0)
                        {
                            // individual address
                            m_DeviceView.m_devMgr.SetRotarySwitches(device,gAddr,(byte)(eAddr - addr + 1));
                        }
                        else
                        {
                            // multiple address
                            m_DeviceView.m_devMgr.SetRotarySwitches(device,(byte)(gAddr - addr + 1),eAddr);
                        }
                       
                        // The status line is reset to black because other paths may have left it
                        // in another colour.
                        Color newColor = Color.Black;
                        this.toolStripStatusLabelMessages.ForeColor = newColor;
                        toolStripStatusLabelMessages.Text = ResourceHelper.GetString("status_cmd_complete");
                    }
                }
                else
                {
                    if (m_programMode == ProgramMode.DEMO)
                        MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else
                        MessageBox.Show(ResourceHelper.GetString("status_ni_error"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception exc)
            {
                // TargetSite is the method where the exception was raised. That can be a
                // device-manager method rather than this handler, so the message points to the
                // deepest failing call.
                MessageBox.Show(String.Format("{0}::{1}",exc.TargetSite.Name,ResourceHelper.GetString("error_sendCmd")), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds the SwitchPosChange dialog for the selected device. For each device family it
        /// sets the labels, visibility, enabled state and initial check of up to four option
        /// buttons. Then it converts the chosen button into a switch value for the device manager.
        /// </summary>
        private void swPosToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_niConnected)
                {
                    SwitchPosChange swPosWindow = new SwitchPosChange();
                    int swPos;

                    CSiennaDevice device = (CSiennaDevice)((TreeNode)listView1.SelectedItems[0].Tag).Tag;
                    // Dispatch goes first on the direct base class name and then on the exact type
                    // name. A device whose direct base is none of the three names checked below
                    // gets the dialog with whatever defaults SwitchPosChange has.
                    Type dType = device.GetType();
                    string obj_type = dType.Name;
                    string obj_baseType = dType.BaseType.Name;

                    // swPos is decoded by the SiennaDeviceUtils helpers to decide which button
                    // starts checked. The SM1B branch replaces it with the device's cont_state.
                    swPos = device.sw_switch;
                    int swType = device.sw_type;
                    // channelNum stays 0 if the dialog returns OK with no button checked. Because
                    // 0 is not the 99 sentinel, 0 is then passed to SetSlidingSwitch.
                    byte channelNum = 0;

                    if (obj_baseType.Equals("CSiennaSensor"))
                    {
                        // The SM1X maps its buttons differently from the generic sensor branch:
                        // button 1 reflects UnMarkedSwitch, 2 RockerSwitch, 3 ReverseSwitch and 4
                        // MarkedSwitch. Which setting a button index stands for when it is sent
                        // back is decided by GetSWSwitchValue for this device.
                        if (obj_type.Equals("CSiennaSM1X"))  // 2 switch devices like SM1X supporting 4 channels
                        {
                            swPosWindow.LabelVisible = false;
                            swPosWindow.LabelBtn1 = ResourceHelper.GetString("c_sw_rvrs_on_label");
                            swPosWindow.LabelBtn2 = ResourceHelper.GetString("c_sw_rvrs_off_label");
                            swPosWindow.LabelBtn3 = ResourceHelper.GetString("c_sw_on_label");
                            swPosWindow.LabelBtn4 = ResourceHelper.GetString("c_sw_off_label"); ;
                            // The reverse option can be greyed out per sensor through
                            // reverse_swPos_allowed, while button 4 is still made visible.
                            swPosWindow.EnableBtn3 = ((CSiennaSensor)device).reverse_swPos_allowed;
                            swPosWindow.VisBtn4 = true;

                            swPosWindow.ChkdBtn1 = SiennaDeviceUtils.UnMarkedSwitch(swPos);
                            swPosWindow.ChkdBtn2 = SiennaDeviceUtils.RockerSwitch(swPos);
                            swPosWindow.ChkdBtn3 = SiennaDeviceUtils.ReverseSwitch(swPos);
                            swPosWindow.ChkdBtn4 = SiennaDeviceUtils.MarkedSwitch(swPos);
                         }
                        else if (obj_type.Equals("CSiennaSM3"))
                        {
                            // For the SM3, the decoding depends on both the software version and
                            // the switch position. The manual-mode button appears only when
                            // SM3ManualMode reports that the version supports it.
                            int swVer = device.sw_ver;
                            swPosWindow.LabelVisible = false;
                            swPosWindow.LabelBtn1 = ResourceHelper.GetString("c_sm3_no_block_label");
                            swPosWindow.LabelBtn2 = ResourceHelper.GetString("c_sm3_manual_label");
                            swPosWindow.LabelBtn3 = ResourceHelper.GetString("c_sm3_block_label");
                            swPosWindow.VisBtn2 = SiennaDeviceUtils.SM3ManualMode(swVer);
                            swPosWindow.VisBtn4 = false;

                            swPosWindow.ChkdBtn1 = SiennaDeviceUtils.StopSetting(swVer, swPos);
                            swPosWindow.ChkdBtn2 = SiennaDeviceUtils.SM3ManualSetting(swVer, swPos);
                            swPosWindow.ChkdBtn3 = SiennaDeviceUtils.BlockSetting(swVer, swPos);
                        }
                        else if (obj_type.Equals("CSiennaSMTMP")) // 1 switch device
                        {
                            // The one-switch temperature sensor uses only buttons 1 and 3, and it
                            // shows the explanatory label above them.
                            swPosWindow.LabelVisible = true;
                            swPosWindow.Label = ResourceHelper.GetString("txt_swpos_tempSensor");
                            swPosWindow.LabelBtn1 = ResourceHelper.GetString("c_sw_reverse_valve_label");
                            swPosWindow.LabelBtn3 = ResourceHelper.GetString("c_sw_marked_valve_label");

                            swPosWindow.VisBtn2 = false;
                            swPosWindow.VisBtn4 = false;

                            swPosWindow.ChkdBtn1 = SiennaDeviceUtils.ThermostatReverseSetting(swPos);
                            swPosWindow.ChkdBtn3 = SiennaDeviceUtils.ThermostatNormalSetting(swPos);
                          
                        }
                        else if (obj_type.Equals("CSiennaSMTMPN")) // 2 switch device
                        {
                            swPosWindow.LabelVisible = true;
                            swPosWindow.Label = ResourceHelper.GetString("txt_swpos_tempSensor");
                            swPosWindow.LabelBtn1 = ResourceHelper.GetString("c_sw_reverse_valve_label");
                            swPosWindow.LabelBtn2 = ResourceHelper.GetString("c_sw_pwm_label");
                            swPosWindow.LabelBtn3 = ResourceHelper.GetString("c_sw_marked_valve_label");

                            // The PWM option is shown only when supports_pwm is nonzero. All three
                            // buttons are still given their checked state from swPos, including a
                            // hidden button 2.
                            swPosWindow.VisBtn2 = (((CSiennaSMTMPN)device).supports_pwm==0?false:true);
                            swPosWindow.VisBtn4 = false;

                            swPosWindow.ChkdBtn1 = SiennaDeviceUtils.ThermostatReverseSetting(swPos);
                            swPosWindow.ChkdBtn2 = SiennaDeviceUtils.ThermostatPWMSetting(swPos);
                            swPosWindow.ChkdBtn3 = SiennaDeviceUtils.ThermostatNormalSetting(swPos);

                        }
                        else if (obj_type.Equals("CSiennaSM1LT"))
                        {
                            swPosWindow.LabelVisible = false;
                            swPosWindow.LabelBtn1 = ResourceHelper.GetString("c_sw_rocker_label");
                            // Button 2 gets a warning label instead of the marked-switch label
                            // whenever SwitchOffSignalActive reports true for this device.
                            if (SiennaDeviceUtils.SwitchOffSignalActive(device))
                                swPosWindow.LabelBtn2 = ResourceHelper.GetString("c_sw_rocker_warning_label");
                            else
                                swPosWindow.LabelBtn2 = ResourceHelper.GetString("c_sw_marked_switch_label");

                            swPosWindow.LabelBtn3 = ResourceHelper.GetString("c_sw_reverse_switch_label");
                            swPosWindow.LabelBtn4 = ResourceHelper.GetString("c_sw_unmarked_switch_label");
                            swPosWindow.EnableBtn3 = ((CSiennaSensor)device).reverse_swPos_allowed;
                            swPosWindow.VisBtn4 = true;

                            swPosWindow.ChkdBtn1 = SiennaDeviceUtils.RockerSwitch(swPos);
                            swPosWindow.ChkdBtn2 = SiennaDeviceUtils.MarkedSwitch(swPos);
                            swPosWindow.ChkdBtn3 = SiennaDeviceUtils.ReverseSwitch(swPos);
                            swPosWindow.ChkdBtn4 = SiennaDeviceUtils.UnMarkedSwitch(swPos);
                        }
                        else if (obj_type.Equals("CSiennaSM1B"))
                        {
                            // The SM1B dialog reflects the contact function state instead of the
                            // sliding switch. Button 3 is checked when that state decodes as
                            // either on/off or on.
                            swPos = ((CSiennaSM1B)device).cont_state;
                            swPosWindow.LabelVisible = false;
                            swPosWindow.LabelBtn1 = ResourceHelper.GetString("c_cont_inactive_label");
                            swPosWindow.LabelBtn3 = ResourceHelper.GetString("c_cont_on_off_label");
                            swPosWindow.VisBtn2 = false;
                            swPosWindow.VisBtn4 = false;

                            swPosWindow.ChkdBtn1 = SiennaDeviceUtils.ContFnctInactive(swPos);
                            swPosWindow.ChkdBtn3 = (SiennaDeviceUtils.ContFnctOnOff(swPos) || SiennaDeviceUtils.ContFnctOn(swPos)) ? true : false;
                        }
                        else   // 1 switch device
                        {
                            // Any other sensor type gets the generic four-option
                            // rocker/marked/reverse/unmarked layout.
                            swPosWindow.LabelVisible = false;
                            swPosWindow.LabelBtn1 = ResourceHelper.GetString("c_sw_rocker_label");
                            swPosWindow.LabelBtn2 = ResourceHelper.GetString("c_sw_marked_switch_label");
                            swPosWindow.LabelBtn3 = ResourceHelper.GetString("c_sw_reverse_switch_label");
                            swPosWindow.LabelBtn4 = ResourceHelper.GetString("c_sw_unmarked_switch_label");
                            swPosWindow.EnableBtn3 = ((CSiennaSensor)device).reverse_swPos_allowed;
                            swPosWindow.VisBtn4 = true;

                            swPosWindow.ChkdBtn1 = SiennaDeviceUtils.RockerSwitch(swPos);
                            swPosWindow.ChkdBtn2 = SiennaDeviceUtils.MarkedSwitch(swPos);
                            swPosWindow.ChkdBtn3 = SiennaDeviceUtils.ReverseSwitch(swPos);
                            swPosWindow.ChkdBtn4 = SiennaDeviceUtils.UnMarkedSwitch(swPos);
                        }
                    }
                    else if (obj_baseType.Equals("CSiennaActuator"))
                    {
                        // The three motor actuator types share one three-option layout: auto,
                        // comfort and manual. Actuator types not named in this chain get the
                        // dialog with its default settings.
                        if (obj_type.Equals("CSiennaAM2") || obj_type.Equals("CSiennaAM2POS") || obj_type.Equals("CSiennaAM2POSN"))
                        {
                            swPosWindow.LabelVisible = false;
                            swPosWindow.LabelBtn1 = ResourceHelper.GetString("c_sw_motor_auto_label");
                            swPosWindow.LabelBtn2 = ResourceHelper.GetString("c_sw_motor_comfort_label");
                            swPosWindow.LabelBtn3 = ResourceHelper.GetString("c_sw_motor_manual_label");
                            swPosWindow.VisBtn4 = false;

                            swPosWindow.ChkdBtn1 = SiennaDeviceUtils.AutoSetting(swPos);
                            swPosWindow.ChkdBtn2 = SiennaDeviceUtils.ComfortSetting(swPos);
                            swPosWindow.ChkdBtn3 = SiennaDeviceUtils.ManualSetting(swPos);
                        }
                        else if (obj_type.Equals("CSiennaAMD")) // Dimmer
                        {
                            swPosWindow.LabelVisible = false;
                            swPosWindow.LabelBtn1 = ResourceHelper.GetString("c_sw_dimmer_ohmic_label");
                            swPosWindow.LabelBtn3 = ResourceHelper.GetString("c_sw_dimmer_universal_label");
                            swPosWindow.VisBtn2 = false;
                            swPosWindow.VisBtn4 = false;

                            swPosWindow.ChkdBtn1 = SiennaDeviceUtils.DimmerOhmic(swPos);
                            swPosWindow.ChkdBtn3 = SiennaDeviceUtils.DimmerUniversal(swPos);
                        }
                        else if (obj_type.Equals("CSiennaAMDN")) // Dimmer new version
                        {
                            swPosWindow.LabelVisible = false;
                            swPosWindow.LabelBtn1 = ResourceHelper.GetString("c_sw_dimmer_ohmic_label");
                            swPosWindow.LabelBtn2 = ResourceHelper.GetString("c_sw_dimmer_led_label");
                            swPosWindow.LabelBtn3 = ResourceHelper.GetString("c_sw_dimmer_universal_label");
                            swPosWindow.VisBtn2 = true;
                            swPosWindow.VisBtn4 = false;

                            swPosWindow.ChkdBtn1 = SiennaDeviceUtils.DimmerOhmic(swPos);
                            swPosWindow.ChkdBtn2 = SiennaDeviceUtils.DimmerLED(swPos);
                            swPosWindow.ChkdBtn3 = SiennaDeviceUtils.DimmerUniversalNew(swPos);
                        }
                        else if (obj_type.Equals("CSiennaAM1A") || obj_type.Equals("CSiennaAMXA"))  // On/Off device
                        {
                            swPosWindow.LabelVisible = false;
                            swPosWindow.LabelBtn1 = ResourceHelper.GetString("c_sw_am1a_alternate_label");
                            swPosWindow.LabelBtn3 = ResourceHelper.GetString("c_sw_am1a_defined_on_label");
                            swPosWindow.VisBtn2 = false;
                            swPosWindow.VisBtn4 = false;

                            swPosWindow.ChkdBtn1 = SiennaDeviceUtils.AM1A_AlternateMode(swPos);
                            swPosWindow.ChkdBtn3 = SiennaDeviceUtils.AM1A_DefiniteMode(swPos);
                        }
                    }
                    else if(obj_baseType.Equals("CSiennaGateway"))
                    {
                        if (obj_type.Equals("CSiennaSMN"))
                        {
                            // Leaving dual-channel mode changes how the gateway's channels work,
                            // so the user must confirm first. Cancel returns before any dialog is
                            // shown and leaves the status line untouched.
                            if (!SiennaDeviceUtils.SingleModeSwType(swType))
                            {
                                if (MessageBox.Show(ResourceHelper.GetString("c_verify_mode_change"), ResourceHelper.GetCaption(), MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.OK)
                                {
                                    swPosWindow.LabelVisible = true;
                                    swPosWindow.Label = ResourceHelper.GetString("txt_swpos_SMN");
                                    swPosWindow.LabelBtn1 = ResourceHelper.GetString("c_sw_single_mode_label");
                                    swPosWindow.LabelBtn2 = ResourceHelper.GetString("c_sw_dual_mode_label");
                                    swPosWindow.LabelBtn3 = ResourceHelper.GetString("c_sw_single_marked_mode_label");
                                    swPosWindow.VisBtn4 = false;

                                    swPosWindow.ChkdBtn1 = SiennaDeviceUtils.SingleChannelModeSetting(swPos);
                                    swPosWindow.ChkdBtn2 = SiennaDeviceUtils.DualChannelModeSetting(swPos);
                                    swPosWindow.ChkdBtn3 = SiennaDeviceUtils.SingleChannelMarkedModeSetting(swPos);
                                }
                                else
                                    return;
                            }
                            else
                            {// 1 switch device       
                                // In single-switch mode the reverse option is always enabled,
                                // unlike the sensors, which take it from reverse_swPos_allowed.
                                swPosWindow.LabelVisible = false;
                                swPosWindow.LabelBtn1 = ResourceHelper.GetString("c_sw_rocker_label");
                                swPosWindow.LabelBtn2 = ResourceHelper.GetString("c_sw_marked_switch_label");
                                swPosWindow.LabelBtn3 = ResourceHelper.GetString("c_sw_reverse_switch_label");
                                swPosWindow.EnableBtn3 = true;
                                swPosWindow.VisBtn4 = false;

                                swPosWindow.ChkdBtn1 = SiennaDeviceUtils.RockerSwitch(swPos);
                                swPosWindow.ChkdBtn2 = SiennaDeviceUtils.MarkedSwitch(swPos);
                                swPosWindow.ChkdBtn3 = SiennaDeviceUtils.ReverseSwitch(swPos);
                            }
                        }
                    }

                    // Only the first checked button counts, in order 1 to 4. GetSWSwitchValue
                    // turns the button index into the device-specific value, and 99 means the
                    // combination is invalid.
                    if (swPosWindow.ShowDialog() == DialogResult.OK)
                    {
                        if (swPosWindow.ChkdBtn1)
                            channelNum = SiennaDeviceUtils.GetSWSwitchValue(device, 1);
                        else if (swPosWindow.ChkdBtn2)
                            channelNum = SiennaDeviceUtils.GetSWSwitchValue(device, 2);
                        else if (swPosWindow.ChkdBtn3)
                            channelNum = SiennaDeviceUtils.GetSWSwitchValue(device, 3);
                        else if (swPosWindow.ChkdBtn4)
                            channelNum = SiennaDeviceUtils.GetSWSwitchValue(device, 4);

                        // The sentinel 99 becomes an exception that the catch below reports.
                        // Because the exception is thrown here, TargetSite names this handler.
                        if (channelNum != 99)
                        {
                            m_DeviceView.m_devMgr.SetSlidingSwitch(device,channelNum);

                            Color newColor = Color.Black;
                            this.toolStripStatusLabelMessages.ForeColor = newColor;
                            toolStripStatusLabelMessages.Text = ResourceHelper.GetString("status_cmd_complete");
                        }
                        else
                            throw new System.Exception(ResourceHelper.GetString("error_invalid_sw_pos"));
                    }
                }
                else
                {
                    if (m_programMode == ProgramMode.DEMO)
                        MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else
                        MessageBox.Show(ResourceHelper.GetString("status_ni_error"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(String.Format("{0}::{1}",exc.TargetSite.Name,ResourceHelper.GetString("error_sendCmd")), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Creates a new domain with the selected device or extends an existing one by sending a
        /// hello message. Which of the two happens depends on whether the device already has a
        /// nonzero domain_id_low.
        /// </summary>
        private void wohnungAnlegenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_niConnected)
                {
                    CSiennaDevice device = (CSiennaDevice)((TreeNode)listView1.SelectedItems[0].Tag).Tag;

                    DialogResult confirm;
                    // The same domain_id_low test chooses the confirmation text here and, below,
                    // the flag passed to SendHelloMessage, so the two always agree.
                    if (device.domain_id_low == 0)
                        confirm = MessageBox.Show(ResourceHelper.GetString("c_verify_cfg_new"),
                            ResourceHelper.GetString("c_verify_cfg_new_caption"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    else
                        confirm = MessageBox.Show(ResourceHelper.GetString("c_verify_cfg_extend"),
                            ResourceHelper.GetString("c_verify_cfg_extend_caption"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (confirm == DialogResult.Yes)
                    {
                        // The wait cursor stays on while the hello message and the display update
                        // run on the UI thread.
                        this.Cursor = Cursors.WaitCursor;

                        if (device.domain_id_low == 0) // first time create new domain
                        {
                           m_DeviceView.m_devMgr.SendHelloMessage(device, true);
                        }
                        else
                        {
                            m_DeviceView.m_devMgr.SendHelloMessage(device, false);
                        }
                        Color newColor = Color.Black;
                        this.toolStripStatusLabelMessages.ForeColor = newColor;
                        toolStripStatusLabelMessages.Text = ResourceHelper.GetString("status_cmd_complete");


                        // The view is redrawn so that the new or changed domain membership shows
                        // at once.
                        UpdateDisplayMethod();

                        // to ensure cursors change back properly in case newly paired device is dimmee!
                        this.Cursor = Cursors.Arrow;
                    }
                }
                else
                {
                    if (m_programMode == ProgramMode.DEMO)
                        MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else
                        MessageBox.Show(ResourceHelper.GetString("status_ni_error"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(String.Format("{0}::{1}",exc.TargetSite.Name,ResourceHelper.GetString("error_sendCmd")), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Makes the chosen domain node the active domain. It does this either directly through the
        /// device manager or, in secure mode, by asking the user to trigger a hello while the node
        /// is kept in form state.
        /// </summary>
        private void aktivierentoolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode domainNode;
            bool result;
            Exception exc=null;
            ListViewItem item = null;

            // SourceControl is the control that opened the domain context menu. For the list view
            // the node comes from the selected item's Tag, and for any other source from the tree
            // view's selected node.
            string sourceType = DomaincontextMenuStrip.SourceControl.GetType().Name;

            /// to ensure domain change after hello message as async process only
            m_domainNode = null;

            try
            {
                if (sourceType.Equals("ListView"))
                {
                    item = listView1.SelectedItems[0];
                    domainNode = (TreeNode)item.Tag;
                }
                else
                {
                    domainNode = treeView1.SelectedNode;
                }


                // A node that is not a CSiennaNode, or an empty selection, makes the cast or the
                // indexer throw, and the catch reports it.
                CSiennaNode node = (CSiennaNode)domainNode.Tag;

                // Activate domain secure mode
                this.Cursor = Cursors.WaitCursor;
                // When m_domain_secure_off is set, activation is a direct call whose result
                // decides whether the display is updated. Otherwise result stays false and
                // activation is left to the hello flow.
                if (AppUtils.m_domain_secure_off)
                    result = m_DeviceView.m_devMgr.ActivateDomain(node);
                else
                {
                    result = false;
                    // m_domainActivate and m_domainNode are valid only while the modal message box
                    // is open. Both are cleared right after it closes, and the OK/Cancel choice
                    // itself is not read.
                    m_domainActivate = true; // prevent Domain change because of click or selection event! 
                    m_domainNode = domainNode;  // save node for update after hello process
                    MessageBox.Show(ResourceHelper.GetString("c_trigger_hello"), ResourceHelper.GetCaption(), MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                    m_domainActivate = false;
                    m_domainNode = null;
                }
                // The display is updated only after a successful direct activation.
                if (result)
                {
                    // to allow update of displayed devices 
                    HighlightActiveDomain();

                    // Only when the form owns other forms is the blueprint view given the new
                    // active domain text.
                    if (OwnedForms.Length > 0)
                        m_viewBlueprint.domainTxt = labelActiveDomain.Text;
                }

                this.Cursor = Cursors.Arrow;

            }
            catch (Exception exc1)
            {
                exc = exc1;
                MessageBox.Show(String.Format("{0}::{1}",exc.TargetSite.Name,ResourceHelper.GetString("error_sendCmd")), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }


        }




        /// <summary>
        /// Starts a background refresh of the selected device. For the AM1C and AM1CN meters it
        /// also waits for a reading and puts the rounded power into the tooltips of both the tree
        /// node and the list item.
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListViewItem item=null;
            TreeNode treeNode=null;

            try
            {
                
                // Demo mode returns early because there is no device to read.
                if (m_programMode == ProgramMode.DEMO)
                {
                    MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Refresh is refused while a data read or gateway refresh is in progress or any of
                // the device workers is busy. The check also matters because RunWorkerAsync throws
                // InvalidOperationException on a worker that is already busy.
                if ((!(CSiennaDeviceMgr.m_dataRead)) && (!CSiennaDeviceMgr.m_gateway_refresh_active)
                && (!(bckgWorkerUpdateDevices.IsBusy)) && (!(bckgWorkerFindDevices.IsBusy)) && (!(bckgWorkerAddDevices.IsBusy))
                && (!(bcgWorkerRefreshDevice.IsBusy)) && (!(bckgWorkerRefreshDimmer.IsBusy)))
                {
                    String type=null;

                   
                    item = listView1.SelectedItems[0];
                    treeNode=(TreeNode)item.Tag;
                    CSiennaDevice device = (CSiennaDevice)treeNode.Tag;
                    // RunWorkerAsync returns at once, and the refresh runs on the worker while
                    // this handler continues on the UI thread.
                    bcgWorkerRefreshDevice.RunWorkerAsync(device);

                    Type objType = device.GetType();
                    type=objType.Name;
                    if ((type.Equals("CSiennaAM1C"))||(type.Equals("CSiennaAM1CN")))
                    {
                        String powerStr=null;
                        int posFound;
                        decimal power;
                        string replace_text=null;
                        string text=null;

                        // The timer calls powerTimer.ProcessCommand at once and then every 200 ms,
                        // passing autoPowerEvent as its state. WaitOne returns when that event is
                        // set or after 5000 ms, whichever comes first, and the UI thread is
                        // blocked meanwhile.
                        AutoResetEvent autoPowerEvent = new AutoResetEvent(false);
                        CSiennaTimer powerTimer = new CSiennaTimer(10);
                        TimerCallback powerTimerCallback = new TimerCallback(powerTimer.ProcessCommand);
                        System.Threading.Timer powerTimerStateObj = new System.Threading.Timer(powerTimerCallback, autoPowerEvent, 0, 200);

                        autoPowerEvent.WaitOne(5000, false);
                        // The timer is disposed after the wait, so no callbacks continue once the
                        // reading has been taken.
                        powerTimerStateObj.Dispose();

                        if (type.Equals("CSiennaAM1C"))
                        {
                            CSiennaAM1C dev_am1c = (CSiennaAM1C)treeNode.Tag;
                            ushort power_curr = dev_am1c.current;
                            // The current value is converted by GetPowerValue and rounded to a
                            // whole number. Math.Round with no mode rounds halves to even, so 12.5
                            // gives 12 and 13.5 gives 14.
                            power = Math.Round(SiennaDeviceUtils.GetPowerValue(power_curr,false));
                                
                            powerStr = Convert.ToString(power);
                            text = treeNode.ToolTipText;
                            replace_text = ResourceHelper.GetString("c_power");
                            // If the power label is already in the tooltip, everything from its
                            // first occurrence onward is replaced. For example, "Lamp\r\nPower:
                            // 40W" becomes "Lamp\r\nPower: 55W", so repeated refreshes keep one
                            // power line. Otherwise the line is added on a new line.
                            posFound = text.IndexOf(replace_text);
                            if (posFound >= 0)
                            {
                                text = text.Substring(0, posFound);
                                text = text + (ResourceHelper.GetString("c_power")) + ": " + powerStr + "W";
                            }
                            else
                                text = text + "\r\n" + (ResourceHelper.GetString("c_power")) + ": " + powerStr + "W";

                            treeNode.ToolTipText = text;
                            // The tree node and the list item keep separate tooltips, so both are
                            // set to the same text.
                            item.ToolTipText = text;
                        }
                        else if (type.Equals("CSiennaAM1CN"))
                        {
                            // Same steps as the AM1C branch, read through the AM1CN type.
                            CSiennaAM1CN dev_am1cn = (CSiennaAM1CN)treeNode.Tag;
                            ushort power_curr = dev_am1cn.current;
                            power = Math.Round(SiennaDeviceUtils.GetPowerValue(power_curr,false));
                                
                            powerStr = Convert.ToString(power);
                            text = treeNode.ToolTipText;
                            replace_text = ResourceHelper.GetString("c_power");
                            posFound = text.IndexOf(replace_text);
                            if (posFound >= 0)
                            {
                                text = text.Substring(0, posFound);
                                text = text + (ResourceHelper.GetString("c_power")) + ": " + powerStr + "W";
                            }
                            else
                                text = text + "\r\n" + (ResourceHelper.GetString("c_power")) + ": " + powerStr + "W";

                            treeNode.ToolTipText = text;
                            item.ToolTipText = text;
                        }



                    }

                }
                else
                    MessageBox.Show(ResourceHelper.GetString("error_data_read_active"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception exc)
            {
                MessageBox.Show(String.Format("{0}::{1}",exc.TargetSite.Name,ResourceHelper.GetString("error_refresh")), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Puts a gateway into learn mode for one new channel, if the gateway still has room. The
        /// user picks the group and element address in AssignChannel.
        /// </summary>
        private void ActivateLearnMode(object sender, EventArgs e)
        {
            try
            {
                if (m_niConnected)
                {
                    AssignChannel channelUsage;
                    CSiennaDevice device = (CSiennaDevice)((TreeNode)listView1.SelectedItems[0].Tag).Tag;

                    String gatewayType = device.GetType().Name;
                    // The channels in use are the devices the gateway already owns. The limit
                    // comes from the gateway's type name, and when the gateway is full only an
                    // error is shown.
                    int channelCount = device.ownedDevices.Count;
                    int maxChannels = SiennaDeviceUtils.GetMaxGatewayChannels(gatewayType);

                    if (channelCount < maxChannels)  // channels available
                    {
                        channelUsage = new AssignChannel();
                        // The dialog always starts with group 2 and element 1, not with values
                        // read from the device. It also gets the group list and channel data from
                        // the device manager.
                        channelUsage.GAddr = 2;
                        channelUsage.EAddr = 1;
                        channelUsage.groups = m_DeviceView.m_devMgr.ChannelGroupList(device);
                        channelUsage.channels = m_DeviceView.m_devMgr.ChannelData(device);
                        channelUsage.gatewayType = gatewayType;


                        if (channelUsage.ShowDialog() == DialogResult.OK)
                        {
                            byte gAddr = channelUsage.GAddr;
                            byte eAddr = channelUsage.EAddr;
                            // AssignChannel sends the chosen addresses to the gateway, and the
                            // status line reports completion before the per-type follow-up below.
                            m_DeviceView.m_devMgr.AssignChannel(device, gAddr, eAddr);

                            Color newColor = Color.Black;
                            this.toolStripStatusLabelMessages.ForeColor = newColor;
                            toolStripStatusLabelMessages.Text = ResourceHelper.GetString("status_cmd_complete");

                            /// one channel usually used by one module only, therefore calling the function again
                            /// for next channel will disable learning mode without registering subordinate device
                            if (gatewayType.Equals("CSiennaRF"))
                            {
                                // For the RF, serial and SMN gateways the user is told to refresh,
                                // and learn mode is switched off again right away. For any other
                                // gateway type name, no deactivation call is made here.
                                MessageBox.Show(ResourceHelper.GetString("c_refresh_gateway"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                m_DeviceView.m_devMgr.DeactivateLearnMode(device);
                            }
                            else if (gatewayType.Equals("CSiennaSerial"))
                            {
                                MessageBox.Show(ResourceHelper.GetString("c_refresh_serial_gateway"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                m_DeviceView.m_devMgr.DeactivateLearnMode(device);
                            }
                            else if (gatewayType.Equals("CSiennaSMN"))  // Baseboard SM8 module
                            {
                                MessageBox.Show(ResourceHelper.GetString("c_refresh_SM8_baseModule"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                m_DeviceView.m_devMgr.DeactivateLearnMode(device);
                            }

                        }
                    }
                    else
                        MessageBox.Show(ResourceHelper.GetString("error_channel_num_exceed"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    if (m_programMode == ProgramMode.DEMO)
                        MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else
                        MessageBox.Show(ResourceHelper.GetString("status_ni_error"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception exc)
            {
                // Errors from the dialog data, channel assignment or deactivation all end up here
                // with the method name that raised them.
                MessageBox.Show(String.Format("{0}::{1}",exc.TargetSite.Name,ResourceHelper.GetString("error_sendCmd")), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

    }
}
