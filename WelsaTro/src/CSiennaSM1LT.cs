/*
 * Models one switch channel of a device as a sensor that mirrors its owner's state and decides
 * what it shows and what it sends. The constructor stores the owner and instance number. Init then
 * copies the owner's addressing, version and status fields and runs the Set* helpers, which turn
 * those fields into the switch mode, display name, label, timer value and allowed-action flags.
 * Update repeats the copy and the helpers but keeps the label and the rocker toggle state.
 * GetCommand maps a press or release to a command byte from the switch mode, element address and
 * firmware version.
 */
using System;
using System.Collections;
using WelsaTro;

namespace WelsaTro
{
	/// <summary>
	/// Summary description for CSiennaSM1LT.
	/// </summary>
	public class CSiennaSM1LT : CSiennaSensor
	{
        /// <summary>
        /// Exposes the timer taken from the device state. A value set here holds only until the
        /// next Init or Update, because SetTimerValue recomputes it.
        /// </summary>
        public byte timer_setting
        {
            get { return m_timer_value; }
            set { m_timer_value = value; }
        }
        private CSiennaDevice m_owner;
        private byte m_timer_value;
        /// <summary>
        /// Last command sent from position A in the rocker modes. Init starts it at Push_On_A and
        /// Update leaves it alone, so the toggle carries across refreshes.
        /// </summary>
        private byte m_lastCommand;

        public CSiennaDevice owner
        {
            get { return m_owner; }
        }

		// Constructor
		public CSiennaSM1LT(CSiennaDevice owner, int instance_id)
		{
            // m_owner must be set before Init, which reads every owner field through it.
            m_instance_id = instance_id;
            m_owner = owner;
            Init();
		}

        /// <summary>
        /// Refreshes the copy from the owner. Unlike Init, it skips m_group_count, m_has_sibling,
        /// m_lastCommand and SetDeviceLabel, so those keep the values they had after construction.
        /// </summary>
        public override void Update(bool updateState)
        {
            m_nid = m_owner.m_nid;
            m_domain_id_low = m_owner.m_domain_id_low;
            CSiennaDevice dev = m_owner;
            m_nv_selector_hi = dev.m_nv_selector_hi;
            m_nv_selector_lo = dev.m_nv_selector_lo;
            m_group_addr = dev.m_group_addr;
            // The element address is the owner's address shifted by the 1-based instance. Instance
            // 1 on an owner at 0x00 gives 0x00 (position A), and instance 2 gives 0x01. The byte
            // cast wraps, so instance 0 on an owner at 0x00 gives 0xFF.
            m_element_addr = (byte)(m_instance_id + dev.m_element_addr - 1);
            m_hw_ver = dev.m_hw_ver;
            m_sw_ver = dev.m_sw_ver;
            m_sw_type = dev.m_sw_type;
            m_base_type = dev.m_base_type;
            m_online = dev.m_online;
            m_configured = dev.m_configured;
            m_domainIsActive = dev.m_domainIsActive;
            m_parent = dev.m_parent;
            m_channel_index = dev.m_channel_index;
            m_device_state = dev.m_device_state;

            // SetSwitch runs first because SetDeviceName reads the m_sw_switch it produces; the
            // other helpers read only fields copied above.
            SetSwitch();
            SetImageId();
            SetDeviceName();
            SetTimerValue();
            SetConfigure();
            SetAddressChange();
            SetSwitchControl();
            SetDomainGenerate();
        }

        /// <summary>
        /// Maps a press (mouseDown true) or a release to a command byte for the current switch
        /// mode. A mode not listed, and any case no branch sets, returns 0x00.
        /// </summary>
        public override byte GetCommand(bool mouseDown, int sensorButton)
        {
            byte cmd = 0x00;
            switch (m_sw_switch)
            {
                // Fixed switch: a press sends 0x03 and a release sends nothing.
                case SM1LT_SW_SWITCHING_CONFIGS.SM1LT_CONST_SWITCH:
                    if (mouseDown == true)
                    {
                        cmd = 0x03;
                    }
                    break;
                case SM1LT_SW_SWITCHING_CONFIGS.SM1LT_UNMARKED_ROCKER:
                    if (mouseDown == true)
                    {
                        //If position A
                        if (m_element_addr == 0x00)
                        {
                            //Controller Behavior
                            //Press A, record that state and send Push On
                            //Press B, record that state and send Push Off
                            switch (m_lastCommand)
                            {
                                case SiennaRocker.Push_On_A:
                                    cmd = SiennaRocker.Push_Off_B;
                                    break;
                                case SiennaRocker.Push_Off_B:
                                    cmd = SiennaRocker.Push_On_A;
                                    break;
                            }
                            // Position A alternates. Starting from the Push_On_A set by Init, the
                            // first press sends Push_Off_B, the next sends Push_On_A, and so on. A
                            // stored value other than these two leaves cmd at 0x00, and that 0x00
                            // is then stored.
                            m_lastCommand = cmd;
                        }
                        else //Position B
                        {
                            // Position B (any nonzero element address) sends 0x04 on press and
                            // 0x08 on release, with no toggle state.
                            cmd = 0x04;
                        }
                    }
                    else
                    {
                        if (m_element_addr != 0x00) //Position B
                        {
                            cmd = 0x08;
                        }
                    }
                    break;
                // Reverse switch: a press on button 1 sends Push_On_A and a press on button 0
                // sends Push_Off_B. Other buttons and all releases send 0x00.
                case SM1LT_SW_SWITCHING_CONFIGS.SM1LT_CONST_REVERSE_SWITCH:
                    if (mouseDown == true)
                    {
                        if (sensorButton == 1)
                        {
                            cmd = SiennaRocker.Push_On_A;
                        }
                        else if (sensorButton == 0)
                        {
                            cmd = SiennaRocker.Push_Off_B;
                        }
                    }
                    break;
                case SM1LT_SW_SWITCHING_CONFIGS.SM1LT_MARKED_ROCKER:
                    // With firmware 9 or above and m_sw_type other than 0x02, the marked rocker
                    // behaves exactly like the unmarked rocker above. SetDeviceName tests the same
                    // condition to pick the warning label.
                    int fw_switch_ver = SiennaDeviceUtils.GetSwVer(m_sw_ver);
                    if (fw_switch_ver >= 9 && m_sw_type != 0x02)
                    {
                        if (mouseDown == true)
                        {
                            //If position A
                            if (m_element_addr == 0x00)
                            {
                                //Controller Behavior
                                //Press A, record that state and send Push On
                                //Press B, record that state and send Push Off
                                switch (m_lastCommand)
                                {
                                    case SiennaRocker.Push_On_A:
                                        cmd = SiennaRocker.Push_Off_B;
                                        break;
                                    case SiennaRocker.Push_Off_B:
                                        cmd = SiennaRocker.Push_On_A;
                                        break;
                                }
                                m_lastCommand = cmd;
                            }
                            else //Position B
                            {
                                cmd = 0x04;
                            }
                        }
                        else
                        {
                            if (m_element_addr != 0x00) //Position B
                            {
                                cmd = 0x08;
                            }
                        }
                    }
                    else
                    {
                        // Otherwise only presses count, and the buttons are swapped compared with
                        // the reverse switch: button 1 sends Push_Off_B and button 0 sends
                        // Push_On_A.
                        if (mouseDown == true)
                        {
                            if (sensorButton == 1)
                            {
                                cmd = SiennaRocker.Push_Off_B;
                            }
                            else
                            {
                                switch (sensorButton)
                                {
                                    case 0:
                                        cmd = SiennaRocker.Push_On_A;
                                        break;
                                }
                            }
                        }
                    }
                    break;
            }
            return cmd;
        }


        /// <summary>
        /// Returns a new list, so callers can change it without touching the owner's collection. If
        /// the owner's exact runtime type name is CSiennaSAM1LT, the list holds all of that owner's
        /// owned devices. Any other owner, including a type derived from CSiennaSAM1LT, yields a
        /// one-element list holding this sensor.
        /// </summary>
        public override ArrayList GetSiblingDevices()
        {
            ArrayList sibs = new ArrayList();
            if (m_owner.GetType().Name.Equals("CSiennaSAM1LT"))
            {
                CSiennaSAM1LT sam = (CSiennaSAM1LT)m_owner;
                sibs.AddRange(sam.m_owned_devices);
            }
            else
            {
                sibs.Add(this);
            }
            return sibs;
        }

        /// <summary>
        /// Offline gives only the offline string. Online adds " / " and the configured or
        /// unconfigured string, so an online, unconfigured device gives "&lt;online&gt; /
        /// &lt;uncfg&gt;".
        /// </summary>
        public override string GetDeviceStatus()
        {
            string status;
            if (m_online == false)
            {
                status = ResourceHelper.GetString("c_device_offline");
            }
            else
            {
                status = ResourceHelper.GetString("c_device_online");
                if (m_configured == false)
                {
                    status = status + " / " + ResourceHelper.GetString("c_dev_uncfg");
                }
                else
                {
                    status = status + " / " + ResourceHelper.GetString("c_dev_cfg");
                }
            }
            return status;
        }

        public override string GetHwType()
        {
            // For a CSiennaSAM1LT owner, the name comes from that owner's own owner, two levels
            // up; otherwise it comes from the direct owner.
            if (m_owner.GetType().Name.Equals("CSiennaSAM1LT"))
            {
                CSiennaSensor samltDev = (CSiennaSensor)m_owner;
                return samltDev.GetOwner().m_device_name;
            }
            return m_owner.m_device_name;
        }
        public override CSiennaDevice GetOwner()
        {
            return m_owner;
        }

        public void SetImageId()
        {
            // Image choice is delegated to the inherited GetSwitchImageId, which receives this
            // sensor type's four image ids.
            m_image_id = GetSwitchImageId(34, 36, 38, 40);
        }

        /// <summary>
        /// Runs once, from the constructor. The steps here that Update lacks set the group count,
        /// sibling flag, toggle start and label for the object's lifetime.
        /// </summary>
        private void Init()
        {
            //Dev common
            m_nid = m_owner.m_nid;
            m_domain_id_low = m_owner.m_domain_id_low;
            CSiennaDevice dev = m_owner;
            //Sensor defunit
            m_nv_selector_hi = dev.m_nv_selector_hi;
            m_nv_selector_lo = dev.m_nv_selector_lo;
            m_group_addr = dev.m_group_addr;
            m_element_addr = (byte)(m_instance_id + dev.m_element_addr - 1);
            m_hw_ver = dev.m_hw_ver;
            m_sw_ver = dev.m_sw_ver;
            m_sw_type = dev.m_sw_type;
            m_base_type = dev.m_base_type;
            m_online = dev.m_online;
            m_configured = dev.m_configured;
            m_domainIsActive = dev.m_domainIsActive;
            m_parent = dev.m_parent;
            m_group_count = dev.m_group_count;
            m_channel_index = dev.m_channel_index;
            m_has_sibling = false;

            // Seeds the position-A toggle so that the first rocker press yields Push_Off_B.
            m_lastCommand = SiennaRocker.Push_On_A;
            m_device_state = dev.m_device_state;

            SetSwitch();
            SetImageId();
            SetDeviceName();
            SetDeviceLabel();
            SetTimerValue();
            SetConfigure();
            SetAddressChange();
            SetSwitchControl();
            SetDomainGenerate();
        }
        /// <summary>
        /// Picks the name's resource key from the owner's exact runtime type name and the switch
        /// mode. The name is rebuilt from scratch on each call, so the position-A suffix added
        /// below is never doubled across updates.
        /// </summary>
        private void SetDeviceName()
        {
            String typeOfOwner = m_owner.GetType().Name;
            int fw_switch_ver = SiennaDeviceUtils.GetSwVer(m_sw_ver);
            if (typeOfOwner.Equals("CSiennaDevice")) //SM1LT, default label is 1LT
            {
                switch (m_sw_switch)
                {
                    case SM1LT_SW_SWITCHING_CONFIGS.SM1LT_CONST_SWITCH:
                        m_device_name = ResourceHelper.GetString("c_SM1LT_unmarked_label");
                        break;
                    case SM1LT_SW_SWITCHING_CONFIGS.SM1LT_UNMARKED_ROCKER:
                        m_device_name = ResourceHelper.GetString("c_SM1LT_rocker_label");
                        break;
                    case SM1LT_SW_SWITCHING_CONFIGS.SM1LT_CONST_REVERSE_SWITCH:
                        m_device_name = ResourceHelper.GetString("c_SM1LT_reverse_label");
                        break;
                    case SM1LT_SW_SWITCHING_CONFIGS.SM1LT_MARKED_ROCKER:
                        // Uses the same firmware and m_sw_type test as GetCommand: when the marked
                        // rocker is driven as a toggle rocker, the warning label replaces the
                        // marked label.
                        if (fw_switch_ver >= 9 && m_sw_type != 0x02)
                        {
                            m_device_name = ResourceHelper.GetString("c_SM1LT_rocker_warning_label");
                        }
                        else
                        {
                            m_device_name = ResourceHelper.GetString("c_SM1LT_marked_label");
                        }
                        break;
                    default:
                        m_device_name = ResourceHelper.GetString("c_SM1LT_label");
                        break;
                }
            }
            else if (typeOfOwner.Equals("CSiennaSAM1LT")) //SAM1LT, default label SAM1LT has Photo
            {
                switch (m_sw_switch)
                {
                    case SM1LT_SW_SWITCHING_CONFIGS.SM1LT_CONST_SWITCH:
                        m_device_name = ResourceHelper.GetString("c_SAM1LT_unmarked_label");
                        break;
                    case SM1LT_SW_SWITCHING_CONFIGS.SM1LT_UNMARKED_ROCKER:
                        m_device_name = ResourceHelper.GetString("c_SAM1LT_rocker_label");
                        break;
                    case SM1LT_SW_SWITCHING_CONFIGS.SM1LT_CONST_REVERSE_SWITCH:
                        m_device_name = ResourceHelper.GetString("c_SAM1LT_reverse_label");
                        break;
                    case SM1LT_SW_SWITCHING_CONFIGS.SM1LT_MARKED_ROCKER:
                        if (fw_switch_ver >= 9 && m_sw_type != 0x02)
                        {
                            m_device_name = ResourceHelper.GetString("c_SAM1LT_rocker_warning_label");
                        }
                        else
                        {
                            m_device_name = ResourceHelper.GetString("c_SAM1LT_marked_label");
                        }                        
                        break;
                    default:
                        m_device_name = ResourceHelper.GetString("c_SAM1LT_sensor_label");
                        break;
                }
            }
            else
            {
                // Any other owner type falls back to the plain SM1LT label, whatever the switch
                // mode.
                m_device_name = ResourceHelper.GetString("c_SM1LT_label");
            }
            // Only position A (element address 0x00) gets the extra line with the default label.
            if (m_element_addr == 0x00)
            {
                m_device_name = m_device_name + "\r\n" + ResourceHelper.GetString("c_sw_default_label");
            }
        }
        /// <summary>
        /// The label depends only on the owner's runtime type name. It is set in Init alone, so
        /// later updates keep it.
        /// </summary>
        private void SetDeviceLabel()
        {
            String typeOfOwner = m_owner.GetType().Name;
            if (typeOfOwner.Equals("CSiennaDevice"))
            {
                m_label = ResourceHelper.GetString("c_SM1LT_label");
            }
            else if (typeOfOwner.Equals("CSiennaSAM1LT"))
            {
                m_label = ResourceHelper.GetString("c_SAM1LT_sensor_label");
            }
            else
            {
                m_label = ResourceHelper.GetString("c_SM1L_generic_label");
            }
        }
        //timer (minutes) is kept in the high nibble of the state
        private void SetTimerValue()
        {
            // Example: a state of 0x35 gives a timer value of 0x03; the low nibble is dropped.
            m_timer_value = (byte)(m_device_state >> 4);
        }
        /// <summary>
        /// Takes the owner's switch mode and remaps it when firmware is below 7. The constant
        /// switch becomes the marked rocker, the constant reverse switch becomes the constant
        /// switch, both rockers stay as they are, and any other value passes through. From firmware
        /// 7 up, the owner's mode is used unchanged.
        /// </summary>
        private void SetSwitch()
        {
            int lse_swswitch = m_owner.m_sw_switch;
            int lse_swver = SiennaDeviceUtils.GetSwVer(m_sw_ver);
            if (lse_swver < 7)
            {
                switch (lse_swswitch)
                {
                    case SM1LT_SW_SWITCHING_CONFIGS.SM1LT_CONST_SWITCH:
                        m_sw_switch = SM1LT_SW_SWITCHING_CONFIGS.SM1LT_MARKED_ROCKER;
                        break;
                    case SM1LT_SW_SWITCHING_CONFIGS.SM1LT_UNMARKED_ROCKER:
                        m_sw_switch = SM1LT_SW_SWITCHING_CONFIGS.SM1LT_UNMARKED_ROCKER;
                        break;
                    case SM1LT_SW_SWITCHING_CONFIGS.SM1LT_CONST_REVERSE_SWITCH:
                        m_sw_switch = SM1LT_SW_SWITCHING_CONFIGS.SM1LT_CONST_SWITCH;
                        break;
                    case SM1LT_SW_SWITCHING_CONFIGS.SM1LT_MARKED_ROCKER:
                        m_sw_switch = SM1LT_SW_SWITCHING_CONFIGS.SM1LT_MARKED_ROCKER;
                        break;
                    default:
                        m_sw_switch = (byte)lse_swswitch;
                        break;
                }
            }
            else
            {
                m_sw_switch = (byte)lse_swswitch;
            }
        }
        /// <summary>
        /// Derives action flags from the online, domain-active and configured states. Timer control
        /// needs the device online and the domain active. While online, configure and reset are
        /// refused only for a device configured in an inactive domain, and sending commands needs
        /// an active domain plus configuration. Offline refuses all three.
        /// </summary>
        private void SetConfigure()
        {
            bool devOnline = m_online;
            bool domActive;
            if (devOnline && m_domainIsActive)
            {
                m_timerControl_allowed = true;
            }
            else
            {
                m_timerControl_allowed = false;
            }
            if (devOnline)
            {
                domActive = m_domainIsActive;
                if (!domActive && m_configured)
                {
                    //Dev is configured, but in another network ->No Reconfigure, No reset
                    m_config_allowed = false;
                    m_reset_allowed = false;
                }
                else
                {
                    //Dev is NOT configured, but in another network ->Yes extend, yes reset
                    // Dev is NOT configured and NOT in another network ->Yes configure, No reset
                    // Dev is  configured and     in this network ->Yes configure, Yes reset
                    m_config_allowed = true;
                    m_reset_allowed = true;
                }
                if (domActive && m_configured)
                {//Dev is in this network    and is configured ->Yes Command
                    m_sendCmd_allowed = true;
                }
                else
                { //Dev is not in this network or is not configured ->No send Command
                    m_sendCmd_allowed = false;
                }
            }
            else
            {
                //Dev is offline
                m_config_allowed = false;
                m_reset_allowed = false;
                m_sendCmd_allowed = false;
            }
            // Refresh ignores online status. It is refused only when the device is configured and
            // the domain is inactive, so an offline device can still be refreshed.
            if (!m_domainIsActive && m_configured)
            { //Dev is configured, but in another network ->No database refresh
                m_refresh_allowed = false;
            }
            else
            {
                // Dev is NOT configured, but in another network -> yes retrieve
                //Dev is NOT configured and NOT in another network ->Yes retrieve
                //Dev is     configured and     in this network ->Yes retrieve
                m_refresh_allowed = true;
            }

        }
        /// <summary>
        /// Address change needs firmware 4 or above and a device that is configured, online and in
        /// the active domain.
        /// </summary>
        private void SetAddressChange()
        {
            int fw_swver = SiennaDeviceUtils.GetSwVer(m_sw_ver);
            if (fw_swver >= 4 && m_configured && m_online && m_domainIsActive)
            {
                m_addrChange_allowed = true;
            }
            else
            {
                m_addrChange_allowed = false;
            }
        }
        private void SetSwitchControl()
        {
            int fw_swver = SiennaDeviceUtils.GetSwVer(m_sw_ver);
            // Position change needs firmware 5 or above, a configured and online device, an active
            // domain, and m_sw_type other than 0x02.
            if (fw_swver >= 5 && m_configured && m_online && m_domainIsActive && m_sw_type != 0x02)
            {
                m_swPosChange_allowed = true;
            }
            else
            {
                m_swPosChange_allowed = false;
            }
            // Reversing positions depends on firmware alone: it is allowed from 7 up, even when
            // the device is offline.
            if (fw_swver < 7)
            {
                m_reverse_swPos_allowed = false;
            }
            else
            {
                m_reverse_swPos_allowed = true;
            }
        }
        /// <summary>
        /// Domain generation needs firmware 4 or above and an online device. The text is the extend
        /// text when the device is configured and the new text when it is not.
        /// </summary>
        private void SetDomainGenerate()
        {
            int fw_swver = SiennaDeviceUtils.GetSwVer(m_sw_ver);
            if (fw_swver >= 4 && m_online)
            {
                m_domainGenerate_allowed = true;
                if (m_configured)
                {
                    m_domainGenerate_text = ResourceHelper.GetString("c_extend_cfg_txt");
                }
                else
                {
                    m_domainGenerate_text = ResourceHelper.GetString("c_new_cfg_txt");
                }
            }
            else
            {
                // When generation is refused, m_domainGenerate_text is not touched and keeps
                // whatever it held before.
                m_domainGenerate_allowed = false;
            }
        }
	}
}
