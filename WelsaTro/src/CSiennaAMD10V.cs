/*
 * Models one actuator channel of a parent device. The channel copies its addressing, version,
 * status and state fields from that owner. The constructor stores the owner and instance number
 * and then runs Init, which copies the owner's fields and derives the on/off state, brightness,
 * image, name, label and permission flags. Update repeats the copy for an existing object but sets
 * only the name, not the label, and recomputes on/off state and brightness only when asked. The
 * permission flags depend on online, configured and domain-active status. Address change, dimming
 * and domain generation also need a minimum software version.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Data.Common;
using System.Text;

namespace WelsaTro
{
    public class CSiennaAMD10V : CSiennaActuator
    {
        /// <summary>
        /// Parent device that supplies every copied field; it is assigned only in the constructor.
        /// </summary>
        private CSiennaDevice m_owner;
        /// <summary>
        /// Brightness in percent, written by SetDeviceState from the owner's state and by
        /// SetBrightness from a 0 to 63 dim value.
        /// </summary>
        private int m_brightness;



        public CSiennaDevice owner
        {
            get { return m_owner; }
        }
        public int brightness
        {
            get { return m_brightness; }
        }
        /// <summary>
        /// The instance and owner must be stored before Init, because Init reads both to derive the
        /// element address and to copy the owner's data.
        /// </summary>
        public CSiennaAMD10V(CSiennaDevice owner, int instance_id)
        {
            this.m_instance_id = instance_id;
            this.m_owner = owner;
            Init();
        }

        /// <summary>
        /// Re-copies the owner's fields and recomputes the flags for an existing channel. Unlike
        /// Init, it leaves m_group_count and the label alone. When updateState is false, the
        /// current on/off state and brightness are kept and only the image is recalculated.
        /// </summary>
        public override void Update([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool updateState)
        {
            this.m_nid = this.m_owner.m_nid;
            this.m_domain_id_low = this.m_owner.m_domain_id_low;
            this.m_nv_selector_hi = this.m_owner.m_nv_selector_hi;
            this.m_nv_selector_lo = this.m_owner.m_nv_selector_lo;
            this.m_group_addr = this.m_owner.m_group_addr;
            // Channels take consecutive element addresses starting at the owner's. With owner
            // address 5, instance 1 gets 5 and instance 2 gets 6. The byte cast wraps, so a sum of
            // 256 becomes 0.
            this.m_element_addr = (byte)(this.m_instance_id + this.m_owner.m_element_addr - 1);
            this.m_hw_ver = this.m_owner.m_hw_ver;
            this.m_sw_ver = this.m_owner.m_sw_ver;
            this.m_sw_switch = this.m_owner.m_sw_switch;
            this.m_sw_type = this.m_owner.m_sw_type;
            this.m_base_type = this.m_owner.m_base_type;
            this.m_device_state1 = this.m_owner.m_device_state1;
            this.m_device_state2 = this.m_owner.m_device_state2;
            this.m_online = this.m_owner.m_online;
            this.m_configured = this.m_owner.m_configured;
            this.m_domainIsActive = this.m_owner.m_domainIsActive;
            this.m_parent = this.m_owner.m_parent;
            this.m_channel_index = this.m_owner.m_channel_index;
            this.SetSwitch();
            if (updateState)
                this.SetDeviceState();
            this.SetImageId();
            this.m_device_name = ResourceHelper.GetString("c_AMD10V_label");
            this.SetControl();
            this.SetConfigure();
            this.SetAddressChange();
            this.SetDimControl();
            // Switch position change is never offered for this actuator type.
            this.m_swPosChange_allowed = false;
            this.SetDomainGenerate();
        }

        /// <summary>
        /// This actuator has no siblings, so the list holds only this channel.
        /// </summary>
        public override ArrayList GetSiblingDevices()
        {
            ArrayList list = new ArrayList();
            list.Add(this);
            return list;
        }

        /// <summary>
        /// Builds the status text from checks in a fixed order: offline takes precedence, then
        /// unconfigured, then the on/off state.
        /// </summary>
        public override string GetDeviceStatus()
        {
            string status;
            if (!this.m_online)
                status = ResourceHelper.GetString("c_device_offline");
            else if (!this.m_configured)
            {
                status = ResourceHelper.GetString("c_device_online") + " / " + ResourceHelper.GetString("c_dev_uncfg");
            }
            else
            {
                int state = m_device_state;
                if (state != 0)
                {
                    // States 1 to 3 read as on, and 0 or any other value reads as off. For
                    // example, state 1 gives online / on and state 4 gives online / off.
                    switch (state)
                    {
                        case 1:
                        case 2:
                        case 3:
                            status = ResourceHelper.GetString("c_device_online") + " / " + ResourceHelper.GetString("c_actor_on");
                            break;
                        default:
                            status = ResourceHelper.GetString("c_device_online") + " / " + ResourceHelper.GetString("c_actor_off");
                            break;
                    }
                }
                else
                {
                    status = ResourceHelper.GetString("c_device_online") + " / " + ResourceHelper.GetString("c_actor_off");
                }
            }
            return status;
        }

        /// <summary>
        /// Reports the owner's device name as the hardware type, not this channel's own name.
        /// </summary>
        public override string GetHwType()
        {
            return this.m_owner.m_device_name;
        }

        public override CSiennaDevice GetOwner()
        {
            return this.m_owner;
        }

        /// <summary>
        /// Takes the new state from the command byte through GetSwitchState and refreshes the
        /// image; brightness is left unchanged.
        /// </summary>
        public override void UpdateState(byte cmnd)
        {
            m_device_state = GetSwitchState(cmnd);
            SetImageId();
        }

        public void SetImageId()
        {
            // The image is chosen through GetOnOffImageId with the fixed argument 23.
            m_image_id = GetOnOffImageId(23);
        }

        /// <summary>
        /// Scales a 0 to 63 dim setting to percent. The division is integer division, so the value
        /// is truncated before Math.Round sees it: 32 gives 3200 / 63 = 50, and 63 gives 100.
        /// </summary>
        public void SetBrightness(int dimmerSetting)
        {
            this.m_brightness = Convert.ToInt32(Math.Round(Convert.ToDouble(dimmerSetting * 100 / 63)));
        }

        /// <summary>
        /// Full first-time setup. It copies the owner's data including m_group_count, marks the
        /// channel as having no sibling, and computes state, image, name, label and every
        /// permission flag. The flag setters read the online, configured, domain and version
        /// fields, so those must be copied first.
        /// </summary>
        private void Init()
        {
            this.m_nid = this.m_owner.m_nid;
            this.m_domain_id_low = this.m_owner.m_domain_id_low;
            this.m_nv_selector_hi = this.m_owner.m_nv_selector_hi;
            this.m_nv_selector_lo = this.m_owner.m_nv_selector_lo;
            this.m_group_addr = this.m_owner.m_group_addr;
            this.m_element_addr = (byte)(this.m_instance_id + this.m_owner.m_element_addr - 1);
            this.m_hw_ver = this.m_owner.m_hw_ver;
            this.m_sw_ver = this.m_owner.m_sw_ver;
            this.m_sw_switch = this.m_owner.m_sw_switch;
            this.m_sw_type = this.m_owner.m_sw_type;
            this.m_base_type = this.m_owner.m_base_type;
            this.m_device_state1 = this.m_owner.m_device_state1;
            this.m_device_state2 = this.m_owner.m_device_state2;
            this.m_online = this.m_owner.m_online;
            this.m_configured = this.m_owner.m_configured;
            this.m_domainIsActive = this.m_owner.m_domainIsActive;
            this.m_parent = this.m_owner.m_parent;
            this.m_group_count = this.m_owner.m_group_count;
            this.m_channel_index = this.m_owner.m_channel_index;
            this.m_has_sibling = false;
            this.SetSwitch();
            this.SetDeviceState();
            this.SetImageId();
            this.m_device_name = ResourceHelper.GetString("c_AMD10V_label");
            this.m_label = ResourceHelper.GetString("c_AMD10V_label");
            this.SetControl();
            this.SetConfigure();
            this.SetAddressChange();
            this.SetDimControl();
            this.m_swPosChange_allowed = false;
            this.SetDomainGenerate();
        }

        private void SetDeviceName()
        {
            this.m_device_name = ResourceHelper.GetString("c_AMD10V_label");
        }

        private void SetDeviceLabel()
        {
            this.m_label = ResourceHelper.GetString("c_AMD10V_label");
        }

        /// <summary>
        /// Splits the owner's state into two parts: bit 0 is the on/off state, and the bits from 2
        /// upward are a 0 to 63 dim level. For example, owner state 253 has bit 0 set, so the
        /// channel is on, and 253 &gt;&gt; 2 = 63, which scales to 100 percent.
        /// </summary>
        private void SetDeviceState()
        {
            int swVer = SiennaDeviceUtils.GetSwVer(this.m_sw_ver);
            int ownerState = this.m_owner.m_device_state;
            this.m_device_state = (byte)((byte)ownerState & 1U);
            this.m_brightness = Convert.ToInt32(Math.Round(Convert.ToDouble((ownerState >> 2) * 100 / 63)));
        }

        /// <summary>
        /// Direct on, off, up, down and stop are always disabled. Generic control and command
        /// sending are enabled only when the device is online, configured and in the active domain.
        /// </summary>
        private void SetControl()
        {
            this.m_on_allowed = false;
            this.m_off_allowed = false;
            this.m_up_allowed = false;
            this.m_down_allowed = false;
            this.m_stop_allowed = false;
            if (this.m_online && this.m_configured && this.m_domainIsActive)
            {
                this.m_control_allowed = true;
                this.m_sendCmd_allowed = true;
            }
            else
            {
                this.m_control_allowed = false;
                this.m_sendCmd_allowed = false;
            }
        }

        /// <summary>
        /// Timer control is always off. Configure and reset need the device online and are refused
        /// when it is configured into an inactive domain. Refresh ignores the online state. For
        /// example, online, configured and inactive turns all three off, while offline and
        /// unconfigured turns config and reset off but refresh on.
        /// </summary>
        private void SetConfigure()
        {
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
            if (this.m_domainIsActive || !this.m_configured)
                this.m_refresh_allowed = true;
            else
                this.m_refresh_allowed = false;
        }

        /// <summary>
        /// Address change needs a version of at least 4, as returned by SiennaDeviceUtils.GetSwVer
        /// for m_sw_ver. It also needs the device online, configured and in an active domain.
        /// </summary>
        private void SetAddressChange()
        {
            if (SiennaDeviceUtils.GetSwVer(this.m_sw_ver) >= 4)
            {
                if (this.m_configured && this.m_online && this.m_domainIsActive)
                    this.m_addrChange_allowed = true;
                else
                    this.m_addrChange_allowed = false;
            }
            else
                this.m_addrChange_allowed = false;
        }

        /// <summary>
        /// Setting a dim value needs version 6 or higher plus the same online, configured and
        /// active-domain conditions.
        /// </summary>
        private void SetDimControl()
        {
            if (SiennaDeviceUtils.GetSwVer(this.m_sw_ver) >= 6)
            {
                if (this.m_configured && this.m_online && this.m_domainIsActive)
                    this.m_dimValueSet_allowed = true;
                else
                    this.m_dimValueSet_allowed = false;
            }
            else
                this.m_dimValueSet_allowed = false;
        }

        /// <summary>
        /// Domain generation needs version 8 or higher and the device online. The text offers
        /// extending the configuration when the device is configured and a new configuration
        /// otherwise. When generation is not allowed, the text keeps its previous value.
        /// </summary>
        private void SetDomainGenerate()
        {
            if (SiennaDeviceUtils.GetSwVer(this.m_sw_ver) >= 8)
            {
                if (this.m_online)
                {
                    this.m_domainGenerate_allowed = true;
                    if (this.m_configured)
                        this.m_domainGenerate_text = ResourceHelper.GetString("c_extend_cfg_txt");
                    else
                        this.m_domainGenerate_text = ResourceHelper.GetString("c_new_cfg_txt");
                }
                else
                    this.m_domainGenerate_allowed = false;
            }
            else
                this.m_domainGenerate_allowed = false;
        }

        private void SetSwitch()
        {
            this.m_sw_switch = this.m_owner.m_sw_switch;
        }

        private void SetSwitchControl()
        {
            this.m_swPosChange_allowed = false;
        }
    }
}
