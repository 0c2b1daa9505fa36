/*
 * Presents a dimming channel of an owner device as its own actuator, without a brightness cutoff:
 * every dim level maps straight to a scaled value. Init copies the owner's addressing, version and
 * status fields and decodes the owner's packed state into an on/off bit and a brightness. It then
 * sets the name, the label and the permission flags. Update repeats the copy and the recomputation
 * but re-decodes the state only when asked. The name, the sibling list and the hardware type
 * depend on whether the owner's runtime class is CSiennaSAMDR.
 */
using System;
using System.Collections;
using System.Runtime;
using System.Runtime.InteropServices;

namespace WelsaTro
{
    public class CSiennaAMDR: CSiennaActuator
    {
        /// <summary>
        /// Parent device; Init dereferences it at once, so it must be non-null.
        /// </summary>
        private CSiennaDevice m_owner;

        private int m_brightness;

        public CSiennaDevice owner
        {
            get
            {
                return m_owner;
            }
        }

        public int brightness
        {
            get
            {
                return m_brightness;
            }
        }

        /// <summary>
        /// instance_id is set before Init because the element address derives from it.
        /// </summary>
        public CSiennaAMDR(CSiennaDevice owner, int instance_id)
        {
            m_instance_id = instance_id;
            m_owner = owner;
            Init();
        }

        /// <summary>
        /// With updateState false the current state and brightness are kept; m_label and
        /// m_group_count keep their Init values.
        /// </summary>
        public override void Update([MarshalAs(UnmanagedType.U1)] bool updateState)
        {
            this.m_nid = this.m_owner.m_nid;
            this.m_domain_id_low = this.m_owner.m_domain_id_low;
            CSiennaDevice source = this.m_owner;
            this.m_nv_selector_hi = source.m_nv_selector_hi;
            this.m_nv_selector_lo = source.m_nv_selector_lo;
            this.m_group_addr = source.m_group_addr;
            // Instance 1 shares the owner's element address and instance 2 takes the next one; the
            // byte cast wraps 256 to 0.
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
            if (updateState)
            {
                this.SetDeviceState();
            }
            this.SetImageId();
            this.SetDeviceName();
            this.SetControl();
            this.SetConfigure();
            this.SetAddressChange();
            this.SetDimControl();
            this.SetDomainGenerate();
        }

        public override ArrayList GetSiblingDevices()
        {
            ArrayList devices = new ArrayList();
            // Tests the exact runtime class name: only a CSiennaSAMDR owner contributes its
            // owned-device list, and any other owner gives a list holding only this channel.
            if (m_owner.GetType().Name.Equals("CSiennaSAMDR"))
            {
                CSiennaSAMDR samdr = (CSiennaSAMDR)m_owner;
                devices.AddRange(samdr.m_owned_devices);
            }
            else
            {
                devices.Add(this);
            }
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
                    // 1 to 3 read as on, while 0 and anything above 3 read as off; SetDeviceState
                    // alone yields only 0 or 1.
                    int state = this.m_device_state;
                    if (state != 0)
                    {
                        if (state >= 1 && state <= 3)
                        {
                            status = status + " / " + WelsaTro.ResourceHelper.GetString("c_actor_on");
                        }
                        else
                        {
                            status = status + " / " + WelsaTro.ResourceHelper.GetString("c_actor_off");
                        }
                    }
                    else
                    {
                        status = status + " / " + WelsaTro.ResourceHelper.GetString("c_actor_off");
                    }
                }
            }
            return status;
        }

        public override string GetHwType()
        {
            // With a CSiennaSAMDR owner, the hardware type is the name of that owner's own owner.
            if (m_owner.GetType().Name.Equals("CSiennaSAMDR"))
            {
                return this.m_owner.GetOwner().m_device_name;
            }
            return this.m_owner.m_device_name;
        }

        public override CSiennaDevice GetOwner()
        {
            return this.m_owner;
        }

        /// <summary>
        /// Takes the state from a switch command and refreshes the image; brightness is untouched.
        /// </summary>
        public override void UpdateState(byte cmnd)
        {
            m_device_state = GetSwitchState(cmnd);
            SetImageId();
        }

        public void SetImageId()
        {
            m_image_id = GetOnOffImageId(23);
        }

        /// <summary>
        /// Keeps the low six bits and scales with no cutoff: level L gives L*100/63 in integer
        /// arithmetic, so 63 gives 100, 32 gives 50 and 1 gives 1.
        /// </summary>
        public void SetBrightness(int dimmerSetting)
        {
            this.m_brightness = System.Convert.ToInt32(Math.Round((double)((dimmerSetting & 63) * 100 / 63)));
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
            this.m_configured = source.m_configured;
            this.m_domainIsActive = source.m_domainIsActive;
            this.m_parent = source.m_parent;
            this.m_group_count = source.m_group_count;
            this.m_channel_index = source.m_channel_index;
            this.m_has_sibling = false;
            this.SetDeviceState();
            this.SetImageId();
            this.SetDeviceName();
            // The label copies the name just set, so SetDeviceName must run first; Update later
            // refreshes only the name.
            this.m_label = this.m_device_name;
            this.SetControl();
            this.SetConfigure();
            this.SetAddressChange();
            this.SetDimControl();
            this.SetDomainGenerate();
        }

        /// <summary>
        /// Uses c_SAMD_label for a CSiennaSAMDR owner and c_AMD_label otherwise, regardless of
        /// switch position.
        /// </summary>
        private void SetDeviceName()
        {
            if (this.m_owner.GetType().Name.Equals("CSiennaSAMDR"))
            {
                this.m_device_name = WelsaTro.ResourceHelper.GetString("c_SAMD_label");
                return;
            }
            this.m_device_name = WelsaTro.ResourceHelper.GetString("c_AMD_label");
        }

        /// <summary>
        /// Bit 0 of the owner state is on/off and bits from 2 upward hold the dim level, with no
        /// cutoff: owner state 0x81 (129) gives on and brightness 32*100/63 = 50.
        /// </summary>
        private void SetDeviceState()
        {
            int ownerState = this.m_owner.m_device_state;
            this.m_device_state = (byte)(ownerState & 1);
            this.m_brightness = System.Convert.ToInt32(Math.Round((double)((ownerState >> 2) * 100 / 63)));
        }

        /// <summary>
        /// On, off, up, down and stop are always off; control and sending commands need online,
        /// configured and an active domain.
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
        /// Configure and reset need online and are blocked for a configured device with an inactive
        /// domain; refresh has the same block without the online check.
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
            if (!this.m_domainIsActive && this.m_configured)
            {
                this.m_refresh_allowed = false;
                return;
            }
            this.m_refresh_allowed = true;
        }

        /// <summary>
        /// Needs version 4 or higher plus online, configured and an active domain.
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
        /// Dim-value setting needs version 6 or higher and the same three flags.
        /// </summary>
        private void SetDimControl()
        {
            if (SiennaDeviceUtils.GetSwVer(this.m_sw_ver) >= 6 && this.m_configured && this.m_online && this.m_domainIsActive)
            {
                this.m_dimValueSet_allowed = true;
                return;
            }
            this.m_dimValueSet_allowed = false;
        }

        /// <summary>
        /// Needs version 8 or higher and online; uses c_extend_cfg_txt when configured and
        /// c_new_cfg_txt otherwise, and leaves the text as it was when not allowed.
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
        /// Copies the owner's switch position; Init and Update already copy it directly.
        /// </summary>
        private void SetSwitch()
        {
            this.m_sw_switch = this.m_owner.m_sw_switch;
        }

        private void SetSwitchControl()
        {
            if (SiennaDeviceUtils.AMDSlidingSwitch(this.m_sw_ver) && this.m_configured && this.m_online && this.m_domainIsActive)
            {
                this.m_swPosChange_allowed = true;
            }
            else
            {
                this.m_swPosChange_allowed = false;
            }
            this.m_swPosChange_allowed = false;
        }
    }
}
