/*
 * Models one on/off switching channel whose identity, address and status flags are copied from an
 * owning device, which is either a standalone module or a multi-channel container. The constructor
 * and Update pull the owner's fields and derive this channel's element address from its instance
 * id. They then recompute state, image, name and the permission flags in a fixed order. Behaviour
 * that varies by owner is chosen by comparing the owner's runtime type name as a string: the name,
 * the sibling list and how the state is taken from the owner's combined value.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace WelsaTro
{
    public class CSiennaAM1 : CSiennaActuator
    {
        /// <summary>
        /// The device this channel mirrors; set once in the constructor and dereferenced by Init,
        /// so a null owner throws during construction.
        /// </summary>
        private CSiennaDevice m_owner;

        public CSiennaDevice owner
        {
            get { return m_owner; }
        }

        /// <summary>
        /// m_instance_id must be set before Init, because Init uses it for the element address and
        /// for choosing which part of the owner's state to take.
        /// </summary>
        public CSiennaAM1(CSiennaDevice owner, int instance_id)
        {
            m_instance_id = instance_id;
            m_owner = owner;
            Init();
        }

        /// <summary>
        /// Re-copies the owner's current fields and rebuilds every derived value. Passing false
        /// keeps the present m_device_state, for example one set by UpdateState from a command,
        /// while names and permissions still refresh. Unlike Init it leaves m_label, m_group_count
        /// and m_has_sibling alone.
        /// </summary>
        public override void Update([MarshalAs(UnmanagedType.U1)] Boolean updateState)
        {
            m_nid = m_owner.m_nid;
            m_domain_id_low = m_owner.m_domain_id_low;
            m_nv_selector_hi = m_owner.m_nv_selector_hi;
            m_nv_selector_lo = m_owner.m_nv_selector_lo;
            m_group_addr = m_owner.m_group_addr;
            // Channels take consecutive addresses starting at the owner's: owner address 10 gives
            // 10 for instance 1 and 11 for instance 2. The sum is cast to byte, so 255 + 2 - 1
            // wraps to 0 in an unchecked context.
            m_element_addr = (byte)(m_instance_id + m_owner.m_element_addr - 1);
            m_hw_ver = m_owner.m_hw_ver;
            m_sw_ver = m_owner.m_sw_ver;
            m_sw_switch = m_owner.m_sw_switch;
            m_sw_type = m_owner.m_sw_type;
            m_base_type = m_owner.m_base_type;
            m_online = m_owner.m_online;
            m_configured = m_owner.m_configured;
            m_domainIsActive = m_owner.m_domainIsActive;
            m_parent = m_owner.m_parent;
            m_channel_index = m_owner.m_channel_index;

            if (updateState)
                SetDeviceState();
            SetImageId();
            SetDeviceName();
            // The permission steps below read the online, configured, domain and version values
            // copied above, so they must follow those assignments.
            SetControl();
            SetConfigure();
            SetAddressChange();
            SetDomainGenerate();
        }

        /// <summary>
        /// For a channel inside one of the four container types, returns a new list holding the
        /// references in the owner's m_owned_devices; otherwise it returns a one-element list of
        /// this channel. The type names must match exactly, so a subclass of one of these owners
        /// falls to the single-item branch.
        /// </summary>
        public override ArrayList GetSiblingDevices()
        {
            ArrayList devices = new ArrayList();

            var typeOfOwner = m_owner.GetType().Name;
            if (typeOfOwner.Equals("CSiennaAM2L"))
            {
                var owner = (CSiennaAM2L)m_owner;
                devices.AddRange(owner.m_owned_devices);
            }
            else if (typeOfOwner.Equals("CSiennaSAM1"))
            {
                var owner = (CSiennaSAM1)m_owner;
                devices.AddRange(owner.m_owned_devices);
            }
            else if (typeOfOwner.Equals("CSiennaSAM1LT"))
            {
                var owner = (CSiennaSAM1LT)m_owner;
                devices.AddRange(owner.m_owned_devices);
            }
            else if (typeOfOwner.Equals("CSiennaSAM2L"))
            {
                var owner = (CSiennaSAM2L)m_owner;
                devices.AddRange(owner.m_owned_devices);
            }
            else
            {
                devices.Add(this);
            }

            return devices;
        }

        /// <summary>
        /// Offline devices get only the offline text, whatever their state. Online devices add
        /// either the unconfigured text or an on/off text from m_device_state: 1 and 3 read as on,
        /// and 0, 2 and every other value read as off.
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
                        case 2:
                            device_status += (" / " + ResourceHelper.GetString("c_actor_off"));
                            break;

                        case 1:
                        case 3:
                            device_status += (" / " + ResourceHelper.GetString("c_actor_on"));
                            break;

                        default:
                            device_status += (" / " + ResourceHelper.GetString("c_actor_off"));
                            break;
                    }
                }
            }

            return device_status;
        }

        /// <summary>
        /// For a channel inside one of the four container types, reports the name one level further
        /// up. For example, a channel of a CSiennaAM2L reports the name of the device that owns the
        /// CSiennaAM2L.
        /// </summary>
        public override string GetHwType()
        {
            string typeOfOwner = m_owner.GetType().Name;

            if (typeOfOwner.Equals("CSiennaSAM1") || typeOfOwner.Equals("CSiennaSAM1LT") ||
                typeOfOwner.Equals("CSiennaSAM2L") || typeOfOwner.Equals("CSiennaAM2L"))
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
        /// Replaces the state with what the inherited GetSwitchState derives from the command byte,
        /// then recomputes only the image id; permissions and names are not refreshed.
        /// </summary>
        public override void UpdateState(byte cmnd)
        {
            m_device_state = GetSwitchState(cmnd);
            SetImageId();
        }

        public void SetImageId()
        {
            // Passes 16 to the inherited on/off image lookup when the owner is a CSiennaAM2L, and
            // 5 for every other owner.
            m_image_id = GetOnOffImageId(m_owner.GetType().Name.Equals("CSiennaAM2L") ? 16 : 5);
        }

        /// <summary>
        /// First-time setup. It copies the same owner fields as Update, also takes m_group_count,
        /// clears m_has_sibling and always reads the state from the owner. A container that wants
        /// the sibling flag set must assign it after construction.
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
            m_sw_switch = m_owner.m_sw_switch;
            m_sw_type = m_owner.m_sw_type;
            m_base_type = m_owner.m_base_type;
            m_online = m_owner.m_online;
            m_configured = m_owner.m_configured;
            m_domainIsActive = m_owner.m_domainIsActive;
            m_parent = m_owner.m_parent;
            m_has_sibling = false;
            m_group_count = m_owner.m_group_count;
            m_channel_index = m_owner.m_channel_index;

            SetDeviceState();
            SetImageId();
            SetDeviceName();
            // The label is fixed to the first computed name and is not touched by later Update
            // calls.
            m_label = m_device_name;
            SetControl();
            SetConfigure();
            SetAddressChange();
            SetDomainGenerate();
        }

        /// <summary>
        /// A CSiennaAM2L owner with sw type 6 selects c_AM2X_label, and any other sw type selects
        /// c_AM2L_label. The three SAM owners each have their own label, and any other owner type
        /// gets c_AM1_label.
        /// </summary>
        private void SetDeviceName()
        {
            string typeOfOwner = m_owner.GetType().Name;
            if (typeOfOwner.Equals("CSiennaAM2L"))
            {
                if (m_sw_type == 6)
                {
                    m_device_name = ResourceHelper.GetString("c_AM2X_label");
                }
                else
                {
                    m_device_name = ResourceHelper.GetString("c_AM2L_label");
                }
            }
            else if (typeOfOwner.Equals("CSiennaSAM1"))
            {
                m_device_name = ResourceHelper.GetString("c_SAM1L_label");
            }
            else if (typeOfOwner.Equals("CSiennaSAM1LT"))
            {
                m_device_name = ResourceHelper.GetString("c_SAM1LT_label");
            }
            else if (typeOfOwner.Equals("CSiennaSAM2L"))
            {
                m_device_name = ResourceHelper.GetString("c_SAM2L_label");
            }
            else
            {
                m_device_name = ResourceHelper.GetString("c_AM1_label");
            }
        }

        /// <summary>
        /// Takes this channel's part of the owner's state. A CSiennaAM2L packs two channels,
        /// instance 1 in the low four bits and instance 2 in the high bits, so owner state 0x31
        /// gives 1 to instance 1 and 3 to instance 2. A CSiennaSAM1LT owner contributes only its
        /// low four bits.
        /// </summary>
        private void SetDeviceState()
        {
            int device_state = m_owner.m_device_state;
            string typeOfOwner = m_owner.GetType().Name;

            if (typeOfOwner.Equals("CSiennaAM2L"))
            {
                switch (m_instance_id)
                {
                    case 1:
                        m_device_state = (byte)(device_state & 0x0f);
                        break;

                    case 2:
                        m_device_state = (byte)(device_state >> 4);
                        break;

                    // Instance ids other than 1 and 2 take the whole owner value, truncated to a
                    // byte.
                    default:
                        m_device_state = (byte)(device_state);
                        break;
                }
            }
            else if (typeOfOwner.Equals("CSiennaSAM1LT"))
            {
                m_device_state = (byte)(device_state & 0x0f);
            }
            else
            {
                m_device_state = (byte)(device_state);
            }
        }

        /// <summary>
        /// Up, down, stop and dim never apply to a switching channel. Control, on, off and send
        /// require the device to be online, configured and in an active domain, all three together.
        /// </summary>
        private void SetControl()
        {
            m_up_allowed            = false;
            m_down_allowed          = false;
            m_stop_allowed          = false;
            m_dimValueSet_allowed   = false;

            if (m_online && m_configured && m_domainIsActive)
            {
                m_control_allowed       = true;
                m_on_allowed            = true;
                m_off_allowed           = true;
                m_sendCmd_allowed       = true;
            }
            else
            {
                m_control_allowed       = false;
                m_on_allowed            = false;
                m_off_allowed           = false;
                m_sendCmd_allowed       = false;
            }
        }

        /// <summary>
        /// Switch-position and timer control are always off here. Config and reset need the device
        /// online and are refused for a configured device whose domain is inactive. Refresh ignores
        /// the online flag, so an offline unconfigured device may still refresh.
        /// </summary>
        private void SetConfigure()
        {
            m_swPosChange_allowed       = false;
            m_timerControl_allowed      = false;

            if (m_online)
            {
                if (!m_domainIsActive && m_configured)
                {
                    m_config_allowed    = false;
                    m_reset_allowed     = false;
                }
                else
                {
                    m_config_allowed    = true;
                    m_reset_allowed     = true;
                }
            }
            else
            {
                m_config_allowed        = false;
                m_reset_allowed         = false;
            }

            if (!m_domainIsActive && m_configured)
            {
                m_refresh_allowed       = false;
            }
            else
            {
                m_refresh_allowed       = true;
            }
        }

        /// <summary>
        /// Requires the version that SiennaDeviceUtils.GetSwVer derives from m_sw_ver to be at
        /// least 4, plus configured, online and active domain.
        /// </summary>
        private void SetAddressChange()
        {
            if (SiennaDeviceUtils.GetSwVer(m_sw_ver) >= 4 && m_configured && m_online && m_domainIsActive)
            {
                m_addrChange_allowed    = true;
            }
            else
            {
                m_addrChange_allowed    = false;
            }
        }

        /// <summary>
        /// Requires a derived version of at least 8 and the device online. The text then offers
        /// extending a configured device or a new configuration for an unconfigured one. When not
        /// allowed, m_domainGenerate_text keeps its previous value.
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
