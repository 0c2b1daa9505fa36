/*
 * Models a sensor channel of a parent device with the fixed name and label c_RPT_label. Init and
 * Update copy its address, version, state and status fields from the parent. From these it sets an
 * image id and the configure, send-command, address-change and domain-generation flags.
 * Switch-position reversal is always allowed, and switch-position change never is. It produces no
 * command of its own: GetCommand returns 0 for any input, and its sibling list holds only itself.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;


namespace WelsaTro
{
    public class CSiennaRPT : CSiennaSensor
    {
        /// <summary>
        /// Set only in the constructor and dereferenced by Init, so it must be non-null and already
        /// populated.
        /// </summary>
        CSiennaDevice m_owner;    //the parent of this device
        byte m_lastCommand;

        public CSiennaDevice owner
        {
            get { return m_owner; }
        }


        /// <summary>
        /// The instance id is assigned before Init, which uses it for the element address.
        /// </summary>
        public CSiennaRPT(CSiennaDevice owner, int instance_id)
        {
            m_instance_id = instance_id;
            m_owner = owner;
            Init();
        }

        public override void Update([MarshalAs(UnmanagedType.U1)] bool updateState)
        {
            m_nid = m_owner.m_nid;
            m_domain_id_low = m_owner.m_domain_id_low;
            m_nv_selector_hi = m_owner.m_nv_selector_hi;
            m_nv_selector_lo = m_owner.m_nv_selector_lo;
            m_group_addr = m_owner.m_group_addr;
            // Same offset rule as the motor channels. Parent 20 with instance 3 gives 22, and the
            // byte cast wraps any sum above 255.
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
            // The state is copied on every call; the updateState argument is never consulted.
            m_device_state = m_owner.m_device_state;

            // The name here is the fixed c_RPT_label text, so the switch value does not affect it.
            SetSwitch();
            SetImageId();
            m_device_name = ResourceHelper.GetString("c_RPT_label");
            SetConfigure();
            SetAddressChange();
            // Reversing the switch position is always allowed and changing it never is. These are
            // the same values SetSwitchControl assigns.
            m_reverse_swPos_allowed = true;
            m_swPosChange_allowed = false;
            SetDomainGenerate();
        }

        public override byte GetCommand([MarshalAs(UnmanagedType.U1)] bool mouseDown, int sensorButton)
        {
            // Ignores both the mouse state and the button index and always returns 0.
            return 0;
        }

        /// <summary>
        /// Return the sibling devices, which is only this device
        /// </summary>
        public override System.Collections.ArrayList GetSiblingDevices()
        {
            System.Collections.ArrayList devices = new System.Collections.ArrayList();
            // A one-element list; this sensor never groups with its parent's other channels.
            devices.Add(this);
            return devices;
        }

        /// <summary>
        /// Return online/configured status of the device
        /// </summary>
        public override string GetDeviceStatus()
        {
            string strStatus;
            // Reports only offline, online and unconfigured, or online and configured; the device
            // state does not appear in the status.
            if (m_online == false)
            {
                strStatus = ResourceHelper.GetString("c_device_offline");
            }
            else
            {
                strStatus = ResourceHelper.GetString("c_device_online");
                if (m_configured == false)
                {
                    strStatus = strStatus + " / " + ResourceHelper.GetString("c_dev_uncfg");
                }
                else
                {
                    strStatus = strStatus + " / " + ResourceHelper.GetString("c_dev_cfg");
                }
            }

            return strStatus;
        }

        public override String GetHwType()
        {
            // Always the direct parent's name, with no owner-type check.
            return m_owner.m_device_name;
        }

        /// <summary>
        /// Return the owner(parent) of the device.
        /// </summary>
        public override CSiennaDevice GetOwner()
        {
            return this.m_owner;
        }

        /// <summary>
        /// Set image id based on offline/online and configured
        /// </summary>
        public void SetImageId()
        {
            // Gives image 77 when offline and 76 when online, whether configured or not.
            if (m_online == false)
            {
                m_image_id = 77;
            }
            else
            {
                if (m_configured == false)
                {
                    m_image_id = 76;
                }
                else
                {
                    m_image_id = 76;
                }
            }
        }

        /// <summary>
        /// Copies the same parent fields as Update plus m_group_count. It also clears
        /// m_has_sibling, sets m_lastCommand to 1 and sets the label, which Update never touches.
        /// </summary>
        void Init()
        {
            m_nid = m_owner.m_nid;
            m_domain_id_low = m_owner.m_domain_id_low;
            m_nv_selector_hi = m_owner.m_nv_selector_hi;
            m_nv_selector_lo = m_owner.m_nv_selector_lo;
            m_group_addr = m_owner.m_group_addr;
            m_element_addr = (byte)(m_instance_id + m_owner.m_element_addr - 1);
            m_hw_ver = m_owner.m_hw_ver;
            m_sw_ver = m_owner.m_sw_ver;
            // SetSwitch, called below, assigns the same parent field again.
            m_sw_switch = m_owner.m_sw_switch;
            m_sw_type = m_owner.m_sw_type;
            m_base_type = m_owner.m_base_type;
            m_online = m_owner.m_online;
            m_configured = m_owner.m_configured;
            m_domainIsActive = m_owner.m_domainIsActive;
            m_parent = m_owner.m_parent;
            m_group_count = m_owner.m_group_count;
            m_channel_index = m_owner.m_channel_index;
            m_has_sibling = false;
            m_lastCommand = 1;
            m_device_state = m_owner.m_device_state;

            SetSwitch();
            SetImageId();
            m_device_name = ResourceHelper.GetString("c_RPT_label");
            m_label = ResourceHelper.GetString("c_RPT_label");
            SetConfigure();
            SetAddressChange();
            m_reverse_swPos_allowed = true;
            m_swPosChange_allowed = false;
            SetDomainGenerate();
        }
        
        void SetDeviceName()
        {
            m_device_name = ResourceHelper.GetString("c_RPT_label");
        }

        void SetDeviceLabel()
        {
            m_label = ResourceHelper.GetString("c_RPT_label");
        }

        void SetSwitch()
        {
            m_sw_switch = m_owner.m_sw_switch;
        }

        void SetConfigure()
        {
            // Timer control is never allowed for this sensor.
            m_timerControl_allowed = false;

            if (m_online)
            {
                // Configure and reset are refused for a channel that is configured while its
                // domain is inactive, and are allowed otherwise while online.
                if (m_domainIsActive == false && m_configured == true)
                {
                    m_config_allowed = false;
                    m_reset_allowed = false;
                }
                else
                {
                    m_config_allowed = true;
                    m_reset_allowed = true;
                }

                // Sending a command needs the channel online, configured and in an active domain.
                // Offline forces it false below.
                if (m_domainIsActive && m_configured)
                {
                    m_sendCmd_allowed = true;
                }
                else
                {
                    m_sendCmd_allowed = false;
                }
            }
            else
            {
                m_config_allowed = false;
                m_reset_allowed = false;
                m_sendCmd_allowed = false;
            }

            // Refresh ignores online status and is blocked only when the channel is configured
            // while its domain is inactive.
            if (m_domainIsActive == false && m_configured == true)
            {
                m_refresh_allowed = false;
            }
            else
            {
                m_refresh_allowed = true;
            }

        }

        void SetAddressChange()
        {
            // Address change needs version 4 or higher from GetSwVer, together with configured,
            // online and active-domain status.
            if (SiennaDeviceUtils.GetSwVer(m_sw_ver) >= 4)
            {
                if (m_configured && m_online && m_domainIsActive)
                {
                    m_addrChange_allowed = true;
                }
                else
                {
                    m_addrChange_allowed = false;
                }
            }
            else
            {
                m_addrChange_allowed = false;
            }
        }

        void SetSwitchControl()
        {
            m_reverse_swPos_allowed = true;
            m_swPosChange_allowed = false;
        }

        void SetDomainGenerate()
        {
            // The gate here is version 4, lower than the 8 CSiennaAM2POS requires. Offline, or
            // below the gate, the text keeps its previous value.
            if (SiennaDeviceUtils.GetSwVer(m_sw_ver) >= 4)
            {
                if (m_online)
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
            else
            {
                m_domainGenerate_allowed = false;
            }

        }
    }
}
