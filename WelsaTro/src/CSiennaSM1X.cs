/*
 * Models a single switch channel of a device as a sensor whose state is copied from its owner. The
 * constructor stores the owner and instance, and Init copies the owner's fields, then runs helpers
 * that set the switch mode, image, name, label and allowed-action flags. Update repeats this,
 * except for the group count, sibling flag and label. GetCommand turns a press or release into a
 * command byte chosen only by the switch mode.
 */
using System;
using System.Collections;
using WelsaTro;

namespace WelsaTro
{
	/// <summary>
	/// Summary description for CSiennaSM1X.
	/// </summary>
	public class CSiennaSM1X : CSiennaSensor
	{	
        private CSiennaDevice m_owner;
        public CSiennaDevice owner
        {
            get { return m_owner; }
        }
		// Constructor
		public CSiennaSM1X(CSiennaDevice owner, int instance_id)
		{
            // Both fields must be set before Init, which reads them to build the element address
            // and every copied value.
            m_instance_id = instance_id;
            m_owner = owner;
            Init();
		}

        public override void Update(bool updateState)
        {
            m_nid = m_owner.m_nid;
            m_domain_id_low = m_owner.m_domain_id_low;
            CSiennaDevice dev = m_owner;
            m_nv_selector_hi = dev.m_nv_selector_hi;
            m_nv_selector_lo = dev.m_nv_selector_lo;
            m_group_addr = dev.m_group_addr;
            // Instance 1 on an owner at element address 0x00 yields 0x00, the position that gets
            // the default-label suffix in SetDeviceName. The byte cast wraps below zero.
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

            // SetSwitch comes before SetDeviceName, which chooses its name from m_sw_switch.
            SetSwitch();
            SetImageId();
            SetDeviceName();
            SetConfigure();
            SetAddressChange();
            SetSwitchControl();
            SetDomainGenerate();
        }

        /// <summary>
        /// sensorButton is ignored. Modes 0 and 1 fire on release and modes 2 and 3 fire on press;
        /// the other half of each gesture, and any other mode, gives 0x00. For example, mode 3
        /// pressed gives Push_On_A and mode 3 released gives 0x00.
        /// </summary>
        public override byte GetCommand(bool mouseDown, int sensorButton)
        {
            byte cmd = 0x00;
            switch (m_sw_switch)
            {
                case 0: //Reverse ON
                    if (mouseDown == false)
                    {
                        cmd = SiennaRocker.Push_Off_B;
                    }
                    break;
                case 1: //Reverse OFF
                    if (mouseDown == false)
                    {
                        cmd = SiennaRocker.Push_On_A;
                    }
                    break;
                case 2: //Constant OFF
                    if (mouseDown == true)
                    {
                        cmd = SiennaRocker.Push_Off_B;
                    }
                    break;
                case 3: // Constant ON
                    if (mouseDown == true)
                    {
                        cmd = SiennaRocker.Push_On_A;
                    }
                    break;
            }
            return cmd;
        }


        /// <summary>
        /// Always returns a new list holding only this sensor.
        /// </summary>
        public override ArrayList GetSiblingDevices()
        {
            ArrayList sibs = new ArrayList();
            sibs.Add(this);
            return sibs;
        }

        /// <summary>
        /// Offline gives only the offline string; online gives the online string, " / " and the
        /// configured or unconfigured string.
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
            return m_owner.m_device_name;
        }

        public override CSiennaDevice GetOwner()
        {
            return m_owner;
        }

        public void SetImageId()
        {
            // Delegates to the inherited GetSwitchImageId with this sensor type's four image ids.
            m_image_id = GetSwitchImageId(46, 48, 42, 44);
        }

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
            // Unlike Update, Init also sets m_group_count, resets m_has_sibling and calls
            // SetDeviceLabel, so those are fixed at construction.
            m_device_state = dev.m_device_state;

            SetSwitch();
            SetImageId();
            SetDeviceName();
            SetDeviceLabel();
            SetConfigure();
            SetAddressChange();
            SetSwitchControl();
            SetDomainGenerate();
        }
        /// <summary>
        /// Renames only when the owner's exact runtime type name is CSiennaDevice; for any other
        /// owner, the previous name is kept.
        /// </summary>
        private void SetDeviceName()
        {
            String typeOfOwner = m_owner.GetType().Name;
            if (typeOfOwner.Equals("CSiennaDevice"))
            {
                switch (m_sw_switch)
                {
                    case 0: //Reverse ON
                        m_device_name = ResourceHelper.GetString("c_SM1X_rvrs_on_label");
                        break;
                    case 1: //Reverse OFF
                        m_device_name = ResourceHelper.GetString("c_SM1X_rvrs_off_label");
                        break;
                    case 2: //Constant OFF
                        m_device_name = ResourceHelper.GetString("c_SM1X_on_label");
                        break;
                    case 3: //Constant ON
                        m_device_name = ResourceHelper.GetString("c_SM1X_off_label");
                        break;
                    default:
                        m_device_name = ResourceHelper.GetString("c_SM1X_label");
                        break;
                }
            }
            // Because the name is not rebuilt for other owner types, the EndsWith check keeps the
            // suffix from piling up over repeated updates. A null name passes the check, and
            // concatenation treats it as empty, so the name becomes just the suffix.
            string defaultSuffix = "\r\n" + ResourceHelper.GetString("c_sw_default_label");
            if (m_element_addr == 0x00 && (m_device_name == null || !m_device_name.EndsWith(defaultSuffix, StringComparison.Ordinal)))
            {
                m_device_name = m_device_name + defaultSuffix;
            }
        }
        private void SetDeviceLabel()
        {
            // Fixed label, set once from Init.
            m_label = ResourceHelper.GetString("c_SM1X_label");
        }
        private void SetSwitch()
        {
            // Takes the owner's mode with no firmware remapping.
            m_sw_switch = m_owner.m_sw_switch;
        }

        /// <summary>
        /// Timer control is always refused here. While online, configure and reset are refused only
        /// for a device configured in an inactive domain, and sending commands needs an active
        /// domain plus configuration. Offline refuses all three.
        /// </summary>
        private void SetConfigure()
        {
            m_timerControl_allowed = false;
            bool domActive;
            bool devOnline = m_online;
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
            else//Dev is offline
            {
                m_config_allowed = false;
                m_reset_allowed = false;
                m_sendCmd_allowed = false;
            }
            // Refresh does not depend on online status: it is refused only for a configured device
            // in an inactive domain.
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
        private void SetAddressChange()
        {
            int fw_swver = SiennaDeviceUtils.GetSwVer(m_sw_ver);
            // Needs firmware 4 or above and a device that is configured, online and in the active
            // domain.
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
            // Needs firmware 5 or above; m_sw_type is not checked here. Reversing positions, set
            // below, depends only on firmware 7 or above.
            if (fw_swver >= 5 && m_configured && m_online && m_domainIsActive)
            {
                m_swPosChange_allowed = true;
            }
            else
            {
                m_swPosChange_allowed = false;
            }
            if (fw_swver < 7)
            {
                m_reverse_swPos_allowed = false;
            }
            else
            {
                m_reverse_swPos_allowed = true;
            }
        }
        private void SetDomainGenerate()
        {
            int fw_swver = SiennaDeviceUtils.GetSwVer(m_sw_ver);
            // Needs firmware 4 or above and an online device. When refused, the previous text
            // stays in m_domainGenerate_text.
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
                m_domainGenerate_allowed = false;
            }
        }
	}
}
