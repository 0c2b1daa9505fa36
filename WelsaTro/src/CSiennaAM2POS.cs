/*
 * Models one motor channel of a parent device as an actuator of its own. It copies the parent's
 * address, version, state and status fields, and from them it derives a display name, a label, an
 * image id and a set of allowed-command flags. The constructor stores the parent and runs Init,
 * which copies every field and computes every flag. Update later re-copies the same fields, except
 * the group count, and recomputes everything except the label. When the parent's runtime type name
 * is exactly CSiennaSAM2POS, the sibling list, hardware type and names come from that parent and
 * its owner. UpdateState lets a command change the motor state without a full refresh.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace WelsaTro
{
    public partial class CSiennaAM2POS : CSiennaActuator
    {
        /// <summary>
        /// Set only in the constructor. Init, Update and the getters dereference it, so a null
        /// owner throws in Init, and the owner's fields must already hold their values when this
        /// object is built.
        /// </summary>
        CSiennaDevice m_owner;    //the parent of this actuator
        int m_elapsedTime;

        public CSiennaDevice owner
        {
            get { return m_owner; }
        }

        public int elapsedTime
        {
            get { return m_elapsedTime; }
            set { m_elapsedTime = value; }
        }

        /// <summary>
        /// Drops the lowest bit of m_device_state1. For example, 201 (binary 11001001) gives 100.
        /// </summary>
        public int position
        {
            get { return (m_device_state1 >> 1); }
        }
        
        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="instance_id"></param>
        public CSiennaAM2POS(CSiennaDevice owner, int instance_id)
        {
            // Must be assigned before Init, which derives the element address from it.
            m_instance_id = instance_id;
            m_owner = owner;
            Init();
        }

        /// <summary>
        /// Update AM2PO properties based on its parent's properties
        /// </summary>
        /// <param name="updateState"></param>
        public override void Update([MarshalAs(UnmanagedType.U1)] bool updateState)
        {
            m_nid = m_owner.m_nid;
            m_domain_id_low = m_owner.m_domain_id_low;
            m_nv_selector_hi = m_owner.m_nv_selector_hi;
            m_nv_selector_lo = m_owner.m_nv_selector_lo;
            m_group_addr = m_owner.m_group_addr;
            // The channel's element address is the parent's plus instance_id - 1, wrapped by the
            // byte cast. Parent 10 with instance 1 gives 10, and instance 2 gives 11. Parent 255
            // with instance 2 gives 256, which wraps to 0.
            m_element_addr = (byte)(m_instance_id + m_owner.m_element_addr - 1);
            m_hw_ver = m_owner.m_hw_ver;
            m_sw_ver = m_owner.m_sw_ver;
            m_sw_type = m_owner.m_sw_type;
            m_base_type = m_owner.m_base_type;
            m_device_state1 = m_owner.m_device_state1;
            m_device_state2 = m_owner.m_device_state2;
            m_online = m_owner.m_online;
            m_configured = m_owner.m_configured;
            m_domainIsActive = m_owner.m_domainIsActive;
            m_parent = m_owner.m_parent;
            m_channel_index = m_owner.m_channel_index;

            // With updateState false, the motor state set earlier through UpdateState is kept,
            // while every flag below is still recomputed from the fresh copies.
            if (updateState == true)
            {
                m_device_state = m_owner.m_device_state;
            }
            // SetSwitch must precede SetDeviceName, which picks the name from m_sw_switch.
            // SetDeviceLabel is not called here, so the label keeps the value Init gave it.
            SetSwitch();
            SetImageId();
            SetDeviceName();
            SetControl();
            SetConfigure();
            SetAddressChange();
            SetSwitchControl();
            SetRuntime();
            SetDomainGenerate();
        }

        /// <summary>
        /// Return devices with the same domain id low
        /// </summary>
        public override System.Collections.ArrayList GetSiblingDevices()
        {
            System.Collections.ArrayList devices = new System.Collections.ArrayList();
            // Matches the exact runtime type name, so a subclass of CSiennaSAM2POS takes the else
            // branch. With such a parent, the list holds all of the parent's owned devices;
            // CSiennaSAM2POS.Init fills that collection with an AM2POS channel and an SM3 channel.
            if (m_owner.GetType().Name.Equals("CSiennaSAM2POS") == true)
            {
                CSiennaSAM2POS owner = (CSiennaSAM2POS)m_owner;
                devices.AddRange(owner.m_owned_devices);
            }
            else
            {
                // Any other parent yields a one-element list holding only this channel.
                devices.Add(this);
            }
            return devices;
        }

        /// <summary>
        /// Return online/configured status of the device
        /// </summary>
        public override string GetDeviceStatus()
        {
            string strStatus;

            // Offline status hides both configuration and motor state. Online status appends the
            // unconfigured text, or, when configured, a text chosen from m_device_state.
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
                    // States 0 and 1 both read as stopped, 2 as up and 3 as down. Any other value,
                    // for example 7, gets the blocked text.
                    switch (m_device_state)
                    {
                    case 0:    // stop
                    case 1:
                        strStatus = strStatus + " / " + ResourceHelper.GetString("c_actor_stop");
                        break;
                    case 2:    // relay 1 trans
                        strStatus = strStatus + " / " + ResourceHelper.GetString("c_actor_up");
                        break;
                    case 3:    // relay 2
                        strStatus = strStatus + " / " + ResourceHelper.GetString("c_actor_down");
                        break;
                    default:    // tro lai: blocked
                        strStatus = strStatus + " / " + ResourceHelper.GetString("c_actor_blocked");
                        break;
                    }
                }

            }

            return strStatus;
        }

        public override String GetHwType()
        {
            // With a CSiennaSAM2POS parent, the hardware type is the name of that parent's own
            // owner. This skips the parent, whose name is set to the fixed c_SAM2_label text.
            if (m_owner.GetType().Name.Equals("CSiennaSAM2POS") == true)
            {
                return m_owner.GetOwner().m_device_name;
            }
            else
            {
                return m_owner.m_device_name;
            }
        }

        /// <summary>
        /// Return the owner(parent) of the device.
        /// </summary>
        public override CSiennaDevice GetOwner()
        {
            return this.m_owner;
        }

        /// <summary>
        /// Maps the command byte to a state through the inherited GetMotorState and refreshes only
        /// the image id. The name and allowed-command flags stay as they were until the next
        /// Update.
        /// </summary>
        public override void UpdateState(byte cmnd)
        {
            m_device_state = GetMotorState(cmnd);
            SetImageId();
        }

        /// <summary>
        /// The image id comes from the inherited GetMotorImageId. Init, Update and UpdateState each
        /// call this after m_device_state has its value for that call.
        /// </summary>
        public void SetImageId()
        {
            m_image_id = GetMotorImageId();
        }

        /// <summary>
        /// Initilize the properties based on its owner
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
            m_sw_type = m_owner.m_sw_type;
            m_base_type = m_owner.m_base_type;
            m_device_state1 = m_owner.m_device_state1;
            m_device_state2 = m_owner.m_device_state2;
            m_online = m_owner.m_online;
            m_configured = m_owner.m_configured;
            m_domainIsActive = m_owner.m_domainIsActive;
            m_parent = m_owner.m_parent;
            // Only Init copies m_group_count; Update leaves it at this value.
            m_group_count = m_owner.m_group_count;
            m_channel_index = m_owner.m_channel_index;
            m_has_sibling = false;
            m_elapsedTime = 0;
            // Unlike Update, Init always takes the parent's state, so a new channel starts in
            // whatever state the parent holds.
            m_device_state = m_owner.m_device_state;
            SetSwitch();
            SetImageId();
            SetDeviceName();
            // The label is computed only here, at construction.
            SetDeviceLabel();
            SetControl();
            SetConfigure();
            SetAddressChange();
            SetSwitchControl();
            SetRuntime();
            SetDomainGenerate();
        }

        void SetDeviceName()
        {
            // The parent's exact type name picks one of two families of resource keys. Within each
            // family, switch values 1, 2 and 3 select the auto, manual and comfort keys. Any other
            // value, including 0, falls back to c_AM2_label.
            if (m_owner.GetType().Name.Equals("CSiennaSAM2POS") == true)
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
            return;

        }

        void SetDeviceLabel()
        {
            // A CSiennaSAM2POS parent takes precedence over m_sw_type, so a SAM2 channel gets the
            // SAM2 label even when m_sw_type is 5.
            if (m_owner.GetType().Name.Equals("CSiennaSAM2POS") == true)
            {
                m_label = ResourceHelper.GetString("c_SAM2_label");
            }
            else if (m_sw_type == 5)
            {
                m_label = ResourceHelper.GetString("c_AMX2_label");
            }
            else
            {
                m_label = ResourceHelper.GetString("c_AM2_label");
            }
        }

        /// <summary>
        /// Must run before SetDeviceName in both Init and Update, since the name depends on the
        /// copied switch value.
        /// </summary>
        void SetSwitch()
        {
            m_sw_switch = m_owner.m_sw_switch;
        }

        /// <summary>
        /// On, off and dim-value commands are never allowed for this motor. The six motion and send
        /// flags are all true only when the channel is online, configured and in an active domain,
        /// and all false otherwise.
        /// </summary>
        void SetControl()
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
                m_set_pos_allowed = true;
            }
            else
            {
                m_control_allowed = false;
                m_up_allowed = false;
                m_down_allowed = false;
                m_stop_allowed = false;
                m_sendCmd_allowed = false;
                m_set_pos_allowed = false;
            }
        }

        void SetConfigure()
        {

            // Timer control is never allowed. Configure and reset need the channel online and are
            // refused only when it is configured while its domain is inactive. For example,
            // online, configured and inactive gives false, while online and unconfigured gives
            // true.
            m_timerControl_allowed = false;

            if (m_online)
            {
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
            }
            else
            {
                m_config_allowed = false;
                m_reset_allowed = false;
            }

            // Refresh ignores m_online. It is refused only for a configured channel whose domain
            // is inactive, so an offline, unconfigured channel still allows refresh.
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
            // Each feature is gated by the version GetSwVer returns for m_sw_ver: address change
            // from 4, switch-position change from 5, domain generation from 8 and runtime setting
            // from 9. Below its gate a flag is false, whatever the status. Above the gate it needs
            // the channel configured, online and in an active domain.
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
            // Uses the same status test as SetAddressChange, at a higher version gate.
            if (SiennaDeviceUtils.GetSwVer(m_sw_ver) >= 5)
            {
                if (m_configured && m_online && m_domainIsActive)
                {
                    m_swPosChange_allowed = true;
                }
                else
                {
                    m_swPosChange_allowed = false;
                }
            }
            else
            {
                m_swPosChange_allowed = false;
            }
        }


        void SetRuntime()
        {
            // The runtime flag has the highest version gate in this class.
            if (SiennaDeviceUtils.GetSwVer(m_sw_ver) >= 9)
            {
                if (m_configured && m_online && m_domainIsActive)
                {
                    m_set_runtime_allowed = true;
                }
                else
                {
                    m_set_runtime_allowed = false;
                }
            }
            else
            {
                m_set_runtime_allowed = false;
            }
        }


        void SetDomainGenerate()
        {
            if (SiennaDeviceUtils.GetSwVer(m_sw_ver) >= 8)
            {
                // Domain generation needs only online status, not configuration. The text offers
                // extending the existing configuration when configured, and a new one otherwise.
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
                    // While offline, or below the version gate, m_domainGenerate_text is left with
                    // whatever value it last had.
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
