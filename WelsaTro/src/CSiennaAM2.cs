/*
 * Models a motor actuator with up, down and stop commands, mirroring an owning device's identity,
 * address, switch setting and status flags. Init runs once from the constructor, and Update
 * re-copies the owner's fields and recomputes the state, image, name and permissions. SetSwitch
 * copies the switch setting before the name is chosen, because the name depends on it. A
 * CSiennaSAM2 owner supplies the sibling list, the name strings and the reported hardware name;
 * any other owner is treated as standalone.
 */
using System;
using System.Collections;
using System.Runtime.Remoting.Messaging;
using System.Runtime.InteropServices;

namespace WelsaTro
{
    public class CSiennaAM2 : CSiennaActuator
    {
        #region member variables
        /// <summary>
        /// Owning device mirrored on each update; a null owner fails in Init.
        /// </summary>
        private CSiennaDevice m_owner;
        /// <summary>
        /// Exposed through elapsedTime. Init sets it to 0, and within this class only the property
        /// setter changes it.
        /// </summary>
        private int m_elapsedTime;
        #endregion

        public CSiennaDevice owner
        {
            get { return m_owner; }
        }
        public int elapsedTime 
        { 
            get { return m_elapsedTime; }
            set { m_elapsedTime = value; }
        }

        public CSiennaAM2(CSiennaDevice owner, int instance_id)
        {
            m_instance_id = instance_id;
            m_owner = owner;
            Init();
        }

        /// <summary>
        /// Unlike the switching channels, sw_switch is not copied in this block but in SetSwitch
        /// below, which must precede SetDeviceName.
        /// </summary>
        public override void Update([MarshalAs(UnmanagedType.U1)] Boolean updateState)
        {
            m_nid = m_owner.m_nid;
            m_domain_id_low = m_owner.m_domain_id_low;
            m_nv_selector_hi = m_owner.m_nv_selector_hi;
            m_nv_selector_lo = m_owner.m_nv_selector_lo;
            m_group_addr = m_owner.m_group_addr;
            // Instance 1 takes the owner's element address and instance 2 the next one, so owner 7
            // gives 8 for instance 2; values past 255 wrap through the byte cast.
            m_element_addr = (byte)(m_instance_id + m_owner.m_element_addr - 1);
            m_hw_ver = m_owner.m_hw_ver;
            m_sw_ver = m_owner.m_sw_ver;
            m_sw_type = m_owner.m_sw_type;
            m_base_type = m_owner.m_base_type;
            m_online = m_owner.m_online;
            m_configured = m_owner.m_configured;
            m_domainIsActive = m_owner.m_domainIsActive;
            m_parent = m_owner.m_parent;
            m_channel_index = m_owner.m_channel_index;
            
            // With updateState false, the current motor state, such as one from UpdateState, is
            // kept.
            if (updateState)
                m_device_state = m_owner.m_device_state;
            SetSwitch();
            SetImageId();
            SetDeviceName();
            SetControl();
            SetConfigure();
            SetAddressChange();
            // SetSwitchControl is the only step that sets m_swPosChange_allowed, since this
            // class's SetConfigure leaves it alone.
            SetSwitchControl();
            SetDomainGenerate();
        }

        /// <summary>
        /// A CSiennaSAM2 owner yields a new list of the references in its m_owned_devices; any
        /// other owner yields just this device. The match is on the exact runtime type name.
        /// </summary>
        public override ArrayList GetSiblingDevices()
        {
            ArrayList devices = new ArrayList();

            var typeOfOwner = m_owner.GetType().Name;
            if (typeOfOwner.Equals("CSiennaSAM2"))
            {
                var owner = (CSiennaSAM2)m_owner;
                devices.AddRange(owner.m_owned_devices);
            }
            else
            {
                devices.Add(this);
            }

            return devices;
        }

        /// <summary>
        /// Online and configured devices map the motor state: 0 and 1 read as stopped, 2 as up, 3
        /// as down, and every other value as blocked, so state 7 gives the blocked text. Offline
        /// and unconfigured devices get only the offline or unconfigured text.
        /// </summary>
        public override string GetDeviceStatus()
        {
            string device_status;
            if (!m_online)
            {
                device_status = ResourceHelper.GetString("c_device_offline");
            }
            else
            {
                device_status = ResourceHelper.GetString("c_device_online");
                if (!m_configured)
                {
                    device_status += (" / " + ResourceHelper.GetString("c_dev_uncfg"));
                }
                else
                {
                    switch (m_device_state)
                    {
                        case 0:
                        case 1:
                            device_status += (" / " + ResourceHelper.GetString("c_actor_stop"));
                            break;

                        case 2:
                            device_status += (" / " + ResourceHelper.GetString("c_actor_up"));
                            break;

                        case 3:
                            device_status += (" / " + ResourceHelper.GetString("c_actor_down"));
                            break;

                        default:
                            device_status += (" / " + ResourceHelper.GetString("c_actor_blocked"));
                            break;
                    }
                }
            }

            return device_status;
        }

        /// <summary>
        /// For a CSiennaSAM2 owner, reports the name of that owner's own owner; otherwise reports
        /// the owner's name.
        /// </summary>
        public override string GetHwType()
        {
            if (m_owner.GetType().Name.Equals("CSiennaSAM2"))
            {
                return m_owner.GetOwner().m_device_name;
            }

            return m_owner.m_device_name;
        }

        public override CSiennaDevice GetOwner()
        {
            return m_owner;
        }

        /// <summary>
        /// Derives the motor state from the command byte through the inherited GetMotorState, then
        /// refreshes only the image id.
        /// </summary>
        public override void UpdateState(byte cmnd)
        {
            m_device_state = GetMotorState(cmnd);
            SetImageId();
        }

        /// <summary>
        /// The image comes from the inherited motor image lookup, which takes no argument here.
        /// </summary>
        public void SetImageId()
        {
            m_image_id = GetMotorImageId();
        }

        /// <summary>
        /// One-time setup. It also copies m_group_count and the owner's state, clears m_has_sibling
        /// and the elapsed time, and sets the label, which Update never changes.
        /// </summary>
        private void Init()
        {
            m_nid = m_owner.m_nid;
            m_domain_id_low = m_owner.m_domain_id_low;
            m_nv_selector_hi = m_owner.m_nv_selector_hi;
            m_nv_selector_lo = m_owner.m_nv_selector_lo;
            m_group_addr = m_owner.m_group_addr;
            m_element_addr = (byte)(m_instance_id + m_owner.m_element_addr - 1);
            m_hw_ver = m_owner.m_hw_ver;
            m_sw_ver = m_owner.m_sw_ver;
            m_sw_type = m_owner.m_sw_type;
            m_base_type = m_owner.m_base_type;
            m_online = m_owner.m_online;
            m_configured = m_owner.m_configured;
            m_domainIsActive = m_owner.m_domainIsActive;
            m_parent = m_owner.m_parent;
            m_group_count = m_owner.m_group_count;
            m_channel_index = m_owner.m_channel_index;
            m_has_sibling = false;
            m_elapsedTime = 0;
            m_device_state = m_owner.m_device_state;

            SetSwitch();
            SetImageId();
            SetDeviceName();
            SetDeviceLabel();
            SetControl();
            SetConfigure();
            SetAddressChange();
            SetSwitchControl();
            SetDomainGenerate();
        }

        /// <summary>
        /// Returns am2STP2.bmp only when the switch value is 0 and the version given is below 8.
        /// For example, (0, 7) gives am2STP2.bmp, while (0, 8) or (1, 3) give am2cSTP2.bmp.
        /// </summary>
        private String GetImageTxt(int nSwVer, int nSwSwitch)
        {
            if (nSwSwitch == 0 && nSwVer < 8)
            {
                return "am2STP2.bmp";
            }
            return "am2cSTP2.bmp";
        }

        /// <summary>
        /// Switch values 1 to 3 select a mode-specific name: SAM2 resources for a CSiennaSAM2
        /// owner, generic ones otherwise. Any other value, including 0, falls back to c_AM2_label.
        /// </summary>
        private void SetDeviceName()
        {
            if (m_owner.GetType().Name.Equals("CSiennaSAM2"))
            {
                switch (m_sw_switch)
                {
                    case 1:
                        m_device_name = ResourceHelper.GetString("c_SAM2_motor_auto_label");
                        break;
                    case 2:
                        m_device_name = ResourceHelper.GetString("c_SAM2_motor_manual_label");
                        break;
                    case 3:
                        m_device_name = ResourceHelper.GetString("c_SAM2_motor_comfort_label");
                        break;
                    default:
                        m_device_name = ResourceHelper.GetString("c_AM2_label");
                        break;
                }
            }
            else
            {
                switch (m_sw_switch)
                {
                    case 1:
                        m_device_name = ResourceHelper.GetString("c_sw_motor_auto_label");
                        break;
                    case 2:
                        m_device_name = ResourceHelper.GetString("c_sw_motor_manual_label");
                        break;
                    case 3:
                        m_device_name = ResourceHelper.GetString("c_sw_motor_comfort_label");
                        break;
                    default:
                        m_device_name = ResourceHelper.GetString("c_AM2_label");
                        break;
                }
            }
        }

        /// <summary>
        /// The label depends only on the owner type, not on the switch value.
        /// </summary>
        private void SetDeviceLabel()
        {
            if (m_owner.GetType().Name.Equals("CSiennaSAM2"))
            {
                m_label = ResourceHelper.GetString("c_SAM2_label");
            }
            else
            {
                m_label = ResourceHelper.GetString("c_AM2_label");
            }
        }

        private void SetSwitch()
        {
            m_sw_switch = m_owner.m_sw_switch;
        }

        /// <summary>
        /// On, off and dim never apply to a motor. Control, up, down, stop and send need online,
        /// configured and an active domain together.
        /// </summary>
        private void SetControl()
        {
            m_on_allowed = false;
            m_off_allowed = false;
            m_dimValueSet_allowed = false;

            if (m_online && m_configured && m_domainIsActive)
            {
                m_control_allowed = true;
                m_up_allowed = true;
                m_down_allowed = true;
                m_stop_allowed = true;
                m_sendCmd_allowed = true;
            }
            else
            {
                m_control_allowed = false;
                m_up_allowed = false;
                m_down_allowed = false;
                m_stop_allowed = false;
                m_sendCmd_allowed = false;
            }
        }

        /// <summary>
        /// Only timer control is forced off. Config and reset need the device online and are
        /// refused for a configured device in an inactive domain. Refresh is refused only in that
        /// case, even when the device is offline.
        /// </summary>
        private void SetConfigure()
        {
            m_timerControl_allowed = false;

            if (m_online)
            {
                if (!m_domainIsActive && m_configured)
                {
                    m_config_allowed = false;
                    m_reset_allowed = false;
                }
                else
                {
                    m_config_allowed = true;
                    m_reset_allowed = true;
                }
            }
            else
            {
                m_config_allowed = false;
                m_reset_allowed = false;
            }

            if (!m_domainIsActive && m_configured)
            {
                m_refresh_allowed = false;
            }
            else
            {
                m_refresh_allowed = true;
            }
        }

        /// <summary>
        /// Requires a derived software version of 4 or more, plus configured, online and active
        /// domain.
        /// </summary>
        private void SetAddressChange()
        {
            if (SiennaDeviceUtils.GetSwVer(m_sw_ver) >= 4 && m_configured && m_online && m_domainIsActive)
            {
                m_addrChange_allowed = true;
            }
            else
            {
                m_addrChange_allowed = false;
            }
        }

        /// <summary>
        /// Switch-position change needs a derived version of at least 5 plus configured, online and
        /// active domain, so version 4 allows address change but not this.
        /// </summary>
        private void SetSwitchControl()
        {
            if (SiennaDeviceUtils.GetSwVer(m_sw_ver) >= 5 && m_configured && m_online && m_domainIsActive)
            {
                m_swPosChange_allowed = true;
            }
            else
            {
                m_swPosChange_allowed = false;
            }
        }

        /// <summary>
        /// Requires a derived version of 8 or more and the device online. The text says extend when
        /// configured and new otherwise, and is left as it was when not allowed.
        /// </summary>
        private void SetDomainGenerate()
        {
	        if (SiennaDeviceUtils.GetSwVer(m_sw_ver) >= 8 && m_online)
	        {
		        m_domainGenerate_allowed = true;
                if (m_configured)
                {
                    m_domainGenerate_text = ResourceHelper.GetString("c_extend_cfg_txt");
                }else{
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
