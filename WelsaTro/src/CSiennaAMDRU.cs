/*
 * Models one dimmer actuator channel that mirrors its owner device and also decodes dimmer
 * parameters from the owner's state bytes. Init and Update copy the owner's fields, including
 * m_device_state3, then run SetDimParameters. That method unpacks dim speed, speed factor, curve,
 * the on/off-without-curve flags, brightness and the minimum and maximum dim limits from packed
 * bits. Because Update runs SetDimParameters every time, values written through the public setters
 * hold only until the next Update. Checks on whether the owner type name is CSiennaSAMDRU choose
 * the sibling list, hardware type, name and label.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Data.Common;
using System.Text;

namespace WelsaTro
{
    public class CSiennaAMDRU : CSiennaActuator
    {

        /// <summary>
        /// Parent device that supplies every copied field; it is assigned only in the constructor.
        /// </summary>
        private CSiennaDevice m_owner;
        /// <summary>
        /// Percent value derived from m_device_state1 on a 0 to 200 scale.
        /// </summary>
        private int m_brightness;
        /// <summary>
        /// Curve index from 0 to 3, taken from bits 2 and 3 of m_device_state2.
        /// </summary>
        private int m_dimcurve;
        /// <summary>
        /// Either 0 or 1, taken from bit 4 of m_device_state2.
        /// </summary>
        private int m_dimspeed_factor;
        /// <summary>
        /// The owner's state shifted right by four and multiplied by 20.
        /// </summary>
        private int m_dimspeed;
        /// <summary>
        /// Ranges from 50 to 125 in steps of 5, taken from the high nibble of m_device_state3.
        /// </summary>
        private int m_maxdimlimit;
        /// <summary>
        /// Ranges from 0 to 75 in steps of 5, taken from the low nibble of m_device_state3.
        /// </summary>
        private int m_mindimlimit;
        /// <summary>
        /// Set from bit 5 of m_device_state2.
        /// </summary>
        private bool m_off_wo_curve;
        /// <summary>
        /// Set from bit 6 of m_device_state2.
        /// </summary>
        private bool m_on_wo_curve;

        public CSiennaDevice owner
        {
            get { return m_owner; }
        }
        public int brightness
        {
            get { return m_brightness; }
        }

        public int dimCurve
        {
            get { return m_dimcurve; }
            set { m_dimcurve = value; }
        }

        public int dimSpeed
        {
            get { return m_dimspeed; }
            set { m_dimspeed = value; }
        }

        public int dimSpeedFactor
        {
            get { return m_dimspeed_factor; }
            set { m_dimspeed_factor = value; }
        }

        public int minDimLimit
        {
            get { return m_mindimlimit; }
            set { m_mindimlimit = value; }
        }

        public int maxDimLimit
        {
            get { return m_maxdimlimit; }
            set { m_maxdimlimit = value; }
        }

        /// <summary>
        /// The MarshalAs U1 attributes make the bool cross native boundaries as a single byte. The
        /// next Update replaces any value set here with the decoded bit.
        /// </summary>
        public bool off_wo_curve
        {
            [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get { return m_off_wo_curve; }
            [param: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set { m_off_wo_curve = value; }
        }

        public bool on_wo_curve
        {
            [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get { return m_on_wo_curve; }
            [param: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set { m_on_wo_curve = value; }
        }
        /// <summary>
        /// The instance and owner must be stored first because Init reads both.
        /// </summary>
        public CSiennaAMDRU(CSiennaDevice owner, int instance_id)
        {
            this.m_instance_id = instance_id;
            this.m_owner = owner;
            Init();
        }

        /// <summary>
        /// Refreshes an existing channel from its owner. SetDimParameters runs whether or not
        /// updateState is set, so dim settings, brightness and limits are always refreshed, while
        /// on/off changes only when updateState is true. Unlike Init, this leaves m_group_count and
        /// the label alone.
        /// </summary>
        public override void Update([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool updateState)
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
            this.m_device_state3 = this.m_owner.m_device_state3;
            this.m_online = this.m_owner.m_online;
            this.m_configured = this.m_owner.m_configured;
            this.m_domainIsActive = this.m_owner.m_domainIsActive;
            this.m_parent = this.m_owner.m_parent;
            this.m_channel_index = this.m_owner.m_channel_index;
            this.SetSwitch();
            if (updateState)
                this.SetDeviceState();
            this.SetDimParameters();
            this.SetImageId();
            this.SetDeviceName();
            this.SetControl();
            this.SetConfigure();
            this.SetAddressChange();
            this.SetDimControl();
            this.m_swPosChange_allowed = false;
            this.SetDomainGenerate();
        }

        /// <summary>
        /// When the owner is a CSiennaSAMDRU, the siblings are its m_owned_devices; otherwise the
        /// list holds only this channel. The match is on the exact runtime type name.
        /// </summary>
        public override ArrayList GetSiblingDevices()
        {
            ArrayList list = new ArrayList();
            if (this.m_owner.GetType().Name.Equals("CSiennaSAMDRU"))
                list.AddRange(((CSiennaSAMDRU)this.m_owner).m_owned_devices);
            else
                list.Add(this);
            return list;
        }

        /// <summary>
        /// Status is decided in order: offline, then unconfigured, then states 1 to 3 as on and all
        /// other states as off.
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

        public override string GetHwType()
        {
            // For a CSiennaSAMDRU owner, the hardware type comes from that owner's own owner;
            // otherwise from the direct owner's name.
            return !this.m_owner.GetType().Name.Equals("CSiennaSAMDRU") ? this.m_owner.m_device_name : this.m_owner.GetOwner().m_device_name;
        }

        public override CSiennaDevice GetOwner()
        {
            return this.m_owner;
        }

        /// <summary>
        /// Sets the state from the command byte through GetSwitchState and refreshes the image,
        /// leaving the dim parameters unchanged.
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
        /// Scales 0 to 200 to percent without the switch-dependent floor that CSiennaAMDN applies.
        /// For example, 101 gives 50 after integer division. The next Update recomputes brightness
        /// from m_device_state1.
        /// </summary>
        public void SetBrightness(int dimmerSetting)
        {
            this.m_brightness = Convert.ToInt32(Math.Round(Convert.ToDouble(dimmerSetting * 100 / 200)));
        }

        /// <summary>
        /// Zeroes curve, speed, speed factor and the without-curve flags, then lets
        /// SetDimParameters fill them and the dim limits from the copied bytes. Name and label are
        /// set after the owner type is known from m_owner.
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
            this.m_device_state3 = this.m_owner.m_device_state3;
            this.m_online = this.m_owner.m_online;
            this.m_configured = this.m_owner.m_configured;
            this.m_domainIsActive = this.m_owner.m_domainIsActive;
            this.m_parent = this.m_owner.m_parent;
            this.m_group_count = this.m_owner.m_group_count;
            this.m_channel_index = this.m_owner.m_channel_index;
            this.m_has_sibling = false;
            this.m_dimcurve = 0;
            this.m_dimspeed = 0;
            this.m_dimspeed_factor = 0;
            this.m_on_wo_curve = false;
            this.m_off_wo_curve = false;
            this.SetSwitch();
            this.SetDeviceState();
            this.SetDimParameters();
            this.SetImageId();
 
            this.SetDeviceName();
            this.SetDeviceLabel();
            this.SetControl();
            this.SetConfigure();
            this.SetAddressChange();
            this.SetDimControl();
            this.m_swPosChange_allowed = false;
            this.SetDomainGenerate();
        }

        /// <summary>
        /// The name depends only on whether the owner's type name is exactly CSiennaSAMDRU.
        /// </summary>
        private void SetDeviceName()
        {
            if (this.m_owner.GetType().Name.Equals("CSiennaSAMDRU"))
                this.m_device_name = ResourceHelper.GetString("c_SAMDRU_label");
            else
                this.m_device_name = ResourceHelper.GetString("c_AMDRU_label");
        }

        private void SetDeviceLabel()
        {
            if (this.m_owner.GetType().Name.Equals("CSiennaSAMDRU"))
                this.m_label = ResourceHelper.GetString("c_SAMDRU_label");
            else
                this.m_label = ResourceHelper.GetString("c_AMDRU_label");
        }

        /// <summary>
        /// Bit 0 of the owner's state is on/off. The three extra state bytes are copied again here
        /// as well.
        /// </summary>
        private void SetDeviceState()
        {
            this.m_device_state = (byte)(this.m_owner.m_device_state & 1U);
            this.m_device_state1 = this.m_owner.m_device_state1;
            this.m_device_state2 = this.m_owner.m_device_state2;
            this.m_device_state3 = this.m_owner.m_device_state3;
        }

        /// <summary>
        /// Direct on, off, up, down and stop are always disabled. Control and command sending need
        /// the device online, configured and in the active domain.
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
        /// Timer control is always off. Configure and reset need the device online but are refused
        /// when it is configured into an inactive domain. Refresh needs either an active domain or
        /// an unconfigured device.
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

        private void SetAddressChange()
        {
            if (this.m_configured && this.m_online && this.m_domainIsActive)
                this.m_addrChange_allowed = true;
            else
                this.m_addrChange_allowed = false;
        }

        /// <summary>
        /// Setting a dim value and editing dimmer settings both need the device online, configured
        /// and in an active domain; there is no software version check.
        /// </summary>
        private void SetDimControl()
        {
            if (this.m_configured && this.m_online && this.m_domainIsActive)
            {
                this.m_dimValueSet_allowed = true;
                this.m_dimmer_settings_allowed = true;
            }
            else
            {
                this.m_dimValueSet_allowed = false;
                this.m_dimmer_settings_allowed = false;
            }
        }

        /// <summary>
        /// Domain generation needs only the device online. The text offers extending the
        /// configuration when configured and a new one otherwise, and it is left unchanged when
        /// generation is not allowed.
        /// </summary>
        private void SetDomainGenerate()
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

        private void SetSwitch()
        {
            this.m_sw_switch = this.m_owner.m_sw_switch;
        }

        private void SetSwitchControl()
        {
            this.m_swPosChange_allowed = false;
        }

        /// <summary>
        /// Unpacks the dimmer parameters from packed bits: the owner's state for speed,
        /// m_device_state2 for curve options, m_device_state1 for brightness and m_device_state3
        /// for limits. This method reads this object's copies of state bytes 1 to 3, so the copy
        /// from the owner must happen first.
        /// </summary>
        private void SetDimParameters()
        {
            // The low four bits of the owner's state are dropped. For example, owner state 53
            // shifts to 3, giving a speed of 60.
            this.m_dimspeed = (this.m_owner.m_device_state >> 4) * 20;
            byte dimSettings = this.m_device_state2;
            // For example, a settings byte of 92 (bits 6, 4, 3 and 2 set) gives speed factor 1, on
            // without curve true, off without curve false and curve 3.
            this.m_dimspeed_factor = dimSettings >> 4 & 1;
            byte onWithoutCurve = (byte)((dimSettings & 64) >> 6);
            byte offWithoutCurve = (byte)((dimSettings & 32) >> 5);
            if (offWithoutCurve == 1)
                this.m_off_wo_curve = true;
            else
                this.m_off_wo_curve = false;
            if (onWithoutCurve == 1)
                this.m_on_wo_curve = true;
            else
                this.m_on_wo_curve = false;
            // Bits 2 and 3 together give a curve index from 0 to 3; for example, 92 >> 2 is 23,
            // and 23 & 3 is 3.
            this.m_dimcurve = dimSettings >> 2 & 3;
            // Integer division truncates before rounding, so 200 gives 100 and 101 gives 50.
            this.m_brightness = Convert.ToInt32(Math.Round(Convert.ToDouble(this.m_device_state1 * 100 / 200)));
            byte dimLimits = this.m_device_state3;
            // For example, a limits byte of 147 has low nibble 3, giving a minimum of 15, and high
            // nibble 9, giving a maximum of 9 * 5 + 50 = 95.
            this.m_mindimlimit = (dimLimits & 15) * 5;
            this.m_maxdimlimit = (dimLimits >> 4 & 15) * 5 + 50;
        }
    }
}
