/*
 * Models a temperature sensor channel that mirrors a parent device. Init and Update copy the
 * parent's identity, version and status fields. They then run SetTemperature, which copies the
 * parent's measured and set-point bytes, and a chain of Set* methods that fill the name, image id
 * and permission flags, including temperature-set and calibration. The set point lives in the
 * inherited m_device_state2 byte, which SetTemperature rewrites each time it runs. It issues no
 * button commands and reports itself as its only sibling.
 */
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace WelsaTro
{
    /// <summary>
    /// Summary description for CSiennaSMTMP.
    /// </summary>
    public class CSiennaSMTMP : CSiennaSensor
    {
        // Private Fields
        private CSiennaDevice m_owner;
        private int m_offset;
        // Public Properties
        public CSiennaDevice owner
        {
            get{ return m_owner;}
        }
        public int offset
        {
            get{ return this.m_offset;}
            set{this.m_offset = value;}
        }
        /// <summary>
        ///  This property stores information of the threshold temperature 
        /// that is used for comparison with the temperature sensed .
        /// </summary>
        public int setPoint
        {
            // Reads the raw set-point byte. The setter truncates to a byte, so 300 becomes 44, and
            // SetTemperature on the next Update replaces it with the parent's value.
            get{ return this.m_device_state2;}
            set{ this.m_device_state2 = (byte) value;}
        }
        public CSiennaSMTMP( CSiennaDevice owner, int instance_id )
        {
            this.m_instance_id = instance_id;
            this.m_owner = owner;
            this.Init();
        }
        /// <summary>
        /// Unlike Init, this does not copy the switch position or group count directly; SetSwitch
        /// supplies the switch position before SetDeviceName reads it.
        /// </summary>
        public override void Update([MarshalAs(UnmanagedType.U1)] bool updateState )
        {
            this.m_nid = this.m_owner.m_nid;
            this.m_domain_id_low = this.m_owner.m_domain_id_low;
            this.m_nv_selector_hi = this.m_owner.m_nv_selector_hi;
            this.m_nv_selector_lo = this.m_owner.m_nv_selector_lo;
            this.m_group_addr = this.m_owner.m_group_addr;
            this.m_element_addr = (byte)(this.m_instance_id + this.m_owner.m_element_addr - 1);
            this.m_hw_ver = this.m_owner.m_hw_ver;
            this.m_sw_ver = this.m_owner.m_sw_ver;
            this.m_sw_type = this.m_owner.m_sw_type;
            this.m_base_type = this.m_owner.m_base_type;
            this.m_online = this.m_owner.m_online;
            this.m_configured = this.m_owner.m_configured;
            this.m_domainIsActive = this.m_owner.m_domainIsActive;
            this.m_parent = this.m_owner.m_parent;
            this.m_channel_index = this.m_owner.m_channel_index;
            this.m_device_state = this.m_owner.m_device_state;



            this.SetSwitch();
            this.SetImageId();
            this.SetDeviceName();
            this.SetTemperature();
            this.SetConfigure();
            this.SetAddressChange();
            this.SetSwitchControl();
            this.SetDomainGenerate();
            this.SetTempControl();

        }
        /// <summary>
        /// Returns 0 for every button and press state.
        /// </summary>
        public override byte GetCommand([MarshalAs(UnmanagedType.U1)] bool mouseDown, int sensorButton)
        {
            return 0;
        }
        public override ArrayList GetSiblingDevices()
        {
            ArrayList siblings = new ArrayList();
            
            siblings.Add( this );

            return siblings;
        }
        /// <summary>
        /// Offline gives the offline text alone; online adds " / " and the configured or
        /// unconfigured text.
        /// </summary>
        public override string GetDeviceStatus( )
        {
            string status;
            if(!this.m_online)
                status = ResourceHelper.GetString("c_device_offline");
            else
            {
                status = ResourceHelper.GetString("c_device_online");
                if(!this.m_configured)
                    status = status + " / " + ResourceHelper.GetString("c_dev_uncfg");
                else
                    status = status + " / " + ResourceHelper.GetString("c_dev_cfg");
            }
            return status;
        }
        /// <summary>
        /// Returns the direct parent's name.
        /// </summary>
        public override string GetHwType()
        {
            return this.m_owner.m_device_name;
        }
        public override CSiennaDevice GetOwner()
        {
            return this.m_owner;
        }
        public void SetImageId()
        {
            // The image id depends only on online state: 61 offline and 60 online, configured or
            // not.
            if(!this.m_online)
                this.m_image_id = 61;
            else
            {
                if(this.m_configured)
                    this.m_image_id = 60;
                else
                    this.m_image_id = 60;
            }
            return;
        }
        // Private Methods
        private void Init()
        {
            this.m_nid = this.m_owner.m_nid;
            this.m_domain_id_low = this.m_owner.m_domain_id_low;
            this.m_nv_selector_hi = this.m_owner.m_nv_selector_hi;
            this.m_nv_selector_lo = this.m_owner.m_nv_selector_lo;
            this.m_group_addr = this.m_owner.m_group_addr;
            // Element address is instance id plus parent element minus 1 as a byte; instance 1
            // keeps the parent's address.
            this.m_element_addr = (byte)(this.m_instance_id + this.m_owner.m_element_addr - 1);
            this.m_hw_ver = this.m_owner.m_hw_ver;
            this.m_sw_ver = this.m_owner.m_sw_ver;
            this.m_sw_switch = this.m_owner.m_sw_switch;
            this.m_sw_type = this.m_owner.m_sw_type;
            this.m_base_type =  this.m_owner.m_base_type;
            this.m_online = this.m_owner.m_online;
            this.m_configured = this.m_owner.m_configured;
            this.m_domainIsActive = this.m_owner.m_domainIsActive;
            this.m_parent = this.m_owner.m_parent;
            this.m_group_count = this.m_owner.m_group_count;
            this.m_channel_index = this.m_owner.m_channel_index;
            this.m_has_sibling = false;
            this.m_device_state = this.m_owner.m_device_state;
            // The Set* calls run after all copies, since each reads the fields filled above.
            this.SetSwitch();
            this.SetImageId();
            this.SetDeviceName();
            this.m_label = ResourceHelper.GetString("c_SMTMP_label");
            this.SetTemperature();
            this.SetConfigure();
            SetAddressChange();
            SetSwitchControl();
            SetDomainGenerate();
            this.SetTempControl();
        }
        /// <summary>
        /// Switch position 0 and 1 select the normal and reverse names; any other value gives the
        /// generic label.
        /// </summary>
        private void SetDeviceName()
        {
            int sw = m_sw_switch;
            switch( sw )
            {
                case 0:
                    this.m_device_name = ResourceHelper.GetString("c_SMTMP_normal_label");
                    break;
                case 1:
                    this.m_device_name = ResourceHelper.GetString("c_SMTMP_reverse_label");
                    break;
                default:
                    this.m_device_name = ResourceHelper.GetString("c_SMTMP_label");
                    break;
            }
        }
        private void SetDeviceLabel()
        {
            this.m_label = ResourceHelper.GetString("c_SMTMP_label");
        }
        /// <summary>
        /// Uses the same online, domain-active and configured table as CSiennaSM3 with a
        /// non-CSiennaSMN owner, with timer control always cleared.
        /// </summary>
        private void SetConfigure()
        {
            // Clear ALL flags
            this.m_timerControl_allowed = false;
            
            if(this.m_online)
            {
                if(this.m_domainIsActive)
                {
                    this.m_config_allowed = true;
                    this.m_reset_allowed = true;
                    if(this.m_configured)
                        this.m_sendCmd_allowed = true;
                    else
                        this.m_sendCmd_allowed = false;
                }
                else
                {
                    if(this.m_configured)
                    {
                        this.m_config_allowed = false;
                        this.m_reset_allowed = false;
                        this.m_sendCmd_allowed = false;
                    }
                    else
                    {
                        this.m_config_allowed = true;
                        this.m_reset_allowed = true;
                        this.m_sendCmd_allowed = false;
                    }
                }
            }
            else
            {
                this.m_config_allowed = false;
                this.m_reset_allowed = false;
                this.m_sendCmd_allowed = false;
            }
            // Refresh is blocked only when configured and the domain is inactive.
            if(!this.m_domainIsActive && this.m_configured)
                this.m_refresh_allowed = false;
            else
                this.m_refresh_allowed = true;
        }
        
        private void SetAddressChange()
        {
            // Below 4 as returned by GetSwVer, address change stays off whatever the state.
            int swVer = SiennaDeviceUtils.GetSwVer(this.m_sw_ver);
            if((swVer >= 4) && this.m_configured==true && this.m_online==true && this.m_domainIsActive==true)
                this.m_addrChange_allowed = true;
            else
                this.m_addrChange_allowed = false;
        }
        private void SetDomainGenerate()
        {
            int swVer = SiennaDeviceUtils.GetSwVer(this.m_sw_ver);
            if((swVer >= 4) && this.m_online==true)
            {
                this.m_domainGenerate_allowed = true;
                if(this.m_configured)
                    this.m_domainGenerate_text = ResourceHelper.GetString("c_extend_cfg_txt");
                else
                    this.m_domainGenerate_text = ResourceHelper.GetString("c_new_cfg_txt");
            }
            else
                this.m_domainGenerate_allowed = false;
        }
        private void SetSwitchControl()
        {
            // Reverse position is never allowed here; position change needs configured, online and
            // active domain, with no version check.
            this.m_reverse_swPos_allowed = false;

            if((this.m_configured==true) && (this.m_online==true) && (this.m_domainIsActive==true))
                this.m_swPosChange_allowed = true;
            else
                this.m_swPosChange_allowed = false;
        }
        private void SetTempControl()
        {
            // Temperature setting needs configured, online and active domain. Calibration also
            // needs m_sw_type below 3, so type 2 allows it and type 3 does not.
            if((m_configured==true)&&(m_online==true)&&(m_domainIsActive==true))
            {
                this.m_tempSet_allowed = true;
                if(m_sw_type<3)
                {
                    this.m_calibrate_allowed = true;
                }else
                {
                    this.m_calibrate_allowed = false;
                }
            }else
            {
                this.m_tempSet_allowed = false;
                this.m_calibrate_allowed = false;
            }
            return;
        }
        private void SetSwitch()
        {
            this.m_sw_switch = this.m_owner.m_sw_switch;
        }
        private void SetTemperature()
        {
            // Compares the raw m_sw_ver, not GetSwVer's result. Below 3 both bytes are copied as
            // they are; otherwise each is shifted right by 2, so a parent byte of 88 gives 22.
            if(m_sw_ver<3)
            {
                this.m_device_state1 = (byte) this.m_owner.m_device_state1;
                this.m_device_state2 = (byte) this.m_owner.m_device_state2;
            }else
            {
                this.m_device_state1 = (byte) (this.m_owner.m_device_state1>>2);
                this.m_device_state2 = (byte) (this.m_owner.m_device_state2>>2);
            }
        }
    }
}
