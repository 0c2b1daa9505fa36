/*
 * Sets up the form's right-click menus and pop-up value sliders for whatever node or device is
 * selected, and matches domain nodes in the project tree against a domain identity. The
 * Update…ContextMenu methods show or enable menu items from the device's *_allowed flags and the
 * global AppUtils test and comm switches, then attach one strip to a view. The Show… methods load
 * a slider from the device's current value, bound it, place it with its label near the given point
 * and make both visible. Domain identity is always the three-part match (domain_id_low,
 * nv_selector_hi, nv_selector_lo), and only the direct children of m_rootNode are scanned.
 * GetImageFileName looks for an image file next to the current project file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Collections;
using Microsoft.Win32;
using WelsaTro;
using System.IO;

namespace Sienna
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// lView picks the control that gets the domain menu: true for listView1, false for
        /// treeView1.
        /// </summary>
        private void UpdateDomainContextMenu(CSiennaNode siennaNode, bool lView)
        {
            // The activate item is disabled only when all three identity fields of the node are
            // zero; any nonzero part enables it.
            if (siennaNode.domain_id_low == 0 && siennaNode.nv_selector_hi == 0 && siennaNode.nv_selector_lo == 0)
            {
                aktivierentoolStripMenuItem.Enabled = false;
            }
            else
            {
                aktivierentoolStripMenuItem.Enabled = true;
            }

            // The activate item and its separator appear only while test tools are on, whatever
            // its enabled state above.
            aktivierentoolStripMenuItem.Visible = AppUtils.m_test_tools_on;
            toolStripSeparator11.Visible = AppUtils.m_test_tools_on;
           
            umbenennentoolStripMenuItem5.Visible = true;

            if (lView)
            {
                listView1.ContextMenuStrip = DomaincontextMenuStrip;
            }
            else
            {
                treeView1.ContextMenuStrip = DomaincontextMenuStrip;
            }
        }

        /// <summary>
        /// Builds the group menu. The comm-test item depends on whether the group lies in the
        /// active domain and is not the gateway group. The gateway group gets the general
        /// contextMenuStrip1 instead of GrpcontextMenuStrip.
        /// </summary>
        private void UpdateGroupContextMenu(CSiennaNode siennaNode, bool lView)
        {
            bool       testModeOn = AppUtils.m_test_tools_on;
            bool       commOn     = AppUtils.m_commTest;
            // The active domain is read from the static device manager, so this reflects whatever
            // domain was last set there.
            sienna_domain activeDomain = CSiennaDeviceMgr.m_activeDomain;

            // The node's domain_id_low/nv_selector_hi/nv_selector_lo are compared to the domain's
            // id_low/id_high/id_random in that pairing, the same mapping used in
            // HighlightActiveDomain.
            if (( siennaNode.domain_id_low == activeDomain.id_low)   &&
                ( siennaNode.nv_selector_hi == activeDomain.id_high) &&
                ( siennaNode.nv_selector_lo == activeDomain.id_random) && 
                ( siennaNode.group_addr != SiennaDeviceUtils.GetGatewayGAddr()))
            {
                // For a group in the active domain the item is always enabled and is shown only
                // when test mode or comm mode is on.
                if ( testModeOn == true ||
                     commOn == true)
                {
                    commTestToolStripMenuItem.Visible = true;
                    commTestToolStripMenuItem.Enabled = true;
                }
                else
                {
                    commTestToolStripMenuItem.Visible = false;
                    commTestToolStripMenuItem.Enabled = true;
                }
            }
            else
            {
                // For groups outside the active domain, or for the gateway group, the item follows
                // the comm flag for visibility but can never be clicked.
                commTestToolStripMenuItem.Visible = commOn;
                commTestToolStripMenuItem.Enabled = false;
            }

            umbenennentoolStripMenuItem6.Visible = true;
            umbenennenToolStripMenuItem1.Visible = true;

            // The separator is shown if either flag is set, matching the case in which the
            // comm-test item can be visible.
            toolStripSeparator9.Visible = commOn == true || testModeOn == true ? true : false;

            // The gateway group address is checked in both branches, so the gateway group never
            // receives GrpcontextMenuStrip in either view.
            if (lView)
            {
                if (siennaNode.group_addr == SiennaDeviceUtils.GetGatewayGAddr())
                {
                    listView1.ContextMenuStrip = contextMenuStrip1;
                }
                else
                {
                    listView1.ContextMenuStrip = GrpcontextMenuStrip;
                }
            }
            else
            {
                if (siennaNode.group_addr == SiennaDeviceUtils.GetGatewayGAddr())
                {
                    treeView1.ContextMenuStrip = contextMenuStrip1;
                }
                else
                {
                    treeView1.ContextMenuStrip = GrpcontextMenuStrip;
                }
                
            }
                     
        }

        /// <summary>
        /// Builds the device-group menu. A node whose element address equals the RF or the serial
        /// gateway element address gets contextMenuStrip1, and every other node gets
        /// DevgrpcontextMenuStrip.
        /// </summary>
        private void UpdateDevGroupContextMenu(CSiennaNode siennaNode, bool lView)
        {
            umbenennentoolStripMenuItem7.Visible = true;
            umbenennenToolStripMenuItem1.Visible = true;

            // lView again selects listView1 (true) or treeView1 (false), and the same two-address
            // test is applied in both branches.
            if (lView)
            {
                if (siennaNode.element_addr == SiennaDeviceUtils.GetRFGatewayEAddr()                 ||
                    siennaNode.element_addr == SiennaDeviceUtils.GetSerialGatewayEAddr())
                {
                    listView1.ContextMenuStrip = contextMenuStrip1;
                }
                else
                {
                    listView1.ContextMenuStrip = DevgrpcontextMenuStrip;
                }
            }
            else
            {
                if ( siennaNode.element_addr == SiennaDeviceUtils.GetRFGatewayEAddr()              ||
                    siennaNode.element_addr == SiennaDeviceUtils.GetSerialGatewayEAddr())
                {
                    treeView1.ContextMenuStrip = contextMenuStrip1;
                }
                else
                {
                    treeView1.ContextMenuStrip = DevgrpcontextMenuStrip;
                }
                
            }

        }
        /// <summary>
        /// Copies the actuator's capability flags onto ActorcontextMenuStrip item by item, then
        /// attaches that strip to listView1 only; the tree view is never given this menu.
        /// </summary>
        private void UpdateActuatorContextMenu(CSiennaActuator device)
        {

            // Turning control_allowed off disables the whole control submenu, while the
            // on/off/up/down/stop items below are only shown or hidden.
            steuernToolStripMenuItem.Enabled      = device.control_allowed;
            einToolStripMenuItem.Visible          = device.on_allowed;
            ausToolStripMenuItem.Visible          = device.off_allowed;

            aufToolStripMenuItem.Visible          = device.up_allowed;
            abToolStripMenuItem.Visible           = device.down_allowed;
            stopToolStripMenuItem.Visible         = device.stop_allowed;

            // Brighter and darker share one flag, so they always appear together.
            hellerToolStripMenuItem.Visible       = device.dimValueSet_allowed;
            dunklerToolStripMenuItem.Visible      = device.dimValueSet_allowed;

            timerValToolStripMenuItem1.Visible    = device.timerControl_allowed;
            resetToolStripMenuItem2.Visible       = device.reset_allowed;
            addrToolStripMenuItem2.Visible        = device.addrChange_allowed;
            swPosToolStripMenuItem2.Visible       = device.swPosChange_allowed;

            setRuntimeToolStripMenuItem.Visible   = device.set_runtime_allowed;
            pulseToolStripMenuItem.Visible        = device.pulse_allowed;
            setPositionToolStripMenuItem.Visible  = device.set_pos_allowed;
            setThresholdToolStripMenuItem.Visible = device.set_threshold_allowed;

            dimmerSettingsToolStripMenuItem.Visible         = device.dimmer_settings_allowed;
            // Config, refresh, delete and rename are always visible; only config and refresh take
            // their enabled state from flags, while the properties item shares refresh_allowed.
            cfgToolStripMenuItem2.Visible         = true;
            cfgToolStripMenuItem2.Enabled         = device.config_allowed;

            refreshToolStripMenuItem.Visible      = true;
            refreshToolStripMenuItem.Enabled      = device.refresh_allowed;
            eigenschaftenToolStripMenuItem2.Enabled = device.refresh_allowed;

            löschenToolStripMenuItem3.Visible     = true;

            umbenennenToolStripMenuItem4.Visible  = true;

            toolStripSeparator7.Visible           = true;
            toolStripSeparator8.Visible           = true;

            // The domain-creation item's caption comes from the device, so the same item can show
            // different texts for different devices.
            wohnungAnlegenToolStripMenuItem1.Visible = device.domain_generate_allowed;
            wohnungAnlegenToolStripMenuItem1.Text    = device.domain_generate_text;

            // Send-command needs both the global test-tools switch and the device's
            // sendCmd_allowed; with test tools off it is hidden and disabled whatever the device
            // allows.
            if (AppUtils.m_test_tools_on == false)
            {
                sendCmdToolStripMenuItem1.Visible = false;
                sendCmdToolStripMenuItem1.Enabled = false;
            }
            else
            {
                sendCmdToolStripMenuItem1.Visible = device.sendCmd_allowed;
                sendCmdToolStripMenuItem1.Enabled = device.sendCmd_allowed;
            }

            listView1.ContextMenuStrip = ActorcontextMenuStrip;
        }

        /// <summary>
        /// Does the same as the actuator version for sensors, using SensorcontextMenuStrip, and
        /// likewise attaches it only to listView1.
        /// </summary>
        private void UpdateSensorContextMenu(CSiennaSensor device)
        {
            timerValToolStripMenuItem.Visible = device.timerControl_allowed;
            resetToolStripMenuItem1.Visible   = device.reset_allowed;

            addrToolStripMenuItem1.Visible    = device.addrChange_allowed;
            swPosToolStripMenuItem1.Visible   = device.swPosChange_allowed;

            // Setting the temperature and setting its offset share tempSet_allowed, so they always
            // appear together.
            tempValToolStripMenuItem.Visible  = device.tempSet_allowed;

            OffsetToolStripMenuItem.Visible       = device.tempSet_allowed;
            CalibrateToolStripMenuItem.Visible    = device.calibrate_allowed;

            cfgToolStripMenuItem1.Visible     = true;
            cfgToolStripMenuItem1.Enabled     = device.config_allowed;

            wohnungAnlegenToolStripMenuItem.Visible = device.domain_generate_allowed;
            wohnungAnlegenToolStripMenuItem.Text    = device.domain_generate_text;

            refreshToolStripMenuItem1.Visible = true;
            refreshToolStripMenuItem1.Enabled = device.refresh_allowed;
            eigenschaftenToolStripMenuItem1.Enabled = device.refresh_allowed;

            löschenToolStripMenuItem2.Visible = true;
            // Unlike the actuator menu, the sensor's delete item is enabled from delete_allowed.
            löschenToolStripMenuItem2.Enabled = device.delete_allowed;

            umbenennenToolStripMenuItem3.Visible = true;

            toolStripSeparator4.Visible      = true;
            toolStripSeparator5.Visible      = true;

            // Both PT1000 items follow the PT1000Module flag together.
            resetChanneltoolStripMenuItem1.Visible = device.reset_channel_allowed;
            pT1000ToolStripMenuItem.Visible        = device.PT1000Module;
            pt1000ParameterToolStripMenuItem.Visible = device.PT1000Module;

            // Same two-level gate as for actuators: test tools on and sendCmd_allowed.
            if ( AppUtils.m_test_tools_on == false)
            {
                sendCmdToolStripMenuItem.Visible = false;
                sendCmdToolStripMenuItem.Enabled = false;
            }
            else
            {
                sendCmdToolStripMenuItem.Visible = device.sendCmd_allowed;
                sendCmdToolStripMenuItem.Enabled = device.sendCmd_allowed;
            }

            listView1.ContextMenuStrip = SensorcontextMenuStrip;
        }

        /// <summary>
        /// Fills GatewayContextMenuStrip from the gateway's flags and attaches it to listView1
        /// only. Device type decides only whether the deactivate-learn-mode item may appear.
        /// </summary>
        private void UpdateGatewayContextMenu(CSiennaGateway device)
        {
            // The cast to CSiennaDevice lets the shared type lookup be compared with the SMN and
            // RF type codes below.
            int deviceType = SiennaDeviceUtils.GetDeviceType((CSiennaDevice)device);

            cfgToolStripMenuItem3.Enabled = device.config_allowed;

            resetToolStripMenuItem.Visible = device.reset_allowed;
            resetChannelToolStripMenuItem.Visible = device.reset_channel_allowed;

            activateLearnModeToolStripMenuItem.Visible = device.learn_mode_allowed;

            // Deactivate-learn-mode mirrors learn_mode_allowed only for SMN or RF gateways; for
            // any other type it stays hidden even if learning is allowed.
            if ((deviceType == SiennaDeviceUtils.GetSMNDevType()) ||
                ( deviceType == SiennaDeviceUtils.GetRFDevType()) )
            {
                deactivateLearnModeToolStripMenuItem.Visible = device.learn_mode_allowed;
            }
            else
            {
                deactivateLearnModeToolStripMenuItem.Visible = false;
            }

            refreshToolStripMenuItem2.Enabled     = device.refresh_allowed;
            propertiesToolStripMenuItem.Enabled   = device.refresh_allowed;

            generateDomainToolStripMenuItem.Visible = device.domain_generate_allowed;
            generateDomainToolStripMenuItem.Text    = device.domain_generate_text;

            swPosToolStripMenuItem3.Visible          = device.swPosChange_allowed;

            rFChannelsToolStripMenuItem.Visible      = device.rf_channels_allowed;
            pLChannelsToolStripMenuItem.Visible      = device.pl_channels_allowed;

            // The RF learn-mode item is tied to rf_channels_allowed, not to learn_mode_allowed.
            rFLearnModeToolStripMenuItem.Visible     = device.rf_channels_allowed;

            listView1.ContextMenuStrip  = GatewayContextMenuStrip;
        }

        /// <summary>
        /// Derives the background image path from the project path by cutting at the last '.' and
        /// trying six image extensions. It returns the first that exists, or an empty string.
        /// </summary>
        private string   GetImageFileName()
        {
          string fName;
          string jpgName;
          string tifName;
          string tiffName;
          string bmpName;
          string pngName;
          string gifName;


          // A project path with no '.' anywhere gives -1 and an empty result. A dot in a folder
          // name counts too when the file itself has no extension.
          int lastIndex = m_currentProject.LastIndexOf(".");

          if (lastIndex >= 0)
          {
              fName = m_currentProject.Substring(0,lastIndex);

              jpgName = fName + ".jpg";
              gifName = fName + ".gif";
              pngName = fName + ".png";
              bmpName = fName + ".bmp";
              tiffName = fName + ".tiff";
              tifName  = fName + ".tif";

              // The checks run in a fixed order (jpg, gif, png, bmp, tiff, tif), so if "plan.jpg"
              // and "plan.png" both exist next to "plan.xml", the jpg is returned.
              if (System.IO.File.Exists(jpgName))
              {
                    return jpgName;
                }
                else if (System.IO.File.Exists(gifName))
                {
                    return gifName;
                }
                else if (System.IO.File.Exists(pngName))
                {
                    return pngName;
                }
                else if (System.IO.File.Exists(bmpName))
                {
                    return bmpName;
                }
                else if (System.IO.File.Exists(tiffName))
                {
                    return tiffName;
                }
                else if (System.IO.File.Exists(tifName))
                {
                    return tifName;
                }
                else
                {
                    // An empty string means no image was found, so callers must test for it rather
                    // than for null.
                    return "";
                }

            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Picks the brightness source by the device's exact runtime class name, so a type whose
        /// name is not listed matches no branch and the slider keeps its earlier Value.
        /// </summary>
        private void ShowDimValueSlider(int xPos,int yPos, CSiennaActuator device)
        {
            // GetType().Name is the bare class name with no namespace, and Equals compares it
            // exactly, so derived types are not matched.
            string deviceClassName = device.GetType().Name;

            // the whole range of the designer, an AMDRU narrows it to its dim limits below
            dimValueSlider.SetRange(0, 100);

            if (deviceClassName.Equals("CSiennaAMDR"))
            {
                CSiennaAMDR amdr = (CSiennaAMDR)device;           
                dimValueSlider.Value = amdr.brightness;
            }
            else if (deviceClassName.Equals("CSiennaAMDU"))
            {
                CSiennaAMDU amdu = (CSiennaAMDU)device;
                dimValueSlider.Value = amdu.brightness;
            }
            else if (deviceClassName.Equals("CSiennaAMD"))
            {
                CSiennaAMD amd = (CSiennaAMD)device;
                dimValueSlider.Value = amd.brightness;
            }
            else if (deviceClassName.Equals("CSiennaAMDN"))
            {
                CSiennaAMDN amdn = (CSiennaAMDN)device;
                dimValueSlider.Value = amdn.brightness;
            }
            else if (deviceClassName.Equals("CSiennaAMD10V"))
            {
                CSiennaAMD10V amd10v = (CSiennaAMD10V)device;
                dimValueSlider.Value = amd10v.brightness;
            }
            else if (deviceClassName.Equals("CSiennaAMD10VN"))
            {
                CSiennaAMD10VN amd10vn = (CSiennaAMD10VN)device;
                dimValueSlider.Value = amd10vn.brightness;
            }
            else if (deviceClassName.Equals("CSiennaAMDRU"))
            {
                // Value is assigned before Maximum and Minimum are narrowed to the AMDRU's own dim
                // limits, so the range differs from 0–100 only for this type.
                CSiennaAMDRU amdru     = (CSiennaAMDRU)device;
                dimValueSlider.Value   = amdru.brightness;
                dimValueSlider.Maximum = amdru.maxDimLimit;
                dimValueSlider.Minimum = amdru.minDimLimit;
            }

            // The label is built from the slider's Value after assignment, so it shows the value
            // the slider actually holds.
            labelDimValue.Text = Convert.ToString(dimValueSlider.Value) + "%";

            // The slider is placed 10 px right of and below the given point, keeping its current
            // size.
            dimValueSlider.SetBounds(xPos + 10, yPos + 10, dimValueSlider.Width, dimValueSlider.Height);
            int labelXpos = xPos - labelDimValue.Width;
            // The label's right edge is lined up with the slider's right edge and its bottom with
            // the slider's top. With xPos 100, yPos 50, a 200x45 slider and a 40x13 label: slider
            // at (110,60), label at x 100-40+200+10 = 270 (right edge 310), y 50-13+10 = 47
            // (bottom 60).
            labelDimValue.SetBounds(labelXpos + dimValueSlider.Width + 10 , yPos - labelDimValue.Height + 10 , labelDimValue.Width , labelDimValue.Height );

            dimValueSlider.Enabled = true;
            dimValueSlider.Visible = true;
            labelDimValue.Visible = true;
        }

        /// <summary>
        /// Loads the temperature slider from the sensor, clamped to 5–30. Only the two named class
        /// types set a value; any other keeps the previous one.
        /// </summary>
        private void ShowTempValueSlider(int xPos, int yPos, CSiennaSensor device)
        {
            string deviceClassName = device.GetType().Name;

            if (deviceClassName.Equals("CSiennaSMTMP"))
            {
                CSiennaSMTMP smtmp = (CSiennaSMTMP)device;

                // Clamping: a reading of 3 becomes 5 and 32 becomes 30. The int cast drops any
                // fraction, so 21.7 would show as 21.
                if (smtmp.device_state2 < 5)
                    tempValueSlider.Value = 5;
                else if (smtmp.device_state2 > 30)
                    tempValueSlider.Value = 30;
                else
                    tempValueSlider.Value = (int)smtmp.device_state2;
            }
            else if (deviceClassName.Equals("CSiennaSMTMPN"))
            {
                // The newer sensor type takes its value from setPoint instead of device_state2,
                // with the same 5–30 clamp.
                CSiennaSMTMPN smtmpn = (CSiennaSMTMPN)device;

                if (smtmpn.setPoint < 5)
                    tempValueSlider.Value = 5;
                else if (smtmpn.setPoint > 30)
                    tempValueSlider.Value = 30;
                else
                    tempValueSlider.Value = smtmpn.setPoint;
            }

            // The unit suffix comes from the resource table, so it follows the current UI
            // language.
            labelTempValue.Text = Convert.ToString(tempValueSlider.Value) + ResourceHelper.GetString("c_centigrade");

            // Placement uses the same offsets and label alignment as the dim slider.
            tempValueSlider.SetBounds(xPos + 10, yPos + 10, tempValueSlider.Width, tempValueSlider.Height);
            int labelXpos = xPos - labelTempValue.Width;
            labelTempValue.SetBounds(labelXpos + tempValueSlider.Width + 10, yPos - labelTempValue.Height + 10, labelTempValue.Width, labelTempValue.Height);

            tempValueSlider.Enabled = true;
            tempValueSlider.Visible = true;
            labelTempValue.Visible = true;
        }

 

        /// <summary>
        /// Loads the position track bar from a two-position actuator. Values above 100 are capped
        /// at 100; there is no lower clamp here.
        /// </summary>
        private void ShowPositionTrackbar(int xPos, int yPos, CSiennaActuator device)
        {
            string deviceClassName = device.GetType().Name;

            // Only the two named classes are handled by exact name; any other type keeps the
            // previous track bar value.
            if (deviceClassName.Equals("CSiennaAM2POS"))
            {
                CSiennaAM2POS am2pos = (CSiennaAM2POS)device;
                if (am2pos.position <= 100)
                {
                    positiontrackBar.Value = am2pos.position;
                }
                else
                {
                    positiontrackBar.Value = 100;
                }

            }
            else if (deviceClassName.Equals("CSiennaAM2POSN"))
            {
                CSiennaAM2POSN am2posn = (CSiennaAM2POSN)device;
                if ( am2posn.position <= 100)
                {
                    positiontrackBar.Value = am2posn.position;
                }
                else
                {
                    positiontrackBar.Value = 100;
                }
            }

            labelPosition.Text = Convert.ToString(positiontrackBar.Value) + "%";

            // Same alignment as the other sliders but offset 120 px right and 60 px down: the
            // label's right edge meets the bar's right edge at xPos+120+width, and its bottom
            // meets the bar's top at yPos+60.
            positiontrackBar.SetBounds(xPos + 120, yPos + 60, positiontrackBar.Width, positiontrackBar.Height);
            int labelXpos = xPos - labelPosition.Width;
            labelPosition.SetBounds(labelXpos + positiontrackBar.Width + 120, yPos - labelPosition.Height + 60, labelPosition.Width, labelPosition.Height);

            positiontrackBar.Enabled = true;
            positiontrackBar.Visible = true;
            labelPosition.Visible = true;
        }


        /// <summary>
        /// Updates the active-domain label and the insert button, then recolours each top-level
        /// tree node and refreshes its icon. Only direct children of m_rootNode are treated as
        /// domains.
        /// </summary>
        private void HighlightActiveDomain()
        {
            IEnumerator domainNodesEnumerator = m_rootNode.Nodes.GetEnumerator();
            TreeNode domainNode;
            CSiennaNode domainTreeNode;

            // Only id_low is tested here to decide that no domain is active, unlike the
            // three-field match used elsewhere.
            if (CSiennaDeviceMgr.m_activeDomain.id_low == 0)
            {
                labelActiveDomain.Text = ResourceHelper.GetString("c_no_active_domain");
                buttonInsertModule.Enabled = true;
                buttonInsertModule.ForeColor = System.Drawing.SystemColors.ControlText;

            }
            else
            {
                // In DEMO mode with an active domain, the label and button are left as they were.
                if (m_programMode != ProgramMode.DEMO)
                {
                    labelActiveDomain.Text = ResourceHelper.GetString("c_active_domain") + m_DeviceView.GetDomainName(CSiennaDeviceMgr.m_activeDomain);
                    buttonInsertModule.Enabled = true;
                    buttonInsertModule.ForeColor = System.Drawing.SystemColors.ControlText;
                }
            }

            // Every domain node is visited, and each Tag is cast to CSiennaNode, so every direct
            // child must carry one.
            while (domainNodesEnumerator.MoveNext() == true)
            {
              
                domainNode = (TreeNode)domainNodesEnumerator.Current;
                domainTreeNode = (CSiennaNode)domainNode.Tag;

                // The matching domain gets WhiteSmoke and all others plain White, so at most the
                // three-field match is set apart.
                if ((domainTreeNode.domain_id_low == CSiennaDeviceMgr.m_activeDomain.id_low)          &&
                     (domainTreeNode.nv_selector_hi == CSiennaDeviceMgr.m_activeDomain.id_high)        &&
                     (domainTreeNode.nv_selector_lo == CSiennaDeviceMgr.m_activeDomain.id_random))
                    domainNode.BackColor = Color.WhiteSmoke;
                else
                    domainNode.BackColor = Color.White;
                
                // Declared without new, so this is a struct, and the three assignments must cover
                // all its fields before it is passed on.
                sienna_domain domain;

                domain.id_low    = domainTreeNode.domain_id_low;
                domain.id_high   = domainTreeNode.nv_selector_hi;
                domain.id_random = domainTreeNode.nv_selector_lo;

                // The selected image is set equal to the normal one, so the icon does not change
                // when the node is selected.
                domainNode.ImageIndex = m_DeviceView.GetDomainImageIndex(domain);
                domainNode.SelectedImageIndex = domainNode.ImageIndex;

            }
        }

        /// <summary>
        /// Looks up the top-level domain node whose three identity fields match the given domain.
        /// The result is null if none matches.
        /// </summary>
        private CSiennaNode GetMsgDomainNode(sienna_domain domainId)
        {            
            IEnumerator domainNodesEnumerator = m_rootNode.Nodes.GetEnumerator();
            CSiennaNode domainNode = null;
            CSiennaNode foundDomainNode;

            // An all-zero identity returns null at once, without scanning.
            if (domainId.id_high == 0 && domainId.id_low == 0 && domainId.id_random == 0)
                return null;


            // The loop does not stop at the first hit, so if several nodes match, the last one in
            // tree order is returned.
            while (domainNodesEnumerator.MoveNext() == true)
            {
                foundDomainNode = (CSiennaNode)((TreeNode)domainNodesEnumerator.Current).Tag;
                if ((foundDomainNode.domain_id_low == domainId.id_low) &&
                (foundDomainNode.nv_selector_hi == domainId.id_high) &&
                (foundDomainNode.nv_selector_lo == domainId.id_random))
                    domainNode = foundDomainNode;
            }
            // Null here means no top-level node carries this identity.
            return domainNode;
        }

        /// <summary>
        /// Same lookup keyed by a message's address fields, paired as address_lo to domain_id_low,
        /// address_hi to nv_selector_hi and random to nv_selector_lo.
        /// </summary>
        private CSiennaNode GetMsgDomainNode(exp_msg_struct expData)
        {
            IEnumerator domainNodesEnumerator = m_rootNode.Nodes.GetEnumerator();
            CSiennaNode domainNode = null;
            CSiennaNode foundDomainNode;

            // As in the other overload, an all-zero address returns null before any node is
            // examined.
            if (expData.address_hi == 0 && expData.address_lo == 0 && expData.random == 0)
                return null;


            while (domainNodesEnumerator.MoveNext() == true)
            {
                foundDomainNode = (CSiennaNode)((TreeNode)domainNodesEnumerator.Current).Tag;
                // Again the last matching node wins, since the loop runs over all children without
                // breaking.
                if ((foundDomainNode.domain_id_low == expData.address_lo) &&
                (foundDomainNode.nv_selector_hi == expData.address_hi) &&
                (foundDomainNode.nv_selector_lo == expData.random))
                    domainNode = foundDomainNode;
            }
            return domainNode;
        }
    }
}
