/*
 * Presents one channel of a multi-channel owner device as its own actuator. It mirrors the owner's
 * addressing, version and status fields, takes its own on/off state from the owner's packed state,
 * and derives the allowed actions from the online, configured and domain-active flags. The
 * constructor runs Init once. Update is the refresh path: it re-copies the owner fields, clears
 * the alarm and re-reads the state only when asked. It then recomputes the image, the name and the
 * permission flags, and those setters read the fields just copied, so the copy must come first.
 */
using System.Collections;
using System.Runtime;
using System.Runtime.InteropServices;

namespace WelsaTro
{
    public class CSiennaAM2LC: CSiennaActuator
    {
        /// <summary>
        /// Parent whose fields and packed state are mirrored; Init dereferences it at once, so it
        /// must be non-null by then.
        /// </summary>
        private CSiennaDevice m_owner;

        /// <summary>
        /// Init and Update both reset this to false, so an alarm set through current_alarm lasts
        /// only until the next Update.
        /// </summary>
        private bool m_current_alarm;

        private ushort m_threshold;

        public CSiennaDevice owner
        {
            get
            {
                return m_owner;
            }
        }

        public bool current_alarm
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.m_current_alarm;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.m_current_alarm = value;
            }
        }

        public ushort threshold
        {
            get
            {
                return this.m_threshold;
            }
            set
            {
                m_threshold = value;
            }
        }

        /// <summary>
        /// instance_id is assigned before Init because Init uses it for the element address and for
        /// the nibble choice in SetDeviceState.
        /// </summary>
        public CSiennaAM2LC(CSiennaDevice owner, int instance_id)
        {
            m_instance_id = instance_id;
            m_owner = owner;
            Init();
        }

        /// <summary>
        /// With updateState false the existing m_device_state, for example one set by UpdateState,
        /// is kept; unlike Init this leaves m_label, m_group_count and m_has_sibling untouched.
        /// </summary>
        public override void Update([MarshalAs(UnmanagedType.U1)] bool updateState)
        {
            this.m_nid = this.m_owner.m_nid;
            this.m_domain_id_low = this.m_owner.m_domain_id_low;
            CSiennaDevice source = this.m_owner;
            this.m_nv_selector_hi = source.m_nv_selector_hi;
            this.m_nv_selector_lo = source.m_nv_selector_lo;
            this.m_group_addr = source.m_group_addr;
            // Channels take consecutive element addresses starting from the owner's: owner address
            // 10 gives instance 1 address 10 and instance 2 address 11; the byte cast wraps 256 to
            // 0.
            this.m_element_addr = (byte)(this.m_instance_id + source.m_element_addr - 1);
            this.m_hw_ver = source.m_hw_ver;
            this.m_sw_ver = source.m_sw_ver;
            this.m_sw_switch = source.m_sw_switch;
            this.m_sw_type = source.m_sw_type;
            this.m_base_type = source.m_base_type;
            this.m_online = source.m_online;
            this.m_configured = source.m_configured;
            this.m_domainIsActive = source.m_domainIsActive;
            this.m_parent = source.m_parent;
            this.m_channel_index = source.m_channel_index;
            this.m_current_alarm = false;
            if (updateState)
            {
                this.SetDeviceState();
            }
            // Runs after the optional state read so the image matches the state.
            this.SetImageId();
            this.m_device_name = WelsaTro.ResourceHelper.GetString("c_AM2LC_label");
            this.SetControl();
            this.SetConfigure();
            this.SetAddressChange();
            this.SetThresholdChange();
            this.SetDomainGenerate();
        }

        public override ArrayList GetSiblingDevices()
        {
            ArrayList devices = new ArrayList();
            devices.Add(this);
            return devices;
        }

        public override string GetDeviceStatus()
        {
            string status;
            if (!this.m_online)
            {
                status = WelsaTro.ResourceHelper.GetString("c_device_offline");
            }
            else
            {
                status = WelsaTro.ResourceHelper.GetString("c_device_online");
                if (!this.m_configured)
                {
                    status = status + " / " + WelsaTro.ResourceHelper.GetString("c_dev_uncfg");
                }
                else
                {
                    // States 1 and 3 read as on and states 0 and 2 as off, so within 0 to 3 only
                    // bit 0 decides; any other value shows off.
                    switch (m_device_state)
                    {
                        case 0:
                        case 2:
                            status = status + " / " + WelsaTro.ResourceHelper.GetString("c_actor_off");
                            break;
                        case 1:
                        case 3:
                            status = status + " / " + WelsaTro.ResourceHelper.GetString("c_actor_on");
                            break;
                        default:
                            status = status + " / " + WelsaTro.ResourceHelper.GetString("c_actor_off");
                            break;
                    }
                }
            }
            return status;
        }

        public override string GetHwType()
        {
            // Reports the owner's display name, not this channel's label.
            return this.m_owner.m_device_name;
        }

        public override CSiennaDevice GetOwner()
        {
            return this.m_owner;
        }

        /// <summary>
        /// Takes the state from a switch command via the base class and refreshes the image to
        /// match.
        /// </summary>
        public override void UpdateState(byte cmnd)
        {
            m_device_state = GetSwitchState(cmnd);
            SetImageId();
        }

        public void SetImageId()
        {
            m_image_id = GetOnOffImageId(19);
        }

        public void SetThresholdValue(byte hiByte, byte loByte)
        {
            // Big-endian combine: hi 0x01 and lo 0x2C give 0x012C, which is 300.
            this.m_threshold = (ushort)(hiByte << 8 | loByte);
        }

        private void Init()
        {
            this.m_nid = this.m_owner.m_nid;
            this.m_domain_id_low = this.m_owner.m_domain_id_low;
            CSiennaDevice source = this.m_owner;
            this.m_nv_selector_hi = source.m_nv_selector_hi;
            this.m_nv_selector_lo = source.m_nv_selector_lo;
            this.m_group_addr = source.m_group_addr;
            this.m_element_addr = (byte)(this.m_instance_id + source.m_element_addr - 1);
            this.m_hw_ver = source.m_hw_ver;
            this.m_sw_ver = source.m_sw_ver;
            this.m_sw_switch = source.m_sw_switch;
            this.m_sw_type = source.m_sw_type;
            this.m_base_type = source.m_base_type;
            this.m_online = source.m_online;
            this.m_domainIsActive = source.m_domainIsActive;
            this.m_configured = source.m_configured;
            this.m_parent = source.m_parent;
            this.m_group_count = source.m_group_count;
            this.m_channel_index = source.m_channel_index;
            this.m_has_sibling = false;
            this.m_current_alarm = false;
            this.SetDeviceState();
            this.SetImageId();
            // Name and label start as the same string; later Updates rewrite only the name.
            string label = WelsaTro.ResourceHelper.GetString("c_AM2LC_label");
            this.m_device_name = label;
            this.m_label = label;
            this.SetControl();
            this.SetConfigure();
            this.SetAddressChange();
            this.SetThresholdChange();
            this.SetDomainGenerate();
        }

        private void SetDeviceName()
        {
            this.m_device_name = WelsaTro.ResourceHelper.GetString("c_AM2LC_label");
        }

        /// <summary>
        /// The owner packs two channel states into one value: instance 1 takes the low four bits
        /// and instance 2 the bits above them. Owner state 0x31 gives instance 1 the value 1 and
        /// instance 2 the value 3; any other instance id takes the whole value cut to a byte.
        /// </summary>
        private void SetDeviceState()
        {
            int ownerState = this.m_owner.m_device_state;
            int instance = this.m_instance_id;
            switch (instance)
            {
                case 1:
                    this.m_device_state = (byte)(ownerState & 15);
                    break;
                case 2:
                    this.m_device_state = (byte)(ownerState >> 4);
                    break;
                default:
                    this.m_device_state = (byte)ownerState;
                    break;
            }
        }

        /// <summary>
        /// On, off, control and sending commands need the device online, configured and in an
        /// active domain; up, down, stop and dim-value actions are always off here.
        /// </summary>
        private void SetControl()
        {
            this.m_up_allowed = false;
            this.m_down_allowed = false;
            this.m_stop_allowed = false;
            this.m_dimValueSet_allowed = false;
            if (this.m_online && this.m_configured && this.m_domainIsActive)
            {
                this.m_control_allowed = true;
                this.m_on_allowed = true;
                this.m_off_allowed = true;
                this.m_sendCmd_allowed = true;
            }
            else
            {
                this.m_control_allowed = false;
                this.m_on_allowed = false;
                this.m_off_allowed = false;
                this.m_sendCmd_allowed = false;
            }
        }

        /// <summary>
        /// Configure and reset need online and are blocked for a configured device whose domain is
        /// inactive; refresh has the same block but no online check.
        /// </summary>
        private void SetConfigure()
        {
            this.m_swPosChange_allowed = false;
            this.m_timerControl_allowed = false;
            if (this.m_online)
            {
                if (!this.m_domainIsActive && this.m_configured)
                {
                    this.m_config_allowed = false;
                    this.m_reset_allowed = false;
                }
                else
                {
                    this.m_config_allowed = true;
                    this.m_reset_allowed = true;
                }
            }
            else
            {
                this.m_config_allowed = false;
                this.m_reset_allowed = false;
            }
            if (!this.m_domainIsActive && this.m_configured)
            {
                this.m_refresh_allowed = false;
            }
            else
            {
                this.m_refresh_allowed = true;
            }
        }

        /// <summary>
        /// Needs software version 4 or higher from GetSwVer, plus online, configured and an active
        /// domain.
        /// </summary>
        private void SetAddressChange()
        {
            if (SiennaDeviceUtils.GetSwVer(this.m_sw_ver) >= 4 && this.m_configured && this.m_online && this.m_domainIsActive)
            {
                this.m_addrChange_allowed = true;
                return;
            }
            this.m_addrChange_allowed = false;
        }

        /// <summary>
        /// Needs version 8 or higher and online only; picks the c_extend_cfg_txt string for a
        /// configured device and c_new_cfg_txt otherwise, and leaves the text as it was when not
        /// allowed.
        /// </summary>
        private void SetDomainGenerate()
        {
            if (SiennaDeviceUtils.GetSwVer(this.m_sw_ver) >= 8 && this.m_online)
            {
                this.m_domainGenerate_allowed = true;
                if (this.m_configured)
                {
                    this.m_domainGenerate_text = WelsaTro.ResourceHelper.GetString("c_extend_cfg_txt");
                    return;
                }
                this.m_domainGenerate_text = WelsaTro.ResourceHelper.GetString("c_new_cfg_txt");
                return;
            }
            else
            {
                this.m_domainGenerate_allowed = false;
            }
        }

        /// <summary>
        /// Same three-flag rule as control, with no version check.
        /// </summary>
        private void SetThresholdChange()
        {
            if (this.m_configured && this.m_online && this.m_domainIsActive)
            {
                this.m_set_threshold_allowed = true;
                return;
            }
            this.m_set_threshold_allowed = false;
        }
    }
}
